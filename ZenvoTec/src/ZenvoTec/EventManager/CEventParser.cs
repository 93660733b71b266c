/*
 * Turns CTI and softphone traffic into application state. Messages from the server or the local
 * plugin enter through OnGetMessageEvent; CTI payloads are deserialized as CGenericEvent and
 * routed by whichever event section is filled. Plugin ModuleCommandResp replies drive a
 * registration handshake in which each response makes this class send the next command back
 * through CEventPlugin. Call events update shared static state (the CCo list, the connection map,
 * the blacklist and a number-to-contact cache) and reach view models and the public static events.
 * Plugin call events run on worker threads that may block while a name is resolved, and HTTP
 * requests from messages are queued to a background thread.
 */
namespace ZenvoTec.EventManager
{
    using Telvirex.TWS.GenericClass;
    using GalaSoft.MvvmLight.Messaging;
    using PlugIn;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Browser;
    using System.Net.NetworkInformation;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Browser;
    using System.Xml.Linq;
    using TWS_Constants;
    using TWS_Database;
    using TWS_Localizing;
    using TWS_Localizing.Languages;
    using TWS_Logger;
    using ZenvoTec;
    using ZenvoTec.EventManager;
    using ZenvoTec.Utils;
    using ZenvoTec.Utils.CustomEventArgs;
    using ZenvoTec.ViewModels;
    using ZenvoTec.ViewModels.Conversations;
    using ZenvoTec.ViewModels.Preferences.Profils;
    using ZenvoTec.WebManager;
    using ZalriLia;

    /// <summary>
    /// Every member is static, so all of this state lives for the whole process and is shared by
    /// the dispatcher thread, the worker threads started here and the web-service completion
    /// callbacks.
    /// </summary>
    public class CEventParser
    {
        /// <summary>
        /// False until the first ModuleCommandResp finishes the device setup. onRestartPlugin
        /// clears it so that the next response repeats getMyMonitorDevice and SetupNetworkChange,
        /// and also WebStartMonitor when the device is not virtual.
        /// </summary>
        public static bool isInitialized = false;
        /// <summary>
        /// Fetched by the UTF-8 web name, so this is UTF-8. parseServerMessage uses it to turn the
        /// incoming XML string into the bytes the DataContractSerializer reads.
        /// </summary>
        private static Encoding encoding = Encoding.GetEncoding(Encoding.UTF8.WebName);
        /// <summary>
        /// One shared DataContractSerializer for CGenericEvent. It parses incoming events in
        /// parseServerMessage, makes the deep copy handed to pluginGenericEvent, and produces the
        /// bytes that pluginGenericEvent sends to the server.
        /// </summary>
        private static DataContractSerializer serializer = new DataContractSerializer(typeof(CGenericEvent));
        private static System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(CGenericEvent));
        /// <summary>
        /// Cache from a dialled or received number to the contact resolved for it. Only the resolve
        /// completion handler adds entries, each key at most once. pluginGenericEvent removes an
        /// entry when the call on that number terminates, so the next call on the number is
        /// resolved again.
        /// </summary>
        private static Dictionary<string, CGenericUser> namesCollections = new Dictionary<string, CGenericUser>();
        /// <summary>
        /// Wakes resolvedName when the resolve completion handler has run. resolvedName resets it
        /// before each request, and the handler sets it in its finally block, so the waiter is
        /// released on success and on error alike.
        /// </summary>
        private static AutoResetEvent resolvedEvent = new AutoResetEvent(false);
        /// <summary>
        /// Serializes the web-service resolve in resolvedName, so only one request at a time
        /// subscribes the completion handler and waits on resolvedEvent.
        /// </summary>
        private static object lockResolvedName = new object();
        /// <summary>
        /// Held by genericCallEvent, and also by onParsePluginMessage for its whole run. Monitor
        /// locks are re-entrant, so the nested calls made on the same thread do not block.
        /// </summary>
        private static object lockCallEvent = new object();
        /// <summary>
        /// Guards parseServerMessage. onParsePluginMessage takes it first and then calls
        /// parseServerMessage, which re-enters it on the same thread.
        /// </summary>
        private static object lockMessageEvent = new object();
        /// <summary>
        /// Makes the worker threads started for plugin call events run their name resolution and
        /// dispatch one at a time.
        /// </summary>
        private static object lockPluginGenericEvent = new object();
        /// <summary>
        /// Set after a successful Register on a one-number device when register_switch was still
        /// false. The next SetWebcam response then sends one FacilityMakeCall and clears the flag.
        /// Connect, UnRegisterVirtualSip and InitAccount responses also clear it.
        /// </summary>
        private static bool have_facility_make_call = false;
        /// <summary>
        /// Becomes true after an InitAccount response (non-virtual flow) or after the first
        /// successful Register on a one-number device. Once it is true, each later successful
        /// Register sends FacilityMakeCall directly for a one-number device and then pauses one
        /// second.
        /// </summary>
        private static bool register_switch = false;
        /// <summary>
        /// Retry budget for RestartNetwork. OnNetworkChange sets it to 3, each -2 or -3 reply
        /// decrements it, and it is zeroed on success or on any other reply code except -4.
        /// </summary>
        private static int restart_try_count = 0;
        /// <summary>
        /// Updated when a network address change finds the network available.
        /// </summary>
        private static DateTime lastNetworkChanged = DateTime.Now;
        /// <summary>
        /// Holds the Result of the last Register response, parsed as an integer, and starts at -10
        /// until one arrives. A RestartNetwork reply of -4 triggers a new Register only when this
        /// is also -4.
        /// </summary>
        private static int RegisteredStatus = -10;

        /// <summary>
        /// Last value of NetworkInterface.GetIsNetworkAvailable, read once at setup and again on
        /// every address change.
        /// </summary>
        private static bool networkState;
        /// <summary>
        /// FIFO of tws_httpreq messages. SendHttpReq appends to it, and thHttpReq always works on
        /// element 0 and removes it when done.
        /// </summary>
        private static List<CGenericMessageEvent> httpReqs;
        /// <summary>
        /// Set by ReadCallback when a response body has been read. The worker waits on it for at
        /// most 1.5 s per request.
        /// </summary>
        private static AutoResetEvent httpReqsEvent;
        /// <summary>
        /// Wakes the HTTP worker when SendHttpReq queues a request.
        /// </summary>
        private static AutoResetEvent httpNewReqEvent;

        private static List<CGenericCCo> currentGenericCCos;

        #region public get
        /// <summary>
        /// False until the first CONNECTED information message. Only later CONNECTED messages count
        /// as reconnections that raise OnConnectionEvent and restart monitoring.
        /// </summary>
        public static bool AlreadyConnected = false;
        /// <summary>
        /// Holds the text of the last server event handled by genericServerEvent, for example
        /// "Connected" or "InvalidPassword"; it stays "NONE" until one arrives.
        /// </summary>
        public static string MessageFromServerEvent = "NONE"; 
        
