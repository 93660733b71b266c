using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CMail

    /// <summary>
    /// Mail and its attached media file.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CMail
    {
        #region Private Members

        private CMediaFile _mediaFile;

        #endregion
        #region Public Properties

        [DataMember]
        public CMediaFile MediaFile { get { return _mediaFile; } set { _mediaFile = value; } }

        #endregion
    }

    #endregion
}
