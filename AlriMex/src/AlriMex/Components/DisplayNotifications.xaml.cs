/*
 * On load, and only on the desktop platform, moves each direct child's tooltip of stackRoot to the
 * right side by finding the ToolTipBehavior attached to that child and changing its position.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using ZenvoTec.Utils;
using DalvaTro.ToolTip;

namespace AlriMex.Components
{
    public partial class DisplayNotifications : UserControl
    {
        public DisplayNotifications()
        {
            InitializeComponent();
            Loaded += DisplayNotifications_Loaded;
        }

        private void DisplayNotifications_Loaded(object sender, RoutedEventArgs e)
        {
            // On other platforms the tooltip positions set in markup stay as they are.
            if (CSettings.PlatformOS == EPlatformOS.Desktop)
            {
                foreach (UIElement child in stackRoot.Children)
                {
                    var behaviors = Interaction.GetBehaviors(child);
                    // Children without a ToolTipBehavior are skipped, and only the first such
                    // behavior on a child is changed.
                    var behavior = behaviors.FirstOrDefault(u => u is ToolTipBehavior);
                    if (behavior != null)
                    {
                        var toolTipBehavior = behavior as ToolTipBehavior;
                        if (toolTipBehavior != null)
                            toolTipBehavior.ToolTipPosition = ToolTipBehavior.Position.Right;
                    }
                }
            }
        }

        private void resize()
        {
        }
    }
}
