/*
 * Command that shows the application's main window whenever it is invoked; it is always enabled,
 * so CanExecuteChanged is never raised.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace AlriMex.Libs
{
    public class TrayCommand : ICommand
    {
        public void Execute(object parameter)
        {
            System.Windows.Application.Current.MainWindow.Show();
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;
    }
}
