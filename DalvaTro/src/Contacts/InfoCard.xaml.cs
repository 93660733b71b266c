using System.Windows;
using System.Windows.Controls;
using ZenvoTec;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace DalvaTro.Contacts
{
    /// <summary>
    ///     Contrôle permettant d'afficher un InfoCard.
    /// </summary>
    public partial class InfoCard
    {
        /// <summary>
        ///     Constructeur public.
        /// </summary>
        /// <param name="contact">Contact à afficher sur sa card.</param>
        public InfoCard(CContactExt contact)
        {
            InitializeComponent();
            DataContext = contact;
            Loaded      += InfoCard_Loaded;

            // Marks right clicks as handled so they do not bubble to parent elements. This also
            // keeps the Silverlight context menu from opening over the card.
            MouseRightButtonDown += (sender, e) => e.Handled = true;
        }

        /// <summary>
        /// Méthode appellée lors du chargement du contrôle.
        /// </summary>
        /// <param name="sender">Sender de l'Event.</param>
        /// <param name="e">Paramètres de l'Event.</param>
        private void InfoCard_Loaded(object sender, RoutedEventArgs e)
        {
            // The scale is read only on load, so later preference changes apply only after the
            // card is loaded again.
            scaleTransform.ScaleX = ViewModelLocator.Preferences.Scale.UseScale;
            scaleTransform.ScaleY = ViewModelLocator.Preferences.Scale.UseScale;
            // Makes the transformer measure again, so the space it takes matches the scaled card.
            layoutTransformer.ApplyLayoutTransform();
        }
    }
}
