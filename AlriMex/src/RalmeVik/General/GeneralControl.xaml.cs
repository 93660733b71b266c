/*
 * A preferences panel whose restart-supervision button opens a warning popup inside the
 * preferences main window, with different text when the current contact uses VoIP. Only an OK
 * answer runs the alerts reset-monitor command. The confirmation field connects the click handler
 * to c_OnConfirmEvent, which uses it to detach itself. Device configuration buttons are routed by
 * their x:Name to the matching configuration opener.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using ZenvoTec.ViewModels.Preferences.Alerts;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.Utils;


using TWS_Communicator;
using ZenvoTec.ViewModels.Preferences.Awaiting;
using RalmeVik.Communication.Connection;
using RalmeVik.Forward.RulesManagment.NewRules;
using RalmeVik.General.PresenceGeneral;
using DalvaTro;
using ZenvoTec;
using ZenvoTec.Utils.CustomEventArgs;
using System.Windows.Controls.Primitives;
using TWS_Logger;
using AlriMex.Config;
using ZenvoTec.ViewModels.Preferences.Rules;
using HtmlDecode = System.Windows.Browser.HtmlPage;

using ZenvoTec.ViewModels.Preferences.Boss;

namespace RalmeVik.General
{
    public partial class GeneralControl : UserControl
    {
        /// <summary>
        /// Popup created by the latest restart click; c_OnConfirmEvent needs it to unsubscribe.
        /// </summary>
        Confirmation confirmation;

        public GeneralControl()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(GeneralControl_Loaded);
        }

        void GeneralControl_Loaded(object sender, RoutedEventArgs e)
        {
            var platformOS = CSettings.PlatformOS;
        }

        private void buttonRestartSupervision_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModelLocator.MyContact.IsVoip)
            {
                // Both branches build a popup with the same title and flags; only the warning text
                // differs between softphone and other contacts.
                confirmation = new Confirmation(TWS_Localizing.Languages.Language.Warning, TWS_Localizing.Languages.Language.RestartSupervisionWarningSoftphone, true, true);
            }
            else
            {
                confirmation = new Confirmation(TWS_Localizing.Languages.Language.Warning, TWS_Localizing.Languages.Language.RestartSupervisionWarning, true, true);
            }
            // Parenting to the MainWindowPreferences content makes the popup show over the
            // preferences window.
            confirmation.ParentElement = DalvaTro.GenericWindow.CGenericWindow.GetContent("MainWindowPreferences");
            confirmation.OnConfirmEvent += new EventHandler<ConfirmationEventArgs>(c_OnConfirmEvent);
            confirmation.Show();
        }

        public void c_OnConfirmEvent(object sender, ConfirmationEventArgs e)
        {
            // A new delegate for the same method compares equal to the one added on click, so this
            // removes that subscription before the answer is acted on.
            confirmation.OnConfirmEvent -= new EventHandler<ConfirmationEventArgs>(c_OnConfirmEvent);
            if (e.IsOk == true)
            {
                ViewModelLocator.Preferences.Alerts.Command_ResetMonitor.Execute(null);
            }
        }

        private void ButtonDeviceConfig_Click(object sender, RoutedEventArgs e)
        {
            // Dispatch depends on the button's Name matching a case exactly; any other name does
            // nothing.
            String name = ((Button)sender).Name;

            switch (name)
            {
                case "SNOM":
                    SnomConfig.Open();

                    break;
                case "YEALINK":
                    YealinkConfig.Open();

                    break;
               
            }
        }
    }
}
