using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using GalaSoft.MvvmLight.Messaging;

namespace DalvaTro.Contacts.Infocard
{
    public partial class InfocardAlerter
    {
        /// <summary>
        /// Contact shown by the alerter panel; set once in the constructor and used as its
        /// DataContext.
        /// </summary>
        private CContactExt _contact;
        private AlerterPanel alerterPanel;
        private double _alerterWidth;
        private double _alerterHeight;

		#region constructor / destructor

		/// <summary>
		/// Initialisation du composant
		/// </summary>
        public InfocardAlerter(CContactExt contact)
        {
            InitializeComponent();

            _contact = contact;

            // Alerter size comes from application parameters; a missing or unparsable value falls
            // back to 250 by 100.
            String widthstr = (from p in ViewModelLocator.Parameters where p.Name == "AlerterWidth" select p.Value).FirstOrDefault();
            String heightstr = (from p in ViewModelLocator.Parameters where p.Name == "AlerterHeight" select p.Value).FirstOrDefault();   
            if(!Double.TryParse(widthstr, out _alerterWidth)) { _alerterWidth = 250; } 
            if(!Double.TryParse(heightstr, out _alerterHeight)) { _alerterHeight = 100; } 

            this.Loaded += InfocardAlerter_Loaded;

            // Registered against the main window as recipient with the "ResizeEnd" token, so the
            // finalizer must unregister with the same recipient and token.
            Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(Application.Current.MainWindow, "ResizeEnd", OnResizeEnded);

        }

        /// <summary>
        /// The finalizer runs off the UI thread, so the unregister is posted to the dispatcher.
        /// </summary>
        ~InfocardAlerter()
        {
            // Se desabonne du message de fin de resize
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                Messenger.Default.Unregister<GalaSoft.MvvmLight.Messaging.NotificationMessage>(Application.Current.MainWindow, "ResizeEnd", OnResizeEnded);
            });
        }

		/// <summary>
		/// Evenement occuré lorsque l'action de resize est terminé
		/// </summary>
		/// <param name="e"></param>
		public void OnResizeEnded(GalaSoft.MvvmLight.Messaging.NotificationMessage e)
		{
			// Rescales the panel to the size the layout root has once a resize has finished.
			Size newSize = new Size(LayoutRoot.ActualWidth, LayoutRoot.ActualHeight);
			sizeChanged(alerterPanel, newSize);
		}
        #endregion

		/// <summary>
		/// Evenement occuré lorsque le layout de ce controle est chargé
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void InfocardAlerter_Loaded(object sender, RoutedEventArgs e)
        {
            // The panel is built on Loaded, so alerterPanel stays null until then and sizeChanged
            // ignores a resize that arrives earlier.
            alerterPanel = new AlerterPanel();
            alerterPanel.Loaded += alerterPanel_Loaded;
            alerterPanel.DataContext = _contact;
            alerterPanel.Width = _alerterWidth;
            alerterPanel.Height = _alerterHeight;
            alerterPanel.ViewModel = ViewModelLocator.MyAlerter;
            MyBorderAlerter.Child = alerterPanel;
            alerterPanel.Visibility = Visibility.Visible;

            // The transformer starts collapsed in XAML and is shown only once the panel is in
            // place.
            layoutTransformer.Visibility = Visibility.Visible;

            this.RendererTranslate();
        }

		/// <summary>
		/// Redimensionne le controle une fois le panneau charge
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void alerterPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Scales the panel once it has been measured; the first sizing happens here rather
            // than in Loaded.
            Size newSize = new Size(LayoutRoot.ActualWidth, LayoutRoot.ActualHeight);
            sizeChanged(alerterPanel, newSize);
        }

		/// <summary>
		/// Methode permettant de redimentionne le controle lors du resize du layout
		/// </summary>
        private void sizeChanged(AlerterPanel panel, Size newSize)
        {
            // Picks one scale for both axes. A panel taller than 400 fits the height; otherwise it
            // shrinks only when wider than the space. For example, a 250 wide panel in 200 of
            // space gives 0.8.
            if (panel != null)
            {
                double ratio = 1;

                if (panel.Height > 400)
                {
                    ratio = newSize.Height / panel.Height;
                }
                else if (panel.Width > newSize.Width)
                {
                    ratio = newSize.Width / panel.Width;
                }
                
                // A zero, negative or above 2 ratio, as from a layout not yet measured, falls back
                // to 1.
                if (ratio <= 0 || ratio > 2)
                {
                    ratio = 1;
                }
                
                scaleTransform.ScaleX = ratio;
                scaleTransform.ScaleY = ratio;
                layoutTransformer.ApplyLayoutTransform();
            }
        }

		/// <summary>
		/// Evenement occuré lorsque la taille du layout est changé
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
    }
}
