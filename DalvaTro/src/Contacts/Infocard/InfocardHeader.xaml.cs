/*
 * Header part of the infocard. Its code only calls RendererTranslate once the control has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.CallerModels.Chat;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.Screen;

namespace DalvaTro.Contacts.Infocard
{
    public partial class InfocardHeader
    {
        #region constructor
        public InfocardHeader()
        {
            // The Loaded handler is attached before InitializeComponent builds the XAML content.
            this.Loaded += InfocardHeader_Loaded;
            InitializeComponent();
        }
        #endregion

        private void InfocardHeader_Loaded(object sender, RoutedEventArgs e)
        {
            this.RendererTranslate();
        }
    }
}
