/*
 * Defines the event envelope that carries one typed payload and its supporting types. The
 * four-argument constructor stores the payload through objectEvent, whose setter stamps
 * creationDate and copies the payload into the single typed field matching its runtime type. The
 * constructor then derives eventType by testing the payload against the same types in its own
 * order. A null payload whose object name is one of three device record states is tagged as a
 * device-set event. Typed fields use EmitDefaultValue = false, so only a filled one appears in
 * serialized output, and the KnownType list lets the serializer resolve derived payloads. A
 * media-server event subclass, a server message payload and a rule state struct complete the file.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using XmlWriterWrapping;
using TWS_Constants;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Adds no members. It exists as a distinct CGenericEvent type that can itself be a payload and
    /// is routed to genericMediaServerEvent.
    /// </summary>
    public class CGenericMediaServerEvent : CGenericEvent
    {
        #region Constructor(s)
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericMediaServerEvent() : base() {
        }

        /// <summary>
        /// Forwards everything to the base constructor, so eventType is chosen from the payload's
        /// type, not from this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericMediaServerEvent(String _userGuid, String _objectGuid, String _objectName, Object _objectEvent) :
            base(_userGuid, _objectGuid, _objectName, _objectEvent) {
        }

        #endregion Constructor(s)
    }
}

namespace Telvirex.TWS.GenericClass
{
    #region CGenericEvent

    /// <summary>
    /// Every payload type the envelope may hold, arrays included, must appear here so the data
    /// contract serializer can write and read it through the typed fields.
    /// </summary>
    [Serializable]
    [KnownType(typeof(CGenericMediaServerFileEvent))]
    [KnownType(typeof(CGenericMediaServerEvent))]
    [KnownType(typeof(CGenericNoteEvent))]
    [KnownType(typeof(CGenericMediaDeviceEvent))]
    [KnownType(typeof(CNotification))]
    [KnownType(typeof(CGenericConnectionSupervision))]
    [KnownType(typeof(CGenericForwardEvent))]
    [KnownType(typeof(CGenericMediaConferenceEvent))]
    [KnownType(typeof(CGenericUser))]
    [KnownType(typeof(CSpeaker))]
    [KnownType(typeof(CGenericRuleEvent))]
    [KnownType(typeof(CGenericDeviceSet))]
    [KnownType(typeof(CGenericDTMFEvent))]
    [KnownType(typeof(CGenericSoundEvent))]
    [KnownType(typeof(CGenericRTPEvent))]
    [KnownType(typeof(CGenericServerEvent))]
    [KnownType(typeof(CGenericDTMFToPlay))]
    [DataContract]
    [KnownType(typeof(CGenericQueuedCCo[]))]
    [KnownType(typeof(CGenericCCo[]))]
    [KnownType(typeof(CGenericPresence[]))]
    [KnownType(typeof(CGenericMessageEvent))]
    [KnownType(typeof(CGenericApplicationEvent))]
    public class CGenericEvent
    {
        /// <summary>
        /// Name of an EEventType member. It stays null when the inferring constructor finds no
        /// matching branch.
        /// </summary>
        [DataMember]
        public String eventType;
        [DataMember]
        public String userGuid;
        [DataMember]
        public String objectGuid;
        [DataMember]
        public String objectName;
        /// <summary>
        /// Local time. It is reset whenever objectEvent is assigned, and on deserialization it
        /// comes from the wire, because the data contract serializer does not run these
        /// constructors.
        /// </summary>
        [DataMember]
        public DateTime creationDate;

        // Event specific corresponding object
        [DataMember(EmitDefaultValue = false)]
        public CGenericServerEvent genericServerEvent;
        /// <summary>
        /// Like every typed payload field here, a null value is left out of serialized output, so a
        /// message normally carries only the field the setter filled.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CGenericCCo[] genericCallEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericQueuedCCo[] genericCallQueueEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericConnectionSupervision genericCallSupervisionEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericForwardEvent genericForwardEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericAgentEvent genericAgentEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericRTPEvent genericRTPEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericSoundEvent genericSoundEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericDTMFEvent genericDTMFEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericDTMFToPlay genericDTMFToPlayEvent;
        /// <summary>
        /// Array payloads such as this one are matched by array type, so a single CGenericPresence
        /// element would not land here.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CGenericPresence[] genericPresenceEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMessageEvent genericMessageEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericRuleEvent genericRuleEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericNoteEvent genericNoteEvent;
        /// <summary>
        /// The data member name on the wire is this field name, spelled as it stands.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CGenericMediaServerFileEvent genericMediaServeFileEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMediaServerEvent genericMediaServerEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMediaDeviceEvent genericMediaDeviceEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMediaConferenceEvent genericMediaConferenceEvent;
        [DataMember(EmitDefaultValue = false)]
        public CNotification genericNotificationEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericApplicationEvent genericApplicationEvent;

        /// <summary>
        /// Not a DataMember, and the property is XmlIgnore, so the raw object never travels.
        /// Receivers read the typed field instead.
        /// </summary>
        private Object _objectEvent;
        [XmlIgnore]
        public Object objectEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _objectEvent; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Only the first matching branch below runs, so each assignment fills at most one
                // typed field. Fields filled by an earlier payload are not cleared.
                _objectEvent = value;
                creationDate = DateTime.Now;

                if (_objectEvent is CGenericServerEvent)
                {
                    genericServerEvent = _objectEvent as CGenericServerEvent;
                }
                else if (_objectEvent is CGenericConnectionSupervision)
                {
                    genericCallSupervisionEvent = _objectEvent as CGenericConnectionSupervision;
                }
                else if (_objectEvent is CGenericMediaServerEvent)
                {
                    // This class derives from CGenericEvent, but there is no branch for a plain
                    // CGenericEvent, so any other CGenericEvent payload fills no typed field.
                    genericMediaServerEvent = _objectEvent as CGenericMediaServerEvent;
                }
                else if (_objectEvent is CGenericCCo[])
                {
                    genericCallEvent = _objectEvent as CGenericCCo[];
                }
                else if (_objectEvent is CGenericQueuedCCo[])
                {
                    genericCallQueueEvent = _objectEvent as CGenericQueuedCCo[];
                }
                else if (_objectEvent is CGenericRTPEvent)
                {
                    genericRTPEvent = _objectEvent as CGenericRTPEvent;
                }
                else if (_objectEvent is CGenericPresence[])
                {
                    genericPresenceEvent = _objectEvent as CGenericPresence[];
                }
                else if (_objectEvent is CGenericSoundEvent)
                {
                    genericSoundEvent = _objectEvent as CGenericSoundEvent;
                }
                else if (_objectEvent is CGenericMessageEvent)
                {
                    genericMessageEvent = _objectEvent as CGenericMessageEvent;
                }
                else if (_objectEvent is CGenericRuleEvent)
                {
                    genericRuleEvent = _objectEvent as CGenericRuleEvent;
                }
                else if (_objectEvent is CGenericMediaServerFileEvent)
                {
                    genericMediaServeFileEvent = _objectEvent as CGenericMediaServerFileEvent;
                }
                else if (_objectEvent is CGenericForwardEvent)
                {
                    genericForwardEvent = _objectEvent as CGenericForwardEvent;
                }
                else if (_objectEvent is CGenericAgentEvent)
                {
                    genericAgentEvent = _objectEvent as CGenericAgentEvent;
                }
                else if (_objectEvent is CGenericDTMFEvent)
                {
                    genericDTMFEvent = _objectEvent as CGenericDTMFEvent;
                }
                else if (_objectEvent is CGenericDTMFToPlay)
                {
                    genericDTMFToPlayEvent = _objectEvent as CGenericDTMFToPlay;
                }
                else if (_objectEvent is CGenericNoteEvent)
                {
                    genericNoteEvent = _objectEvent as CGenericNoteEvent;
                }
                else if (_objectEvent is CNotification)
                {
                    genericNotificationEvent = _objectEvent as CNotification;
                }
                else if (_objectEvent is CGenericMediaDeviceEvent)
                {
                    genericMediaDeviceEvent = _objectEvent as CGenericMediaDeviceEvent;
                }
                else if (_objectEvent is CGenericMediaConferenceEvent)
                {
                    genericMediaConferenceEvent = _objectEvent as CGenericMediaConferenceEvent;
                }
                else if (_objectEvent is CGenericApplicationEvent)
                {
                    // No else branch. A null payload or an unlisted type only updates _objectEvent
                    // and creationDate.
                    genericApplicationEvent = _objectEvent as CGenericApplicationEvent;
                }
            }
        }

        #region Constructor(s)

        /// <summary>
        /// Leaves every string and payload field null. Only creationDate is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericEvent() {
            creationDate = DateTime.Now;
        }

        /// <summary>
        /// The payload is stored through the property before eventType is chosen, so the typed
        /// field and creationDate are already set when the type tests run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericEvent(String _userGuid, String _objectGuid, String _objectName, Object _objectEvent) {
            userGuid = _userGuid;
            objectGuid = _objectGuid;
            objectName = _objectName;
            objectEvent = _objectEvent;
            creationDate = DateTime.Now;

            // A CGenericMediaServerEvent payload is itself a CGenericEvent, so the media server
            // branch is tested before the CGenericEvent branch.
            if (_objectEvent is CGenericServerEvent) {
                eventType = EEventType.CGenericServerEvent.ToString();
            } else if (_objectEvent is CGenericConnectionSupervision) {
                eventType = EEventType.CGenericConnectionSupervision.ToString();
            } else if (_objectEvent is CGenericMediaServerEvent) {
                eventType = EEventType.CGenericMediaServerEvent.ToString();
            } else if (_objectEvent is CGenericEvent) {
                // A plain CGenericEvent payload is tagged here even though the setter stored it in
                // no typed field.
                eventType = EEventType.CGenericEvent.ToString();
            } else if (_objectEvent is CGenericCCo[]) {
                eventType = EEventType.CGenericCCo.ToString();
            } else if (_objectEvent is CGenericQueuedCCo[]) {
                eventType = EEventType.CGenericQueuedCCo.ToString();
            } else if (_objectEvent is CGenericRTPEvent) {
                eventType = EEventType.CGenericRTPEvent.ToString();
            } else if (_objectEvent is CGenericPresence[]) {
                eventType = EEventType.CGenericPresence.ToString();
            } else if (_objectEvent is CGenericSoundEvent) {
                eventType = EEventType.CGenericSoundEvent.ToString();
            } else if (_objectEvent is CGenericMessageEvent) {
                eventType = EEventType.CGenericMessageEvent.ToString();
            } else if (_objectEvent is CGenericRuleEvent) {
                eventType = EEventType.CGenericRuleEvent.ToString();
            } else if (_objectEvent is CGenericMediaServerFileEvent) {
                eventType = EEventType.CGenericMediaServerFileEvent.ToString();
            } else if (_objectEvent is CGenericMediaDeviceEvent) {
                eventType = EEventType.CGenericMediaDeviceEvent.ToString();
            } else if (_objectEvent is CGenericMediaConferenceEvent) {
                eventType = EEventType.CGenericMediaConferenceEvent.ToString();
            } else if (_objectEvent is CGenericForwardEvent) {
                eventType = EEventType.CGenericForwardEvent.ToString();
            } else if (_objectEvent is CGenericAgentEvent) {
                eventType = EEventType.CGenericAgentEvent.ToString();
            } else if (_objectEvent is CGenericDTMFEvent) {
                eventType = EEventType.CGenericDTMFEvent.ToString();
            } else if (_objectEvent is CGenericDTMFToPlay) {
                eventType = EEventType.CGenericDTMFToPlay.ToString();
            } else if (_objectEvent is CGenericNoteEvent) {
                eventType = EEventType.CGenericNoteEvent.ToString();
            } else if (_objectEvent is CNotification) {
                eventType = EEventType.CNotification.ToString();
            } else if (_objectEvent is CGenericApplicationEvent) {
                eventType = EEventType.CGenericApplicationEvent.ToString();
            } else if (_objectEvent == null &&
                (_objectName == EDeviceRecordState.DeviceStateInService.ToString() ||
                _objectName == EDeviceRecordState.DeviceStateOutOfService.ToString() ||
                _objectName == EDeviceRecordState.DeviceStateUnknown.ToString())) {
                // Reached only with a null payload and an objectName equal to one of the three
                // enum names, such as "DeviceStateInService". Any other unmatched case leaves
                // eventType null.
                eventType = EEventType.CGenericDeviceSet.ToString();
            }
        }

        /// <summary>
        /// eventType is taken from the caller and not from the payload, while the setter still
        /// files the payload into its typed field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericEvent(EEventType _eventType, String _userGuid, String _objectGuid, String _objectName, Object _objectEvent) {
            eventType = _eventType.ToString();
            userGuid = _userGuid;
            objectGuid = _objectGuid;
            objectName = _objectName;
            objectEvent = _objectEvent;
            creationDate = DateTime.Now;
        }

        /// <summary>
        /// Note: should not be used to create event, only to notify over Web services !
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericEvent(String _eventType, String _userGuid, String _objectGuid, String _objectName, String _eventXML) {
            // Only the identifying strings are set. objectEvent and every typed field stay null,
            // and eventType is copied verbatim without checking it against EEventType.
            eventType = _eventType;
            userGuid = _userGuid;
            objectGuid = _objectGuid;
            objectName = _objectName;
            creationDate = DateTime.Now;
        }

        #endregion
    }

    #endregion CGenericEvent

    #region CGenericServerEvent

    /// <summary>
    /// Payload with a message and a reason. Both are always emitted, because EmitDefaultValue is
    /// left at its default.
    /// </summary>
    [DataContract]
    [Serializable]
    public class CGenericServerEvent
    {
        [DataMember]
        public String message;
        [DataMember]
        public String reason;

        #region Constructor(s)

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericServerEvent(String _message, String _reason) {
            message = _message;
            reason = _reason;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericServerEvent(String _message) {
            // Reason becomes "" rather than null, so it serializes as an empty string.
            message = _message;
            this.reason = "";
        }

        /// <summary>
        /// Leaves both strings null, for deserializers and callers that fill the fields later.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericServerEvent() {
        }

        #endregion Constructor(s)
    }

    #endregion CGenericServerEvent

    #region SRuleState

    /// <summary>
    /// Value type, so copies are independent, and a default instance has null strings and the zero
    /// value of ERuleActivationState.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct SRuleState
    {
        /// <summary>
        /// Null strings are omitted from serialized output. Receivers must treat a missing member
        /// as null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public String RuleGuid;
        [DataMember(EmitDefaultValue = false)]
        public String Name;
        [DataMember(EmitDefaultValue = false)]
        public String ForwardNunber;
        /// <summary>
        /// Always emitted, even at the enum's zero value, because it lacks EmitDefaultValue =
        /// false.
        /// </summary>
        [DataMember]
        public ERuleActivationState ActivationState;

        #region Constructor(s)

        /// <summary>
        /// Assigns all four fields exactly as given, without validation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SRuleState(String ruleGuid, String name, String forwardNunber, ERuleActivationState activationState) {
            RuleGuid = ruleGuid;
            Name = name;
            ForwardNunber = forwardNunber;
            ActivationState = activationState;
        }

        #endregion Constructor(s)
    }

    #endregion SRuleState
}
