using System;
using TWS_Constants;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
    /// CGenericQueueConnection.
    /// Cette classe remplace CGenericConnection quand une connection est mise en queue
	/// </summary>
	[Serializable()]
    public class CGenericQueueConnection
	{
		#region members
		public String m_connectionId = null;
		public EConnectionState m_currentState;
		public EStateReason m_currentReason;
		 
		public String m_deviceNumber = null;
        public String m_callLogId = null;

        [DataMember]
        public String m_cstaId = null;
        [DataMember]
        public String m_correlatorId;

        /// <summary>
        /// CGenericUser
        /// This is the user in QUEUED/ORIGINATED State 
        /// </summary>
        public CGenericUser m_Users = null;

        
		/// <summary>
		/// This is the LastRedirected user in QUEUED/ORIGINATED State 
		/// </summary>
		public CGenericUser genericLastRedirectedUser = null;
       
        /// <summary>
        /// the forwarded number to be taken into account for the redirection  
        /// </summary>
        public CGenericUser genericForwardedUser = null;

		#endregion methodes

        /// <summary>
        /// Copies the connection into queue form. It needs genericConnection.m_Users to be non-null
        /// with at least one slot, or indexing it throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public CGenericQueueConnection( ref CGenericConnection genericConnection )
		{
            m_Users = new CGenericUser();
			m_connectionId = genericConnection.m_connectionId;
			m_currentState = genericConnection.m_currentState;
			m_currentReason = genericConnection.m_currentReason;
			m_deviceNumber = genericConnection.m_deviceNumber;
            m_callLogId = genericConnection.m_callLogId;
            m_cstaId = genericConnection.m_cstaId;
            m_correlatorId = genericConnection.m_correlatorId;

            // This writes back into the source connection: its first user becomes m_QueueUsers.
            // The user object created above is then dropped in favor of that shared reference.
            if ( genericConnection.m_Users[ 0 ] != null )
                genericConnection.m_QueueUsers = genericConnection.m_Users[ 0 ];
			m_Users = genericConnection.m_QueueUsers;
			genericLastRedirectedUser = genericConnection.genericLastRedirectedUser; 
            genericForwardedUser = genericConnection.genericForwardedUser;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericQueueConnection()
        {
            m_Users = new CGenericUser();
        }

	}

}
