/*
 * Builds a flat, serializable snapshot of a media conference event. Each constructor takes either
 * a call-control object or an existing media device event and copies the device state, the first
 * connection's state and, where present, the first user's display name into plain fields. Null
 * inputs and empty connection or user arrays fall back to idle or undefined states instead of
 * throwing. The wrapped device event is kept alongside the copied values, so both travel together
 * when serialized.
 */
using System;
using TWS_Interfaces;
using System.Runtime.Serialization;
using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(CGenericMediaDeviceEvent))]
    public class CGenericMediaConferenceEvent
    {
        private CGenericMediaDeviceEvent _mediaDeviceEvent;
        private ECCoState _deviceState;
        private EConnectionState _connectionState;
        private Boolean _isTheActiveTalker;
        private String _contact;
        private String _mediaSessionId;
        private String _conferenceId;
        private Boolean _isInConference;

        [DataMember]
        public  CGenericMediaDeviceEvent mediaDeviceEvent
        {
            get { return _mediaDeviceEvent; }
            set { _mediaDeviceEvent = value; }
        }

        [DataMember]
        public  ECCoState deviceState
        {
            get { return _deviceState; }
            set { _deviceState = value; }
        }

        [DataMember]
        public  EConnectionState connectionState
        {
            get { return _connectionState; }
            set { _connectionState = value; }
        }

        [DataMember]
        public  Boolean isTheActiveTalker
        {
            get { return _isTheActiveTalker; }
            set { _isTheActiveTalker = value; }
        }

        [DataMember]
        public  String contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        [DataMember]
        public  String mediaSessionId
        {
            get { return _mediaSessionId; }
            set { _mediaSessionId = value; }
        }

        [DataMember]
        public  String conferenceId
        {
            get { return _conferenceId; }
            set { _conferenceId = value; }
        }

        [DataMember]
        public  Boolean isInConference
        {
            get { return _isInConference; }
            set { _isInConference = value; }
        }
        /// <summary>
        /// The empty defaults are idle, undefined and false, and the three strings are empty rather
        /// than null. The other constructors do not do this, so there contact can stay null.
        /// </summary>
        public CGenericMediaConferenceEvent()
        {
            this.mediaDeviceEvent = null;
            this.deviceState = ECCoState.CCO_STATE_UNDEFINED;
            this.connectionState = EConnectionState.CS_CONN_IDLE;
            this.isTheActiveTalker = false;
            this.isInConference = false;
            this.contact = String.Empty;
            this.mediaSessionId = String.Empty;
            this.conferenceId = "";
        }

        /// <summary>
        /// Wraps the call-control object in a new state-changed device event, then fills the flat
        /// fields from the call-control object that this event holds.
        /// </summary>
        public CGenericMediaConferenceEvent(CGenericCCo cco, String pmediaSessionId, String pconferenceId, Boolean pisInConference)
        {
            if (cco != null)
            {
                this.mediaDeviceEvent = new CGenericMediaDeviceEvent(true, EGenericMediaDeviceEventType.eGenMediaDeviceStateChanged, cco);
                // Reads the call-control object back from the new event, so the copied values
                // match the wrapped event. If the event holds none, the state is reported as
                // failed, which is different from the undefined state used when no cco was passed.
                if (this.mediaDeviceEvent._cco != null)
                {
                    CGenericCCo lcco = this.mediaDeviceEvent._cco;
                    this.deviceState = lcco.m_ccoState;
                    // Only the first connection is read. The null and length checks mean a cco
                    // with no connections keeps deviceState but leaves connectionState at its
                    // default enum value.
                    if ((lcco.m_Connections != null) && (lcco.m_Connections.Length > 0) && (lcco.m_Connections[0] != null))
                    {
                        this.connectionState = lcco.m_Connections[0].m_currentState;
                        // Contact is set only when the first connection has a non-null first user.
                        // Otherwise contact stays null.
                        if ((lcco.m_Connections[0].m_Users != null) && (lcco.m_Connections[0].m_Users.Length > 0) && (lcco.m_Connections[0].m_Users[0] != null))
                        {
                            this.contact = lcco.m_Connections[0].m_Users[0].m_UserDisplay;
                        }
                    }
                }
                else
                {
                    this.deviceState = ECCoState.CCO_STATE_FAILED;
                    this.connectionState = EConnectionState.CS_CONN_IDLE;
                }

                // The active-talker flag follows the type and conference fields of the event built
                // above, not anything in the cco argument.
                if ((this.mediaDeviceEvent._eventType == EGenericMediaDeviceEventType.eGenMediaDeviceConferenceEvent) && (this.mediaDeviceEvent._confEvent == EGenericConferenceEvent.cifTheActiveTalker))
                {
                    this.isTheActiveTalker = true;
                }
                else
                {
                    this.isTheActiveTalker = false;
                }
            }
            else
            {
                this.deviceState = ECCoState.CCO_STATE_UNDEFINED;
                this.connectionState = EConnectionState.CS_CONN_IDLE;
                this.isTheActiveTalker = false;
            }
            // These three values are copied from the arguments as given whatever the cco was, so a
            // null argument stays null.
            this.conferenceId = pconferenceId;
            this.mediaSessionId = pmediaSessionId;
            this.isInConference = pisInConference;
        }

        /// <summary>
        /// Reuses the caller's device event as is, copying its state fields. Contact is never set
        /// here, so it stays null.
        /// </summary>
        public CGenericMediaConferenceEvent(CGenericMediaDeviceEvent pmediaDeviceEvent, String pmediaSessionId, String pconferenceId, Boolean pisInConference)
        {
            this.mediaDeviceEvent = pmediaDeviceEvent;
            if ((this.mediaDeviceEvent != null) && (this.mediaDeviceEvent._cco != null))
            {
                CGenericCCo lcco = this.mediaDeviceEvent._cco;
                this.deviceState = lcco.m_ccoState;
                // As in the other constructor, a cco without a usable first connection leaves
                // connectionState at its default enum value.
                if ((lcco.m_Connections != null) && (lcco.m_Connections.Length > 0) && (lcco.m_Connections[0] != null))
                {
                    this.connectionState = lcco.m_Connections[0].m_currentState;
                }
            }
            else
            {
                this.deviceState = ECCoState.CCO_STATE_UNDEFINED;
                this.connectionState = EConnectionState.CS_CONN_IDLE;
            }
            // For conference events the event decides isInConference. A started conference forces
            // true, and any other conference event except active talker forces false, ignoring
            // pisInConference. For example, a conference-started event with pisInConference false
            // still yields true.
            if ((this.mediaDeviceEvent != null) && (this.mediaDeviceEvent._eventType == EGenericMediaDeviceEventType.eGenMediaDeviceConferenceEvent))
            {
                // An active-talker event keeps the caller's value for isInConference.
                if (this.mediaDeviceEvent._confEvent == EGenericConferenceEvent.cifTheActiveTalker)
                {
                    this.isTheActiveTalker = true;
                    this.isInConference = pisInConference;
                }
                else if (this.mediaDeviceEvent._confEvent == EGenericConferenceEvent.cifTheConferenceHasStarted)
                {
                    this.isInConference = true;
                }
                else
                {
                    this.isInConference = false;
                }
            }
            else
            {
                // A null event or a non-conference event keeps the caller's value, and
                // isTheActiveTalker stays false.
                this.isInConference = pisInConference;
            }
            this.conferenceId = pconferenceId;
            this.mediaSessionId = pmediaSessionId;
        }

    }
}
