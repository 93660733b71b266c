/*
 * Wizard host bound to the shared stand-alone model. When a configuration update is announced, it
 * shows a warning confirmation over the preferences window. If the user confirms, it closes the
 * main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Catel;
using TWS_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Utils.CustomEventArgs;
using TWS_Localizing;
using GalaSoft.MvvmLight.Messaging;
using DalvaTro;
using DalvaTro.GenericWindow;


namespace AlriMex.Preferences.Wizard
{
    public partial class WizardControl : UserControl
    {
        #region Constructor
        public WizardControl()
        {
            InitializeComponent();

            this.DataContext = StandAloneModelLocator.Instance.StandAlone;

            Messenger.Default.Register<NotificationMessage>(this, "SAConfigUpdate", onConfigUpdate);
        }
        #endregion

        #region Private Methods

        private void onConfigUpdate(NotificationMessage obj)
        {
           Confirmation confirmation = new Confirmation(TWS_Localizing.Languages.Language.Warning, TWS_Localizing.Languages.Language.SARestartApplication, true, false);
           confirmation.ParentElement = CGenericWindow.GetContent("MainWindowPreferences");
           // A weak subscription, so the confirmation's event does not keep this control alive.
           WeakEventListener<WizardControl, Confirmation, ConfirmationEventArgs>.SubscribeToWeakGenericEvent(this, confirmation, "OnConfirmEvent", new EventHandler<ConfirmationEventArgs>(c_OnConfirmEvent));
            confirmation.Show();

        }

        public void c_OnConfirmEvent(object sender, ConfirmationEventArgs e)
        {
             // Any answer other than OK leaves the application open.
             if (e.IsOk)
             {
                 Application.Current.MainWindow.Close();
             }

        }
        #endregion
    }
}
