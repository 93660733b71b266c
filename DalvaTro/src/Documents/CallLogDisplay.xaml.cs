/*
 * Code-behind for a user control that only loads its XAML content and adds no behavior.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;

namespace DalvaTro.Documents
{
    public partial class CallLogDisplay : UserControl
    {        
        public CallLogDisplay()
        {
            InitializeComponent();            
        }
    }
}
