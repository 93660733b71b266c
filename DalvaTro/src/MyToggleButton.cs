/*
 * Lets a ToggleButton bind separate commands to checking and unchecking: the constructor
 * subscribes to Checked and Unchecked, and each handler runs its command with the inherited
 * CommandParameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace DalvaTro
{
    public class MyToggleButton : ToggleButton
    {
        /// <summary>
        /// Either command may stay null, in which case that transition runs nothing.
        /// </summary>
        public static readonly DependencyProperty CommandCheckedProperty = DependencyProperty.Register("CommandChecked", typeof(ICommand), typeof(MyToggleButton), null);
        public static readonly DependencyProperty CommandUncheckedProperty = DependencyProperty.Register("CommandUnchecked", typeof(ICommand), typeof(MyToggleButton), null);

        //PROPERTIES
        public ICommand CommandChecked
        {
            get { return (ICommand)GetValue(CommandCheckedProperty); }
            set { SetValue(CommandCheckedProperty, value); }
        }
        public ICommand CommandUnchecked
        {
            get { return (ICommand)GetValue(CommandUncheckedProperty); }
            set { SetValue(CommandUncheckedProperty, value); }
        }
        
        //CONSTRUCTOR
        public MyToggleButton()
        {
            this.Checked += new RoutedEventHandler(onChecked);
            this.Unchecked += new RoutedEventHandler(onUnchecked);
        }

        //SUB FUNCTIONS
        private void onChecked(object sender, RoutedEventArgs e)
        {
            // A disabled button skips the command even though its checked state has already
            // changed.
            if (this.CommandChecked != null && this.IsEnabled)
            {
                this.CommandChecked.Execute(this.CommandParameter);
            }
        }
        private void onUnchecked(object sender, RoutedEventArgs e)
        {
            // Mirrors onChecked: a null command or a disabled button means nothing runs.
            if (this.CommandUnchecked != null && this.IsEnabled)
            {
                this.CommandUnchecked.Execute(this.CommandParameter);
            }
        }
    }
}
