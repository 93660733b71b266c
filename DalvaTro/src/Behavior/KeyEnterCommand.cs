/*
 * Behavior for a control that executes a bound command with a bound parameter each time Enter is
 * pressed in it. Attaching subscribes to the control's KeyDown event and detaching unsubscribes,
 * so the handler runs only while the behavior is attached.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace DalvaTro.Behavior
{
    public class KeyEnterCommand : Behavior<Control>
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof (ICommand), typeof (KeyEnterCommand), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof (object), typeof (KeyEnterCommand), new PropertyMetadata(null));

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.KeyDown += KeyDown;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.KeyDown -= KeyDown;
        }

        private void KeyDown(object sender, KeyEventArgs e)
        {
            // Only a null command stops the call here; CanExecute is not checked before Execute.
            // The key event is not marked handled, so it keeps routing to other listeners.
            if (e.Key == Key.Enter && this.Command != null)
            {
                Command.Execute(this.CommandParameter);
            }
        }

        public ICommand Command
        {
            get { return (ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
    }
}
