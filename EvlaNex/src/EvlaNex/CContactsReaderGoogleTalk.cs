/*
 * Contacts reader that does no work: Connect, OpenDatabase, GetContacts and Disconnect throw
 * NotImplementedException, and OpenDatabaseForUser does nothing.
 */
using System;
using System.Collections.Generic;

using SelleNia;
using TWS_Database;
using TWS_Constants;

using TWS_Logger;




namespace EvlaNex
{
    /// <summary>
    /// Class CContactsReaderGoogleTalk
    /// </summary>

    public class CContactsReaderGoogleTalk : CContactsReaderBase, IContactsReader
    {
        public void Connect()
        {
            // Any caller that runs the usual connect, open and read sequence fails at this first
            // step.
            throw new NotImplementedException();
        }

        public void OpenDatabase()
        {
            throw new NotImplementedException();
        }

        public void OpenDatabaseForUser(CContact user)
        {
            
        }

        public IEnumerable<CContact> GetContacts()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<CContact> GetContactsForUser(CContact user)
        {
            // Returns null rather than an empty sequence, so callers must check the result before
            // enumerating.
            return null ;
        }

        public void Disconnect()
        {
            throw new NotImplementedException();
        }
    }
}
