/*
 * Autocomplete box for choosing a rule filter target, whose searches run elsewhere through the
 * MVVM Light messenger. On each Populating, it cancels the box's own filtering and sends the typed
 * text under a token chosen by IsNumberOnly and SearchMode. Results return on the
 * "SearchResultRule" token and are handed to the box, which is then told the populate is complete.
 * When the user picks an item from the open drop-down, it becomes the ObjectFilter of a
 * CRuleFilterExt data context and OnSelectEvent is raised. If the chosen text contains the
 * localized ManyResult or NoResult string, the typed text is restored instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using SELDAREX_Constants;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec.ViewModels.Preferences.Rules;

namespace RalmeVik.Forward.RulesManagment.NewRules.Filters
{
    public partial class MyTextBox
    {
        public MyTextBox()
        {
            InitializeComponent();
            // Every instance registers on the same token, so any published result list is applied
            // to all live MyTextBox controls.
            Messenger.Default.Register<NotificationMessage<System.Collections.ObjectModel.ObservableCollection<CRuleFilterContact>>>(this,
                "SearchResultRule", onResult);
        }

        #region fields
        public event EventHandler<SelectionChangedEventArgs> OnSelectEvent;

        /// <summary>
        /// Selects which search Populating requests. Values other than Contact, Group and
        /// RestricByAccount send no message.
        /// </summary>
        public static readonly DependencyProperty SearchModeProperty =
             DependencyProperty.Register("SearchMode", typeof(ERuleFilterWhatType),
            typeof(MyTextBox), null);

        public ERuleFilterWhatType SearchMode
        {
            get { return (ERuleFilterWhatType)GetValue(SearchModeProperty); }
            set
            {
                SetValue(SearchModeProperty, value);
            }
        }
        /// <summary>
        /// When true, the text is sent on AUTOCOMPLETEBOX_NUMBERONLY and SearchMode is ignored.
        /// </summary>
        public static readonly DependencyProperty IsNumberOnlyProperty =
            DependencyProperty.Register("IsNumberOnly", typeof(bool),
                typeof(MyTextBox), null);

        public bool IsNumberOnly
        {
            get { return (bool)GetValue(IsNumberOnlyProperty); }
            set
            {
                SetValue(IsNumberOnlyProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedCommandProperty =
             DependencyProperty.Register("SelectedCommand",
            typeof(System.Windows.Input.ICommand), typeof(MyTextBox), null);

        public System.Windows.Input.ICommand SelectedCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(SelectedCommandProperty); }
            set
            {
                SetValue(SelectedCommandProperty, value);
            }
        }
        #endregion

        #region events

        private void contactACB_Populating(object sender, PopulatingEventArgs e)
        {
            // Cancelling stops the AutoCompleteBox from populating by itself. The list is filled
            // later in onResult, which must call PopulateComplete.
            e.Cancel = true;

            // Example: with IsNumberOnly true and the typed text "06", "06" is sent on
            // AUTOCOMPLETEBOX_NUMBERONLY and the method returns without checking SearchMode.
            if (IsNumberOnly)
            {
               GalaSoft.MvvmLight.Messaging.Messenger.Default
               .Send(new NotificationMessage<string>(e.Parameter,
                   "AUTOCOMPLETEBOX_NUMBERONLY"), "AUTOCOMPLETEBOX_NUMBERONLY");
               return;
            }

            // Each mode uses the same string as the notification text and as the messenger token,
            // so only listeners registered for that token receive the search.
            switch (SearchMode)
            {
                case ERuleFilterWhatType.Contact:
                    Messenger.Default.Send(new NotificationMessage<string>(
                      e.Parameter,
                        "SearchFilterRule"), "SearchFilterRule");
                    break;
                case ERuleFilterWhatType.Group:
                    Messenger.Default.Send(new NotificationMessage<string>(e.Parameter,
                        "SearchFilterRulePeopleList"), "SearchFilterRulePeopleList");
                    break;
                case ERuleFilterWhatType.RestricByAccount:
                    Messenger.Default.Send(new NotificationMessage<string>(e.Parameter,
                        "SearchFilterRuleDirectory"), "SearchFilterRuleDirectory");
                    break;
            }


        }

        public void onResult(NotificationMessage<System.Collections.ObjectModel.ObservableCollection<CRuleFilterContact>> e)
        {
            // PopulateComplete tells the box that the asynchronous populate has finished, so it
            // can show its drop-down with the new items.
            contactACB.ItemsSource = e.Content;
            contactACB.PopulateComplete();
        }
        private void contactACB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // If the selected text contains the localized ManyResult or NoResult string, the
                // user's typed search text is put back rather than keeping the selection.
                if (contactACB.Text.Contains(SELDAREX_Localizing.Languages.Language.ManyResult) ||
                    contactACB.Text.Contains(SELDAREX_Localizing.Languages.Language.NoResult))
                {
                    contactACB.Text = contactACB.SearchText;
                }
                else if (OnSelectEvent != null && ((AutoCompleteBox)sender).IsDropDownOpen)
                {
                    if ((((AutoCompleteBox)sender).SelectedItem != null) && (DataContext != null))
                    {
                        // ObjectFilter is set only for a CRuleFilterExt context, and it becomes
                        // null if the item is not a CRuleFilterContact. The event is raised either
                        // way.
                        if (DataContext is CRuleFilterExt)
                        {
                            ((CRuleFilterExt)DataContext).ObjectFilter = ((AutoCompleteBox)sender).SelectedItem as CRuleFilterContact;
                        }
                        OnSelectEvent(sender, e);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure during selection handling is logged and swallowed, so it does not
                // leave this handler.
                CLogger.Error(ex);
            }

        }

        #endregion
    }
}
