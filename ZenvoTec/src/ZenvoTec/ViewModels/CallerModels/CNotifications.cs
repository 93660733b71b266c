/*
 * Keeps the caller screen's notification state: a list of pending notifications, a call-log
 * counter and a PBX voicemail counter, all filled from one web-service fetch at construction and
 * then from live notification events. Every incoming notification goes through Add, which turns
 * call-log and voicemail notifications into counters, appends file downloads, and lets other kinds
 * replace any older item with the same Parameter. Opening or deleting a notification acknowledges
 * it to the server by its NotifGuid and removes it locally. When the list becomes empty a
 * "ShowContact" message is broadcast. The class also shows or hides a "make call from mobile"
 * banner, based on a stored preference and on the mobile app's presence.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TWS_Database;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using Catel;

using ZenvoTec.WebManager;
using ZenvoTec.Utils;
using System;
using ZenvoTec.EventManager;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using TWS_Constants;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.ViewModels.Preferences;

namespace ZenvoTec.ViewModels.CallerModels
{
    /// <summary>
    /// View model bound by the UI; each change to a derived value is followed by explicit
    /// RaisePropertyChanged calls, because the computed properties do not notify on their own.
    /// </summary>
    public class CNotifications : ViewModelBase
    {
        /// <summary>
        /// Pending call count, taken from the Summary of the latest CALL_LOG notification and reset
        /// to 0 by ClearCallLog.
        /// </summary>
        private int _countCallLog;
        public int CountCallLog
        {
            get { return _countCallLog; }
            set
            {
                _countCallLog = value;
                RaisePropertyChanged("CountCallLog");
            }
        }

        /// <summary>
        /// Voicemail count as text: a number, or "+" when the server sent "*". Starts at "0", so
        /// both PBX display flags begin in their "no mail" state.
        /// </summary>
        private string _countPBXVoiceMail = "0";
        public string CountPBXVoiceMail
        {
            get { return _countPBXVoiceMail; }
            set
            {
                _countPBXVoiceMail = value;
                RaisePropertyChanged("CountPBXVoiceMail");
            }
        }

        private ObservableCollection<CNotificationViewExt> _myNotificationViewExt;
        public ObservableCollection<CNotificationViewExt> MyNotificationViewExt
        {
            // Created on first access, then sorted by CreatedAt, newest first, on every read.
            // Because of this, any code that reads the list, including the count properties below,
            // also re-sorts it.
            get
            {
                if (_myNotificationViewExt == null)
                    _myNotificationViewExt = new ObservableCollection<CNotificationViewExt>();
                _myNotificationViewExt.SortDescending(u => u.CreatedAt);
                return _myNotificationViewExt;
            }
            set
            {
                _myNotificationViewExt = value;
                RaisePropertyChanged("MyNotificationViewExt");
            }
        }

        /// <summary>
        /// Both values read through the sorting getter. The display flag is true only when at least
        /// one notification is pending.
        /// </summary>
        public string CountNotificationViewExt => MyNotificationViewExt.Count.ToString();
        public bool DisplayNotificationViewExt => MyNotificationViewExt.Count == 0 ? false : true;

        public bool IsDisplayPbxMailAccess
        {
            // Shows the plain voicemail access entry only when the voicemail has no messages. It
            // is hidden under MyTWS and when no voicemail number is configured. Example: "0" gives
            // true, while "+" or "4" give false, because IsDisplayPbxMailCount takes over.
            get
            {
                if (CSettings.Instance.MyTWS)
                    return false;

                if (string.IsNullOrEmpty(ViewModelLocator.Instance.Datas.VMNumber))
                    return false;

                if(!string.IsNullOrEmpty(_countPBXVoiceMail))
                    if (_countPBXVoiceMail == "+" || int.Parse(_countPBXVoiceMail) > 0)
                        return false;
                return true;
            }
        }

        public bool IsDisplayPbxMailCount 
        {
            // Mirror of IsDisplayPbxMailAccess for the count badge: "+" or any positive number
            // gives true, and "0" gives false. A count text that does not parse is logged and
            // returns false.
            get
            {
                try
                {
                    if (CSettings.Instance.MyTWS)
                        return false;

                    if (string.IsNullOrEmpty(ViewModelLocator.Instance.Datas.VMNumber))
                        return false;

                    if (!string.IsNullOrEmpty(_countPBXVoiceMail))
                        if (_countPBXVoiceMail == "+" || int.Parse(_countPBXVoiceMail) > 0)
                            return true;

                    return false;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Last CALL_LOG notification received. ClearCallLog needs its NotifGuid to acknowledge it.
        /// </summary>
        private CNotificationViewExt _callLogNotif;

        public RelayCommand Command_ActionPBXVoiceMail { get; private set; }
        public RelayCommand<CNotificationViewExt> Command_OpenDocument { get; private set; }
        public RelayCommand<CNotificationViewExt> Command_DeleteNotification { get; private set; }
        public RelayCommand Command_DeleteAllNotifications { get; private set; }

        private bool _isCallFromMobile;
        public bool IsCallFromMobile
        {
            // The getter reads the stored preference rather than the backing field, so the value
            // comes from the preference store and survives restarts.
            get { return CPreferencesManager.GetParameter<bool>("MakeCallFromMobile"); }
            set
            {
                _isCallFromMobile = value;

                // Persists the new value first. sendInformationMakeCallFromMobile then reads
                // IsCallFromMobile back from the store and sees the updated value.
                CMiniParameter param = CPreferencesManager.GetParameter("MakeCallFromMobile");
                param.Value = value.ToString();
                saveParameter(param);

                sendInformationMakeCallFromMobile();
                RaisePropertyChanged("IsCallFromMobile");
            }
        }

        private bool _isAppMobileConnected;
        public bool IsAppMobileConnected
        {
            get { return _isAppMobileConnected; }
            set
            {
                _isAppMobileConnected = value;
                // Presence changes can show or hide the banner, and IsCallFromMobile is re-raised
                // so bindings re-evaluate it together with the connection state.
                sendInformationMakeCallFromMobile();
                RaisePropertyChanged("IsAppMobileConnected");
                RaisePropertyChanged("IsCallFromMobile");
            }
        }

        /// <summary>
        /// A single shared banner instance, so that RemoveInformation can find the same object that
        /// AddInformation added.
        /// </summary>
        CInformation info = new CInformation();

        public CNotifications()
        {
            try
            {
                // Weak subscriptions to CEventParser's events, registered without a source
                // instance, so the handlers do not keep this view model alive.
                WeakEventListener<CNotifications, CEventParser, NotificationEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnNotificationEvent", onNotificationEvent);
                WeakEventListener<CNotifications, CEventParser, PresenceChangedEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnPresenceChangedEvent", onPresenceChangedEvent);
                WeakEventListener<CNotifications, CEventParser, ParametersEventArgs>.SubscribeToWeakGenericEvent(this, null, "OnParametersEvent", onParametersEvent);

                Command_ActionPBXVoiceMail = new RelayCommand(onActionPBXVoiceMail);
                Command_OpenDocument = new RelayCommand<CNotificationViewExt>(onOpenDocument);
                Command_DeleteNotification = new RelayCommand<CNotificationViewExt>(onDeleteNotification);
                Command_DeleteAllNotifications = new RelayCommand(onDeleteAllNotifications);

                // Async void and not awaited: the constructor carries on while the server fetch
                // runs, and the list fills in later.
                getNotifications();

                // Set up before IsAppMobileConnected is assigned below, because that setter passes
                // this info object to the banner list.
                info.Message = Language.MakeCallFromMobile;
                info.Type = EInformationType.MESSAGE;

                // The mobile counts as connected only when StatusBusy equals "connected", compared
                // in lower case. A null presence or empty status leaves the flag false.
                if (ViewModelLocator.MyContact.PresenceMobile != null && !string.IsNullOrEmpty(ViewModelLocator.MyContact.PresenceMobile.StatusBusy))
                    IsAppMobileConnected = ViewModelLocator.MyContact.PresenceMobile.StatusBusy.ToLower() == "connected";
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Reacts to the MakeCallFromMobile preference being changed elsewhere. Bindings are
        /// refreshed and the banner is re-evaluated. Other parameter names are ignored.
        /// </summary>
        private void onParametersEvent(object sender, ParametersEventArgs e)
        {
            try
            {
                if (e != null && e.Parameter != null)
                {
                    switch (e.Parameter.Name)
                    {
                        case "MakeCallFromMobile":
                            RaisePropertyChanged("IsCallFromMobile");
                            sendInformationMakeCallFromMobile();
                            break;
                    }
                }
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onPresenceChangedEvent(object sender, PresenceChangedEventArgs e)
        {
            try
            {
                // Only presences of type WEAVE_MOBILE matter here. The setter runs on the UI
                // dispatcher because it raises property changes and edits the banner list.
                if (e.Presence != null && e.Presence.Type == EPresenceType.WEAVE_MOBILE)
                {
                    CPresenceInfo presence = e.Presence;
                    Deployment.Current.Dispatcher.BeginInvoke(delegate { IsAppMobileConnected = presence.StatusBusy != null && presence.StatusBusy.ToLower() == "connected"; });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void onNotificationEvent(object sender, NotificationEventArgs e)
        {
            // Events can arrive off the UI thread. In that case the handler re-queues itself on
            // the dispatcher and does its work only on the UI thread.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                CNotification notif = e.Notification;

                // Copies the notification into the view type. Add then routes it into a counter or
                // into the list depending on its ActionType.
                Add(CTools.CopyRecursive<CNotificationViewExt, CNotification>(notif));
                
                RaisePropertyChanged("MyNotificationViewExt");
                RaisePropertyChanged("CountNotificationViewExt");
                RaisePropertyChanged("DisplayNotificationViewExt");

                if (notif.ActionType == EActionType.FILE_DOWNLOAD_READY)
                {
                    if (MyNotificationViewExt.Count == 0)
                        Messenger.Default.Send(new NotificationMessage("ShowContact"), "ShowContact");
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(delegate { onNotificationEvent(sender, e); });
            }
        }
        
        /// <summary>
        /// Acknowledges the stored call-log notification and zeroes the counter. It does nothing
        /// when no call-log notification has arrived or the count is already 0.
        /// </summary>
        public void ClearCallLog()
        {
            if(_callLogNotif != null && CountCallLog > 0)
            {
                ObservableCollection<string> notifGuid = new ObservableCollection<string>();
                notifGuid.Add(_callLogNotif.NotifGuid);
                AcknowledgeNotification(notifGuid);

                CountCallLog = 0;
            }
        }

        private void sendInformationMakeCallFromMobile()
        {
            try
            {
                // The banner is shown only while the mobile app is connected and the preference is
                // on. Any other combination removes it.
                if (IsAppMobileConnected && IsCallFromMobile)
                    ViewModelLocator.Instance.Caller.Informations.AddInformation(info);
                else
                    ViewModelLocator.Instance.Caller.Informations.RemoveInformation(info);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onActionPBXVoiceMail()
        {
            // Passes the literal "vmNumber" to the CTI default-device call command.
            ViewModelLocator.Instance.Datas.CTI.Command_MakeCallByDefaultDevice.Execute("vmNumber");            
        }

        private async void getNotifications()
        {
            // Fetches all notification views for the current session token.
            ObservableCollection<CNotification> notifications = await CWebServicesManager.Instance.User.TWS_GetNotificationViews(ViewModelLocator.Instance.Datas.Token.Guid);
            // The local list is replaced only when the server returns at least one item. A null or
            // empty result leaves the current list as it is, though the flags below are still
            // refreshed.
            if (notifications != null && notifications.Count > 0)
            {
                MyNotificationViewExt.Clear();
                foreach (CNotification notif in notifications)
                    Add(CTools.CopyRecursive<CNotificationViewExt, CNotification>(notif));
            }
            this.RaisePropertyChanged("CountNotificationViewExt");
            this.RaisePropertyChanged("DisplayNotificationViewExt");
            this.RaisePropertyChanged("IsDisplayPbxMailCount");
            this.RaisePropertyChanged("IsDisplayPbxMailAccess");
        }

        private void onDeleteNotification(CNotificationViewExt notif)
        {
            if (notif != null)
            {
                // Acknowledges on the server before removing locally. The acknowledgement is sent
                // even if the item is no longer in the list.
                ObservableCollection<string> notifGuid = new ObservableCollection<string>();
                notifGuid.Add(notif.NotifGuid);
                AcknowledgeNotification(notifGuid);

                if (MyNotificationViewExt.Remove(notif))
                {
                    this.RaisePropertyChanged("MyNotificationViewExt");
                    this.RaisePropertyChanged("CountNotificationViewExt");
                    this.RaisePropertyChanged("DisplayNotificationViewExt");
                }
            }

            // Checked even for a null argument, so an empty list always broadcasts "ShowContact".
            if(MyNotificationViewExt.Count == 0)
                Messenger.Default.Send(new NotificationMessage("ShowContact"), "ShowContact");
        }

        private void onDeleteAllNotifications()
        {
            if (MyNotificationViewExt.Count > 0)
            {
                // All GUIDs are collected and sent in one acknowledgement call, instead of one
                // call per notification.
                ObservableCollection<string> notifGuid = new ObservableCollection<string>();

                foreach (var notif in MyNotificationViewExt)
                    notifGuid.Add(notif.NotifGuid);
                AcknowledgeNotification(notifGuid);
            }

            MyNotificationViewExt.Clear();
            
            this.RaisePropertyChanged("MyNotificationViewExt");
            this.RaisePropertyChanged("CountNotificationViewExt");
            this.RaisePropertyChanged("DisplayNotificationViewExt");

            if(MyNotificationViewExt.Count == 0)
                Messenger.Default.Send(new NotificationMessage("ShowContact"), "ShowContact");
        }

        private async void onOpenDocument(CNotificationViewExt notif)
        {
            // The target person is looked up first among the locally loaded People. The server is
            // queried only when that person is not found there.
            string personGuidContact = notif.ToGuid;
            CContactExt ccExt = ViewModelLocator.Instance.Datas.People.FirstOrDefault(u => u.PersonGuid == personGuidContact);
            if(ccExt != null)
                openAndRefresh(ccExt, notif);
            else
            {
                CContact personnalContact = await CWebServicesManager.Instance.User.TWS_GetPerson(ViewModelLocator.Instance.Datas.Token.Guid, personGuidContact);
                // If the server returns no person, nothing is opened and the notification stays
                // pending.
                if (personnalContact != null)
                    openAndRefresh(personnalContact, notif);
            }
        }

        private void openAndRefresh(CContact contact, CNotificationViewExt notification)
        {
            // Converts a server-side contact to the extended type so both lookup paths share one
            // handler.
            openAndRefresh(contact.ToCContactExt(), notification);
        }

        private void openAndRefresh(CContactExt contact, CNotificationViewExt notification)
        {
            try
            {
                // FILE_DOWNLOAD notifications open nothing, but they are still removed and
                // acknowledged below.
                if (notification.ActionType != EActionType.FILE_DOWNLOAD)
                {
                    // A notification aimed at the user's own contact opens the event-log window
                    // with the notification as its parameter. Any other contact opens its own
                    // document view.
                    if (contact.PersonGuid == ViewModelLocator.MyContact.PersonGuid)
                    {
                        ParametersWindowArgs param = new ParametersWindowArgs { WindowType = EWindow.EVENTLOG, Parameter = notification };
                        Messenger.Default.Send(new NotificationMessage<ParametersWindowArgs>(param, string.Empty), "OpenWindow");
                    }
                    else
                        contact.OpenDocument(notification);
                }

                // Removed locally and acknowledged by its single GUID, whether or not a window was
                // opened.
                MyNotificationViewExt.Remove(notification);
                AcknowledgeNotification(notification.NotifGuid);

                this.RaisePropertyChanged("CountNotificationViewExt");
                this.RaisePropertyChanged("DisplayNotificationViewExt");

                if (MyNotificationViewExt.Count == 0)
                    Messenger.Default.Send(new NotificationMessage("ShowContact"), "ShowContact");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Variant that opens the event log or the contact's "DOCUMENT" conversation, then clears
        /// every pending notification aimed at that person.
        /// </summary>
        private void openAndRefresh(CContactExt ccExt)
        {
            if (ccExt.PersonGuid == ViewModelLocator.MyContact.PersonGuid)
            {
                ParametersWindowArgs param = new ParametersWindowArgs { WindowType = EWindow.EVENTLOG };
                Messenger.Default.Send(new NotificationMessage<ParametersWindowArgs>(param, string.Empty), "OpenWindow");
            }
            else
                ccExt.Command_OpenConversation.Execute("DOCUMENT");

            MyNotificationViewExt.Where(u => u.ToGuid == ccExt.PersonGuid).ToObservableCollection();

            ObservableCollection<string> notifGuidCollection = new ObservableCollection<string>();
            // Iterates a copy, so items can be removed from MyNotificationViewExt on the way.
            MyNotificationViewExt.ToList().ForEach(u => {
                if (u.ToGuid == ccExt.PersonGuid)
                {
                    MyNotificationViewExt.Remove(u);
                    notifGuidCollection.Add(u.NotifGuid);
                }
            });

            // One batch acknowledgement for all notifications removed for this person. An empty
            // collection is still sent when none matched.
            AcknowledgeNotification(notifGuidCollection);

            this.RaisePropertyChanged("CountNotificationViewExt");
            this.RaisePropertyChanged("DisplayNotificationViewExt");

            if (MyNotificationViewExt.Count == 0)
                Messenger.Default.Send(new NotificationMessage("ShowContact"), "ShowContact");
        }

        /// <summary>
        /// Wraps a single GUID in a collection so both acknowledgement paths use the same service
        /// call.
        /// </summary>
        private void AcknowledgeNotification(string notifGuid)
        {
            ObservableCollection<string> notifGuidCollection = new ObservableCollection<string>();
            notifGuidCollection.Add(notifGuid);
            AcknowledgeNotification(notifGuidCollection);
        }

        private void AcknowledgeNotification(ObservableCollection<string> notifGuidCollection)
        {
            // Starts the asynchronous service call and does not wait for it, so local removal goes
            // ahead without waiting for the server.
            CWebServicesManager.Instance.User.Client.TWS_AcknowledgeNotificationsAsync(ViewModelLocator.Instance.Datas.Token.Guid, notifGuidCollection);
        }

        private void saveParameter(CMiniParameter param)
        {
            // A null parameter, for example a preference the manager does not return, is skipped
            // without saving.
            if (param != null)
                CPreferencesManager.SavePreference(param.Name, param.Value);
        }

        public void Add(CNotificationViewExt notif)
        {
            try
            {
                if (notif != null)
                {
                    // Call-log notifications never enter the list. Their Summary holds the count,
                    // for example "7" gives CountCallLog 7. A non-numeric Summary throws, and the
                    // outer catch logs it.
                    if (notif.ActionType == EActionType.CALL_LOG)
                    {
                        _callLogNotif = notif;
                        CountCallLog = int.Parse(_callLogNotif.Summary);
                    }
                    else if (notif.ActionType == EActionType.PBX_VOICE_MAIL_COUNT)
                    {
                        try
                        {
                            // An empty Summary leaves the current count unchanged. Otherwise the
                            // text is stored as is, for example "3".
                            if (!string.IsNullOrEmpty(notif.Summary))
                            {
                                CountPBXVoiceMail = notif.Summary;
                                this.RaisePropertyChanged("IsDisplayPbxMailCount");
                                this.RaisePropertyChanged("IsDisplayPbxMailAccess");
                            }
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex);
                            CountPBXVoiceMail = "0";
                            this.RaisePropertyChanged("IsDisplayPbxMailCount");
                            this.RaisePropertyChanged("IsDisplayPbxMailAccess");
                        }
                    } else if(notif.ActionType == EActionType.PBX_VOICE_MAIL)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(notif.Summary))
                            {
                                // "*" is stored as "+". The display flags treat "+" as having mail
                                // without parsing it as a number.
                                if (notif.Summary == "*")
                                {
                                    CountPBXVoiceMail = "+";
                                }
                                else
                                {
                                    CountPBXVoiceMail = notif.Summary;
                                }

                                this.RaisePropertyChanged("IsDisplayPbxMailCount");
                                this.RaisePropertyChanged("IsDisplayPbxMailAccess");
                            }
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex);
                            CountPBXVoiceMail = "0";
                            this.RaisePropertyChanged("IsDisplayPbxMailCount");
                            this.RaisePropertyChanged("IsDisplayPbxMailAccess");
                        }
                    }
                    else if (notif.ActionType == EActionType.FILE_DOWNLOAD)
                        MyNotificationViewExt.Add(notif);
                    else
                        addInNotificationView(notif);              
                }
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void addInNotificationView(CNotificationViewExt notif)
        {
            try
            {
                // Any existing item with the same Parameter is replaced by the new one. Example:
                // two old items with a Parameter equal to the new one's are removed, and one is
                // added. The matches are first copied to a separate collection, so the list is not
                // changed while it is being filtered.
                ObservableCollection<CNotificationViewExt> oldNotifications = MyNotificationViewExt.Where(u => u.Parameter == notif.Parameter).ToObservableCollection();
                oldNotifications.ForEach(u => { MyNotificationViewExt.Remove(u); });

                MyNotificationViewExt.Add(notif);
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
