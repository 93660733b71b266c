/*
 * Builds the information section of a contact's infocard as label/value rows. Custom fields come
 * first, then the username when the contact is a user, then one row per distinct directory name.
 * As each row is added its label is measured and can raise a shared column width. Once every row
 * exists, that width is copied into each row so the labels line up. The list is bound to
 * informationList only after it is filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SELDAREX_Data;
using ZenvoTec.Events.Contacts.Infocard;
using ZenvoTec.Models.Contacts.Infocard;
using SELDAREX_Database;
using ZenvoTec.Utils;
using SELDAREX_Constants;
using ZenvoTec.Helpers.Contacts;
using SELDAREX_Logger;
using DalvaTro.Helpers;
using ZenvoTec;
using SELDAREX_Localizing.Languages;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace DalvaTro.Contacts.Infocard
{
    public partial class InfocardInformation :UserControl
    {
		/// <summary>
		/// Minimum label column width. Only a measured label wider than this raises it, and it is
		/// never lowered.
		/// </summary>
		double maxPropertyNameWidth = 50;
		ObservableCollection<CInfocardViewModel> itemList=new ObservableCollection<CInfocardViewModel>();
		/// <summary>
		/// Street-address customs are skipped here because InfocardInternet lists them among its
		/// address rows; postal addresses are not shown by either section.
		/// </summary>
		EContactInfoType[] excludeTypes=new EContactInfoType[]{EContactInfoType.TYPE_STREET_ADDRESS,EContactInfoType.TYPE_POSTAL_ADDR};
	
	       public  InfocardInformation(CContactExt contact):base()
	        {
				this.Loaded += InfocardInformation_Loaded;
	           	this.InitializeComponent();
				
				addCustomFields(contact);
				
				if(contact.IsUser)
				{
					var row=new CInfocardViewModel(){PropertyName=SELDAREX_Localizing.Languages.Language.Username,Value=contact.UserInfos.Username,ItemType="INFORMATION"};
					itemList.Add(row);
					defineMaxSize(row.PropertyName);
				}
				
				if(contact.MergedInfos!=null && contact.MergedInfos.DirectoriesNames!=null)
				{
					// Counts how often each directory name occurs so that duplicates collapse into
					// one row. For example, names A, B, A give A=2 and B=1.
					Dictionary<string,int> dic=new Dictionary<string, int>();
					
					foreach(var dir in contact.MergedInfos.DirectoriesNames)
					{
						if(!dic.ContainsKey(dir))
							dic.Add(dir,1);
						else
							dic[dir]++;
					}
					
					foreach(var kvp in dic)
					{
			             var directoryLabel= TranslateLabelInBrackets.Translate(kvp.Key);
			             // Continuing the A, B, A example, this shows the translated A followed by
			             // " (2)", and B with no count.
			             if(kvp.Value>1)
			                 directoryLabel+=" ("+kvp.Value+")";
			             
			             var row=new CInfocardViewModel(){PersonId=contact.PersonGuid,PropertyName=SELDAREX_Localizing.Languages.Language.Directory,Value=directoryLabel,ItemType="INFORMATION"};
						 itemList.Add(row);
			             defineMaxSize(row.PropertyName);
					}
				}
				
				// The width is applied only after all rows have been measured, because a later
				// label can exceed the width measured for an earlier one.
				itemList.ForEach(u=>{
					u.PropertyNameSize=maxPropertyNameWidth;
				});
                              
				informationList.ItemsSource=itemList;
	        }
		
		void InfocardInformation_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateComponent.RendererTranslate(this);
        }
		
		private void defineMaxSize(string PropertyName)
		{
			// The width is rounded up before it is stored, so a label measuring 63.2 makes the
			// column 64. A width at or below the current value leaves it unchanged.
			var width= PropertyName.MeasureTextSize(10);
             if(width>maxPropertyNameWidth)
             {
                 maxPropertyNameWidth=Math.Ceiling(width+0d);
             }
		}
		
		private void addCustomFields(CContactExt contact)
		{
			            if(contact.Customs!=null)
            {
                    foreach(var custom in contact.Customs)
                    {
             			if(excludeTypes.Contains(custom.Type))
             				continue;
             			
                    	// The stored value goes through LangHelper, and every '*' is then stripped
                    	// from the result before display.
                    	var localizedValue=SELDAREX_Localizing.LangHelper.GetString(custom.Value) ;
               	        localizedValue=localizedValue.Replace("*","");
               	      
	                    var row=new CInfocardViewModel(){PersonId=contact.PersonGuid,PropertyName=custom.Label,Value=localizedValue,ItemType="INFORMATION"};
	                    itemList.Add(row);
	          							
	                    defineMaxSize(row.PropertyName);
	                }
             }
		}
	}
}
