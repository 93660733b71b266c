/*
 * Starts and stops Windows services by name, records the local admin account as install
 * parameters, and forwards phone queue, intercom, bots and callback group objects to their Save
 * methods. Start and stop scan all installed services, match on either service name or display
 * name, and run the control call inside a CImpersonationHandler scope. Both return 0 when a call
 * was issued, -1 when the last match was not in the needed state, -404 when nothing matched, and
 * -10 after logging any exception.
 */
using System.Management;
using System.Net;
using System.ServiceProcess;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;
using TWS_Shared;
using System;
using System.Runtime.CompilerServices;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        #region Public methods
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public int StartService(string serviceName)
        {
            try
            {
                // RegistryKey.ToString gives the hive name, so this builds a full path such as
                // HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\Schedule for
                // Registry.GetValue.
                string key = Microsoft.Win32.Registry.LocalMachine + @"\SYSTEM\CurrentControlSet\Services\" + serviceName;
                // Only the "Schedule" service is checked; a Start value of 4 marks it disabled,
                // and 2 is the default when the value is absent. If the whole key is missing,
                // GetValue yields null, the int cast throws, and the method returns -10.
                if (serviceName == "Schedule" && (int)Microsoft.Win32.Registry.GetValue(key, "Start", 2) == 4)
                {
                    // WMI's Win32_Service ChangeStartMode switches the disabled service to
                    // automatic so the Start call below is not refused.
                    using (var service = new ManagementObject(new ManagementPath(string.Format("Win32_Service.Name='{0}'", serviceName))))
                    {
                        ManagementBaseObject inParams = service.GetMethodParameters("ChangeStartMode");
                        inParams["StartMode"] = ServiceStartMode.Automatic;
                        service.InvokeMethod("ChangeStartMode", inParams, null);
                    }
                }
                int ret = -404;
                ServiceController[] controllers = ServiceController.GetServices();
                foreach (ServiceController controller in controllers)
                {
                    // There is no break, so every matching service is handled and ret reflects the
                    // last one seen.
                    if (controller.ServiceName == serviceName || controller.DisplayName == serviceName)
                    {
                        ret = -1;
                        if (controller.Status == ServiceControllerStatus.Stopped)
                        {
                            using (new CImpersonationHandler())
                            {
                            // Start only requests the change and does not wait for Running;
                            // Refresh reloads the cached status, so 0 means the request was sent.
                            controller.Start();
                            controller.Refresh();
                            ret = 0;
                        }
                    }
                }
                }
                return ret;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public int StopService(string serviceName)
        {
            try
            {
                int ret = -404;
                ServiceController[] controllers = ServiceController.GetServices();
                foreach (ServiceController controller in controllers)
                {
                    if (controller.ServiceName == serviceName || controller.DisplayName == serviceName)
                    {
                        ret = -1;
                        // Only a Running service is stopped; paused or pending services leave ret
                        // at -1.
                        if (controller.Status == ServiceControllerStatus.Running)
                        {
                            using (new CImpersonationHandler())
                            {
                            controller.Stop();
                            controller.Refresh();
                            ret = 0;
                        }
                    }
                }
                }
                return ret;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SetLocalAdminUser(string username, string domain, string password)
        {
            try
            {
                CContext.Controllers.Parameters.SetValueForInstall(EUser.LocalAdminUser.ToString(), username);
                // A null or empty domain falls back to this machine's host name.
                CContext.Controllers.Parameters.SetValueForInstall(EUser.LocalAdminDomain.ToString(), String.IsNullOrEmpty(domain) ? Dns.GetHostName() : domain);
                CContext.Controllers.Parameters.SetValueForInstall(EUser.LocalAdminPassword.ToString(), password);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; values written before the failing call stay
                // saved.
                CLogger.Error(ex);
            }
        }
        #endregion

        #region Private members
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void PersistPhoneQueue(CPhoneQueue phoneQueueT)
        {
            // Each Persist method passes its argument unchanged to the matching Save method.
            SavePhoneQueue(phoneQueueT);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void PersistIntercomGroup(CIntercomGroup intercom)
        {
            SaveIntercomGroup(intercom);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void PersistBotsGroup(CBotsGroup botsGroup)
        {
            SaveBotsGroup(botsGroup);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void PersistCallbackGroup(CCallbackGroup callbackGroup)
        {
            SaveCallbackGroup(callbackGroup);
        }
        #endregion
    }
}
