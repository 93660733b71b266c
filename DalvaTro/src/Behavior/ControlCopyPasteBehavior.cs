/*
 * Gives any element that sets the SetMenu attached property a right-click Cut/Copy/Paste popup.
 * All state is static: the target element, the popup, its items, the window and a flag for the
 * pointer being over the menu, so only one menu exists across the application. Right-button down
 * records the target. Right-button up closes any open popup, builds a fresh menu, enables items
 * according to the target and the clipboard, and opens the menu near the pointer. A menu click
 * acts on the recorded target and force-closes the popup; a left click in the window content or a
 * loss of focus closes it unless the pointer is inside the menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Effects;
using DalvaTro.Chat;
using SELDAREX_Localizing.Languages;
using Control = System.Windows.Controls.Control;
using TextBox = System.Windows.Controls.TextBox;

namespace DalvaTro.Behavior
{
    public class ControlCopyPasteBehavior : Behavior<Control>
    {
        /// <summary>
        /// The window holding the last target; its Content carries the left-click handler while the
        /// popup is open, and close removes that handler.
        /// </summary>
        private static Window parentWindow;

        /// <summary>
        /// Held weakly so the static field does not keep a removed element alive; it is replaced on
        /// every right-button down.
        /// </summary>
        private static WeakReference control;
        private static System.Windows.Controls.Primitives.Popup _popup;
        private static MenuItem _copy;
        private static MenuItem _cut;
        private static MenuItem _paste;
        private static MenuItem _lastfocus;
        /// <summary>
        /// Set by MouseMove and cleared by MouseLeave on the menu; while it is true, non-forced
        /// close calls do nothing.
        /// </summary>
        private static bool isInPopup = false;
      

        public object SetMenu
        {
            get { return (object)GetValue(SetMenuProperty); }
            set { SetValue(SetMenuProperty, value); }
        }


        /// <summary>
        /// The assigned value is never read; each change of SetMenu on an element runs SetMenuProp,
        /// which subscribes that element's right-button handlers.
        /// </summary>
        public static DependencyProperty SetMenuProperty = DependencyProperty.RegisterAttached("SetMenu", typeof(object), typeof(ControlCopyPasteBehavior), new PropertyMetadata(null, new PropertyChangedCallback(SetMenuProp)));


        private static void SetMenuProp(System.Windows.DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            control = new WeakReference(d as FrameworkElement);

           var currentControl = (control.Target as FrameworkElement);

            currentControl.MouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(control_MouseRightButtonDown);
            currentControl.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(control_MouseRightButtonUp);
        }

  
        /// <summary>
        /// Builds a new menu tree on every call and reassigns the static item fields, so
        /// setVisibleMenu and the positioning code work on the menu about to open. The
        /// "MenuBackgroundColor" and "MenuForegroundColor" application resources must exist and be
        /// Brushes.
        /// </summary>
        private static Grid CreateMenu()
        {
            StackPanel panel = new StackPanel();


            panel.SetValue(Panel.BackgroundProperty, ((Brush)Application.Current.Resources["MenuBackgroundColor"]));

            DropShadowEffect myDropShadowEffect = new DropShadowEffect();
            myDropShadowEffect.Color = Colors.Black;
            myDropShadowEffect.BlurRadius = 8;
            myDropShadowEffect.ShadowDepth = 7;
            myDropShadowEffect.Opacity = .5;
            myDropShadowEffect.Direction = 313;
            panel.Effect = myDropShadowEffect;


            _cut = new MenuItem() { Height = 24, Margin = new Thickness(0, 1, 0, 0), VerticalContentAlignment = VerticalAlignment.Center, Header = Language.Cut };
            _cut.SetValue(Control.ForegroundProperty, ((Brush)Application.Current.Resources["MenuForegroundColor"]));
            _cut.Click += _cut_Click;


            _copy = new MenuItem() { Height = 24, Margin = new Thickness(0, 1, 0, 0), VerticalContentAlignment = VerticalAlignment.Center };
            _copy.SetValue(Control.ForegroundProperty, ((Brush)Application.Current.Resources["MenuForegroundColor"]));
            _copy.Header = Language.Copy;
            _copy.Click += _copy_Click;

            _paste = new MenuItem() { Height = 24, Margin = new Thickness(0, 1, 0, 0), VerticalContentAlignment = VerticalAlignment.Center };
            _paste.SetValue(Control.ForegroundProperty, ((Brush)Application.Current.Resources["MenuForegroundColor"]));
            _paste.Header = Language.Paste;
            _paste.Click += _paste_Click;

            // This zero-height item exists only to take focus in grid_Loaded, which puts focus
            // inside the menu so the container's LostFocus can close it when focus moves
            // elsewhere.
            _lastfocus = new MenuItem() { Height = 0, Padding = new Thickness(0, 0, 0, 0) };

            panel.Children.Add(_cut);
            panel.Children.Add(_copy);
            panel.Children.Add(_paste);
            panel.Children.Add(_lastfocus);

            Border border = new Border();

            border.BorderThickness = new Thickness(1, 1, 1, 1);
            border.BorderBrush = new SolidColorBrush(Colors.Black);
          
            border.Child = panel;

            Grid containerBorder = new Grid();
            containerBorder.Children.Add(border);
            containerBorder.Loaded += grid_Loaded;

            containerBorder.MouseMove += (s1, e1) =>
            {
                isInPopup = true;
            };


            containerBorder.MouseLeave += (s1, e1) =>
            {
                isInPopup = false;
            };

            containerBorder.LostFocus +=panel_LostFocus;

            // Handling right-button down inside the menu stops the platform's default context menu
            // from appearing over it.
            containerBorder.MouseRightButtonDown += (s1, e1) =>
            {
                e1.Handled = true;
            };

            return containerBorder;
        }

        private static void grid_Loaded(object sender, RoutedEventArgs e)
        {
            _lastfocus.Focus();
        }

        private static void _cut_Click(object sender, RoutedEventArgs e)
        {
            // Cut acts only on a TextBox: it copies the selection, then deletes it by assigning an
            // empty SelectedText.
            if (control.Target is TextBox)
            {
                var textboxControl = control.Target as TextBox;
                Clipboard.SetText(textboxControl.SelectedText);
                textboxControl.SelectedText = string.Empty;
                // Pushes the edited text to the bound source straight away instead of waiting for
                // the binding's normal update; this step is skipped when Text is unbound.
                var bindingExpression = textboxControl.GetBindingExpression(TextBox.TextProperty);
                if (bindingExpression != null)
                    bindingExpression.UpdateSource();
                close(true);
                textboxControl.Focus();
            }   
        }

        private static void _copy_Click(object sender, RoutedEventArgs e)
        {
            copy(control.Target as FrameworkElement);
            close(true);
        }

        /// <summary>
        /// The first type that matches wins, so order matters: HyperlinkButton comes before
        /// ButtonBase, which it derives from, and ButtonBase comes before ContentControl. If a
        /// ContentControl's Content is not a FrameworkElement (for example a plain string), the
        /// recursive call gets null, matches no branch and copies nothing.
        /// </summary>
        private static void copy(FrameworkElement currentControl)
        {
            if (currentControl is TextBox)
            {
                TextBox TextBox = currentControl as TextBox;
                
                Clipboard.SetText(TextBox.SelectedText);
                TextBox.Focus();
            }
            else if (currentControl is TextBlock)
            {
                Clipboard.SetText((currentControl as TextBlock).Text);
            }
            else if (currentControl is HyperlinkButton)
            {
                HyperlinkButton hyp = currentControl as HyperlinkButton;
                // The CommandParameter text is preferred; Content is used only when no parameter
                // is set.
                if (hyp.CommandParameter != null)
                    Clipboard.SetText(hyp.CommandParameter.ToString());
                else
                    Clipboard.SetText(hyp.Content.ToString());
            }
            else if (currentControl is ButtonBase)
            {
                Clipboard.SetText((currentControl as ButtonBase).Content.ToString());
            }
            else if (currentControl is CBubbleChat)
            {
                Clipboard.SetText((currentControl as CBubbleChat).CurrentMessage.Message);
            }
            else if (currentControl is RichTextBlock)
            {
                var richTextBlock = currentControl as RichTextBlock;
                // A selection that is empty or only whitespace is widened to the whole text before
                // copying.
                if (string.IsNullOrWhiteSpace(richTextBlock.SelectedText))
                    richTextBlock.SelectAll();
                Clipboard.SetText(richTextBlock.SelectedText);
            }
            else if (currentControl is ContentControl)
            {
                copy((currentControl as ContentControl).Content as FrameworkElement);
            }
        }

        /// <summary>
        /// Newlines are removed before trimming, so "  ab\r\ncd " becomes "  abcd " and then
        /// "abcd". An empty or whitespace-only clipboard leaves the text unchanged, but the source
        /// is still updated and the menu closed.
        /// </summary>
        private static void _paste_Click(object sender, RoutedEventArgs e)
        {
            if (control.Target is TextBox)
            {
                TextBox TextBox = control.Target as TextBox;
                string data = Clipboard.GetText();
                if (!string.IsNullOrWhiteSpace(data))
                {
                    data = data.Replace(Environment.NewLine, string.Empty);
                    TextBox.SelectedText = data.Trim();
                }
                var bindingExpression = TextBox.GetBindingExpression(TextBox.TextProperty);
                if (bindingExpression != null)
                    bindingExpression.UpdateSource();
                close(true);
                TextBox.Focus();
            }
        }


        private static void control_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (_popup != null && _popup.IsOpen)
                _popup.IsOpen = false;

            if (sender is FrameworkElement)
            {
                var panel = CreateMenu();

               
                // Relies on control having been set by the right-button down that came before this
                // up event.
                setVisibleMenu();
                

                var currentControl = sender as FrameworkElement;


                parentWindow = Window.GetWindow(currentControl);

                parentWindow.Content.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(Content_MouseLeftButtonDown);


                _popup = new System.Windows.Controls.Primitives.Popup();
                _popup.Child = panel;

                var mousePos = e.GetPosition(null);

                // Estimates the menu's bottom from the three 24-pixel items: a click at Y 560 in a
                // 600-high window gives 632, which exceeds the height, so the menu goes above the
                // control instead.
                var y = mousePos.Y + _cut.Height + _copy.Height + _paste.Height;

                if (parentWindow.Height >= y)
                {
                    _popup.Margin = new Thickness(mousePos.X, mousePos.Y, 0, 0);
                }
                else
                {
                    // Takes the control's top-left in root coordinates, keeps the pointer's X and
                    // moves up by the 72 item pixels, so the menu ends near the control's top
                    // edge.
                    Point transformToVisual = currentControl.TransformToVisual(null).Transform(new Point(0, 0));

                    transformToVisual.X = e.GetPosition(null).X;
                    transformToVisual.Y -= (_cut.Height + _copy.Height + _paste.Height);

                    _popup.Margin = new Thickness(transformToVisual.X, transformToVisual.Y, 0, 0);
                }

                // Ties the popup to the target's own window before opening it.
                _popup.SetWindow(parentWindow);
                _popup.IsOpen = true;
            }
        }

        /// <summary>
        /// For a TextBox, Paste needs clipboard text and an editable, enabled box, Cut needs a
        /// selection and an editable, enabled box, and Copy needs only a selection. Any other
        /// element gets Copy alone.
        /// </summary>
        private static void setVisibleMenu()
        {
            if (control.Target is TextBox)
            {
                var textBox = control.Target as TextBox;
                if (Clipboard.ContainsText() && !textBox.IsReadOnly && textBox.IsEnabled)
                {
                    _paste.IsEnabled = true;
                }
                else
                {
                    _paste.IsEnabled = false;
                }
                if (string.IsNullOrEmpty(textBox.SelectedText))
                {
                    _cut.IsEnabled = false;
                    _copy.IsEnabled = false;
                }
                else
                {
                    _cut.IsEnabled = !textBox.IsReadOnly && textBox.IsEnabled;
                    _copy.IsEnabled = true;
                }
            }
            else
            {
                _paste.IsEnabled = false;
                _copy.IsEnabled = true;
                _cut.IsEnabled = false;
            }
        }


        private static void Content_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            close(false);
        }


        private static void panel_LostFocus(object sender, RoutedEventArgs e)
        {
            close(false);
        }


        /// <summary>
        /// Marking the down event handled lets the element receive MouseRightButtonUp and keeps the
        /// platform's default context menu from appearing.
        /// </summary>
        private static void control_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            control = new WeakReference(sender);
            e.Handled = true;
        }

        /// <summary>
        /// Item clicks pass true and always close the menu. Left clicks and focus loss pass false
        /// and are ignored while the pointer is over the menu. Removing the handler with a new
        /// delegate works because delegates to the same static method compare equal.
        /// </summary>
        private static void close(bool forceToClose = false)
        {
            if (!isInPopup | forceToClose)
            {
                if (_popup != null && _popup.IsOpen)
                {
                    _popup.IsOpen = false;
                    parentWindow.Content.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(Content_MouseLeftButtonDown);
                }
            }
        }
    }
}
