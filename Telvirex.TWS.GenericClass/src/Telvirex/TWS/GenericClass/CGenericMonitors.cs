/*
 * Keeps the process-wide table of monitors, keyed by domain name, behind a remotable object that
 * never expires. The first construction creates the static table, and Add, Remove and ContainsKey
 * maintain it. Most other methods pass the call on to each registered monitor, for shutdown,
 * saving, syslog and PDU tracing. The state queries merge what every monitor returns into one
 * array. Because the table is static, every instance of this class and of its subclasses sees the
 * same set of monitors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.ServiceModel;

using SelleNia;

using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using TWS_Interfaces;

namespace Telvirex.TWS.GenericClass
{
    public class CGenericMonitors : MarshalByRefObject, IGenericMonitors
    {
        /// <summary>
        /// Incremented only inside the first-construction branch, so it reaches 1 at most.
        /// </summary>
        protected static int    m_Count = 0;
        /// <summary>
        /// Set by the first constructor so that later instances do not replace the shared table and
        /// drop the monitors already registered.
        /// </summary>
        protected static bool   m_started;

        /// <summary>
        /// Maps a domain string to an IGenericMonitor. It is null until a first instance has been
        /// constructed.
        /// </summary>
        public static Hashtable m_Monitors;

        public CGenericMonitors()
        {
            if(m_started == false)
            {
                m_started = true;
                Prironor.Trace.ClTrace.WriteLine("WCF: CGenericMonitors:constructor");
                ILease lease = (ILease)base.InitializeLifetimeService();

                m_Monitors = new Hashtable();
                m_Count++;

            }
        }

        /// <summary>
        /// Returning null gives this remoted object an infinite lease, so remoting never collects
        /// it while clients still hold proxies.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Echo used to test connectivity: "hello" comes back as "helloworld de sonde", and the
        /// monitor count is traced.
        /// </summary>
        public string ARemotingTest(string mess)
        {
            Prironor.Trace.ClTrace.WriteLine("Monitors ", mess, m_Monitors.Count);
            return mess + "world de sonde";
        }


        #region remoting methods 
        /// <summary>
        /// The Hashtable indexer returns null for an unknown domain, so callers get null rather
        /// than an exception when no monitor is registered for it.
        /// </summary>
        [ServiceKnownType(typeof(CGenericMonitor))]
        public IGenericMonitor getControl(string szDomain)
        { 
            Prironor.Trace.ClTrace.WriteLine("WCF: Monitors:getControl('{0}')", szDomain);
            if(m_Monitors[szDomain] != null)
            {
                return (IGenericMonitor)m_Monitors[szDomain];

            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Calls Shutdown on each registered monitor while holding a lock on this instance; the
        /// monitors stay in the table afterwards.
        /// </summary>
        public void Shutdown()
        {
            // les monitors doivent etre close.. 
            Prironor.Trace.ClTrace.WriteLine("CGenericMonitors Shutdown");
            lock(this)
            {
                foreach(DictionaryEntry Monitor in m_Monitors)
                {
                    ((IGenericMonitor)Monitor.Value).Shutdown();
                }
            }
        }

        public void SaveMonitoredDevice()
        {
            Prironor.Trace.ClTrace.WriteLine("CGenericMonitors SaveMonitoredDevice");
            foreach(DictionaryEntry Monitor in m_Monitors)
            {
                ((IGenericMonitor)Monitor.Value).SaveMonitoredDevice();
            }
        }
        
        /// <summary>
        /// If the domain is already registered, the existing monitor is kept and the new one is
        /// ignored without any error.
        /// </summary>
        public void Add(string szDomain, IGenericMonitor monitor)
        {
            Prironor.Trace.ClTrace.WriteLine("CGenericMonitors Add {0}",szDomain);
            if(m_Monitors.Contains(szDomain) == false )
            {
                m_Monitors.Add(szDomain,monitor);
            }
        }

        /// <summary>
        /// Removing a domain that is not registered does nothing.
        /// </summary>
        public void Remove(string szDomain)
        {
            Prironor.Trace.ClTrace.WriteLine("CGenericMonitors Remove {0}",szDomain );
            if(m_Monitors.Contains(szDomain) == true )
            {
                m_Monitors.Remove(szDomain);
            }
        }

        public bool ContainsKey(string szDomain )
        {
            Prironor.Trace.ClTrace.WriteLine(" CGenericMonitors ContainsKey {0} ",szDomain);
            return  m_Monitors.ContainsKey(szDomain);
        }


        public void StartSysLog(string Ip)
        {
            foreach(DictionaryEntry Monitor in m_Monitors)
            {
                ((IGenericMonitor)Monitor.Value).StartSysLog(Ip);
            }
        }

        public void StopSysLog()
        {
            foreach(DictionaryEntry Monitor in m_Monitors)
            {
                ((IGenericMonitor)Monitor.Value).StopSysLog();
            }
        }

        public void StartPduTrace(string device)
        {
            foreach(DictionaryEntry Monitor in m_Monitors)
            {
                ((IGenericMonitor)Monitor.Value).TWS_StartPduTrace(device);
            }
        }

        /// <summary>
        /// Passes the device to the same TWS_StartPduTrace call as StartPduTrace, so the two
        /// methods currently behave the same.
        /// </summary>
        public void StartPduTraceFiltered(string szDevice)
        {
            foreach(DictionaryEntry Monitor in m_Monitors)
            {
                ((IGenericMonitor)Monitor.Value).TWS_StartPduTrace(szDevice);
            }
        }

        public void StartRawPduTrace()
        {
            foreach(DictionaryEntry Monitor in m_Monitors)
            {
                ((IGenericMonitor)Monitor.Value).TWS_StartRawPduTrace();
            }
        }

        public void StopRawPduTrace()
        {
            foreach(DictionaryEntry Monitor in m_Monitors)
            {
                ((IGenericMonitor)Monitor.Value).TWS_StopRawPduTrace();
            }
        }

        public void StopPduTrace()
        {
            foreach(DictionaryEntry Monitor in m_Monitors)
            {
                ((IGenericMonitor)Monitor.Value).TWS_StopPduTrace();
            }
        }

        /// <summary>
        /// Concatenates each monitor's array in Hashtable enumeration order; for example, monitors
        /// reporting 2 and 3 providers give 5 entries, and an empty table gives an empty array.
        /// </summary>
        public CProviderInfos[] GetProvidersState()
        {
            Prironor.Trace.ClTrace.WriteLine("GetProvidersState   {0}", m_Monitors.Count);
            List<CProviderInfos> providers = new List<CProviderInfos>();
            foreach (DictionaryEntry Monitor in m_Monitors)
            {
                CProviderInfos[] monitorProviders = ((IGenericMonitor)Monitor.Value).GetProvidersState();
                providers.AddRange(monitorProviders);
            }

            return providers.ToArray();
        }

        /// <summary>
        /// The number range is passed unchanged to every monitor, and each monitor's results are
        /// appended in table order.
        /// </summary>
        public CDeviceInfos[] GetDevicesState(string firstNumber, string lastNumber)
        {
            List<CDeviceInfos> devices = new List<CDeviceInfos>();
            foreach (DictionaryEntry Monitor in m_Monitors)
            {
                CDeviceInfos[] monitorDevices = ((IGenericMonitor)Monitor.Value).GetDevicesState(firstNumber, lastNumber);
                devices.AddRange(monitorDevices);
            }

            return devices.ToArray();
        }

        public CGenericConnection GetActiveConnection(string szDevice)
        {
            lock (this)
            {
                foreach(DictionaryEntry Monitor in m_Monitors)
                {

                }
            }
            return null;
        }
        #endregion
    }
}
