/*
 * Describes one configured directory: its identifier, type and server type, name, priority, login
 * and password, a serialized form and synchronisation settings, each stored as given.
 */
using System;
using TWS_Constants;

namespace ZenvoTec.Datas
{
    public class CDirectory
    {
        private String _guid;
        private EDirectoryType _directoryType;
        private EDirectoryServerType _directoryServerType;
        private String _directoryName;
        /// <summary>
        /// Defaults to 0, and nothing here checks its range or uniqueness. CContact and CReverse
        /// carry their own DirectoryPriority, DirectoryName and DirectoryGuid values, which this
        /// class does not keep in step.
        /// </summary>
        private int _directoryPriority;
        private String _directoryLogin;
        private String _directoryPassword;
        /// <summary>
        /// Kept as an opaque string; this class neither builds nor parses it.
        /// </summary>
        private String _directorySerialized;
        /// <summary>
        /// SynchronisationTimes is a string and SynchronisationTimespan an int defaulting to 0, and
        /// no unit or format is enforced here. Unlike the other properties, these two are not
        /// virtual.
        /// </summary>
        private String _synchronisationTimes;
        private int _synchronisationTimespan;

        public virtual String Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public virtual EDirectoryType DirectoryType
        {
            get { return _directoryType; }
            set { _directoryType = value; }
        }

        public virtual EDirectoryServerType DirectoryServerType
        {
            get { return _directoryServerType; }
            set { _directoryServerType = value; }
        }

        public virtual String DirectoryName
        {
            get { return _directoryName; }
            set { _directoryName = value; }
        }

        public virtual int DirectoryPriority
        {
            get { return _directoryPriority; }
            set { _directoryPriority = value; }
        }

        public virtual String DirectoryLogin
        {
            get { return _directoryLogin; }
            set { _directoryLogin = value; }
        }

        public virtual String DirectoryPassword
        {
            get { return _directoryPassword; }
            set { _directoryPassword = value; }
        }

        public virtual String DirectorySerialized
        {
            get { return _directorySerialized; }
            set { _directorySerialized = value; }
        }

        public String SynchronisationTimes
        {
            get { return _synchronisationTimes; }
            set { _synchronisationTimes = value; }
        }

        public int SynchronisationTimespan
        {
            get { return _synchronisationTimespan; }
            set { _synchronisationTimespan = value; }
        }
    }
}
