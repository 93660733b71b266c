/*
 * Holds one phone number entry of the kind kept in CContact.CReverses, with its phone type, update
 * stamp, directory identifier, name and priority, and a red-list marker, all stored as given.
 */
using System;
using TWS_Constants;

namespace ZenvoTec.Datas
{
    public class CReverse
    {
        private String _guid;
        private String _revPhone;
        private EDirectoryPhoneType _phoneType;
        /// <summary>
        /// Updated is a plain string, and nothing here parses or orders it.
        /// </summary>
        private String _updated;
        private String _directoryGuid;
        private String _directoryName;
        private int _directoryPriority;
        /// <summary>
        /// The red-list marker is a string here, while CContact uses one boolean per phone, so any
        /// mapping between the two is done outside these classes.
        /// </summary>
        private String _redList;

        public virtual String Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public virtual String RevPhone
        {
            get { return _revPhone; }
            set { _revPhone = value; }
        }

        public virtual EDirectoryPhoneType PhoneType
        {
            get { return _phoneType; }
            set { _phoneType = value; }
        }

        public virtual String Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }

        public virtual String DirectoryGuid
        {
            get { return _directoryGuid; }
            set { _directoryGuid = value; }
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

        public virtual String RedList
        {
            get { return _redList; }
            set { _redList = value; }
        }
    }
}
