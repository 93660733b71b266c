/*
 * Holds a serializable data-contract model of a conference room and a sorted list of web clients.
 * The room's collection and sharing properties create empty instances on first read, and their
 * setters raise change notifications. The client list is keyed by each client's m_IPKey, skips
 * duplicate keys, and removes entries by a key rebuilt from an IP and a port.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;

using System.Runtime.Serialization;
using System.Collections.ObjectModel;

using System.Collections;

namespace Telvirex.TWS.GenericClass
{
    [Serializable, DataContract]
    public class CConferenceRoom : CConferenceBase
    {
        /// <summary>
        /// Backing fields stay null until first read or assignment, and the getters fill them in.
        /// </summary>
        ObservableCollection<CConferenceParticipant> _allParticipants = null;
        ObservableCollection<CConferenceMessage> _messages = null;
        CApplicationSharing _applicationSharing = null;
        private string _mediaIP = null;


        [DataMember]
        public string ConferenceId { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string Uri { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int NumberOfAllChannelsAvailable { get; set; }
        [DataMember]
        public int NumberOfChannelsReserved { get; set; }
        [DataMember]
        public int NumberOfChannelsAsked { get; set; }

        [DataMember]
        public ObservableCollection<CConferenceParticipant> AllParticipants
        {
            get
            {
                // Creates an empty collection on first read so callers never get null. That
                // creation raises no change notification; only the setter does.
                if (_allParticipants == null)
                {
                    _allParticipants = new ObservableCollection<CConferenceParticipant>();
                }
                return _allParticipants;
            }
            set
            {
                _allParticipants = value;
                // Raised only when the whole collection is replaced. Item adds and removes are
                // reported by the collection itself.
                RaisePropertyChanged("AllParticipants");
            }
        }

        [DataMember]
        public ObservableCollection<CConferenceMessage> Messages
        {
            get
            {
                if (_messages == null)
                {
                    _messages = new ObservableCollection<CConferenceMessage>();
                }
                return _messages;

            }
            set
            {
                _messages = value;
                RaisePropertyChanged("Messages");
            }
        }

        [DataMember]
        public CApplicationSharing ApplicationSharing
        {
            get
            {
                if (_applicationSharing == null)
                {
                    _applicationSharing = new CApplicationSharing();
                }
                return _applicationSharing;
            }
            set
            {
                _applicationSharing = value;
                RaisePropertyChanged("ApplicationSharing");
            }
        }

        [DataMember]
        public string MediaIP
        {
            // Unlike the other properties, this is not lazily created and can return null.
            get { return _mediaIP; }
            set
            {
                _mediaIP = value;
                RaisePropertyChanged("MediaIP");
            }
        }
    }



    [Serializable]
    public class CWebSupervisorClientList : System.Collections.SortedList
    {
        public CWebSupervisorClientList()
            : base()
        {
        }

        /// <summary>
        /// Ignores the serialization info and calls base(), so a list built through this
        /// constructor starts empty.
        /// </summary>
        public CWebSupervisorClientList(System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base()
        {
        }

        public void Add(CGenericWebClient wc)
        {
            // The non-generic SortedList indexer returns null for a missing key. So a second
            // client with the same key is not added, and only that incoming client is marked as
            // not new.
            if (this[wc.m_IPKey] == null)
            {
                Add(wc.m_IPKey, wc);
            }
            else
            {
                wc.m_New = false;
            }
        }
        public void Delete(string szIP, int iPort)
        {
            string szKey = szIP + GenericClass.Constants.stbSeperator + iPort;
            this.Remove(szKey);
        }
    }
}