        /// <summary>
        /// Online means at least one tracked CCo is in a state other than OFFLINE. An empty list,
        /// or a list holding only OFFLINE entries, gives false.
        /// </summary>
        public static bool IsOnline
        {
            get
            {
                // The getter below creates the list on first use, so this lock never targets null.
                // SaveGenericCCo and RemoveFreeCCo lock the same list instance, so the state is
                // read while no update is in progress.
                lock (CurrentGenericCCos)
                {
                    CLogger.Info("Update IsOnline");
                    if (CurrentGenericCCos != null && CurrentGenericCCos.Count >= 1)
                    {
                        // On n'est online que si on a une conversation qui n'est pas offline, sinon le mode est offline
                        List<CGenericCCo> list = CurrentGenericCCos.Where(u => u.m_ccoState != ECCoState.OFFLINE).ToList();
                        if (list != null && list.Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the connection counts of all tracked CCos, including ones that are ending but
        /// not yet removed. For example, CCos holding 1 and 2 connections give 3.
        /// </summary>
        public static int CountActiveConnection
        {
            get
            {
                lock (CurrentGenericCCos)
                {
                    if (CurrentGenericCCos != null)
                    {
                        int sum = 0;
                        foreach (CGenericCCo cco in CurrentGenericCCos)
                        {
                            // SaveGenericCCo only stores CCos whose m_Connections array is
                            // non-null and non-empty, so each stored entry has an array to count.
                            sum = sum + cco.m_Connections.Length;
                        }
                        return sum;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        private static object _lockerXmlFile = new object();
        private static int _xmlFileCount = 0;
        #endregion

        #region private get/set
        /// <summary>
        /// Lazily created backing list, so code that locks on or enumerates the list never receives
        /// null.
        /// </summary>
        private static List<CGenericCCo> CurrentGenericCCos
        {
            get
            {
                if (currentGenericCCos == null)
                    currentGenericCCos = new List<CGenericCCo>();

                return currentGenericCCos;
            }
            set
            {
                currentGenericCCos = value;
            }
        }

        #endregion

        /// <summary>
        /// Handles an address change. Either way the event manager is forced to poll. When the
        /// network is available again, the plugin is also asked to restart its network stack, with
        /// a fresh retry budget.
        /// </summary>
        private static void OnNetworkChange(object sender, EventArgs e)
        {
            networkState = NetworkInterface.GetIsNetworkAvailable();
            if (!networkState)
            {
                CEventManager.Instance.onForcePooling();
            }
            else
            {
                // disconnect/ send register event
                CEventManager.Instance.onForcePooling();
                // Gives three retries. In the RestartNetwork response handling, a budget of 3 is
                // decremented to 2, 1 and 0 with a resend each time, and the fourth failure takes
                // it to -1 and stops.
                restart_try_count = 3;
                RestartNetwork objResarNetwork = new RestartNetwork();
                string xmlObjResarNetwork = CTools.XmlSerialize<RestartNetwork>(objResarNetwork);
                // The plugin's reply arrives as a ModuleCommandResp with Command RestartNetwork.
                // Only the virtual-device branch of onParsePluginMessage acts on it.
                CEventPlugin.Instance.SendMessage(xmlObjResarNetwork);
                lastNetworkChanged = DateTime.Now;
            }
        }

        /// <summary>
        /// Records the current network availability and subscribes OnNetworkChange. Each call adds
        /// another subscription; the callers guard it with isInitialized, which onRestartPlugin
        /// clears.
        /// </summary>
        private static void SetupNetworkChange()
        {
            networkState = NetworkInterface.GetIsNetworkAvailable();
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(OnNetworkChange);
        }

        /// <summary>
        /// First-time setup of the monitored device. It copies the contact's current device,
        /// records the own number, decides the physical or virtual type and turns the stored SIP
        /// password into its usable form. It runs before the first ModuleCommandResp is handled.
        /// </summary>
        private static void getMyMonitorDevice()
        {
            // Null when no profile is active. In that case the one-number rule below is skipped
            // and a virtual device stays virtual.
            CProfileExt activeProfile = ViewModelLocator.Preferences.ProfilesParameter.AllProfiles.FirstOrDefault<CProfileExt>(u => u.IsActive);
            ViewModelLocator.Instance.Datas.myMonitoredDevice = ViewModelLocator.MyContact.CurrentDevice;
            string number = string.Empty;
            // If the current device has no number, the first device of the contact supplies it, so
            // Devices must hold at least one entry in that case.
            if (string.IsNullOrEmpty(ViewModelLocator.Instance.Datas.myMonitoredDevice.Number))
            {
                number = ViewModelLocator.MyContact.Devices[0].Number;                                    
            }
            else
            {
                number = ViewModelLocator.Instance.Datas.myMonitoredDevice.Number;
            }
            // Stores the own number under the fixed key MYNUMBER in CBlacklist, the same store
            // that parseServerMessage fills with connection ids and numbers.
            CBlacklist.Add("MYNUMBER", number);
            
            // A virtual one-number device is switched to PHYSICAL when the active profile's OutSet
            // is "CTI"; any other virtual device stays virtual. Every non-virtual type is
            // normalized to PHYSICAL.
            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.VIRTUAL)
            {
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.IsOneNumber && activeProfile != null)
                {
                    if (!string.IsNullOrEmpty(activeProfile.OutSet) && activeProfile.OutSet == "CTI")
                        ViewModelLocator.Instance.Datas.myMonitoredDevice.Type = EDeviceType.PHYSICAL;
                }

            }
            else
                ViewModelLocator.Instance.Datas.myMonitoredDevice.Type = EDeviceType.PHYSICAL;

            // The password is replaced by the result of DecrypterChaineOuPas only when a SIP
            // configuration with a non-blank password exists.
            if (ViewModelLocator.Instance.Datas.myMonitoredDevice != null && ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration != null && !string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password))
            {
                CCryptage aCryptage = new CCryptage();
                ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password = aCryptage.DecrypterChaineOuPas(ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password);
            }
        }

        /// <summary>
        /// Re-applies device settings after a profile or device change. Unlike getMyMonitorDevice,
        /// it can switch a one-number device back to VIRTUAL and tells the plugin to drop its
        /// account when that changes the type.
        /// </summary>
        public static void updateMyMonitor()
        {
            // The type before the refresh, needed to detect a physical/virtual switch further
            // down.
            EDeviceType tempType = ViewModelLocator.Instance.Datas.myMonitoredDevice.Type;
            CProfileExt activeProfile = ViewModelLocator.Preferences.ProfilesParameter.AllProfiles.FirstOrDefault<CProfileExt>(u => u.IsActive);
            ViewModelLocator.Instance.Datas.myMonitoredDevice = ViewModelLocator.MyContact.CurrentDevice;
            string number = string.Empty;
            if (string.IsNullOrEmpty(ViewModelLocator.Instance.Datas.myMonitoredDevice.Number))
            {
                number = ViewModelLocator.MyContact.Devices[0].Number;
            }
            else
            {
                number = ViewModelLocator.Instance.Datas.myMonitoredDevice.Number;
            }
            CBlacklist.Add("MYNUMBER", number);
            // For one-number devices the active profile alone decides the type: OutSet "CTI" gives
            // PHYSICAL and anything else, including no active profile, gives VIRTUAL. Other
            // devices keep the type copied from CurrentDevice.
            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.IsOneNumber)
            {
                if (activeProfile != null && !string.IsNullOrEmpty(activeProfile.OutSet) && activeProfile.OutSet == "CTI")
                {
                    ViewModelLocator.Instance.Datas.myMonitoredDevice.Type = EDeviceType.PHYSICAL;
                }
                else
                {
                    ViewModelLocator.Instance.Datas.myMonitoredDevice.Type = EDeviceType.VIRTUAL;
                }
                // Example: tempType VIRTUAL and a profile whose OutSet is now "CTI" gives
                // PHYSICAL, so the types differ and UnInitAccount is sent. The UnInitAccount
                // response then makes onParsePluginMessage build and send a new InitAccount.
                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.IsOneNumber && tempType != ViewModelLocator.Instance.Datas.myMonitoredDevice.Type)
                {
                    // only one number, but the type virtual/physical was changed
                    UnInitAccount objUnInitAccount = new UnInitAccount();
                    string xmlObjUnInitAccount = CTools.XmlSerialize<UnInitAccount>(objUnInitAccount);
                    CEventPlugin.Instance.SendMessage(xmlObjUnInitAccount);
                }
            }

            // The password copied from CurrentDevice is passed through DecrypterChaineOuPas again,
            // the same way getMyMonitorDevice does.
            CCryptage aCryptage = new CCryptage();

            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration != null && !string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password))
            {
                ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password = aCryptage.DecrypterChaineOuPas(ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password);
            }
            // Refreshes the contact view so it shows the updated device, if that view model
            // exists.
            MyContactViewModel mcvm = ViewModelLocator.MyContact;
            if (mcvm != null)
                mcvm.Refresh();
        }

        private static CGenericUser getGenericUserFromContact(CContact c)
        {
             CGenericUser gu = CTools.CopyRecursive<CGenericUser, CContact>(c);
            return gu;
        }

        /// <summary>
        /// Stamps the event with the own user guid and, when objectName is one of the own device
        /// numbers, with that device's guid. Every non-null connection in the call section gets the
        /// same user guid.
        /// </summary>
        private static void FillObjectGuidAndUserGuidProperty(CGenericEvent evt)
        {
            evt.userGuid = ViewModelLocator.MyContact.Guid;
            // If objectName matches none of the own devices, objectGuid keeps the value it arrived
            // with.
            if (ViewModelLocator.MyContact.Devices != null && ViewModelLocator.MyContact.Devices.Any(d => d.Number == evt.objectName))
            {
                evt.objectGuid = ViewModelLocator.MyContact.Devices.FirstOrDefault(d => d.Number == evt.objectName).Guid;
            }
            if (evt.genericCallEvent != null)
            {
                for (int i = 0; i < evt.genericCallEvent.Length; i++)
                {
                    
                    if (evt.genericCallEvent[i].m_Connections != null && evt.genericCallEvent[i].m_Connections.Length > 0)
                    {
                        for (int j = 0; j < evt.genericCallEvent[i].m_Connections.Length; j++)
                        {
                            if (evt.genericCallEvent[i].m_Connections[j] != null)
                            {
                                evt.genericCallEvent[i].m_Connections[j].m_userGuid = evt.userGuid;
                            }
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Worker-thread entry for plugin call events; it receives the deep copy made in
        /// parseServerMessage. It attaches identities and resolved contact names, dispatches the
        /// call, evicts cache entries for finished calls and, in the virtual case, forwards the
        /// event to the server.
        /// </summary>
        public static void pluginGenericEvent(object obj)
        {
            try
            {
                // Each plugin call event gets its own thread, and this lock makes them run one at
                // a time, because name resolution below may block for up to 10 s.
                lock (lockPluginGenericEvent)
                {
                    CGenericUser gu;
                    // The thread is started with a CGenericEvent, so the cast succeeds for events
                    // coming from parseServerMessage.
                    CGenericEvent evt = obj as CGenericEvent;
                    // Ajout du User_Guid
                    FillObjectGuidAndUserGuidProperty(evt);
                    // Verifie si il y a un nom sauvegarde pour ce numero
                    foreach (CGenericCCo s in evt.genericCallEvent)
                    {
                        foreach (CGenericConnection c in s.m_Connections)
                        {
                            // Returns the cached or freshly resolved contact. On a cache miss this
                            // call waits up to 10 s for the web service.
                            gu = resolvedName(c);
                            c.m_Users[0] = gu;
                            // Every connection is marked MSG_OK after resolution, whatever reason
                            // it arrived with.
                            c.m_eventReason = EEventReason.MSG_OK;
                        }
                    }
                    // Logs only the first connection of the first CCo, so the event needs at least
                    // one of each.
                    CLogger.Info("genericCallEvent->BeginInvoke(()->TreatCall : " + evt.genericCallEvent[0].m_Connections[0].m_currentState);
                    // Dispatch happens after names are filled in, so the conversation views
                    // receive contact names rather than bare numbers.
                    genericCallEvent(evt); 
                    
                    // on enleve de la liste les numeros des connexions terminees
                    foreach (CGenericCCo s in evt.genericCallEvent)
                    {
                        foreach (CGenericConnection c in s.m_Connections)
                        {
                            // Video and video-share legs are excluded, so ending one of those does
                            // not evict the name of a number whose audio call goes on.
                            if (c.m_currentState == EConnectionState.TERMINATED && c.m_currentReason != EStateReason.MSG_VIDEOSHARE && c.m_mediaType != EMediaType.VIDEO)
                            {
                                // The resolved user may carry the searched number in
                                // m_publicUserNumber or, after a cache swap, only in
                                // m_internalPublicUserNumber, so both keys are tried and at most
                                // one entry is removed.
                                if (!string.IsNullOrWhiteSpace(c.m_Users[0].m_publicUserNumber) && namesCollections.ContainsKey(c.m_Users[0].m_publicUserNumber))
                                {
                                    namesCollections.Remove(c.m_Users[0].m_publicUserNumber);
                                }
                                else if (!string.IsNullOrWhiteSpace(c.m_Users[0].m_internalPublicUserNumber) && namesCollections.ContainsKey(c.m_Users[0].m_internalPublicUserNumber))
                                {
                                    namesCollections.Remove(c.m_Users[0].m_internalPublicUserNumber);
                                }
                                
                            }
                        }
                    }
                    
                    if (evt != null)
                    {
                        //creation d'un fichier tampon au format XML
                        byte[] bytes;
                        // Serializes the event, including the filled guids and resolved users,
                        // with the shared DataContractSerializer.
                        using (MemoryStream ms = new MemoryStream())
                        {
                            //Ecriture de l'objet dans le stream
                            serializer.WriteObject(ms, evt);
                            bytes = ms.ToArray();
                        }
                        // envoi au server seulement si :
                        if (ViewModelLocator.MyContact.Devices != null)
                        {
                            // Forwarded only when the event concerns one of the own devices, the
                            // monitored device is VIRTUAL and that device's SIP configuration says
                            // it is not monitored by the server. Every other event is handled
                            // locally only.
                            if (ViewModelLocator.MyContact.Devices.Any(d => d.Number == evt.objectName))
                            {
                                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.VIRTUAL)
                                {
                                    if (!ViewModelLocator.MyContact.Devices.FirstOrDefault(d => d.Number == evt.objectName).SipConfiguration.IsMonitoredByServer)
                                    {
                                        CEventManager.Instance.Send(bytes, null);
                                    }
                                }

                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the worker thread just ends.
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Builds the call-log speaker for a contact. The only difference between the two branches
        /// is the PersonGuid: the contact's own guid when it is non-null, otherwise a new random
        /// guid.
        /// </summary>
        public static CSpeaker getSpeakerFromContact(CGenericUser gu, CGenericConnection gc)
        {
            CSpeaker sp = null;
            sp = new CSpeaker();
            if (gu.PersonGuid != null)
            {
                sp.PersonGuid = gu.PersonGuid;
                sp.Firstname = gu.Firstname;
                sp.Lastname = gu.Lastname;
                sp.Phone = gu.m_publicUserNumber;
                sp.Company = gu.Company;
                sp.Picture = gu.Picture;
                // HELD, HOLD_REQUESTED, RETRIEVED, IN_PROGRESS and TERMINATED map to speaker
                // causes; any other state leaves Cause at its default.
                switch (gc.m_currentState)
                {
                    case EConnectionState.HELD:
                        sp.Cause = ESpeakerCause.HELD;
                        break;
                    case EConnectionState.HOLD_REQUESTED:
                        sp.Cause = ESpeakerCause.HOLD;
                        break;
                    case EConnectionState.RETRIEVED:
                        sp.Cause = ESpeakerCause.RETRIEVE;
                        break;
                    case EConnectionState.IN_PROGRESS:
                        sp.Cause = ESpeakerCause.CONNECTED;
                        break;
                    case EConnectionState.TERMINATED:
                        sp.Cause = ESpeakerCause.TERMINATED;
                        break;
                }

                // Every speaker is recorded as the main caller and time-stamped with the local
                // time.
                sp.Type = ESpeakerType.MAINCALLERNUM;
                sp.On = DateTime.Now;
            }
            else
            {
                sp.PersonGuid = Guid.NewGuid().ToString();
                sp.Firstname = gu.Firstname;
                sp.Lastname = gu.Lastname;
                sp.Phone = gu.m_publicUserNumber;
                sp.Company = gu.Company;
                sp.Picture = gu.Picture;
                switch (gc.m_currentState)
                {
                    case EConnectionState.HELD:
                        sp.Cause = ESpeakerCause.HELD;
                        break;
                    case EConnectionState.HOLD_REQUESTED:
                        sp.Cause = ESpeakerCause.HOLD;
                        break;
                    case EConnectionState.RETRIEVED:
                        sp.Cause = ESpeakerCause.RETRIEVE;
                        break;
                    case EConnectionState.IN_PROGRESS:
                        sp.Cause = ESpeakerCause.CONNECTED;
                        break;
                    case EConnectionState.TERMINATED:
                        sp.Cause = ESpeakerCause.TERMINATED;
                        break;
                }

                sp.Type = ESpeakerType.MAINCALLERNUM;
                sp.On = DateTime.Now;
            }
            
            return sp;
        }

        /// <summary>
        /// Returns the user to show for a connection in one of three ways. A blank display name
        /// takes the SIP info name. A cached number swaps in the cached contact and may write a
        /// call log. Otherwise the web service is asked and the cache is read again. The returned
        /// user also replaces m_Users[0] on the cache paths.
        /// </summary>
        public static CGenericUser resolvedName(CGenericConnection csip)
        {
            // Asterisks are removed before the blank test, so a display such as "***" counts as
            // empty. No lookup is done then, and the user keeps its data with DisplayName taken
            // from m_UserInfoName.
            if (string.IsNullOrWhiteSpace(csip.m_Users[0].m_UserDisplay.Replace("*", "")))
            {
                CGenericUser gu_dummy = csip.m_Users[0];

                // retour info sip = nom / prenom => to display
                gu_dummy.PersonalInfos.DisplayName = csip.m_Users[0].m_UserInfoName;


                return gu_dummy;
            }

            // Recherche du contact dans le cache
            if (!string.IsNullOrWhiteSpace(csip.m_Users[0].m_publicUserNumber) && namesCollections.ContainsKey(csip.m_Users[0].m_publicUserNumber))
            {
                // Remembers the raw number and SIP display text before the cached contact replaces
                // the user, because the cached object may carry a different number.
                string saveNumber = csip.m_Users[0].m_publicUserNumber;
                string infoDisplay = csip.m_Users[0].m_UserInfoDisplay;
                // The cached contact replaces the connection's user, and the number that was
                // called or received is kept in m_internalPublicUserNumber.
                csip.m_Users[0] = namesCollections[csip.m_Users[0].m_publicUserNumber];
                csip.m_Users[0].m_internalPublicUserNumber = saveNumber;
                string dis = CUtils.DisplayContactName(csip.m_Users[0], "");
                // Example: the cached contact has no name, the info display is "Reception" and the
                // number is "123", so Lastname becomes "Reception". If the info display equals the
                // number (ignoring case), it is not used.
                if (string.IsNullOrWhiteSpace(dis) && !string.IsNullOrWhiteSpace(infoDisplay) && infoDisplay.ToLower() != saveNumber.ToLower())
                {
                    csip.m_Users[0].Lastname = infoDisplay;                    
                }
                CLogger.Info("get - m_publicUserNumber={0}/{2} - firstNameLastname={1}/{3}"
                    , csip.m_Users[0].m_publicUserNumber
                    , CUtils.DisplayContactName(csip.m_Users[0], "")
                    , saveNumber
                    , infoDisplay);

                // A call log is written here only when the server does not monitor the device and
                // the call has ended. Only the cached-name path builds the log.
                if (!ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.IsMonitoredByServer && csip.m_currentState == EConnectionState.TERMINATED)
                {
                    // cree le call log
                    CCall c = new CCall();
                    CDocument d = new CDocument();
                    c.Device = csip.m_deviceNumber;
                    c.Guid = Guid.NewGuid().ToString();
                    c.UserGuid = csip.m_userGuid;
                    c.UserName = ""; // Application Name
                    c.IncomingCall = (int)csip.m_connectionDirection;
                    // m_timeStart1 still equal to DateTime.MinValue means it was never set, and
                    // the call is logged with Success 0; any other value gives Success 1.
                    if (csip.m_timeStart1 == DateTime.MinValue)
                        c.Success = 0;
                    else
                        c.Success = 1;
                    c.TimeStart = csip.m_timeStart;
                    c.TimeStart1 = csip.m_timeStart1;
                    c.TimeEnd = csip.m_timeEnd;
                    CSpeaker sp = getSpeakerFromContact(csip.m_Users[0], csip);

                    // The document reuses the connection's call log id, so the log entry keeps the
                    // identity the connection carries.
                    d.Guid = csip.m_callLogId;
                    d.OwnerGuid = ViewModelLocator.Instance.Datas.MyContact.Guid;
                    d.CreateOn = DateTime.Now;
                    d.ActionType = EActionType.CALL;
                    d.Subject = "";
                    // The owner is the only entry in the access list.
                    d.Acls = new System.Collections.ObjectModel.ObservableCollection<string>();
                    d.Acls.Add(d.OwnerGuid);
                    c.Speakers = new System.Collections.ObjectModel.ObservableCollection<CSpeaker>();
                    c.Speakers.Add(sp);
                    // The document's recipient fields are copied from the speaker built above, so
                    // a contact without PersonGuid is saved under the new random guid.
                    d.ToGuid = sp.PersonGuid;
                    d.ToFirstName = sp.Firstname;
                    d.ToLastName = sp.Lastname;
                    d.ToPicture = sp.Picture;
                    d.ToPhone = sp.Phone;
                    d.Call = c;

                    // Fire-and-forget: no completion handler is attached here, so a failed save is
                    // not seen by this method.
                    CWebServicesManager.Instance.SocialCollaboration.Client.TWS_SaveDocumentAsync(d);

                }
                return csip.m_Users[0];
            }
            else
            {
                // Only one lookup runs at a time; a second connection waits here until the first
                // has been answered or has timed out.
                lock (lockResolvedName)
                {
                    CLogger.Info("TWS_Resolve");
                    // The handler is added just before the call and removes itself in its finally
                    // block, so it handles a single completion.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_ResolveForCallCompleted += new EventHandler<SytaTec.TWS_ResolveForCallCompletedEventArgs>(Client_TWS_ResolveForCallCompleted);
                    // Reset before starting the request, so the wait below cannot succeed on a
                    // signal left from an earlier lookup.
                    resolvedEvent.Reset();
                    // The user state carries "number;infoDisplay"; the completion handler splits
                    // it to know which key to cache under and which text can serve as a name.
                    CWebServicesManager.Instance.ToolKit.Client.TWS_ResolveForCallAsync(ViewModelLocator.Instance.Datas.Token.Guid, csip.m_Users[0].m_publicUserNumber, csip.m_Users[0].m_publicUserNumber + ";" + csip.m_Users[0].m_UserInfoDisplay);
                    // Waits at most 10 s. After a timeout the method goes on and returns the
                    // unresolved user unless the cache has been filled meanwhile.
                    resolvedEvent.WaitOne(10000);
                    // The completion handler adds the answer to namesCollections, and this check
                    // reads it back from there, not from the event args.
                    if (!string.IsNullOrWhiteSpace(csip.m_Users[0].m_publicUserNumber) && namesCollections.ContainsKey(csip.m_Users[0].m_publicUserNumber))
                    {
                        string saveNumber = csip.m_Users[0].m_publicUserNumber;
                        csip.m_Users[0] = namesCollections[csip.m_Users[0].m_publicUserNumber];
                        csip.m_Users[0].m_internalPublicUserNumber = saveNumber;
                        CLogger.Info(" m_publicUserNumber={0}/{2} - firstNameLastname={1}", csip.m_Users[0].m_publicUserNumber, CUtils.DisplayContactName(csip.m_Users[0], ""), saveNumber);
                        return csip.m_Users[0];
                    }

                }
                // Reached on timeout, on a failed lookup or when the handler did not cache the
                // number; the connection keeps its original user.
                return csip.m_Users[0];
            }

        }

        private static void ResolveCallBack(IAsyncResult iar)
        {
        }

        /// <summary>
        /// Completion of the resolve request. It normalizes the returned contact, adds it to the
        /// cache under the searched number and then releases resolvedName.
        /// </summary>
        private static void Client_TWS_ResolveForCallCompleted(object sender, SytaTec.TWS_ResolveForCallCompletedEventArgs e)
        {
            try
            {
                string userNumberSearch = ""; // demander si plus fiable #userNumber ; numerocomposéparutilisateur => doit etre connu pour stocker
                string infoDisplay = "";
                string[] info_a;
                // This handler serializes its own cache writes with a lock on the dictionary
                // itself.
                lock (namesCollections)
                {
                    string b = e.UserState as string;
                    userNumberSearch = b;
                    // Example: user state "123;Reception" gives number "123" and info display
                    // "Reception". A state without ';' is used whole as the number, and the info
                    // display stays empty.
                    if (!string.IsNullOrEmpty(b) && b.IndexOf(";") >= 0)
                    {
                        info_a = b.Split(new char[1] { ';' });
                        userNumberSearch = info_a[0];
                        infoDisplay = info_a[1];
                    }

                    CGenericUser gu = e.Result;
                    //numero composé ?
                    if (string.IsNullOrWhiteSpace(gu.m_publicUserNumber) && !string.IsNullOrEmpty(userNumberSearch))
                    {
                        // A contact returned without a number takes the searched number, so the
                        // cache entry can still be matched and shown.
                        gu.m_publicUserNumber = userNumberSearch;
                    }

                    string firstNameLastname = CUtils.DisplayContactName(gu, "");
                    // Same fallback as the cache path of resolvedName: when the service gave no
                    // displayable name, the SIP display text becomes the last name unless it only
                    // repeats the number.
                    if (string.IsNullOrWhiteSpace(firstNameLastname) && !string.IsNullOrWhiteSpace(infoDisplay) && infoDisplay.ToLower() != userNumberSearch.ToLower())
                    {
                        CLogger.Info("m_publicUserNumber={0}/{2} - infoDisplay={1}", gu.m_publicUserNumber, infoDisplay, userNumberSearch);
                        gu.Lastname = infoDisplay;
                    }

                    CLogger.Info("m_publicUserNumber={0}/{2} - oldfirstNameLastname={1} / new={4} - inNameColl={3}"
                            , gu.m_publicUserNumber
                            , firstNameLastname
                            , userNumberSearch                            
                            , namesCollections.ContainsKey(userNumberSearch)
                            , CUtils.DisplayContactName(gu, "")
                            );

                    // A number is cached only once; a second answer for the same key is ignored. A
                    // contact whose number ended up empty is not cached, so the waiting
                    // resolvedName falls back to the raw user.
                    if (!string.IsNullOrEmpty(gu.m_publicUserNumber) && !namesCollections.ContainsKey(userNumberSearch))
                    {
                        // A contact is normalized unless its phone list holds an entry whose
                        // RawValue is the number and whose RedList is "Y".
                        if (gu.Phones == null || gu.Phones.Where(p => p.RawValue == gu.m_publicUserNumber && p.RedList == "Y").FirstOrDefault() == null)
                        {
                            // Contacts unknown to the service get a new lowercase guid, so the
                            // speaker and call log have an identity to refer to.
                            if (string.IsNullOrWhiteSpace(gu.PersonGuid))
                                gu.PersonGuid = Guid.NewGuid().ToString().ToLower();

                            if (gu.Phones == null)
                                gu.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();

                            // A phone entry is added only when the list is empty; an existing list
                            // is left as it is even if it lacks this number.
                            if (gu.Phones.Count == 0)
                            {
                                gu.Phones.Add(new CContactInfo() { Value = gu.m_publicUserNumber });
                                CLogger.Info("phone added={0}", gu.m_publicUserNumber);
                            }
                        }
                        else
                            //evite le tri - en bout de queue
                            gu.m_publicUserNumber = "*";

                        // The key is the searched number from the user state, not
                        // gu.m_publicUserNumber, so even a contact whose number was set to "*" is
                        // found again by the original number.
                        namesCollections.Add(userNumberSearch, gu);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                // Removing a new delegate for the same static method detaches the one added in
                // resolvedName, because delegate equality compares target and method.
                CWebServicesManager.Instance.ToolKit.Client.TWS_ResolveForCallCompleted -= new EventHandler<SytaTec.TWS_ResolveForCallCompletedEventArgs>(Client_TWS_ResolveForCallCompleted);
                // Always signalled, even after an exception, so resolvedName stops waiting as soon
                // as the handler has finished.
                resolvedEvent.Set();
            }

        }

        /// <summary>
        /// Entry point for every message from the event manager. Each message is traced, a plugin
        /// error restarts the plugin, and then information and error messages update the state
        /// display while CTI messages are parsed according to their source.
        /// </summary>
        public static void OnGetMessageEvent(object sender, GetMessageEventArgs e)
        {
            // Message changed
            string message = e.Message;
            // Event type
            EEventMessageType eventType = e.EventType;
            // Event source (plugin/server)
            EEventSource eventSource = e.EventSource;

            // Debug
            SendMessageTrace(message, eventType, eventSource);

            // Restart plugin if error
            restartPlugin(eventType, eventSource);

            // First connection (Server)
            if (eventType == EEventMessageType.INFORMATION && message == "CONNECTED")
            {
                // The first CONNECTED only sets AlreadyConnected. Each later one counts as a
                // reconnection: it raises OnConnectionEvent and restarts monitoring, but only when
                // a handler is subscribed.
                if (OnConnectionEvent != null && AlreadyConnected)
                {
                    OnConnectionEvent(null, null);
                    WebStartMonitor();
                }
                AlreadyConnected = true;
            }

            // INFORMATION and ERROR messages are never parsed as events; CTI messages are parsed
            // only from the SERVER or PLUGIN source, and any other combination is ignored.
            if (eventType == EEventMessageType.INFORMATION || eventType == EEventMessageType.ERROR)
            {
                setState(message, eventType, eventSource);
            }
            else
            {
                // Traitement de la chaine recue
                if (eventSource == EEventSource.SERVER && eventType == EEventMessageType.CTI)
                {
                    parseServerMessage(message, EEventSource.SERVER);
                }
                else if (eventSource == EEventSource.PLUGIN && eventType == EEventMessageType.CTI)
                {
                    parsePluginMessage(message);
                }
            }
        }

        /// <summary>
        /// Any ERROR from the plugin source triggers a restart, on its own thread so the message
        /// handler does not wait out the 5 s pause.
        /// </summary>
        private static void restartPlugin(EEventMessageType eventType, EEventSource eventSource)
        {
            if (eventSource == EEventSource.PLUGIN && eventType == EEventMessageType.ERROR)
            {
                Thread restart = new Thread(onRestartPlugin);
                restart.Start();
            }
        }
        /// <summary>
        /// Disconnects, waits 5 s, relaunches and reconnects the plugin. isInitialized is cleared
        /// before connecting, so the device setup and the startup handshake run again on the next
        /// response.
        /// </summary>
        private static void onRestartPlugin()
        {
            CPluginManager plugin = new CPluginManager();
            plugin.Disconnect();
            Thread.Sleep(5000);
            plugin.LaunchPlugin();
            isInitialized = false;
            CLogger.Info("isInitialized=" + isInitialized);
            plugin.Connect();
        }

        /// <summary>
        /// Moves the plugin message onto the UI dispatcher, because the handling touches view
        /// models. Callers return at once.
        /// </summary>
        private static void parsePluginMessage(string message)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => onParsePluginMessage(message));
            

        }

        /// <summary>
        /// Handles one plugin message on the UI thread. Anything that is not a command or response
        /// is first tried as a CGenericEvent; the rest is matched by substring against the audio
        /// responses and ModuleCommandResp. ModuleCommandResp advances the physical or virtual
        /// registration sequence.
        /// </summary>
        private static void onParsePluginMessage(string message)
        {
            
            // Both locks are held for the whole message, so plugin messages never interleave with
            // server event parsing or with call dispatch on other threads.
            lock (lockMessageEvent)
            lock (lockCallEvent)
             {
                 try
                 {
                     // treatment for some commands to avoid mixing them with others
                     if (!message.Contains("ModuleCommand") && !message.Contains("Resp"))
                     {
                         // Treat the server message first
                         if (parseServerMessage(message, EEventSource.PLUGIN))
                         {
                             // parseServerMessage returns true even for blank input and false only
                             // when it threw, for example on XML that is not a CGenericEvent; in
                             // that case the message falls through to the response checks below.
                             return;
                         }

                     }

                     // The checks use substring tests and are not exclusive, so a message
                     // containing several of these names runs each matching block.
                     if (message.IndexOf("GetAudioMuteResp") >= 0)
                     {
                         // The mute state is applied only when the XML deserializes; a failure
                         // here is silent.
                         GetAudioMuteResp objGetAudioMuteResp = CTools.XmlDeserialize<GetAudioMuteResp>(message);
                         if (objGetAudioMuteResp != null)
                         {
                             ViewModelLocator.Preferences.AVParameter.SetAudioMute(objGetAudioMuteResp);
                         }
                     }

                     if (message.IndexOf("GetAudioVolResp") >= 0)
                     {
                         GetAudioVolResp objGetAudioVolResp = CTools.XmlDeserialize<GetAudioVolResp>(message);
                         if (objGetAudioVolResp != null)
                         {
                             ViewModelLocator.Preferences.AVParameter.SetAudioVol(objGetAudioVolResp);
                         }
                     }

                     // Unlike the volume and mute cases, a failed deserialization here is logged
                     // as a warning.
                     if (message.IndexOf("GetAudioAndVideoInterfaceResp") >= 0)
                     {
                         GetAudioAndVideoInterfaceResp objGetAudioAndVideoInterfaceResp = CTools.XmlDeserialize<GetAudioAndVideoInterfaceResp>(message);
                         if (objGetAudioAndVideoInterfaceResp != null)
                         {
                             ViewModelLocator.Preferences.AVParameter.SetAVInterface(objGetAudioAndVideoInterfaceResp);
                         }
                         else
                             CLogger.Warn("Impossible to deserialize GetAudioAndVideoInterfaceResp");
                     }

                     // ModuleCommandResp also contains "Resp", so it skipped the event parse
                     // above; everything after this point is the plugin handshake.
                     if (message.IndexOf("ModuleCommandResp") >= 0)
                     {
                         // Read with the UTF-8 variant of the helper, and used without a null
                         // check by the switch just below.
                         ModuleCommandResp objModuleCommandResp = CTools.XmlDeserializeUTF8<ModuleCommandResp>(message);
                         CProfileUser profile = ViewModelLocator.Instance.Datas.UserProfile;
                         // Without a loaded user profile, command responses are dropped entirely.
                         if (profile == null) return;

                         // if not initialized
                         if (!isInitialized)
                             getMyMonitorDevice();

                         // The application-sharing commands update the sharing controller for both
                         // device types before the type-specific handling.
                         switch (objModuleCommandResp.Command)
                         {
                             case "StartAppSharingSender":
                                 CApplicationSharingPluginController.SetStateSender(true);
                                 break;
                             case "StopAppSharingSender":
                                 CApplicationSharingPluginController.SetStateSender(false);
                                 break;
                             case "StartAppSharingReceiver":
                                 CApplicationSharingPluginController.SetStateReceiver(true);
                                 break;
                             case "StopAppSharingReceiver":
                                 CApplicationSharingPluginController.SetStateReceiver(false);
                                 break;
                         }

                         // Physical flow: Connect leads to Init, then later responses are handled,
                         // and UnInitAccount leads to a new InitAccount built from the device
                         // data. Unlike the virtual flow, this branch also starts server
                         // monitoring on its first response.
                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type != EDeviceType.VIRTUAL)
                         {
                             // Si on a pas encore init le plugin
                             CLogger.Info("isInitialized=" + isInitialized);
                             // The first response after start or restart starts server monitoring
                             // and subscribes to network changes exactly once per initialization.
                             if (!isInitialized)
                             {
                                 // on l'init avec ces parametres
                                 isInitialized = true;

                                 WebStartMonitor();
                                 CLogger.Info("WebStartMonitor done isInitialized=" + isInitialized);
                                 // le plugin est initialisé et prêt à recevoir la reception des événements
                                 SetupNetworkChange();
                             }

                             if (objModuleCommandResp != null)
                             {
                                 switch (objModuleCommandResp.Command)
                                 {
                                     case "ClearCall":
                                         break;
                                     // A zero Result means the plugin connected; the Init command
                                     // sent next includes a proxy setting.
                                     case "Connect":
                                         setState(objModuleCommandResp.Message, EEventMessageType.INFORMATION, EEventSource.PLUGIN);
                                         if (Convert.ToInt32(objModuleCommandResp.Result) == 0)
                                         {
                                             have_facility_make_call = false;
                                             // ajout de proxy
                                             Init aInit = new Init() { proxy = "212.27.40.240" };
                                             string xmlInit = CTools.XmlSerialize(aInit);
                                             CEventPlugin.Instance.SendMessage(xmlInit);
                                         }
                                         break;
                                     case "Init":
                                         break;
                                     // register_switch set here makes later successful Register
                                     // responses on one-number devices send FacilityMakeCall
                                     // directly.
                                     case "InitAccount":
                                         register_switch = true;
                                         TWS_WebServicesSync.SetBitrate(ViewModelLocator.Preferences.AVParameter.SelectedBitrate); 
                                         
                                        // Audio/video preferences are re-initialized only when the
                                        // account init reports "0".
                                        if (objModuleCommandResp.Result == "0")
                                        {
                                            ViewModelLocator.Preferences.AVParameter.Init();
                                        }
                                         break;
                                     // The plugin dropped the account, for example after
                                     // updateMyMonitor changed the device type, so a fresh
                                     // InitAccount is built and sent.
                                     case "UnInitAccount":
                                         setState(objModuleCommandResp.Message, EEventMessageType.INFORMATION, EEventSource.PLUGIN);
                                         InitAccount objInitAccount = new InitAccount { AccountId = "1" };
                                         objInitAccount.UserName = ViewModelLocator.Instance.Datas.myMonitoredDevice.Number;
                                         // A blank device Pass is replaced by a fixed default and
                                         // kept on the device.
                                         if (string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.Pass))
                                             ViewModelLocator.Instance.Datas.myMonitoredDevice.Pass = "0000";
                                         // Position 0 is excluded, and the XML root is never named
                                         // IpAddress, so this only checks that an IpAddress
                                         // element is present.
                                         if (message.IndexOf("IpAddress") > 0)
                                         {
                                             try
                                             {
                                                 // The default namespace is removed first; otherwise
                                                 // Descendants("IpAddress") with an unqualified name
                                                 // would not match the namespaced element. Any parse
                                                 // or lookup error only logs a warning.
                                                 XDocument xdoc = XDocument.Parse(message.Replace("xmlns=\"http://schemas.datacontract.org/2004/07/PlugIn\"", ""));
                                                 var ip = xdoc.Descendants("IpAddress").FirstOrDefault().Value.ToString();
                                                 profile.User.UserInfos.Ip = ip;
                                                 CLogger.Info("Get my Ip : " + ip);
                                             }
                                             catch { CLogger.Warn("Impossible to get my Ip"); }
                                         }

                                         // Line count for the account comes from the
                                         // DefaultSoftphoneCCoNumber profile parameter when
                                         // present.
                                         CMiniParameter param = ViewModelLocator.Instance.Datas.UserProfile.Parameters.FirstOrDefault(u => u.Name == "DefaultSoftphoneCCoNumber");
                                         
                                         // The parameter wins only when it parses to a non-zero
                                         // integer. Example: "3" gives 3, while a missing
                                         // parameter, "", "0" or "abc" gives the device's own Cco
                                         // value.
                                         int nbCCo = (param == null || string.IsNullOrEmpty(param.Value) || param.Value == "0" || !int.TryParse(param.Value, out nbCCo))
                                                    ? ViewModelLocator.Instance.Datas.myMonitoredDevice.Cco
                                                    : nbCCo;

                                         // One-number devices register with their SIP
                                         // configuration: its password, its proxy with the port
                                         // added, TLS, video and codec flags, and a TURN server.
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.IsOneNumber)
                                         {
                                             objInitAccount.Password = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password;
                                             objInitAccount.Proxy = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Proxy;
                                             int intPort = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.ProxyPort;
                                             // Example: proxy "pbx" with ProxyPort 5061 becomes
                                             // "pbx:5061"; a port of 0 or less leaves the bare
                                             // proxy.
                                             if (intPort > 0)
                                                 objInitAccount.Proxy = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Proxy + @":" + intPort;
                                             objInitAccount.CcoCount = nbCCo;

                                             // set tls si c'est le choix 
                                             objInitAccount.TLS = false;
                                             // TLS is enabled only for the TLS transport; any
                                             // other transport registers without it.
                                             if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.SipTransport == ESipTransport.TLS)
                                                 objInitAccount.TLS = true;

                                             // set video
                                             objInitAccount.VideoOn = false;
                                             // Video is enabled when at least one video codec is
                                             // configured.
                                             if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.VideoCodec != null && ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.VideoCodec.Count() > 0)
                                                 objInitAccount.VideoOn = true;

                                             // set note via les codecs ?
                                             if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.AudioCodec != null && ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.AudioCodec.Contains(ECodec.G729A))
                                                 objInitAccount.G729 = true;

                                             // The SIP configuration's Stun value, when not blank,
                                             // is passed as the TURN server.
                                             if (!string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Stun))
                                                 objInitAccount.TurnServer = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Stun;

                                         }
                                         else
                                         {
                                             // Other devices use the device Pass and the IP read
                                             // from the response (or the one already in the
                                             // profile) as proxy, with video always on.
                                             objInitAccount.Password = ViewModelLocator.Instance.Datas.myMonitoredDevice.Pass;
                                             objInitAccount.Proxy = profile.User.UserInfos.Ip;
                                             objInitAccount.VideoOn = true;
                                             objInitAccount.CcoCount = 2;
                                             objInitAccount.CcoCount = nbCCo;
                                         }
                                         string xmlInitAccount = CTools.XmlSerialize(objInitAccount);
                                         CEventPlugin.Instance.SendMessage(xmlInitAccount);
                                         break;
                                 }
                             }

                             // The physical branch ends here, so none of the virtual-device
                             // commands below can run for it.
                             return;
                         }
                         else if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.VIRTUAL)
                         {
                             // Virtual flow: Connect, then UnRegisterVirtualSip, Init, InitAccount
                             // and Register, each response sending the next command. UnInitAccount
                             // and RestartNetwork responses restart part of this chain.
                             if (objModuleCommandResp != null)
                             {
                                 CLogger.Info("SIPVIDEO isInitialized=" + isInitialized);

                                 // Network change handling is set up once per initialization; this
                                 // branch never calls WebStartMonitor here, since that happens
                                 // after a successful Register.
                                 if (!isInitialized)
                                     SetupNetworkChange();

                                 isInitialized = true;
                                 CLogger.Info("SIPVIDEO SetupNetworkChange done? isInitialized=" + isInitialized);

                                 switch (objModuleCommandResp.Command)
                                 {
                                     // When the plugin connected (Result 0), the web service is
                                     // asked to release the virtual SIP registration before this
                                     // client registers itself.
                                     case "Connect":
                                         setState(objModuleCommandResp.Message, EEventMessageType.INFORMATION, EEventSource.PLUGIN);
                                         if (Convert.ToInt32(objModuleCommandResp.Result) == 0)
                                         {
                                             WebUnRegisterVirtualSip();
                                         }
                                         break;
                                     // Arrives as a synthetic response from
                                     // WebUnRegisterVirtualSip or its completion handler, and
                                     // sends Init with the SIP proxy.
                                     case "UnRegisterVirtualSip":
                                         have_facility_make_call = false;
                                         Init objInit = new Init();
                                         // A ClientPort of 0 leaves the Init port at its default.
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.ClientPort != 0)
                                             objInit.port = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.ClientPort;
                                         objInit.proxy = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Proxy;
                                         string xmlInit = CTools.XmlSerialize(objInit);

                                         CEventPlugin.Instance.SendMessage(xmlInit);
                                         break;
                                     // Reply to the RestartNetwork sent by OnNetworkChange: 0
                                     // re-initializes the account, -2 and -3 retry within the
                                     // budget, and -4 re-registers if the last Register also
                                     // failed with -4.
                                     case "RestartNetwork":
                                         if (objModuleCommandResp.Result == "0")
                                         {
                                             restart_try_count = 0;
                                             // Success is followed by UnInitAccount; its response
                                             // rebuilds and resends InitAccount, which
                                             // re-registers on the new network.
                                             UnInitAccount objUnInit = new UnInitAccount();
                                             string xmlUnInitAccount = CTools.XmlSerialize(objUnInit);
                                             CEventPlugin.Instance.SendMessage(xmlUnInitAccount);
                                         }
                                         else if (objModuleCommandResp.Result == "-3" || objModuleCommandResp.Result == "-2")
                                         {
                                             // Example: with a budget of 3, the first failure
                                             // leaves 2 and resends after 500 ms; once the budget
                                             // goes below 0, the retries stop.
                                             restart_try_count--;
                                             if (restart_try_count < 0)
                                                 break;
                                             // Sleeps on the UI thread for 500 ms before the
                                             // retry, while both parser locks are held.
                                             Thread.Sleep(500);
                                             RestartNetwork objResarNetwork = new RestartNetwork();
                                             string xmlObjResarNetwork = CTools.XmlSerialize(objResarNetwork);
                                             CEventPlugin.Instance.SendMessage(xmlObjResarNetwork);
                                         }
                                         else if (objModuleCommandResp.Result == "-4")
                                         {
                                             if (RegisteredStatus == -4)
                                             {
                                                 Register aRegister = new Register { AccountId = "1" };
                                                 string xmlRegister = CTools.XmlSerialize(aRegister);
                                                 CEventPlugin.Instance.SendMessage(xmlRegister);
                                             }
                                         }
                                         else
                                             restart_try_count = 0;
                                         break;
                                     // The Init response carries the local IP, which is stored in
                                     // the profile before the account is initialized.
                                     case "Init":
                                         setState(objModuleCommandResp.Message, EEventMessageType.INFORMATION, EEventSource.PLUGIN);
                                         if (message.IndexOf("IpAddress") > 0)
                                         {
                                             try
                                             {
                                                 XDocument xdoc = XDocument.Parse(message.Replace("xmlns=\"http://schemas.datacontract.org/2004/07/PlugIn\"", ""));
                                                 var ip = xdoc.Descendants("IpAddress").FirstOrDefault().Value.ToString();
                                                 profile.User.UserInfos.Ip = ip;
                                                 CLogger.Info("Get my ip : " + ip);
                                             }
                                             catch { CLogger.Warn("Impossible to get my ip"); }
                                         }

                                         // AccountId is always "1"; every plugin account command
                                         // sent from this class uses that id.
                                         InitAccount objInit2 = new InitAccount { AccountId = "1" };
                                         // A blank SIP username is replaced by the device number
                                         // and kept on the SIP configuration.
                                         if (string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Username))
                                             ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Username = ViewModelLocator.Instance.Datas.myMonitoredDevice.Number;
                                         objInit2.UserName = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Username;
                                         if (string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.Pass))
                                             ViewModelLocator.Instance.Datas.myMonitoredDevice.Pass = "0000";
                                         objInit2.Password = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password;
                                         objInit2.Proxy = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Proxy;
                                         int intPort2 = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.ProxyPort;
                                         if (intPort2 > 0)
                                             objInit2.Proxy = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Proxy + @":" + intPort2;

                                         // Same rule as the physical UnInitAccount case: a
                                         // non-zero integer parameter overrides the device Cco
                                         // value.
                                         CMiniParameter param2 = ViewModelLocator.Instance.Datas.UserProfile.Parameters.FirstOrDefault(u => u.Name == "DefaultSoftphoneCCoNumber");
                                         int nbCCo2 = (param2 == null || string.IsNullOrEmpty(param2.Value) || param2.Value == "0" || !int.TryParse(param2.Value, out nbCCo2))
                                                    ? ViewModelLocator.Instance.Datas.myMonitoredDevice.Cco
                                                    : nbCCo2;

                                         objInit2.CcoCount = nbCCo2;
                                         objInit2.TLS = false;
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.SipTransport == ESipTransport.TLS)
                                             objInit2.TLS = true;

                                         // set video
                                         objInit2.VideoOn = false;
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.VideoCodec != null && ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.VideoCodec.Count() > 0)
                                             objInit2.VideoOn = true;

                                         // set note via les codecs ?
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.AudioCodec != null && ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.AudioCodec.Contains(ECodec.G729A))
                                             objInit2.G729 = true;

                                         if (!string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Stun))
                                             objInit2.TurnServer = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Stun;

                                         string xmlInit2 = CTools.XmlSerialize(objInit2);
                                         CEventPlugin.Instance.SendMessage(xmlInit2);
                                         break;
                                     // Account is initialized, so registration follows after a 500
                                     // ms pause.
                                     case "InitAccount":
                                         setState(objModuleCommandResp.Message, EEventMessageType.INFORMATION, EEventSource.PLUGIN);
                                         have_facility_make_call = false;
                                         Thread.Sleep(500);
                                         Register aRegister2 = new Register { AccountId = "1" };
                                         string xmlRegister2 = CTools.XmlSerialize(aRegister2);
                                         CEventPlugin.Instance.SendMessage(xmlRegister2);
                                         break;
                                     // Re-initialization requested by a RestartNetwork success or
                                     // by updateMyMonitor; the InitAccount is rebuilt exactly as
                                     // in the Init case.
                                     case "UnInitAccount":
                                         InitAccount objInit3 = new InitAccount { AccountId = "1" };
                                         if (string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Username))
                                             ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Username = ViewModelLocator.Instance.Datas.myMonitoredDevice.Number;
                                         objInit3.UserName = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Username;
                                         if (string.IsNullOrWhiteSpace(ViewModelLocator.Instance.Datas.myMonitoredDevice.Pass))
                                             ViewModelLocator.Instance.Datas.myMonitoredDevice.Pass = "0000";
                                         objInit3.Password = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Password;
                                         objInit3.Proxy = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Proxy;
                                         int intPort3 = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.ProxyPort;
                                         if (intPort3 > 0)
                                             objInit3.Proxy = ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.Proxy + @":" + intPort3;

                                         CMiniParameter param3 = ViewModelLocator.Instance.Datas.UserProfile.Parameters.FirstOrDefault(u => u.Name == "DefaultSoftphoneCCoNumber");
                                         int nbCCo3 = (param3 == null || string.IsNullOrEmpty(param3.Value) || param3.Value == "0" || !int.TryParse(param3.Value, out nbCCo3))
                                                    ? ViewModelLocator.Instance.Datas.myMonitoredDevice.Cco
                                                    : nbCCo3;

                                         objInit3.CcoCount = nbCCo3;
                                         objInit3.TLS = false;
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.SipTransport == ESipTransport.TLS)
                                             objInit3.TLS = true;

                                         // set video
                                         objInit3.VideoOn = false;
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.VideoCodec != null && ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.VideoCodec.Count() > 0)
                                             objInit3.VideoOn = true;

                                         // set note via les codecs ?
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.AudioCodec != null && ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.AudioCodec.Contains(ECodec.G729A))
                                             objInit3.G729 = true;

