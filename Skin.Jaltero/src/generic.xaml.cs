/*
 * Backs a WPF resource dictionary whose constructor fills it from its paired XAML markup.
 */
using System.Resources;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Skin.Jaltero
{
    public partial class Jaltero : System.Windows.ResourceDictionary
    {
        public Jaltero()
        {
            // Without this call the dictionary stays empty, so resource lookups against it would
            // find nothing.
            InitializeComponent();
        }
    }
}
