/*
 * Wizard page that lists dialing-plan rules and briefly shows an info text. On each rule-update
 * message, the grid is rebound to the shared rule collection. The button shows the text, and a
 * worker thread hides it again after 3.5 seconds through the dispatcher. A change of the text's
 * data context hides it at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TWS_Logger;
using ZenvoTec;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.ViewModels;

namespace AlriMex.Preferences.Wizard.Views
{
    public partial class WizardDialingPlan : UserControl
    {
        #region Constructor
        public WizardDialingPlan()
        {
            InitializeComponent();

            Messenger.Default.Register<NotificationMessage>(this, "SADialingPlanRuleUpdated", onDialingPlanRuleUpdated);

            textInfoTest.DataContextChanged += new DependencyPropertyChangedEventHandler(textInfoTest_DataContextChanged);
        }

        void textInfoTest_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            textInfoTest.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Private Methods
        private void onDialingPlanRuleUpdated(NotificationMessage mess)
        {
            // Clearing ItemsSource first makes the grid rebuild its rows even when the same
            // collection instance is assigned again; the 200 ms sleep blocks the thread that
            // delivered the message.
            dataGridRules.ItemsSource = "";
            Thread.Sleep(200);
            dataGridRules.ItemsSource = StandAloneModelLocator.Instance.StandAlone.DialingPlanRulesExt;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            textInfoTest.Visibility = Visibility.Visible;
            // Runs the wait on a new thread so the UI stays responsive for the 3.5 seconds.
            new Thread(onStart).Start();
        }

        private void onStart(object obj)
        {
            try
            {
                Thread.Sleep(3500);
                // The element can only be changed on its UI thread, hence the dispatcher call.
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    textInfoTest.Visibility = Visibility.Collapsed;
                });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion
    }
}
