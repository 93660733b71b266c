/*
 * Builds the phone section of a contact's infocard. Each usable number becomes a row with a call
 * action, a callback for choosing the default phone, and, for mobiles when SMS is authorised, an
 * SMS callback. Choosing a default first calls the web service, then updates the contact and
 * rebuilds the rows on the UI thread. Sending an SMS opens a confirmation popup holding a rich
 * text box, and the typed text is sent only when the user confirms. The contact is kept in
 * _contact so these callbacks can reach it after construction.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SELDAREX_Data;
using ZenvoTec.Events.Contacts.Infocard;
using ZenvoTec.Models.Contacts.Infocard;
using SELDAREX_Database;
using ZenvoTec.Utils;
using SELDAREX_Constants;
using ZenvoTec.WebManager;
using SELDAREX_Localizing;
using ZenvoTec.Helpers.Contacts;
using SELDAREX_Logger;
using SELDAREX_Localizing.Languages;
using DalvaTro.PopUp;
using ZenvoTec.Utils.CustomEventArgs;
using SELDAREX_Windows.Native;
using ZenvoTec;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace DalvaTro.Contacts.Infocard
{
    public partial class InfocardPhones :UserControl
    {
		double maxPropertyNameWidth = 50;
		ObservableCollection<CInfocardViewModel> itemList=new ObservableCollection<CInfocardViewModel>();
		/// <summary>
		/// Held for the callbacks, which run long after the constructor: the default-phone update,
		/// the list rebuild and the SMS send all use it.
		/// </summary>
		CContactExt _contact;
		
	       public  InfocardPhones(CContactExt contact):base()
	        {
				this.Loaded += InfocardPhones_Loaded;
	           	this.InitializeComponent();
				_contact=contact;
				addPhoneNumbers(contact);
				itemList.ForEach(u=>{
					u.PropertyNameSize=maxPropertyNameWidth;
				});
				phonesList.ItemsSource=itemList;
				phonesList.UpdateLayout();
	        }

		void InfocardPhones_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateComponent.RendererTranslate(this);
        }

		private void addPhoneNumbers(CContactExt contact)
		{
           if(contact.Phones!=null)
            {
                foreach(var phone in contact.Phones)
                {
                    if(!string.IsNullOrWhiteSpace(phone.Value) && phone.Value!="*")
                    {
                        // On a rebuild from updateDefaultPhone the constructor's width pass does
                        // not run, so this initializer sets the width. Since the field still holds
                        // the maximum from the first build, the rows stay aligned.
                        var _phone=new CInfocardViewModel(){Contact=contact,PersonId=contact.PersonGuid,PropertyName=phone.Label,PropertyNameSize=maxPropertyNameWidth,Value=phone.Value,Action=ContactAction.CALL,Key=phone.Key,Display=phone.Value,ItemType="PHONES",OnSetDefaultPhone=onSetDefaultPhone,OnMakeCall=makeCall}; 
                 
                        var width=_phone.PropertyName.MeasureTextSize(10);
			             if(width>maxPropertyNameWidth)
			             {
			                 maxPropertyNameWidth=Math.Ceiling(width+0d);
			             }
                            
                        // SIP addresses keep their value for calling, but they display the
                        // ClickToCall caption instead of the raw address.
                        if(phone.Value .ToLower ().StartsWith("sip:"))
                        {
                            _phone.Display=SELDAREX_Localizing.Languages.Language.ClickToCall;
                        }  
                                                
                        // DefaultPhone is compared with the phone's Key, not its number, so at
                        // most rows whose Key matches are flagged as default.
                        if(contact.PersonalInfos.DefaultPhone==phone.Key)
                            _phone.IsDefaultPhone=true;
                            
			             // SMS is offered only for mobile-typed numbers, and only while the
			             // authorisation allows SMS; other rows never get an SMS callback.
			             if(phone.Type==EContactInfoType.TYPE_MOBILE && ViewModelLocator.Authorisation .IsAuthorizeSms)
			             {
                            _phone.CanSMS=true;
                            _phone.OnSendSMS=sendSMS;
			             }
                                                
                        itemList.Add(_phone);
                    }
                }
            }
		}
		
		/// <summary>
		/// The server is updated first; the local DefaultPhone and the rows change only after the
		/// await completes, so a thrown call leaves them untouched. The parameter is stored as
		/// DefaultPhone and must equal a phone's Key for that row to show as default.
		/// </summary>
		private async void onSetDefaultPhone(string parameter)
		{
			 CLogger.Info("");
			 await CWebServicesManager.Instance.User.SELDAREX_SetDefaultPhone(ViewModelLocator.MyToken .Guid,_contact.PersonGuid,parameter);
			 
			 _contact.PersonalInfos.DefaultPhone=parameter;
			 updateDefaultPhone();
		}
		
		private void updateDefaultPhone()
		{
			// The continuation after the await may run off the UI thread, and itemList is bound to
			// phonesList. So the clear-and-refill is re-queued through the dispatcher, which
			// re-enters this method on the UI thread.
			if(Deployment.Current.Dispatcher.CheckAccess())
			{
				itemList.Clear();
				addPhoneNumbers(_contact);
			}
			else
				Deployment.Current.Dispatcher.BeginInvoke(()=>{updateDefaultPhone();});
		}
		
		private void makeCall(string number)
		{
			ViewModelLocator.CTI.Command_MakeCallByDefaultDevice .Execute(number);
		}

		private void sendSMS(string number)
		{
	        // The popup is hosted in the first child of the visual root, which ConfirmationCaller
	        // receives cast as a Grid.
	        DependencyObject c=VisualTreeHelper.GetChild(VisualTreeHelper.GetRoot(this),0);
	        this.TransformToVisual(c as Grid).Transform(new Point(0,0));
            var border=5;
        	var txtBox=new RichTextBox();
        	// Focus is set once the box is loaded, because it cannot take focus before it is in
        	// the tree.
        	txtBox.Loaded+=(s1,e1)=>{txtBox.Focus();};
        	txtBox.Margin=new Thickness(2,5,2,5);
        	txtBox.TextWrapping=TextWrapping.Wrap;
        	txtBox.VerticalContentAlignment=VerticalAlignment.Top;
        	// The number travels as the popup's user state and comes back in onSMSSend as
        	// e.UserState. The rich text box is the content, returned as the sender.
        	var confirmation=new ConfirmationCaller(c as Grid ,txtBox,ConfirmationCaller.EPopupAction.SendCancel,border,SELDAREX_Localizing.Languages.Language.SendSMSTitle,onSMSSend,number);            	
            confirmation.Show();
            
            return ;
		}

		/// <summary>
		/// The callback reads the message by selecting all text in the returned RichTextBox.
		/// Nothing is sent on cancel, or when the selection text is empty.
		/// </summary>
		private void onSMSSend(object sender,ConfirmationEventArgs e)		{
			
			if(e.IsOk)
			{
				var rb=sender as RichTextBox;
				rb.SelectAll ();	                
				
	                if(!string.IsNullOrEmpty(rb.Selection .Text))
	                {
	                    _contact.SendSMS((string)e.UserState,rb.Selection .Text,null);
				}
				
			}
		}
		
	}
}
