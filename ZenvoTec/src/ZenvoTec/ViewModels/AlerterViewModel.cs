/*
 * Turns telephony events into messages for the notification window. Init loads the alerter mode,
 * the URL and the user's alerter XML template from the web service, then signals any waiting
 * reader. Unless it runs in debug mode, it also subscribes to call and presence events. Each call
 * event builds a CAlerter and sends an open message for ringing, incoming, non-chat calls, or a
 * close message once the call is no longer ringing. GetContent filters a copy of the template by
 * call direction and by the contact's directories. GetContent and Handle both serialize on one
 * static lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Messaging;
using TWS_Constants;
using TWS_Database;
using TWS_Localizing.Languages;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels.AlerterModels;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.WebManager;
using TWS_Logger;

namespace ZenvoTec.ViewModels
{
    
    public class AlerterViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Fields

        private static readonly object _locker = new object();
        private string _contentTemplate;
        /// <summary>
        /// Set once Init has stored the template so that GetContent can wait for it. Because it
        /// auto-resets, each Set releases a single waiter.
        /// </summary>
        private System.Threading.AutoResetEvent _autoResetEvent = new System.Threading.AutoResetEvent(false);
        private string _alerterMode;
        private string _alerterUrl;
        private bool _isInit;
        private ObservableCollection<CAlerter> _alerters;
        #endregion

        #region Properties

        public string AlerterMode
        {
            get { return _alerterMode; }
            set { _alerterMode = value; }
        }

        public string AlerterUrl
        {
            get { return _alerterUrl; }
            set { _alerterUrl = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// async void, so callers cannot await it. _isInit is set before the await, so a GetContent
        /// call made while the request is pending waits on the event instead of returning empty.
        /// </summary>
        public async void Init(bool debug = false)
        {
            _isInit = true;
            _alerterMode = CPreferencesManager.GetParameter<string>("AlerterMode");
            _alerterUrl = CPreferencesManager.GetParameter<string>("AlerterUrl");
            string result = await CWebServicesManager.Instance.User.TWS_GetMyAlerter(ViewModelLocator.Instance.Datas.Token.Guid);

            // An empty or whitespace response becomes string.Empty, which GetContent treats as "no
            // template" and answers with an empty string.
            _contentTemplate = !string.IsNullOrWhiteSpace(result) ? CUtils.ReplaceInvalidXmlCharacters(result) : string.Empty;
            _autoResetEvent.Set();
            if (!debug)
            {
                CEventParser.OnCallEvent += onCallEvent;
                CEventParser.OnPresenceChangedEvent += CEventParser_OnPresenceChangedEvent;
            }
        }

        void CEventParser_OnPresenceChangedEvent(object sender, ZenvoTec.Utils.CustomEventArgs.PresenceChangedEventArgs e)
        {
            // Presence changes for the user's own contact are ignored, as are guids that are not
            // in the People list.
            if (ViewModelLocator.MyContact.PersonGuid != e.PersonGuid)
            {
                var person = ViewModelLocator.Instance.Datas.People.FirstOrDefault(u => u.PersonGuid == e.PersonGuid);
                if (person != null)
                {
                    CConnectionNotification notification = new CConnectionNotification
                    {
                        Id = e.PersonGuid,
                        DisplayName = person.DisplayNameExt,
                        Person = person,
                        Height = 80,
                        OpeningTime = 10,
                        PresenceState = e.Presence.StatusBusy
                    };
                    string width = CPreferencesManager.GetParameter<string>("AlerterWidth");

                    double widthValue;
                    // AlerterWidth overrides the default width only when it parses as a number;
                    // otherwise the 290 from CNotification stays.
                    if (double.TryParse(width, out widthValue))
                    {
                        notification.Width = widthValue;
                    }

                    // Sent only for STATUS_BUSY updates whose busy status the general preferences
                    // allow. It goes to the OpenNotificationWindow token, with the person's guid
                    // as the notification text.
                    if (ViewModelLocator.Preferences.General.CanDisplayNotificationPresence(e.Presence.StatusBusy) && e.Presence.Type == EPresenceType.STATUS_BUSY)
                        Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<INotification>(notification, notification.Id), "OpenNotificationWindow");
                }
            }
        }

        public string GetContent(CContactExt person, CGenericConnection connection)
        {
            // Returns empty before Init, when the template came back empty, or when there is
            // neither a person nor a connection.
            if (!_isInit || _contentTemplate == string.Empty || (person == null && connection == null))
            {
                return string.Empty;
            }
            // Init has started but the template is not stored yet, so the call waits up to 10
            // seconds. If the wait times out, parsing null throws and the catch returns [ERROR].
            if (_contentTemplate == null)
                _autoResetEvent.WaitOne(10000);
            lock (_locker)
            {
                try
                {
                    // Each call parses a fresh document, so the removals below never change the
                    // stored template string.
                    var layout = XDocument.Parse(_contentTemplate);
                    if (connection != null)
                    {
                        // Elements marked direction="out" are dropped for incoming calls and those
                        // marked "in" for outgoing calls. Unmarked and "both" elements stay, and
                        // any other direction removes nothing.
                        if (connection.m_connectionDirection == EConnectionDirection.INCOMMING)
                            layout.Descendants().Where(e => (string)e.Attribute("direction") == "out").Remove();
                        else if (connection.m_connectionDirection == EConnectionDirection.OUTGOING)
                            layout.Descendants().Where(e => (string)e.Attribute("direction") == "in").Remove();
                    }
                    else
                    {
                        // With no connection, every element marked with any of the three
                        // directions is removed, along with its children.
                        layout.Descendants().Where(e => (string)e.Attribute("direction") == "out").Remove();
                        layout.Descendants().Where(e => (string)e.Attribute("direction") == "in").Remove();
                        layout.Descendants().Where(e => (string)e.Attribute("direction") == "both").Remove();
                    }

                    if (person != null)
                    {
                        // Copied with ToArray because nodes are removed during the loop.
                        var nodes = layout.Descendants().Where(e => (string)e.Attribute("directory") != null).ToArray();
                        foreach (var node in nodes)
                        {
                            var directories = node.Attribute("directory").Value.Split(',');
                            var directoryNamesToCheck = directories.Select(s => s.Trim().ToLower()).ToArray();
                            var directoriesNames = person.MergedInfos.DirectoriesNames.Select(d => d.ToLower()).ToArray();

                            // A node counts as visible when any listed name, trimmed and
                            // lowercased, is a substring of any of the person's lowercased
                            // directory names. Example: directory="Sales, hr" matches a person in
                            // "HR-East".
                            bool visibility = directoryNamesToCheck.Any(cd => directoriesNames.Any(d => d.Contains(cd)));

                            // A node that does not match survives only when its list contains
                            // "none" and the person has no directories. Example: directory="none"
                            // is kept for a person with no directories and removed for a person in
                            // "sales".
                            if (!visibility && (!directoryNamesToCheck.Contains("none") || directoriesNames.Length > 0))
                            {
                                node.Remove();
                            }
                        }
                    }
                    return layout.ToString();
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                    // Parse or filter failures are logged and give the literal "[ERROR]" instead
                    // of an exception.
                    return "[ERROR]";
                }
            }
        }

        #endregion
        #region Alerters
        public ObservableCollection<CAlerter> Alerters
        {
            get
            {
                // Created on first read, so the getter returns null only after null has been
                // assigned through the setter.
                if (_alerters == null)
                    _alerters = new ObservableCollection<CAlerter>();
                return _alerters;
            }
            set
            {
                _alerters = value;
            }
        }
        public void onCallEvent(object sender, CallEventArgs e)
        {
            CGenericCCo cco = e.GenericCCo;
            Handle(cco);
        }

        public void Handle(CGenericCCo genericCCo)
        {
		  	// Uses the same static lock as GetContent, so alert handling and template rendering
		  	// never overlap, even across instances.
		  	lock(_locker)
			{
		  		CAlerter alerter = new CAlerter(genericCCo);
                // Custom sizing and the divert number apply only when the user holds the
                // TWS_ALERTER right and an AlerterXml parameter exists; otherwise the 290 by 90
                // defaults remain.
                var parameter = CPreferencesManager.GetParameter("AlerterXml");
                if (ViewModelLocator.Authorisation.TWS_ALERTER && parameter != null)
                {
                    string width = CPreferencesManager.GetParameter<string>("AlerterWidth");
                    string height = CPreferencesManager.GetParameter<string>("AlerterHeight");
                    // Example: an empty AlerterWidth and an AlerterHeight of "120" give 250 by
                    // 150, because 30 is added to the height. A non-numeric value makes int.Parse
                    // throw.
                    alerter.Width = string.IsNullOrWhiteSpace(width) ? 250 : int.Parse(width);
                    alerter.Height = (string.IsNullOrWhiteSpace(height) ? 100 : int.Parse(height)) + 30;
					alerter.DisplayDetailAlerter= true;
                    alerter.NumberToDivert = ViewModelLocator.Preferences.Alerter.AlerterForwardNumber;
                }

                // The first connection alone decides. A ringing, incoming, non-chat call opens the
                // alerter, and any non-ringing state closes it. A ringing outgoing call or a
                // ringing chat sends nothing.
                if (genericCCo.m_Connections[0].m_currentState == EConnectionState.RINGING 
                    && genericCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.INCOMMING
                    && genericCCo.m_Connections[0].m_mediaType != EMediaType.CHAT)
                {
                    activeAlerter(alerter);
                }
                else if (genericCCo.m_Connections[0].m_currentState != EConnectionState.RINGING)
                {
                    closeAlerter(alerter);
                }
            }
        }

        private void activeAlerter(CAlerter alerter)
        {
            // The open and close messages both carry the alerter as content and its CCo id as the
            // notification text, so both refer to the same call by id.
            Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<INotification>(alerter, alerter.Id), "OpenNotificationWindow");
        }

        private void closeAlerter(CAlerter alerter)
        {
            Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<INotification>(alerter, alerter.Id), "CloseNotificationWindow");
        }

        #endregion
    }
}