                                         string xmlInit3 = CTools.XmlSerialize(objInit3);
                                         CEventPlugin.Instance.SendMessage(xmlInit3);
                                         break;
                                     // Registration finished. The result code is kept for the -4
                                     // retry rule, and on success the bitrate, facility code,
                                     // server monitoring and audio/video preferences are set.
                                     case "Register":
                                         setState(objModuleCommandResp.Message, EEventMessageType.INFORMATION, EEventSource.PLUGIN);
                                         // Stored before the success check, so a failing code such
                                         // as -4 is remembered for the next RestartNetwork reply.
                                         RegisteredStatus = Convert.ToInt32(objModuleCommandResp.Result);

                                         if (RegisteredStatus == 0)
                                         {
                                             TWS_WebServicesSync.SetBitrate(ViewModelLocator.Preferences.AVParameter.SelectedBitrate);
                                             // The first successful registration of a one-number
                                             // device only arms the flags, and the facility call
                                             // waits for the SetWebcam response; later
                                             // registrations send it here and pause one second.
                                             if (register_switch)
                                             {
                                                 if (ViewModelLocator.Instance.Datas.myMonitoredDevice.IsOneNumber)
                                                 {
                                                     FacilityMakeCall aFacilityMakeCall = new FacilityMakeCall();
                                                     aFacilityMakeCall.Facility = "*09";
                                                     string xmlFacilityMakeCall = CTools.XmlSerialize(aFacilityMakeCall);
                                                     CEventPlugin.Instance.SendMessage(xmlFacilityMakeCall);
                                                 }
                                                 Thread.Sleep(1000);
                                             }
                                             else
                                             {
                                                 if (ViewModelLocator.Instance.Datas.myMonitoredDevice.IsOneNumber)
                                                 {
                                                     have_facility_make_call = true;
                                                     register_switch = true;
                                                 }
                                             }
                                            //important pour le cas virtuel
                                            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.IsMonitoredByServer)
                                            {
                                                // Server monitoring starts only when the SIP
                                                // configuration says the server monitors this
                                                // device.
                                                WebStartMonitor();
                                            }
                                             if (objModuleCommandResp.Result == "0")
                                             {
                                                 ViewModelLocator.Preferences.AVParameter.Init();
                                             }
                                         }
                                         break;
                                     // A video bandwidth confirmation triggers a microphone mute
                                     // query.
                                     case "SetVideoBW":
                                         GetMuteMike aGetMuteMike = new GetMuteMike();
                                         string xmlGetMuteMike = CTools.XmlSerialize(aGetMuteMike);
                                         CEventPlugin.Instance.SendMessage(xmlGetMuteMike);
                                         break;
                                     case "MuteCall":
                                         break;
                                     case "UnmuteCall":
                                         break;
                                     // The plugin reports the microphone state, and the
                                     // conversations view mirrors it.
                                     case "MuteMike":
                                         ViewModelLocator.Instance.Conversations.SetMicro(false);
                                         break;
                                     case "UnmuteMike":
                                         ViewModelLocator.Instance.Conversations.SetMicro(true);
                                         break;
                                     // Sends the facility call armed by the first Register, once;
                                     // the one-second pause runs whether or not it was sent.
                                     case "SetWebcam":
                                         if (ViewModelLocator.Instance.Datas.myMonitoredDevice.IsOneNumber && have_facility_make_call)
                                         {
                                             have_facility_make_call = false;
                                             FacilityMakeCall aFacilityMakeCall = new FacilityMakeCall();
                                             aFacilityMakeCall.Facility = "*09";
                                             string xmlFacilityMakeCall = CTools.XmlSerialize(aFacilityMakeCall);
                                             CEventPlugin.Instance.SendMessage(xmlFacilityMakeCall);
                                         }
                                         Thread.Sleep(1000);
                                         break;
                                     // The error notification is queued to the dispatcher under
                                     // the WebServiceError token.
                                     case "AudioVideoDeviceFailure":
                                         Deployment.Current.Dispatcher.BeginInvoke(
                                             () =>
                                             {
                                                 Messenger.Default.Send<NotificationMessage>(new NotificationMessage(Application.Current.MainWindow, Language.AudioVideoDeviceFailure), "WebServiceError");
                                             });
                                         break;
                                 }
                             }
                         }
                     }
                 }
                 catch (Exception ex)
                 {
                     CLogger.Error(ex);
                 }
            }
        }
        /// <summary>
        /// Asks the server to start monitoring the device number for this session's token. The
        /// result arrives in the completion handler, which detaches itself.
        /// </summary>
        public static void WebStartMonitor()
        {
            CLogger.Info("Web Service WebStartMonitor");
            // The handler is added before each call, and the completion removes it, so one handler
            // fires per request.
            CWebServicesManager.Instance.ToolKit.Client.TWS_WebStartMonitorCompleted += new EventHandler<SytaTec.TWS_WebStartMonitorCompletedEventArgs>(Client_TWS_WebStartMonitorCompleted);
            CWebServicesManager.Instance.ToolKit.Client.TWS_WebStartMonitorAsync(ViewModelLocator.Instance.Datas.Token.Guid, "TWS-CAL", ViewModelLocator.Instance.Datas.myMonitoredDevice.Number);
        }

        /// <summary>
        /// A non-zero result or an exception is reported as an ERROR state; success is only logged.
        /// </summary>
        private static void Client_TWS_WebStartMonitorCompleted(object sender, SytaTec.TWS_WebStartMonitorCompletedEventArgs e)
        {
            CLogger.Info("Retour Web Service WebStartMonitor");
            // Detached first, so later completions do not reach this handler.
            CWebServicesManager.Instance.ToolKit.Client.TWS_WebStartMonitorCompleted -= new EventHandler<SytaTec.TWS_WebStartMonitorCompletedEventArgs>(Client_TWS_WebStartMonitorCompleted);
            try
            {
                if (e.Result == 0)
                {
                    CLogger.Info("Retour Web Service WebStartMonitor - Ok");
                }
                else
                {
                    setState("MONITOR_CANNOT_START", EEventMessageType.ERROR, EEventSource.SERVER);
                    // impossible de se connecter a la ligne superviser.
                    CLogger.Info("Retour Web Service WebStartMonitor - ERROR : " + e.Result.ToString());
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                setState(ex.Message, EEventMessageType.ERROR, EEventSource.SERVER);
            }
        }

        /// <summary>
        /// Asks the server to release the virtual SIP registration of the device. Whether the call
        /// completes or fails to start, a synthetic UnRegisterVirtualSip response is fed back so
        /// the virtual startup chain goes on to Init.
        /// </summary>
        public static void WebUnRegisterVirtualSip()
        {
            try
            {
                CWebServicesManager.Instance.ToolKit.Client.TWS_WebUnRegisterVirtualSipCompleted += new EventHandler<SytaTec.TWS_WebUnRegisterVirtualSipCompletedEventArgs>(Client_TWS_WebUnRegisterVirtualSipCompleted);
                CWebServicesManager.Instance.ToolKit.Client.TWS_WebUnRegisterVirtualSipAsync(ViewModelLocator.Instance.Datas.Token.Guid, "TWS - CAL", ViewModelLocator.Instance.Datas.myMonitoredDevice.Number);
            }
            catch (Exception)
            {
                // The fallback response has only Command set; the UnRegisterVirtualSip case reads
                // nothing else from it.
                ModuleCommandResp objModuleCommandResp = new ModuleCommandResp();
                objModuleCommandResp.Command = "UnRegisterVirtualSip";
                string xmlModuleCommandResp = CTools.XmlSerializeUTF8(objModuleCommandResp);
                parsePluginMessage(xmlModuleCommandResp);
            }
        }

        /// <summary>
        /// Ignores the service result: the chain continues to Init whatever the server answered.
        /// </summary>
        private static void Client_TWS_WebUnRegisterVirtualSipCompleted(object sender, SytaTec.TWS_WebUnRegisterVirtualSipCompletedEventArgs e)
        {
            CWebServicesManager.Instance.ToolKit.Client.TWS_WebUnRegisterVirtualSipCompleted -= new EventHandler<SytaTec.TWS_WebUnRegisterVirtualSipCompletedEventArgs>(Client_TWS_WebUnRegisterVirtualSipCompleted);
            ModuleCommandResp objModuleCommandResp = new ModuleCommandResp();
            objModuleCommandResp.Command = "UnRegisterVirtualSip";
            string xmlModuleCommandResp = CTools.XmlSerializeUTF8(objModuleCommandResp);
            // Runs through parsePluginMessage, so the synthetic response is handled on the
            // dispatcher like a real plugin message.
            parsePluginMessage(xmlModuleCommandResp);
        }

        /// <summary>
        /// All events below are raised with a null sender, and handlers are called synchronously on
        /// the thread that parsed the message.
        /// </summary>
        public static event EventHandler<EventArgs> OnConnectionEvent;
        public static event EventHandler<PresenceChangedEventArgs> OnPresenceChangedEvent;
        public static event EventHandler<CallEventArgs> OnCallEvent;
        public static event EventHandler<CallQueueEventArgs> OnCallQueueEvent;
        public static event EventHandler<NotificationEventArgs> OnNotificationEvent;
        public static event EventHandler<MediaEventArgs> OnMediaEvent;
        public static event EventHandler<ConferenceEventArgs> OnConferenceEvent;
        public static event EventHandler<PictureChangedEventArgs> OnPictureChanged;
        public static event EventHandler<EventArgs> OnInvalidPasswordEvent;
        public static event EventHandler<CallSupervisionEventArgs> OnCallSupervisionEvent;
        public static event EventHandler<StateEventArgs> OnStateEvent;
        public static event EventHandler<ParametersEventArgs> OnParametersEvent;
        /// <summary>
        /// Deserializes one CGenericEvent and dispatches it by the first non-null section, in this
        /// order: server, presence, supervision, call, message, queue, notification, media. A rule
        /// event is checked separately by type name. Returns true when handled or blank, false when
        /// an exception was caught.
        /// </summary>
        internal static bool parseServerMessage(string xml, EEventSource evtSource)
        {
            try
            {
                //Lock sur le traitement 
                lock (lockMessageEvent)
                {
                    // Blank input counts as handled (true), so onParsePluginMessage stops
                    // processing that message.
                    if (string.IsNullOrWhiteSpace(xml))
                    {
                        CLogger.Warn("Xml event is empty");
                        return true;
                    }
                    // Creation de l'objet des événements
                    CGenericEvent evt;
                    // The XML string is converted to UTF-8 bytes, because DataContractSerializer
                    // reads from a stream.
                    using (MemoryStream ms = new MemoryStream(encoding.GetBytes(xml)))
                    {
                        //Chargement de l'objet depuis le stream
                        evt = (CGenericEvent)serializer.ReadObject(ms);
                    }

                    if (evt != null)
                        CEventTraces.AddTrace(evt.eventType, xml);

                    if (evt.genericServerEvent != null)
                    {
                        // Plugin server events are always handled. Server-sourced ones only when
                        // they concern an own device and the device is not virtual or is monitored
                        // by the server.
                        if ((evtSource == EEventSource.PLUGIN) || (ViewModelLocator.MyContact.Devices != null && ViewModelLocator.MyContact.Devices.Any(d => d.Number == evt.objectName) &&
                            (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type != EDeviceType.VIRTUAL ||
                            ViewModelLocator.MyContact.Devices.FirstOrDefault(d => d.Number == evt.objectName).SipConfiguration.IsMonitoredByServer)))
                            genericServerEvent(evt);
                    }
                    else if (evt.genericPresenceEvent != null)
                    {
                        genericPresenceEvent(evt);
                    }
                    else if (evt.genericCallSupervisionEvent != null)
                    {
                        genericCallSupervisionEvent(evt);
                    }
                    else if (evt.genericCallEvent != null)
                    {
                        // An empty call array is ignored, with no blacklist update and no
                        // dispatch.
                        if (evt.genericCallEvent.Length > 0)
                        {
                            // Treatment of blackList
                            foreach (CGenericConnection connection in evt.genericCallEvent[0].m_Connections)
                            {
                                // Only the connections of the first CCo update the blacklist.
                                // Ended or taken calls remove the number; all other states add the
                                // connection id with the number.
                                if (connection.m_currentState == EConnectionState.TERMINATED ||
                                    connection.m_currentState == EConnectionState.CALL_TAKEN_BY_OTHER)
                                {
                                    if (connection.m_Users[0] != null)
                                        CBlacklist.Remove(connection.m_Users[0].m_publicUserNumber);

                                    if (connection.m_Users[0] != null)
                                    {
                                        // Entries whose number starts with the caller's number are
                                        // removed too. Example: ending a call with "123" also
                                        // removes "1234" and "12345".
                                        string[] arayTemp = CBlacklist.MakeCallBlacklist.Where(u => u.Number.StartsWith(connection.m_Users[0].m_publicUserNumber)).Select(u => u.Number).ToArray();
                                        foreach (string temp in arayTemp)
                                            CBlacklist.Remove(temp);
                                    }

                                }
                                else
                                {
                                    if (connection.m_Users[0] != null)
                                        CBlacklist.Add(connection.m_connectionId, connection.m_Users[0].m_publicUserNumber);

                                }
                            }

                            // Plugin call events are deep-copied through a serializer round trip
                            // and processed on a new thread, so name resolution can block without
                            // holding the UI thread or these locks.
                            if (evtSource == EEventSource.PLUGIN)
                            {
                                CGenericEvent cge;
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    serializer.WriteObject(stream, evt);
                                    //reset to begining
                                    stream.Position = 0;
                                    cge = (CGenericEvent)serializer.ReadObject(stream);
                                }
                                Thread t = new Thread(new ParameterizedThreadStart(pluginGenericEvent));
                                t.Start(cge);
                            }
                            else
                            {
                                // plugin off
                                if (ViewModelLocator.Instance.Datas.myMonitoredDevice == null)
                                {
                                    // With no monitored device, server call events are dispatched
                                    // directly.
                                    genericCallEvent(evt);
                                }
                                else if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type != EDeviceType.VIRTUAL)
                                {
                                    // For a virtual device, server-sourced call events are
                                    // ignored; calls for it are handled through the plugin path
                                    // instead.
                                    genericCallEvent(evt);
                                }
                            }
                        }
                    }
                    else if (evt.genericMessageEvent != null)
                    {
                        genericMessageEvent(evt);
                    }
                    else if (evt.genericCallQueueEvent != null)
                    {
                        genericCallQueueEvent(evt);
                    }
                    else if (evt.genericNotificationEvent != null)
                    {
                        notificationEvent(evt);
                    }
                    else if (evt.genericMediaDeviceEvent != null)
                    {
                        genericMediaDeviceEvent(evt.genericMediaDeviceEvent);
                    }

                    // Rule events are detected by eventType rather than by a filled section, so
                    // they can come on top of any of the dispatches above.
                    if (evt.eventType == EEventType.RULE_EVENT.ToString())
                    {
                        genericRuleEvent(evt);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Returning false lets onParsePluginMessage try the message as a command response.
                return false;
            }
        }

        /// <summary>
        /// Only raised when the media section is non-null and someone subscribed.
        /// </summary>
        private static void genericMediaDeviceEvent(CGenericMediaDeviceEvent evt)
        {
            if (evt != null && OnMediaEvent != null)
            {
                MediaEventArgs mea = new MediaEventArgs() { MediaEvent = evt };
                OnMediaEvent(null, mea);
            }
        }

        private static void notificationEvent(CGenericEvent evt)
        {
            CNotification n = evt.genericNotificationEvent;
            if (OnNotificationEvent != null)
            {
                NotificationEventArgs nea = new NotificationEventArgs() { Notification = n };
                OnNotificationEvent(null, nea);
            }
        }

        /// <summary>
        /// Maps the server status text to the state display. "Connected" and "InvalidPassword" are
        /// recognized; any other text is treated as a monitoring failure that ends every open
        /// conversation.
        /// </summary>
        private static void genericServerEvent(CGenericEvent evt)
        {
            MessageFromServerEvent = evt.genericServerEvent.message;
            // The comparison is exact and case-sensitive: "connected" would fall into the failure
            // branch.
            if (evt.genericServerEvent.message == "Connected")
            {
                setState("CONNECTED", EEventMessageType.CTI, EEventSource.SERVER);
            }
            else if (evt.genericServerEvent.message == "InvalidPassword")
            {
                setState("InvalidPassword", EEventMessageType.ERROR, EEventSource.SERVER);
                if (OnInvalidPasswordEvent != null)
                {
                    OnInvalidPasswordEvent(null, null);
                }
            }
            else
            {
                // application error
                setState("MONITOR_CANNOT_START", EEventMessageType.ERROR, EEventSource.SERVER);
                // Each conversation's current connection is forced to TERMINATED with CONN_ERROR
                // and wrapped in an OFFLINE CCo with the same id, so TreatCall closes it as if the
                // call had ended.
                ViewModelLocator.Instance.Conversations.ForEach(u =>
                {
                    u.ConnectionState.CurrentConnection.m_currentReason = EStateReason.CONN_ERROR;
                    u.ConnectionState.CurrentConnection.m_currentState = EConnectionState.TERMINATED;
                    CGenericCCo aCCo = new CGenericCCo()
                    {
                        m_ccoId = u.ConnectionState.CcoId,
                        m_ccoState = ECCoState.OFFLINE,
                        m_ccoType = ECCoType.NONE
                    };

                    List<CGenericConnection> listConnections = new List<CGenericConnection>();
                    listConnections.Add(u.ConnectionState.CurrentConnection);

                    aCCo.m_Connections = listConnections.ToArray();
                    ViewModelLocator.Instance.Conversations.TreatCall(aCCo);
                });
            }
        }

        /// <summary>
        /// Converts each presence item to a CPresenceInfo and raises OnPresenceChangedEvent for
        /// ICS, CALENDAR and SOFTPHONE items; other types are skipped.
        /// </summary>
        private static void genericPresenceEvent(CGenericEvent evt)
        {
            try
            {
                foreach (CGenericPresence p in evt.genericPresenceEvent)
                {
                    CPresenceInfo presenceInfo = null;
                    // ICS presence keeps busy status, summary, presence guid and start time, but
                    // no end time.
                    if (p.PresenceType == EPresenceType.ICS)
                    {
                        presenceInfo = new CPresenceInfo()
                        {
                            Type = EPresenceType.ICS,
                            StatusBusy = p.StatusBusy,
                            Summary = p.Summary,
                            UserPresenceGuid = p.UserPresenceGuid,
                            Start = p.TimeStart
                        };

                    }
                    else if (p.PresenceType == EPresenceType.CALENDAR)
                    {
                        // Without calendar authorization no CPresenceInfo is built, yet the event
                        // below still fires for this item, with a null Presence.
                        if (ViewModelLocator.Authorisation.IsAuthorizeCalendarPresences)
                        {
                            // A DELETED calendar entry is sent as a CALENDAR presence with no
                            // data, which clears it.
                            if (p.Status == "DELETED")
                                presenceInfo = new CPresenceInfo()
                                {
                                    Type = EPresenceType.CALENDAR
                                };
                            else
                            {
                                presenceInfo = new CPresenceInfo()
                                {
                                    Type = EPresenceType.CALENDAR,
                                    StatusBusy = p.StatusBusy,
                                    Start = p.TimeStart,
                                    End = p.TimeEnd,
                                    Summary = p.Summary,
                                    IsPrivate = p.IsPrivate
                                };
                                // if private cal -> hide
                                if (presenceInfo.IsPrivate && p.ContactGuid != ViewModelLocator.MyContact.PersonGuid)
                                    presenceInfo.Summary = LangHelper.GetString("PrivateCalendar");
                            }

                        }
                        else
                        {
                            CLogger.Warn("AuthorizeCalendarPresences=false");
                        }
                    }
                    else if (p.PresenceType == EPresenceType.SOFTPHONE)
                    {
                        presenceInfo = new CPresenceInfo()
                        {
                            Type = EPresenceType.SOFTPHONE,
                            StatusBusy = p.StatusBusy
                        };

                    }
                    
                    // The type check matches the three built branches, so unknown presence types
                    // raise nothing.
                    if (OnPresenceChangedEvent != null && (p.PresenceType == EPresenceType.ICS || p.PresenceType == EPresenceType.CALENDAR || p.PresenceType == EPresenceType.SOFTPHONE))
                    {
                        PresenceChangedEventArgs pEventArgs = new PresenceChangedEventArgs()
                        {
                            PersonGuid = p.ContactGuid,
                            Presence = presenceInfo
                        };
                        OnPresenceChangedEvent(null, pEventArgs);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Warn(ex.Message);
                CLogger.Error(ex);
            }

        }

        /// <summary>
        /// Call supervision is forwarded only when phone supervision is authorized; otherwise the
        /// event is dropped silently.
        /// </summary>
        private static void genericCallSupervisionEvent(CGenericEvent evt)
        {
            if (ViewModelLocator.Authorisation.IsAuthorizePhoneSupervisionPresences)
            {
                CallSupervisionEventArgs csea = new CallSupervisionEventArgs();
                csea.ConnectionState = evt.genericCallSupervisionEvent.m_currentState;
                csea.SupervisedNumber = evt.genericCallSupervisionEvent.m_deviceNumber;
                // The searched number and user are filled only when a first user exists; otherwise
                // they stay unset.
                if (evt.genericCallSupervisionEvent.m_Users != null
                    && evt.genericCallSupervisionEvent.m_Users.Length > 0
                    && evt.genericCallSupervisionEvent.m_Users[0] != null)
                {
                    csea.SearchNumber = evt.genericCallSupervisionEvent.m_Users[0].m_publicUserNumber;
                    csea.User = evt.genericCallSupervisionEvent.m_Users[0];
                }

                if (OnCallSupervisionEvent != null)
                {
                    OnCallSupervisionEvent(null, csea);
                }
            }
        }

        /// <summary>
        /// Runs on its own thread after SaveGenericCCo stores an OFFLINE CCo. It waits one second
        /// while holding the list lock and then removes the CCo with that id, if it is still
        /// present.
        /// </summary>
        private static void RemoveFreeCCo(object ccoid)
        {
            if (ccoid != null && ccoid is string)
            {
                string ccoId = ccoid as string;
                if (!string.IsNullOrEmpty(ccoId))
                {
                    lock (CurrentGenericCCos)
                    {
                        // The one-second sleep happens inside the lock, so IsOnline,
                        // CountActiveConnection and SaveGenericCCo wait for it.
                        System.Threading.Thread.Sleep(1000);
                        CGenericCCo cco = CurrentGenericCCos.FirstOrDefault(c => c.m_ccoId == ccoId);
                        if (cco != null)
                        {
                            CurrentGenericCCos.Remove(cco);
                            CLogger.Warn("cco : " + cco.m_ccoId + " -> Removed in RemoveFreeCco");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread started by genericCallEvent. It merges the received CCos into the
        /// tracked list and then broadcasts CallEventSaved, so the list may change after
        /// OnCallEvent handlers have already run.
        /// </summary>
        private static void SaveGenericCCo(object ccos)
        {
            if (ccos != null && ccos is CGenericCCo[])
            {
                CGenericCCo[] ccoss = ccos as CGenericCCo[];
                lock (CurrentGenericCCos)
                {
                    foreach (CGenericCCo cco in ccoss)
                    {
                        if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
                        {
                            // CCos made only of video connections, or without an id, are never
                            // tracked.
                            if (cco.m_Connections.Any(c => c.m_mediaType != EMediaType.VIDEO) && !string.IsNullOrEmpty(cco.m_ccoId))
                            {
                                // A known id replaces the stored entry. An OFFLINE replacement is
                                // kept only until RemoveFreeCCo deletes it about one second later.
                                if (CurrentGenericCCos.Any(c => c.m_ccoId == cco.m_ccoId))
                                {
                                    int index = CurrentGenericCCos.Count;
                                    CGenericCCo lastcco = CurrentGenericCCos.FirstOrDefault(c => c.m_ccoId == cco.m_ccoId);
                                    if (lastcco != null)
                                    {
                                        index = CurrentGenericCCos.IndexOf(lastcco);

                                        CurrentGenericCCos.Remove(lastcco);
                                        CLogger.Info("cco : " + lastcco.m_ccoId + " -> Removed");

                                        // Example: the old entry at index 2 of four is removed,
                                        // and the new one is inserted at index 1; an entry at
                                        // index 0 is re-inserted at 0. A known id therefore moves
                                        // one place forward.
                                        index = ((index <= 0) ? 0 : index - 1);
                                    }
                                    CurrentGenericCCos.Insert(index, cco);
                                    CLogger.Info("cco : " + cco.m_ccoId + " -> Added (insert)");

                                    if (cco.m_ccoState == ECCoState.OFFLINE)
                                    {
                                        Thread t = new Thread(new ParameterizedThreadStart(RemoveFreeCCo));
                                        t.Start(cco.m_ccoId);
                                    }
                                }
                                else
                                {
                                    // A CCo seen for the first time is added only if it is not
                                    // OFFLINE.
                                    if (cco.m_ccoState != ECCoState.OFFLINE)
                                    {
                                        CurrentGenericCCos.Add(cco);
                                        CLogger.Info("cco : " + cco.m_ccoId + " -> Added");
                                    }
                                }
                            }
                        }
                    }
                }

                // Sent after every call, even when nothing changed.
                Messenger.Default.Send(new NotificationMessage("CallEventSaved"), "CallEventSaved");

            }
        }

        /// <summary>
        /// Background worker that sends queued HTTP requests one at a time. For each it builds the
        /// request from the message URL, may substitute the device admin credentials, and waits up
        /// to 1.5 s for the response before dropping the head of the queue.
        /// </summary>
        private static void thHttpReq()
        {
            CLogger.Info("CEventParser()->thHttpReq()->Start()");

            while (true)
            {
                CLogger.Info("CEventParser()->thHttpReq()->Wait");

                // Blocks until SendHttpReq signals that the queue is not empty.
                httpNewReqEvent.WaitOne();

                // Drains the queue completely before waiting again.
                while (httpReqs.Count > 0)
                {
                    // Cleared so the wait below only succeeds on ReadCallback's signal for this
                    // request.
                    httpReqsEvent.Reset();

                    try
                    {
                        string[] userInfo;
                        Uri uri = new Uri(httpReqs[0].Message);
                        // Splits the user info of the URL at ':' into user name and password.
                        // Example: "user:pw" gives two parts, and a URL without user info gives a
                        // single empty part and no credentials below.
                        userInfo = uri.UserInfo.Split(":".ToArray());
                        httpReqs[0].Message = httpReqs[0].Message.Replace(userInfo + "@", string.Empty);

                        string url = httpReqs[0].Message.Replace(":@", "");
                        HttpWebRequest req = (HttpWebRequest)WebRequestCreator.ClientHttp.Create(new Uri(url));
                        req.UseDefaultCredentials = false;

                        // Credentials are attached only when the URL carried a password part. The
                        // device admin user name and password, when set, replace what the URL
                        // supplied.
                        if (userInfo.Length > 1)
                        {
                            CDevice device = ViewModelLocator.Instance.Datas.myMonitoredDevice;
                            if (!string.IsNullOrWhiteSpace(device.AdminUsername))
                            {
                                userInfo[0] = device.AdminUsername;
                            }
                            if (!string.IsNullOrWhiteSpace(device.AdminPassword))
                            {
                                CCryptage crypto = new CCryptage();
                                // The stored admin password is passed through DecrypterChaineOuPas
                                // before use.
                                string temp = crypto.DecrypterChaineOuPas(device.AdminPassword);
                                userInfo[1] = temp;
                            }
                            CLogger.Info("CEventParser()->thHttpReq()->Set Credentials: {0}", userInfo[0]);
                            req.Credentials = new NetworkCredential(userInfo[0], userInfo[1]);
                        }

                        CLogger.Info("CEventParser()->thHttpReq()->UserInfo: {0}", userInfo[0]);
                        req.AllowReadStreamBuffering = false;
                        // "servlet" at position 0 does not count. A URL containing it later is
                        // sent as POST and any other as GET, with no body in either case.
                        if (httpReqs[0].Message.IndexOf("servlet") > 0)
                        {
                            req.Method = "POST";
                        }
                        else
                        {
                            req.Method = "GET";
                        }

                        req.BeginGetResponse(new AsyncCallback(ReadCallback), req);
                        // At most 1.5 s per request. On failure ReadCallback does not signal, so
                        // the worker always waits the full time then.
                        httpReqsEvent.WaitOne(1500);
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }

                    // The head is removed whether the request succeeded, failed or timed out, so a
                    // failing URL is never retried.
                    httpReqs.RemoveAt(0);
                }
                // Cleared after draining; a request added during draining was processed by the
                // inner loop, because it checks Count again.
                httpNewReqEvent.Reset();
            }
        }

        /// <summary>
        /// Queues one HTTP request. The first call creates the queue, both events and the
        /// background worker thread.
        /// </summary>
        private static void SendHttpReq(CGenericMessageEvent gm)
        {
            CLogger.Info("CEventParser()->SendHttpReq(): {0}", gm.Message);

            try
            {
                if (httpReqs == null)
                {
                    CLogger.Info("CEventParser()->thHttpReq()->Create()");
                    httpReqsEvent = new AutoResetEvent(false);
                    httpNewReqEvent = new AutoResetEvent(false);
                    httpReqs = new List<CGenericMessageEvent>();

                    CLogger.Info("CEventParser()->thHttpReq()->StartThead()");
                    // The worker is a background thread, so it does not keep the process alive on
                    // shutdown.
                    Thread httpThread = new Thread(thHttpReq) { IsBackground = true };
                    httpThread.Start();
                }

                CLogger.Info("CEventParser()->thHttpReq()->Add()");
                httpReqs.Add(gm);
                // Wakes the worker, which processes every queued request before waiting again.
                httpNewReqEvent.Set();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Completion of one HTTP request. The body is read and discarded, and the worker is
        /// signalled. Errors are shown in a message box on the dispatcher and logged, and the
        /// worker is not signalled then.
        /// </summary>
        private static void ReadCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                CLogger.Info("CEventParser()->ReadCallback()->Start()");
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)asynchronousResult.AsyncState;
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
                using (StreamReader httpReq = new StreamReader(response.GetResponseStream()))
                {
                    CLogger.Info("CEventParser()->ReadCallback()->result: {0}", response.StatusCode);
                    // Only the status code is logged; the body is read to complete the request,
                    // not used.
                    httpReq.ReadToEnd();
                    httpReqsEvent.Set();
                }
            }
            catch (WebException ex)
            {
                string val1 = ex.Message;
                System.Net.HttpStatusCode val2 = ex.Response != null ? ((HttpWebResponse)ex.Response).StatusCode : default(System.Net.HttpStatusCode);
                // The message box is queued to the dispatcher, because this callback runs off the
                // UI thread.
                Deployment.Current.Dispatcher.BeginInvoke(() => MessageBox.Show(val1));
                CLogger.Error(ex);
            }
            catch (Exception ex)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => MessageBox.Show(ex.Message));
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the first IN_PROGRESS video connection in the connection map, or null. The map
        /// must already exist, created by updateConnectionList, because locking a null reference
        /// throws.
        /// </summary>
        private static CGenericConnection getCurrentVideoCall()
        {
            CGenericConnection aCon = null;
            lock (_jazzGenericConnection)
            {
                foreach (CGenericConnection c in _jazzGenericConnection.Values)
                {
                    if (c.m_currentState == EConnectionState.IN_PROGRESS && c.m_mediaType == EMediaType.VIDEO)
                    {
                        aCon = c;
                        break;
                    }
                }
            }
            return aCon;
        }

        /// <summary>
        /// Returns an IN_PROGRESS non-video connection, but only while some connection whose user
        /// has last name "[BOT]" is HELD; otherwise null. The same map precondition as
        /// getCurrentVideoCall applies.
        /// </summary>
        private static CGenericConnection getCurrentAudioConferenceCall()
        {
            CGenericConnection cCon = null;
            lock (_jazzGenericConnection)
            {
                CGenericConnection bCon = _jazzGenericConnection.Values.FirstOrDefault(u => u.m_Users[0].Lastname == "[BOT]" && u.m_currentState == EConnectionState.HELD);
                if (bCon != null)
                {
                    foreach (CGenericConnection c in _jazzGenericConnection.Values)
                    {
                        if (c.m_currentState == EConnectionState.IN_PROGRESS && c.m_mediaType != EMediaType.VIDEO)
                        {
                            cCon = c;
                            break;
                        }
                    }

                }


            }

            return cCon;
        }

        /// <summary>
        /// Map from connection id to the latest state of that connection, filled by
        /// genericCallEvent through updateConnectionList.
        /// </summary>
        private static Dictionary<string, CGenericConnection> _jazzGenericConnection;
        /// <summary>
        /// Keeps the connection map current: TERMINATED and ALERTING entries are removed, and any
        /// other state adds or replaces the entry for the id.
        /// </summary>
        private static void updateConnectionList(CGenericConnection gc)
        {
            if (_jazzGenericConnection == null)
                _jazzGenericConnection = new Dictionary<string, CGenericConnection>();

            lock (_jazzGenericConnection)
            {
                // ALERTING connections are removed as well as ended ones, so a ringing call is not
                // tracked here until it moves to another state.
                if (gc.m_currentState == EConnectionState.TERMINATED || gc.m_currentState == EConnectionState.ALERTING)
                {
                    if (_jazzGenericConnection.ContainsKey(gc.m_connectionId))
                        _jazzGenericConnection.Remove(gc.m_connectionId);
                }
                else if (!_jazzGenericConnection.ContainsKey(gc.m_connectionId))
                {
                    _jazzGenericConnection.Add(gc.m_connectionId, gc);
                }
                else
                {
                    _jazzGenericConnection[gc.m_connectionId] = gc;
                }
            }
        }

        /// <summary>
        /// Dispatches call events under lockCallEvent. It starts the CCo merge on a separate
        /// thread, raises OnCallEvent for each CCo, and sends each connection either to the
        /// conference view or to the conversations.
        /// </summary>
        private static void genericCallEvent(CGenericEvent evt)
        {
            lock (lockCallEvent)
            {
                try
                {
                    CLogger.Info("genericCallEvent ->cco[0] - id : " + evt.genericCallEvent[0].m_ccoId);

                    // Thread pour sauvegarder les informations de la confession courante
                    Thread ccoThread = new Thread(new ParameterizedThreadStart(SaveGenericCCo));
                    // SaveGenericCCo runs in parallel with the dispatch below, so handlers may
                    // still see the previous CCo list.
                    ccoThread.Start(evt.genericCallEvent);

                    foreach (CGenericCCo cco in evt.genericCallEvent)
                    {
                        // Permet de recuperer le nombre de ligne teléphonique simultanées pour ce Device
                        if (OnCallEvent != null)
                        {
                            // OnCallEvent fires once per CCo, before its connections are
                            // processed.
                            CallEventArgs cea = new CallEventArgs() { GenericCCo = cco };
                            OnCallEvent(null, cea);
                        }

                        foreach (CGenericConnection connection in cco.m_Connections)
                        {
                            // The connection map is updated for every connection, whichever route
                            // it takes below.
                            updateConnectionList(connection);
                            // A connection goes to the conference view only when its user is
                            // "[BOT]" / "TWS-VIS", the own presence is not OFFLINE and video
                            // sharing is authorized: video legs become the video connection and
                            // others the call connection.
                            if (connection.m_Users[0] != null && connection.m_Users[0].Lastname == "[BOT]" && connection.m_Users[0].Firstname == "TWS-VIS" && ViewModelLocator.MyContact.PresenceTWS.StatusBusy != "OFFLINE" && ViewModelLocator.Instance.Datas.Authorization.TWS_VIDEOSHARE == true)
                            {
                                if (connection.m_mediaType == EMediaType.VIDEO)
                                {
                                    ViewModelLocator.Instance.Conference.SetVideoConnection(connection);
                                }
                                else if (connection.m_mediaType != EMediaType.VIDEO)
                                {
                                    ViewModelLocator.Instance.Conference.SetCallConnection(connection);
                                }
                            }
                            else
                            {                               
                                    CLogger.Info("genericCallEvent->TreatCall : " + connection.m_currentState);
                                    // TreatCall receives the whole CCo and is called once per
                                    // connection routed here, so a CCo with two such connections
                                    // is treated twice.
                                    ViewModelLocator.Instance.Conversations.TreatCall(cco);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Raises OnCallQueueEvent for each queued CCo and passes the CCo to the phone queue whose
        /// device number matches.
        /// </summary>
        private static void genericCallQueueEvent(CGenericEvent evt)
        {
            foreach (CGenericQueuedCCo genericQueuedCCo in evt.genericCallQueueEvent)
            {
                if (OnCallQueueEvent != null)
                {
                    CallQueueEventArgs cqea = new CallQueueEventArgs()
                    {
                        GenericQueuedCCo = genericQueuedCCo
                    };

                    OnCallQueueEvent(null, cqea);
                }
                if (genericQueuedCCo != null)
                {
                    // The queue is found by device number. A queued CCo for an unknown queue makes
                    // FirstOrDefault return null, and the exception ends this call event.
                    CPhoneQueueExt PhoneQueue = ViewModelLocator.Instance.Datas.PhoneQueues.FirstOrDefault(u => u.Device.Number == genericQueuedCCo.m_QueueConnections.m_deviceNumber);
                    PhoneQueue.Proceeding(genericQueuedCCo);
                }
            }
        }

        /// <summary>
        /// Dispatches an application message by its lower-cased Class. Most cases deserialize or
        /// split Message and act on a view model, the plugin or a web service. An exception in any
        /// case is logged and the message dropped.
        /// </summary>
        private static void genericMessageEvent(CGenericEvent evt)
        {
            try
            {
                switch (evt.genericMessageEvent.Class.ToLower())
                {
                    case "chatrequest":
                        {
                            // A chat request carries a serialized room, which the conversations
                            // view opens.
                            CRoom cRoom = CTools.XmlDeserialize<CRoom>(evt.genericMessageEvent.Message);
                            ViewModelLocator.Instance.Conversations.TreatChat(cRoom);
                            break;
                        }
                    case "gtalkchatrequest":
                        {
                            // A social chat request is turned into a room whose master and only
                            // participant is the requesting contact.
                            CSocialChatRequest csc = CTools.XmlDeserialize<CSocialChatRequest>(evt.genericMessageEvent.Message);
                            CRoom cRoom = new CRoom();
                            cRoom.IdRoom = csc.roomId;
                            cRoom.GuidUserMaster = csc.contactGuid;
                            cRoom.GuidParticipants = new System.Collections.ObjectModel.ObservableCollection<string>();
                            cRoom.GuidParticipants.Add(csc.contactGuid);
                            ViewModelLocator.Instance.Conversations.TreatChat(cRoom);

                            break;
                        }
                    case "videorequest":
                        {
                            // Split at ';'. Field 0 is used as the recipient of the reply, and
                            // fields 4 and 5 are echoed back unchanged.
                            string[] cad = evt.genericMessageEvent.Message.Split(";".ToCharArray());
                            // The reply payload is own user guid; own IP; own device number; own
                            // device type; field 4; field 5. videorequestack reads exactly this
                            // layout.
                            string message = ViewModelLocator.Instance.Datas.Token.UserGuid + ";" + ViewModelLocator.Instance.Datas.UserProfile.User.UserInfos.Ip + ";"
                                                      + ViewModelLocator.Instance.Datas.myMonitoredDevice.Number + ";" + ViewModelLocator.Instance.Datas.myMonitoredDevice.Type + ";" +
                                                      cad[4] + ";" + cad[5];
                            CWebServicesManager.Instance.ToolKit.Client.TWS_SendMessageEventAsync(ViewModelLocator.Instance.Datas.Token.Guid, cad[0], "VideoRequestAck", "TWS-CAL", message);
                            break;
                        }
                    case "videorequestack":
                        {
                            //create a call                    
                            string[] ca = evt.genericMessageEvent.Message.Split(";".ToCharArray());
                            // With the layout built by videorequest, field 1 is the peer's IP, 2
                            // its device number, 3 its device type and 4 the echoed field.
                            MakeCallDirect objMakeCallDirect = new MakeCallDirect();
                            switch (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type)
                            {
                                case EDeviceType.VIRTUAL:
                                    // On a virtual device, a peer whose type is not "CTI" gets
                                    // video added to the existing call identified by field 4;
                                    // otherwise, or on any other device type, a new video call is
                                    // placed to the peer's number at its IP.
                                    if (ca[3] != "CTI")
                                    {
                                        AddVideoOnCall objAddVideoOnCall = new AddVideoOnCall();
                                        objAddVideoOnCall.AccountId = "1";
                                        objAddVideoOnCall.Cid = ca[4];
                                        objAddVideoOnCall.isRequest = true;
                                        string xmlAddVideoOnCall = CTools.XmlSerialize(objAddVideoOnCall);
                                        CEventPlugin.Instance.SendMessage(xmlAddVideoOnCall);
                                        break;
                                    }
                                    else
                                    {
                                        objMakeCallDirect.AccountId = "1";
                                        objMakeCallDirect.Number = ca[2];
                                        objMakeCallDirect.Domain = ca[1];
                                        objMakeCallDirect.EnabledVideo = true;
                                        string xmlMakeCallDirect = CTools.XmlSerialize(objMakeCallDirect);
                                        CEventPlugin.Instance.SendMessage(xmlMakeCallDirect);
                                        break;
                                    }
                                    
                                default:
                                    objMakeCallDirect.AccountId = "1";
                                    objMakeCallDirect.Number = ca[2];
                                    objMakeCallDirect.Domain = ca[1];
                                    objMakeCallDirect.EnabledVideo = true;
                                    string xmlMakeCallDirect2 = CTools.XmlSerialize(objMakeCallDirect);
                                    CEventPlugin.Instance.SendMessage(xmlMakeCallDirect2);
                                    break;
                            }
                            break;
                        }
                    case "refusevideo":
                        // The first ';' field is the conversation id; an unknown id does nothing.
                        string[] refuseMessage = evt.genericMessageEvent.Message.Split(new char[] { ';' });
                        CConversation conversation = ViewModelLocator.Instance.Conversations.FirstOrDefault(u => u.ConversationId == refuseMessage[0]);
                        if (conversation != null)
                        {
                            conversation.RefuseVideo();
                        }
                        break;
                    case "conferenceinvitation":
                        if (OnConferenceEvent != null)
                        {
                            ConferenceEventArgs cea = new ConferenceEventArgs() { Url = evt.genericMessageEvent.Message };
                            OnConferenceEvent(null, cea);
                        }
                        break;
                    case "picturechanged":
                        if (OnPictureChanged != null)
                        {
                            // Payload format is guid#picture, split at '#'.
                            string[] message = evt.genericMessageEvent.Message.Split(new char[] { '#' });
                            PictureChangedEventArgs pea = new PictureChangedEventArgs() { Guid = message[0], Picture = message[1] };
                            OnPictureChanged(null, pea);
                        }
                        break;
                    case "appsharingrequest":
                        // The request is answered with the own IP and a fixed port as router
                        // address, and the sharing window is opened through the messenger.
                        CApplicationSharing appShar = CTools.XmlDeserializeUTF8<CApplicationSharing>(evt.genericMessageEvent.Message);
                        appShar.RouterAddr = ViewModelLocator.Instance.Datas.UserProfile.User.UserInfos.Ip;
                        appShar.RouterPort = 42000;
                        CApplicationSharingPluginController.SendAck(appShar, appShar.SharerGuid);
                        Messenger.Default.Send<NotificationMessage<CApplicationSharing>>(new NotificationMessage<CApplicationSharing>(appShar, null), "OpenApplicationSharing");
                        break;
                    case "appsharingrequestack":
                        // The peer accepted, so the local sender starts with the returned
                        // settings.
                        CApplicationSharing ocAppShar = CTools.XmlDeserializeUTF8<CApplicationSharing>(evt.genericMessageEvent.Message);
                        CApplicationSharingPluginController.StartSender(ocAppShar);
                        break;
                    case "appsharingstop":
                        Messenger.Default.Send<NotificationMessage<CApplicationSharing>>(new NotificationMessage<CApplicationSharing>(null, null), "CloseApplicationSharing");
                        break;
                    case "appsharingstopreceiver":
                        CApplicationSharingPluginController.StopSender();
                        break;
                    // Plugin commands relayed through the server. AnswerCall, AnswerCallQueued,
                    // ClearConnectionActive and DivertCallActive are resolved against the tracked
                    // CCos. Any other command is forwarded to the plugin as received.
                    case "plugin":
                        ModuleCommand moduleCommand = CTools.XmlDeserialize<ModuleCommand>(evt.genericMessageEvent.Message);

                        if (moduleCommand != null && moduleCommand.Command == "AnswerCall" && ViewModelLocator.Instance.Conversations != null)
                        {
                            AnswerCall objAnswerCall = CTools.XmlDeserialize<AnswerCall>(evt.genericMessageEvent.Message);
                            if (!string.IsNullOrEmpty(objAnswerCall.Cid))
                            {
                                // A Cid starting with "##" is not a plugin call id but a
                                // description of the call to find. Other Cids are forwarded
                                // unchanged.
                                if (objAnswerCall.Cid.IndexOf("##") == 0)
                                {
                                    // Example: "##xx123##637000000000000000" splits into "",
                                    // "xx123" and the ticks string. The number part drops its
                                    // first two characters, so "123" is searched.
                                    string[] cids = objAnswerCall.Cid.Split(new string[] { "##" }, StringSplitOptions.None);
                                    // recherche de la conversation
                                    CGenericConnection cgc = null;
                                    foreach (CGenericCCo cc in CurrentGenericCCos)
                                    {
                                        if (cc != null && cc.m_Connections != null && cc.m_Connections.Length > 0)
                                        {
                                            foreach (CGenericConnection genericConnection in cc.m_Connections)
                                            {
                                                // A connection matches when any user's number
                                                // contains that number, or its start time is within
                                                // 50,000,000 ticks (5 seconds) of the given ticks.
                                                // The last match in the first CCo with a match wins.
                                                if (genericConnection.m_Users != null && genericConnection.m_Users.Length > 0 && (genericConnection.m_Users.Any(u => u.m_publicUserNumber.IndexOf(cids[1].Substring(2)) >= 0) || Math.Abs(Convert.ToDouble(genericConnection.m_timeStart.Ticks) - Convert.ToDouble(cids[2])) <= 50000000))
                                                {
                                                    cgc = genericConnection;
                                                }
                                            }
                                        }
                                        if (cgc != null)
                                            break;
                                    }

                                    // When no tracked connection matches, nothing is sent.
                                    if (cgc != null)
                                    {
                                        AnswerCall objAnswerCall2 = new AnswerCall();
                                        objAnswerCall2.AccountId = objAnswerCall.AccountId;
                                        objAnswerCall2.Cid = cgc.m_connectionId;
                                        objAnswerCall2.EnabledVideo = objAnswerCall.EnabledVideo;
                                        string xmlAnswerCall = CTools.XmlSerialize(objAnswerCall2);
                                        CEventPlugin.Instance.SendMessage(xmlAnswerCall);
                                    }
                                }
                                else
                                {
                                    CEventPlugin.Instance.SendMessage(evt.genericMessageEvent.Message);
                                }
                            }
                        }
                        else if (moduleCommand != null && moduleCommand.Command == "AnswerCallQueued" && ViewModelLocator.Instance.Conversations != null)
                        {
                            AnswerCallQueued objAnswerCallQueued = CTools.XmlDeserialize<AnswerCallQueued>(evt.genericMessageEvent.Message);

                            string cid = string.Empty;
                            // Answers the active connection of the first ACTIVE CCo; with none,
                            // the command is dropped.
                            CGenericCCo CCAcrive = CurrentGenericCCos.Where(c => c.m_ccoState == ECCoState.ACTIVE).FirstOrDefault();
                            if( CCAcrive != null && CCAcrive.m_Connections != null  ) 
                            {
                                cid = CGenericCCo.GetActiveConnectionId( CCAcrive );
                            }
                            if ( string.IsNullOrEmpty(cid) )
                            {
                                break;
                            }
                            
                            AnswerCall objAnswerCall = new AnswerCall();
                            objAnswerCall.AccountId = objAnswerCallQueued.AccountId;
                            objAnswerCall.Cid = cid;
                            objAnswerCall.EnabledVideo = objAnswerCallQueued.EnabledVideo;
                            string xmlAnswerCall = CTools.XmlSerialize(objAnswerCall);
                            CEventPlugin.Instance.SendMessage(xmlAnswerCall);
                        }
                        else if (moduleCommand != null && moduleCommand.Command == "ClearConnectionActive" && ViewModelLocator.Instance.Conversations != null)
                        {
                            ClearConnectionActive objClearConnectionActive = CTools.XmlDeserialize<ClearConnectionActive>(evt.genericMessageEvent.Message);

                            string cid = string.Empty;
                            // The call cleared is the active connection of the first HELD CCo,
                            // despite the command name; with none, nothing is sent.
                            CGenericCCo CCHeld = CurrentGenericCCos.Where(c => c.m_ccoState == ECCoState.HELD).FirstOrDefault();
                            if (CCHeld != null && CCHeld.m_Connections != null)
                            {
                                cid = CGenericCCo.GetActiveConnectionId(CCHeld);
                            }
                            if (string.IsNullOrEmpty(cid))
                            {
                                break;
                            }

                            ClearCall objClearCall = new ClearCall();
                            objClearCall.AccountId = objClearConnectionActive.AccountId;
                            objClearCall.Cid = cid;
                            string xmlAnswerCall = CTools.XmlSerialize(objClearCall);
                            CEventPlugin.Instance.SendMessage(xmlAnswerCall);                            
                        }
                        else if (moduleCommand != null && moduleCommand.Command == "DivertCallActive" && ViewModelLocator.Instance.Conversations != null)
                        {
                            DivertCallActive objDivertCallActive = CTools.XmlDeserialize<DivertCallActive>(evt.genericMessageEvent.Message);

                            string cid = string.Empty;
                            // Diverts the active connection of the first ACTIVE CCo to szTo; with
                            // none, nothing is sent.
                            CGenericCCo CCActive = CurrentGenericCCos.Where(c => c.m_ccoState == ECCoState.ACTIVE).FirstOrDefault();
                            if (CCActive != null && CCActive.m_Connections != null)
                            {
                                cid = CGenericCCo.GetActiveConnectionId(CCActive);
                            }
                            if (string.IsNullOrEmpty(cid))
                            {
                                break;
                            }

                            DivertCall objDivertCall = new DivertCall();
                            objDivertCall.AccountId = objDivertCallActive.AccountId;
                            objDivertCall.Cid = cid;
                            objDivertCall.szTo = objDivertCallActive.szTo;
                            string xmlAnswerCall = CTools.XmlSerialize(objDivertCall);
                            CEventPlugin.Instance.SendMessage(xmlAnswerCall);                            
                        }

                        else
                        {
                            CEventPlugin.Instance.SendMessage(evt.genericMessageEvent.Message);
                        }
                        break;
                    case "parameters":
                        {
                            // Each received parameter overwrites the profile parameter with the
                            // same name and category, and OnParametersEvent fires with the
                            // received one.
                            CMiniParameter[] miniParameters = CTools.XmlDeserialize<CMiniParameter[]>(evt.genericMessageEvent.Message);

                            if (miniParameters != null && miniParameters.Length > 0)
                            {
                                foreach (CMiniParameter parameter in miniParameters)
                                {
                                    // Single throws when no parameter or more than one matches.
                                    // The outer catch then logs it, and the remaining parameters
                                    // are not applied.
                                    CMiniParameter currentParameter = ViewModelLocator.Instance.Datas.UserProfile.Parameters.Single(u => u.Name == parameter.Name && u.Category == parameter.Category);
                                    if (currentParameter != null)
                                    {
                                        currentParameter.Value = parameter.Value;
                                        if (OnParametersEvent != null)
                                        {
                                            ParametersEventArgs pea = new ParametersEventArgs() { Parameter = parameter };
                                            OnParametersEvent(null, pea);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case "tws_httpreq":
                        {
                            CLogger.Info("CEventParser()->tws_httpreq(): {0}", evt.genericMessageEvent.Message);
                            // The message URL is queued for the background HTTP worker.
                            SendHttpReq(evt.genericMessageEvent);
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// With UpdateAll the full rule set is reloaded; otherwise, including when the rule section
        /// is null, that section is passed on as a single rule update.
        /// </summary>
        private static void genericRuleEvent(CGenericEvent evt)
        {
            if (evt.genericRuleEvent != null && evt.genericRuleEvent.UpdateAll == true)
            {
                ViewModelLocator.Preferences.ProfilesParameter.GetRules(string.Empty);
            }
            else
            {
                ViewModelLocator.Preferences.ProfilesParameter.UpdateRuleEvent(evt.genericRuleEvent);
            }
        }

        /// <summary>
        /// Writes a header line with event type and local timestamp, followed by the message, to
        /// the log. Calls from other threads are re-posted to the dispatcher.
        /// </summary>
        public static void SendMessageTrace(string message, EEventMessageType eventType, EEventSource eventSource)
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                DateTime now = DateTime.Now;
                // Example header: "------- CTI * 05/03/2024 14:07:09 --------", with day first and
                // a 24-hour clock.
                string startDateTime = "------- " + eventType.ToString() + " * " + now.ToString("dd/MM/yyyy HH:mm:ss") + " --------";
                addMessage(startDateTime);
                addMessage(message);
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => SendMessageTrace(message, eventType, eventSource));
            }
        }

        private static void addMessage(string message)
        {
            CLogger.Info(message);
        }

        /// <summary>
        /// Shows the state in the caller header view, then raises OnStateEvent with the same
        /// values.
        /// </summary>
        private static void setState(string message, EEventMessageType eventType, EEventSource eventSource)
        {
            // Called directly, so callers must already be on the UI thread or the view must accept
            // the call from theirs.
            ViewModelLocator.Instance.Caller.Header.SetState(message, eventType, eventSource);
            if (OnStateEvent != null)
            {
                StateEventArgs sea = new StateEventArgs() { Message = message, EventType = eventType, EventSource = eventSource };
                OnStateEvent(null, sea);
            }
        }
    }
}
