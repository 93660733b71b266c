/*
 * Runs one of several front ends for a telephony provider and routes calls to the object that
 * serves it. StartFreeswitchProvider starts a FreeswitchProvider in a background task. The
 * Yealink, Welralin and Android configuration methods instead host a WCF web HTTP service on the
 * port from m_pbxLink, and a MyInstanceProvider supplies that service's instance. The
 * configuration methods store that instance provider in m_MyInstanceProvider and the service host
 * in pobjSrv, so they must run before the matching Stop methods and before the methods that
 * delegate by type test. A TCP accept loop starts a background thread for each client; that thread
 * parses SIP messages from the stream until m_Status becomes PROVIDER_STATUS_STOP, and its final
 * call passes "SendBye".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.IO;
using System.Runtime.CompilerServices;

using Unigone.Utils;
using Unigone.Asn1RT;
using Unigone.SipAPI.Sip;
using Unigone.SipAPI.Sip.Parser;
using Unigone.SipAPI.Sip.Message;

using TWS_Constants;
using TWS_Interfaces;
using SelleNia;
using TWS_Logger;
using Prironor.Trace;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Telvirex.TWS.Server.CTI
{
    public partial class CProvider : CGenericProvider, IGenericProvider, IProvider
    {
        /// <summary>
        /// Created by StartFreeswitchProvider and stopped by StopFreeswitchProvider; the same
        /// object is wrapped in m_MyInstanceProvider.
        /// </summary>
        private FreeswitchProvider m_FSProvider;
        /// <summary>
        /// Created alongside m_FSProvider and cancelled first in StopFreeswitchProvider; this file
        /// does not pass its token to any call.
        /// </summary>
        private CancellationTokenSource m_FSCancellationTokenSource;
        /// <summary>
        /// WCF host built by whichever phone configuration method ran last; the matching Stop
        /// method closes it.
        /// </summary>
        private ServiceHost pobjSrv;
        /// <summary>
        /// Holds the object that serves the active front end; TranslateAndSendPDU, SendHTTPPDU and
        /// the getMy* methods get that object through GetInstance().
        /// </summary>
        private MyInstanceProvider m_MyInstanceProvider;
        private MyInitializer m_MyInitializer;
        /// <summary>
        /// Overwritten by MyGetInstance each time an instance context is created, so it holds only
        /// the most recent one.
        /// </summary>
        private InstanceContext instanceContext;
        protected long m_InvokeID;
        private IEncoder m_Encoder;
        private IEncoder m_SecondaryEncoder;
        private BerEncoder m_BerEncoder;
        private AutoResetEvent m_ReceiveEvent;
        private AutoResetEvent m_SendEvent;
        private object m_SyncRoot;
        public int auditTimer;
        public int lastTimer;
        private Queue m_ReceiveQueue;
        private int m_ReceiveQueueCount;
        private Queue m_SendQueue;
        private int m_SendQueueCount;
        /// <summary>
        /// Created per connection in ReceivePduFormYealink when parser debugging is on; a later
        /// connection replaces it.
        /// </summary>
        private CParserExceptionTrace parserException;
        private CParserTrace parserTrace;
        /// <summary>
        /// Reread from the EPARAM_SIP_PARSER_DEBUG_MODE parameter (default false) each time a
        /// receive thread starts.
        /// </summary>
        private bool m_IsParserDebugEnabled;
        private byte[] m_ReceiveBuffer;
        private int m_ReceiveBufferLength;
        private ExtendedXerEncoder m_XerEncoder;
        private ExtendedXerEncoder m_XerEncoderEd3;
        private ExtendedXerEncoder m_XerEncoderEd4;
        private ExtendedXerEncoder m_XerEncoderEd5;
        private ExtendedXerDecoder m_XerDecoder;
        /// <summary>
        /// Provider-level parser that receives the debug listeners; each connection parses with its
        /// own local SIPParser.
        /// </summary>
        private SIPParser m_SipParser;
        private object m_DialogLock;
        private SortedList<string, CSipCSTADialog> m_SortedDialogs;
        private SIPRequest m_LastSipRequest;
        private ConcurrentDictionary<string, CSipCSTADialog> m_Dialogs;
        private Thread m_AcceptThread;
        /// <summary>
        /// Lock object for printHttpProviderMessage; it must be non-null before the first call,
        /// because lock(null) throws.
        /// </summary>
        private object DataSend;
        /// <summary>
        /// Incremented once per entry that printHttpProviderMessage has written and closed.
        /// </summary>
        private int invokeIDMessage;
        private int m_SipCSeq;
        private int m_DialogCounter;
        private string m_LocalAddress;
        private string m_RemoteAddress;
        private static int s_InstanceCount;
        /// <summary>
        /// XML declaration that names UTF-8, ending in CRLF so the document body starts on the next
        /// line.
        /// </summary>
        public const string xmlHeaderUTF8 = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n";
        /// <summary>
        /// XML declaration without an encoding attribute, also ending in CRLF.
        /// </summary>
        public const string xmlHeader = "<?xml version=\"1.0\"?>\r\n";

        // ==================================================================================
        // Start Freeswitch provider
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartFreeswitchProvider()
        {
            // Constructs the provider, a token source and an instance provider around it. Start
            // then runs on a thread-pool task with the link's IP, port, password and an empty
            // string, so this method returns without waiting for it. An exception thrown inside
            // the task stays on the task; this catch only covers construction and scheduling.
            try
            {
                //Create a new instance of the FreeswitchProvider class
                m_FSProvider = new FreeswitchProvider(this);
                //Create a new CancellationTokenSource object
                m_FSCancellationTokenSource = new CancellationTokenSource();
                //create MyInstanceProvider
                m_MyInstanceProvider = new MyInstanceProvider(this, m_FSProvider);
                //start a Task 
                Task.Run(() => m_FSProvider.Start(m_pbxLink.Ip, m_pbxLink.Port, m_pbxLink.Password, string.Empty));
            }
            catch (Exception)
            {
            }
        }

        // ==================================================================================
        // Stop Provider
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopFreeswitchProvider()
        {
            //Request cancellation
            m_FSCancellationTokenSource.Cancel();
            // Cancels first, then stops. The method needs StartFreeswitchProvider to have run, or
            // both fields are null and the call throws.
            m_FSProvider.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long TranslateAndSendPDU(object objPdu)
        {
            // Stays 0 for every PBX type except PBX_FREESWITCH.
            long Retour = 0;

            switch (m_pbxType)
            {
                case EPbxType.PBX_FREESWITCH:
                    // The `as` cast gives null if the served instance is not a FreeswitchProvider;
                    // otherwise the provider's own return value is passed back.
                    Retour = (m_MyInstanceProvider.GetInstance() as FreeswitchProvider).TranslateAndSendPDU(objPdu);
                    break;
            }
            return (Retour);
        }

        // ==================================================================================
        //	getBinding()
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.ServiceModel.Channels.Binding GetBinding()
        {
            // WSHttpBinding with SecurityMode.None applies neither transport nor message security.
            return (new WSHttpBinding(SecurityMode.None));
        }


        //==========================================================================================
        //
        //==========================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void printHttpProviderMessage(string mess, string inout)
        {
            // Serializes writers, because concurrent calls would otherwise open and append to the
            // same daily file at once.
            lock (DataSend) // avoid any concurrent print
            {
                // The file lives in the application base directory and is named "data", then the
                // short date with slashes turned into dashes so it is a valid file name, then
                // "_HttpMessages.txt". The result is one file per day, named in the current
                // culture's date format.
                try
                {
                    // Get the path of the executable file that started the application
                    string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\" + "data" +
                                    DateTime.Now.ToShortDateString().Replace("/", "-") +
                                     "_HttpMessages.txt";

                    // Open logfile and position cursor at end
                    TextWriter writer;
                    // Creates the day's file on the first message and appends to it afterwards.
                    if (!File.Exists(fileName))
                    {
                        writer = System.IO.File.CreateText(fileName);
                    }
                    else
                    {
                        writer = System.IO.File.AppendText(fileName);
                    }

                    writer.WriteLine("------------------ ");
                    // Header line with the current time, its milliseconds and the message length;
                    // a null mess throws here and ends up in the catch, which only traces it.
                    writer.WriteLine("{0} {1} {2} %06X {3}", DateTime.Now, DateTime.Now.Millisecond, mess.Length, m_szId, inout);
                    writer.WriteLine("------------------ ");
                    writer.WriteLine(mess);

                    // Close resources
                    writer.Close();
                    // Reached only when every write and the close succeeded.
                    invokeIDMessage++;
                }
                catch (Exception e) { ClTrace.WriteLine(e.Message); }
            }
        }

        // ==================================================================================
        // Yealink device configuration.
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void YealinkConfiguration()
        {
            // Any failure during setup is only traced, and m_Status is left as it was.
            try
            {
                
                m_ProtocolSubType = EProcoleSubType.YEALINK_PHONE;
                string a = "http://" + System.Environment.MachineName + ":" + m_pbxLink.Port.ToString() + "/CTIServer/Polycom";

                pobjSrv = new ServiceHost(typeof(CYealinkProvider), new Uri(a));
                // Empty relative address, so the REST endpoint sits at the base address itself.
                ServiceEndpoint pobjEndPt = pobjSrv.AddServiceEndpoint(typeof(CYealinkProvider), new WebHttpBinding(), "");

                // Turns on the help page and sets JSON as the default reply; automatic selection
                // lets the request's format choose XML or JSON instead.
                pobjEndPt.Behaviors.Add(new WebHttpBehavior()
                {
                    HelpEnabled = true,
                    DefaultOutgoingResponseFormat = WebMessageFormat.Json,
                    AutomaticFormatSelectionEnabled = true,
                });

                // A new CYealinkProvider becomes the served instance, and the same object is kept
                // in m_MyInstanceProvider so SendHTTPPDU and the getMy* methods reach it.
                m_MyInstanceProvider = new MyInstanceProvider(this, new CYealinkProvider());
                // Added as an endpoint behavior before Open, so the host takes its service object
                // from this provider.
                pobjEndPt.Behaviors.Add(m_MyInstanceProvider);

                ServiceMetadataBehavior smb = pobjSrv.Description.Behaviors.Find<ServiceMetadataBehavior>();

                // If not, add one
                if (smb == null)
                    smb = new ServiceMetadataBehavior();

                // Publishes metadata over HTTP GET and exports WS-Policy 1.5.
                smb.HttpGetEnabled = true;
                smb.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
                pobjSrv.Description.Behaviors.Add(smb);

                // Metadata exchange endpoint at <base>/mex, which is the address the next trace
                // line reports.
                pobjSrv.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), "mex");

                ClTrace.WriteLine("CProvider-PolycomConfiguration() Service Provider Ready On : {0}/mex", a);
                // m_Status becomes PROVIDER_STATUS_RUNNING only after Open returns without
                // throwing.
                pobjSrv.Open();
                m_Status = EProviderStatus.PROVIDER_STATUS_RUNNING;

            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CProvider-PolycomConfiguration() {0}", e.Message);
            }
        }

        // ==================================================================================
        // Yealink client shutdown.
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopYealinkConfiguration()
        {
            try
            {
                // Logs the first base address before closing; if no host was built, the null
                // access is caught and traced.
                ClTrace.WriteLine("CProvider-StopPolycomConfiguration() Service Provider Stopped On : {0}", pobjSrv.BaseAddresses[0].AbsoluteUri);
                pobjSrv.Close();
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CProvider-StopPolycomConfiguration() {0}", e.Message);
            }
        }


        // ==================================================================================
        // Welralin device configuration.
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WelralinConfiguration()
        {
            try
            {
                // Same hosting sequence as YealinkConfiguration, with the WELRALIN_PHONE subtype
                // and the /CTIServer/Welralin path.
                m_ProtocolSubType = EProcoleSubType.WELRALIN_PHONE;
                string a = "http://" + System.Environment.MachineName + ":" + m_pbxLink.Port.ToString() + "/CTIServer/Welralin";

                // The Welralin host and endpoint use the CYealinkProvider contract type, but the
                // instance served is a CWelralinPhoneProvider.
                pobjSrv = new ServiceHost(typeof(CYealinkProvider), new Uri(a));
                ServiceEndpoint pobjEndPt = pobjSrv.AddServiceEndpoint(typeof(CYealinkProvider), new WebHttpBinding(), "");

                pobjEndPt.Behaviors.Add(new WebHttpBehavior()
                {
                    HelpEnabled = true,
                    DefaultOutgoingResponseFormat = WebMessageFormat.Json,
                    AutomaticFormatSelectionEnabled = true,
                });

                //Create the instance provider object with specified arguments.
                m_MyInstanceProvider = new MyInstanceProvider(this, new CWelralinPhoneProvider());
                // m_MyInstanceProvider now serves the CWelralinPhoneProvider, which the getMy*
                // type tests pick up.
                pobjEndPt.Behaviors.Add(m_MyInstanceProvider);

                //Add the behavior to the behavior collection of the service.
                ServiceMetadataBehavior smb = pobjSrv.Description.Behaviors.Find<ServiceMetadataBehavior>();

                // If not, add one
                if (smb == null)
                    smb = new ServiceMetadataBehavior();

                smb.HttpGetEnabled = true;
                smb.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
                pobjSrv.Description.Behaviors.Add(smb);

                pobjSrv.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), "mex");

                ClTrace.WriteLine("CProvider-Welralin() Service Provider Ready On : {0}/mex", a);
                pobjSrv.Open();
                // Set only after the host has opened.
                m_Status = EProviderStatus.PROVIDER_STATUS_RUNNING;

            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CProvider-WelralinConfiguration() {0}", e.Message);
            }
        }

        // ==================================================================================
        // Welralin client shutdown.
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopWelralinPhoneConfiguration()
        {
            try
            {
                // Closes whichever host pobjSrv currently refers to.
                ClTrace.WriteLine("CProvider-StopWelralinPhoneConfiguration() Service Provider Stopped On : {0}", pobjSrv.BaseAddresses[0].AbsoluteUri);
                pobjSrv.Close();
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CProvider-StopWelralinPhoneoConfiguration() {0}", e.Message);
            }
        }

        // ==================================================================================
        // Android client device configuration.
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AndroidConfiguration()
        {
            try
            {
                // Same hosting sequence, with the ANDROID_CHROME subtype and the
                // /CTIServer/Android path; the service and endpoint contract here is
                // CAndroidPhoneProvider itself.
                m_ProtocolSubType = EProcoleSubType.ANDROID_CHROME;
                string a = "http://" + System.Environment.MachineName + ":" + m_pbxLink.Port.ToString() + "/CTIServer/Android";

                pobjSrv = new ServiceHost(typeof(CAndroidPhoneProvider), new Uri(a));

                ServiceEndpoint pobjEndPt = pobjSrv.AddServiceEndpoint(typeof(CAndroidPhoneProvider), new WebHttpBinding(), "");
                // Unlike the Yealink and Welralin endpoints, this one also sets
                // FaultExceptionEnabled.
                pobjEndPt.Behaviors.Add(new WebHttpBehavior()
                {
                    HelpEnabled = true,
                    DefaultOutgoingResponseFormat = WebMessageFormat.Json,
                    AutomaticFormatSelectionEnabled = true,
                    FaultExceptionEnabled = true
                });

                //Create the instance provider object with specified arguments.  
                m_MyInstanceProvider = new MyInstanceProvider(this, new CAndroidPhoneProvider());
                // The CAndroidPhoneProvider handed to the instance provider is the object the
                // getMy* methods reach.
                pobjEndPt.Behaviors.Add(m_MyInstanceProvider);

                //Add the behavior to the behavior collection of the service.
                ServiceMetadataBehavior smb = pobjSrv.Description.Behaviors.Find<ServiceMetadataBehavior>();

                // If not, add one
                if (smb == null)
                    smb = new ServiceMetadataBehavior();

                smb.HttpGetEnabled = true;
                smb.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
                pobjSrv.Description.Behaviors.Add(smb);

                // Exception details are kept out of faults for Android clients, so internal
                // server error details do not reach the client. A behaviour that is already
                // present is updated rather than added a second time.
                ServiceDebugBehavior sdb = pobjSrv.Description.Behaviors.Find<ServiceDebugBehavior>();
                if (sdb == null)
                {
                    // if not, add one
                    sdb = new ServiceDebugBehavior();
                    sdb.IncludeExceptionDetailInFaults = false;
                    pobjSrv.Description.Behaviors.Add(sdb);
                }
                else
                {
                    // make sure setting are correct
                    sdb.HttpHelpPageEnabled = true;
                    // HttpHelpPageEnabled is set only when a debug behavior already existed; a
                    // newly created one keeps its default.
                    sdb.IncludeExceptionDetailInFaults = false;
                }

                pobjSrv.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), "mex");

                ClTrace.WriteLine("CProvider-Android() Service Provider Ready On : {0}/mex", a);
                pobjSrv.Open();
                // The provider counts as running only after the host opened.
                m_Status = EProviderStatus.PROVIDER_STATUS_RUNNING;

            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CProvider-AndroidChromeConfiguration() {0}", e.Message);
            }
        }

        // ==================================================================================
        // Android client shutdown.
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopAndroidChromeConfiguration()
        {
            try
            {
                // A failure while closing is traced and not thrown further.
                ClTrace.WriteLine("CProvider-StopAndroidChromeConfiguration() Service Provider Stopped On : {0}", pobjSrv.BaseAddresses[0].AbsoluteUri);
                pobjSrv.Close();
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("CProvider-StopAndroidChromeConfiguration() {0}", e.Message);
            }
        }

        // ==================================================================================
        // Callback asynchrone
        // ==================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MyGetInstance(object sender, InstanceContextCreatedEventArgs arg)
        {
            // Handler for instance-context creation; it prints the context's hash code and keeps
            // the latest context in instanceContext.
            Console.WriteLine("Instance context count is 1 : {0}", arg.InstanceContext.GetHashCode());
            instanceContext = arg.InstanceContext;
        }

        //==========================================================================================
        //
        //==========================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public override long SendHTTPPDU(string device, object objPdu, string user, string password)
        {
            // Only PBX_YEALINK_IP_PHONE forwards to the CYealinkProvider; the delegate's result is
            // not used, and every path returns 0.
            switch (m_pbxType)
            {
                case EPbxType.PBX_YEALINK_IP_PHONE:
                    (m_MyInstanceProvider.GetInstance() as CYealinkProvider).SendHTTPPDU(device, objPdu, user, password);
                    return (0);
            }
            return (0);

        }

        //==========================================================================================
        //
        //==========================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getMyHTTPAddress(string device)
        {
            // Tests the served instance's type in the order Yealink, Welralin, Android and calls
            // GetInstance again for the cast. It returns null when none matches and needs
            // m_MyInstanceProvider to be set.
            if ((m_MyInstanceProvider.GetInstance() is CYealinkProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CYealinkProvider).getMyHTTPAddress(device);
            }
            if ((m_MyInstanceProvider.GetInstance() is CWelralinPhoneProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CWelralinPhoneProvider).getMyHTTPAddress(device);
            }
            if ((m_MyInstanceProvider.GetInstance() is CAndroidPhoneProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CAndroidPhoneProvider).getMyHTTPAddress(device);
            }

            return null;
        }

        //==========================================================================================
        //
        //==========================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int getMyVersion(string device)
        {
            // Same type dispatch as getMyHTTPAddress; when no phone provider is served, the
            // version is 1.
            if ((m_MyInstanceProvider.GetInstance() is CYealinkProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CYealinkProvider).getMyVersion(device);
            }
            if ((m_MyInstanceProvider.GetInstance() is CWelralinPhoneProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CWelralinPhoneProvider).getMyVersion(device);
            }
            if ((m_MyInstanceProvider.GetInstance() is CAndroidPhoneProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CAndroidPhoneProvider).getMyVersion(device);
            }

            return 1;
        }

        //==========================================================================================
        //
        //==========================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int getCallNumber(string device, string callid)
        {
            // Same type dispatch; when no phone provider is served, the call number is 0.
            if ((m_MyInstanceProvider.GetInstance() is CYealinkProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CYealinkProvider).getCallNumber(device, callid);
            }
            if ((m_MyInstanceProvider.GetInstance() is CWelralinPhoneProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CWelralinPhoneProvider).getCallNumber(device, callid);
            }
            if ((m_MyInstanceProvider.GetInstance() is CAndroidPhoneProvider))
            {
                return (m_MyInstanceProvider.GetInstance() as CAndroidPhoneProvider).getCallNumber(device, callid);
            }

            return 0;
        }

        //==========================================================================================
        //
        //==========================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AcceptYealinkClientThread(object _gn)
        {
            // Static so it can be a ParameterizedThreadStart target; the CProvider comes in as the
            // object argument.
            myTcpClient tcpCli;
            CProvider pr = _gn as CProvider;

            ClTrace.WriteLine("AcceptPolycomClientThread()");
            // Accepts connections without end; the first exception, for example from AcceptSocket
            // once the listener stops, breaks the loop.
            while (true)
            {
                ClTrace.WriteLine("AcceptPolycomClientThread()");
                try
                {
                    // Create New Socket for New connection.
                    Socket soc = pr.tcpUaCSTAListener.AcceptSocket();
                    // Each accepted socket is wrapped in its own myTcpClient, which then carries
                    // its receive thread.
                    tcpCli = new myTcpClient(soc);

                    // Retrieve the port used to accept client connections
                    pr.localEndPoint = (IPEndPoint)tcpCli.Client.LocalEndPoint;

                    // Written after localEndPoint was replaced, so the shared field always
                    // reflects the newest connection.
                    ClTrace.WriteLine("AcceptPolycomClientThread() : Connected to {0} from {1}", soc.LocalEndPoint.ToString(), soc.RemoteEndPoint.ToString());
                    tcpCli.myThread = new Thread(new ParameterizedThreadStart(pr.ReceivePduFormYealink));
                    // Background thread, so open connections do not keep the process alive.
                    tcpCli.myThread.IsBackground = true;
                    tcpCli.myThread.Start(tcpCli);
                }
                catch (Exception e)
                {
                    ClTrace.WriteLine("AcceptPolycomClientThread() : Exception = > {0}", e.Message);
                    break;
                }
            }
            ClTrace.WriteLine("AcceptPolycomClientThread() : Exit");
        }

        //==========================================================================================
        //
        //==========================================================================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReceivePduFormYealink(object _tcpClient)
        {
            // Runs once per connection on its own thread, started by AcceptYealinkClientThread
            // with the myTcpClient as argument.
            SIPMessage sipMsg;

            NetworkStream serverStream = null;
            myTcpClient tcpClt = _tcpClient as myTcpClient;

            SIPParser parser = new SIPParser();
            // A 16 * 1024 = 16384-byte parse buffer and input buffer for each connection; the
            // parser is local, so threads do not share parse state.
            parser.setBufferCapacity(16 * 1024);
            parser.setInputBufferCapacity(16 * 1024);

            if (tcpClt != null)
            {
                serverStream = tcpClt.GetStream();
            }

            m_IsParserDebugEnabled = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(TWS_Constants.EParameters.EPARAM_SIP_PARSER_DEBUG_MODE, false);
            // Setup the parser exception listener
            if (m_IsParserDebugEnabled)
            {
                // Both trace listeners are named after the client's remote endpoint and are
                // attached to m_SipParser.
                parserException = new CParserExceptionTrace(tcpClt.Client.RemoteEndPoint.ToString(), m_IsParserDebugEnabled);
                parserTrace = new CParserTrace(tcpClt.Client.RemoteEndPoint.ToString(), m_IsParserDebugEnabled);
                m_SipParser.setExceptionListener((SIPParserExceptionListener)parserException);
                m_SipParser.setExceptionListener((SIPParserTraceListener)parserTrace);
            }

            ClTrace.WriteLine("ReceivePduFormPolycom() : Start Receiving Thread... ");

            // m_Status is checked once per parsed message, so a parse blocked on the stream delays
            // the exit. Every break reaches the "SendBye" call after the loop.
            while (m_Status != EProviderStatus.PROVIDER_STATUS_STOP)
            {
                // A null client returns at once, skipping the "SendBye" step.
                if (tcpClt == null)
                {
                    return;
                }

                // A disconnected client leaves the loop and goes to the "SendBye" step.
                if (!tcpClt.Connected)
                {
                    ClTrace.WriteLine("ReceivePduFormPolycom() : tcpClt.Connected = false");
                    break;
                }
               
                try
                {
                    // Parse Incoming request ...
                    sipMsg = parser.parse(serverStream);

                    // Any message that is not a SIPRequest is traced as a SIPResponse through its
                    // status code.
                    if (sipMsg is SIPRequest)
                    {
                        ClTrace.WriteLine("ReceivePduFormPolycom() : Receive {0} from {1} in {2}",
                                          ((sipMsg as SIPRequest).getMethod()),
                                          ((sipMsg as SIPMessage).getFrom()).getAddress().getURI(),
                                          tcpClt.Client.RemoteEndPoint.ToString(),
                                          localEndPoint.ToString()
                                          );
                    }
                    else
                    {
                        ClTrace.WriteLine("ReceivePduFormPolycom() : Receive {0} from {1} in {2}",
                                          ((sipMsg as SIPResponse).getStatusCode()),
                                          ((sipMsg as SIPMessage).getFrom()).getAddress().getURI(),
                                          tcpClt.Client.RemoteEndPoint.ToString(),
                                          localEndPoint.ToString()
                                          );
                    }

                    // The client is passed along so the handler can reply on the same connection.
                    OnReceiveSipMessageFromYealinkClient(sipMsg, tcpClt);
                }
                catch (ThreadAbortException taex)
                {
                    // Thread abort, socket, IO and index errors each end the connection's loop.
                    TraceReceiveException(taex, "Thread - caught ThreadAbortException - break ");
                    break;
                }
                catch (SocketException sex)
                {
                    TraceReceiveException(sex, "ReceivePduFormPolycom socket exception :");
                    break;
                }
                catch (IOException ioex)
                {
                    TraceReceiveException(ioex, "ReceivePduFormPolycom IO exception :");
                    break;
                }
                catch (IndexOutOfRangeException outex)
                {
                    TraceReceiveException(outex, "ReceivePduFormPolycom index out of range exception : ");
                    break;
                }
                catch (Exception wex)
                {
                    // Any other exception goes to the event log with its source and stack trace;
                    // the loop continues and parses the next message from the same stream.
                    ClTraceEvt.WriteEvt("{0}\nSource =>{1}\n{2}\n", System.Diagnostics.EventLogEntryType.Error, wex.Message, wex.Source, wex.StackTrace);
                    TraceReceiveException(wex, "ReceivePduFormPolycom exception ");
                }
            }

            /// Break connection to client
            OnReceiveSipMessageFromYealinkClient("SendBye", tcpClt);

            // Reached after the "SendBye" hand-off, whichever exit ended the loop.
            ClTrace.WriteLine("ReceivePduFormPolyCom() : Thread End ... ");
        }
    } // CProvider
} // namespace
