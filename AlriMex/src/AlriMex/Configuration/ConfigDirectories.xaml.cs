/*
 * Lets the user choose how the Outlook and PBX contact directories are synchronised, and shows the
 * progress of each synchronisation. Each user choice goes straight to the settings controller and
 * to the two public flags. The PBX sync controls are shown only when the configured PBX type
 * supports directory authentication. That check is repeated when the user-parameters page raises
 * its static PBX-type event. The contacts controller gets this control as its viewer and reports
 * synchronisation start and end through the two Synchronising methods.
 */
#region Using Directives

using DorreNo;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TWS_Constants;
using TWS_Interfaces;
using ZenvoTec.Managers;
using AlriMex.Libs;

#endregion Using Directives

namespace AlriMex.Configuration
{
    public partial class ConfigDirectories : UserControl, IDirectoriesView
    {
        /// <summary>
        /// These public mirrors of the two settings are kept in step by the radio handlers and
        /// activeAuthDirPbx.
        /// </summary>
        public bool AuthDirOutlook;
        public bool AuthDirPbx;

        public ConfigDirectories()
        {
            try
            {
                InitializeComponent();
                CContext.Controllers.Contacts.SetViewer(this);
                // A true setting selects manual Outlook sync, which enables the sync button. A
                // false setting selects sync at start.
                if (CContext.Controllers.Settings.AuthDirOutlook)
                    radioButtonOutlookManual.IsChecked = true;
                else
                    radioButtonOutlookStart.IsChecked = true;

                // This runs before the PBX type check because displayDirectorySynchroPBX(false)
                // may force the setting back to false.
                activeAuthDirPbx(CContext.Controllers.Settings.AuthDirPbx);

                // SingleOrDefault returns null when no type matches and throws when several match.
                // Any exception here is swallowed, and the event subscription below is then
                // skipped.
                CPbxType pbx = CPbxTypes.Instance.SingleOrDefault(u => u.Type == CContext.Controllers.Settings.PbxType.ToString());

                displayDirectorySynchroPBX(pbx.AuthDirectory);
                // The event is reached through the type name, so this subscribes to a static
                // event.
                ConfigUserParameters.OnPbxTypeChanged += new ConfigUserParameters.PbxTypeChanged(ConfigUserParameters_OnPbxTypeChanged);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Hiding uses Hidden, not Collapsed, so the layout keeps the space. Hiding also clears the
        /// AuthDirPbx setting but leaves the checkbox and button state as they are.
        /// </summary>
        private void displayDirectorySynchroPBX(bool display)
        {
            if (display)
            {
                checkBoxSyncPBX.Visibility = Visibility.Visible;
                buttonSyncDirectory.Visibility = Visibility.Visible;
            }
            else
            {
                checkBoxSyncPBX.Visibility = Visibility.Hidden;
                buttonSyncDirectory.Visibility = Visibility.Hidden;
                CContext.Controllers.Settings.AuthDirPbx = false;
            }
        }

        private void ConfigUserParameters_OnPbxTypeChanged(EPbxType pbxType)
        {
            // The type is read again from Settings.PbxType rather than taken from the pbxType
            // argument. An unknown type leaves the display unchanged.
            CPbxType pbx = CPbxTypes.Instance.SingleOrDefault(u => u.Type == CContext.Controllers.Settings.PbxType.ToString());

            if (pbx != null)
                displayDirectorySynchroPBX(pbx.AuthDirectory);
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            CContext.Controllers.Contacts.SynchroniseDirectory();
        }

        private void buttonSyncOutlook_Click(object sender, RoutedEventArgs e)
        {
            CContext.Controllers.Contacts.SynchroniseOutlook();
        }

        private void radioButtonOutlookStart_Checked(object sender, RoutedEventArgs e)
        {
            AuthDirOutlook = false;
            buttonSyncOutlook.IsEnabled = false;
            // mettre à jour le paramètre
            CContext.Controllers.Settings.AuthDirOutlook = false;
        }

        private void radioButtonOutlookManual_Checked(object sender, RoutedEventArgs e)
        {
            AuthDirOutlook = true;
            buttonSyncOutlook.IsEnabled = true;
            // mettre à jour le paramètre
            CContext.Controllers.Settings.AuthDirOutlook = true;
        }

        private void checkBoxSyncPBX_Checked(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked to its current value in activeAuthDirPbx does not raise Checked
            // again, so this does not loop.
            activeAuthDirPbx((bool)(sender as CheckBox).IsChecked);
        }

        /// <summary>
        /// Keeps the field, the sync button, the checkbox and the setting in agreement for both
        /// true and false.
        /// </summary>
        private void activeAuthDirPbx(bool authDirPbx)
        {
            if (authDirPbx)
            {
                AuthDirPbx = true;
                buttonSyncDirectory.IsEnabled = true;
                checkBoxSyncPBX.IsChecked = true;
                // mettre à jour le paramètre
                CContext.Controllers.Settings.AuthDirPbx = true;
            }
            else
            {
                AuthDirPbx = false;
                buttonSyncDirectory.IsEnabled = false;
                checkBoxSyncPBX.IsChecked = false;
                // mettre à jour le paramètre
                CContext.Controllers.Settings.AuthDirPbx = false;
            }
        }

        public void SynchronisingMessage(CSynchroMessage state)
        {
            // Every UI change goes through Dispatcher.Invoke, so the controller may call this from
            // a non-UI thread. Any status other than Begin is treated as the end of a sync.
            if (state.Status == EDirectoryUpdateStatus.Begin)
            {
                Dispatcher.Invoke(new Action(() => buttonSyncDirectory.Visibility = Visibility.Collapsed));
                Dispatcher.Invoke(new Action(() => TxtSyncInfo.Visibility = Visibility.Visible));
            }
            else
            {
                Dispatcher.Invoke(new Action(() => TxtSyncInfo.Visibility = Visibility.Collapsed));
                Dispatcher.Invoke(new Action(() => TxtSyncFinished.Visibility = Visibility.Visible));
                // The calling thread is blocked for 3500 ms, so the finished text stays visible
                // for about 3.5 seconds before the button returns.
                System.Threading.Thread.Sleep(3500);
                Dispatcher.Invoke(new Action(() => buttonSyncDirectory.Visibility = Visibility.Visible));
                Dispatcher.Invoke(new Action(() => TxtSyncFinished.Visibility = Visibility.Collapsed));
            }
        }

        public void SynchronisingOutlookMessage(CSynchroMessage message)
        {
            // Mirrors SynchronisingMessage for the Outlook controls, with the same 3500 ms pause
            // before the button is restored.
            if (message.Status == EDirectoryUpdateStatus.Begin)
            {
                Dispatcher.Invoke(new Action(() => buttonSyncOutlook.Visibility = Visibility.Collapsed));
                Dispatcher.Invoke(new Action(() => TxtOutlookInfo.Visibility = Visibility.Visible));
            }
            else
            {
                Dispatcher.Invoke(new Action(() => TxtOutlookInfo.Visibility = Visibility.Collapsed));
                Dispatcher.Invoke(new Action(() => TxtOutlookFinished.Visibility = Visibility.Visible));
                System.Threading.Thread.Sleep(3500);
                Dispatcher.Invoke(new Action(() => buttonSyncOutlook.Visibility = Visibility.Visible));
                Dispatcher.Invoke(new Action(() => TxtOutlookFinished.Visibility = Visibility.Collapsed));
            }
        }
    }
}
