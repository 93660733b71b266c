using System.Collections.Generic;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Reader of the contacts of one directory source (SQL, LDAP, Exchange...).
    /// </summary>
    public interface IContactsReader
    {
        /// <summary>The directory read; setting it also loads the domain's dialing plan.</summary>
        CDirectory Directory { set; }

        /// <summary>Default settings of a directory of this source.</summary>
        CDirectory Template { get; }

        void Connect();
        void OpenDatabase();
        IEnumerable<CContact> GetContacts();
        void Disconnect();
    }
}
