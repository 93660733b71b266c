/*
 * Holds one conference participant's identity, contact details, presence, connection and
 * permission flags as a data-contract type, where most setters store the value and then call
 * RaisePropertyChanged with the property's name so bound views refresh. CanInvite and CanCall are
 * not stored; they are recomputed on each read from IsUser, PresenceTWS, IsConnected and
 * Connection.IsCommunicating. Because they have no setter of their own, the setters of PresenceTWS
 * and IsConnected also raise "CanInvite" so bindings on it re-read it. Connection is created on
 * first read, so code can dereference it without a null check, and the constructor starts
 * RtmpConnectionId at -1.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;

using TWS_Logger;
using SelleNia;
using TWS_Database;
using TWS_Constants;
using TWS_Interfaces;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// With DataContract, the data contract serializer includes only members marked DataMember, so
    /// the computed CanInvite and CanCall are left out of that form; their XmlIgnore keeps them out
    /// of XmlSerializer output as well.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CConferenceParticipant : CConferenceBase
    {
        #region Variables
        private string _Guid;
        private string _domainGuid;
        private string _channelSessionId;
        private string _personGuid;
        private string _lastname;
        private string _firstname;
        private string _company;
        private string _picture;
        private string _phoneNumber;
        /// <summary>
        /// Replacing the whole collection through PhoneNumbers raises "PhoneNumbers", but adding or
        /// removing items does not; those changes reach listeners only through the collection's own
        /// CollectionChanged event.
        /// </summary>
        private ObservableCollection<String> _phoneNumbers;
        private CPresenceInfo _presenceTWS;
        private CConferenceConnection _connection;
        private CApplicationSharing _applicationSharing;

        private Boolean _isUser;
        private Boolean _isMaster;
        private Boolean _isAuthorizedChat;
        private Boolean _isAuthorizedVideo;
        private Boolean _isAuthorizedAudio;
        private Boolean _isAuthorizedApplicationSharing;
        private Boolean _isChat;
        private Boolean _isVideo;
        private Boolean _isMute;
        private Boolean _isConnected;
        private int _rtmpConnectionId;
        private Boolean _isMyself;

        private String _genericConnectionId;
        private String _automateNumber;
        private String _ip;

        private String _displayName;
        private Boolean _isDeleted;
        #endregion
        #region Accessors
        //-----------------------------------------------------------------------------
        [DataMember]
        public String Guid
        {
            get { return (_Guid); }
            set
            {
                this._Guid = value;
                this.RaisePropertyChanged("Guid");
            }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String DomainGuid
        {
            get { return (_domainGuid); }
            set
            {
                this._domainGuid = value;  
                this.RaisePropertyChanged("DomainGuid");
            }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String ChannelSessionId
        {
            get { return (_channelSessionId); }
            set { this._channelSessionId = value;  this.RaisePropertyChanged("ChannelSessionId"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String PersonGuid
        {
            get { return (_personGuid); }
            set
            {
                this._personGuid = value;  
                this.RaisePropertyChanged("PersonGuid");
            }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String Lastname
        {
            get { return (_lastname); }
            set { this._lastname = value;  this.RaisePropertyChanged("Lastname"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String Firstname
        {
            get { return (_firstname); }
            set { this._firstname = value; this.RaisePropertyChanged("Firstname"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String DisplayName
        {
            get { return (_displayName); }
            set { this._displayName = value; this.RaisePropertyChanged("DisplayName"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String Company
        {
            get { return (_company); }
            set { this._company = value;     this.RaisePropertyChanged("Company"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String Picture
        {
            get { return (_picture); }
            set { this._picture = value; this.RaisePropertyChanged("Picture"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String PhoneNumber
        {
            get { return (_phoneNumber); }
            set { _phoneNumber = value; RaisePropertyChanged("PhoneNumber"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public ObservableCollection<String> PhoneNumbers
        {
            get { return (_phoneNumbers); }
            set { _phoneNumbers = value; RaisePropertyChanged("PhoneNumbers"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public CPresenceInfo PresenceTWS
        {
            get { return (_presenceTWS); }
            // Besides its own name, this raises "IsInvitable" and "CanInvite", because CanInvite
            // reads PresenceTWS.StatusBusy. Only assigning a new presence object triggers this; a
            // StatusBusy change made inside the object already held here raises nothing from this
            // class.
            set { _presenceTWS = value; RaisePropertyChanged("PresenceTWS"); RaisePropertyChanged("IsInvitable"); RaisePropertyChanged("CanInvite"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public CConferenceConnection Connection
        {
            // The getter never returns null: if the field is null, for example after Connection
            // was set to null, a new CConferenceConnection is created and kept. That creation
            // raises no change notification. CanCall relies on this when it reads
            // Connection.IsCommunicating.
            get { if (_connection == null) _connection = new CConferenceConnection(); return (_connection); }
            set { _connection = value;  RaisePropertyChanged("Connection"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public CApplicationSharing ApplicationSharing
        {
            get { return (_applicationSharing); }
            set { this._applicationSharing = value; this.RaisePropertyChanged("ApplicationSharing"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsUser
        {
            get { return (_isUser); }
            set
            {
                this._isUser = value; this.RaisePropertyChanged("IsUser");
            }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsMaster
        {
            get { return (_isMaster); }
            set
            {
                this._isMaster = value;
                this.RaisePropertyChanged("IsMaster");
            }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsAuthorizedChat
        {
            get { return (_isAuthorizedChat); }
            set { this._isAuthorizedChat = value; this.RaisePropertyChanged("IsAuthorizedChat"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsAuthorizedVideo
        {
            get { return (_isAuthorizedVideo); }
            set { this._isAuthorizedVideo = value; this.RaisePropertyChanged("IsAuthorizedVideo"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsAuthorizedAudio
        {
            get { return (_isAuthorizedAudio); }
            set { this._isAuthorizedAudio = value; this.RaisePropertyChanged("IsAuthorizedAudio"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsAuthorizedApplicationSharing
        {
            get { return (_isAuthorizedApplicationSharing); }
            set { this._isAuthorizedApplicationSharing = value; this.RaisePropertyChanged("IsAuthorizedApplicationSharing"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsChat
        {
            get { return (_isChat); }
            set { this._isChat = value; this.RaisePropertyChanged("IsChat"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsVideo
        {
            get { return (_isVideo); }
            set { this._isVideo = value; this.RaisePropertyChanged("IsVideo"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsMute
        {
            get { return (_isMute); }
            set { this._isMute = value; this.RaisePropertyChanged("IsMute"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Boolean IsConnected
        {
            get { return (_isConnected); }
            set { 
                this._isConnected = value; 
                this.RaisePropertyChanged("IsConnected");
                // CanInvite requires !IsConnected, so a connection change also raises "CanInvite"
                // to keep bindings on it current.
                this.RaisePropertyChanged("CanInvite");
            }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public Int32 RtmpConnectionId
        {
            get { return (_rtmpConnectionId); }
            set { _rtmpConnectionId = value; RaisePropertyChanged("RtmpConnectionId"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String GenericConnectionId
        {
            get { return (_genericConnectionId); }
            // Unlike the neighbouring setters, this one raises no change notification, so anything
            // bound to GenericConnectionId is not told when the value changes.
            set { this._genericConnectionId = value; }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String AutomateNumber
        {
            get { return (_automateNumber); }
            set { this._automateNumber = value; this.RaisePropertyChanged("AutomateNumber"); }
        }
        //-----------------------------------------------------------------------------
        [DataMember]
        public String Ip
        {
            get { return (_ip); }
            set { this._ip = value; this.RaisePropertyChanged("Ip"); }
        }
        //-----------------------------------------------------------------------------
        [XmlIgnore]
        public Boolean CanInvite
        {
            get
            {
                // All four conditions must hold. With IsUser true, IsConnected false and a
                // presence whose StatusBusy is not STATUS_BUSY, the result is true. If PresenceTWS
                // is null, the result is false, and the null check comes before StatusBusy is
                // read, so no exception is thrown. If IsUser is false, the result is false
                // whatever the presence says.
                if (IsUser && PresenceTWS != null && PresenceTWS.StatusBusy != CConstPresence.STATUS_BUSY && !IsConnected)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        //-----------------------------------------------------------------------------
        [XmlIgnore]
        public Boolean CanCall
        {
            get
            {
                // CanInvite is already false whenever IsConnected is true, so this test has the
                // same result as !CanInvite alone. Example: a connected participant, or one whose
                // presence is STATUS_BUSY, passes the test. An idle, unconnected user who could be
                // invited fails it, and CanCall returns false for that user.
                if (IsConnected ||
                    !CanInvite)
                {
                    // Reading Connection here creates an empty connection object if none exists
                    // yet, so a participant with no connection is treated as not communicating and
                    // can be called. Example: IsUser false and no connection set gives true. A
                    // connected participant whose connection is communicating gives false.
                    if (!Connection.IsCommunicating)
                        return true;
                }

                return false;
            }
        }
        /// <summary>
        /// IsDeleted is only a stored flag with a change notification. Nothing in this class reads
        /// it, so setting it changes neither CanInvite nor CanCall.
        /// </summary>
        [DataMember]
        public Boolean IsDeleted
        {
            get { return (_isDeleted); }
            set { this._isDeleted = value; this.RaisePropertyChanged("IsDeleted"); }
        }
        #endregion
        //-------------------------------------------------------------------------
        #region Constructors
        //-------------------------------------------------------------------------
        public CConferenceParticipant()
            : base()
        {
            // Starts the id at -1 rather than the int default of 0, written to the field directly
            // so no change notification fires during construction.
            this._rtmpConnectionId = -1;
        }
        #endregion
    }
}
