/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace RalmeVik.General.CultureGeneral
{
    public partial class CultureGeneral : UserControl
    {
        public CultureGeneral()
        {
            InitializeComponent();
        }
    }
}
