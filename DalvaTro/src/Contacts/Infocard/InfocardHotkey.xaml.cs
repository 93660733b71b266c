/*
 * Infocard section for a contact whose DataContext is only the contact's PersonGuid, not the
 * contact object, so its XAML bindings resolve against that value; the translation pass runs on
 * Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SELDAREX_Data;
using ZenvoTec.Events.Contacts.Infocard;
using ZenvoTec.Models.Contacts.Infocard;
using SELDAREX_Database;
using ZenvoTec.Helpers.Contacts;
using SELDAREX_Logger;
using ZenvoTec;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace DalvaTro.Contacts.Infocard
{
    public partial class InfocardHotkey :UserControl
    {
        public InfocardHotkey(CContactExt contact):base()
	        {
			this.Loaded += InfocardHotkey_Loaded;
	        this.InitializeComponent();                       
			this.DataContext= contact.PersonGuid;
	        }
		
		void InfocardHotkey_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on every Loaded event, so the translation pass repeats if the control is
            // taken out of the tree and added back.
            TranslateComponent.RendererTranslate(this);
        }
    }
}
