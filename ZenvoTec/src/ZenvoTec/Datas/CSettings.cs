/*
 * Holds user, PBX connection and display settings as plain values, with no validation on any of
 * them.
 */
using System;

namespace ZenvoTec.Datas
{
    public class CSettings
    {
        private String _username;
        private String _phoneNumber;
        private String _password;
        private String _pbxIp;
        /// <summary>
        /// Defaults to 0 when unset, and no range check is done, so values outside 0 to 65535 are
        /// stored as given.
        /// </summary>
        private int _pbxPort;
        private String _pbxDomain;
        private string _pbxType;
        private String _pbxUser;
        private String _pbxPassword;
        /// <summary>
        /// Culture is kept as a string and is not parsed into a culture object here.
        /// </summary>
        private String _culture;
        private String _utilisationType;
        /// <summary>
        /// The three flags default to false, which is also what a fresh CSettings from
        /// CSettingsManager.Load carries when storage holds no settings.
        /// </summary>
        private bool _startPduTrace;
        private bool _authDirOutlook;
        private bool _authDirPbx;
        /// <summary>
        /// Host is a separate string from PbxIp and PbxDomain, and nothing here derives one from
        /// the others.
        /// </summary>
        private String _host;

        public String Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public String Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public String PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; }
        }

        public String Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public String PbxIp
        {
            get { return _pbxIp; }
            set { _pbxIp = value; }
        }

        public int PbxPort
        {
            get { return _pbxPort; }
            set { _pbxPort = value; }
        }

        public String PbxDomain
        {
            get { return _pbxDomain; }
            set { _pbxDomain = value; }
        }

        public string PbxType
        {
            get { return _pbxType; }
            set { _pbxType = value; }
        }

        public String PbxUser
        {
            get { return _pbxUser; }
            set { _pbxUser = value; }
        }

        public String PbxPassword
        {
            get { return _pbxPassword; }
            set { _pbxPassword = value; }
        }

        public String Culture
        {
            get { return _culture; }
            set { _culture = value; }
        }

        public bool StartPduTrace
        {
            get { return _startPduTrace; }
            set { _startPduTrace = value; }
        }

        public bool AuthDirOutlook
        {
            get { return _authDirOutlook; }
            set { _authDirOutlook = value; }
        }

        public bool AuthDirPbx
        {
            get { return _authDirPbx; }
            set { _authDirPbx = value; }
        }

        public String UtilisationType
        {
            get { return _utilisationType; }
            set { _utilisationType = value; }
        }
    }
}
