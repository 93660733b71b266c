/*
 * Turns call-control commands from the UI into telephony requests. Each RelayCommand built in the
 * constructor runs a handler. Most handlers check whether the monitored device is a SoftPhone: if
 * so, they serialize a PlugIn message to XML and send it through CEventPlugin; if not, they call
 * the asynchronous web service client with the session token. State is read from and written to
 * the shared ViewModelLocator.Instance.Datas, which holds the token, the monitored device,
 * UserProfile and Bis. The make-call handler runs on a background thread, stores the dialled
 * number in Bis through the dispatcher, and the redial command later reads Bis back. The handlers
 * catch and log their own exceptions, so a failed action only leaves a CLogger entry.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using GalaSoft.MvvmLight;

using FluorineFx;

using TWS_Constants;
using TWS_Logger;
using TWS_WindowsHook;
using System.Windows.Threading;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.Utils.Encoding;
using System.Security.Principal;
using ZenvoTec.ViewModels.ClickApps;
using ZenvoTec.WebManager;
using ZenvoTec.ViewModels.Conversations;
using ZenvoTec.EventManager;
using System.Windows;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using System.ServiceModel.Channels;
using System.Windows.Controls;
using ZenvoTec.ViewModels.Conferences;
using System.Threading;
using ZenvoTec.Utils;

using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;






namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// View-model exposing call, transfer, conference, divert and intercept actions as bindable
    /// commands; it keeps no fields of its own and works entirely through ViewModelLocator
    /// singletons and the plugin and web service channels.
    /// </summary>
    public class CCTIActions : ViewModelBase
    {
        /// <summary>
        /// Wires every command to its private handler; only the make-call command has a can-execute
        /// predicate, so the others are always enabled from the binding's point of view.
        /// </summary>
        public CCTIActions()
        {
            // canMakeCallByDefaultDevice disables the command for a null or empty number, so the
            // bound button is greyed out until something is typed.
            Command_MakeCallByDefaultDevice = new RelayCommand<string>(onMakeCallByDefaultDevice, canMakeCallByDefaultDevice);
            Command_ClearCall = new RelayCommand<CGenericConnection>(onClearCall);
            Command_AnswerCall = new RelayCommand<CGenericConnection>(onAnswerCall);
            Command_HoldCallActive = new RelayCommand<CGenericConnection>(onHoldCallActive);
            Command_RetrieveCallHeldByDefaultDevice = new RelayCommand<CGenericConnection>(onRetrieveCallHeldByDefaultDevice);
            Command_AlternateCallActiveByDefaultDevice = new RelayCommand<CGenericConnection>(onAlternateCallActiveByDefaultDevice);
            Command_ReconnectCallActiveByDefaultDevice = new RelayCommand<CGenericConnection>(onReconnectCallActiveByDefaultDevice);
            Command_ConferenceCallActiveByDefaultDevice = new RelayCommand<CGenericConnection>(onConferenceCallActiveByDefaultDevice);
            Command_ConferenceCall = new RelayCommand<CTIParameters>(onConferenceCall);
            Command_DivertCallFromQueue = new RelayCommand<CGenericQueueConnection>(onDivertCallFromQueue);
            Command_DivertCall = new RelayCommand<CTIParameters>(onDivertCall);
            Command_SingleStepTransActiveByDefaultDevice = new RelayCommand<CTIParameters>(onSingleStepTransActiveByDefaultDevice);
            Command_TransferCallActiveByDefaultDevice = new RelayCommand(onTransferCallActiveByDefaultDevice);
            Command_TransferSipCallByDefaultDevice = new RelayCommand<CTIParameters>(onTransferSipCallByDefaultDevice);
            Command_AnswerCallWithVideo = new RelayCommand<CGenericConnection>(onAnswerCallWithVideo);
            Command_StartAdvancedConference = new RelayCommand<CGenericConnection>(onStartAdvancedConference);
            Command_InterceptCallByDefaultDevice = new RelayCommand<string>(onInterceptCallByDefaultDevice);
            Command_BisByDefaultDevice = new RelayCommand(onBisByDefaultDevice);
            Command_HoldConference = new RelayCommand<CGenericConnection>(onHoldConference);
            Command_UnholdConference = new RelayCommand<CGenericConnection>(onUnholdConference);
            Command_DropConference = new RelayCommand<CGenericConnection>(onDropConference);


        }

        /// <summary>
        /// Command properties are set once in the constructor and are read-only to callers; the
        /// type argument is the command parameter the view must bind (a number string, a
        /// connection, a queue connection or a CTIParameters).
        /// </summary>
        public RelayCommand<String> Command_MakeCallByDefaultDevice { get; private set; }
        public RelayCommand<CGenericConnection> Command_ClearCall { get; private set; }
        public RelayCommand<CGenericConnection> Command_AnswerCall { get; private set; }
        public RelayCommand<CGenericConnection> Command_HoldCallActive { get; private set; }
        public RelayCommand<CGenericConnection> Command_RetrieveCallHeldByDefaultDevice { get; private set; }
        public RelayCommand<CGenericConnection> Command_AlternateCallActiveByDefaultDevice { get; private set; }
        public RelayCommand<CGenericConnection> Command_ReconnectCallActiveByDefaultDevice { get; private set; }
        public RelayCommand<CGenericConnection> Command_ConferenceCallActiveByDefaultDevice { get; private set; }
        public RelayCommand<CTIParameters> Command_ConferenceCall { get; private set; }
        public RelayCommand<CGenericQueueConnection> Command_DivertCallFromQueue { get; private set; }
        public RelayCommand<CTIParameters> Command_DivertCall { get; private set; }
        public RelayCommand<CTIParameters> Command_SingleStepTransActiveByDefaultDevice { get; private set; }
        public RelayCommand Command_TransferCallActiveByDefaultDevice { get; private set; }
        public RelayCommand<CTIParameters> Command_TransferSipCallByDefaultDevice { get; private set; }
        public RelayCommand<CGenericConnection> Command_AnswerCallWithVideo { get; private set; }
        public RelayCommand<CGenericConnection> Command_StartAdvancedConference { get; private set; }
        public RelayCommand<String> Command_InterceptCallByDefaultDevice { get; private set; }
        public RelayCommand Command_BisByDefaultDevice { get; private set; }
        public RelayCommand<CGenericConnection> Command_HoldConference { get; private set; }
        public RelayCommand<CGenericConnection> Command_UnholdConference { get; private set; }
        public RelayCommand<CGenericConnection> Command_DropConference { get; private set; }
        
        //--------------------------------------------------------------------------

        private void onMakeCallByDefaultDevice(String number)
        {
            // Dialling is moved off the calling thread because the softphone branch may call a
            // synchronous web service helper; IsBackground lets the process exit without waiting
            // for this thread.
            new System.Threading.Thread(this.thMakeCallByDefaultDevice)
            {
                IsBackground = true
            }.Start(number);
        }

        /// <summary>
        /// Thread body for outgoing calls. It applies the free-cloud call limit and the blacklist,
        /// clears conference calls, then picks the softphone plugin, the synchronous helper or the
        /// default-device web service according to device type and active profile, and finally
        /// records the number for redial.
        /// </summary>
        private void thMakeCallByDefaultDevice(object parameter)
        {
            try
            {
                // Thread.Start passes the number as object; a non-string parameter becomes null
                // here.
                string number = parameter as string;

                CEventTraces.AddTrace("ActionMakeCall", number);

                //Limitation nbre de connections
                if (ViewModelLocator.Instance.Datas.IsCloud && ViewModelLocator.Instance.Datas.CloudInfos.OfferType == SOfferName.FREE)
                {
                    // Free cloud offers allow at most Cco simultaneous connections on the first
                    // device of the user's contact; for example, with Cco = 2 and two active
                    // connections the method returns and nothing is dialled, not even the Bis
                    // update.
                    int nbCalls = ViewModelLocator.MyContact.Devices[0].Cco;
                    if (nbCalls <= CEventParser.CountActiveConnection)
                    {
                        return;
                    }
                }

                // A number already in CBlacklist ends the attempt before any request is sent or
                // Bis is updated.
                if (CBlacklist.Contains(number)) return;

                // When mobile calling is enabled, the number is added to CBlacklist before
                // dialling, that is, to the same list checked just above.
                bool mobileCall = CPreferencesManager.GetParameter<bool>("MakeCallFromMobile");
                if (mobileCall) CBlacklist.Add(number, number);

                // Conference calls are cleared before every outgoing call is placed, even if the
                // call then goes nowhere because of the checks below.
                ViewModelLocator.Instance.Conference.ClearAllCalls();

                // Without a UserProfile no call request is sent, but Bis is still updated further
                // down if the number is not empty.
                if (ViewModelLocator.Instance.Datas.UserProfile != null)
                {
                    // For a SoftPhone the route depends on the active profile; for any other
                    // device type the default-device web service always dials.
                    if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                    {
                       // A SoftPhone with no active profile places no call at all in this method.
                       if (ViewModelLocator.Preferences.ProfilesParameter.ActiveProfile != null)
                        {
                            // When the profile's outgoing number is this softphone's own number,
                            // the call leaves through the softphone unless it is a long mobile
                            // call; otherwise the default-device web service places it.
                            if (ViewModelLocator.Preferences.ProfilesParameter.ActiveProfile.OutNumber == ViewModelLocator.Instance.Datas.myMonitoredDevice.Number)
                            {
                                // With mobile calling on, numbers of ten characters or more go to
                                // the web service; a 10-character number takes this branch, while
                                // a 4-character extension falls through to the synchronous plugin
                                // helper.
                                if (mobileCall && number.Length > 9)
                                {
                                    CWebServicesManager.Instance.ToolKit.Client.TWS_MakeCallByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid, number);
                                }
                                else
                                {
                                    PlugIn.TWS_WebServicesSync.TWS_MakeCall(number);
                                }
                            }
                            else
                            {
                                CWebServicesManager.Instance.ToolKit.Client.TWS_MakeCallByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid, number);
                            }
                        }
                    }
                    else
                    {
                        // Desk phones and other non-softphone devices are driven by the
                        // server-side default-device call; no completion handler is attached here.
                        CWebServicesManager.Instance.ToolKit.Client.TWS_MakeCallByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid, number);


                    }
                }

                // Bis is the redial number used by onBisByDefaultDevice; it is only overwritten by
                // a non-empty number.
                if (!string.IsNullOrEmpty(number))
                {
                    // The property is set on the UI dispatcher because this code runs on the
                    // background thread started above and Bis is view-model state.
                    Deployment.Current.Dispatcher.BeginInvoke(delegate
                    {
                        ViewModelLocator.Instance.Datas.Bis = number;
                    });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Can-execute predicate for the make-call command: a number is required, nothing more is
        /// validated; the catch only guards against unexpected exceptions and reports false.
        /// </summary>
        private bool canMakeCallByDefaultDevice(String number)
        {
            try
            {
                if (String.IsNullOrEmpty(number)) return false;
                return true;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Answers a ringing call. A SoftPhone gets a plugin AnswerCall, or the conference variant
        /// AnswercallClientConf when a conference room is linked to the caller's number. Other
        /// devices are answered through the web service on the monitored device number.
        /// </summary>
        private void onAnswerCall(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionAnswerCall", "");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    // Matches a conference room by the first user's public number; gc.m_Users
                    // needs at least one entry, and more than one matching room makes
                    // SingleOrDefault throw, which the catch logs and no answer is sent.
                    CConferenceRoomExt c = ViewModelLocator.Instance.Conference.Conferences.SingleOrDefault(u => u.Myself.AutomateNumber == gc.m_Users[0].m_publicUserNumber);
                    PlugIn.AnswerCall plugMessage = null;
                    // AnswercallClientConf is assignable to PlugIn.AnswerCall, so both cases share
                    // the field setup and serialization below.
                    if (c == null)
                    {
                        plugMessage = new PlugIn.AnswerCall();
                    }
                    else
                    {
                        plugMessage = new PlugIn.AnswercallClientConf();
                    }
                    plugMessage.AccountId = "1";
                    plugMessage.Cid = gc.m_connectionId;
                    // The conversation lookup only feeds the video check below; if no conversation
                    // matches, the else branch is taken.
                    CConversation conv = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CurrentConnection.m_connectionId == gc.m_connectionId);
                    // EnabledVideo ends up false in both branches, so this command always answers
                    // audio-only; video answering goes through onAnswerCallWithVideo.
                    if (conv != null && conv.ConnectionState.CurrentConnection.m_mediaType == EMediaType.Video)
                    {
                        plugMessage.EnabledVideo = false;
                    }
                    else
                    {
                        plugMessage.EnabledVideo = false;
                    }
                    // Plugin commands travel as XML-serialized message objects handed to
                    // CEventPlugin.
                    String xmlAnswerCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlAnswerCall);
                }
                else
                {
                    // Non-softphone answer names both the connection and the monitored device so
                    // the server knows which device picks up.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_AnswerCallAsync(ViewModelLocator.Instance.Datas.Token.Guid, gc.m_connectionId, ViewModelLocator.Instance.Datas.myMonitoredDevice.Number);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Answers with video enabled. On a SoftPhone it answers the given connection and switches
        /// the conversation window to video. On other devices it only acts when the conversation
        /// has an associated video call, answering that call through the plugin instead of the CTI
        /// connection.
        /// </summary>
        private void onAnswerCallWithVideo(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionAnswerCallWithVideo", "");
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    CConferenceRoomExt c = ViewModelLocator.Instance.Conference.Conferences.SingleOrDefault(u => u.Myself.AutomateNumber == gc.m_Users[0].m_publicUserNumber);
                    PlugIn.AnswerCall plugMessage = null;
                    if (c == null)
                    {
                        plugMessage = new PlugIn.AnswerCall();
                    }
                    else
                    {
                        plugMessage = new PlugIn.AnswercallClientConf();
                    }
                    plugMessage.AccountId = "1";
                    plugMessage.Cid = gc.m_connectionId;
                    // Same message selection as onAnswerCall, except that video is requested.
                    plugMessage.EnabledVideo = true;
                    String xmlAnswerCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlAnswerCall);

                    // The window flag is only set after the answer message has been sent; with no
                    // conversations there is nothing to update.
                    if (ViewModelLocator.Instance.Conversations.Count > 0)
                    {
                        CConversation conv = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CurrentConnection.m_connectionId == gc.m_connectionId);
                        if (conv != null)
                        {
                            conv.ConversationWindow.IsActivatedVideo = true;
                        }
                    }
                }
                else
                {
                    // A non-softphone call without a matching conversation or without
                    // associateVideoCallId is not answered by this handler at all.
                    CConversation conv = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CurrentConnection.m_connectionId == gc.m_connectionId) ;
                    // associateVideoCallId links a CTI call to a separate plugin-side video call;
                    // that video call is what gets answered here.
                    if (conv != null && !string.IsNullOrEmpty(conv.associateVideoCallId))
                    {
                        conv.ConversationWindow.IsActivatedVideo = true;


                        CConferenceRoomExt c = ViewModelLocator.Instance.Conference.Conferences.SingleOrDefault(u => u.Myself.AutomateNumber == gc.m_Users[0].m_publicUserNumber);
                        PlugIn.AnswerCall plugMessage = null;
                        if (c == null)
                        {
                            plugMessage = new PlugIn.AnswerCall();
                        }
                        else
                        {
                            plugMessage = new PlugIn.AnswercallClientConf();
                        }
                        plugMessage.AccountId = "1";
                        // Cid is the associated video call id rather than gc's connection id,
                        // because the plugin owns the video leg.
                        plugMessage.Cid = conv.associateVideoCallId;
                        plugMessage.EnabledVideo = true;
                        String xmlAnswerCall = CTools.XmlSerialize(plugMessage);
                        CEventPlugin.Instance.SendMessage(xmlAnswerCall);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Hangs up a call: through the plugin on a SoftPhone, otherwise through the web service,
        /// after first clearing any associated plugin video call.
        /// </summary>
        private void onClearCall(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionClearCall", "");

                // Softphone hang-up targets the connection id only.
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.ClearCall plugMessage = new PlugIn.ClearCall();
                    plugMessage.AccountId = "1";
                    plugMessage.Cid = gc.m_connectionId;
                    String xmlClearCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlClearCall);
                }
                else
                {
                    // The associated video leg is cleared before the CTI connection so both halves
                    // of a video call end together.
                    CConversation conv = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConnectionState.CurrentConnection.m_connectionId == gc.m_connectionId);
                    if (conv != null && !string.IsNullOrEmpty(conv.associateVideoCallId))
                    {

                        PlugIn.ClearCall plugMessage = new PlugIn.ClearCall();
                        plugMessage.AccountId = "1";
                        plugMessage.Cid = conv.associateVideoCallId;
                        String xmlClearCall = CTools.XmlSerialize(plugMessage);
                        CEventPlugin.Instance.SendMessage(xmlClearCall);

                    }
                    // Runs for every non-softphone call, with or without a video leg, and uses the
                    // connection's own device number rather than the monitored device.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_ClearConnectionAsync(ViewModelLocator.Instance.Datas.Token.Guid, gc.m_connectionId, gc.m_deviceNumber);

                }


            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Puts a call on hold: the softphone by connection id, other devices by device number.
        /// </summary>
        private void onHoldCallActive(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionHoldCall", "");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.HoldCall plugMessage = new PlugIn.HoldCall();
                    plugMessage.AccountId = "1";
                    plugMessage.Cid = gc.m_connectionId;
                    String xmlHoldCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlHoldCall);
                }
                else
                {
                    // The web service call takes only the device number, so it holds whatever call
                    // is active on that device rather than naming gc's connection.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_HoldCallActiveAsync(ViewModelLocator.Instance.Datas.Token.Guid, gc.m_deviceNumber);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        
        /// <summary>
        /// Takes a held call back: the plugin uses RetrieveCall2 with the connection id, and the
        /// web service gets both the connection and its device number.
        /// </summary>
        private void onRetrieveCallHeldByDefaultDevice(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionRetrieveCallHeld", "");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.RetrieveCall2 plugMessage = new PlugIn.RetrieveCall2();
                    plugMessage.AccountId = "1";
                    plugMessage.Cid = gc.m_connectionId;

                    String xmlHoldCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlHoldCall);
                }
                else
                {
                    // Connection and device together identify which held call to retrieve.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_RetrieveCallAsync(ViewModelLocator.Instance.Datas.Token.Guid, gc.m_connectionId, gc.m_deviceNumber);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Swaps between the active and the held call. Neither branch reads gc: the plugin message
        /// carries only the account and the web service only the token.
        /// </summary>
        private void onAlternateCallActiveByDefaultDevice(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionAlternateCall", "");
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.AlternateCallActive plugMessage = new PlugIn.AlternateCallActive();
                    plugMessage.AccountId = "1";
                    String xmlAlternateCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlAlternateCall);
                }
                else
                {
                    // The server picks the calls to swap on the user's default device.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_AlternateCallActiveByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Ends the current call and reconnects the held one. The plugin message names no call; the
        /// web service gets gc's connection and device for both the active and the held pair.
        /// </summary>
        private void onReconnectCallActiveByDefaultDevice(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionReconnectCall", "");
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.ReconnectCallActive plugMessage = new PlugIn.ReconnectCallActive();
                    plugMessage.AccountId = "1";
                    String xmlReconnectCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlReconnectCall);
                }
                else
                {
                    // Identical source and destination arguments are passed here.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_ReconnectCallAsync(ViewModelLocator.Instance.Datas.Token.Guid, gc.m_connectionId, gc.m_deviceNumber, gc.m_connectionId, gc.m_deviceNumber);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Merges the active and held calls into a conference after flagging the affected
        /// conversations with a wait message. Nothing happens without a UserProfile.
        /// </summary>
        private void onConferenceCallActiveByDefaultDevice(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionConferenceCall", "");

                // Both the wait flags and the conference request depend on a loaded profile.
                if (ViewModelLocator.Instance.Datas.UserProfile != null)
                {
                    // Only established or held conversations can join; the list is materialized so
                    // it can be scanned twice.
                    List<CConversation> CallList = ViewModelLocator.Instance.Conversations.Where(c => c.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Established || c.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Held).ToList();

                    string ccoId = string.Empty;
                    // If gc is not among them, ccoId stays empty and no conversation is flagged,
                    // but the conference request is still sent.
                    var currentConv = CallList.FirstOrDefault(c => c.ConnectionState.CurrentConnection.m_connectionId == gc.m_connectionId);
                    if (currentConv != null)
                    {
                        ccoId = currentConv.ConnectionState.GenericCCo.m_ccoId;
                    }
                    
                    // Inner try so that a failure while setting wait flags is logged without
                    // blocking the conference request below.
                    try
                    {
                        foreach (CConversation myConversation in CallList)
                        {
                            // Flags every conversation sharing gc's cco id, that is, all legs of
                            // the same call-control object rather than just gc.
                            if (!string.IsNullOrEmpty(ccoId) && myConversation.ConnectionState.GenericCCo.m_ccoId == ccoId)
                            {
                                myConversation.ShowWaitMessage = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }

                    // Softphone merges locally through the plugin; other devices ask the server to
                    // conference the default device's calls.
                    if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                    {
                        PlugIn.MakeConference plugMessage = new PlugIn.MakeConference();
                        plugMessage.AccountId = "1";
                        String xmlConferenceMessage = CTools.XmlSerialize(plugMessage);
                        CEventPlugin.Instance.SendMessage(xmlConferenceMessage);
                    }
                    else
                    {
                        CWebServicesManager.Instance.ToolKit.Client.TWS_ConferenceCallActiveByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }


        /// <summary>
        /// Conferences two named connections from CTIParameters. Unlike the default-device variant,
        /// this one always goes through the web service, whatever the device type.
        /// </summary>
        private void onConferenceCall(CTIParameters parameter)
        {
            try
            {
                CEventTraces.AddTrace("ActionConferenceCall2", "");

                if (ViewModelLocator.Instance.Datas.UserProfile != null)
                {
                    // Same candidate set as onConferenceCallActiveByDefaultDevice: established or
                    // held conversations only.
                    List<CConversation> CallList = ViewModelLocator.Instance.Conversations.Where(c => c.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Established || c.ConnectionState.CurrentConnection.m_currentState == EConnectionState.Held).ToList();

                    try
                    {
                        foreach (CConversation myConversation in CallList)
                        {
                            // Only the two conversations being joined show the wait message; a
                            // null SourceConnection or DestinationConnection throws here, is
                            // logged by the inner catch, and then fails again at the request
                            // below.
                            if (myConversation.ConnectionState.CurrentConnection.m_connectionId == parameter.SourceConnection.m_connectionId || myConversation.ConnectionState.CurrentConnection.m_connectionId == parameter.DestinationConnection.m_connectionId)
                            {
                                myConversation.ShowWaitMessage = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }

                    // Source connection on the monitored device plus the destination connection;
                    // the last argument is sent as an empty string.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_ConferenceCallAsync(ViewModelLocator.Instance.Datas.Token.Guid, parameter.SourceConnection.m_connectionId, ViewModelLocator.Instance.Datas.myMonitoredDevice.Number, parameter.DestinationConnection.m_connectionId, "");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }



        /// <summary>
        /// Holds the whole softphone conference; non-softphone devices are ignored.
        /// </summary>
        private void onHoldConference(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionHoldConference", "");

                // The same SoftPhone-only pattern applies to unhold and drop below; gc is not used
                // by any of the three.
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.HoldConference plugMessage = new PlugIn.HoldConference();
                    plugMessage.AccountId = "1";
                    String xmlHoldCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlHoldCall);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onUnholdConference(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionUnholdConference", "");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.RetrieveConference plugMessage = new PlugIn.RetrieveConference();
                    plugMessage.AccountId = "1";
                    String xmlHoldCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlHoldCall);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onDropConference(CGenericConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionDropConference", "");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.DropConference plugMessage = new PlugIn.DropConference();
                    plugMessage.AccountId = "1";
                    String xmlHoldCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlHoldCall);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }


        /// <summary>
        /// Pulls a queued call onto the user's own first device and, on a SoftPhone, tells the
        /// plugin to auto-answer calls coming from that queue.
        /// </summary>
        private void onDivertCallFromQueue(CGenericQueueConnection gc)
        {
            try
            {
                CEventTraces.AddTrace("ActionDivertCallFromQueue", "");

                // The divert target is always Devices[0] of the user's contact; gc.m_deviceNumber
                // is the queue the call sits in.
                CWebServicesManager.Instance.ToolKit.Client.TWS_DivertCallFromQueueAsync(ViewModelLocator.Instance.Datas.Token.Guid, gc.m_connectionId, gc.m_deviceNumber, ViewModelLocator.MyContact.Devices[0].Number);

                // The plugin message is sent only after the divert request was issued; an
                // exception from the web service call skips it.
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.AutoAnswerCallFromQueue plugMessage = new PlugIn.AutoAnswerCallFromQueue();
                    plugMessage.AccountId = "1";
                    // Queue carries the queue's device number so the plugin can recognise the
                    // diverted call.
                    plugMessage.Queue = gc.m_deviceNumber;
                    String xmlDivertCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlDivertCall);
                }
            }
            catch (Exception ex) { CLogger.Error(ex); }
        }

        /// <summary>
        /// Diverts the destination connection to parameter.Number through the web service for every
        /// device type, using the token carried in the parameters rather than the session token.
        /// </summary>
        private void onDivertCall(CTIParameters parameter)
        {
            try
            {
                CEventTraces.AddTrace("ActionDivertCall", "");

                CWebServicesManager.Instance.ToolKit.Client.TWS_DivertCallAsync(parameter.TokenGuid, parameter.DestinationConnection.m_connectionId, parameter.DestinationConnection.m_deviceNumber, parameter.Number);
             }
            catch (Exception ex) { CLogger.Error(ex); }
        }

        /// <summary>
        /// Blind transfer of the active call to parameter.Number. A SoftPhone uses the synchronous
        /// plugin helper with the connection to transfer; other devices use the default-device web
        /// service.
        /// </summary>
        private void onSingleStepTransActiveByDefaultDevice(CTIParameters parameter)
        {
            try
            {
                CEventTraces.AddTrace("ActionSingleStepTransActive", "");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    // This path needs parameter.DestinationConnection; a null value throws and is
                    // logged.
                    PlugIn.TWS_WebServicesSync.TWS_SingleStepTrans(parameter.Number, parameter.DestinationConnection.m_connectionId);
                }
                else
                {
                    // The default-device variant names no connection, so the server transfers
                    // whatever call is active.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_SingleStepTransActiveByDefaultDeviceAsync(parameter.TokenGuid, parameter.Number);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        
        /// <summary>
        /// Completes a consultation transfer between the active and held calls without naming
        /// either; the command takes no parameter.
        /// </summary>
        private void onTransferCallActiveByDefaultDevice()
        {
            try
            {
                CEventTraces.AddTrace("ActionTransferCall", "");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    PlugIn.ConsultXFerCallActive plugMessage = new PlugIn.ConsultXFerCallActive();
                    plugMessage.AccountId = "1";
                    String xmlTransferCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlTransferCall);
                }
                else
                {
                    CWebServicesManager.Instance.ToolKit.Client.TWS_TransferCallActiveByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Consultation transfer between two named calls. A SoftPhone sends ConsultXFer. Otherwise
        /// the call is transferred explicitly when both connections are known, and the
        /// default-device transfer is used as a fallback.
        /// </summary>
        private void onTransferSipCallByDefaultDevice(CTIParameters parameter)
        {
            try
            {
                CEventTraces.AddTrace("ActionTransferSipCallOrElse", "");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                {
                    // The destination connection is treated as the held call and the source as the
                    // established one; the softphone branch does not null-check them, so a missing
                    // connection throws and is logged.
                    PlugIn.ConsultXFer plugMessage = new PlugIn.ConsultXFer()
                    {
                        AccountId = "1",
                        CallIdHeld = parameter.DestinationConnection.m_connectionId,
                        CallIdEstablished =  parameter.SourceConnection.m_connectionId
                    };
                    String xmlTransferCall = CTools.XmlSerialize(plugMessage);
                    CEventPlugin.Instance.SendMessage(xmlTransferCall);
                }
                else if (parameter.SourceConnection != null && parameter.DestinationConnection != null)
                {
                    // Explicit transfer from the source connection on the monitored device to the
                    // destination connection.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_TransferCallAsync(ViewModelLocator.Instance.Datas.Token.Guid, parameter.SourceConnection.m_connectionId, ViewModelLocator.Instance.Datas.myMonitoredDevice.Number, parameter.DestinationConnection.m_connectionId, "");
                }
                else
                {
                    // Reached when either connection is missing; the server then decides which
                    // calls to join.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_TransferCallActiveByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onStartAdvancedConference(CGenericConnection gc)
        {
        }

        /// <summary>
        /// Picks up a call ringing elsewhere, identified by number, onto the default device; on a
        /// SoftPhone it also tells the plugin to auto-answer the intercepted call.
        /// </summary>
        private void onInterceptCallByDefaultDevice(string number)
        {
            try
            {
                CEventTraces.AddTrace("ActionInterceptCall", "");

                // As with conferencing, nothing is sent without a loaded UserProfile.
                if (ViewModelLocator.Instance.Datas.UserProfile != null)
                {
                    // The intercept request goes out before the plugin message; the plugin step
                    // only runs if this call did not throw.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_InterceptCallByDefaultDeviceAsync(ViewModelLocator.Instance.Datas.Token.Guid, number);

                    if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.SoftPhone)
                    {
                        PlugIn.AutoAnswerCallFromQueue plugMessage = new PlugIn.AutoAnswerCallFromQueue();
                        plugMessage.AccountId = "1";
                        // A fixed Queue value is sent here instead of a queue device number.
                        plugMessage.Queue = "****";
                        String xmlInterceptCall = CTools.XmlSerialize(plugMessage);
                        CEventPlugin.Instance.SendMessage(xmlInterceptCall);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Redial: calls again the last number stored in Bis by thMakeCallByDefaultDevice.
        /// </summary>
        private void onBisByDefaultDevice()
        {
            try
            {
                CEventTraces.AddTrace("ActionBis", "");

                // The guard stands in for canMakeCallByDefaultDevice, which is bypassed because
                // the handler is called directly.
                if (!string.IsNullOrEmpty(ViewModelLocator.Instance.Datas.Bis))
                {
                    // Goes through the normal make-call path, so the cloud limit, the blacklist
                    // and the background thread all apply again.
                    onMakeCallByDefaultDevice(ViewModelLocator.Instance.Datas.Bis);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        //--------------------------------------------------------------------------
    }
}
