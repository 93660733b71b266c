/*
 * Describes one telephone switch type: its enum value, that value's name as text, a display name,
 * a port and three flags. Every public constructor forwards to one private helper, which fills
 * anything the caller omits with port 0 and false flags. Type is derived from the enum instead of
 * being passed in, so it always matches the enum member's name, and that name is what CPbxTypes
 * matches against.
 */
using System;
using TWS_Constants;

namespace AlriMex.Libs
{
	public class CPbxType
	{
		TWS_Constants.EPbxType _pbxType;
		String _type;
		String _name;
		Boolean _activated;
		int _port;
		Boolean _authLogin;
		Boolean _authDirectory;

		public Boolean AuthLogin
		{
			get { return _authLogin; }
			set { _authLogin = value; }
		}
		public TWS_Constants.EPbxType PbxType
		{
			get { return _pbxType; }
			set { _pbxType = value; }
		}

		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public Boolean Activated
		{
			get { return _activated; }
			set { _activated = value; }
		}

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public Boolean AuthDirectory
        {
            get { return _authDirectory; }
            set { _authDirectory = value; }
        }

        /// <summary>
        /// Shared body for all constructors, so each field is assigned in one place only.
        /// </summary>
        private void constructor(TWS_Constants.EPbxType pbxType, string name, int port, Boolean activated, Boolean authLogin, Boolean authDirectory)
        {
            _pbxType = pbxType;

            // For example, EPbxType.CSTAP3 gives the string CSTAP3; setting Type later does not
            // change PbxType.
            _type = pbxType.ToString();

            _name = name;

            _activated = activated;

            _port = port;

            _authLogin = authLogin;

            _authDirectory = authDirectory;
        }
		/// <summary>
		/// Port defaults to 0, and activated, authLogin and authDirectory default to false.
		/// </summary>
		public CPbxType(TWS_Constants.EPbxType pbxType,  string name)
		{
			constructor(pbxType, name,0, false, false, false);
		}

        public CPbxType(TWS_Constants.EPbxType pbxType, string name, int port)
        {
            constructor(pbxType, name, port, false, false, false);
        }

        public CPbxType(TWS_Constants.EPbxType pbxType, string name, int port, Boolean activated)
        {
            constructor(pbxType, name, port, activated, false, false);
        }

        public CPbxType(TWS_Constants.EPbxType pbxType, string name, int port, Boolean activated, bool authLogin)
        {
            constructor(pbxType, name, port, activated,  authLogin, false);
        }

        public CPbxType(TWS_Constants.EPbxType pbxType, string name, int port,Boolean activated, Boolean authLogin, Boolean authDirectory)
        {
            constructor(pbxType, name, port, activated, authLogin, authDirectory);
        }
	}
}
