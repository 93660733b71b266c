/*
 * Loads a popup control's markup through InitializeComponent and adds no behaviour of its own.
 */
#region Using Directives
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight.Messaging; 

using TWS_Logger; 

using ZenvoTec; 
#endregion

namespace DalvaTro.PopUp
{
    public partial class LoginOptions : UserControl
    {
        #region Constructors
        public LoginOptions()
        {
            InitializeComponent();
        }      
        #endregion  
    }
}
