using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CSearchResult

    /// <summary>
    /// Result of a search of people: the contacts or only their Guids, with timings.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CSearchResult
    {
        #region Private Members

        private string _searchValue;
        private CContact[] _results;
        private string[] _resultsGuids;
        private int _count;
        private int _timeIndex;
        private int _timeDatabase;

        #endregion
        #region Public Properties

        [DataMember]
        public string SearchValue { get { return _searchValue; } set { _searchValue = value; } }
        [DataMember]
        public CContact[] Results { get { return _results; } set { _results = value; } }
        [DataMember]
        public string[] ResultsGuids { get { return _resultsGuids; } set { _resultsGuids = value; } }
        [DataMember]
        public int Count { get { return _count; } set { _count = value; } }
        [DataMember]
        public int TimeIndex { get { return _timeIndex; } set { _timeIndex = value; } }
        [DataMember]
        public int TimeDatabase { get { return _timeDatabase; } set { _timeDatabase = value; } }

        #endregion
    }

    #endregion
}
