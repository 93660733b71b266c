/*
 * Keeps a hashtable of call guids, a removal queue and a flag taken from the constructor. As
 * written, the lookup and removal methods leave both collections untouched.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server.CTI
{
    public class CallsGuid
    {
        public Queue m_removeQueue;
        public Hashtable m_CallsGuid;

        public bool m_bCallGuidGenerator;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallsGuid(bool bCallGuidGenerator)
        {
            // Hashtable and Queue are non-generic, so entries are stored as object and must be
            // cast when retrieved.
            m_CallsGuid = new Hashtable();

            m_removeQueue = new Queue();

            m_bCallGuidGenerator = bCallGuidGenerator;
        }

        /// <summary>
        /// Builds the composite key by joining device and call id with an underscore. For example,
        /// device 201 and cid 7 give 201_7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Key(string device, string cid)
        {
            return device + "_" + cid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void removeThread()
        {
            while (true)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveCallGuid(ref CGenericConnection pCon)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPresentCallGuid(ref CGenericConnection pCon)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCallGuid(ref Device pDev, ref CGenericConnection pCon)
        {
            return null;
        }

    }
}
