/*
 * Carries the result of one directory update: a status, the directory identifier, a message text
 * and four contact counters, all stored as given.
 */
using System;
using TWS_Constants;

namespace ZenvoTec.Managers
{
    public class CSynchroMessage
    {
        private EDirectoryUpdateStatus _status;
        private String _guidDirectory;
        private String _message;
        /// <summary>
        /// The counters default to 0. Nothing here checks that created plus updated plus
        /// without-number adds up to ContactsTotals, so whoever fills the message sets each one.
        /// </summary>
        private int _contactsWithoutNumber;
        private int _contactsCreated;
        private int _contactsUpdated;
        private int _contactsTotals;

        public EDirectoryUpdateStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public String GuidDirectory
        {
            get { return _guidDirectory; }
            set { _guidDirectory = value; }
        }

        public String Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public int ContactsWithoutNumber
        {
            get { return _contactsWithoutNumber; }
            set { _contactsWithoutNumber = value; }
        }

        public int ContactsCreated
        {
            get { return _contactsCreated; }
            set { _contactsCreated = value; }
        }

        public int ContactsUpdated
        {
            get { return _contactsUpdated; }
            set { _contactsUpdated = value; }
        }

        public int ContactsTotals
        {
            get { return _contactsTotals; }
            set { _contactsTotals = value; }
        }
    }
}
