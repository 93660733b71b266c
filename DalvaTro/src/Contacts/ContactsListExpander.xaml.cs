using System.Windows;
using System.Windows.Controls;

namespace DalvaTro.Contacts
{
    /// <summary>
    ///     Contrôle Expander personnalisé d'affichage des contacts de la SharedListBox pour qu'il ait un style plus adapté.
    /// </summary>
    public class ContactsListExpander : Expander
    {
        /// <summary>
        ///     Constructeur public.
        /// </summary>
        public ContactsListExpander()
        {
            // The style is set in the constructor so it is in place before the template is
            // applied. ExpanderStyle must be a Style that accepts this type.
            Style = (Style)Application.Current.Resources["ExpanderStyle"];
        }

        /// <summary>
        ///     Méthode mettant à jour le template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // ExGrid is optional: with a template that lacks it, no Loaded handler is attached.
            var mygrid = (Grid)GetTemplateChild("ExGrid");
            if (mygrid != null)
            {
                mygrid.Loaded += grid_Loaded;
            }
        }

        /// <summary>
        ///     Méthode appellée lors du chargement de la grille.
        /// </summary>
        /// <param name="sender">Objet à l'origine de l'Event.</param>
        /// <param name="e">Paramètres d'event actuel.</param>
        private void grid_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
