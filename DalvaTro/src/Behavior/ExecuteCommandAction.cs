/*
 * Trigger action that runs an ICommand with the trigger's parameter when its trigger fires. The
 * command comes from the action's own Command value or, when that is null, from the same property
 * read off the associated object.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;


namespace DalvaTro.Behavior
{
    public class ExecuteCommandAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand),
            typeof(ExecuteCommandAction), null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }


        protected override void Invoke(object parameter)
        {
            // The associated object is consulted only when Command is null. If both give null, or
            // CanExecute returns false for this parameter, nothing is executed and no error is
            // raised.
            ICommand command = Command ?? GetCommand(this.AssociatedObject);
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
