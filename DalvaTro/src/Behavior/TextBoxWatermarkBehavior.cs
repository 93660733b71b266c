/*
 * Paints a hint text into a TextBox's background image. On attach it builds an off-screen Canvas
 * holding a TextBlock whose text, font, colour, alignment and margin are bound to this behavior's
 * properties. It then renders that canvas into a bitmap and sets it as the box's Background
 * through an ImageBrush. Size changes resize the canvas and re-render it, while text changes show
 * or hide the hint only when the box turns empty or non-empty. The box's original background,
 * whether a plain brush or a data binding, is moved onto the canvas so it stays visible behind the
 * hint.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interactivity;

namespace DalvaTro.Behavior
{
    public class TextBoxWatermarkBehavior : Behavior<System.Windows.Controls.TextBox>
    {
        /// <summary>
        /// Changing any of these properties updates the TextBlock through its binding, but the
        /// background image is only re-rendered on the next size change or emptiness flip, so a new
        /// value shows only after one of those.
        /// </summary>
        public static readonly DependencyProperty WatermarkTextProperty = DependencyProperty.Register(
            "WatermarkText",
            typeof(string),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(null)
        );

        public static readonly DependencyProperty WatermarkFontSizeProperty = DependencyProperty.Register(
            "WatermarkFontSize",
            typeof(double),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(12.0)
        );

        public static readonly DependencyProperty WatermarkFontFamilyProperty = DependencyProperty.Register(
            "WatermarkFontFamily",
            typeof(FontFamily),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(new FontFamily("Century Gothic"))
        );

        public static readonly DependencyProperty WatermarkFontWeightProperty = DependencyProperty.Register(
            "WatermarkFontWeight",
            typeof(FontWeight),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(FontWeights.Thin)
        );

        public static readonly DependencyProperty WatermarkFontStyleProperty = DependencyProperty.Register(
            "WatermarkFontStyle",
            typeof(FontStyle),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(FontStyles.Italic)
        );

        public static readonly DependencyProperty WatermarkHorizontalAlignmentProperty = DependencyProperty.Register(
            "WatermarHorizontalAlignment",
            typeof(HorizontalAlignment),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(HorizontalAlignment.Stretch)
        );

        public static readonly DependencyProperty WatermarkFontStretchProperty = DependencyProperty.Register(
            "WatermarkFontStretch",
            typeof(FontStretch),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(FontStretches.Normal)
        );

        /// <summary>
        /// The default brush instance comes from the property metadata, so every behavior without
        /// its own value shares it.
        /// </summary>
        public static readonly DependencyProperty WatermarkForegroundProperty = DependencyProperty.Register(
            "WatermarkForeground",
            typeof(Brush),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(new SolidColorBrush(Colors.Gray))
        );

        public static readonly DependencyProperty WatermarkMarginProperty = DependencyProperty.Register(
            "WatermarkMargin",
            typeof(Thickness),
            typeof(TextBoxWatermarkBehavior),
            new PropertyMetadata(new Thickness())
        );

        public string WatermarkText
        {
            get
            {
                return (string)GetValue(WatermarkTextProperty);
            }
            set
            {
                SetValue(WatermarkTextProperty, value);
            }
        }

        public double WatermarkFontSize
        {
            get
            {
                return (double)GetValue(WatermarkFontSizeProperty);
            }
            set
            {
                SetValue(WatermarkFontSizeProperty, value);
            }
        }

        public FontFamily WatermarkFontFamily
        {
            get
            {
                return (FontFamily)GetValue(WatermarkFontFamilyProperty);
            }
            set
            {
                SetValue(WatermarkFontFamilyProperty, value);
            }
        }

        public FontWeight WatermarkFontWeight
        {
            get
            {
                return (FontWeight)GetValue(WatermarkFontWeightProperty);
            }
            set
            {
                SetValue(WatermarkFontWeightProperty, value);
            }
        }

        public FontStyle WatermarkFontStyle
        {
            get
            {
                return (FontStyle)GetValue(WatermarkFontStyleProperty);
            }
            set
            {
                SetValue(WatermarkFontStyleProperty, value);
            }
        }

        public HorizontalAlignment WatermarkHorizontalAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(WatermarkHorizontalAlignmentProperty);
            }
            set
            {
                SetValue(WatermarkHorizontalAlignmentProperty, value);
            }
        }

        public FontStretch WatermarkFontStretch
        {
            get
            {
                return (FontStretch)GetValue(WatermarkFontStretchProperty);
            }
            set
            {
                SetValue(WatermarkFontStretchProperty, value);
            }
        }

        public Brush WatermarkForeground
        {
            get
            {
                return (Brush)GetValue(WatermarkForegroundProperty);
            }
            set
            {
                SetValue(WatermarkForegroundProperty, value);
            }
        }

        public Thickness WatermarkMargin
        {
            get
            {
                return (Thickness)GetValue(WatermarkMarginProperty);
            }
            set
            {
                SetValue(WatermarkMarginProperty, value);
            }
        }

        /// <summary>
        /// Off-screen source for the background bitmap: it is not added to the visual tree here,
        /// and it holds the hint TextBlock as its one child plus the box's original background.
        /// </summary>
        private Canvas _watermarkHolder;
        private TextBlock _watermark;

        protected override void OnAttached()
        {
            base.OnAttached();

            var textBox = this.AssociatedObject;


            _watermarkHolder = new Canvas();
            _watermark = new TextBlock();


            // Binding with this behavior as source keeps the TextBlock in step with the nine
            // properties above, with no values copied by hand.
            var watermarkTextBinding = new Binding("WatermarkText") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.TextProperty, watermarkTextBinding);


            var watermarkHorizontalAlignBinding = new Binding("WatermarkHorizontalAlignment") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.HorizontalAlignmentProperty, watermarkHorizontalAlignBinding);

            var watermarkFontSizeBinding = new Binding("WatermarkFontSize") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.FontSizeProperty, watermarkFontSizeBinding);

            var watermarkFontFamilyBinding = new Binding("WatermarkFontFamily") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.FontFamilyProperty, watermarkFontFamilyBinding);

            var watermarkFontWeightBinding = new Binding("WatermarkFontWeight") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.FontWeightProperty, watermarkFontWeightBinding);

            var watermarkFontStyleBinding = new Binding("WatermarkFontStyle") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.FontStyleProperty, watermarkFontStyleBinding);

            var watermarkFontStretchBinding = new Binding("WatermarkFontStretch") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.FontStretchProperty, watermarkFontStretchBinding);

            var watermarkForegroundBinding = new Binding("WatermarkForeground") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.ForegroundProperty, watermarkForegroundBinding);


            var watermarkMarginBinding = new Binding("WatermarkMargin") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.MarginProperty, watermarkMarginBinding);


            _watermarkHolder.Children.Add(_watermark);
            if (textBox.Text.Length > 0)
                _watermark.Visibility = Visibility.Collapsed;



            // Both handlers are attached before the early return below, so a box with a bound
            // Background still gets its first snapshot from its first size change.
            textBox.SizeChanged += OnSizeChanged;
            textBox.TextChanged += OnTextBoxTextChanged;

            // When Background is data-bound, attach stops here: its source is not resolved yet,
            // so the binding is moved to the holder by the first snapshot.
            if (textBox.GetBindingExpression(TextBox.BackgroundProperty) != null)
                return;

            // Copying the brush keeps the box's own colour behind the hint, since the snapshot
            // below replaces Background; a null background leaves the canvas transparent.
            if (textBox.Background != null)
                _watermarkHolder.Background = textBox.Background;

            // At attach the canvas has no explicit size yet; OnSizeChanged gives it the box's size
            // and redraws.
            UpdateWatermark();
        }

        protected override void OnDetaching()
        {
            // Unhooking both handlers stops further redraws of the hint.
            base.OnDetaching();
            var textBox = this.AssociatedObject;
            textBox.TextChanged -= OnTextBoxTextChanged;
            textBox.SizeChanged -= OnSizeChanged;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Matching the canvas to the box's new size makes the rendered bitmap cover the box,
            // and Stretch.None draws it unscaled.
            _watermarkHolder.Width = e.NewSize.Width;
            _watermarkHolder.Height = e.NewSize.Height;
            UpdateWatermark();
        }

        /// <summary>
        /// Every redraw re-renders the whole canvas into a new bitmap and replaces the box's
        /// Background with a fresh ImageBrush; earlier brushes are not reused.
        /// </summary>
        private void UpdateWatermark()
        {
            var textBox = this.AssociatedObject;
            // The move runs once: OnOriginalBackgroundSet clears the box's Background, so later
            // calls find no binding expression and go straight to rendering.
            if (textBox.GetBindingExpression(Control.BackgroundProperty) != null)
                OnOriginalBackgroundSet(null, null);
            // The bitmap is taken from the canvas in its current state, so visibility and size
            // must be set before this call, as the text and size handlers do.
            var wb = new WriteableBitmap(_watermarkHolder, null);
            var newBackground = new ImageBrush()
            {
                ImageSource = wb,
                Stretch = Stretch.None
            };
            textBox.Background = newBackground;
        }

        private void OnBackgroundChange(object newValue, object oldValue)
        {
            UpdateWatermark();
        }

        private void OnOriginalBackgroundSet(object newValue, object oldValue)
        {
            // Background on the box must still be bound here, or binding is null and the next line
            // throws; UpdateWatermark checks this before calling.
            var binding = AssociatedObject.GetBindingExpression(Control.BackgroundProperty);
            var originalBinding = binding.ParentBinding;
            var newBinding = new Binding();
            newBinding.Path = originalBinding.Path;
            // Only the path is carried over, with the item the original binding resolved to as a
            // fixed source, so the canvas follows the same data value.
            newBinding.Source = binding.DataItem;
            _watermarkHolder.SetBinding(Panel.BackgroundProperty, newBinding);
            // Clearing the bound value leaves Background free for the ImageBrush that
            // UpdateWatermark assigns next.
            AssociatedObject.ClearValue(Control.BackgroundProperty);
        }

        /// <summary>
        /// The hint is redrawn only when emptiness flips, not on every keystroke; a box starting
        /// with text has the hint hidden at attach.
        /// </summary>
        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Typing 'a' into an empty box: isEmpty is false and the hint is visible, so the
            // second branch hides it and redraws; a second key hits neither branch.
            var isEmpty = this.AssociatedObject.Text.Length == 0;
            if (isEmpty && _watermark.Visibility == Visibility.Collapsed)
            {
                _watermark.Visibility = Visibility.Visible;
                UpdateWatermark();
            }
            if (!isEmpty && _watermark.Visibility == Visibility.Visible)
            {
                _watermark.Visibility = Visibility.Collapsed;
                UpdateWatermark();
            }
        }

    }

}
