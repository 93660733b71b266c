/*
 * Runs a debug panel view model that keeps named counters in an observable collection and offers
 * two commands: one looks up a dialed string through the people-search web service and injects a
 * synthetic incoming call event built from the result, the other reinitializes the alerter. The
 * dial path starts in onSendDial, which subscribes to the search completion, then moves to
 * Client_TWS_SearchPeopleCompleted, which unsubscribes, builds a CGenericUser, patches it into a
 * deserialized event template and hands the reserialized XML to the event parser as a server
 * message. CDebug is the per-name counter row, and ParametersWindowArgs pairs a window type with
 * an arbitrary parameter.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using TWS_Constants;
using TWS_Database;
using ZenvoTec.WebManager;
using BelmeRa;

namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// Derives from the MVVM Light base so it can be bound as a view model; the Debug setter raises
    /// no change notification, so bindings see changes to the collection's contents but not a
    /// replaced collection.
    /// </summary>
    public class DebugViewModel: GalaSoft.MvvmLight.ViewModelBase
    {
        #region Members

        private RelayCommand<string> _sendDial;
        private RelayCommand _refreshAlerter;

        /// <summary>
        /// Counter rows matched by Name; add and destroy keep at most one row per name as long as
        /// every change goes through them.
        /// </summary>
        private ObservableCollection<CDebug> _debug = new ObservableCollection<CDebug>();
        #endregion

        #region Properties

        public ObservableCollection<CDebug> Debug
        {
            get { return _debug; }
            set
            {
                _debug = value;
            }
        }

        public void Add(string property)
        {
        }

        /// <summary>
        /// Increments the counter for property, first adding a row with Count 0 if no name matches,
        /// so the first call for "x" leaves one row with Count 1 and a second call makes it 2. The
        /// lookup is a linear scan with ordinal string equality, and failures are logged rather
        /// than rethrown.
        /// </summary>
        private void add(string property)
        {
            try
            {
                CDebug context = Debug.FirstOrDefault(u => u.Name == property);
                
                if (context == null)
                {
                    context = new CDebug { Name = property };
                    Debug.Add(context);
                }

                context.Count++;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        public void Destroy(string property)
        {
        }

        /// <summary>
        /// Decrements the counter for property and removes the row once it reaches zero or below: a
        /// row at Count 2 becomes 1 and stays, while a row at 1 becomes 0 and is removed.
        /// </summary>
        private void destroy(string property)
        {
            try
            {
                CDebug context = Debug.FirstOrDefault(u => u.Name == property);
                
                // When no row matches, a nameless row with Count 0 is added, drops to -1 and is
                // removed again by the check below, so the collection ends as it started.
                if (context == null)
                {
                    context = new CDebug();
                    Debug.Add(context);
                }

                context.Count--;

                if (context.Count <= 0)
                {
                    Debug.Remove(context);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Created on first access and cached, so bindings always receive the same command
        /// instance; the command parameter is the string to dial.
        /// </summary>
        public RelayCommand<string> SendDial
        {
            get
            {
                if (_sendDial == null)
                {
                    _sendDial = new RelayCommand<string>(onSendDial);
                }
                return _sendDial;
            }
        }

        /// <summary>
        /// Subscribes before each request and the handler detaches itself on completion, giving one
        /// subscription per request.
        /// </summary>
        private void onSendDial(string parameter)
        {
            CWebServicesManager.Instance.User.Client.TWS_SearchPeopleCompleted += Client_TWS_SearchPeopleCompleted;
            // The dialed string is passed in both argument positions; the completion handler reads
            // it back from e.UserState for the fallback user and for the call and connection ids.
            CWebServicesManager.Instance.User.Client.TWS_SearchPeopleAsync(ViewModelLocator.Instance.Datas.Token.Guid, parameter, parameter);
        }

        /// <summary>
        /// Cached the same way as SendDial; executing it reruns the alerter's Init through the
        /// locator.
        /// </summary>
        public RelayCommand RefreshAlerter
        {
            get
            {
                if (_refreshAlerter == null)
                {
                    _refreshAlerter = new RelayCommand(onRefreshAlerter);
                }
                return _refreshAlerter;
            }
        }

        private void onRefreshAlerter()
        {
            ViewModelLocator.Instance.Alerter.Init();
        }
        #endregion

        #region Events

        void Client_TWS_SearchPeopleCompleted(object sender, BelmeRa.TWS_SearchPeopleCompletedEventArgs e)
        {
            try
            {
                // Detaching before any other work means an exception further down still leaves no
                // subscription behind.
                CWebServicesManager.Instance.User.Client.TWS_SearchPeopleCompleted -= Client_TWS_SearchPeopleCompleted;
                CGenericUser user = null;
                // With at least one match, the first result is copied into a CGenericUser and its
                // first phone becomes both display text and public number; a match with no phones
                // throws at Phones[0], and the catch at the end ends the handler without logging.
                if (e.Result != null && e.Result.Results.Length > 0)
                {
                    user = CTools.CopyRecursive<CGenericUser, CContact>(e.Result.Results[0]);
                    user.m_UserDisplay = user.Phones[0].Value;
                    user.m_UserInfoDisplay = user.Firstname + " " + user.Lastname;
                    user.m_connectionDirection = EConnectionDirection.incoming;
                    user.m_publicUserNumber = user.Phones[0].Value;
                }
                else
                {
                    // With no match, the dialed string stands in for display, info text and public
                    // number, so dialing "1234" shows "1234" in all three.
                    user = new CGenericUser();
                    user.m_UserDisplay = e.UserState.ToString();
                    user.m_UserInfoDisplay = e.UserState.ToString();
                    user.m_connectionDirection = EConnectionDirection.incoming;
                    user.m_publicUserNumber = e.UserState.ToString();
                }

                // Data-contract XML for one CGenericEvent holding a call with one connection,
                // whose user list has a filled user followed by a nil entry; only the parts
                // patched below change from call to call.
                string toParse = "<CGenericEvent xmlns='http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass' xmlns:i='http://www.w3.org/2001/XMLSchema-instance'><eventType>CallEvent</eventType><genericCallEvent><CGenericCCo><m_Connections><CGenericConnection><m_Users><CGenericUser><Addresses xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'/><Company xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'>Telvirex</Company><CreatedOn xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'>2012-05-16T17:17:53.575Z</CreatedOn><Customs xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'/><Devices xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'><CDevice><Cco>3</Cco><DomainGuid>ba45b0c8-4386-453b-86c3-22d79f844ae2</DomainGuid><Guid>68dbf7b1-7886-4343-9a8a-5dea6d6f9404</Guid><Ip/><Number>4297</Number><Pass/><PbxDomain/><PbxLinkGuid/><Protocole>VTIXML</Protocole><SipConfiguration><AudioCodec xmlns:a='http://schemas.datacontract.org/2004/07/TWS_Constants'><a:ECodec>G711Mu</a:ECodec><a:ECodec>G711A</a:ECodec></AudioCodec><ClientPort>0</ClientPort><DtmfMethod>Auto</DtmfMethod><ExpireInterval>120</ExpireInterval><IsMonitoredByServer>true</IsMonitoredByServer><MediaTransport>RTP</MediaTransport><Password/><Proxy/><ProxyPort>5060</ProxyPort><Realm/><SipTransport>Auto</SipTransport><Stun/><Username/><VideoCodec xmlns:a='http://schemas.datacontract.org/2004/07/TWS_Constants'><a:EVideoCodec>H264</a:EVideoCodec></VideoCodec></SipConfiguration></CDevice></Devices><DirectoryInfos xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'/><DomainGuid xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'>ba45b0c8-4386-453b-86c3-22d79f844ae2</DomainGuid><Emails xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'><CContactInfo><Key>email0</Key><Label>[Email]</Label><Type>EMAIL</Type><Value>test@mail.example</Value></CContactInfo></Emails><ExternalUserInfos xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'/><Firstname xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'>Alex</Firstname><Guid xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'>aa0ec05a-6599-43a2-8ace-555465ca3ed9</Guid><IsUser xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'>true</IsUser><Lastname xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'/><MergedInfos xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'><ContactsGuids xmlns:a='http://schemas.microsoft.com/2003/10/Serialization/Arrays'><a:string>aa0ec05a-6599-43a2-8ace-555465ca3ed9</a:string><a:string>e8e88d78-6642-4af3-acab-4e5168bf8597</a:string></ContactsGuids><DirectoriesGuids xmlns:a='http://schemas.microsoft.com/2003/10/Serialization/Arrays'><a:string>d2fcd658-8df1-4e62-b9af-04d8f808e419</a:string><a:string>f7823710-9b90-406b-98e5-06b4c882de14</a:string></DirectoriesGuids><DirectoriesNames xmlns:a='http://schemas.microsoft.com/2003/10/Serialization/Arrays'><a:string>[TwsUsers]</a:string><a:string>[TwsPublic]</a:string></DirectoriesNames><InternalKeys xmlns:a='http://schemas.microsoft.com/2003/10/Serialization/Arrays'><a:string>test@mail.example</a:string><a:string>aa0ec05a-6599-43a2-8ace-555465ca3ed9</a:string><a:string>aa0ec05a-6599-43a2-8ace-555465ca3ed9</a:string><a:string>e8e88d78-6642-4af3-acab-4e5168bf8597</a:string></InternalKeys></MergedInfos><PersonGuid xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'>aa0ec05a-6599-43a2-8ace-555465ca3ed9</PersonGuid><PersonalInfos xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'><ContactsListsGuids xmlns:a='http://schemas.microsoft.com/2003/10/Serialization/Arrays'><a:string>26b8542f-ede2-4d0c-b145-4260164fd787</a:string></ContactsListsGuids></PersonalInfos><Phones xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'><CContactInfo><Key>work1_d2fcd658-8df1-4e62-b9af-04d8f808e419</Key><Type>TWS</Type><Value>4297</Value></CContactInfo><CContactInfo><Key>mobile0_d2fcd658-8df1-4e62-b9af-04d8f808e419</Key><Label>[Mobile]</Label><Type>MOBILE</Type><Value>0600000000</Value></CContactInfo></Phones><Presences xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'><CPresenceInfo><LastStatusBusy>ABSENT</LastStatusBusy><Start>2015-11-04T11:16:02.514Z</Start><Status>CALLERUPDATE</Status><StatusBusy>OFFLINE</StatusBusy><Type>TWS</Type></CPresenceInfo></Presences><UpdatedOn xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'>2015-11-04T11:16:02.514Z</UpdatedOn><Urls xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'><CContactInfo><Key>url0</Key><Label>[Url]</Label><Type>URL</Type><Value>www.google.fr</Value></CContactInfo></Urls><UserInfos xmlns='http://schemas.datacontract.org/2004/07/TWS_Database'><ActiveProfileGuid>969401ee-9664-450b-9b83-64066044c24d</ActiveProfileGuid><Culture>fr-FR</Culture><Enabled>true</Enabled><Init>false</Init><Ip/><Password/><Username>alex</Username><VoiceMailPassword/></UserInfos><m_IsRedList>false</m_IsRedList><m_UserDisplay>4297</m_UserDisplay><m_UserInfoDisplay>Alex Telvirex</m_UserInfoDisplay><m_connectionDirection>incoming</m_connectionDirection><m_publicUserNumber>4297</m_publicUserNumber></CGenericUser><CGenericUser i:nil='true'/></m_Users><m_callAction><Answer>true</Answer><AnswerWithVideo>false</AnswerWithVideo><Callback>false</Callback><Conference>false</Conference><DivertCall>false</DivertCall><DropConference>false</DropConference><Hold>false</Hold><HoldConference>false</HoldConference><Recover>false</Recover><Release>false</Release><SingleStepTransfer>false</SingleStepTransfer><Swaphold>false</Swaphold><Transfer>false</Transfer><UnHold>false</UnHold><UnholdConference>false</UnholdConference></m_callAction><m_callLogId>33892047-03e8-4d9c-878e-860d3496f27f</m_callLogId><m_connectionDirection>incoming</m_connectionDirection><m_connectionId>c15</m_connectionId><m_currentReason>Connected</m_currentReason><m_currentState>delivered</m_currentState><m_currentSubState>idle</m_currentSubState><m_deviceNumber>4593</m_deviceNumber><m_domainGuid>ba45b0c8-4386-453b-86c3-22d79f844ae2</m_domainGuid><m_domainName>ba45b0c8-4386-453b-86c3-22d79f844ae2</m_domainName><m_eventReason>NameResolved</m_eventReason><m_mediaType>None</m_mediaType><m_timeEnd>2015-11-10T16:15:09.0217738+01:00</m_timeEnd><m_timeStart>2015-11-10T16:15:09.0217738+01:00</m_timeStart><m_timeStart1>2015-11-10T16:15:09.0217738+01:00</m_timeStart1><m_userGuid>835f5241-3d97-4e3a-ac3a-cdb01b121065</m_userGuid></CGenericConnection></m_Connections><m_ccoId>5</m_ccoId><m_ccoState>delivered</m_ccoState><m_ccoType>simplecall</m_ccoType></CGenericCCo></genericCallEvent><objectGuid>a9bb3235-8222-4486-a4c5-fd062a419eb6</objectGuid><objectName>4593</objectName><userGuid>835f5241-3d97-4e3a-ac3a-cdb01b121065</userGuid></CGenericEvent>";
                // Reading the template back into the object graph lets fields be replaced by index
                // instead of by string editing.
                System.Runtime.Serialization.DataContractSerializer serEv = new System.Runtime.Serialization.DataContractSerializer(typeof(CGenericEvent));
                // Resolves the UTF-8 encoding by its web name, so the bytes handed to the
                // serializer match the encoding it reads.
                Encoding encoding = System.Text.Encoding.GetEncoding(System.Text.Encoding.UTF8.WebName);
                CGenericEvent ev;
                using (System.IO.MemoryStream ms1 = new System.IO.MemoryStream(encoding.GetBytes(toParse)))
                {
                    ev = (CGenericEvent)serEv.ReadObject(ms1);
                    // Index 0 is the first call, first connection and first user of the template;
                    // the user resolved above replaces the template's user, and the dialed string
                    // becomes both the call id and the connection id, so each dialed number yields
                    // its own ids.
                    ev.genericCallEvent[0].m_Connections[0].m_Users[0] = user;
                    ev.genericCallEvent[0].m_ccoId = e.UserState.ToString();
                    ev.genericCallEvent[0].m_Connections[0].m_connectionId = e.UserState.ToString();
                }

                // Reserialized with the project's XML helper and passed to the event parser marked
                // as coming from the server, so the client processes it like a received call
                // event.
                toParse = CTools.XmlSerialize<CGenericEvent>(ev);
                EventManager.CEventParser.parseServerMessage(toParse, EEventSource.SERVER);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// One counter row holding a name and a signed count; each setter raises PropertyChanged so a
    /// bound list updates in place when add or destroy changes it.
    /// </summary>
    public class CDebug : ViewModelBase
    {
        #region Members

        private String _name;
        private long _count;


        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public long Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
                RaisePropertyChanged("Count");
            }
        }

        #endregion
    }

    /// <summary>
    /// Arguments de parametres de windows
    /// </summary>
    public class ParametersWindowArgs
    {
        #region Members

        private EWindow _windowType;

        private Object _parameter;

        #endregion

        #region Properties

        /// <summary>
        /// Type de la window
        /// </summary>
        public EWindow WindowType
        {
            get
            {
                return _windowType;
            }

            set
            {
                _windowType = value;
            }
        }

        /// <summary>
        /// Parametre de la window
        /// </summary>
        public Object Parameter
        {
            get
            {
                return _parameter;
            }

            set
            {
                _parameter = value;
            }
        }

        #endregion
    }
}
