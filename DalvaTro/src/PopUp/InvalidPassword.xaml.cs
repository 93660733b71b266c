/*
 * Loads a password popup's markup and starts the PassPhone box with an empty password; callers can
 * set ParentElement themselves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Managers;
using TWS_Database;

using TWS_Logger;


namespace DalvaTro.PopUp
{
    public partial class InvalidPassword : UserControl
    {
        #region Attributes

        public FrameworkElement ParentElement;
        
        #endregion

        #region Constructor
        public InvalidPassword()
        {
            InitializeComponent();
            PassPhone.Password = String.Empty;

        }
        #endregion

    }
}
