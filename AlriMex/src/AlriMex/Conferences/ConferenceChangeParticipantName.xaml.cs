/*
 * Text box for renaming a participant; on load it takes focus with the caret placed after any
 * existing text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace AlriMex.Conferences
{
	public partial class ConferenceChangeParticipantName : UserControl
	{
		public ConferenceChangeParticipantName()
		{
			InitializeComponent();
		}

		private void TextBox_Loaded(object sender, RoutedEventArgs e)
		{
			var control = sender as TextBox;

			control.Focus();
			if(!string.IsNullOrWhiteSpace(control.Text))
			{
				// Caret placed after the current name so typing appends to it.
				control.SelectionStart = control.Text.Length;
			}
		}
	}
}
