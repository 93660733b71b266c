/*
 * Draws placeholder text inside an AutoCompleteBox by rendering a TextBlock, held in an off-screen
 * Canvas, into a WriteableBitmap and setting that bitmap as the box's Background through an
 * ImageBrush. The behavior's styling properties are bound to the TextBlock, so styling flows
 * through bindings rather than being copied. OnAttached builds the Canvas and TextBlock and
 * subscribes to SizeChanged and TextChanged. A resize, or a switch between empty and non-empty
 * text, re-renders the bitmap through UpdateWatermark. When the box's Background is bound, that
 * binding is moved onto the Canvas, so the bound brush shows behind the text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DalvaTro.Behavior
{
    public class AutoCompleteBoxWatermarkBehavior : Behavior<AutoCompleteBox>
    {
        /// <summary>
        /// The string drawn as the placeholder; this and every styling property below reach the
        /// TextBlock only through the bindings made in OnAttached.
        /// </summary>
        public static readonly DependencyProperty WatermarkTextProperty
            = DependencyProperty.Register("WatermarkText", typeof (string), typeof (AutoCompleteBoxWatermarkBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty WatermarkFontSizeProperty
            = DependencyProperty.Register("WatermarkFontSize", typeof (double), typeof (AutoCompleteBoxWatermarkBehavior),
                                          new PropertyMetadata(12.0));

        public static readonly DependencyProperty WatermarkFontFamilyProperty
            =
            DependencyProperty.Register("WatermarkFontFamily", typeof (FontFamily), typeof (AutoCompleteBoxWatermarkBehavior),
                                        new PropertyMetadata(new FontFamily("Century Gothic")));

        public static readonly DependencyProperty WatermarkFontWeightProperty
            =
            DependencyProperty.Register("WatermarkFontWeight", typeof (FontWeight), typeof (AutoCompleteBoxWatermarkBehavior),
                                        new PropertyMetadata(FontWeights.Thin));

        public static readonly DependencyProperty WatermarkFontStyleProperty =
            DependencyProperty.Register("WatermarkFontStyle", typeof (FontStyle), typeof (AutoCompleteBoxWatermarkBehavior),
                                        new PropertyMetadata(FontStyles.Italic));

        public static readonly DependencyProperty WatermarkHorizontalAlignmentProperty
            = DependencyProperty.Register("WatermarHorizontalAlignment", typeof (HorizontalAlignment),
                                          typeof (AutoCompleteBoxWatermarkBehavior), new PropertyMetadata(HorizontalAlignment.Stretch));

        public string WatermarkText
        {
            get { return (string) GetValue(WatermarkTextProperty); }
            set { SetValue(WatermarkTextProperty, value); }
        }

        public double WatermarkFontSize
        {
            get { return (double) GetValue(WatermarkFontSizeProperty); }
            set { SetValue(WatermarkFontSizeProperty, value); }
        }

        public FontFamily WatermarkFontFamily
        {
            get { return (FontFamily) GetValue(WatermarkFontFamilyProperty); }
            set { SetValue(WatermarkFontFamilyProperty, value); }
        }

        public FontWeight WatermarkFontWeight
        {
            get { return (FontWeight) GetValue(WatermarkFontWeightProperty); }
            set { SetValue(WatermarkFontWeightProperty, value); }
        }

        public FontStyle WatermarkFontStyle
        {
            get { return (FontStyle) GetValue(WatermarkFontStyleProperty); }
            set { SetValue(WatermarkFontStyleProperty, value); }
        }

        public HorizontalAlignment WatermarkHorizontalAlignment
        {
            get { return (HorizontalAlignment) GetValue(WatermarkHorizontalAlignmentProperty); }
            set { SetValue(WatermarkHorizontalAlignmentProperty, value); }
        }

        public FontStretch WatermarkFontStretch
        {
            get { return (FontStretch) GetValue(WatermarkFontStretchProperty); }
            set { SetValue(WatermarkFontStretchProperty, value); }
        }

        public static readonly DependencyProperty WatermarkFontStretchProperty =
            DependencyProperty.Register("WatermarkFontStretch", typeof (FontStretch), typeof (AutoCompleteBoxWatermarkBehavior),
                                        new PropertyMetadata(FontStretches.Normal));

        public Brush WatermarkForeground
        {
            get { return (Brush) GetValue(WatermarkForegroundProperty); }
            set { SetValue(WatermarkForegroundProperty, value); }
        }

        /// <summary>
        /// The gray brush is created once in the metadata, so every behavior that leaves this
        /// property unset shares the same brush instance.
        /// </summary>
        public static readonly DependencyProperty WatermarkForegroundProperty =
            DependencyProperty.Register("WatermarkForeground", typeof (Brush), typeof (AutoCompleteBoxWatermarkBehavior),
                                        new PropertyMetadata(new SolidColorBrush(Colors.Gray)));

        public Thickness WatermarkMargin
        {
            get { return (Thickness) GetValue(WatermarkMarginProperty); }
            set { SetValue(WatermarkMarginProperty, value); }
        }

        public static readonly DependencyProperty WatermarkMarginProperty =
            DependencyProperty.Register("WatermarkMargin", typeof (Thickness), typeof (AutoCompleteBoxWatermarkBehavior), new PropertyMetadata(default(Thickness)));

        /// <summary>
        /// Never placed in the visual tree; it exists only to be rendered into a bitmap, and its
        /// Background carries the box's original background so the snapshot keeps it behind the
        /// text.
        /// </summary>
        Canvas _watermarkHolder;
        /// <summary>
        /// Its Visibility doubles as the record of whether the box was empty at the last text
        /// change.
        /// </summary>
        TextBlock _watermark;

        /// <summary>
        /// After attaching, a property change updates the TextBlock at once, but the box only shows
        /// it once the bitmap is re-rendered on the next resize or empty/non-empty switch.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            // Get a reference to our AutoCompleteBox, this is a strongly-typed behavior so we know it will be an AutoCompleteBox
            AutoCompleteBox textBox = AssociatedObject;

            // Create our watermark
            _watermarkHolder = new Canvas();
            _watermark = new TextBlock();

            // Create Bindings to our TextBlock
            var watermarkTextBinding = new Binding("WatermarkText");
            // Source is set explicitly because the TextBlock sits outside the visual tree and has
            // no DataContext, so the path resolves against this behavior's own CLR properties.
            watermarkTextBinding.Source = this;

            BindingOperations.SetBinding(_watermark, TextBlock.TextProperty, watermarkTextBinding);

            var watermarkHorAlignmentBinding = new Binding("WatermarkHorizontalAlignment") {Source = this};
            BindingOperations.SetBinding(_watermark, TextBlock.HorizontalAlignmentProperty, watermarkHorAlignmentBinding);

            var watermarkFontSizeBinding = new Binding("WatermarkFontSize") {Source = this};
            BindingOperations.SetBinding(_watermark, TextBlock.FontSizeProperty, watermarkFontSizeBinding);

            var watermarkFontFamilyBinding = new Binding("WatermarkFontFamily");
            watermarkFontFamilyBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.FontFamilyProperty, watermarkFontFamilyBinding);

            var watermarkFontWeightBinding = new Binding("WatermarkFontWeight");
            watermarkFontWeightBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.FontWeightProperty, watermarkFontWeightBinding);

            var watermarkFontStyleBinding = new Binding("WatermarkFontStyle");
            watermarkFontStyleBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.FontStyleProperty, watermarkFontStyleBinding);

            var watermarkFontStretchBinding = new Binding("WatermarkFontStretch");
            watermarkFontStretchBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.FontStretchProperty, watermarkFontStretchBinding);

            var watermarkForegroundBinding = new Binding("WatermarkForeground");
            watermarkForegroundBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.ForegroundProperty, watermarkForegroundBinding);

            var watermarkMarginBinding = new Binding("WatermarkMargin");
            watermarkMarginBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.MarginProperty, watermarkMarginBinding);

            _watermarkHolder.Children.Add(_watermark);

            // SizeChanged supplies the size the Canvas is rendered at, and TextChanged shows or
            // hides the text as the box empties or fills.
            textBox.SizeChanged += OnSizeChanged;
            textBox.TextChanged += OnTextBoxTextChanged;


            // set the watermark as the background to this text box using an ImageBrush
            if (textBox.GetBindingExpression(Control.BackgroundProperty) == null)
            {
                // If they previously specified a background, be sure to set the background colour of our panel 
                // to the same thing.
                if (textBox.Background != null)
                    _watermarkHolder.Background = textBox.Background;

                // This first render happens only for an unbound background, whose brush was copied
                // to the Canvas above; with a bound Background the first render waits for
                // SizeChanged.
                UpdateWatermark();
            }
        }

        /// <summary>
        /// Only the two event handlers are removed; the ImageBrush set as Background stays on the
        /// box.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();

            var textBox = AssociatedObject;
            textBox.TextChanged -= OnTextBoxTextChanged;
            textBox.SizeChanged -= OnSizeChanged;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Matching the Canvas to the box gives the bitmap the box's pixel size, and with
            // Stretch.None the text is drawn at its own size rather than scaled.
            _watermarkHolder.Width = e.NewSize.Width;
            _watermarkHolder.Height = e.NewSize.Height;

            UpdateWatermark();
        }

        /// <summary>
        /// The first call that finds a bound Background moves that binding to the Canvas; assigning
        /// the ImageBrush then gives the box a local value, so later calls find no binding and skip
        /// that step.
        /// </summary>
        void UpdateWatermark()
        {
            var textBox = AssociatedObject;
            if (textBox.GetBindingExpression(Control.BackgroundProperty) != null)
                OnOriginalBackgroundSet(null, null);
            // The bitmap is a one-time snapshot of the Canvas with no transform and does not
            // follow later changes, which is why every visible change calls this method again.
            var image = new WriteableBitmap(_watermarkHolder, null);
            var imgBrush = new ImageBrush() {ImageSource = image};
            imgBrush.Stretch = Stretch.None;
            textBox.Background = imgBrush;
        }

        private void OnBackgroundChange(object newValue, object oldValue)
        {
            UpdateWatermark();
        }

        /// <summary>
        /// Builds a binding with the same Path whose Source is the object the original binding
        /// resolved against, applies it to the Canvas, then clears the box's own binding. It
        /// expects a binding expression to exist, and both parameters are unused.
        /// </summary>
        private void OnOriginalBackgroundSet(object newValue, object oldValue)
        {
            BindingExpression expression = AssociatedObject.GetBindingExpression(Control.BackgroundProperty);
            Binding parentBinding = expression.ParentBinding;

            var tempBinding = new Binding();
            tempBinding.Path = parentBinding.Path;
            tempBinding.Source = expression.DataItem;
            _watermarkHolder.SetBinding(Panel.BackgroundProperty, tempBinding);

            // Clear the background value we set previously
            AssociatedObject.ClearValue(Control.BackgroundProperty);
        }

        /// <summary>
        /// Redraws only on a change of emptiness: typing "a" into an empty box hides the text and
        /// redraws once, typing "b" next matches neither branch, and deleting back to "" shows it
        /// again.
        /// </summary>
        private void OnTextBoxTextChanged(object sender, RoutedEventArgs e)
        {
            bool isEmpty = AssociatedObject.Text.Length == 0;

            if (isEmpty && _watermark.Visibility == Visibility.Collapsed)
            {
                _watermark.Visibility = Visibility.Visible;
                UpdateWatermark();
            }
            else if (!isEmpty && _watermark.Visibility == Visibility.Visible)
            {
                _watermark.Visibility = Visibility.Collapsed;
                UpdateWatermark();
            }
        }
    }
}
