/*
 * Passes each call-history record to every plug-in DLL found in the Exports folder under the
 * configured path. A single shared instance rescans that folder on each Export call, creates one
 * RemoteExportProxy per DLL path on first sight and reuses it afterwards. Each proxy loads its
 * assembly, creates and caches one instance of the first exported type implementing
 * IGenericExportCallLog, and runs its Export on a background task. Failures are logged and never
 * reach the caller, and one plug-in's failure does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TWS_Logger;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    public class CGenericExportCallLog
    {
        /// <summary>
        /// Created lazily with double-checked locking; syncRoot also guards map and serializes
        /// every Export call.
        /// </summary>
        private static CGenericExportCallLog instance;
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Keyed by the full path returned by the directory scan, so a file is loaded once while a
        /// renamed or moved copy counts as a new plug-in.
        /// </summary>
        private static Dictionary<string, ExportProxy.RemoteExportProxy> map = new Dictionary<string, ExportProxy.RemoteExportProxy>();

        public static CGenericExportCallLog Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new CGenericExportCallLog();
                    }
                }
                return instance;
            }
        }

        private CGenericExportCallLog()
        {
        }

        /// <summary>
        /// method that export callHistory </summary>
        /// <parameter name="callHistory">data of call</parameter>
        /// <parameter name="genericElement">object used for ThirdParty export</parameter>
        public void Export(CCallHistory callHistory, object genericElement = null)
        {
            try
            {
                // Holding the lock for the whole loop keeps concurrent callers from creating two
                // proxies for one path.
                lock (syncRoot)
                {
                    CLogger.Info("[CGenericExportCallLog.Export] coucou");
                    foreach (string assembly in GetExportedAssemblies())
                    {
                        try
                        {
                            if (!map.ContainsKey(assembly))
                            {
                                CLogger.Info("[CGenericExportCallLog.Export] AppDomain creation with assembly : " + assembly);

                                // The proxy is created by type name in the current AppDomain, so
                                // plug-in assemblies load into the same domain as this code.
                                ExportProxy.RemoteExportProxy loader =
                                    (ExportProxy.RemoteExportProxy)AppDomain.CurrentDomain.CreateInstanceAndUnwrap(typeof(ExportProxy.RemoteExportProxy).Assembly.FullName,
                                    typeof(ExportProxy.RemoteExportProxy).FullName);

                                loader.LoadAssembly(assembly);
                                // The path is added only after LoadAssembly succeeds, so a file
                                // that failed to load is tried again on the next Export call.
                                map.Add(assembly, loader);

                                CLogger.Info("[CGenericExportCallLog.Export] Load assembly [" + assembly + "] in new AppDomain is End.");
                            }

                            // ExportAsync returns once the work is queued, so the loop does not
                            // wait for any plug-in to finish.
                            map[assembly].ExportAsync(callHistory, genericElement);
                        }
                        catch (Exception ex)
                        {
                            // A file that cannot be loaded is skipped; the other plug-ins still export.
                            CLogger.Error(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside a single plug-in are logged here and never propagate to
                // the caller.
                CLogger.Error(ex);
            }
        }

        private string[] GetExportedAssemblies()
        {
            List<String> objects = new List<String>();

            try
            {
                // A missing folder is created, so the scan yields zero plug-ins instead of
                // failing; an I/O error is logged and returns the paths gathered so far.
                string dir = System.IO.Path.Combine(SelleNia.CContext.ConfigPath, "Exports");
                CLogger.Info("[CGenericExportCallLog.Export] Directory: " + dir + " exists? ");
                if (!System.IO.Directory.Exists(dir))
                    System.IO.Directory.CreateDirectory(dir);

                foreach (var file in System.IO.Directory.GetFiles(dir, "*.dll"))
                {
                    if (!String.IsNullOrWhiteSpace(file))
                    {
                        CLogger.Info(file + " is added to DLLs List");
                        objects.Add(file);
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            CLogger.Info(objects.Count + " Exports plugins found! ");
            return objects.ToArray();
        }
    }
}

namespace ExportProxy
{
    internal class RemoteExportProxy : MarshalByRefObject
    {
        System.Reflection.Assembly assembly;
        TWS_Interfaces.IGenericExportCallLog genericExportCallLogInterface;

        /// <summary>
        /// Returning null gives the remoting lease no expiry, so the proxy is not disconnected
        /// while the map holds it.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            //l'objet ne voudra jamais mourir
            return null;
        }


        public void LoadAssembly(String assemblyPath)
        {
            // The file is read only for its assembly identity; the load itself is by that name.
            assembly = System.Reflection.Assembly.Load(System.Reflection.AssemblyName.GetAssemblyName(assemblyPath));
        }

        public object InvokeStatic(string typeFullName, string methodName, params Object[] parameters)
        {
            return assembly.GetType(typeFullName).GetMethod(methodName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Invoke(null, parameters);
        }

        private TWS_Interfaces.IGenericExportCallLog GetExportCallLogInterface()
        {
            if (genericExportCallLogInterface == null)
            {
                // First throws when no exported type implements the interface; ExportAsync logs
                // that, and since nothing was cached the lookup runs again on the next call.
                Type type = assembly.GetExportedTypes().First(u => typeof(TWS_Interfaces.IGenericExportCallLog).IsAssignableFrom(u));
                genericExportCallLogInterface = (TWS_Interfaces.IGenericExportCallLog)Activator.CreateInstance(type);
            }
            return genericExportCallLogInterface;
        }

        public void ExportAsync(TWS_Database.CCallHistory callHistory, object element)
        {
            try
            {
                TWS_Logger.CLogger.Info("[RemoteExportProxy.ExportAsync] Export requested for plugin: " + assembly.GetName().Name);
                TWS_Interfaces.IGenericExportCallLog genericExportCallLog = GetExportCallLogInterface();
                if (genericExportCallLog == null)
                {
                    TWS_Logger.CLogger.Warn("[RemoteExportProxy.ExportAsync] genericExportCallLog IS NULL NO EXPORTS PLUGIN");
                    return;
                }
                TWS_Logger.CLogger.Info("[RemoteExportProxy.ExportAsync] genericExportCallLog Exist ! Begin task Export Task ...");
                // Exceptions thrown by the plug-in inside the task are logged there rather than
                // lost.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    try
                    {
                        genericExportCallLog.Export(callHistory, element);
                    }
                    catch (Exception ex)
                    {
                        TWS_Logger.CLogger.Error(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }
    }
}
