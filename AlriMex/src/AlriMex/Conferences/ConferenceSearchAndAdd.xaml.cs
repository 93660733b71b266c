/*
 * Search popup for adding people to a conference. It mirrors the result list's selection into the
 * search model's SelectedContacts and focuses the search box on load. When the result list
 * changes, it selects the entry if exactly one remains and clears the selection otherwise.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZenvoTec;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using AlriMex.ContactsManager.Components;
using Catel.Data;
using System.Collections.Specialized;

namespace AlriMex.Conferences
{
	public partial class ConferenceSearchAndAdd : UserControl
	{
		public ConferenceSearchAndAdd()
		{
			InitializeComponent();
		}

		private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ListBox sbox = sender as ListBox;

			if (sbox == null) 
				return;

			CConferenceSearch search = sbox.DataContext as CConferenceSearch;

			if (search == null)
				return;

			// Selection is rebuilt from scratch on each change, so SelectedContacts always equals
			// the list's current selection.
			search.SelectedContacts.Clear();

			foreach (var cont in sbox.SelectedItems)
			{
				search.SelectedContacts.Add(cont as CContactExt);
			}
		}

		private void onSearchBoxLoaded(object sender, RoutedEventArgs e)
		{
			var control = sender as SearchBox;

			control.Focus();
		}

		private void MyResultListBox_Loaded(object sender, RoutedEventArgs e)
		{
			// Results are wrapped so their collection changes drive the auto-selection below;
			// ItemsSource must already be an ObservableCollection<CContactExt> at load.
			var collection = new ChangeNotificationWrapper(MyResultListBox.ItemsSource as ObservableCollection<CContactExt>);

			collection.CollectionChanged += FoundContacts_CollectionChanged;
		}

		public void FoundContacts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			var collection = MyResultListBox.ItemsSource as ObservableCollection<CContactExt>;

			// A single match is selected automatically; zero or several clear the selection, which
			// in turn rewrites SelectedContacts.
			if (collection.Count == 1)
			{
				MyResultListBox.SelectedIndex = 0;
			}
			else
			{
				MyResultListBox.SelectedIndex = -1;
			}
		}
	}
}
