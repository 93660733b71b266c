using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace DalvaTro
{
    using SELDAREX_Localizing;
    using ZenvoTec.Utils.CustomEventArgs;

    public partial class Confirmation : UserControl
    {

        public FrameworkElement ParentElement; // Element où s'affiche la boite de confirmation

        public event EventHandler<ConfirmationEventArgs> OnConfirmEvent; // evenement déclanché lors de la validation ou non de la boite de confirmation
        CPopUp p; // boite affichée


        /// <summary>
        /// Boite de confirmation
        /// </summary>
        /// <param name="title">Titre du message</param>
        /// <param name="message">Corps du message</param>
        /// <param name="isOkButton">Affiche le boutton Valider</param>
        /// <param name="isCancelButton">Affiche le bouton Annuler</param>
        public Confirmation(string title, string message, Boolean isOkButton = true, Boolean isCancelButton = true)
        {
            InitializeComponent();

            // Built eagerly. Show recreates it only if it was cleared.
            p = new CPopUp();
            MyTitle.Text = title;
            MyMessage.Text = message;

            if (!isOkButton)
            {
                Ok.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (!isCancelButton)
            {
                Cancel.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Translation runs on every Loaded, after the title and message texts are already set.
            Loaded += Confirmation_Loaded;
        }

        void Confirmation_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateComponent.RendererTranslate<Confirmation>(this);
        }

        /// <summary>
        /// Affiche la boite de confirmation
        /// </summary>
        public void Show()
        {
            if (p == null)
            {
                p = new CPopUp();
            }
            // A second Show while open does nothing, so the mask and content are not added twice.
            if (!p.isOpen)
            {
                p.Content = this;
                p.Parent = ParentElement;
                p.Show();
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            if (OnConfirmEvent != null)
            {
                // Raised before Close, so handlers run while the box is still on screen. The
                // sender is always null.
                OnConfirmEvent(null, new ConfirmationEventArgs() { IsOk = true });
            }
            p.Close();
        }

        private void Cancels_Click(object sender, RoutedEventArgs e)
        {
            if (OnConfirmEvent != null)
            {
                OnConfirmEvent(null, new ConfirmationEventArgs() { IsOk = false });
            }
            p.Close();
        }
    }
}
