/*
 * Keeps devices in a SortedList keyed by each device's m_Device value, with lookups sorted by that
 * key. Add and Remove take a lock on the list itself for the insert and delete steps.
 * AddSupervisor attaches one web client to every device already in the list. The lookup methods
 * are virtual stubs that return null at this level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

using TWS_Constants;
using TWS_Database;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Summary description for CGenericDevice.
    /// </summary>
    /// 
    [Serializable]
    public class CGenericDeviceList : System.Collections.SortedList
    {
        /// <summary>
        /// Remove decrements this counter when the removed device's type is not eLocal, so the
        /// value can go below zero.
        /// </summary>
        public int m_LocalDevice;
        public CGenericDeviceList()
        {
            m_LocalDevice = 0;
        }
        /// <summary>
        /// Ignores the serialization data, so a list built this way starts empty and m_LocalDevice
        /// keeps its default of zero.
        /// </summary>
        public CGenericDeviceList(SerializationInfo info, StreamingContext context):base()
        {
        }
        /// <summary>
        /// Accepts a CGenericDevice as a plain object and keys it by its m_Device field; a value of
        /// any other type fails at the cast.
        /// </summary>
        public void Add(object newDev)
        {
            CGenericDevice newDeviceObj = (CGenericDevice)newDev;
            lock(this)
            {
                // The SortedList indexer gives null for a missing key, so a second device with the
                // same m_Device is silently dropped and the first one is kept. A null m_Device
                // would throw here.
                if(this[newDeviceObj.m_Device] == null)
                {
                    // With two arguments this call resolves to the base SortedList.Add(key,
                    // value), not back to this single-argument method.
                    Add(newDeviceObj.m_Device,newDev);
                }
            }
        }
        /// <summary>
        /// Looks up the device before taking the lock so it can adjust m_LocalDevice; a key that is
        /// not present leaves the counter unchanged.
        /// </summary>
        public override void Remove(object Key)
        {
            CGenericDevice newDevice;
            newDevice = (CGenericDevice)this[Key];
            if(newDevice != null && newDevice.m_DeviceType != EServiceDeviceType.eLocal)
            {
                m_LocalDevice--;
            }

            lock(this)
            {
                base.Remove(Key);
            }
            
        }
        /// <summary>
        /// Builds a web client only when szIpClient is non-null, and adds that one instance to the
        /// m_WebClients of every device in the list. With a null address or an empty list nothing
        /// is attached, but the method still returns true.
        /// </summary>
        public bool AddSupervisor(string szApp,string szDevice,string szIpClient,int iPort,int iAlertType)
        {
            CGenericDevice Dev=null;
            CGenericWebClient WebClient = null;

            if(szIpClient != null)
            {
                WebClient = new CGenericWebClient(szApp,szDevice,szIpClient,iPort,iAlertType);
                Prironor.Trace.ClTrace.WriteLine("CGenericMonitor:AddSupervisor Add XMLWEBChannel {0} {1} {2}",szApp,szIpClient,iPort);
            }

            lock(this)
            {
                foreach(DictionaryEntry Serv in this)
                {
                    Dev = (CGenericDevice)Serv.Value;
                    if(WebClient != null)
                    {
                        Dev.m_WebClients.Add(WebClient);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Overridable lookup by provider and cross id; at this level it always returns null.
        /// </summary>
        public virtual IGenericDevice GetByCrossId(string providerId, string szCrossId)
        {
            return null;
        }
        public virtual IGenericDevice GetByInvId(Int64 invId)
        {
            return null;
        }
        public virtual IGenericDevice GetByInvIdProviderId(Int64 invId, string providerId)
        {
            return null;
        }
    }
}
