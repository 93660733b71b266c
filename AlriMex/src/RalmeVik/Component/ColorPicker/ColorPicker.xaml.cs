/*
 * Code-behind for a color-picker control. Clicking its swatch border opens the shared
 * ColorPickerPopUp at the swatch's current solid color, and close() dismisses it through the same
 * static popup API. The Color dependency property holds the chosen color as a string. When the
 * button loads, its element is passed to the DalvaTro translation renderer.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalmeVik.Component.ColorPicker
{
    public partial class ColorPicker
    {
        private ColorPickerPopUp _cpp;

        public static readonly DependencyProperty ColorProperty =
                                DependencyProperty.Register("Color", typeof(string), 
                                typeof(ColorPicker), null);

        public string Color
        {
            get { return (string)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        

        public ColorPicker()
        {
            InitializeComponent();
            _cpp = new ColorPickerPopUp();
        }

        private void buttonColorPicker_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a Border. A null background skips opening the popup, and
            // otherwise the brush's Color is the popup's starting color.
            if ((System.Windows.Media.SolidColorBrush)((Border)sender).Background != null)
                ColorPickerPopUp.Open(this,
                    ((System.Windows.Media.SolidColorBrush)((Border)sender).Background).Color);
        }

        public void close()
        {
            ColorPickerPopUp.Close();
        }


        private void buttonColorPicker_Loaded(object sender, RoutedEventArgs e)
        {
            DalvaTro.TranslateComponent.RendererTranslate((FrameworkElement)sender);
        }

    }
}
