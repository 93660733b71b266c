/*
 * Code-behind for a XAML resource dictionary whose constructor loads the markup-defined resources.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Skin.BluStar
{
    public partial class Welralin: ResourceDictionary
    {
        public Welralin()
        {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
