/*
 * Attached properties for a TextBlock that recolor its foreground so it contrasts with a given
 * background brush. When BlendingMode is set to true, the color change is deferred to the block's
 * first Loaded. Setting ParentColor recolors at once, or defers to Loaded while the block is not
 * yet loaded. Blending classifies text and background as dark or light by perceived brightness. It
 * changes the text color only when both fall in the same class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalvaTro.Extensions
{
    /// <summary>
    /// класс расширения для смены цвета TextBlock на контрастный с фоном
    /// </summary>
    public class BlendingExtension
    {
        /// <summary>
        /// Both attached properties are registered with TextBlock as their owner type.
        /// </summary>
        public static readonly DependencyProperty BlendingModeProperty =
            DependencyProperty.RegisterAttached(
            "BlendingMode",
            typeof(bool),
            typeof(TextBlock), new PropertyMetadata(false));

        public static bool GetBlendingMode(DependencyObject obj)
        {
            return (bool)obj.GetValue(BlendingModeProperty);
        }

        public static void SetBlendingMode(DependencyObject obj, bool value)
        {
            obj.SetValue(BlendingModeProperty, value);
            // Turning the mode on for anything other than a TextBlock throws
            // NotSupportedException.
            if (value)
            {
                var tb = obj as TextBlock;
                if (tb != null)
                {
                    tb.Loaded += Tb_Loaded;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        public static readonly DependencyProperty ParentColorProperty =
            DependencyProperty.RegisterAttached(
            "ParentColor",
            typeof(Brush),
            typeof(TextBlock), new PropertyMetadata(null, onParentColorChanged));

        public static Brush GetParentColor(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ParentColorProperty);
        }

        public static void SetParentColor(DependencyObject obj, Brush value)
        {
            obj.SetValue(ParentColorProperty, value);
        }

        /// <summary>
        /// The handler unsubscribes itself, so each subscription recolors only once.
        /// </summary>
        private static void Tb_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBlock).Loaded -= Tb_Loaded;
            changeColor(sender as TextBlock);
        }

        private static void onParentColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tb = d as TextBlock;
            if (tb != null && !tb.IsLoaded && GetBlendingMode(tb))
            {
                // Removing before adding keeps a single subscription even if the color changes
                // several times before load.
                tb.Loaded -= Tb_Loaded;
                tb.Loaded += Tb_Loaded;
                return;
            }
            changeColor(d as TextBlock);
        }

        static void changeColor(TextBlock tb)
        {
            var newParentColor = GetParentColor(tb);
            // Only solid brushes are handled; gradient or image brushes on either side leave the
            // foreground as it is.
            if (newParentColor != null && newParentColor is SolidColorBrush && tb.Foreground is SolidColorBrush)
            {
                var scb = Blending(((SolidColorBrush)tb.Foreground).Color, ((SolidColorBrush)newParentColor).Color);
                tb.Foreground = scb;
            }
        }
        public static SolidColorBrush Blending(Color textColor, Color backgroundColor)
        {
            var htc = brightness(textColor);
            var hbg = brightness(backgroundColor);
            // Both light: white text becomes black and other colors are darkened. Both dark: black
            // text becomes white and others are lightened. A dark/light mix is already readable
            // and keeps its color.
            if (!htc && !hbg)
            {
                if (textColor == Colors.White)
                {
                    textColor = Colors.Black;
                }
                else
                {
                    textColor = darker(textColor, 0.5f);
                }
            }
            else if (htc && hbg)
            {
                if (textColor == Colors.Black)
                {
                    textColor = Colors.White;
                }
                else
                {
                    textColor = lighter(textColor, 1.5f);
                }
            }
            return new SolidColorBrush(textColor);
        }

        static bool brightness(Color color)
        {
            // Returns true for a dark color. The weights sum to 1.0, so the value ranges 0..255:
            // white gives 255 (false), black 0 (true), and gray 128 gives 128 (true).
            return (int)Math.Sqrt(color.R * color.R * 0.241 + color.G * color.G * 0.691 + color.B * color.B * 0.068) < 150;
        }

        static Color lighter(Color color, float perc)
        {
            // The color change is delegated to HlsColor, which receives the given factor.
            HlsColor hcolor = new HlsColor(color);
            color = hcolor.Lighter(perc);
            return color;
        }
        static Color darker(Color color, float perc)
        {
            HlsColor hcolor = new HlsColor(color);
            color = hcolor.Darker(perc);
            return color;
        }
    }
}
