using System.Windows;
using System.Windows.Controls;

namespace DalvaTro.Contacts
{
    /// <summary>
    ///     Contrôle de sélection du contact pour création d'un call..
    /// </summary>
    public partial class ContactsSelectionLists
    {
        /// <summary>
        ///     Constructeur public.
        /// </summary>
        public ContactsSelectionLists()
        {
            // Named elements from the XAML exist only after this call.
            InitializeComponent();
        }

        /// <summary>
        ///     Méthode appellée lors du chargement de la TextBox.
        ///     Permet de lui donner le focus car il n'est réussit à le faire dans xaml.
        /// </summary>
        /// <param name="sender">Sender de l'Event.</param>
        /// <param name="e">Paramètres de l'Event.</param>
        private void onTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Focus();
        }
    }
}
