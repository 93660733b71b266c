/*
 * Holds a queued call's id, state and type with a single queue connection. The parameterless
 * constructor creates that connection, so the field is never null after construction.
 */
using System;
using TWS_Constants;
using System.Runtime.CompilerServices;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// CGenericCco.
    /// </summary>
    [Serializable()]
    public class CGenericQueuedCCo
    {
        #region members

        public String m_ccoId = null;
        public ECCoState m_ccoState;
        public ECCoType m_ccoType;
        public CGenericQueueConnection m_QueueConnections;
        #endregion methodes


        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericQueuedCCo()
        {
            m_QueueConnections = new CGenericQueueConnection();
        }
    }
}
