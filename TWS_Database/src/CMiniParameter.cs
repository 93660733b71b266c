using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CMiniParameter

    /// <summary>
    /// Light parameter as sent to the clients: name, value and display flags.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CMiniParameter
    {
        #region Private Members

        private string _application;
        private string _category;
        private string _name;
        private string _value;
        private bool _isDisplay;
        private bool _isEditable;

        #endregion
        #region Public Properties

        [DataMember]
        public string Application { get { return _application; } set { _application = value; } }
        [DataMember]
        public string Category { get { return _category; } set { _category = value; } }
        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public string Value { get { return _value; } set { _value = value; } }
        [DataMember]
        public bool IsDisplay { get { return _isDisplay; } set { _isDisplay = value; } }
        [DataMember]
        public bool IsEditable { get { return _isEditable; } set { _isEditable = value; } }

        #endregion
    }

    #endregion
}
