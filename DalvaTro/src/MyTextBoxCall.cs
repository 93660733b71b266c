/*
 * Shows a number or address in a trimmed TextBlock and runs Command_MakeCall with
 * CommandParameter_MakeCall when the user clicks it. The constructor builds the TextBlock inside a
 * Grid, hooks the mouse events and attaches a ToolTipBehavior whose text is set on hover. Clicks
 * go through canMakeCall. Whether single or double clicks trigger the call is read from
 * ViewModelLocator.Preferences.ContactsParameter at each event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DalvaTro.ToolTip;
using ZenvoTec;
using ZenvoTec.Utils;
using System.Windows.Interactivity;
using SELDAREX_Localizing.Languages;

namespace DalvaTro
{
    public class MyTextBoxCall : UserControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached("Text", typeof(string), typeof(MyTextBoxCall), new PropertyMetadata(string.Empty, UpdateText));
        public static readonly DependencyProperty Command_MakeCallProperty = DependencyProperty.RegisterAttached("Command_MakeCall", typeof(ICommand), typeof(MyTextBoxCall), null);
        public static readonly DependencyProperty CommandParameter_MakeCallProperty = DependencyProperty.RegisterAttached("CommandParameter_MakeCall", typeof(object), typeof(MyTextBoxCall), new PropertyMetadata(null, updateParameter));

        //PROPERTIES
        public string Text
        {
            get{return (string)GetValue(TextProperty);}
            set{SetValue(TextProperty, value);}
        }
        /// <summary>
        /// Copies Text to the inner TextBlock as given; the "*" replacement happens only in
        /// textBlock_Loaded.
        /// </summary>
        private static void UpdateText(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var myTextBoxCall = d as MyTextBoxCall;
            if (myTextBoxCall.textBlock != null)
                myTextBoxCall.textBlock.Text = e.NewValue == null ? null : e.NewValue.ToString();
        }
        public ICommand Command_MakeCall
        {
            get { return (ICommand)GetValue(Command_MakeCallProperty); }
            set { SetValue(Command_MakeCallProperty, value); }
        }
        public object CommandParameter_MakeCall
        {
            get { return GetValue(CommandParameter_MakeCallProperty); }
            set { SetValue(CommandParameter_MakeCallProperty, value); }
        }
        private static void updateParameter(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
        }
        
        //CONSTRUCTOR
        public MyTextBoxCall()
        {
            textBlock = new TextBlock();
            this.textBlock.Loaded += new RoutedEventHandler(textBlock_Loaded);

            Grid grid = new Grid();
            grid.Children.Add(textBlock);
            textBlock.TextTrimming = TextTrimming.WordEllipsis;
            this.Content = grid;

            this.MouseEnter += new MouseEventHandler(MyTextBoxCall_MouseEnter);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(MyTextBoxCall_MouseLeftButtonDown);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(MyTextBoxCall_MouseLeftButtonUp);

            // The tooltip behavior is added once to this control's behavior collection; MouseEnter
            // only rewrites its text.
            this.behavior = Interaction.GetBehaviors(this);
            tooltip = new ToolTipBehavior();
            this.behavior.Add(tooltip);
        }

        //subfunction
        void MyTextBoxCall_MouseEnter(object sender, MouseEventArgs e)
        {
            // The tooltip is the localized CallNumber label plus the parameter, with a second line
            // hinting at double-click when that mode is enabled.
            if (canMakeCall())
            {
                tooltip.ToolTip = SELDAREX_Localizing.Languages.Language.CallNumber + " " + this.CommandParameter_MakeCall;
                if (ViewModelLocator.Preferences.ContactsParameter.EnabledDoubleClic)
                {
                    tooltip.ToolTip += "\r\n(" + SELDAREX_Localizing.Languages.Language.DoubleClick + ")";
                }
            }
            else
            {
                this.Cursor = null;
            }
        }
        private void MyTextBoxCall_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // pressClickCount < 2 stops the release of a double-click's second press from calling
            // again. A double-click gives down 1, then up (call), then down 2, then up (skipped).
            if (ViewModelLocator.Preferences.ContactsParameter.EnabledSimpleClic && pressClickCount < 2)
            {
                makecall();
            }
        }
        private void MyTextBoxCall_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            pressClickCount = e.ClickCount;
            // A double-click calls only when single-click calling is off, so with both modes
            // enabled a double-click produces exactly one call, from the first release.
            if (e.ClickCount == 2 && ViewModelLocator.Preferences.ContactsParameter.EnabledDoubleClic && !ViewModelLocator.Preferences.ContactsParameter.EnabledSimpleClic)
            {
                makecall();
            }
        }
        private void makecall()
        {
            if (canMakeCall())
            {
                Command_MakeCall.Execute(CommandParameter_MakeCall);
            }
        }
        /// <summary>
        /// Accepts only a non-null parameter other than "*" that passes CUtils.IsNumber or
        /// CUtils.IsValidEmail, so a masked number never triggers the command.
        /// </summary>
        private bool canMakeCall()
        {
            if (this.CommandParameter_MakeCall == null)
                return false;
            if (this.CommandParameter_MakeCall.ToString() != "*")
                if (CUtils.IsNumber(this.CommandParameter_MakeCall.ToString()) || CUtils.IsValidEmail(this.CommandParameter_MakeCall.ToString()))
                    return true;
            return false;
        }
        /// <summary>
        /// Font, direction and foreground are copied from this control once, when the TextBlock
        /// loads.
        /// </summary>
        private void textBlock_Loaded(object sender, RoutedEventArgs e)
        {
            //initialise le textblock comme le TextBoxCall
            this.textBlock.FlowDirection = this.FlowDirection;
            this.textBlock.FontSize = this.FontSize;
            this.textBlock.FontFamily = this.FontFamily;
            this.textBlock.FontStretch = this.FontStretch;
            this.textBlock.FontStyle = this.FontStyle;
            this.textBlock.FontWeight = this.FontWeight;
            this.textBlock.Foreground = this.Foreground;
            if (this.Text == "*")
            {
                // "*" is shown as a fixed masked-number label instead of the raw value.
                this.textBlock.Text = "Numéro masqué";
                return;
            }
            this.textBlock.Text = Text;
        }

        private TextBlock textBlock;
        /// <summary>
        /// ClickCount of the latest left press, read on release to tell a single click from the
        /// second press of a double-click.
        /// </summary>
        private int pressClickCount;
        private BehaviorCollection behavior;
        private ToolTipBehavior tooltip;
    }
}
