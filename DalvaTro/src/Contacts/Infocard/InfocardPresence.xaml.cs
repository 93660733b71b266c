/*
 * Shows a contact's presence section with the whole CContactExt as DataContext, unlike
 * InfocardHotkey, which binds only the PersonGuid. The translation pass repeats on each Loaded
 * event.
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
    public partial class InfocardPresence :UserControl
    {
	        public  InfocardPresence(CContactExt contact):base()
	        {
			this.Loaded += InfocardPresence_Loaded;
	           	this.InitializeComponent();
				
				this.DataContext=contact;
	        }
		
		void InfocardPresence_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateComponent.RendererTranslate(this);
        }
		
	
	}
}
