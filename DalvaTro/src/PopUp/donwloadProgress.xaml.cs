/*
 * Loads a user control's markup through InitializeComponent, with no code-behind logic.
 */
#region Using directives
using System.Windows;
using System.Windows.Controls; 
#endregion

namespace DalvaTro.PopUp
{
    public partial class donwloadProgress : UserControl
    {
        #region Constructors
        public donwloadProgress()
        {
            InitializeComponent();
        }
        #endregion
    }
}
