/*
 * A user control with no logic beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace AlriMex.Components.Body
{
    public partial class DisplayNotifications : UserControl
    {
        #region Constructor

        public DisplayNotifications()
        {
            InitializeComponent();
        }

        #endregion
    }
}
