using System;
using MongoDB.Bson.Serialization;

namespace TWS_Database
{
    /// <summary>
    /// Id generator for the string Guid ids of the records: a new Guid string when the id is unset.
    /// </summary>
    public class CGuidGenerator : IIdGenerator
    {
        private static readonly CGuidGenerator _instance = new CGuidGenerator();

        public static CGuidGenerator Instance { get { return _instance; } }

        public object GenerateId(object container, object document)
        {
            return Guid.NewGuid().ToString();
        }

        public bool IsEmpty(object id)
        {
            return id == null || string.IsNullOrEmpty(id.ToString());
        }
    }
}
