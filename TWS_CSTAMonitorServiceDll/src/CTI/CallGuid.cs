/*
 * Holds one call's guid, a counter, sorted lists of devices and connections, and the local time at
 * which the constructor created the record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvirex.TWS.Server.CTI
{
    public class CallGuid
    {
        public string m_callGuid;
        public int m_n;
        public SortedList m_devices;
        public SortedList m_connexions;
        public DateTime m_dt;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallGuid()
        {
            m_devices = new SortedList();
            m_connexions = new SortedList();
            m_dt = DateTime.Now;
        }
    }
}
