/*
 * Code-behind for the contacts preferences panel. It keeps the two name-order option labels in the
 * current language through a weak subscription to the language-change event. It hides the sort
 * options when contacts are organized by status. When an "InstallOutlookIntegration" message
 * arrives from the messenger, it shows or closes an Outlook add-in download popup. Clicking the
 * infocard checkbox asks for a restart, and the setting is inverted again if the user does not
 * confirm.
 */
using System;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using SELDAREX_Localizing;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec.ViewModels.Preferences.Contacts;
using DalvaTro.PopUp;
using ZenvoTec.ViewModelLocator;
using ZenvoTec.Utils.CustomEventArgs;
using System.Windows;
using DalvaTro.GenericWindow;

namespace RalmeVik.Contacts
{
    public partial class ContactsPreferencesControl 
    {
        public ContactsPreferencesControl()
        {
            InitializeComponent();
            Loaded += ContactsPreferencesControl_Loaded;
            // The subscription is weak, so it doesn't keep this control alive. SetNameSortOption
            // runs whenever the language changes.
            Catel.WeakEventListener<ContactsPreferencesControl, LangHelper, System.EventArgs>
                .SubscribeToWeakGenericEvent(this, null, "OnChangedLanguage",
                SetNameSortOption);
            // Called once directly so the labels are filled before any language change happens.
            SetNameSortOption(this, null);

            // The message's Sender carries the flag. Any sender whose text is "true", in any case,
            // opens the download popup; every other value closes it.
            Messenger.Default.Register<NotificationMessage>(this,
                    "InstallOutlookIntegration",
            onInstallOutlook);
        }

        private void onInstallOutlook(NotificationMessage obj)
        {
            try
            {
                // Example: a Sender of the bool true gives "True", which is lowercased to "true",
                // so the popup opens.
                if (obj.Sender.ToString().ToLower() == "true")
                {
                    outlookDl = new ConfirmationCaller(CGenericWindow.GetContent("MainWindowPreferences"),
                        new donwloadProgress(),
                        ConfirmationCaller.EPopupAction.CUSTOM,
                        Double.NaN, "SELDAREX OutlookAddIn", null, null);
                    outlookDl.Show();
                }
                else
                {
                    // If a close message arrives before any popup was shown, outlookDl is null,
                    // and the resulting exception is logged by the catch below.
                    outlookDl.Close();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Holds the popup last opened by onInstallOutlook so that a later message can close it.
        /// </summary>
        private ConfirmationCaller outlookDl;

        void ContactsPreferencesControl_Loaded(object sender, RoutedEventArgs e)
        {
            displayStackPanelSortContacts();
        }

        private void ComboBoxOrganizeContacts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check skips calls that arrive before StackPanelSortContacts exists.
            if (StackPanelSortContacts != null)
            {
                displayStackPanelSortContacts();
            }
        }

        private void displayStackPanelSortContacts()
        {
            // The selected item is cast to COrganizeContacts. Only the Name "By_Statut" collapses
            // the sort panel; any other name shows it.
            if (((COrganizeContacts)ComboBoxOrganizeContacts.SelectedValue).Name == "By_Statut")
                StackPanelSortContacts.Visibility = Visibility.Collapsed;
            else
                StackPanelSortContacts.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Builds both labels from localized words, in opposite orders, e.g. "Lastname / Firstname"
        /// and "Firstname / Lastname".
        /// </summary>
        public void SetNameSortOption(object sender, System.EventArgs e)
        {
            LastNameFirstName.Content = SELDAREX_Localizing.Languages.Language.Lastname + " / " + SELDAREX_Localizing.Languages.Language.Firstname;
            FirstNameLastName.Content = SELDAREX_Localizing.Languages.Language.Firstname + " / " + SELDAREX_Localizing.Languages.Language.Lastname;
        }

      

        private void ButtonOutLook_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void ChkBxInfocard_Click(object sender, RoutedEventArgs e)
        {
            // The Restart popup reports its outcome to onClose.
            new ConfirmationCaller(LayoutRoot,
                   SELDAREX_Localizing.Languages.Language.MustRestartCaller,
                   ConfirmationCaller.EPopupAction.Restart,onClose, null).Show();
        }

        void onClose(object sender, ConfirmationEventArgs e)
        {
            // When the user does not confirm the restart, EnabledInfocard is inverted, toggling it
            // back.
            if (!e.IsOk)
            {
                Preferences.ContactsParameter.EnabledInfocard = !Preferences.ContactsParameter.EnabledInfocard;
            }
        }

    }

}
