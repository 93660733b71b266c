/*
 * A content control that shows a text and can switch it between a blinking and a normal look. Both
 * come from dependency properties and are pushed into a TextBlock found in a template taken from
 * the application resources. A Text change is copied into that TextBlock only once it exists, so
 * OnApplyTemplate copies the current value again. IsStop selects the "Blinking" or "Normal" visual
 * state, both from its change callback and after the template is applied, because the states live
 * in the template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace DalvaTro
{
    [TemplatePart(Name = MyText, Type = typeof(TextBlock))]
    public class CBlinkingText : ContentControl
    {
        private const string MyText = "MyText";
        private const string MyGrid = "MyGrid";
        private TextBlock _myText;

        public CBlinkingText()
        {
            // Requires the application resources to hold a ControlTemplate under this key; the
            // cast throws if that entry is of another type.
            Template = (ControlTemplate)Application.Current.Resources["BlinkingTextTemplate"];
        }


        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CBlinkingText), new PropertyMetadata(string.Empty, UpdateText));
        private static void UpdateText(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CBlinkingText blinkingText = (CBlinkingText)d;
            // Before OnApplyTemplate has run, _myText is null, so the new value is only stored and
            // is picked up when the template is applied.
            if (blinkingText._myText != null)
            {
                blinkingText._myText.Text = e.NewValue as string;
            }
        }

        //début functionnalité - faire clignoter le texte si true
        public bool IsStop
        {
            get { return (bool)GetValue(IsStopProperty); }
            set { SetValue(IsStopProperty, value); }
        }
        public static readonly DependencyProperty IsStopProperty =
            DependencyProperty.Register("IsStop", typeof(bool), typeof(CBlinkingText), new PropertyMetadata(false, updateIsStop));
        /// <summary>
        /// Runs on each IsStop change: true moves to the Blinking visual state and false moves to
        /// Normal.
        /// </summary>
        private static void updateIsStop(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CBlinkingText)d).activateBlinking((bool)e.NewValue);
        }
        //fin
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this._myText = GetTemplateChild(MyText) as TextBlock;
            if (_myText != null)
            {
                _myText.Text = Text;
            }
            // Reapplies the state for the current IsStop value, which a change made before the
            // template existed could not show.
            activateBlinking(IsStop);
        }

        /// <summary>
        /// (de)Active l'animation de clignotement du texte
        /// </summary>
        /// <param name="activate">True active, false stop</param>
        private void activateBlinking(Boolean activate)
        {
            if (activate)
            {
                VisualStateManager.GoToState(this, "Blinking", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
        }
    }
}
