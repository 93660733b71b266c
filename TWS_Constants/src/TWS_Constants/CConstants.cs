using System;

namespace TWS_Constants
{
    /// <summary>
    /// Shared texts of the servers: the tags of the text events sent to web clients
    /// (EVT_BEGIN, then KEY EQUAL value EVT_END for each field, an empty field (a lone
    /// EVT_END) ending the event), parameter names and fixed folder names.
    /// </summary>
    public static class CConstants
    {
        #region Text events

        public const String EVT_BEGIN = "EVT;";
        public const String EVT_END = ";";
        public const String EQUAL = "=";

        /// <summary>Opens the part of a server event (errors, overflow).</summary>
        public const String EVT_SERVEREVENT_BEGIN = "SERVEREVENT;";
        /// <summary>Opens the part of a supervision event.</summary>
        public const String EVT_SUPEREVENT_BEGIN = "SUPEREVENT;";
        /// <summary>Opens the part of an agent event.</summary>
        public const String EVT_AGENTEVENT_BEGIN = "AGENTEVENT;";
        /// <summary>Closes the part opened by one of the *EVENT_BEGIN tags.</summary>
        public const String START_EVT_END = "END;";

        public const String APP = "APP";
        public const String DEVICE = "DEVICE";
        public const String TYPE = "TYPE";
        public const String STATE = "STATE";
        public const String TEXT = "TEXT";
        public const String SENDER = "SENDER";
        public const String MESSAGE = "MESSAGE";
        public const String CALLER = "CALLER";
        public const String DOMAIN = "DOMAIN";
        public const String OFFERED_DEVICE = "OFFERED_DEVICE";
        public const String SUPERVISED_DEVICE = "SUPERVISED_DEVICE";
        public const String SUPERVISED_USER = "SUPERVISED_USER";

        /// <summary>TYPE value of an instant message.</summary>
        public const String EVT_IM = "IM";

        /// <summary>Spacing inside telephone numbers, removed from supervision events.</summary>
        public const String TELEPHONY_SPACE = " ";

        #endregion

        #region Values

        public const String EMPTY_STRING = "";

        /// <summary>Number or name shown for a party that is not known (hidden number).</summary>
        public const String Unavailable = "Unavailable";

        /// <summary>Lotus Notes server name meaning the server of the session.</summary>
        public const String STR_CURRENT_SERVER = "";

        /// <summary>Trace format of an exception in a device: device, message, source, stack.</summary>
        public const String GSM1102_TRACE = "[{0}] Exception: {1} - Source: {2} - Stack: {3}";

        #endregion

        #region Parameter names

        public const String PARAM_CORE_COLLAB_NOTES_DOMAINGUID = "CORE_COLLAB_NOTES_DOMAINGUID";

        /// <summary>Send an e-mail to the user for each call he did not answer (bool).</summary>
        public const String NoAnswerEmailOption = "NoAnswerEmailOption";

        /// <summary>Also notify missed calls that came from inside the company (bool).</summary>
        public const String NotifyPolicyLocalCallMissed = "NotifyPolicyLocalCallMissed";

        #endregion

        #region Folders

        /// <summary>Folder, under DataPath, of the directories' own data (one folder per domain).</summary>
        public const String DATA_DIR_DIRECTORY = "Directory";

        /// <summary>Folder, under ConfigPath, of the contact reader assemblies.</summary>
        public const String CONTACT_CLASS_DIR = "ContactsReaders";

        #endregion

        /// <summary>
        /// Application names of the native message events sent to the client.
        /// </summary>
        public static class MessageEvents
        {
            /// <summary>The message is an XML array of CMiniParameter for the client to apply.</summary>
            public const String SET_MINI_PARAMETERS = "parameters";
        }
    }
}
