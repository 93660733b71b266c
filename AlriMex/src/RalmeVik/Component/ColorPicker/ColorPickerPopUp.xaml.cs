/*
 * Shows one shared color-picking popup for DalvaTro.ColorPicker controls. Open closes any open
 * popup, builds a new popup, places it 20 units right and below the calling picker within the main
 * preferences LayoutRoot, and remembers that picker. OK writes the chosen color back to the
 * remembered picker as a string, and Cancel only closes the popup. Because the popup and picker
 * are static, only the most recently opened picker receives a result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using SilverlightContrib.Controls;

namespace RalmeVik.Component.ColorPicker
{
    public partial class ColorPickerPopUp : UserControl
    {
        /// <summary>
        /// Static and replaced by each Open, so OK always updates the picker that opened the
        /// current popup.
        /// </summary>
        static DalvaTro.ColorPicker _colorPicker;

        static Popup _pop;

        public ColorPickerPopUp()
        {
            InitializeComponent();
        }

        public static void Close()
        {
            if (_pop != null)
            {
                _pop.IsOpen = false;
            }
        }

        public static void Open(DalvaTro.ColorPicker colorPicker, Color selectedColor)
        {
            // An already open popup is closed before it is replaced, so at most one is open.
            if (_pop != null && _pop.IsOpen)
            {
                _pop.IsOpen = false;
            }

            _pop = new Popup();
            var content = new ColorPickerPopUp();
            _pop.Child = content;

            _pop.SetWindow(MainWindowPreferences.Instance.GetWindow());

            var controlPosition = colorPicker.TransformToVisual(MainWindowPreferences.Instance.LayoutRoot).Transform(new Point(0, 0));
            // For example, a picker at (100, 50) relative to LayoutRoot gets margins left 120 and
            // top 70.
            _pop.Margin = new Thickness(controlPosition.X + 20, controlPosition.Y + 20, 0, 0);
            content.cPicker.SelectedColor = selectedColor;
            _colorPicker = colorPicker;
            _pop.IsOpen = true;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            var browsh = new SolidColorBrush();
            browsh.Color = cPicker.SelectedColor;
            // Color.ToString produces the "#AARRGGBB" form, so opaque red is stored as
            // "#FFFF0000".
            _colorPicker.Color = browsh.Color.ToString();
            _pop.IsOpen = false;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _pop.IsOpen = false;
        }
    }
}
