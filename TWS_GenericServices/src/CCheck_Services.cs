/*
 * Makes sure the server's Windows services are running, as a repeatable task that also runs at
 * start-up. Clean asks ServiceManager for a fixed list of services, then adds more services
 * depending on which configuration rows exist in the database. ServiceManager finds services
 * either by exact name or by prefix, calling Start up to five times with a 2-second poll after
 * each try, and logs whether each one ended up running. A static lock keeps runs of Clean from
 * overlapping. Any exception is logged and ends the current pass, so the services after it are
 * skipped until the next run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using TWS_Constants;
using System.ServiceProcess;
using ServiceControl;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CCheck_Services : CTask
    {
        /// <summary>
        /// Static lock shared by every instance of the task, so two passes never check services at
        /// the same time.
        /// </summary>
        static object Obj = new object();

        public override bool IsRepeatable { get { return true; } }

        public override bool LaunchOnStarted { get { return true; } }

        /// <summary>
        /// Check that the required services are running.
        /// </summary>
        public override void Clean()
        {
            lock (Obj)
            {
                try
                {

                    CLogger.Info("Start check services...");

                    // These are checked in order and each call blocks. A service that will not
                    // start costs about 10 seconds (5 tries of 2 s) before the next one is
                    // checked. A name that matches no installed service is skipped without
                    // logging.
                    ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Database);
                    ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Web);
                    ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Toolkit);
                    ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Event);
                    ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Script);
                    ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Flash);
                    // Prefix variant: every service whose ServiceName or DisplayName starts with
                    // this constant is checked on its own.
                    ServiceManager.EnsureServicesRunning(TWS_Constants.CTwsWindowsServices.Conference);
                    ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.AppSharing);
                    
                    // Media is only ensured when at least one CBotsGroup row exists. The later
                    // Count() checks follow the same rule for their own tables.
                    if (CContext.Database.Queryable<CBotsGroup>().Count() > 0)
                    {
                        ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Media);
                    }

                    // PBX types from all CPbxLink rows are de-duplicated before mapping. For
                    // example, rows with types A, A and B pass {A, B}. Each string GetByPbxType
                    // returns is then ensured as a service name.
                    foreach (string _CurrentPbxType in TWS_Constants.CTwsWindowsServices.GetByPbxType(CContext.Database.Queryable<CPbxLink>().Select(
                        (av) => av.PbxType).ToList().Distinct().ToArray()))
                    {
                        ServiceManager.EnsureServiceRunning(_CurrentPbxType);
                    }
                    
                    if (CContext.Database.Queryable<CDirectoryServerIntelligate>().Count() > 0)
                    {
                        ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Atns);
                    }

                    if (CContext.Database.Queryable<CRecorderConfig>().Count() > 0)
                    {
                        ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Recorder);
                    }

                    if (CContext.Database.Queryable<CTelenorLink>().Count() > 0)
                    {
                        ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Telenor);
                    }

                    if (CContext.Database.Queryable<CDirectoryServerA5000>().Count() > 0)
                    {
                        ServiceManager.EnsureServiceRunning(TWS_Constants.CTwsWindowsServices.Browser);
                    }

                    CLogger.Info("Check services ended");
                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown, so the task stays scheduled. Any
                    // services after the failing step are not checked in this pass.
                    CLogger.Error(ex);
                }
            }
        }
    
        public override string GetTime()
        {
            return null;
        }
    }
}

namespace ServiceControl
{
    internal class ServiceManager
    {
        /// <summary>
        /// Holds the latest snapshot from GetServices(). It is replaced on every lookup, so each
        /// check sees current state.
        /// </summary>
        static ServiceController[] myServices = null;

        // Attributes
        private string serviceDisplayname;
        private ServiceController serviceController;

        /// <summary>
        /// Takes a new snapshot of all services on the machine and caches it in myServices.
        /// </summary>
        public static ServiceController[] GetServices()
        {
            myServices = ServiceController.GetServices();

            return myServices;
        }

        /// <summary>
        /// Uses a case-sensitive StartsWith on either name, so one prefix can match several
        /// services. If nothing matches, the result is an empty array.
        /// </summary>
        private static ServiceManager[] GetServices(string Name)
        {
            ServiceController[] parServices = GetServices().Where(
                d => d.ServiceName.StartsWith(Name) || d.DisplayName.StartsWith(Name)).ToArray();

            List<ServiceManager> checkServices = new List<ServiceManager>();
            if (parServices != null)
            {
                foreach (ServiceController svc in parServices)
                {
                    ServiceManager check = new ServiceManager();
                    check.serviceDisplayname = svc.ServiceName;
                    check.serviceController = svc;
                    checkServices.Add(check);
                }
            }

            return checkServices.ToArray();
        }

        private static ServiceManager GetService(string Name)
        {
            // This is an exact match on either name. SingleOrDefault returns null when nothing
            // matches. It throws if two services match, for example when one's ServiceName equals
            // another's DisplayName, and that exception ends Clean's pass.
            ServiceController parServices = GetServices().SingleOrDefault(
                d => d.ServiceName == Name || d.DisplayName == Name);

            if (parServices != null)
            {
                return new ServiceManager()
                {
                    serviceDisplayname = parServices.ServiceName,
                    serviceController = parServices
                };
            }
            return null;
        }

        public static void EnsureServicesRunning(string Name)
        {
            ServiceManager[] Services = GetServices(Name);
            if (Services != null)
            {
                foreach (ServiceManager _Service in Services)
                {
                    TWS_Logger.CLogger.Info(_Service.serviceDisplayname + " Waiting until service becomes ready");

                    // The loop makes at most five attempts and stops as soon as the status reads
                    // Running. Start is skipped while the service is StartPending, so a service
                    // that is already starting is only polled. Exceptions from Start are ignored,
                    // so a service that cannot start just uses up the attempts.
                    for (int i = 5; _Service.serviceController.Status != System.ServiceProcess.ServiceControllerStatus.Running && i > 0; i--)
                    {
                        try
                        {
                            if (_Service.serviceController.Status != ServiceControllerStatus.StartPending) _Service.serviceController.Start();
                        }
                        catch
                        {
                        }
                        // ServiceController caches Status, so without Refresh the loop would keep
                        // reading the value from before Start.
                        _Service.serviceController.Refresh();
                        System.Threading.Thread.Sleep(2000);
                    }
                    // A failed start is only logged at Info level. Nothing is thrown, so the
                    // caller goes on to the next service.
                    if (_Service.serviceController.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        TWS_Logger.CLogger.Info(_Service.serviceDisplayname + " Service NOT is running");
                    }
                    else
                    {
                        TWS_Logger.CLogger.Info(_Service.serviceDisplayname + " Service is running");
                    }

                }
            }
        }

        /// <summary>
        /// Unlike the prefix variant, the "waiting" message is only logged when the service was not
        /// running on entry. A name that matches nothing is skipped without logging.
        /// </summary>
        public static void EnsureServiceRunning(string Name)
        {
            ServiceManager Service = GetService(Name);
            if (Service != null)
            {
                if (Service.serviceController.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    TWS_Logger.CLogger.Info(Service.serviceDisplayname + " Waiting until service becomes ready");
                }
				for (int i = 5; Service.serviceController.Status != System.ServiceProcess.ServiceControllerStatus.Running && i > 0; i--)
                {
                    try
                    {
                        if (Service.serviceController.Status != ServiceControllerStatus.StartPending) Service.serviceController.Start();
                    }
                    catch
                    {
                    }
					// Refresh is needed here too, or the loop condition would never see the new
					// status.
					Service.serviceController.Refresh();
                    System.Threading.Thread.Sleep(2000);
                }
				if (Service.serviceController.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    TWS_Logger.CLogger.Info(Service.serviceDisplayname + " Service NOT is running");
                }
                else
                {
                    TWS_Logger.CLogger.Info(Service.serviceDisplayname + " Service is running");
                }
            }
        }
    }
}
