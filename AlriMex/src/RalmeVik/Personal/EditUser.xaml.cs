/*
 * Code-behind for the user editing view; it loads its XAML layout and attaches a Loaded handler
 * whose body is empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace RalmeVik.Personal
{
    public partial class EditUser : UserControl
    {
        public EditUser()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(EditUser_Loaded);
        }

        void EditUser_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
