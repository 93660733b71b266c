/*
 * Implements a per-call WCF web service that ties a caller to a telephony device and to the
 * monitor control that drives that device. Each constructor runs a one-time startup under a static
 * lock. That startup builds the shared monitor collections and the event provider, and the
 * parameterless constructor also builds a socket client. Per-instance state is then filled by
 * InitContext (from a token), InitContextByUserGuid or one of the InitDeviceContext overloads,
 * which pick ActiveControl from the device protocol. Helper methods resolve the client's IP
 * address and check phone and profile authorizations against the shared controllers.
 */
using System;
using System.Linq;
using System.ServiceModel.Description;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using TWS_Constants;
using TWS_Factory;
using SelleNia;
using TWS_Logger;
using Prironor.Trace;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Net;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using TWS_Sockets;

namespace SytaTec
{
    [ServiceBehavior(Namespace = "www.telvirex.fr", InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SytaTec : IToolkitWebSvc
    {
        #region Fields

        /// <summary>
        /// Set to a fixed key during the first successful startup and kept for the life of the
        /// process.
        /// </summary>
        private static string RemotingConfigKey;

        /// <summary>
        /// OnMonitorFaulted uses this factory to open a replacement channel after a fault.
        /// </summary>
        private ChannelFactory<IGenericMonitors> MonitorChannelFactory;

        //Variables de travail
        private static IGenericMonitors CcstaMonitors = null;
        /// <summary>
        /// Monitor collections shared by every per-call instance; the startup block creates them
        /// once, and InitDeviceContext picks one according to the device protocol.
        /// </summary>
        private static IGenericMonitors MonitorsSecondary = null;
        private static IGenericMonitors MonitorsTertiary = null;
        private static IGenericMonitors MonitorsQuaternary = null;
        private static IGenericMonitors AstMonitors = null;
        /// <summary>
        /// Guards the one-time startup so that concurrent first requests run it only once.
        /// </summary>
        private static object InitLock = new object();            //Verrou
        /// <summary>
        /// Control chosen for this instance by InitDeviceContext; null when the protocol matches no
        /// case.
        /// </summary>
        private IGenericMonitor ActiveControl;
        private IGenericMonitor MakeCallMonitor;
        /// <summary>
        /// Stays true until a startup block finishes without an exception, so a failed startup is
        /// attempted again by the next construction.
        /// </summary>
        public static bool bStarting = true;     //flag de démarrage du service
        private string defaultDevice;           //numero de directory interne
        private EProtocol Protocol;       //protocole du device
        private EMediaProtocol mediaProtocol;
        private string PbxLinkGuid;          //Nom du lien PBX
        private int ServicePort;    //Port d'écoute du service BrokerAccess/VTI
        private string ClientAddress;
        private string DeviceIp;
        private CProfile ActiveProfile;
        /// <summary>
        /// Once true, InitContext returns an empty result at once; the constructor sets it to false
        /// for each new instance.
        /// </summary>
        private bool IsContextInitialized = false;     //flag d'initialisation du contexte
        private string UserName;
        private string OutNumber;
        private string PendingUserGuid;
        /// <summary>
        /// True when the token check reports CONTROLTOKEN_USER_BAD_TOKEN; while it is true,
        /// IsUserAuthorizedForPhone skips its checks and answers true.
        /// </summary>
        private bool IsTokenLimited;
        private CToken currentToken;
        private static string MakeCallAppGuid;
        private static string CalApplicationGuid;
        private static CEvent EventService;
        /// <summary>
        /// Holds the first instance that ran the startup block; later instances do not replace it.
        /// </summary>
        public static SytaTec instance;
        private static CGenericEventProvider EventProvider;
        /// <summary>
        /// Created only by the parameterless constructor, and only if that constructor is the one
        /// that completes startup.
        /// </summary>
        private static SocketClient ConnectionHost;
        /// <summary>
        /// Read once when the type is initialised; a missing or malformed value makes
        /// IPAddress.Parse throw inside startup, so the error is logged and bStarting stays true.
        /// </summary>
        private static string EventServiceAddress = System.Configuration.ConfigurationManager.AppSettings["EventServiceAddress"];
        #endregion

        #region "Private properties"

        /// <summary>
        /// User resolved by the init methods; the token-free InitDeviceContext overload needs it to
        /// be set first.
        /// </summary>
        private CContact Contact = null;

        #endregion

        /// <summary>
        /// WCF creates one instance per call, so this constructor runs on every request, but the
        /// startup block runs only while bStarting is true. A second thread blocks on InitLock
        /// until the first thread finishes, then sees bStarting false and skips the block. Each
        /// instance ends with IsContextInitialized false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SytaTec()
        {
            ClTrace.WriteLine("Destruction des parametres existants");

            // The ref flag becomes true only when the lock is really taken, so the finally block
            // releases only a lock this thread holds.
            bool __msgGetMonitor = false;
            Monitor.Enter(InitLock, ref __msgGetMonitor);

            // The trace only records the flag value; the try block runs whether or not the lock
            // was taken.
            if (!__msgGetMonitor)
            {
                ClTrace.WriteLine("Verrou n'a pas pu être acquis -> ", __msgGetMonitor);
            }

            try
            {
                if (bStarting)
                {
                    ClTrace.WriteLine("Verrou acquis");

                    //Initialisation des variables pour les controles Monitors
                    CFactory.Init();

                    //Enregistrement de l'implementation du service
                    if (instance == null)
                    {
                        // Only the first instance to reach startup is stored; later startups after
                        // a failure keep that first one.
                        instance = this;
                    }

                    ClTrace.WriteLine("Lecture du fichier de registry");

                    // Generate file name for config file
                    string name = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                    // Concatenating with an empty string turns a null configuration path into an
                    // empty string, so the test below handles both null and empty.
                    name += "";
                    // Configure the Remoting objects.
                    if (name != "")
                    {
                        // Applies the remoting settings from the application configuration file;
                        // the false argument turns off the remoting security check.
                        RemotingConfiguration.Configure(name, false);
                    }

                    RemotingConfigKey = "REMOTING_CONFIG_KEY";

                    ClTrace.WriteLine("Enregistrement du controle CSTAMonitors");

                    // The null checks keep any collections that an earlier, failed startup already
                    // created when startup is attempted again.
                    if (CcstaMonitors == null)
                    {
                        CcstaMonitors = new CCSTAMonitors();
                    }

                    ClTrace.WriteLine("Enregistrement du controle VTIXMLMonitors");

                    if (MonitorsSecondary == null)
                    {
                        MonitorsSecondary = new CVTIXMLMonitors();
                    }

                    ClTrace.WriteLine("Enregistrement du controle VTIXMLMonitors");

                    if (MonitorsQuaternary == null)
                    {
                        MonitorsQuaternary = new CSIPMonitors();
                    }

                    ClTrace.WriteLine("Enregistrement du controle ASTDAMonitors");

                    if (AstMonitors == null)
                    {
                        AstMonitors = new CASTMonitors();
                    }

                    MakeCallAppGuid = CTwsApplicationsGuids.OMK;
                    CalApplicationGuid = CTwsApplicationsGuids.CAL;

                    ClTrace.WriteLine("Connexion du webservice ToolkitWebSvc");

                    // Event provider shared by the whole service; the socket client below is built
                    // around it.
                    EventProvider = new CGenericEventProvider("ToolkitWebSvc", null, null, false, false);

                    ClTrace.WriteLine("Enregistrement de la methode de connexion accountMgr.บojběƌƌīśśėỳĎàťťəŕĐóňńέćțīόʼпйĕعخëойļиĎśţääяоǔûʼИТПīиķвоļИиɢđśϊииť.Connection (a supprimer en release)");

                    ConnectionHost = new SocketClient(EventProvider, DelimiterType.StaticLength, CDelimiter.STATICDELIMITER, 2048, UInt16.MaxValue, 1200000, -1);                                                      // Define the communication channel 
                    // The connector is added before Start so that the client starts with the event
                    // service endpoint, on port 9001, already registered.
                    ConnectionHost.AddConnector("AlchemyConnector", new IPEndPoint(IPAddress.Parse(EventServiceAddress), 9001), EncryptType.None, CompressionType.None, null, 65000, 30000); //Add a new client connection 

                    ConnectionHost.Start();         // Start the SocketClient 

                    ClTrace.WriteLine("Connexion du webservice ToolkitWebSvc");

                    string _processName = Process.GetCurrentProcess().ProcessName;

                    // Reached only when every earlier step succeeded; any exception skips it, so
                    // the next constructed instance repeats startup.
                    bStarting = false;
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the instance is still created and the request
                // goes on without the shared objects that failed.
                CLogger.ErrorLog("Erreur dans l'ouverture du service ToolkitWebSvc", ex);
            }
            finally
            {
                //Libération du verrou
                if (__msgGetMonitor)
                {
                    Monitor.Exit(InitLock);
                }
            }

            // Per-instance flag, set outside the lock because no other thread shares this
            // instance.
            IsContextInitialized = false;
        }

        /// <summary>
        /// Runs the same one-time startup as the parameterless constructor but creates no socket
        /// client. Whichever constructor completes startup first decides whether ConnectionHost
        /// exists, because the other constructor then skips the block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SytaTec(bool wsSocket)
        {
            ClTrace.WriteLine("Destruction des parametres existants");

            bool __msgGetMonitor = false;
            Monitor.Enter(InitLock, ref __msgGetMonitor);

            if (!__msgGetMonitor)
            {
                ClTrace.WriteLine("Verrou n'a pas pu être acquis -> ", __msgGetMonitor);
            }

            try
            {
                if (bStarting)
                {
                    ClTrace.WriteLine("Verrou acquis");

                    //Initialisation des variables pour les controles Monitors
                    CFactory.Init();

                    //Enregistrement de l'implementation du service
                    if (instance == null)
                    {
                        instance = this;
                    }

                    ClTrace.WriteLine("Lecture du fichier de registry");

                    // Generate file name for config file
                    string name = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                    name += "";
                    // Configure the Remoting objects.
                    if (name != "")
                    {
                        RemotingConfiguration.Configure(name, false);
                    }

                    RemotingConfigKey = "REMOTING_CONFIG_KEY";

                    ClTrace.WriteLine("Enregistrement du controle CSTAMonitors");

                    if (CcstaMonitors == null)
                    {
                        CcstaMonitors = new CCSTAMonitors();
                    }

                    ClTrace.WriteLine("Enregistrement du controle VTIXMLMonitors");

                    if (MonitorsSecondary == null)
                    {
                        MonitorsSecondary = new CVTIXMLMonitors();
                    }

                    ClTrace.WriteLine("Enregistrement du controle VTIXMLMonitors");

                    if (MonitorsQuaternary == null)
                    {
                        MonitorsQuaternary = new CSIPMonitors();
                    }

                    ClTrace.WriteLine("Enregistrement du controle ASTDAMonitors");

                    if (AstMonitors == null)
                    {
                        AstMonitors = new CASTMonitors();
                    }

                    MakeCallAppGuid = CTwsApplicationsGuids.OMK;
                    CalApplicationGuid = CTwsApplicationsGuids.CAL;

                    ClTrace.WriteLine("Connexion du webservice ToolkitWebSvc");

                    EventProvider = new CGenericEventProvider("ToolkitWebSvc", null, null, false, false);
                    ClTrace.WriteLine("Connexion du webservice ToolkitWebSvc");

                    string _processName = Process.GetCurrentProcess().ProcessName;

                    // As in the other constructor, only a startup with no exception clears the
                    // flag.
                    bStarting = false;
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog("Erreur dans l'ouverture du service ToolkitWebSvc", ex);
            }
            finally
            {
                //Libération du verrou
                if (__msgGetMonitor)
                {
                    Monitor.Exit(InitLock);
                }
            }

            IsContextInitialized = false;
        }

        /// <summary>
        /// Fonction test pour le débug
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericConnection TWS_GetCGenericConnectionTest()
        {
            // Builds a sample connection whose speaker is set through setSpeaker, and returns it;
            // on an exception it logs and returns null.
            try
            {
                CGenericConnection _GenericConnection = new CGenericConnection();
                CGenericUser _GenericUser = new CGenericUser();
                _GenericUser.Company = "myCompanyUser";
                _GenericUser.m_publicUserNumber = "122";
                CContact _GenericSpeaker = (CContact)_GenericConnection.setSpeaker(0, "221", EConnectionDirection.CIRCULAR, "myCompanySpeaker");
                _GenericSpeaker.Company = "myCompanyUser";
                return _GenericConnection;
            }
            catch (System.Exception ex)
            {
                CLogger.ErrorLog("Erreur dans l'ouverture du service ToolkitWebSvc", ex);
            }
            return null;
        }
        
        /// <summary>
        /// Appelle en cas de fermeture de canal maitre/esclave.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="f"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMonitorFaulted(object c, EventArgs f)
        {
            ((ICommunicationObject)c).Abort();

            //Implémentation pour les master/slave
            if (c is IGenericMonitors)
            {
                // The faulted channel has already been aborted above. When the sender is a
                // monitors collection, a fresh channel replaces MonitorsSecondary, whichever
                // collection faulted, and this handler is hooked to it again so that a later fault
                // repeats the replacement.
                MonitorsSecondary = MonitorChannelFactory.CreateChannel();
                ((ICommunicationObject)MonitorsSecondary).Faulted += OnMonitorFaulted;
            }
        }

        /// <summary>
        /// Answers true unless a check below proves otherwise. Checks run only for an unlimited
        /// token whose user's first device number is the literal "_AllDev_=". The contacts found
        /// for the phone number in that user's domain are then tested one by one, and the loop
        /// stops at the first authorized contact. Example: with two contacts answering false then
        /// true, the result is true. If every contact answers false, the result is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsUserAuthorizedForPhone(string tokenGuid, string phoneNumber, bool allApplications = false)
        {
            bool _result = true;
            try
            {
                if (!IsTokenLimited)
                {
                    CContact u = CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);
                    
                    if (u != null && u.Devices != null && u.Devices.Count > 0 && u.Devices[0].Number == "_AllDev_=")
                    {
                        // When no contact matches the number, the result stays true.
                        CContact[] _ca = CContext.Controllers.Contacts.GetByPhoneNumber(phoneNumber, u.DomainGuid, true, null);
                        {
                            if (_ca != null && _ca.Length != 0)
                            {
                                foreach (CContact _contact in _ca)
                                {
                                    _result = CContext.Controllers.Authorizations.IsUserAuthorizedToClientApplications(_contact.Guid, allApplications);
                                    if (_result)
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the lookups denies access.
                _result = false;
                ClTrace.WriteLine("IsUserAuthorizedForPhone : ", ex.Message);
            }
            return _result;
        }


        /// <summary>
        /// Function called first to initialize the context on device or user
        /// </summary>
        /// <param name="tokenGuid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult InitContext(string tokenGuid, bool withMonitor, bool allSoftphoneCallAndAnswerFromCaller = false)
        {
            // Returns an empty result at once when this instance already completed a context
            // initialisation.
            CResult result = new CResult();
            if (IsContextInitialized)
                return result;
            
            try
            {
                Contact = null;
                
                IsTokenLimited = false;
                // These are reset before the token check so that values left by an earlier attempt
                // on this instance cannot leak into the new result.
                currentToken = null;

                CResult<CToken> _resultControlToken = CContext.Controllers.Tokens.CheckToken(tokenGuid);

                if (_resultControlToken.Ok)
                {
                    // Only the "OK" outcome loads the user and copies the fields of the first
                    // device into this instance.
                    if (_resultControlToken.InfoMessage == "OK")
                    {
                        Contact = CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);
                        
                        if (Contact != null && Contact.Devices != null && Contact.Devices.Count > 0)
                        {
                            defaultDevice = Contact.Devices[0].Number;
                            Protocol = Contact.Devices[0].Protocole;
                            mediaProtocol = Contact.Devices[0].MediaProtocole;
                            PbxLinkGuid = Contact.Devices[0].PbxLinkGuid;
                            // The service port is fixed here rather than read from the device.
                            ServicePort = 8500;
                            DeviceIp = Contact.Devices[0].Ip;
                            UserName = Contact.UserInfos.Username;
                            ActiveProfile = CContext.Controllers.User.GetActiveProfile(Contact.Guid);
                            if (ActiveProfile != null)
                            {
                                OutNumber = ActiveProfile.OutNumber;
                            }

                            // Picks the monitor only when the caller asks for it, passing the
                            // softphone flag on.
                            if (withMonitor)
                            {
                                SelectMonitor(allSoftphoneCallAndAnswerFromCaller);
                            }
                        }
                        else
                        {
                            // The error is written on the token-check result, which becomes the
                            // returned result below.
                            _resultControlToken.ErrorMessage = EError.ERR_DEVICE_UNKNOWN.ToString();
                        }
                    }
                    else if (_resultControlToken.InfoMessage == "CONTROLTOKEN_USER_BAD_TOKEN")
                    {
                        // A limited token keeps the token itself but loads no user or device.
                        IsTokenLimited = true;
                        currentToken = _resultControlToken.Result;
                    }

                }
                else
                {
                    CLogger.Warn("CContext.Controllers.Tokens.Check(tokenGuid) : KO", _resultControlToken.ErrorMessage);
                }

                // The caller receives the token check's own result, including any error added
                // above.
                result = _resultControlToken;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = EError.ERR_CONTEXT_UNAVAILABLE.ToString();
                // Returns without setting IsContextInitialized, so a later call on the same
                // instance tries again.
                return result;
            }
            // Set even when the token check failed or the device was unknown, so later calls on
            // this instance return an empty result without checking again.
            IsContextInitialized = true;

            return result;

        }

        /// <summary>
        /// Function called first to initialize the context on device or user
        /// </summary>
        /// <param name="userGuid"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitContextByUserGuid(string userGuid)
        {
            try
            {
                // Loads the user straight from the database by guid; this path does not check any
                // token.
                Contact = CContext.Database.Queryable<CContact>().Where(u => u.Guid == userGuid).FirstOrDefault();
                if (Contact != null)
                {
                    // Uses the first device of the user; an empty device list makes this index
                    // throw, and the catch below only traces it.
                    defaultDevice = Contact.Devices[0].Number;
                    Protocol = Contact.Devices[0].Protocole;
                    mediaProtocol = Contact.Devices[0].MediaProtocole;
                    PbxLinkGuid = Contact.Devices[0].PbxLinkGuid;

                    //On commence seulement l'initalisation du flux cti 
                    SelectMonitor(false);
                }
                else
                {
                    // Keeps the guid when no user matches, and leaves the device fields unchanged.
                    PendingUserGuid = userGuid;
                }
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CHECK GUID USER : ", e.Message);
            }
        }

        /// <summary>
        /// Function called to initialize the context on device from guid
        /// </summary>
        /// <param name="deviceNumber"></param>
        /// <param name="deviceType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult InitDeviceContext(string deviceNumber, EGuidType deviceType)
        {
            // Needs Contact to be set by an earlier init call, because the device is looked up in
            // that contact's domain with the given type. A control is chosen only when
            // ActiveControl is still null, so an earlier choice is kept. This overload does not
            // update Protocol or IsContextInitialized.
            CResult result = new CResult();
            //Permet de récuperer l'ip et le protocole qui sert à identifier le contextes CTI
            if (Contact != null)
            {
                CDevice device = CContext.Controllers.Admin.GetDeviceByNumber(deviceNumber, Contact.DomainGuid, deviceType);
                if (device != null)
                {
                    #region "Initialisation du bon monitor"
                    if (ActiveControl == null)
                    {
                        try
                        {
                            switch (device.Protocole)
                            {
                                case EProtocol.CSTA:
                                    ActiveControl = CcstaMonitors.getControl(Contact.DomainGuid);
                                    break;
                                case EProtocol.TAPI:
                                case EProtocol.CISCO:
                                    ActiveControl = MonitorsSecondary.getControl(Contact.DomainGuid);
                                    break;
                                case EProtocol.XIVO:
                                    ActiveControl = MonitorsSecondary.getControl(Contact.DomainGuid);
                                    break;
                                case EProtocol.CTAPWM:
                                    ActiveControl = MonitorsTertiary.getControl(Contact.DomainGuid);
                                    break;
                                default:
                                    // An unhandled protocol leaves this instance with no control.
                                    ActiveControl = null;
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing getControl leaves ActiveControl null and reports the
                            // monitor as unavailable.
                            result.ErrorMessage = EError.ERR_MONITOR_UNAVAILABLE.ToString();
                            ClTrace.WriteLine("InitDeviceContext : ", ex.Message);
                        }
                    }
                    #endregion
                }
                else
                {
                    result.ErrorMessage = EError.ERR_DEVICE_UNKNOWN.ToString();
                }
            }
            else
            {
                result.ErrorMessage = EError.ERR_CONTEXT_UNAVAILABLE.ToString();
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult InitDeviceContext(string domainGuid, string deviceNumber, bool allSoftphoneCallAndAnswerFromCaller = false, TWS_Database.CContact userFound = null)
        {

            // Finds the device in the given domain and copies its protocol fields. It then binds
            // the user: either the one passed in or the first contact whose phone number matches
            // the device number. When neither exists, an earlier Contact is kept. Unlike the other
            // overload, it always chooses ActiveControl again.
            CResult result = new CResult();

            //Permet de récuperer l'ip et le protocole qui sert à identifier le contextes CTI
            CDevice device = CContext.Controllers.Admin.GetDeviceByNumber(deviceNumber, domainGuid);
            if (device != null)
            {
                Protocol = device.Protocole;
                mediaProtocol = device.MediaProtocole;
                PbxLinkGuid = device.PbxLinkGuid;

                //On récupere les infos du user associé
                if (userFound == null)
                {
                    CContact[] _ca = CContext.Controllers.Contacts.GetByPhoneNumber(deviceNumber, domainGuid, true, null);
                    if (_ca != null && _ca.Length != 0)
                    {
                        userFound = _ca[0];
                    }
                }
                if(userFound != null)
                {
                    Contact = userFound;
                }
                if (Contact != null)
                {
                    //On met à jour le device de l'utilisateur en cas de relogin ou changement de l'utilisateur du device
                    defaultDevice = deviceNumber;
                    UserName = Contact.UserInfos.Username;
                    ActiveProfile = CContext.Controllers.User.GetActiveProfile(Contact.Guid);
                    if (ActiveProfile != null)
                    {
                        OutNumber = ActiveProfile.OutNumber;
                    }
                }

                #region "Initialisation du bon monitor"
                try
                {
                    switch (Protocol)
                    {
                        case EProtocol.CSTA:
                            ActiveControl = CcstaMonitors.getControl(domainGuid);
                            break;
                        case EProtocol.TAPI:
                        case EProtocol.CISCO:
                            ActiveControl = MonitorsSecondary.getControl(domainGuid);
                            break;
                        case EProtocol.CTAPWM:
                            ActiveControl = MonitorsTertiary.getControl(domainGuid);
                            break;
                        case EProtocol.XIVO:
                            // This protocol goes through ResolveSipMonitor, which receives empty
                            // user guid and name strings when no contact is known.
                            ActiveControl = ResolveSipMonitor(domainGuid, Contact == null ? "" : Contact.Guid, Contact == null ? "" : UserName, device.Guid, deviceNumber, allSoftphoneCallAndAnswerFromCaller);
                            break;
                        default:
                            ActiveControl = null;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    result.ErrorMessage = EError.ERR_MONITOR_UNAVAILABLE.ToString();
                    ClTrace.WriteLine("InitDeviceContext : ", ex.Message);
                }
                #endregion
            }
            else
            {
                result.ErrorMessage = EError.ERR_DEVICE_UNKNOWN.ToString();
            }
            // Set even when the device was not found, so a later InitContext call on this instance
            // returns early.
            IsContextInitialized = true;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetClientIpAddress0()
        {
            // Reads the caller's address from the current WCF operation, so it must run during a
            // service call.
            OperationContext context = OperationContext.Current;

            MessageProperties prop = context.IncomingMessageProperties;

            RemoteEndpointMessageProperty endpoint =
                prop[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;

            string ipAddress = endpoint.Address;

            // Only an address that begins with the prefix string is resolved through DNS. The
            // first resolved address containing the marker string is returned; otherwise the
            // original address is returned unchanged.
            if (ipAddress.IndexOf("HOST_PREFIX") == 0)
            {
                IPAddress[] addresses = Dns.GetHostAddresses(ipAddress);
                for (int i = 0; i < addresses.Length; i++)
                {
                    if (addresses[i].ToString().IndexOf("ADDRESS_MARKER") > -1)
                    {
                        return addresses[i].ToString();
                    }
                }
                return ipAddress;
            }

            return ipAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetClientIpAddress()
        {
            string ipAddress = String.Empty;

            OperationContext context = OperationContext.Current;

            MessageProperties prop = context.IncomingMessageProperties;

            RemoteEndpointMessageProperty endpoint =
                prop[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;

            ipAddress = endpoint.Address;

            string result = String.Empty;

            foreach (IPAddress ip in Dns.GetHostAddresses(ipAddress))
            {
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    result = ip.ToString();
                    break;
                }
            }

            if (result != string.Empty)
                return result;

            string myHostEntry = Dns.GetHostName();
            foreach (IPAddress ip in Dns.GetHostAddresses(myHostEntry))
            {
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    result = ip.ToString();
                    break;
                }
            }

            return (result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsOutSetEnabled(string userGuid)
        {
            // Returns true only when the user's active profile has OutSet equal to "off"; a
            // missing profile or any other value gives false.
            bool bBrokerApply = false;

            CProfile _profile = CContext.Controllers.User.GetActiveProfile(userGuid);
            if (_profile != null && !string.IsNullOrEmpty(_profile.OutSet) && _profile.OutSet == "off")
            {
                bBrokerApply = true;
            }

            return bBrokerApply;
        }
    }
}
