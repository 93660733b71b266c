/*
 * Holds the state of one telephony connection for a monitored device and turns it into stored call
 * records. Callers feed it through the state setter, which stamps the start, ringing-end and end
 * times. They also feed it through the speaker setters, which fill two remote-party slots plus the
 * redirection and call-log parties. updateSpeakerInfo and updateQueueSpeakerInfo resolve those
 * parties to contacts and refresh the display prefix. save writes the CDocument open on its first
 * pass and closed on a later one; the closing pass adds a CCallHistory row, an unanswered-call
 * notification, an optional external ODBC insert and an optional missed-call email.
 */
using System;
using System.Xml.Serialization;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.Serialization;
using SelleNia;
using System.Runtime.Caching;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Members marked DataMember make up the data contract, and KnownType lets CGenericUser values
    /// travel through it. A member marked EmitDefaultValue = false is left out of the serialized
    /// output while it holds its default, so a null party or empty string simply does not appear.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(CGenericUser))]
    public class CGenericConnection : INotifyPropertyChanged
    {
        /// <summary>
        /// Owner user of the connection. updateSpeakerInfo needs it non-empty and in Guid format,
        /// passes it to every contact resolution, and does nothing when it equals a non-empty
        /// m_queueGuid. save copies it into the call and uses it for the per-user email parameters.
        /// </summary>
        [DataMember]
        public string m_userGuid
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                return this._userGuid;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                _userGuid = value;
            }
        }

        [XmlIgnore]
        private string _userGuid;
        /// <summary>
        /// Queue the connection is tied to. updateQueueSpeakerInfo only works when it is non-empty
        /// and parses as a Guid; a value that does not parse throws there and is caught and traced.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string m_queueGuid
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                return this._queueGuid;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                _queueGuid = value;
            }
        }

        [XmlIgnore]
        private string _queueGuid;
        [DataMember(EmitDefaultValue = false)]
        public string m_ccoId;
        /// <summary>
        /// Copied by the copy constructor and sent to the external database as the connection
        /// column when it is not an empty string.
        /// </summary>
        [DataMember]
        public string m_connectionId;
        [DataMember]
        public string m_cstaId;
        [DataMember]
        public string m_correlatorId;
        [DataMember]
        public string m_eventTimeStamp;
        [XmlIgnore]
        private TWS_Constants.EConnectionState _currentState;
        /// <summary>
        /// Assigning the state also maintains the three call timestamps that save later turns into
        /// the success flag and the ringing and speaking durations. Only INITIATED, DELIVERED and
        /// FAILED move timestamps; any other value is stored without touching them. The same value
        /// assigned twice can still move times: a repeated FAILED, for instance, restamps m_timeEnd
        /// and drags the ringing mark along with it.
        /// </summary>
        [DataMember]
        public TWS_Constants.EConnectionState m_currentState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                return this._currentState;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                _currentState = value;
                // Only the first INITIATED stamps, because later ones find m_timeStart already
                // set. All three times become the same instant, so ringing and speaking are both
                // zero until a later state moves them. Example: initiated at 10:00:00 gives start
                // = ringing mark = end = 10:00:00.
                if (_currentState == TWS_Constants.EConnectionState.STATE_INITIATED)
                {
                    if (m_timeStart == DateTime.MinValue)
                    {
                        m_timeStart = m_timeStart1 = m_timeEnd = DateTime.Now;
                    }
                }
                else if (_currentState == TWS_Constants.EConnectionState.STATE_DELIVERED)
                {
                    // The ringing mark moves only while it still equals the start: on the first
                    // delivery after INITIATED, or when nothing was stamped yet and both are
                    // MinValue. Example: initiated at 10:00:00 and delivered at 10:00:05 gives
                    // start 10:00:00 and mark = end = 10:00:05. A second delivery then leaves all
                    // three alone.
                    if (m_timeStart == m_timeStart1)
                        m_timeStart1 = m_timeEnd = DateTime.Now;

                    // A delivery with no earlier INITIATED leaves the start at MinValue, so it is
                    // put one tick (100 ns) before the ringing mark. Start and mark then differ,
                    // and the ringing time rounds to zero seconds. Example: delivered at 10:00:05
                    // with no INITIATED gives start 10:00:04.9999999 and mark = end = 10:00:05.
                    if (m_timeStart == DateTime.MinValue)
                        m_timeStart = m_timeStart1 - new TimeSpan(1);
                }
                else if (_currentState == TWS_Constants.EConnectionState.STATE_FAILED)
                {
                    // Read before m_timeEnd is restamped, since afterwards the old equality is
                    // gone. Worked case: start 10:00:00, mark = end = 10:00:05, failed at
                    // 10:00:20. That gives noTalking true, end 10:00:20 and mark 10:00:20, so save
                    // records 20 s of ringing and 0 s of speaking.
                    bool noTalking = m_timeEnd == m_timeStart1;
                    m_timeEnd = DateTime.Now;

                    // When the call failed before any delivery moved the ringing mark, or before
                    // any talking phase moved the end past it, the mark is moved to the end. The
                    // talking time then becomes 0, and save() sees m_timeEnd == m_timeStart1 and
                    // records the call as unanswered.
                    if (m_timeStart == m_timeStart1 || noTalking)
                        m_timeStart1 = m_timeEnd;
                }
            }
        }
        [DataMember]
        public TWS_Constants.EConnectionState m_currentSubState;
        /// <summary>
        /// Read by updateGenericUser to choose the display prefix while the state is INITIATED, and
        /// copied by the copy constructor.
        /// </summary>
        [DataMember]
        public TWS_Constants.EStateReason m_currentReason;
        [DataMember]
        public TWS_Constants.EEventReason m_eventReason;
        [DataMember]
        public TWS_Constants.EMediaType m_mediaType;
        [XmlIgnore]
        public TWS_Constants.EConnectionState m_lastState;
        /// <summary>
        /// Cast to int into the stored call's IncomingCall, and tested by save, updateGenericUser
        /// and updateQueueSpeakerInfo. The three-argument constructor starts it at INCOMMING; the
        /// other constructors leave the enum default.
        /// </summary>
        [DataMember]
        public TWS_Constants.EConnectionDirection m_connectionDirection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                return this._connectionDirection;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                _connectionDirection = value;
            }
        }

        private TWS_Constants.EConnectionDirection _connectionDirection;
        /// <summary>
        /// Monitored device number. It appears in the trace lines of this class, becomes the call's
        /// Device, and goes to the external DeviceNumber column.
        /// </summary>
        [DataMember]
        public string m_deviceNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                    return this._deviceNumber;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                _deviceNumber = value;

            }

        }
        private string _deviceNumber;

        [DataMember]
        public string m_domainGuid;
        [DataMember(EmitDefaultValue = false)]
        public string m_domainName;
        /// <summary>
        /// A new Guid string from the default and three-argument constructors, or copied by the
        /// copy constructor. The three-argument constructor also makes it the document Guid, which
        /// is the key save uses to reload the document.
        /// </summary>
        [DataMember]
        public string m_callLogId;
        [DataMember(EmitDefaultValue = false)]
        public string m_callLogIdRoot2;
        /// <summary>
        /// m_timeStart, m_timeStart1 and m_timeEnd bound the call. save counts ringing from
        /// m_timeStart to m_timeStart1 and speaking from m_timeStart1 to m_timeEnd. Equal m_timeEnd
        /// and m_timeStart1 mark the call as unanswered (Success 0). All three start at
        /// DateTime.MinValue and are moved by the m_currentState setter.
        /// </summary>
        [DataMember]

        public DateTime m_timeStart;
        [DataMember]
        public DateTime m_timeStart1;
        [DataMember]
        public DateTime m_timeEnd;
        /// <summary>
        /// Exposes the two-slot remote-party array itself, not a copy. Assigning it swaps the array
        /// that the speaker methods read and lock on. save does nothing while slot 0 of this array
        /// is null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CGenericUser[] m_Users
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                return p_genericSpeakers;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                p_genericSpeakers = value;
            }

        }
        public CGenericUser m_QueueUsers;
        /// <summary>
        /// genericLastRedirectedUser, genericForwardedUser and genericCalledUser expose the live
        /// redirection parties filled by the matching set…Speaker methods. While they are null they
        /// are left out of the serialized data.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CGenericUser genericLastRedirectedUser
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                    return this.p_genericLastRedirectedSpeaker;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                    this.p_genericLastRedirectedSpeaker = value;
            }

        }
        [DataMember(EmitDefaultValue = false)]
        public CGenericUser genericForwardedUser
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                    return this.p_genericForwardedSpeaker;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                    this.p_genericForwardedSpeaker = value;
            }

        }
        [DataMember(EmitDefaultValue = false)]
        public CGenericUser genericCalledUser
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                    return this.p_genericCalledSpeaker;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
            {
                    this.p_genericCalledSpeaker = value;
            }

        }
        /// <summary>
        /// Read-only view of the first calling party recorded for the call log; only
        /// setCallingSpeakerCallLog assigns it.
        /// </summary>
        [XmlIgnore]
        public CGenericUser m_genericCallingSpeakerCallLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
            {
                    return this.p_genericCallingSpeakerCallLog;
            }
        }
        /// <summary>
        /// Speaker snapshots built from resolved parties. updateQueueSpeakerInfo appends to it, and
        /// save hands the same list to the call as its Speakers and writes nothing while it is
        /// empty.
        /// </summary>
        [XmlIgnore]
        public List<CSpeaker> m_speakers;

        /// <summary>
        /// Current remote parties, two slots, index 0 or 1. The speaker methods that lock use this
        /// array as the lock object.
        /// </summary>
        [XmlIgnore]
        private CGenericUser[] p_genericSpeakers;
        /// <summary>
        /// Kept in step with p_genericSpeakers by setSpeaker. Each slot holds its own CGenericUser
        /// built from the same arguments, so resolving or flagging the live party does not change
        /// the queue copy.
        /// </summary>
        [XmlIgnore]
        private CGenericUser[] p_genericQueueSpeakers;
        [XmlIgnore]
        private CGenericUser p_genericCalledSpeaker;
        [XmlIgnore]
        private CGenericUser p_genericLastRedirectedSpeaker;
        [XmlIgnore]
        private CGenericUser p_genericForwardedSpeaker;

        /// <summary>
        /// The …CallLog fields hold the parties for the history row. The called, calling, forwarded
        /// and last-redirected entries keep the first non-empty number. The alerting entry changes
        /// whenever a new number alerts, and the answering entry takes the latest non-empty number.
        /// </summary>
        [XmlIgnore]
        private CGenericUser p_genericCalledSpeakerCallLog;
        [XmlIgnore]
        private CGenericUser p_genericCallingSpeakerCallLog;
        [XmlIgnore]
        private CGenericUser p_genericLastRedirectedSpeakerCallLog;
        [XmlIgnore]
        private CGenericUser p_genericForwardedSpeakerCallLog;
        [XmlIgnore]
        private CGenericUser p_genericAlertingSpeakerCallLog;
        [XmlIgnore]
        private CGenericUser p_genericAnsweringSpeakerCallLog;
        [XmlIgnore]
        public string m_NextActionCall;

        [XmlIgnore]
        public bool m_needSpeakerUpdate;
        [XmlIgnore]
        public bool m_needQueueSpeakerUpdate;
        [DataMember]
        public CCallAction m_callAction;
        /// <summary>
        /// Set by save as soon as it passes its guards. updateQueueSpeakerInfo checks it so that it
        /// triggers save only once per connection.
        /// </summary>
        [XmlIgnore]
        public bool m_IsSaved;
        [XmlIgnore]
        public byte[] m_DynamicId;
        /// <summary>
        /// Sent to the external database as the ConnectionParent column when it is not null or
        /// empty.
        /// </summary>
        [XmlIgnore]
        public string connectionRoot;
        [XmlIgnore]
        public string connectionChild;
        [XmlIgnore]
        public System.Collections.Hashtable sameConnectionIds;
        /// <summary>
        /// updateGenericUser only sets display prefixes on an incoming connection when this equals
        /// 129.
        /// </summary>
        [XmlIgnore]
        public int m_monitorSet;
        /// <summary>
        /// Document written by save. The first save stores it open. A later save replaces this
        /// reference with the copy loaded from the database by Guid and stores that one closed.
        /// </summary>
        [XmlIgnore]
        public CDocument m_doc;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericConnection()
        {
            p_genericSpeakers = new CGenericUser[2];
            p_genericQueueSpeakers = new CGenericUser[2];

            m_NextActionCall = "";
            ClTrace.WriteLine("CGenericConnection Default Constructor Start");

            m_callLogId = System.Guid.NewGuid().ToString();
            m_eventReason = EEventReason.NONE;
            m_currentState = TWS_Constants.EConnectionState.STATE_IDLE;
            m_speakers = new List<CSpeaker>();
            m_doc = new CDocument();
            m_IsSaved = false;
        }

        /// <summary>
        /// Copies only the identity, state, reason, device and document reference; speakers, times,
        /// direction and user are not copied. The document object is shared, so changes made
        /// through one connection are seen by the other until save reassigns m_doc. Assigning
        /// m_currentState runs the setter on this new object whose times are still MinValue: an
        /// INITIATED state stamps all three times with the current clock, and DELIVERED sets the
        /// mark to now and the start one tick earlier.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericConnection(ref CGenericConnection genericConnection)
        {
            p_genericSpeakers = new CGenericUser[2];
            p_genericQueueSpeakers = new CGenericUser[2];
            m_NextActionCall = "";


            m_connectionId = genericConnection.m_connectionId;
            m_callLogId = genericConnection.m_callLogId;
            m_currentState = genericConnection.m_currentState;
            m_currentReason = genericConnection.m_currentReason;
            m_deviceNumber = genericConnection.m_deviceNumber;
            m_eventReason = EEventReason.NONE;
            m_speakers = new List<CSpeaker>();
            m_doc = genericConnection.m_doc;
            m_IsSaved = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericConnection(string szDomain, string userGuid, string szConnId)
        {
            p_genericSpeakers = new CGenericUser[2];
            p_genericQueueSpeakers = new CGenericUser[2];
            m_NextActionCall = "";

            ClTrace.WriteLine("CGenericConnection constructor");
            m_speakers = new List<CSpeaker>();
            m_callLogId = Guid.NewGuid().ToString();

            m_userGuid = userGuid;
            m_domainGuid = szDomain;

            m_connectionDirection = TWS_Constants.EConnectionDirection.INCOMMING;
            m_IsSaved = false;

            m_doc = new CDocument();
            m_doc.Guid = m_callLogId;
            m_doc.OwnerGuid = m_userGuid;
            m_doc.CreateOn = DateTime.Now;
            m_doc.ActionType = EActionType.CallsUnanswered;
            m_doc.Subject = "";
            m_doc.Acls = new List<string>();
            m_doc.Acls.Add(m_userGuid);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void writeException(Exception ex, string source)
        {
            ClTrace.WriteLine("CGenericConnection." + source + " : For Device(" + m_deviceNumber + ") - Exception: " + ex.Message);
            ClTraceEvt.WriteEvt("CGenericConnection." + source + "(" + m_deviceNumber + ") - Exception " + ex.Message + "\r\n" + ex.Source + "\r\n" + ex.StackTrace, EventLogEntryType.Error);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser getGenericSpeaker(int number)
        {
            return p_genericSpeakers[number];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setCurrentState()
        {
            ClTrace.WriteLine("Attention, desactivation setCurrentState");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser getSpeaker(int number)
        {
            return p_genericSpeakers[number];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int getSpeakersLength()
        {
            int length = 0;
            lock (p_genericSpeakers)
            {
                try
                {
                    if (p_genericSpeakers != null)
                    {
                        for (int i = 0; i < p_genericSpeakers.Length; i++)
                        {
                            if (p_genericSpeakers[i] != null)
                            {
                                length++;
                            }
                        }
                    }
                }catch(Exception ex)
                {
                    writeException(ex, "getSpeakersLength");
                }
            }
            return length;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void updateGenericUser()
        {
            lock (p_genericSpeakers)
            {
                try
                {
                    ClTrace.WriteLine("CGenericConnection.updateGenericUser Device(" + m_deviceNumber + ")");
                    if (!(p_genericSpeakers[0] != null && p_genericSpeakers[1] != null))
                    {
                        if (p_genericSpeakers[0] != null)
                        {
                            // Prefixes apply only to incoming connections with m_monitorSet 129;
                            // in every other case the prefix keeps its previous value.
                            if (m_connectionDirection == EConnectionDirection.INCOMMING && m_monitorSet == 129)
                            {
                                switch (m_currentState)
                                {
                                    case EConnectionState.STATE_QUEUED:
                                        p_genericSpeakers[0].m_displayPrefix = "[Queue] ";
                                        break;
                                    // For INITIATED the reason chooses the prefix, and a reason
                                    // other than the four tested leaves the previous prefix in
                                    // place. Example: INITIATED with FORWARDED gives "[Queue] ",
                                    // the same prefix a QUEUED state gives, while PARKED gives
                                    // "[Parked] ".
                                    case EConnectionState.STATE_INITIATED:
                                        if (m_currentReason == EStateReason.FORWARDED)
                                        {
                                            p_genericSpeakers[0].m_displayPrefix = "[Queue] ";
                                        }
                                        else if (m_currentReason == EStateReason.PARKED)
                                        {
                                            p_genericSpeakers[0].m_displayPrefix = "[Parked] ";
                                        }
                                        else if (m_currentReason == EStateReason.INTRUDED)
                                        {
                                            p_genericSpeakers[0].m_displayPrefix = "[Intruded] ";
                                        }
                                        else if(m_currentReason == EStateReason.UNKNOWN)
                                        {
                                            p_genericSpeakers[0].m_displayPrefix = "";
                                        }

                                        break;
                                    case EConnectionState.STATE_CAPTURED:
                                        p_genericSpeakers[0].m_displayPrefix = "";
                                        break;
                                    case EConnectionState.STATE_PARKED:
                                        p_genericSpeakers[0].m_displayPrefix = "[Parked] ";
                                        break;
                                    default:
                                        p_genericSpeakers[0].m_displayPrefix = "";
                                        break;
                                }
                            }
                        }
                        else
                        {
                            ClTrace.WriteLine("CGenericConnection.updateGenericUser Device(" + m_deviceNumber + ") !!!!!!!!!!!!!!!!!!!!!!!!!! Speaker is Null !!!!!!!!!!!!!!!!!!!!!!!!!!");
                        }
                    }
                    ClTrace.WriteLine("CGenericConnection.updateGenericUser Device(" + m_deviceNumber + ") End");
                }
                catch (Exception exception1)
                {
                    writeException(exception1, "updateGenericUser");
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool hasSpearkerToUpdate()
        {
            bool needUpdate = false;
            if (p_genericSpeakers != null)
            {
                lock (p_genericSpeakers)
                {
                    foreach (CGenericUser g in p_genericSpeakers)
                    {
                        if (g != null && g.m_needUpdate)
                            needUpdate = true;
                    }
                }
            }
            return needUpdate;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setSpeaker(int number, string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            ClTrace.WriteLine("CGenericConnection.setSpeaker Call log: ");

            lock (p_genericSpeakers)
            {
                try
                {
                    if (p_genericSpeakers[number] == null)
                    {
                        // A new object takes domain, direction and number. On an existing object
                        // only the raw number changes, so its domain, direction and resolved
                        // contact fields remain from the first call.
                        p_genericSpeakers[number] = new CGenericUser(domainGuid, connectionDirection, user);
                    }
                    else
                    {
                        p_genericSpeakers[number].m_rawUserNumber = user;
                    }

                    if (p_genericQueueSpeakers[number] == null)
                    {
                        p_genericQueueSpeakers[number] = new CGenericUser(domainGuid, connectionDirection, user);
                    }
                    else
                    {
                        p_genericQueueSpeakers[number].m_rawUserNumber = user;
                    }
                }
                catch (Exception exception)
                {
                    writeException(exception, "setSpeaker");
                }
            }

            p_genericSpeakers[number].m_IsRedList = false;

            return p_genericSpeakers[number];
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setLastRedirectedSpeaker(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            if (user == null)
            {
                p_genericLastRedirectedSpeaker = null;
            }
            else if (p_genericLastRedirectedSpeaker == null)
            {
                p_genericLastRedirectedSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            }
            else if(p_genericLastRedirectedSpeaker.m_rawUserNumber != user)
            {
                p_genericLastRedirectedSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            }
            return p_genericLastRedirectedSpeaker;

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setForwardedSpeaker(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            if (user == null)
            {
                p_genericForwardedSpeaker = null;
            }
            else if (p_genericForwardedSpeaker == null)
            {
                p_genericForwardedSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            }
            else if (p_genericForwardedSpeaker.m_rawUserNumber != user)
            {
                p_genericForwardedSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            }
            return p_genericForwardedSpeaker;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setCalledSpeaker(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            if (user == null)
            {
                p_genericCalledSpeaker = null;
            }
            else if (p_genericCalledSpeaker == null)
            {
                p_genericCalledSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            }
            else if (p_genericCalledSpeaker.m_rawUserNumber != user)
            {
                p_genericCalledSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            }
            return p_genericCalledSpeaker;

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setCalledSpeakerCallLog(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            if (p_genericCalledSpeakerCallLog == null && !String.IsNullOrEmpty(user))
            {
                p_genericCalledSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }
            return p_genericCalledSpeakerCallLog;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setCallingSpeakerCallLog(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            if (p_genericCallingSpeakerCallLog == null && !String.IsNullOrEmpty(user))
            {
                p_genericCallingSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }
            return p_genericCallingSpeakerCallLog;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setForwardedSpeakerCallLog(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            if (p_genericForwardedSpeakerCallLog == null && !String.IsNullOrEmpty(user))
            {
                p_genericForwardedSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }
            return p_genericForwardedSpeakerCallLog;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setAltertingSpeakerCallLog(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            //Patch For Opensip LastRedirectionDevice issue
            if (String.IsNullOrEmpty(user))
                user = String.Empty;
            if (p_genericAlertingSpeakerCallLog == null)
            {
                p_genericAlertingSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }
            else if (p_genericAlertingSpeakerCallLog.m_rawUserNumber != user && !String.IsNullOrEmpty(user))
            {
                // Both redirect calls must read the old raw number before the field is replaced.
                // If the first entry had an empty number, the live last-redirected party is built
                // with that empty string, while the call-log copy ignores it.
                setLastRedirectedSpeaker(domainGuid, connectionDirection, p_genericAlertingSpeakerCallLog.m_rawUserNumber);
                setLastRedirectedSpeakerCallLog(domainGuid, connectionDirection, p_genericAlertingSpeakerCallLog.m_rawUserNumber);
                p_genericAlertingSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }
            return p_genericAlertingSpeakerCallLog;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setAnsweringSpeakerCallLog(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            if (!String.IsNullOrEmpty(user))
                p_genericAnsweringSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            return p_genericAnsweringSpeakerCallLog;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser setLastRedirectedSpeakerCallLog(string domainGuid, TWS_Constants.EConnectionDirection connectionDirection, string user)
        {
            if (p_genericLastRedirectedSpeakerCallLog == null && !String.IsNullOrEmpty(user))
            {
                p_genericLastRedirectedSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }
            return p_genericLastRedirectedSpeakerCallLog;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void setSpeakerNull(int number)
        {
            lock (p_genericSpeakers)
            {
                if (p_genericSpeakers.Length > number)
                {
                    if (p_genericSpeakers[number] != null)
                    {
                        p_genericSpeakers[number] = null;
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void removeSpeaker(string remoteUser)
        {
            lock (p_genericSpeakers)
            {
                try
                {
                    if (p_genericSpeakers[0] != null && p_genericSpeakers[0].m_rawUserNumber == remoteUser)
                    {
                        p_genericSpeakers[0] = null;
                        if (p_genericSpeakers[1] != null)
                        {
                            p_genericSpeakers[0] = p_genericSpeakers[1];
                            p_genericSpeakers[1] = null;
                        }
                    }

                    if (p_genericSpeakers[1] != null && p_genericSpeakers[1].m_rawUserNumber == remoteUser)
                    {
                        p_genericSpeakers[1] = null;
                    }
                }
                catch (Exception exception)
                {
                    writeException(exception, "removeSpeaker");
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void updateSpeakerCallLog(CGenericConnection genericConnexion, CGenericUser source)
        {
            ClTrace.WriteLine("CGenericConnection.updateSpeakerCallLog Source is: ");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String getUserInfoName(CGenericUser gs)
        {
            if (String.IsNullOrEmpty(gs.Firstname) == false && String.IsNullOrEmpty(gs.Lastname) == false)
                return gs.Firstname + ' ' + gs.Lastname;
            else if (String.IsNullOrEmpty(gs.Lastname) == false && String.IsNullOrEmpty(gs.Company) == false)
                return gs.Lastname + ' ' + gs.Company;
            else if (String.IsNullOrEmpty(gs.Firstname) == false && String.IsNullOrEmpty(gs.Company) == false)
                return gs.Firstname + ' ' + gs.Company;
            else if (String.IsNullOrEmpty(gs.Lastname) == false)
                return gs.Lastname;
            else if (String.IsNullOrEmpty(gs.Firstname) == false)
                return gs.Firstname;
            else if (String.IsNullOrEmpty(gs.Company) == false)
                return gs.Company;
            else
                return String.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CSpeaker getSpeakerFromContact(CGenericUser gu, CGenericConnection gc)
        {
            CSpeaker sp = null;

            if (gu.PersonGuid != null)
            {
                sp = new CSpeaker();
                sp.UserGuid = gu.IsUser ? gu.Guid : null;
                sp.PersonGuid = gu.PersonGuid;
                sp.Firstname = gu.Firstname;
                sp.Lastname = gu.Lastname;
                sp.Phone = gu.m_publicUserNumber;
                sp.Company = gu.Company;
                sp.Picture = gu.Picture;

                // The cause follows the connection's current state at the time of the call. States
                // not listed here, such as CAPTURED or QUEUED, leave Cause at its default value.
                switch (gc.m_currentState)
                {
                    case EConnectionState.STATE_INITIATED:
                        sp.Cause = ESpeakerCause.INITIATING;
                        break;

                    case EConnectionState.STATE_DELIVERED:
                        sp.Cause = ESpeakerCause.RINGING;
                        break;

                    case EConnectionState.STATE_ESTABLISHED:
                        sp.Cause = ESpeakerCause.TALKING;
                        break;

                    case EConnectionState.STATE_NETWORK_REACHED:
                        sp.Cause = ESpeakerCause.BUSY;
                        break;

                    case EConnectionState.STATE_FAILED:
                        sp.Cause = ESpeakerCause.DISCONNECTED;
                        break;
                }
                // The type is MOBILE for every speaker built here, whatever the number; save
                // copies it into ContactPhoneType.
                sp.Type = ESpeakerType.MOBILE;
                sp.On = DateTime.Now;
            }

            return sp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void updateSpeakerInfo(CGenericConnection genericConnexion)
        {
            ClTrace.WriteLine("CGenericHistoricReferentials.update Start");

            lock (genericConnexion)
            {
                try
                {
                    ClTrace.WriteLine("_________________CGenericHistoricReferentials.update Start__________________");
                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " hasSpearkerToUpdate " + genericConnexion.hasSpearkerToUpdate());
                    // This trace tolerates an empty slot 0; its fields are then written as empty.
                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " Speaker0 needUpdate " + genericConnexion.p_genericSpeakers[0]?.m_needUpdate + " rawUserData" + genericConnexion.p_genericSpeakers[0]?.m_rawUserNumber + " PublicUserNumber " + genericConnexion.p_genericSpeakers[0]?.m_publicUserNumber);
                    ClTrace.WriteLine("_________________CGenericHistoricReferentials.update Start__________________");

                    bool update = false;

                    if (genericConnexion.m_queueGuid != null && genericConnexion.m_queueGuid != string.Empty &&
                        genericConnexion.m_userGuid != null && genericConnexion.m_userGuid != string.Empty &&
                        genericConnexion.m_userGuid == genericConnexion.m_queueGuid)
                    {
                        return;
                    }

                    if (genericConnexion.m_userGuid != null && genericConnexion.m_userGuid != string.Empty)
                    {
                        lock (genericConnexion)
                        {
                            Guid user_GUID = new Guid(genericConnexion.m_userGuid);

                            // Slot 0 is resolved by its public number. If resolution leaves it
                            // without a PersonGuid, a separate contact is built from the PBX name
                            // and the number, with the number hidden behind CConstants.Unavailable
                            // when the party is red-listed.
                            if (genericConnexion.p_genericSpeakers[0] != null && genericConnexion.p_genericSpeakers[0].m_needUpdate)
                            {
                                update = true;
                                if (!String.IsNullOrEmpty(genericConnexion.p_genericSpeakers[0].m_rawUserNumber))
                                {
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " RawUserNumber " + genericConnexion.p_genericSpeakers[0].m_rawUserNumber);

                                    // CurContact starts as the slot object. Resolve takes it by
                                    // ref and may point it at another object. In that case the
                                    // PersonGuid, name and phone fields below go to that object,
                                    // while m_publicUserNumber, m_needUpdate and m_UserInfoName
                                    // are written on the slot object.
                                    CContact CurContact = genericConnexion.p_genericSpeakers[0];
                                    //Normalize 
                                    CContext.Controllers.Contacts.Resolve(ref CurContact, genericConnexion.p_genericSpeakers[0].m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);

                                    if (CurContact.PersonGuid == null)
                                    {
                                        ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + "  m_rawUserNumber :" + genericConnexion.p_genericSpeakers[0].m_rawUserNumber + " m_PbxName :" + genericConnexion.p_genericSpeakers[0].m_PbxName);

                                        // A fresh Guid serves as both person and contact Guid, so
                                        // getSpeakerFromContact will accept this party later.
                                        // Without a PBX name all three name parts are emptied,
                                        // which makes getUserInfoName return an empty string.
                                        CurContact.PersonGuid = Guid.NewGuid().ToString();
                                        CurContact.Guid = CurContact.PersonGuid;
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericSpeakers[0].m_PbxName))
                                            CurContact.Lastname = genericConnexion.p_genericSpeakers[0].m_PbxName;
                                        else
                                        {
                                            CurContact.Lastname = String.Empty;
                                            CurContact.Firstname = String.Empty;
                                            CurContact.Company = String.Empty;
                                        }
                                        CContactInfo CurInfo = new CContactInfo();
                                        // For a red-listed party the number becomes
                                        // CConstants.Unavailable on the contact and on
                                        // m_publicUserNumber, so the speaker snapshot built later
                                        // carries no real number. save's incoming guard then still
                                        // lets the call through, because it only rejects
                                        // unavailable numbers that are not red-listed.
                                        if (genericConnexion.p_genericSpeakers[0].m_IsRedList)
                                        {
                                            CurInfo.RedList = "Hidden";
                                            CurInfo.Value = CConstants.Unavailable;
                                            CurInfo.RawValue = CConstants.Unavailable;
                                            genericConnexion.p_genericSpeakers[0].m_publicUserNumber = CConstants.Unavailable;
                                        }
                                        else
                                        {
                                            CurInfo.Value = genericConnexion.p_genericSpeakers[0].m_publicUserNumber;
                                            CurInfo.RawValue = genericConnexion.p_genericSpeakers[0].m_publicUserNumber;
                                        }
                                        CurInfo.Type = EContactInfoType.Phone;
                                        if (CurContact.Phones == null)
                                            CurContact.Phones = new List<CContactInfo>();
                                        CurContact.Phones.Add(CurInfo);
                                    }
                                    genericConnexion.p_genericSpeakers[0].m_needUpdate = false;
                                    genericConnexion.p_genericSpeakers[0].m_UserInfoName = getUserInfoName(genericConnexion.p_genericSpeakers[0]);
                                    updateSpeakerCallLog(genericConnexion, genericConnexion.p_genericSpeakers[0]);
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " RawUserNumber " + genericConnexion.p_genericSpeakers[0].m_rawUserNumber + " UserInfoName " + genericConnexion.p_genericSpeakers[0].m_UserInfoName);
                                }
                                else
                                {
                                    // Slot 0 without a raw number becomes an [Unknown] contact
                                    // with an unavailable number and display name, built without
                                    // calling Resolve. save later skips incoming calls whose slot
                                    // 0 number is unavailable and not red-listed, so such incoming
                                    // calls are not stored.
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " RawUserNumber is empty");
                                    genericConnexion.p_genericSpeakers[0].m_needUpdate = false;

                                    CContact CurContact = genericConnexion.p_genericSpeakers[0];

                                    CContactInfo CurInfo = new CContactInfo();
                                    CurInfo.RedList = "Unknown";
                                    CurInfo.Value = CConstants.Unavailable;
                                    CurInfo.RawValue = CConstants.Unavailable;
                                    genericConnexion.p_genericSpeakers[0].m_publicUserNumber = CConstants.Unavailable;

                                    CurContact.PersonGuid = Guid.NewGuid().ToString();
                                    CurContact.Guid = CurContact.PersonGuid;
                                    CurContact.Lastname = "[Unknown]";

                                    if (CurContact.Phones == null)
                                        CurContact.Phones = new List<CContactInfo>();
                                    CurContact.Phones.Add(CurInfo);

                                    genericConnexion.p_genericSpeakers[0].m_UserInfoName = CConstants.Unavailable;
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " RawUserNumber is unknown UserInfoName " + genericConnexion.p_genericSpeakers[0].m_UserInfoName);
                                }
                            }
                            // Slot 1 follows the slot 0 path, with two differences. An empty raw
                            // number only clears the flag and builds no [Unknown] contact, and
                            // updateSpeakerCallLog is not called.
                            if (genericConnexion.p_genericSpeakers[1] != null && genericConnexion.p_genericSpeakers[1].m_needUpdate)
                            {
                                update = true;
                                if (!String.IsNullOrEmpty(genericConnexion.p_genericSpeakers[1].m_rawUserNumber))
                                {
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " RawUserNumber " + genericConnexion.p_genericSpeakers[0].m_rawUserNumber);

                                    CContact CurContact = genericConnexion.p_genericSpeakers[1];
                                    //Normalize 
                                    CContext.Controllers.Contacts.Resolve(ref CurContact, genericConnexion.p_genericSpeakers[1].m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);

                                    if (CurContact.PersonGuid == null)
                                    {
                                        CurContact.PersonGuid = Guid.NewGuid().ToString();
                                        CurContact.Guid = CurContact.PersonGuid;
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericSpeakers[1].m_PbxName))
                                            CurContact.Lastname = genericConnexion.p_genericSpeakers[1].m_PbxName;
                                        else
                                        {
                                            CurContact.Lastname = String.Empty;
                                            CurContact.Firstname = String.Empty;
                                            CurContact.Company = String.Empty;
                                        }
                                        CContactInfo CurInfo = new CContactInfo();
                                        if (genericConnexion.p_genericSpeakers[1].m_IsRedList)
                                        {
                                            CurInfo.RedList = "Hidden";
                                            CurInfo.Value = CConstants.Unavailable;
                                            CurInfo.RawValue = CConstants.Unavailable;
                                            genericConnexion.p_genericSpeakers[1].m_publicUserNumber = CConstants.Unavailable;
                                        }
                                        else
                                        {
                                            CurInfo.Value = genericConnexion.p_genericSpeakers[1].m_publicUserNumber;
                                            CurInfo.RawValue = genericConnexion.p_genericSpeakers[1].m_publicUserNumber;
                                        }
                                        CurInfo.Type = EContactInfoType.Phone;
                                        if (CurContact.Phones == null)
                                            CurContact.Phones = new List<CContactInfo>();
                                        CurContact.Phones.Add(CurInfo);
                                    }
                                    genericConnexion.p_genericSpeakers[1].m_needUpdate = false;
                                    genericConnexion.p_genericSpeakers[1].m_UserInfoName = getUserInfoName(genericConnexion.p_genericSpeakers[1]);
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " RawUserNumber " + genericConnexion.p_genericSpeakers[1].m_rawUserNumber + " UserInfoName " + genericConnexion.p_genericSpeakers[1].m_UserInfoName);
                                }
                                else
                                {
                                    genericConnexion.p_genericSpeakers[1].m_needUpdate = false;
                                }
                            }

                            #region Redirection Information
                            //if user==null then  no update required
                            if (genericConnexion.p_genericLastRedirectedSpeaker != null)
                            {
                                if (genericConnexion.p_genericLastRedirectedSpeaker.m_needUpdate && !String.IsNullOrEmpty(genericConnexion.p_genericLastRedirectedSpeaker.m_rawUserNumber))
                                {

                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " LastRedirectedSpeaker" + genericConnexion.p_genericLastRedirectedSpeaker);
                                    CContact CurContact = genericConnexion.p_genericLastRedirectedSpeaker;
                                    //Normalize 
                                    CContext.Controllers.Contacts.Resolve(ref CurContact, genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);

                                    if (CurContact.PersonGuid == null)
                                    {
                                        CurContact.PersonGuid = Guid.NewGuid().ToString();
                                        CurContact.Guid = CurContact.PersonGuid;
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericLastRedirectedSpeaker.m_PbxName))
                                            CurContact.Lastname = genericConnexion.p_genericLastRedirectedSpeaker.m_PbxName;
                                        else
                                        {
                                            CurContact.Lastname = String.Empty;
                                            CurContact.Firstname = String.Empty;
                                            CurContact.Company = String.Empty;
                                        }
                                        CContactInfo CurInfo = new CContactInfo();
                                        if (genericConnexion.p_genericLastRedirectedSpeaker.m_IsRedList)
                                        {
                                            CurInfo.RedList = "Hidden";
                                            CurInfo.Value = CConstants.Unavailable;
                                            CurInfo.RawValue = CConstants.Unavailable;
                                            genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber = CConstants.Unavailable;
                                        }
                                        else
                                        {
                                            CurInfo.Value = genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber;
                                            CurInfo.RawValue = genericConnexion.p_genericLastRedirectedSpeaker.m_publicUserNumber;
                                        }
                                        CurInfo.Type = EContactInfoType.Phone;
                                        if (CurContact.Phones == null)
                                            CurContact.Phones = new List<CContactInfo>();
                                        CurContact.Phones.Add(CurInfo);
                                    }
                                    genericConnexion.p_genericLastRedirectedSpeaker.m_needUpdate = false;
                                    genericConnexion.p_genericLastRedirectedSpeaker.m_UserInfoName = getUserInfoName(genericConnexion.p_genericLastRedirectedSpeaker);
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " LastRedirectedSpeaker " + genericConnexion.p_genericLastRedirectedSpeaker + " UserInfoName " + genericConnexion.p_genericLastRedirectedSpeaker.m_UserInfoName);
                                }
                                else
                                {
                                    genericConnexion.p_genericLastRedirectedSpeaker.m_needUpdate = false;
                                }
                            }
                            #endregion

                            #region CallLog Information
                            // Of the call-log parties only the called one is resolved here. The
                            // calling, alerting, answering, forwarded and last-redirected call-log
                            // entries are not touched by this method and keep the public number
                            // they were created with.
                            if (genericConnexion.p_genericCalledSpeakerCallLog != null)
                            {
                                if (genericConnexion.p_genericCalledSpeakerCallLog.m_needUpdate && !String.IsNullOrEmpty(genericConnexion.p_genericCalledSpeakerCallLog.m_rawUserNumber))
                                {

                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " CalledSpeakerCallLog" + genericConnexion.p_genericCalledSpeakerCallLog);
                                    CContact CurContact = genericConnexion.p_genericCalledSpeakerCallLog;
                                    //Normalize 
                                    CContext.Controllers.Contacts.Resolve(ref CurContact, genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);

                                    if (CurContact.PersonGuid == null)
                                    {
                                        CurContact.PersonGuid = Guid.NewGuid().ToString();
                                        CurContact.Guid = CurContact.PersonGuid;
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericCalledSpeakerCallLog.m_PbxName))
                                            CurContact.Lastname = genericConnexion.p_genericCalledSpeakerCallLog.m_PbxName;
                                        else
                                        {
                                            CurContact.Lastname = String.Empty;
                                            CurContact.Firstname = String.Empty;
                                            CurContact.Company = String.Empty;
                                        }
                                        CContactInfo CurInfo = new CContactInfo();
                                        if (genericConnexion.p_genericCalledSpeakerCallLog.m_IsRedList)
                                        {
                                            CurInfo.RedList = "Hidden";
                                            CurInfo.Value = CConstants.Unavailable;
                                            CurInfo.RawValue = CConstants.Unavailable;
                                            genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber = CConstants.Unavailable;
                                        }
                                        else
                                        {
                                            CurInfo.Value = genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber;
                                            CurInfo.RawValue = genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber;
                                        }
                                        CurInfo.Type = EContactInfoType.Phone;
                                        if (CurContact.Phones == null)
                                            CurContact.Phones = new List<CContactInfo>();
                                        CurContact.Phones.Add(CurInfo);
                                    }
                                    genericConnexion.p_genericCalledSpeakerCallLog.m_needUpdate = false;
                                    genericConnexion.p_genericCalledSpeakerCallLog.m_UserInfoName = getUserInfoName(genericConnexion.p_genericCalledSpeakerCallLog);
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " CalledSpeakerCallLog " + genericConnexion.p_genericCalledSpeakerCallLog + " UserInfoName " + genericConnexion.p_genericCalledSpeakerCallLog.m_UserInfoName);
                                }
                                else
                                {
                                    genericConnexion.p_genericCalledSpeakerCallLog.m_needUpdate = false;
                                }
                            }

                            // This block resolves the live forwarded party. The call-log forwarded
                            // entry is a separate object and is not changed here.
                            if (genericConnexion.p_genericForwardedSpeaker != null)
                            {
                                if (genericConnexion.p_genericForwardedSpeaker.m_needUpdate && !String.IsNullOrEmpty(genericConnexion.p_genericForwardedSpeaker.m_rawUserNumber))
                                {

                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " p_genericForwardedSpeakerCallLog" + genericConnexion.p_genericForwardedSpeaker);
                                    CContact CurContact = genericConnexion.p_genericForwardedSpeaker;
                                    //Normalize 
                                    CContext.Controllers.Contacts.Resolve(ref CurContact, genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);

                                    if (CurContact.PersonGuid == null)
                                    {
                                        CurContact.PersonGuid = Guid.NewGuid().ToString();
                                        CurContact.Guid = CurContact.PersonGuid;
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericForwardedSpeaker.m_PbxName))
                                            CurContact.Lastname = genericConnexion.p_genericForwardedSpeaker.m_PbxName;
                                        else
                                        {
                                            CurContact.Lastname = String.Empty;
                                            CurContact.Firstname = String.Empty;
                                            CurContact.Company = String.Empty;
                                        }
                                        CContactInfo CurInfo = new CContactInfo();
                                        if (genericConnexion.p_genericForwardedSpeaker.m_IsRedList)
                                        {
                                            CurInfo.RedList = "Hidden";
                                            CurInfo.Value = CConstants.Unavailable;
                                            CurInfo.RawValue = CConstants.Unavailable;
                                            genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber = CConstants.Unavailable;
                                        }
                                        else
                                        {
                                            CurInfo.Value = genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber;
                                            CurInfo.RawValue = genericConnexion.p_genericForwardedSpeaker.m_publicUserNumber;
                                        }
                                        CurInfo.Type = EContactInfoType.Phone;
                                        if (CurContact.Phones == null)
                                            CurContact.Phones = new List<CContactInfo>();
                                        CurContact.Phones.Add(CurInfo);
                                    }
                                    genericConnexion.p_genericForwardedSpeaker.m_needUpdate = false;
                                    genericConnexion.p_genericForwardedSpeaker.m_UserInfoName = getUserInfoName(genericConnexion.p_genericForwardedSpeaker);
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " p_genericForwardedSpeakerCallLog " + genericConnexion.p_genericForwardedSpeaker + " UserInfoName " + genericConnexion.p_genericForwardedSpeaker.m_UserInfoName);
                                }
                                else
                                {
                                    genericConnexion.p_genericForwardedSpeaker.m_needUpdate = false;
                                }
                            }

                            if (genericConnexion.p_genericCalledSpeaker != null)
                            {
                                if (genericConnexion.p_genericCalledSpeaker.m_needUpdate && !String.IsNullOrEmpty(genericConnexion.p_genericCalledSpeaker.m_rawUserNumber))
                                {

                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " p_genericCalledSpeaker" + genericConnexion.p_genericCalledSpeaker);
                                    CContact CurContact = genericConnexion.p_genericCalledSpeaker;
                                    //Normalize 
                                    CContext.Controllers.Contacts.Resolve(ref CurContact, genericConnexion.p_genericCalledSpeaker.m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);

                                    if (CurContact.PersonGuid == null)
                                    {
                                        CurContact.PersonGuid = Guid.NewGuid().ToString();
                                        CurContact.Guid = CurContact.PersonGuid;
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericCalledSpeaker.m_PbxName))
                                            CurContact.Lastname = genericConnexion.p_genericCalledSpeaker.m_PbxName;
                                        else
                                        {
                                            CurContact.Lastname = String.Empty;
                                            CurContact.Firstname = String.Empty;
                                            CurContact.Company = String.Empty;
                                        }
                                        CContactInfo CurInfo = new CContactInfo();
                                        if (genericConnexion.p_genericCalledSpeaker.m_IsRedList)
                                        {
                                            CurInfo.RedList = "Hidden";
                                            CurInfo.Value = CConstants.Unavailable;
                                            CurInfo.RawValue = CConstants.Unavailable;
                                            genericConnexion.p_genericCalledSpeaker.m_publicUserNumber = CConstants.Unavailable;
                                        }
                                        else
                                        {
                                            CurInfo.Value = genericConnexion.p_genericCalledSpeaker.m_publicUserNumber;
                                            CurInfo.RawValue = genericConnexion.p_genericCalledSpeaker.m_publicUserNumber;
                                        }
                                        CurInfo.Type = EContactInfoType.Phone;
                                        if (CurContact.Phones == null)
                                            CurContact.Phones = new List<CContactInfo>();
                                        CurContact.Phones.Add(CurInfo);
                                    }
                                    genericConnexion.p_genericCalledSpeaker.m_needUpdate = false;
                                    genericConnexion.p_genericCalledSpeaker.m_UserInfoName = getUserInfoName(genericConnexion.p_genericCalledSpeaker);
                                    ClTrace.WriteLine("GetSpeaker " + genericConnexion.m_deviceNumber + " p_genericCalledSpeaker" + genericConnexion.p_genericCalledSpeaker + " UserInfoName " + genericConnexion.p_genericCalledSpeaker.m_UserInfoName);
                                }
                                else
                                {
                                    genericConnexion.p_genericCalledSpeaker.m_needUpdate = false;
                                }
                            }
                            #endregion
                            // Only a change to slot 0 or 1 sets update, so resolving the
                            // redirection and call-log parties alone never refreshes the display
                            // prefix.
                            if (update)
                                genericConnexion.updateGenericUser();

                        }
                    }
                }
                catch (Exception ex)
                {
                    ClTrace.WriteLine("CGenericHistoricReferentials.update exception" + ex.Message);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void updateQueueSpeakerInfo(CGenericConnection genericConnexion)
        {
            ClTrace.WriteLine("CGenericHistoricReferentials.updateQueueSpeakerInfo Start");
            try
            {
                if (genericConnexion != null)
                {

                    if (genericConnexion.m_currentState == EConnectionState.STATE_INITIATED ||
                        genericConnexion.m_currentState == EConnectionState.STATE_CAPTURED)
                    {
                        if (genericConnexion.m_connectionDirection == EConnectionDirection.OUTCOMMING)
                        {
                            if (genericConnexion.m_queueGuid != null && genericConnexion.m_queueGuid != string.Empty)
                            {
                                Guid queue_GUID = new Guid(genericConnexion.m_queueGuid);

                                // The queue array only chooses the path. When its slot 0 exists,
                                // the live slot 0 is what gets resolved; the queue slot only has
                                // its flag cleared and is traced.
                                if (genericConnexion.p_genericQueueSpeakers != null && genericConnexion.p_genericQueueSpeakers.Length != 0 &&
                                    genericConnexion.p_genericQueueSpeakers[0] != null)
                                {

                                    genericConnexion.p_genericQueueSpeakers[0].m_needUpdate = false;
                                    ClTrace.WriteLine("CGenericHistoricReferentials.CContext.Controllers.User.Resolve:" + genericConnexion.m_deviceNumber + " - " + genericConnexion.p_genericQueueSpeakers[0].m_rawUserNumber);
                                    CContact CurContact = (genericConnexion.p_genericSpeakers != null && genericConnexion.p_genericSpeakers.Length!=0)?genericConnexion.p_genericSpeakers[0] : null;
                                    // The live slot's own m_needUpdate is not checked, so this
                                    // path resolves it again on every qualifying call.
                                    CContext.Controllers.Contacts.Resolve(ref CurContact, genericConnexion.p_genericSpeakers[0].m_publicUserNumber, genericConnexion.m_userGuid, genericConnexion.m_domainGuid);

                                    // Same build-if-unresolved steps as updateSpeakerInfo, guarded
                                    // so that a null contact is skipped.
                                    if (CurContact != null && CurContact.PersonGuid == null)
                                    {
                                        CurContact.PersonGuid = Guid.NewGuid().ToString();
                                        CurContact.Guid = CurContact.PersonGuid;
                                        if (!String.IsNullOrWhiteSpace(genericConnexion.p_genericSpeakers[0].m_PbxName))
                                            CurContact.Lastname = genericConnexion.p_genericSpeakers[0].m_PbxName;
                                        else
                                        {
                                            CurContact.Lastname = String.Empty;
                                            CurContact.Firstname = String.Empty;
                                            CurContact.Company = String.Empty;
                                        }
                                        CContactInfo CurInfo = new CContactInfo();
                                        if (genericConnexion.p_genericSpeakers[0].m_IsRedList)
                                        {
                                            CurInfo.RedList = "Hidden";
                                            CurInfo.Value = CConstants.Unavailable;
                                            CurInfo.RawValue = CConstants.Unavailable;
                                            genericConnexion.p_genericSpeakers[0].m_publicUserNumber = CConstants.Unavailable;
                                        }
                                        else
                                        {
                                            CurInfo.Value = genericConnexion.p_genericSpeakers[0].m_publicUserNumber;
                                            CurInfo.RawValue = genericConnexion.p_genericSpeakers[0].m_publicUserNumber;
                                        }
                                        CurInfo.Type = EContactInfoType.Phone;
                                        if (CurContact.Phones == null)
                                            CurContact.Phones = new List<CContactInfo>();
                                        CurContact.Phones.Add(CurInfo);
                                    }
                                    if (CurContact != null)
                                    {
                                        // Clearing the live flag here keeps a later
                                        // updateSpeakerInfo from resolving this slot again.
                                        genericConnexion.p_genericSpeakers[0].m_needUpdate = false;
                                        genericConnexion.p_genericSpeakers[0].m_UserInfoName = getUserInfoName(genericConnexion.p_genericSpeakers[0]);
                                    }
                                    ClTrace.WriteLine("CGenericHistoricReferentials.CContext.Controllers.User.Resolve: " + genericConnexion.m_deviceNumber + " - " + (genericConnexion.p_genericQueueSpeakers[0].m_rawUserNumber ?? "") + " - " + (genericConnexion.p_genericQueueSpeakers[0].m_UserInfoName ?? ""));
                                }
                                else
                                {
                                    // Without a queue slot 0, the live slot 0 is marked as an
                                    // [Unknown] party with an unavailable number, as for an empty
                                    // raw number in updateSpeakerInfo. Its display name is not set
                                    // here. Because the direction is outgoing, save's
                                    // unavailable-number guard for incoming calls does not stop
                                    // this call.
                                    if (genericConnexion.p_genericSpeakers != null && genericConnexion.p_genericSpeakers.Length != 0)
                                    {
                                        genericConnexion.p_genericSpeakers[0].m_needUpdate = false;
                                    }
                                    CContact CurContact = (genericConnexion.p_genericSpeakers != null && genericConnexion.p_genericSpeakers.Length != 0) ? genericConnexion.p_genericSpeakers[0] : null;
                                    CContactInfo CurInfo = new CContactInfo();
                                    CurInfo.RedList = "Unknown";
                                    CurInfo.Value = CConstants.Unavailable;
                                    CurInfo.RawValue = CConstants.Unavailable;
                                    if (CurContact != null)
                                    {
                                        genericConnexion.p_genericSpeakers[0].m_publicUserNumber = CConstants.Unavailable;
                                        CurContact.PersonGuid = Guid.NewGuid().ToString();
                                        CurContact.Guid = CurContact.PersonGuid;
                                        CurContact.Lastname = "[Unknown]";

                                        if (CurContact.Phones == null)
                                            CurContact.Phones = new List<CContactInfo>();
                                        CurContact.Phones.Add(CurInfo);
                                    }
                                }

                                if (genericConnexion.m_speakers == null)
                                {
                                    genericConnexion.m_speakers = new List<CSpeaker>();
                                }

                                // getSpeakerFromContact returns null for a slot 0 without
                                // PersonGuid, and then nothing is appended. Its cause follows the
                                // state: INITIATED maps to INITIATING, while CAPTURED is not
                                // mapped.
                                if (genericConnexion.getGenericSpeaker(0) != null)
                                {
                                    CSpeaker newSpeaker=getSpeakerFromContact(genericConnexion.getGenericSpeaker(0), genericConnexion);
                                    if (newSpeaker != null)
                                    {
                                        genericConnexion.m_speakers.Add(newSpeaker);
                                    }
                                }

                                // Only the first qualifying pass saves, because save sets
                                // m_IsSaved, and sendMail false ends save before its email step.
                                if (genericConnexion.m_speakers.Count >= 1)
                                {
                                    if (genericConnexion.m_speakers[0] != null)
                                    {
                                        if (!genericConnexion.m_IsSaved)
                                        {
                                            CGenericConnection.save(genericConnexion, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("CGenericHistoricReferentials.update exception" + ex.Message);
            }
        }

        #region time convertion function for reporting
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static int convertInSecond(DateTime dt)
        {
            return dt.Second + dt.Minute * 60 + dt.Hour * 60 * 60 + dt.Day * 24 * 60 * 60;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static int convertInSecond(TimeSpan ts)
        {
            return ts.Seconds + ts.Minutes * 60 + ts.Hours * 60 * 60 + ts.Days * 24 * 60 * 60;
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void save(CGenericConnection genericConnexion, bool sendMail)
        {
            if (genericConnexion.m_Users[0] == null)
            {
                return;
            }
            if (genericConnexion.m_connectionDirection == EConnectionDirection.INCOMMING &&
                genericConnexion.m_Users[0].m_publicUserNumber == CConstants.Unavailable &&
                    !genericConnexion.m_Users[0].m_IsRedList)
            {
                return;
            }

            // m_speakers is filled by updateQueueSpeakerInfo. Without a snapshot there is no
            // speaker for the destination search below, which indexes into this list.
            if (genericConnexion.m_speakers.Count == 0)
            {
                return;
            }

            // The lock is on the connection object, the same one updateSpeakerInfo locks, so a
            // save and a speaker update of one connection do not interleave.
            lock (genericConnexion)
            {
                CCall ccall = null;

                // Set before any database work, so even a failure later in this method keeps
                // updateQueueSpeakerInfo from calling save again.
                genericConnexion.m_IsSaved = true;

                // The first pass builds a new call with a fresh Guid. The IsOpen flag set here is
                // what later holds back the history row, notification and email for this pass.
                if (genericConnexion.m_doc.Call == null)
                {
                    ccall = new CCall();
                    ccall.Device = genericConnexion.m_deviceNumber;
                    ccall.Guid = Guid.NewGuid().ToString();
                    ccall.UserGuid = genericConnexion.m_userGuid;
                    ccall.UserName = "";

                    genericConnexion.m_doc.IsOpen = true;
                }
                else
                {
                    // The reloaded document replaces m_doc, so the rest of this pass and later
                    // passes work on the stored copy and its stored Call, not on the in-memory
                    // document.
                    genericConnexion.m_doc = CContext.Database.Queryable<CDocument>().Where(x => x.Guid == (genericConnexion.m_doc.Guid)).First<CDocument>();

                    ccall = genericConnexion.m_doc.Call;
                    genericConnexion.m_doc.IsOpen = false;
                }
                // IncomingCall is the numeric value of the direction enum. The notification and
                // email steps below test it against 0.
                ccall.IncomingCall = (int)genericConnexion.m_connectionDirection;
                // Unanswered when the ringing mark equals the end, which the state setter arranges
                // on FAILED without talking. Example: start 10:00:00 and mark = end = 10:00:20
                // give Success 0; mark 10:00:05 with end 10:00:20 gives 1.
                if (genericConnexion.m_timeEnd == genericConnexion.m_timeStart1)
                {
                    ccall.Success = 0;
                }
                else
                {
                    ccall.Success = 1;
                }
                ccall.TimeStart = genericConnexion.m_timeStart;
                ccall.TimeStart1 = genericConnexion.m_timeStart1;
                ccall.TimeEnd = genericConnexion.m_timeEnd;

                // The call keeps a reference to the connection's list, not a copy, so snapshots
                // added later also appear on this call object.
                ccall.Speakers = genericConnexion.m_speakers;
                int index = 0;
                int indexSource = -1;
                int indexDesination = -1;
                // Picks the speaker for the document's To* fields and the history contact. Phones
                // of at least 7 characters win: the last INITIATING entry, or the first RINGING
                // entry, which stops the search. Shorter phones count only when no longer one
                // matched, under the same rule, but a short RINGING entry also ends the whole
                // search. Example: [201 INITIATING, 0123456789 RINGING] picks index 1; [0123456789
                // INITIATING, 201 RINGING] picks index 0; with no match index 0 is used.
                for (int i = 0; ccall.Speakers != null && i < ccall.Speakers.Count; i++)
                {
                    if (ccall.Speakers[i].Phone.Length >= 7)
                    {
                        if (ccall.Speakers[i].Cause == ESpeakerCause.INITIATING)
                        {
                            indexSource = i;
                            continue;
                        }
                        else if (ccall.Speakers[i].Cause == ESpeakerCause.RINGING)
                        {
                            indexSource = i;
                            break;
                        }
                    }
                    else
                    {
                        if (ccall.Speakers[i].Cause == ESpeakerCause.INITIATING)
                        {
                            index = i;
                        }
                        else if (ccall.Speakers[i].Cause == ESpeakerCause.RINGING)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                if (indexSource > -1)
                    indexDesination = indexSource;
                else
                    indexDesination = index;
                
                if (ccall.Speakers != null && ccall.Speakers[indexDesination] != null)
                {
                    genericConnexion.m_doc.ToGuid = ccall.Speakers[indexDesination].PersonGuid;
                    genericConnexion.m_doc.ToFirstName = ccall.Speakers[indexDesination].Firstname;
                    genericConnexion.m_doc.ToLastName = ccall.Speakers[indexDesination].Lastname;
                    genericConnexion.m_doc.ToPicture = ccall.Speakers[indexDesination].Picture;
                    genericConnexion.m_doc.ToPhone = ccall.Speakers[indexDesination].Phone;
                }

                genericConnexion.m_doc.Call = ccall;

                // The document is stored on both passes; on the first pass it carries IsOpen true
                // and the call just built.
                CContext.Database.Save(genericConnexion.m_doc);

                #region CallHistory
                // The history row is written only on the closing pass, with durations in whole
                // seconds derived from the three times. Example: start 10:00:00, mark 10:00:05,
                // end 10:00:20 give total 20, ringing 5 and speaking 15.
                if (!genericConnexion.m_doc.IsOpen)
                {
                    CCallHistory ci = new CCallHistory();
                    ci.CallId = ccall.Guid;
                    ci.IncomingCall = ccall.IncomingCall;
                    ci.InternalCall = 0;
                    ci.DirectionCall = 0;
                    ci.Success = ccall.Success;
                    ci.TimeStart = ccall.TimeStart;
                    ci.TimeStart1 = ccall.TimeStart1;
                    ci.TimeEnd = ccall.TimeEnd;

                    ci.TimeTotal = CGenericConnection.convertInSecond(ci.TimeEnd - ci.TimeStart);
                    ci.TimeRinging = CGenericConnection.convertInSecond(ci.TimeStart1 - ci.TimeStart);
                    ci.TimeSpeaking = CGenericConnection.convertInSecond(ci.TimeEnd - ci.TimeStart1);

                    ci.CallYear = ci.TimeStart.Year;
                    ci.CallMonth = ci.TimeStart.Month;
                    ci.CallDay = ci.TimeStart.Day;
                    // CallDayOfMonth receives the DayOfWeek number, Sunday 0 to Saturday 6; the
                    // day of the month goes into CallDay.
                    ci.CallDayOfMonth = (int)ci.TimeStart.DayOfWeek;
                    ci.CallHour = ci.TimeStart.Hour;
                    ci.N = 1;
                    ci.UserGuid = ccall.UserGuid;

                    // indexDesination is 0 or more at this point, so the contact fields come from
                    // the chosen speaker. A null call-log party leaves its device column unset.
                    if (indexDesination > -1)
                    {
                        CSpeaker destinationSpeaker = ccall.Speakers[indexDesination];
                        ci.ContactGuid = destinationSpeaker.PersonGuid;
                        // With no PersonGuid, the phone number serves as the contact key.
                        if (String.IsNullOrEmpty(ci.ContactGuid))
                        {
                            ci.ContactGuid = destinationSpeaker.Phone;
                        }
                        ci.ContactFirstName = destinationSpeaker.Firstname;
                        ci.ContactLastName = destinationSpeaker.Lastname;
                        ci.ContactCompanyName = destinationSpeaker.Company;
                        ci.ContactPhoneNumber = destinationSpeaker.Phone;
                        ci.ContactPhoneType = destinationSpeaker.Type.ToString();

                        if (genericConnexion.p_genericAlertingSpeakerCallLog != null)
                        {
                            ci.AlertingDevice = genericConnexion.p_genericAlertingSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericCallingSpeakerCallLog != null)
                        {
                            ci.CallingDevice = genericConnexion.p_genericCallingSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericCalledSpeakerCallLog != null)
                        {
                            ci.CalledDevice = genericConnexion.p_genericCalledSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericAnsweringSpeakerCallLog != null)
                        {
                            ci.AnsweringDevice = genericConnexion.p_genericAnsweringSpeakerCallLog.m_publicUserNumber;
                        }
                        // Both redirection sources write the same column. When both are set, the
                        // last-redirected party, assigned second, is the one kept.
                        if (genericConnexion.p_genericForwardedSpeakerCallLog != null)
                        {
                            ci.LastRedirectionDevice = genericConnexion.p_genericForwardedSpeakerCallLog.m_publicUserNumber;
                        }
                        if (genericConnexion.p_genericLastRedirectedSpeakerCallLog != null)
                        {
                            ci.LastRedirectionDevice = genericConnexion.p_genericLastRedirectedSpeakerCallLog.m_publicUserNumber;
                        }
                    }

                    // A contact number longer than 9 characters sets InternalCall to 1; 9
                    // characters or fewer leave 0. Example: 0123456789, 10 characters, gives 1,
                    // and 201 gives 0.
                    if (ci.ContactPhoneNumber.Length > 9)
                    {
                        ci.InternalCall = 1;
                    }
                    else
                    {
                        ci.InternalCall = 0;
                    }
                    // The internal row is saved before the external insert and the export.
                    // saveToExternalDB catches and logs its own failures, so a failed external
                    // insert leaves this row in place.
                    CContext.Database.Save(ci);

                    //Save to External DB
                    CGenericConnection.saveToExternalDB(genericConnexion,ci);
                    CGenericExportCallLog.Instance.Export(ci, genericConnexion);
                }
                // Counts unanswered calls per document owner in a single CallsUnanswered
                // notification. The first such call creates it with 1, and each later one
                // increments the stored number. Example: Parameter 3 becomes 4, and the summary
                // shows 4. Only closed, unanswered calls with direction value 0 count.
                if (!genericConnexion.m_doc.IsOpen && ccall.Success == 0 && ccall.IncomingCall == 0)
                {
                    CNotification no = CContext.Database.Queryable<CNotification>().Where(x => (x.OwnerGuid == genericConnexion.m_doc.OwnerGuid) && ((int)x.ActionType == (int)EActionType.CallsUnanswered)).FirstOrDefault();

                    if (no == null)
                    {
                        no = new CNotification();
                        no.Acls = new List<string>();
                        no.Acls.Add(genericConnexion.m_doc.OwnerGuid);
                        no.ActionType = EActionType.CallsUnanswered;
                        no.CreatedAt = DateTime.Now;
                        no.NotifGuid = "CallsUnansweredFor" + genericConnexion.m_doc.OwnerGuid;
                        no.OwnerGuid = genericConnexion.m_doc.OwnerGuid;
                        no.Parameter = "1";
                        no.Summary = no.Parameter;
                    }
                    else
                    {
                        // Convert.ToInt32 throws FormatException on a non-numeric Parameter, and a
                        // null Parameter converts to 0.
                        int nb = Convert.ToInt32(no.Parameter);
                        no.Parameter = (nb + 1).ToString();
                        no.Summary = no.Parameter;
                        no.CreatedAt = DateTime.Now;
                    }

                    CContext.Controllers.Notifications.SendNotification(no, true);

                }
                #endregion

                // Callers passing false stop here, after the history and notification work;
                // updateQueueSpeakerInfo always passes false.
                if (!sendMail)
                    return;

                #region SendMail
                {

                    ClTrace.WriteLine($"Okie {genericConnexion.m_doc.IsOpen.ToString()}\t{ccall.Success}\t{ccall.IncomingCall.ToString()}");
                    // The email covers the same closed, unanswered, direction-0 calls. It is sent
                    // when the user's NoAnswerEmailOption is on and the caller's number is not one
                    // of the domain's media devices. The local-call policy must also be off, or
                    // the number must be external. Failures here are traced and do not affect the
                    // rows already saved.
                    if (!genericConnexion.m_doc.IsOpen && ccall.Success == 0 && ccall.IncomingCall == 0)
                    {

                        try
                        {
                            if (CContext.Controllers.Parameters.GetValue<bool>(CConstants.NoAnswerEmailOption, false, genericConnexion.m_userGuid))
                            {
                                if (!IsDeviceNumberInMediaDevicesList(genericConnexion.m_domainGuid,genericConnexion.m_Users[0].m_publicUserNumber))
                                {
                                    if(!CContext.Controllers.Parameters.GetValue<bool>(CConstants.NotifyPolicyLocalCallMissed, false, genericConnexion.m_userGuid) || CContext.Controllers.DialingPlan.IsNumberExternal(genericConnexion.m_domainGuid, genericConnexion.m_Users[0].m_publicUserNumber))
                                    {
                                        CContext.Controllers.Actions.SendEmailForNoAnswerCall(genericConnexion.m_userGuid,genericConnexion.m_Users[0].PersonGuid, genericConnexion.m_Users[0].m_UserInfoDisplay, genericConnexion.m_Users[0].m_publicUserNumber, genericConnexion.m_timeStart);
                                    }
                                    
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ClTrace.WriteLine($"No Answer Exception {ex.Message}");
                        }  
                    } 
                }
                #endregion
            }
        }

        /// <summary>
        /// Rounds a time down to a multiple of timeSpan, counted from tick zero. Example:
        /// 10:00:05.750 with one second gives 10:00:05. A zero span returns the input unchanged,
        /// since the modulo would otherwise throw DivideByZeroException.
        /// </summary>
        public DateTime Truncate(DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero) return dateTime; // Or could throw an ArgumentException
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }

        /// <summary>
        /// Inserts one history row into an external database over ODBC when the domain has
        /// ExternalDB_Connection_String set; a blank table name falls back to
        /// odbius_metricsjournal. Columns are added only for values that are present: non-empty
        /// strings, numbers other than int.MaxValue and times other than DateTime.MaxValue.
        /// Optional contact custom fields and user names follow. Any failure is traced and logged
        /// as an Error event together with both statement texts.
        /// </summary>
        public static void saveToExternalDB(CGenericConnection genericConnection, CCallHistory ci)
        {
            string sqlText = string.Empty;
            string logSqlText = string.Empty;
            OdbcCommand command = null;
            OdbcConnection externalConnection = null;
            OdbcParameter parameter = null;
            // The lock is on the history row object, so it only serializes calls that pass the
            // same row.
            lock (ci)
            {
                try
                {
                    ClTrace.WriteLine($"Enter ExternalDB Save: Guid:{ci.Guid} UserGuid:{ci.UserGuid}, Success {ci.Success}");

                    string dsn = CContext.Controllers.Parameters.GetValue<string>("ExternalDB_Connection_String", "", genericConnection.m_domainGuid);
                    string table = CContext.Controllers.Parameters.GetValue<string>("ExternalDB_Table_Name", "", genericConnection.m_domainGuid);
                    bool sendContactInfo = CContext.Controllers.Parameters.GetValue<bool>("ExternalDB_Send_ContactInfo", false, genericConnection.m_domainGuid);
                    bool sendUserInfo = CContext.Controllers.Parameters.GetValue<bool>("ExternalDB_Send_UserInfo", false, genericConnection.m_domainGuid);
                    table = string.IsNullOrEmpty(table.Trim()) ? "odbius_metricsjournal" : table;
                    // The table name goes into the statement text rather than being bound as a
                    // parameter, so only names made of letters, digits, underscore, dot and square
                    // brackets are accepted.
                    if (!IsSafeSqlIdentifier(table))
                    {
                        ClTrace.WriteLine("ExternalDB save: invalid table name");
                        return;
                    }

                    // There is no Connection String don't send anything.
                    if (!String.IsNullOrWhiteSpace(dsn))
                    {
                        externalConnection = new OdbcConnection(dsn);
                    }
                    else
                    {
                        return;
                    }

                    externalConnection.Open();
                    command = new OdbcCommand();
                    command.Connection = externalConnection;
                    // i counts bound values. It must equal the number of column names, because one
                    // ? marker is emitted per value.
                    int i = 0;
                    // logSqlText becomes the executed statement with ? markers. sqlText collects
                    // the raw values alongside and is only written to the event log on failure.
                    // ODBC binds ? markers by position, so each column name must be appended in
                    // the same order as its parameter; the parameter names do not drive the
                    // binding.
                    logSqlText = $"INSERT INTO {table} (";
                    sqlText = "VALUES (";
                    if (ci.Guid != string.Empty)
                    {
                        logSqlText += $" Guid,";
                        sqlText += " " + ci.Guid + ",";
                        parameter = new OdbcParameter("Guid", OdbcType.Char);
                        parameter.Value = ci.Guid;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (genericConnection.m_deviceNumber != string.Empty)
                    {
                        logSqlText += $" DeviceNumber,";
                        sqlText += " " + genericConnection.m_deviceNumber + ",";
                        parameter = new OdbcParameter("DeviceNumber", OdbcType.Char);
                        parameter.Value = genericConnection.m_deviceNumber;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (genericConnection.m_connectionId != string.Empty)
                    {
                        logSqlText += $" connection,";
                        sqlText += " " + genericConnection.m_connectionId + ",";
                        parameter = new OdbcParameter("connection", OdbcType.Char);
                        parameter.Value = genericConnection.m_connectionId;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (!string.IsNullOrEmpty(genericConnection.connectionRoot))
                    {
                        logSqlText += $" ConnectionParent,";
                        sqlText += " " + genericConnection.connectionRoot + ",";
                        parameter = new OdbcParameter("ConnectionParent", OdbcType.Char);
                        parameter.Value = genericConnection.connectionRoot;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.Success != int.MaxValue)
                    {
                        logSqlText += $" Success,";
                        sqlText += " " + ci.Success + ",";
                        parameter = new OdbcParameter("Success", OdbcType.Int);
                        parameter.Value = ci.Success;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.IncomingCall != int.MaxValue)
                    {
                        logSqlText += $" IncomingCall,";
                        sqlText += " " + ci.IncomingCall + ",";
                        parameter = new OdbcParameter("IncomingCall", OdbcType.Int);
                        parameter.Value = ci.IncomingCall;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.InternalCall != int.MaxValue)
                    {
                        logSqlText += $" InternalCall,";
                        sqlText += " " + ci.InternalCall + ",";
                        parameter = new OdbcParameter("InternalCall", OdbcType.Int);
                        parameter.Value = ci.InternalCall;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.TimeStart != DateTime.MaxValue)
                    {
                        logSqlText += $" TimeStart,";
                        // Times are cut to whole seconds before binding, so fractional seconds
                        // never reach the external table.
                        sqlText += " " + genericConnection.Truncate(ci.TimeStart, System.TimeSpan.FromSeconds(1)) + ",";
                        parameter = new OdbcParameter("TimeStart", OdbcType.DateTime);
                        parameter.Value = genericConnection.Truncate(ci.TimeStart, System.TimeSpan.FromSeconds(1));
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.TimeStart1 != DateTime.MaxValue)
                    {
                        logSqlText += $" Timestart1,";
                        sqlText += " " + genericConnection.Truncate(ci.TimeStart1, System.TimeSpan.FromSeconds(1)) + ",";
                        parameter = new OdbcParameter("Timestart1", OdbcType.DateTime);
                        parameter.Value = genericConnection.Truncate(ci.TimeStart1, System.TimeSpan.FromSeconds(1));
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.TimeEnd != DateTime.MaxValue)
                    {
                        logSqlText += $" TimeEnd,";
                        sqlText += " " + genericConnection.Truncate(ci.TimeEnd, System.TimeSpan.FromSeconds(1)) + ",";
                        parameter = new OdbcParameter("TimeEnd", OdbcType.DateTime);
                        parameter.Value = genericConnection.Truncate(ci.TimeEnd, System.TimeSpan.FromSeconds(1));
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.TimeTotal != int.MaxValue)
                    {
                        logSqlText += $" TimeTotal,";
                        sqlText += " " + ci.TimeTotal + ",";
                        parameter = new OdbcParameter("TimeTotal", OdbcType.Int);
                        parameter.Value = ci.TimeTotal;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.TimeRinging != int.MaxValue)
                    {
                        logSqlText += $" TimeRinging,";
                        sqlText += " " + ci.TimeRinging + ",";
                        parameter = new OdbcParameter("TimeRinging", OdbcType.Int);
                        parameter.Value = ci.TimeRinging;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.TimeSpeaking != int.MaxValue)
                    {
                        logSqlText += $" TimeSpeaking,";
                        sqlText += " " + ci.TimeSpeaking + ",";
                        parameter = new OdbcParameter("TimeSpeaking", OdbcType.Int);
                        parameter.Value = ci.TimeSpeaking;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.CallYear != int.MaxValue)
                    {
                        logSqlText += $" CallYear,";
                        sqlText += " " + ci.CallYear + ",";
                        parameter = new OdbcParameter("CallYear", OdbcType.Int);
                        parameter.Value = ci.CallYear;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.CallMonth != int.MaxValue)
                    {
                        logSqlText += $" CallMonth,";
                        sqlText += " " + ci.CallMonth + ",";
                        parameter = new OdbcParameter("CallMonth", OdbcType.Int);
                        parameter.Value = ci.CallMonth;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.CallDay != int.MaxValue)
                    {
                        logSqlText += $" CallDay,";
                        sqlText += " " + ci.CallDay + ",";
                        parameter = new OdbcParameter("CallDay", OdbcType.Int);
                        parameter.Value = ci.CallDay;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.CallDayOfMonth != int.MaxValue)
                    {
                        logSqlText += $" CallDayOfMonth,";
                        sqlText += " " + ci.CallDayOfMonth + ",";
                        parameter = new OdbcParameter("CallDayOfMonth", OdbcType.Int);
                        parameter.Value = ci.CallDayOfMonth;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (ci.CallHour != int.MaxValue)
                    {
                        logSqlText += $" CallHour,";
                        sqlText += " " + ci.CallHour + ",";
                        parameter = new OdbcParameter("CallHour", OdbcType.Int);
                        parameter.Value = ci.CallHour;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.UserGuid))
                    {
                        logSqlText += $" UserGuid,";
                        sqlText += " " + ci.UserGuid + ",";
                        parameter = new OdbcParameter("UserGuid", OdbcType.Char);
                        parameter.Value = ci.UserGuid;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (!String.IsNullOrWhiteSpace(ci.ContactGuid))
                    {
                        logSqlText += $" ContactGuid,";
                        sqlText += " " + ci.ContactGuid + ",";
                        parameter = new OdbcParameter("ContactGuid", OdbcType.Char);
                        parameter.Value = ci.ContactGuid;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactLastName))
                    {
                        logSqlText += $" ContactLastName,";
                        sqlText += " " + ci.ContactLastName + ",";
                        parameter = new OdbcParameter("ContactLastName", OdbcType.Char);
                        parameter.Value = ci.ContactLastName;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactFirstName))
                    {
                        logSqlText += $" ContactFirstName,";
                        sqlText += " " + ci.ContactFirstName + ",";
                        parameter = new OdbcParameter("ContactFirstName", OdbcType.Char);
                        parameter.Value = ci.ContactFirstName;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactCompanyName))
                    {
                        logSqlText += $" ContactCompanyName,";
                        sqlText += " " + ci.ContactCompanyName + ",";
                        parameter = new OdbcParameter("ContactCompanyName", OdbcType.Char);
                        parameter.Value = ci.ContactCompanyName;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (!string.IsNullOrWhiteSpace(ci.ContactPhoneNumber))
                    {
                        logSqlText += $" ContactPhoneNumber,";
                        sqlText += " " + ci.ContactPhoneNumber + ",";
                        parameter = new OdbcParameter("ContactPhoneNumber", OdbcType.Char);
                        parameter.Value = ci.ContactPhoneNumber;
                        command.Parameters.Add(parameter);
                        i++;
                    }

                    if (!string.IsNullOrWhiteSpace(ci.AlertingDevice))
                    {
                        logSqlText += $" AlertingDevice,";
                        sqlText += " " + ci.AlertingDevice + ",";
                        parameter = new OdbcParameter("AlertingDevice", OdbcType.Char);
                        parameter.Value = ci.AlertingDevice;
                        command.Parameters.Add(parameter);
                        i++;
                    }

                    if (!string.IsNullOrWhiteSpace(ci.CalledDevice))
                    {
                        logSqlText += $" CalledDevice,";
                        sqlText += " " + ci.CalledDevice + ",";
                        parameter = new OdbcParameter("CalledDevice", OdbcType.Char);
                        parameter.Value = ci.CalledDevice;
                        command.Parameters.Add(parameter);
                        i++;
                    }

                    if (!string.IsNullOrWhiteSpace(ci.CallingDevice))
                    {
                        logSqlText += $" CallingDevice,";
                        sqlText += " " + ci.CallingDevice + ",";
                        parameter = new OdbcParameter("CallingDevice", OdbcType.Char);
                        parameter.Value = ci.CallingDevice;
                        command.Parameters.Add(parameter);
                        i++;
                    }

                    if (!string.IsNullOrWhiteSpace(ci.AnsweringDevice))
                    {
                        logSqlText += $" AnsweringDevice,";
                        sqlText += " " + ci.AnsweringDevice + ",";
                        parameter = new OdbcParameter("AnsweringDevice", OdbcType.Char);
                        parameter.Value = ci.AnsweringDevice;
                        command.Parameters.Add(parameter);
                        i++;
                    }

                    if (!string.IsNullOrWhiteSpace(ci.LastRedirectionDevice))
                    {
                        logSqlText += $" LastRedirectionDevice,";
                        sqlText += " " + ci.LastRedirectionDevice + ",";
                        parameter = new OdbcParameter("LastRedirectionDevice", OdbcType.Char);
                        parameter.Value = ci.LastRedirectionDevice;
                        command.Parameters.Add(parameter);
                        i++;
                    }
                    if (sendContactInfo)
                    {
                        // Custom fields come from the first contact returned for the user and
                        // contact Guids. Each key, with its first letter upper-cased, becomes a
                        // column name, and keys that fail IsSafeSqlIdentifier are skipped without
                        // stopping the row.
                        CContact[] contacts = CContext.Controllers.Contacts.GetByPerson(ci.UserGuid, ci.ContactGuid);
                        CContact contact = (contacts != null && contacts.Length > 0) ? contacts[0] : null;
                        if (contact != null && contact.Customs != null && contact.Customs.Count > 0)
                        {
                            foreach (CContactInfo info in contact.Customs)
                            {
                                if (!string.IsNullOrWhiteSpace(info.Value) && !string.IsNullOrWhiteSpace(info.Key))
                                {
                                    string customKey = ToUpperCaseFirst(info.Key);
                                    if (!IsSafeSqlIdentifier(customKey))
                                        continue;
                                    logSqlText += $" {customKey},";
                                    sqlText += " " + info.Value + ",";
                                    parameter = new OdbcParameter(customKey, OdbcType.Char);
                                    parameter.Value = info.Value;
                                    command.Parameters.Add(parameter);
                                    i++;
                                }

                            }
                        }
                    }
                    if (sendUserInfo)
                    {
                        // User names come from the contact whose Guid equals the user Guid and
                        // become the FirstName and LastName columns when not blank.
                        CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault<CContact>(x => x.Guid == (ci.UserGuid));
                        if (contact != null)
                        {
                            
                            if (!string.IsNullOrWhiteSpace(contact.Firstname))
                            {
                                logSqlText += $" FirstName,";
                                sqlText += " " + contact.Firstname + ",";
                                parameter = new OdbcParameter("FirstName", OdbcType.Char);
                                parameter.Value = contact.Firstname;
                                command.Parameters.Add(parameter);
                                i++;
                            }
                            if (!string.IsNullOrWhiteSpace(contact.Lastname))
                            {
                                logSqlText += $" LastName,";
                                sqlText += " " + contact.Lastname + ",";
                                parameter = new OdbcParameter("LastName", OdbcType.Char);
                                parameter.Value = contact.Lastname;
                                command.Parameters.Add(parameter);
                                i++;
                            }
                        }
                    }
                    // Drops the trailing comma of the column list before closing it. Example with
                    // three values: INSERT INTO t ( Guid, DeviceNumber, Success) VALUES ( ?, ?,
                    // ?);
                    logSqlText = logSqlText.Substring(0, logSqlText.Length - 1);
                    logSqlText += ") ";
                    logSqlText += "VALUES (";
                    for (int j = 0; j < i; j++)
                    {
                        logSqlText += $" ?,";
                    }
                    logSqlText = logSqlText.Substring(0, logSqlText.Length - 1);
                    logSqlText += ");";
                    // sqlText is trimmed the same way, only so that the logged value list reads
                    // cleanly.
                    sqlText = sqlText.Substring(0, sqlText.Length - 1);
                    sqlText += ") ";
                    command.CommandText = logSqlText;

                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ClTrace.WriteLine($"ExternalDB save exception: {ex.Message}\r\nSource:{ex.Source}\r\nStackTrace:{ex.StackTrace}");
                    ClTraceEvt.WriteEvt($"ExternalDB save exception: {ex.Message}\r\nSource:{ex.Source}\r\nStackTrace:{ex.StackTrace}", EventLogEntryType.Error);
                    ClTraceEvt.WriteEvt($"Sql statement failed:{logSqlText}\r\n{sqlText}", EventLogEntryType.Error);
                }
                finally
                {
                    // Also runs after the early returns for a bad table name or an empty
                    // connection string, when command and connection are still null.
                    if (command != null)
                        command.Dispose();
                    if (externalConnection != null)
                        externalConnection.Close();
                }

            }
        }

        private static bool IsSafeSqlIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            foreach (char ch in name)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '.' && ch != '[' && ch != ']')
                    return false;
            }
            return true;
        }

        private static string ToUpperCaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;
            char[] chars = s.ToCharArray();
            chars[0] = char.ToUpper(chars[0]);
            return new string(chars);
        }

        private static bool IsDeviceNumberInMediaDevicesList(string domainGuid, string deviceNumber)
        {
            bool hasDevice = false;
            try
            {
                Guid D_Guid = new Guid(domainGuid);
                if (_domainVirtualDevicesNumberDic == null)
                {
                    _domainVirtualDevicesNumberDic = new Dictionary<string, List<string>>();
                }
                lock (_domainVirtualDevicesNumberDic)
                {
                    if (!_domainVirtualDevicesNumberDic.ContainsKey(domainGuid))
                    {
                        _domainVirtualDevicesNumberDic.Add(domainGuid, new List<string>());

                    }
                }
                if (_domainVirtualDevicesNumberDic.ContainsKey(domainGuid))
                {
                    if (_domainVirtualDevicesNumberDic[domainGuid] == null || _domainVirtualDevicesNumberDic[domainGuid].Count == 0)
                    {
                        // The domain Guid string is passed as the task state and cast back. The
                        // list is filled under the dictionary lock because other calls may be
                        // reading the cache at the same time.
                        Task loadTask = new Task(o =>
                       {
                           try
                           {
                               string[] nbs = CContext.Services.Media(o as string).TWS_GetMediaDeviceNumberListByDomain(o as string);
                               if (nbs != null && nbs.Length > 0)
                               {
                                   lock (_domainVirtualDevicesNumberDic)
                                   {
                                       _domainVirtualDevicesNumberDic[domainGuid].AddRange(nbs);
                                   }
                               }
                           }
                           catch (Exception ex)
                           {
                               CLogger.Error(ex);
                           }
                       }, domainGuid);
                        loadTask.Start();
                        loadTask.Wait(3000);
                    }
                }

                lock (_domainVirtualDevicesNumberDic)
                {
                    // Re-adds the entry if it is missing, then searches only a non-empty list with
                    // an exact string match on deviceNumber.
                    if (!_domainVirtualDevicesNumberDic.ContainsKey(domainGuid))
                        _domainVirtualDevicesNumberDic.Add(domainGuid, new List<string>());
                    if (_domainVirtualDevicesNumberDic[domainGuid] != null && _domainVirtualDevicesNumberDic[domainGuid].Count > 0)
                        hasDevice = _domainVirtualDevicesNumberDic[domainGuid].Contains(deviceNumber);

                }
            }catch(Exception ex)
            {
                CLogger.Error(ex);
            }
            return hasDevice;
        }

        /// <summary>
        /// Shared by all connections and keyed by domain Guid string; this class only adds domains
        /// and numbers to it.
        /// </summary>
        private static Dictionary<string, List<string>> _domainVirtualDevicesNumberDic = null;

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Backing delegate for PropertyChanged, updated without locks by the accessors below.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedHandler;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free add: read the current delegate, combine it with the new handler, and
            // publish with CompareExchange only if no other thread changed it meanwhile; otherwise
            // retry with the value found. Example: two threads adding A and B at once both read
            // null; one publishes A, the other gets A back, retries and publishes A+B.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEventHandler comparand;
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                do
                {
                    comparand = propertyChanged;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    propertyChanged = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, combined, comparand);
                }
                while (!ReferenceEquals(propertyChanged, comparand));
            }
            // Remove uses the same retry loop with Delegate.Remove; removing a handler that was
            // never added leaves the delegate unchanged.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler comparand;
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                do
                {
                    comparand = propertyChanged;
                    PropertyChangedEventHandler remaining = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    propertyChanged = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, remaining, comparand);
                }
                while (!ReferenceEquals(propertyChanged, comparand));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
