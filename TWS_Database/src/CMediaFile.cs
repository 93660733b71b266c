using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CMediaFile

    /// <summary>
    /// Media file (announcement, record, music...) stored on the server and owned by a user or a domain.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_USER)]
    public class CMediaFile
    {
        #region Private Members

        private string _guid;
        private string _name;
        private string _applicationGuid;
        private string _ownerGuid;
        private EMediaTWSType _mediaType;
        private string _path;
        private string _directory;
        private string _directoryTemp;
        private string _uRL;
        private long _duration;
        private long _size;
        private DateTime _dateStart;
        private DateTime _dateEnd;
        private string _state;
        private bool _isOnline;
        private string _mediaReferenceGuid;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public string ApplicationGuid { get { return _applicationGuid; } set { _applicationGuid = value; } }
        [DataMember]
        public string OwnerGuid { get { return _ownerGuid; } set { _ownerGuid = value; } }
        [DataMember]
        public EMediaTWSType MediaType { get { return _mediaType; } set { _mediaType = value; } }
        [DataMember]
        public string Path { get { return _path; } set { _path = value; } }
        [DataMember]
        public string Directory { get { return _directory; } set { _directory = value; } }
        [DataMember]
        public string DirectoryTemp { get { return _directoryTemp; } set { _directoryTemp = value; } }
        [DataMember]
        public string URL { get { return _uRL; } set { _uRL = value; } }
        [DataMember]
        public long Duration { get { return _duration; } set { _duration = value; } }
        [DataMember]
        public long Size { get { return _size; } set { _size = value; } }
        [DataMember]
        public DateTime DateStart { get { return _dateStart; } set { _dateStart = value; } }
        [DataMember]
        public DateTime DateEnd { get { return _dateEnd; } set { _dateEnd = value; } }
        [DataMember]
        public string State { get { return _state; } set { _state = value; } }
        [DataMember]
        public bool IsOnline { get { return _isOnline; } set { _isOnline = value; } }
        [DataMember]
        public string MediaReferenceGuid { get { return _mediaReferenceGuid; } set { _mediaReferenceGuid = value; } }

        #endregion

        #region Constants

        /// <summary>Extension of the zipped copy of a media file.</summary>
        public const string ZIP = ".zip";
        /// <summary>Extension of the encrypted copy of a media file.</summary>
        public const string ENC = ".enc";
        /// <summary>Extension of the PDF copy of a media file.</summary>
        public const string PDF = ".pdf";

        #endregion
    }

    #endregion
}
