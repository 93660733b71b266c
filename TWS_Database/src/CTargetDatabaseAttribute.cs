using System;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Names the database that holds the documents of a record class; the collection is named
    /// after the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class CTargetDatabaseAttribute : Attribute
    {
        public CTargetDatabaseAttribute(ETwsDatabase database)
        {
            Database = database;
        }

        public ETwsDatabase Database { get; private set; }
    }
}
