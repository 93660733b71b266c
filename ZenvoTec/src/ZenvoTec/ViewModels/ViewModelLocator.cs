using TWS_Database;

namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// Shared client state read by the event manager and the preferences: the session (token and
    /// profile) and the connected user's own contact. The full client's view-models behind these
    /// (its data and contact view-models) need the Silverlight views and stay out of this library.
    /// </summary>
    public class ViewModelLocator
    {
        private static readonly ViewModelLocator _instance = new ViewModelLocator();
        private static readonly CMyContact _myContact = new CMyContact();
        private readonly CSessionDatas _datas = new CSessionDatas();

        public static ViewModelLocator Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The connected user's own contact.
        /// </summary>
        public static CMyContact MyContact
        {
            get { return _myContact; }
        }

        /// <summary>
        /// The session: token and profile of the connected user.
        /// </summary>
        public CSessionDatas Datas
        {
            get { return _datas; }
        }

        public class CSessionDatas
        {
            public CToken Token { get; set; }

            public CUserProfile UserProfile { get; set; }
        }

        public class CMyContact
        {
            public CDevice CurrentDevice { get; set; }

            public CPresenceInfo PresenceTWS { get; set; }
        }
    }
}
