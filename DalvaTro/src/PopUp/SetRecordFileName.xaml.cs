/*
 * Shows this control in a CPopUp parented to the "MainWindowPreferences" content, applying the
 * preference scale once at construction; the OK button closes the popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;

using ZenvoTec.Utils.CustomEventArgs;

using TWS_Logger;

namespace DalvaTro.PopUp
{
    public partial class SetRecordFileName : UserControl
    {
        #region Attributes
        public FrameworkElement ParentElement;
        CPopUp p;
        #endregion

        #region Constructors
        public SetRecordFileName()
        {
            InitializeComponent();
            // Gives Show a non-null popup that is not open, so the first Show passes its check.
            p = new CPopUp();
            onScaleChanged();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the scale from preferences directly; any exception, such as from missing
        /// preferences, is only logged.
        /// </summary>
        private void    onScaleChanged(NotificationMessage message = null)
        {
            try
            {
                scaleTransform.ScaleX = ZenvoTec.ViewModelLocator.Preferences.Scale.UseScale;
                scaleTransform.ScaleY = ZenvoTec.ViewModelLocator.Preferences.Scale.UseScale;
                layoutTransformer.ApplyLayoutTransform();

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void Show()
        {
            // Does nothing while the current popup is open, so repeated calls do not stack; each
            // new showing gets a new CPopUp.
            if (p != null && !p.isOpen)
            {
                p = new CPopUp();
                p.Content = this;
                p.Parent = GenericWindow.CGenericWindow.GetContent("MainWindowPreferences");
                p.Show();
            }
            
        }

        #endregion
        
        #region Event Handlers
        private void Ok_Click_1(object sender, RoutedEventArgs e)
        {
            p.Close();
        }
        #endregion
    }
}
