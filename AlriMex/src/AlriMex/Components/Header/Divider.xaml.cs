/*
 * A separator with no logic, placed between presence menu entries and ignored when selected.
 */
using System.Windows;
using System.Windows.Controls;

using TWS_Constants;
using TWS_Logger;
using ZenvoTec.ViewModels;

namespace AlriMex.Components.Header
{
    public partial class Divider : UserControl
    {
        #region Constructor

        public Divider()
        {
            InitializeComponent();
        }

        #endregion
    }
}
