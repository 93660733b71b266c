/*
 * Keeps the per-device call state used for call simulation and answers lookups over it. Call
 * control objects (CCOs) sit in p_genericCCos and connections in p_genericConnections, both
 * Hashtables, while m_Delivered and m_Held queue connections in arrival order. The lookup methods
 * scan the CCOs by state and type and return a connection from slot 0 or slot 1 of a CCO's
 * m_Connections array; getGenericEstablishedCco and getGenericActiveCco also cache the chosen CCO
 * id in p_activeCCoId, which getGenericActiveCco later reads for some PBX types. Next-action
 * strings are stored on connections, snapshots of queued CCOs are built as arrays, and two static
 * settings are read once from the parameter store and then cached.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Net;
using System.Threading;
using System.Net.NetworkInformation;
using System.Linq;
using System.Net.Sockets;

using TWS_Sockets;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;


using Timer = System.Threading.Timer;

namespace Telvirex.TWS.GenericClass
{
    [SerializableAttribute]
    public partial class CGenericDevice : IGenericDevice
    {
        /// <summary>
        /// The provider and the PBX and protocol description below are marked NonSerialized, so a
        /// deserialized instance has them null or at their default until they are assigned again.
        /// </summary>
        [NonSerializedAttribute()]
        IGenericProvider p_provider = null;
        [NonSerializedAttribute()]
        IGenericProvider p_oldPprovider = null;
        [NonSerializedAttribute()]
        EPbxType p_pbxType = EPbxType.EPbxType_UnKnown;
        [NonSerializedAttribute()]
        int p_PbxVersion = 0;
        [NonSerializedAttribute()]
        EProtocol p_ProtocolType = EProtocol.Protocol_UNKNOW;
        [NonSerializedAttribute()]
        String p_DeviceTypeName = null;

        [NonSerializedAttribute()]
        EProcoleSubType p_ProtocolSubType = EProcoleSubType.ProtocolSubType_None;
        /// <summary>
        /// Fields without the NonSerialized attribute are written when the instance is serialized:
        /// these identity fields, the domain fields, m_bCallDetails, p_lastCalledNumber,
        /// _supervisorGuid, m_CrossId, p_WebClients and m_lastDeviceAction. The attribute applies
        /// only to the single field that follows it.
        /// </summary>
        CDevice p_Cdevice = null; //shortcut for executing service in every entry in the class
        string p_Device = null; //shortcut for executing service in every entry in the class
        string p_DeviceGuid = null; //shortcut for executing service in every entry in the class
        string p_DevicePassword = null; //shortcut for executing service in every entry in the class
        EServiceDeviceType p_DeviceType = EServiceDeviceType.ServiceDevType_NONE; //shortcut for executing service in every entry in the class
        string p_UserName = null; //shortcut for executing service in every entry in the class
        string p_UserGuid = null; //shortcut for executing service in every entry in the class
        bool p_UserEnabled = false; //shortcut for executing service in every entry in the class

        string p_domainGuid = null;
        string p_domainName = null;

        [NonSerializedAttribute()]
        string p_cpNumber = null;

        [NonSerializedAttribute()]
        public int m_ccoNumber = 0; //Call Control Object number incrementer
        public bool m_bCallDetails = true; // this boolean is set to false if forward or divert ar activated
        /// <summary>
        /// getGenericConnection reads this table with the call string as the key, and the
        /// next-action methods read it with m_connectionId, so entries are expected to be keyed by
        /// connection id.
        /// </summary>
        [NonSerializedAttribute()]
        protected Hashtable p_genericConnections = null; //Contains all connection belonging to a device
        [NonSerializedAttribute()]
        public CGenericConnection p_genericActiveConnection = null; //Contains the active connection
        /// <summary>
        /// Each value is a CGenericCCo whose m_Connections array is read at index 0 and, for
        /// outbound and intercom CCOs, also at index 1. Most lookups below dereference this table
        /// without a null check, so it must be created before they are called.
        /// </summary>
        [NonSerializedAttribute()]
        protected Hashtable p_genericCCos = null; //Contains all the call control object for call simulation
        [NonSerializedAttribute()]
        protected CGenericApplication p_genericApplication = null;
        /// <summary>
        /// getGenericEstablishedCco and the default branch of getGenericActiveCco write this field.
        /// For the PBX types in the first case of getGenericActiveCco it is the only way the active
        /// CCO is found.
        /// </summary>
        [NonSerializedAttribute()]
        protected string p_activeCCoId = null; //Contains the current active CCO

        String p_lastCalledNumber = null; //Contains the last called number
        
        [NonSerializedAttribute()]
        private String _queueGuid;
        /// <summary>
        /// _supervisorGuid has no NonSerialized attribute of its own, so unlike _queueGuid it is
        /// kept when the instance is serialized.
        /// </summary>
        private String _supervisorGuid;
        [NonSerializedAttribute()]
        protected ERingTone m_currentRingTone = ERingTone.RingTone_INT;

        public string m_CrossId = null;
        [NonSerializedAttribute()]
        public string[] m_intercomGroups = null;

        [NonSerializedAttribute()]
        public CGenericDeviceSet[] m_GenericDeviceSets = null;
        [NonSerializedAttribute()]
        public IPEndPoint m_CtiIpEndPoint = null;
        /// <summary>
        /// -1 means the parameter has not been read yet (see TimeoutSIPRegister). Static fields are
        /// never part of an instance's serialized state, whatever attributes they carry.
        /// </summary>
        [NonSerializedAttribute()]
        static int m_timeoutSIPRegister = -1;

        [NonSerializedAttribute()]
        string p_vmNumber = null;
        [NonSerializedAttribute()]
        public String m_CCORef = null;
        [NonSerializedAttribute()]
        public String m_ConnToUpdate = null;
        [NonSerializedAttribute()]
        public String m_ConnActive = null;
        [NonSerializedAttribute()]
        public String m_ConnLastHeld = null;

        /// <summary>
        /// Both lists are pruned from the front by getQueueDeliveredConnection and
        /// getLastHeldConnection, and they are emptied by ResetConnections.
        /// </summary>
        [NonSerializedAttribute()]
        public ArrayList m_Delivered = null;
        [NonSerializedAttribute()]
        public ArrayList m_Held = null;
        [NonSerializedAttribute()]
        public Hashtable m_Intercoms = null;

        CGenericWebClientList p_WebClients = null;


        [NonSerializedAttribute()]
        public int m_lastEvent = 0;
        [NonSerializedAttribute()]
        public string m_comIndex = null;
        [NonSerializedAttribute()]
        EServerError p_LastError = EServerError.EError_NoError;

        [NonSerializedAttribute()]
        public string m_NextActionCallId = null;
        [NonSerializedAttribute()]
        public bool m_needToReconnect = false;
        [NonSerializedAttribute()]
        public String m_cpNumberOld = null;
        [NonSerializedAttribute()]
        EDeviceAction p_currentAction = EDeviceAction.Dev_Action_None;
        [NonSerializedAttribute()]
        int p_vmNumberOfMessage = 0;

        [NonSerializedAttribute()]
        public int m_monitorSet = 0;
        [NonSerializedAttribute()]
        int p_agentState = 0;
        [NonSerializedAttribute()]
        String p_agentGroup = null;

        [NonSerializedAttribute()]
        public CForwardInfo m_forwardInfo = null;
        [NonSerializedAttribute()]
        public CForwardInfo m_currentForwardInfo = null;

        [NonSerializedAttribute()]
        public OnDeviceEventDelegate OnDeviceEvent = null;

        [NonSerializedAttribute()]
        protected DateTime m_lastActionDate = DateTime.Now;
        protected EDeviceAction m_lastDeviceAction = EDeviceAction.Dev_Action_None;
        [NonSerializedAttribute()]
        string p_autoAnswerFrom = null;

        [NonSerializedAttribute()]
        string p_conferenceBridge = null;
        [NonSerializedAttribute()]
        int p_conferenceBridgeId = 0;

        [NonSerializedAttribute()]
        public bool isNameServiceEnable = false;
        [NonSerializedAttribute()]
        public bool isCallerEnable = false;
        [NonSerializedAttribute()]
        public bool isStatsEnable = false;
        [NonSerializedAttribute()]
        public bool isNameServiceAsync = false;
        [NonSerializedAttribute()]
        bool p_isSIPDeviceInitiated = false;
        [NonSerializedAttribute()]
        public bool m_autoAnswserPickupCall = false; // si ce boolean est vrai, on peut prendre aussi les appels en attentes qui ne sont pas de cette queue ( la premiere etant pour le motif de l'autoanswer)
        [NonSerializedAttribute()]
        public bool m_autoClearedOnDisconnect = false;
        [NonSerializedAttribute()]
        public bool m_fakeSingleStepTrans = false;
        [NonSerializedAttribute()]
        public bool p_VMTWSFIRST = false;
        [NonSerializedAttribute()]
        public bool m_WatchDogCall = false;
        [NonSerializedAttribute()]
        public int m_waitBeforeAutoAnswer = 0;
        [NonSerializedAttribute()]
        public bool m_diverCallQueueAsPickup = true;
        [NonSerializedAttribute()]
        public string m_BypassForwardCodeForQueues = null; // if the diver is a queue, using this code, we can bypass the normal behavor and force the call to no forwarded. The call will be deliverd using fake call
        [NonSerializedAttribute()]
        static object m_SIPRegisteringLock = null;
        [NonSerializedAttribute()]
        public Timer m_TimerSIPRegistering = null;
        [NonSerializedAttribute()]
        int m_SIPRegisteringTimeout = 30;
        [NonSerializedAttribute()]
        bool m_detectRegisteringTimeout = false;
        /// <summary>
        /// null means not yet read; TelephonyPresenceEnabled fills it on first access and reuses it
        /// for every device.
        /// </summary>
        static bool? m_TelephonyPresenceEnabled = null;

        [NonSerializedAttribute()]
        Independentsoft.Sip.SipClient sipClient = null;

        [NonSerializedAttribute()]
        TWS_Database.CContact m_user = null;

        [NonSerializedAttribute()]
        public Object m_lastCtiRequest = null;

        //Methods
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericCCo getGenericEstablishedCco()
        {
            // Returns the first CCO in the Established state. Hashtable enumeration order is not
            // defined, so if several CCOs are established, which one is returned is arbitrary. As
            // a side effect its id becomes p_activeCCoId. Returns null when none is established.
            foreach (CGenericCCo genericCCo in p_genericCCos.Values)
            {
                if (genericCCo.m_ccoState == ECCoState.EState_Established)
                {
                    p_activeCCoId = genericCCo.m_ccoId;
                    return genericCCo;
                }
            }
            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericConnection getGenericEstablishedConnection()
        {

            // Only established CCOs with at least one connection are considered, and the rule
            // depends on the CCO type. For an inbound CCO, slot 0 is returned whatever its own
            // state. For an outbound CCO, slot 0 then slot 1 is returned if established. If slot 1
            // has failed instead, the whole search stops with null rather than moving on to the
            // next CCO. For an intercom CCO, a slot is returned if it is either failed or
            // established. Any other case moves on to the next CCO.
            foreach (CGenericCCo genericCCo in p_genericCCos.Values)
            {
                if (genericCCo.m_ccoState == ECCoState.EState_Established
                && genericCCo.m_Connections.Length > 0)
                {
                    if (genericCCo.m_ccoType == ECCoType.EType_Inbound)
                    {
                        return genericCCo.m_Connections[0];
                    }
                    else if (genericCCo.m_ccoType == ECCoType.EType_Outbound)
                    {
                        if (genericCCo.m_Connections[0] != null && genericCCo.m_Connections[0].m_currentState == EConnectionState.EConnectionState_Established)
                        {
                            return genericCCo.m_Connections[0];
                        }
                        else if (genericCCo.m_Connections[1] != null && genericCCo.m_Connections[1].m_currentState == EConnectionState.EConnectionState_Established)
                        {
                            return genericCCo.m_Connections[1];
                        }
                        else if (genericCCo.m_Connections[1] != null && genericCCo.m_Connections[1].m_currentState == EConnectionState.EConnectionState_Failed)
                        {
                            return null;
                        }
                    }
                    else if (genericCCo.m_ccoType == ECCoType.EType_Intercom)
                    {
                        if (genericCCo.m_Connections[0] != null &&
                            (genericCCo.m_Connections[0].m_currentState == EConnectionState.EConnectionState_Failed ||
                            genericCCo.m_Connections[0].m_currentState == EConnectionState.EConnectionState_Established))
                            return genericCCo.m_Connections[0];
                        else if (genericCCo.m_Connections[1] != null &&
                            (genericCCo.m_Connections[1].m_currentState == EConnectionState.EConnectionState_Failed ||
                            genericCCo.m_Connections[1].m_currentState == EConnectionState.EConnectionState_Established))
                            return genericCCo.m_Connections[1];
                    }
                }
            }
            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericConnection getGenericDeliveredOutConnection()
        {
            // A connection counts as delivered outward when its direction is CallOutbound. For a
            // CCO still Initiated the direction alone decides, checking slot 0 for inbound CCOs
            // and slot 0 then slot 1 for outbound ones. For an Established CCO the connection must
            // also be Alerting; for example, an outbound CCO whose slot 1 is Alerting and
            // CallOutbound returns slot 1 when slot 0 is not.
            foreach (CGenericCCo genericCCo in p_genericCCos.Values)
            {
                if (genericCCo.m_ccoState == ECCoState.EState_Initiated)
                {
                    if (genericCCo.m_ccoType == ECCoType.EType_Inbound &&
                            genericCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.CallOutbound)
                        return genericCCo.m_Connections[0];
                    else if (genericCCo.m_ccoType == ECCoType.EType_Outbound &&
                        genericCCo.m_Connections[0] != null &&
                        genericCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.CallOutbound)
                        return genericCCo.m_Connections[0];
                    else if (genericCCo.m_ccoType == ECCoType.EType_Outbound &&
                        genericCCo.m_Connections[1] != null &&
                        genericCCo.m_Connections[1].m_connectionDirection == EConnectionDirection.CallOutbound)
                        return genericCCo.m_Connections[1];
                }
                else if (genericCCo.m_ccoState == ECCoState.EState_Established)
                {

                    if (genericCCo.m_ccoType == ECCoType.EType_Inbound &&
                            genericCCo.m_Connections[0] != null &&
                            genericCCo.m_Connections[0].m_currentState == EConnectionState.EConnectionState_Alerting &&
                            genericCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.CallOutbound)
                        return genericCCo.m_Connections[0];


                    else if (genericCCo.m_ccoType == ECCoType.EType_Outbound)
                    {
                        if (genericCCo.m_Connections[0] != null &&
                               genericCCo.m_Connections[0].m_currentState == EConnectionState.EConnectionState_Alerting &&
                               genericCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.CallOutbound)
                            return genericCCo.m_Connections[0];
                        else if (genericCCo.m_Connections[1] != null &&
                            genericCCo.m_Connections[1].m_currentState == EConnectionState.EConnectionState_Alerting &&
                            genericCCo.m_Connections[1].m_connectionDirection == EConnectionDirection.CallOutbound)
                            return genericCCo.m_Connections[1];
                    }
                }
            }
            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericConnection getGenericDeliveredInConnection(string exceptConnId = "")
        {
            // Only Initiated CCOs are searched for a CallInbound connection. For an inbound CCO,
            // slot 0 is checked first. For a CCO of any type, slot 0 is checked next and then slot
            // 1. If the slot 0 match is the excluded id, the loop skips to the next CCO without
            // looking at slot 1. If the slot 1 match is excluded, it also falls through to the
            // next CCO. For example, with exceptConnId "A" and two initiated CCOs whose slot 0 ids
            // are "A" and "B", connection "B" is returned.
            foreach (CGenericCCo genericCCo in p_genericCCos.Values)
            {
                if (genericCCo.m_ccoState == ECCoState.EState_Initiated)
                {
                    if (genericCCo.m_ccoType == ECCoType.EType_Inbound &&
                        genericCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.CallInbound)
                    {
                        if (!string.IsNullOrEmpty(exceptConnId) && (genericCCo.m_Connections[0] == null || genericCCo.m_Connections[0].m_connectionId == exceptConnId))
                        {
                            continue;
                        }
                        return genericCCo.m_Connections[0];
                    }
                    else if (genericCCo.m_Connections[0] != null && genericCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.CallInbound)
                    {
                        if (!string.IsNullOrEmpty(exceptConnId) && (genericCCo.m_Connections[0] == null || genericCCo.m_Connections[0].m_connectionId == exceptConnId))
                        {
                            continue;
                        }
                        return genericCCo.m_Connections[0];
                    }
                    else if (genericCCo.m_Connections[1] != null && genericCCo.m_Connections[1].m_connectionDirection == EConnectionDirection.CallInbound)
                    {
                        if (string.IsNullOrEmpty(exceptConnId) || (genericCCo.m_Connections[1] != null && genericCCo.m_Connections[1].m_connectionId != exceptConnId))
                        {
                            return genericCCo.m_Connections[1];
                        }
                    }
                }
            }
            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericCCo getGenericActiveCco()
        {
            // For the PBX types listed in the first case, the active CCO is whatever p_activeCCoId
            // names, and null is returned when it is unset or no longer in the table. Every other
            // PBX type ignores the cached id and rescans. It picks the first established CCO, or
            // failing that the first held inbound CCO, and caches that id. For example, with one
            // held inbound CCO and one established CCO, the established one wins whatever the
            // enumeration order.
            switch (m_pbxType)
            {
                case EPbxType.EPbxType_Avaya:
                case EPbxType.EPbxType_AaeCSTA3:
                case EPbxType.EPbxType_AuraCSTA3:
                case EPbxType.EPbxType_CucmSCCP:
                case EPbxType.EPbxType_CucmSIP:
                case EPbxType.EPbxType_CucmAPB:
                case EPbxType.EPbxType_Avaya_TR87:
                case EPbxType.EPbxType_FreePBX:
                {
                        if (p_activeCCoId == null) return null;
                        if (p_genericCCos != null)
                        {
                            if (p_genericCCos.ContainsKey(p_activeCCoId) == true)
                                return (CGenericCCo)p_genericCCos[p_activeCCoId];
                        }

                        return null;
                    }
                default:
                {
                        if (p_genericCCos == null) return null;

                        foreach (CGenericCCo genericCCo in p_genericCCos.Values)
                        {
                            if (genericCCo.m_ccoState == ECCoState.EState_Established)
                            {
                                p_activeCCoId = genericCCo.m_ccoId;
                                return genericCCo;
                            }
                        }
                        foreach (CGenericCCo genericCCo in p_genericCCos.Values)
                        {
                            if (genericCCo.m_ccoState == ECCoState.EState_Held
                                && genericCCo.m_ccoType == ECCoType.EType_Inbound)
                            {
                                p_activeCCoId = genericCCo.m_ccoId;
                                return genericCCo;
                            }
                        }
                        break;
                    }
            }
            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericConnection getGenericConnection(String szCall)
        {
            // The null check comes first because Hashtable.Contains throws on a null key; unknown
            // ids also yield null.
            if (szCall == null)
                return null;
            if (p_genericConnections.Contains(szCall) == false)
                return null;
            return (CGenericConnection)p_genericConnections[szCall];
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericConnection getGenericActiveConnection()
        {
            // The connection comes from the active CCO's m_lastActiveConnexionId and is given only
            // while that CCO is Established or Initiated. A held inbound CCO picked by
            // getGenericActiveCco therefore gives null here.
            CGenericCCo act_cco = getGenericActiveCco();
            if (act_cco == null) return null;

            if (act_cco.m_ccoState == ECCoState.EState_Established || act_cco.m_ccoState == ECCoState.EState_Initiated)
                return getGenericConnection(act_cco.m_lastActiveConnexionId);
            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericConnection getQueueDeliveredConnection()
        {
            CGenericConnection connection = null;

            // Entries at the head that are no longer Alerting are removed one by one until an
            // Alerting one is found. That entry is returned but left in the list, so repeated
            // calls keep returning it while it alerts. Entries behind it are not examined.
            while (m_Delivered.Count > 0)
            {
                connection = (CGenericConnection)m_Delivered[0];

                if (connection.m_currentState != EConnectionState.EConnectionState_Alerting)
                {
                    m_Delivered.RemoveAt(0);
                }
                else
                {
                    return connection;
                }
            }
            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericConnection getLastHeldConnection()
        {
            CGenericConnection connection = null;

            // Same pruning as getQueueDeliveredConnection, but it keeps the first connection still
            // in the Held state. Stale entries further back stay until they reach the head.
            while (m_Held.Count > 0)
            {
                connection = (CGenericConnection)m_Held[0];

                if (connection.m_currentState != EConnectionState.EConnectionState_Held)
                {
                    m_Held.RemoveAt(0);
                }
                else
                {
                    return connection;
                }
            }
            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ResetConnections()
        {
            try
            {
                Prironor.Trace.ClTrace.WriteLine("CGenericDevice:ResetConnections m_Device={0}", new object[] { m_Device });
                // All four collections are cleared and m_ConnActive is reset while holding the
                // instance lock. p_activeCCoId and m_NextActionCallId keep their values, so
                // lookups by them find nothing until new entries with those ids are added.
                lock (this)
                {
                    if (p_genericCCos != null)
                    {
                        p_genericCCos.Clear();
                    }
                    if (p_genericConnections != null)
                    {
                        p_genericConnections.Clear();

                    }
                    if (m_Delivered != null)
                    {
                        m_Delivered.Clear();
                    }
                    if (m_Held != null)
                    {
                        m_Held.Clear();
                    }

                    m_ConnActive = null;

                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so callers get no signal that the reset
                // stopped part way.
                TWS_Logger.CLogger.Error(ex, true);
            }
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public EError SetNextActionCall(String szCall, String szAction)
        {
            Prironor.Trace.ClTrace.WriteLine("CGenericDevice:SetNextActionCall call={0} m_Device={1} szAction={2}", new object[] { szCall, m_Device, szAction });
            // On success the connection id is remembered in m_NextActionCallId, so
            // GetNextActionCallActive can later return this action even after another call has
            // become active. An unknown call changes nothing and gives EError_UnknownCall.
            CGenericConnection conn = getGenericConnection(szCall);
            if (conn != null)
            {
                m_NextActionCallId = conn.m_connectionId;
                conn.m_NextActionCall = szAction;
                return EError.EError_NoError;
            }
            return EError.EError_UnknownCall;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public EError SetNextActionCallActive(String szAction)
        {
            Prironor.Trace.ClTrace.WriteLine("CGenericDevice:SetNextActionCallActive m_Device={0} szAction={1}", new object[] { m_Device, szAction });
            // Targets the connection chosen by getGenericActiveConnection, which can select or
            // refresh p_activeCCoId as a side effect. When nothing is active, the result is
            // EError_UnknownCall and m_NextActionCallId is left unchanged.
            CGenericConnection conn = getGenericActiveConnection();
            if (conn != null)
            {
                m_NextActionCallId = conn.m_connectionId;
                conn.m_NextActionCall = szAction;

                return EError.EError_NoError;
            }
            return EError.EError_UnknownCall;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public String GetNextActionCall(String szCall)
        {
            Prironor.Trace.ClTrace.WriteLine("CGenericDevice:GetNextActionCall call={0} m_Device={1}", new object[] { szCall, m_Device });
            // Returns null both for an unknown call and for a known connection with no action set;
            // callers cannot tell the two cases apart from the result.
            CGenericConnection conn = getGenericConnection(szCall);
            if (conn != null)
            {
                return conn.m_NextActionCall;
            }

            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public String GetNextActionCallActive()
        {
            Prironor.Trace.ClTrace.WriteLine("CGenericDevice:GetNextActionCallActive m_Device={0}", new object[] { m_Device });
            // Reads the connection stored by the last successful SetNextActionCall or
            // SetNextActionCallActive, not the connection that is currently active. It gives null
            // once that connection has left p_genericConnections, for example after
            // ResetConnections.
            if (m_NextActionCallId != null)
            {
                CGenericConnection conn = getGenericConnection(m_NextActionCallId);
                if (conn != null)
                {
                    return conn.m_NextActionCall;
                }
            }

            return null;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericQueuedCCo[] getQueuedCcos()
        {
            // The array is sized to the CCO count, and both branches fill one entry per CCO, so it
            // has no gaps. Initiated CCOs keep their real state and type. All others are reported
            // as Idle with an unknown type, so callers see them as not queued. Slot 0 of each CCO
            // is passed by reference to build the queue connection.
            CGenericQueuedCCo[] cGenericCCos = new CGenericQueuedCCo[p_genericCCos.Count];
            int i = 0;
            foreach (CGenericCCo genericCCo in p_genericCCos.Values)
            {
                if (genericCCo.m_ccoState == ECCoState.EState_Initiated)
                {
                    cGenericCCos[i] = new CGenericQueuedCCo();
                    cGenericCCos[i].m_ccoId = genericCCo.m_ccoId;
                    cGenericCCos[i].m_ccoState = genericCCo.m_ccoState;
                    cGenericCCos[i].m_ccoType = genericCCo.m_ccoType;
                    cGenericCCos[i].m_QueueConnections = new CGenericQueueConnection(ref genericCCo.m_Connections[0]);
                    i++;
                }
                else
                {
                    cGenericCCos[i] = new CGenericQueuedCCo();
                    cGenericCCos[i].m_ccoId = genericCCo.m_ccoId;
                    cGenericCCos[i].m_ccoState = ECCoState.EState_Idle;
                    cGenericCCos[i].m_ccoType = ECCoType.EType_Unknow;
                    cGenericCCos[i].m_QueueConnections = new CGenericQueueConnection(ref genericCCo.m_Connections[0]);
                    i++;
                }
            }
            return cGenericCCos;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public CGenericQueuedCCo[] getQueuedCcos(CGenericConnection connection)
        {
            // Finds the CCO whose slot 0 id equals the given connection's id and returns a
            // one-element array built by the same Initiated versus Idle rule as the overload
            // above. It returns null when no CCO matches.
            CGenericQueuedCCo[] cGenericCCos = new CGenericQueuedCCo[1];

            foreach (CGenericCCo genericCCo in p_genericCCos.Values)
            {
                if (connection.m_connectionId == genericCCo.m_Connections[0].m_connectionId)
                {
                    if (genericCCo.m_ccoState == ECCoState.EState_Initiated)
                    {
                        cGenericCCos[0] = new CGenericQueuedCCo();
                        cGenericCCos[0].m_ccoId = genericCCo.m_ccoId;
                        cGenericCCos[0].m_ccoState = genericCCo.m_ccoState;
                        cGenericCCos[0].m_ccoType = genericCCo.m_ccoType;
                        cGenericCCos[0].m_QueueConnections = new CGenericQueueConnection(ref genericCCo.m_Connections[0]);

                    }
                    else
                    {
                        cGenericCCos[0] = new CGenericQueuedCCo();
                        cGenericCCos[0].m_ccoId = genericCCo.m_ccoId;
                        cGenericCCos[0].m_ccoState = ECCoState.EState_Idle;
                        cGenericCCos[0].m_ccoType = ECCoType.EType_Unknow;
                        cGenericCCos[0].m_QueueConnections = new CGenericQueueConnection(ref genericCCo.m_Connections[0]);

                    }
                    return cGenericCCos;
                }
            }
            return null;
        }
        // Method property


        public IGenericProvider m_provider
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_provider; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_provider = value; }
        }
        public IGenericProvider m_oldProvider
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_oldPprovider; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_oldPprovider = value; }
        }
        public EPbxType m_pbxType
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_pbxType; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_pbxType = value; }
        }
        public int m_PbxVersion
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_PbxVersion; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_PbxVersion = value; }
        }
        public EProtocol m_ProtocolType
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_ProtocolType; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_ProtocolType = value; }
        }
        public String m_DeviceTypeName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_DeviceTypeName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_DeviceTypeName = value; }
        }

        public EProcoleSubType m_ProtocolSubType
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_ProtocolSubType; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_ProtocolSubType = value; }
        }
        public CDevice m_CDevice
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_Cdevice; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_Cdevice = value; }
        }
        public String m_Device
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_Device; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_Device = value; }
        }
        public String m_DeviceGuid
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_DeviceGuid; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_DeviceGuid = value; }
        }
        public String m_DevicePassword
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_DevicePassword; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_DevicePassword = value; }
        }
        public EServiceDeviceType m_DeviceType
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_DeviceType; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_DeviceType = value; }
        }
        public String m_UserName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_UserName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_UserName = value; }
        }
        public String m_UserGuid
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_UserGuid; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_UserGuid = value; }
        }
        public bool m_UserEnabled
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_UserEnabled; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_UserEnabled = value; }
        }
        public String m_domainGuid
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_domainGuid; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_domainGuid = value; }
        }
        public String m_domainName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_domainName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_domainName = value; }
        }
        public String m_cpNumber
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_cpNumber; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_cpNumber = value; }
        }
        public CGenericApplication m_genericApplication
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_genericApplication; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_genericApplication = value; }
        }
        public String m_lastCalledNumber
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return p_lastCalledNumber; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { p_lastCalledNumber = value; }
        }
        public string queueGuid
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _queueGuid; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { _queueGuid = value; }
        }
        public string supervisorGuid
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return _supervisorGuid; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { _supervisorGuid = value; }
        }
        public static int TimeoutSIPRegister
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // The parameter is read on first access, defaulting to 0, and then cached for all
                // devices. A stored value of -1 matches the unread marker, so in that case the
                // store is queried on every access.
                if (m_timeoutSIPRegister == -1)
                    m_timeoutSIPRegister = SelleNia.CContext.Controllers.Parameters.GetValue<int>("TIMEOUTSIPREGISTER", 0, null, null);

                return m_timeoutSIPRegister;
            }
        }
        public static bool TelephonyPresenceEnabled
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Read once, defaulting to false, and cached in the nullable static, so later
                // changes to the parameter take effect only after the process restarts.
                if (m_TelephonyPresenceEnabled == null)
                    m_TelephonyPresenceEnabled = SelleNia.CContext.Controllers.Parameters.GetValue<bool>("TELEPHONYPRESENCEENABLED", false, null, null);

                return (bool)m_TelephonyPresenceEnabled;
            }
        }
    }
}
