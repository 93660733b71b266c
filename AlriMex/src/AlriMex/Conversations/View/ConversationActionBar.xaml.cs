/*
 * Action bar of the conversation view: the constructor records the instance in the debug tracker
 * and loads its XAML, and on Loaded it runs TranslateComponent.RendererTranslate over the control;
 * the finalizer records its destruction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZenvoTec;
using ZenvoTec.ViewModels;
using DalvaTro;

namespace AlriMex.Conversations.View {
    public partial class ConversationActionBar : UserControl {
        public ConversationActionBar() {
            ViewModelLocator.Debug.Add("ConversationActionBar");
            InitializeComponent();
            Loaded += new RoutedEventHandler(ConversationActionBar_Loaded);
        }

        void ConversationActionBar_Loaded(object sender, RoutedEventArgs e) {
            TranslateComponent.RendererTranslate<ConversationActionBar>(this);
        }

        ~ConversationActionBar() {
            ViewModelLocator.Debug.Destroy("ConversationActionBar");
        }
    }
}
