/*
 * Code-behind for a user control that only loads its markup; any exception from
 * InitializeComponent is silently swallowed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TWS_Localizing_SL;
using TWS_Logger;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels.Caller;

namespace AlriMex.Components
{
    public partial class DisplayCallsQueues : UserControl
    {
        public DisplayCallsQueues()
        {
            try
            {
                this.InitializeComponent();
            }
            catch { }
        }
    }
}
