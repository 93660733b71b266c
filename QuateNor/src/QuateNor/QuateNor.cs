/*
 * Hosts the SOAP listener either as a Windows service or as a console program, the latter when run
 * interactively or on Mono. Main first registers an unhandled-exception logger. It then either
 * calls OnStart directly and waits for Enter before calling OnStop, or hands the instance to
 * ServiceBase.Run. OnStart initialises CFactory first and then opens a MessagingServer on the
 * configured TCP port, with MyHttpServiceFactory supplying the per-connection handlers.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceProcess;
using Telvirex.TWS.Common;
using System.Configuration;
using Prironor.Trace;
using Griffin.Networking;
using Griffin.Networking.Servers;
using Griffin.Networking.Messaging;

using Griffin.Networking.Protocol.Http;
using Griffin.Networking.Protocol.Http.Protocol;
using TWS_Factory;
using SelleNia;

namespace QuateNor
{
    internal class QuateNor : ServiceBase
    {
        public QuateNor()
        {
            InitializeComponent();
        }

        public static void Main(string[] args)
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Registered before anything else runs, so failures thrown during OnStart are also
            // traced.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

            QuateNor _service = new QuateNor();
            // Type.GetType("Mono.Runtime") is non-null only under the Mono runtime, so Mono always
            // uses the console path, even when not interactive.
            if (Environment.UserInteractive || Type.GetType("Mono.Runtime") != null)
            {
                _service.OnStart(null);
                Console.WriteLine("Waiting...");
                // Blocks until Enter is pressed; the listener keeps serving requests meanwhile.
                Console.ReadLine();
                _service.OnStop();
            }
            else
            {
                Run(_service);
            }
        }

        /// <summary>
        /// Logs the message to the trace and both the message and the stack trace to the event log
        /// as errors. The process is not kept alive here.
        /// </summary>
        public static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            ClTrace.WriteLine("UnhandledExceptionEvent() -> Exception - {0}", e.Message);
            ClTraceEvt.WriteEvt("UnhandledExceptionEvent() -> Exception - {0}", System.Diagnostics.EventLogEntryType.Error, e.Message);
            ClTraceEvt.WriteEvt("UnhandledExceptionEvent() -> ExceptionStack - {0}", System.Diagnostics.EventLogEntryType.Error, e.StackTrace);
        }

        protected override void OnStart(string[] args)
        {
            CFactory.Init();

            // TCP port for HTTP messages from SOAP requests
            int nTcpPortNumber = int.Parse(ConfigurationManager.AppSettings["tcpPort"]);
            var server = new MessagingServer(
            new MyHttpServiceFactory(),
            new MessagingServerConfiguration(
                new HttpMessageFactory()));
            // Binding to IPAddress.Any accepts connections on every local interface.
            server.Start(new IPEndPoint(IPAddress.Any, nTcpPortNumber));
            
            PBX_Directories pbxDir = new PBX_Directories("127.0.0.1");
        }// mthd

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets the name under which the service control manager knows this service.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "QuateNor";
        }

        #endregion

    }
}
