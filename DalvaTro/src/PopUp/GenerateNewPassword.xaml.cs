/*
 * Waits for a "GenerateNewPassword" notification that carries a CResult, registering for it once
 * the control is loaded. It turns the result into a localized message and shows it in a Close-only
 * ConfirmationCaller on the main window's LayoutRoot. It then unregisters, so each registration
 * handles one notification.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TWS_Localizing.Languages;

using GalaSoft.MvvmLight.Messaging;

using TWS_Database;

namespace DalvaTro.PopUp
{
    public partial class GenerateNewPassword : UserControl
    {
        public GenerateNewPassword()
        {
            InitializeComponent();
            Loaded += GenerateNewPassword_Loaded;
        }

        private void GenerateNewPassword_Loaded(object sender, RoutedEventArgs e)
        {
            // Registers on each Loaded event, so the control listens again if it is loaded again
            // after a message was handled.
            Messenger.Default.Register<NotificationMessage<CResult>>(this, "GenerateNewPassword", openMessage);
        }
        private void openMessage(NotificationMessage<CResult> notification)
        {
            CResult cResult = notification.Content;
            string cMessage = string.Empty;
            if (cResult.Ok)
            {
                // On success, InfoMessage is inserted into the localized "sent by email" text.
                cMessage = String.Format(TWS_Localizing.Languages.Language.Password_NewPasswordSentByEmail, cResult.InfoMessage);
            }
            else
            {
                // Maps known error codes to localized texts; an unrecognised code leaves cMessage
                // empty, so the popup opens with no text.
                switch (cResult.ErrorMessage)
                {
                    case "No_Result":
                        cMessage = String.Format(TWS_Localizing.Languages.Language.Password_NoResult, cResult.InfoMessage);

                        break;

                    case "No_Email_Found":
                        cMessage = String.Format(TWS_Localizing.Languages.Language.Password_NotFound, cResult.InfoMessage);

                        break;

                    case "Too_Many_Results":
                        cMessage = String.Format(TWS_Localizing.Languages.Language.Password_TooManyResults, cResult.InfoMessage);

                        break;

                    case "User_Empty":
                        cMessage = TWS_Localizing.Languages.Language.Password_Empty;
                        break;
                }
            }

            // MaxWidth 400 makes longer messages wrap inside the popup.
            ConfirmationCaller cC = new ConfirmationCaller((Grid)Application.Current.MainWindow.Content.FindName("LayoutRoot"), cMessage, ConfirmationCaller.EPopupAction.Close) { MaxWidth = 400 };
            cC.Show();

            Messenger.Default.Unregister<NotificationMessage<CResult>>(this, "GenerateNewPassword", openMessage);
        }
    }
}
