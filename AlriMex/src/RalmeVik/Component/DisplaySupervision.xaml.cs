/*
 * Control whose Color dependency property drives the fill of its MyPath shape. The change callback
 * copies each new brush onto the path, so setting Color to null clears the fill.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalmeVik.Component
{
    public partial class DisplaySupervision:UserControl
    {
        public DisplaySupervision()
        {
            InitializeComponent();
        }


        public static readonly DependencyProperty ColorProperty =
      DependencyProperty.Register("Color", typeof(Brush),
      typeof(DisplaySupervision),
      new PropertyMetadata(null, UpdateTitle));

        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Runs on every Color change. e.NewValue as Brush yields null when the new value is null.
        /// </summary>
        private static void UpdateTitle(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((d as DisplaySupervision).MyPath).Fill = e.NewValue as Brush;
        }
    }
}
