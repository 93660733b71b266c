/*
 * Quick-action bar control that, once loaded on Windows, moves the tooltips of its buttons to the
 * right.
 */
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Utils;
using System.Windows.Interactivity;
using System.Linq;
using DalvaTro.ToolTip;
using ZenvoTec.ViewModels.CallerModels;
using TWS_Database.ViewModels.Preferences;

namespace AlriMex.Components
{
    /// <summary>
    /// Les autres actions pouvant etre faites à la suite d'un appel
    /// Mobile,Mail,Notes,Appels
    /// </summary>
    public partial class DisplayQuickActions : UserControl
    {
        public DisplayQuickActions()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(DisplayNotifications_Loaded);
        }

        void DisplayNotifications_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies only on Windows; on other platforms the tooltips keep their default
            // position.
            if (CSettings.PlatformOS == EPlatformOS.Windows)
            {
                foreach (var button in stackRoot.Children.OfType<DependencyObject>())
                {
                    // Looks for a ToolTipBehavior among each child's attached behaviors, and
                    // children without one are skipped.
                    var b = Interaction.GetBehaviors(button).FirstOrDefault(u => u is ToolTipBehavior);
                    if (b != null) (b as ToolTipBehavior).ToolTipPosition = ToolTipBehavior.Position.Right;
                }
            }
        }
    }
}
