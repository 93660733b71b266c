/*
 * Shows watermark text in a PasswordBox by painting it into the box's background. A Canvas holding
 * a TextBlock is rendered into a WriteableBitmap, and that bitmap becomes the box's Background
 * through an ImageBrush. The TextBlock's text and font settings are bound to this behavior's
 * Watermark properties. Password changes toggle the TextBlock's visibility and re-render the
 * image, and size changes resize the canvas and re-render it too. When the box's Background is
 * data-bound, that binding is moved onto the canvas and cleared from the box, so the rendered
 * image keeps the bound background.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DalvaTro.Behavior
{
    public class PasswordWatermarkBehavior : Behavior<PasswordBox>
    {
        public static readonly DependencyProperty WatermarkTextProperty =
            DependencyProperty.Register("WatermarkText", typeof(string), typeof(PasswordWatermarkBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty WatermarkFontSizeProperty =
            DependencyProperty.Register("WatermarkFontSize", typeof(double), typeof(PasswordWatermarkBehavior), new PropertyMetadata(12.0));

        public static readonly DependencyProperty WatermarkFontFamilyProperty =
            DependencyProperty.Register("WatermarkFontFamily", typeof(FontFamily), typeof(PasswordWatermarkBehavior), new PropertyMetadata(new FontFamily("Century Gothic")));

        public static readonly DependencyProperty WatermarkFontWeightProperty =
            DependencyProperty.Register("WatermarkFontWeight", typeof(FontWeight), typeof(PasswordWatermarkBehavior), new PropertyMetadata(FontWeights.Thin));

        public static readonly DependencyProperty WatermarkFontStyleProperty =
            DependencyProperty.Register("WatermarkFontStyle", typeof(FontStyle), typeof(PasswordWatermarkBehavior), new PropertyMetadata(FontStyles.Italic));

        public static readonly DependencyProperty WatermarkHorizontalAlignmentProperty =
            DependencyProperty.Register("WatermarHorizontalAlignment", typeof(HorizontalAlignment), typeof(PasswordWatermarkBehavior), new PropertyMetadata(HorizontalAlignment.Stretch));

        public static readonly DependencyProperty WatermarkFontStretchProperty =
            DependencyProperty.Register("WatermarkFontStretch", typeof(FontStretch), typeof(PasswordWatermarkBehavior), new PropertyMetadata(FontStretches.Normal));
        public static readonly DependencyProperty WatermarkForegroundProperty =
            DependencyProperty.Register("WatermarkForeground", typeof(Brush), typeof(PasswordWatermarkBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        public static readonly DependencyProperty WatermarkMarginProperty =
            DependencyProperty.Register("WatermarkMargin", typeof(Thickness), typeof(PasswordWatermarkBehavior), new PropertyMetadata(new Thickness()));

        public string WatermarkText
        {
            get { return (string)GetValue(WatermarkTextProperty); }
            set { SetValue(WatermarkTextProperty, value); }
        }

        public double WatermarkFontSize
        {
            get { return (double)GetValue(WatermarkFontSizeProperty); }
            set { SetValue(WatermarkFontSizeProperty, value); }
        }

        public FontFamily WatermarkFontFamily
        {
            get { return (FontFamily)GetValue(WatermarkFontFamilyProperty); }
            set { SetValue(WatermarkFontFamilyProperty, value); }
        }

        public FontWeight WatermarkFontWeight
        {
            get { return (FontWeight)GetValue(WatermarkFontWeightProperty); }
            set { SetValue(WatermarkFontWeightProperty, value); }
        }

        public FontStyle WatermarkFontStyle
        {
            get { return (FontStyle)GetValue(WatermarkFontStyleProperty); }
            set { SetValue(WatermarkFontStyleProperty, value); }
        }

        public HorizontalAlignment WatermarkHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(WatermarkHorizontalAlignmentProperty); }
            set { SetValue(WatermarkHorizontalAlignmentProperty, value); }
        }

        public FontStretch WatermarkFontStretch
        {
            get { return (FontStretch)GetValue(WatermarkFontStretchProperty); }
            set { SetValue(WatermarkFontStretchProperty, value); }
        }

        public Brush WatermarkForeground
        {
            get { return (Brush)GetValue(WatermarkForegroundProperty); }
            set { SetValue(WatermarkForegroundProperty, value); }
        }

        public Thickness WatermarkMargin
        {
            get { return (Thickness)GetValue(WatermarkMarginProperty); }
            set { SetValue(WatermarkMarginProperty, value); }
        }

        /// <summary>
        /// Off-screen canvas that is rendered into the background image. It carries the box's
        /// original background so the image still shows it.
        /// </summary>
        private Canvas _watermarkHolder;
        /// <summary>
        /// Text block inside the canvas. Its visibility decides whether the rendered image shows
        /// the watermark.
        /// </summary>
        private TextBlock _watermark;

        protected override void OnAttached()
        {
            base.OnAttached();

            var textBox = this.AssociatedObject;

            _watermarkHolder = new Canvas();
            _watermark = new TextBlock();

            // Each binding uses the behavior itself as source, so later changes to the Watermark
            // properties reach the text block. The bitmap shown in the box, however, is redrawn
            // only when UpdateWatermark runs.
            Binding binding = new Binding("WatermarkText");
            binding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.TextProperty, binding);

            Binding horizontalAlignmentBinding = new Binding("WatermarkHorizontalAlignment") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.HorizontalAlignmentProperty, horizontalAlignmentBinding);

            Binding fontSizeBinding = new Binding("WatermarkFontSize") { Source = this };
            BindingOperations.SetBinding(_watermark, TextBlock.FontSizeProperty, fontSizeBinding);

            Binding fontFamilyBinding = new Binding("WatermarkFontFamily");
            fontFamilyBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.FontFamilyProperty, fontFamilyBinding);

            Binding fontWeightBinding = new Binding("WatermarkFontWeight");
            fontWeightBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.FontWeightProperty, fontWeightBinding);

            Binding fontStyleBinding = new Binding("WatermarkFontStyle");
            fontStyleBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.FontStyleProperty, fontStyleBinding);

            Binding fontStretchBinding = new Binding("WatermarkFontStretch");
            fontStretchBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.FontStretchProperty, fontStretchBinding);

            Binding foregroundBinding = new Binding("WatermarkForeground");
            foregroundBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.ForegroundProperty, foregroundBinding);

            Binding marginBinding = new Binding("WatermarkMargin");
            marginBinding.Source = this;
            BindingOperations.SetBinding(_watermark, TextBlock.MarginProperty, marginBinding);

            // The canvas is not placed in any visual tree here; it exists only to be rendered into
            // a bitmap.
            _watermarkHolder.Children.Add(_watermark);
            textBox.SizeChanged += OnSizeChanged;
            textBox.PasswordChanged += OnTextBoxTextChanged;

            
            // An unbound background is copied onto the canvas now and rendered at once. A bound
            // background is left in place until OnSizeChanged, which moves the binding to the
            // canvas before rendering.
            if (textBox.GetBindingExpression(Control.BackgroundProperty) == null)
            {
                //Save the original background
                if (textBox.Background != null)
                {
                    _watermarkHolder.Background = textBox.Background;
                }

                UpdateWatermark();
            }

            // Called with nulls to set the initial watermark visibility from the current password.
            // The handler ignores both arguments.
            OnTextBoxTextChanged(null, null);
        }

        /// <summary>
        /// Both event handlers are unhooked, but the last image brush stays in the box's
        /// Background.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            var textBox = this.AssociatedObject;
            textBox.PasswordChanged -= OnTextBoxTextChanged;
            textBox.SizeChanged -= OnSizeChanged;
        }

        /// <summary>
        /// Keeps the canvas the same size as the box, so the rendered image, drawn with
        /// Stretch.None, covers the box exactly.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            _watermarkHolder.Width = e.NewSize.Width;
            _watermarkHolder.Height = e.NewSize.Height;

            // While the box's Background is still bound, the binding is moved to the canvas.
            // OnOriginalBackgroundSet clears it from the box, so on later size changes this branch
            // no longer runs.
            if (this.AssociatedObject.GetBindingExpression(Control.BackgroundProperty) != null)
            {
                OnOriginalBackgroundSet(null, null);
            }

            UpdateWatermark();
        }

        /// <summary>
        /// Renders the canvas, including its background and the watermark text, into a new bitmap
        /// and replaces the password box's Background with it. A fresh bitmap and brush are created
        /// on every call.
        /// </summary>
        private void UpdateWatermark()
        {
            var textBox = this.AssociatedObject;
            WriteableBitmap textBoxImage = new WriteableBitmap(_watermarkHolder, null);
            ImageBrush brush = new ImageBrush { ImageSource = textBoxImage, Stretch = Stretch.None };
            textBox.Background = brush;
        }

        private void OnBackgroundChange(object newValue, object oldValue)
        {
            UpdateWatermark();
        }

        /// <summary>
        /// This will set the background back to the original if it get's set
        /// by a setter
        /// </summary>
        private void OnOriginalBackgroundSet(object newValue, object oldValue)
        {
            // Builds a new binding for the canvas from the box's Background binding path and its
            // current data item. Afterwards the box's own value is cleared, so UpdateWatermark can
            // assign the image brush. This assumes a binding exists; the caller in OnSizeChanged
            // checks for it first.
            var bindings = this.AssociatedObject.GetBindingExpression(Control.BackgroundProperty);
            var parentBinding = bindings.ParentBinding;
            var newBinding = new Binding();
            newBinding.Path = parentBinding.Path;
            newBinding.Source = bindings.DataItem;
            _watermarkHolder.SetBinding(Panel.BackgroundProperty, newBinding);

            //Clear the setter backing of the background property
            this.AssociatedObject.ClearValue(Control.BackgroundProperty);
        }

        private void OnTextBoxTextChanged(object sender, RoutedEventArgs e)
        {
            // hasContent is true when the password is empty, which is exactly when the watermark
            // should show.
            bool hasContent = this.AssociatedObject.Password.Length == 0;

            // The visibility checks mean a re-render happens only when the state actually flips;
            // typing a second character, for example, does nothing. A new TextBlock starts
            // Visible, so the first call on an empty box skips rendering, while a non-empty box
            // collapses the text and renders.
            if (hasContent && _watermark.Visibility == Visibility.Collapsed)
            {
                _watermark.Visibility = Visibility.Visible;
                UpdateWatermark();
            }

            if (!hasContent && _watermark.Visibility == Visibility.Visible)
            {
                _watermark.Visibility = Visibility.Collapsed;
                UpdateWatermark();
            }
        }
    }
}
