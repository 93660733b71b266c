/*
 * Builds the internet section of a contact's infocard in this order: email rows that open a mailto
 * link, URL rows that open the address, and address rows. Address rows become map links when the
 * contact carries a map service URL template. Each add method appends to the shared itemList and
 * raises maxPropertyNameWidth from its own labels. The constructor then copies the final width
 * into every row and binds the list to internetList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SELDAREX_Data;
using ZenvoTec.Events.Contacts.Infocard;
using ZenvoTec.Models.Contacts.Infocard;
using SELDAREX_Database;
using ZenvoTec.Utils;
using ZenvoTec.Models.Descriptions;
using SELDAREX_Constants;
using ZenvoTec.WebManager;
using SELDAREX_Localizing;
using ZenvoTec.Helpers.Contacts;
using SELDAREX_Logger;
using ZenvoTec.WebManager.Services.File;
using SELDAREX_Localizing.Languages;
using ZenvoTec.Enums.Properties;
using ZenvoTec;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace DalvaTro.Contacts.Infocard
{
    public partial class InfocardInternet :UserControl
    {
		/// <summary>
		/// Shared by the three add methods. It only grows, rounded up, and is copied into every row
		/// once all rows are built.
		/// </summary>
		double maxPropertyNameWidth = 50;
		ObservableCollection<CInfocardViewModel> itemList=new ObservableCollection<CInfocardViewModel>();
	
	       public  InfocardInternet(CContactExt contact):base()
	        {
				this.Loaded += InfocardInternet_Loaded;
	           	this.InitializeComponent();
		
				addEmails(contact);
				addUrls(contact);
				addAddresses(contact);

				itemList.ForEach(u=>{
					u.PropertyNameSize=maxPropertyNameWidth;
				});

				internetList.ItemsSource=itemList;
	        }
		
		void InfocardInternet_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateComponent.RendererTranslate(this);
        }
		
		private void addEmails(CContactExt contact)
		{
		           if(contact.Emails!=null)
                    {
                        foreach(var item in contact.Emails)
                        {
                         	var s=SELDAREX_Localizing.Languages.Language.SentFrom.Replace("{0}",COptions.Instance.ApplicationName);
                         	
                            // An empty or whitespace label falls back to the localized Email
                            // caption. The row displays the bare value, but its Value carries the
                            // scheme, so "x" becomes "mailto:x".
                            var email=new CInfocardViewModel(){PersonId=contact.PersonGuid,PropertyName=string.IsNullOrWhiteSpace(item.Label)?SELDAREX_Localizing.Languages.Language.Email:item.Label,Display=item.Value,Value="mailto:"+item.Value,Action=ContactAction.SEND_MAIL,ItemType="INTERNET"};                
                            
                            var width=email.PropertyName.MeasureTextSize(10);
				             if(width>maxPropertyNameWidth)
				             {
				                 maxPropertyNameWidth=Math.Ceiling(width+0d);
				             }
  
							// The mailto Parameter is set only when the platform is not Windows;
							// on Windows it is left unset.
							if(CSettings.PlatformOS!=EPlatformOS.WINDOWS)
							{
	                            email.Parameter="mailto:"+item.Value;
							}
                            
	                        itemList.Add(email);
                        }
                    }
		}
		
		private void addUrls(CContactExt contact)
		{
		           if(contact.Urls!=null)
                    {
                        foreach(var item in contact.Urls)
                        {
                        	// URLs with no text are dropped, which also keeps the ToLower checks
                        	// below from running on a null value.
                        	if(string.IsNullOrWhiteSpace(item.Value))
                        		continue;
                        	
                            var url=new CInfocardViewModel(){PersonId=contact.PersonGuid,PropertyName=item.Label,Action=ContactAction.OPEN_URL,Value=item.Value,Display=SELDAREX_Localizing.Languages.Language.OpenUrl,ItemType="INTERNET"};                            
                            
                            var width=url.PropertyName.MeasureTextSize(10);
				             if(width>maxPropertyNameWidth)
				             {
				                 maxPropertyNameWidth=Math.Ceiling(width+0d);
				             }
                            
				            // This is a case-insensitive substring test, so any URL containing
				            // "exchange" or "owa" anywhere gets the OpenExchangeCard caption.
				            // Other URLs keep OpenUrl.
				            if(url.Value.ToLower().Contains("exchange") || url.Value.ToLower().Contains("owa"))
				            {
				            		url.Display=SELDAREX_Localizing.Languages.Language.OpenExchangeCard;
				             }
                                               
	                        itemList.Add(url);
                        }
                    }
		}
		
		private void addAddresses(CContactExt contact)
		{
	                // Merges the contact's addresses with custom fields typed as street addresses,
	                // the type InfocardInformation leaves out, so each one is rendered here once.
	                var v=new List<CContactInfo>();
	                
                    if(contact.Addresses!=null)
	                	v.AddRange(contact.Addresses);
	                
                    if(contact.Customs!=null)
	                	v.AddRange(contact.Customs.Where(u=>u.Type==EContactInfoType.TYPE_STREET_ADDRESS));
	                
                    if(v.Count>0)
                    {
                        foreach(var address in v)
                        {
                        CInfocardViewModel a=null;
                        // With a template, the address replaces the [-Address-] token and the row
                        // becomes a clickable link. Without one, the row shows only the trimmed
                        // text and gets no Action or ItemType.
                        if(contact.MapServiceUrl!=null)
                        {
                            // Spaces and line breaks become '+' so the address fits into the URL.
                            // For example, "A B\r\nC" becomes "A+B+C". "\r\n" is replaced before a
                            // lone "\r" so that a CRLF yields a single '+'.
                            var param=address .Value.Replace(" ","+");
                            param= param.Replace("\r\n","+");
                            param=param.Replace("\r","+");
                            // Trim runs on the whole URL after substitution, while the displayed
                            // text is the original address, trimmed.
                            var str= contact.MapServiceUrl.Replace("[-Address-]",param ).Trim ();


                            a=new CInfocardViewModel(){PropertyName="Address",Value=str,Display=address.Value .Trim (),Action=ContactAction.OPEN_URL,ItemType="INFORMATION"};     
                         }
                        else
                        {
                              a=new CInfocardViewModel(){PropertyName="Address",Value=address .Value .Trim ()};
                        }
                            
                         var width=a.PropertyName.MeasureTextSize(10);
			             if(width>maxPropertyNameWidth)
			             {
			                 maxPropertyNameWidth=Math.Ceiling(width+0d);
			             }
                            
	                     itemList.Add(a);
	                    }
                    }
		}			
	}
}
