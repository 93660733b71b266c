/*
 * Backs a WPF resource dictionary whose constructor fills it from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Skin.Telvirex
{
    /// <summary>
    /// Interaction logic for Telvirex.xaml
    /// </summary>
    public partial class Telvirex : ResourceDictionary
    {
        public Telvirex()
        {
            // Loads the XAML-defined resources; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
