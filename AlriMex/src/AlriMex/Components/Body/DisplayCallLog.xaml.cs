/*
 * Shows the call log and lets a logged call become a new contact. The clicked entry's recipient
 * name is copied into a phone entry, and an add-contact window is requested through the messenger.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using GalaSoft.MvvmLight.Messaging;

using TWS_Constants;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.CallerModels.Documents;

namespace AlriMex.Components.Body
{
    public partial class DisplayCallLog : UserControl
    {
        #region Constructor

        public DisplayCallLog()
        {
            InitializeComponent();
        }

        #endregion
        
        #region Private Methods

        private void BtnCreateContact_Click(object sender, RoutedEventArgs e)
        {
            // The button's CommandParameter must be a CDocumentExt; any other value leaves
            // document null, and reading its recipient name then throws.
            CDocumentExt document = (sender as Button).CommandParameter as CDocumentExt;

            CContactExt c = new CContactExt();
            // The new contact starts with exactly one phone, keyed "work0" and labelled "work",
            // holding the recipient name shown in the log.
            c.Phones = new ObservableCollection<TWS_Database.CContactInfo>() { 
                new TWS_Database.CContactInfo() { 
                    Key = "work0", Label = "work", Type = TWS_Constants.EContactInfoType.PHONE, Value = document.DisplayRecipientName 
                } 
            };
            
            ParametersWindowArgs p = new ParametersWindowArgs()
            {
                WindowType = EWindow.ADD_CONTACT
                ,
                Parameter = c
            };

            // Sent on the "OpenWindow" token with an empty notification string. The window kind
            // and the prefilled contact travel inside the ParametersWindowArgs payload.
            Messenger.Default.Send<NotificationMessage<ParametersWindowArgs>>(new NotificationMessage<ParametersWindowArgs>(p, string.Empty), "OpenWindow");
        }

        #endregion
    }
}
