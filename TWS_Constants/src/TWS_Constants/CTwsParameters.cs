using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names (and a few defaults) of the user and install parameters the servers read and
    /// write through the parameters controller. The prefix tells the stored type.
    /// </summary>
    public static class CTwsParameters
    {
        /// <summary>Application the user's own parameters belong to.</summary>
        public const String TWS_USER = "TWS-CAL";

        public const String BOOL_ACTIVATE_ENABLE_PDU_TRACE = "BOOL_ACTIVATE_ENABLE_PDU_TRACE";
        public const String BOOL_DELETE_ENABLE_TRACES_ON_REBOOT = "BOOL_DELETE_ENABLE_TRACES_ON_REBOOT";
        public const String BOOL_OUTLOOK_SYNCHRONIZATION_AT_STARTUP = "BOOL_OUTLOOK_SYNCHRONIZATION_AT_STARTUP";
        public const String BOOL_OUTLOOK_SYNCHRONIZATION_ONLY = "BOOL_OUTLOOK_SYNCHRONIZATION_ONLY";
        public const String BOOL_AUTO_CONNECT_TO_SERVER = "BOOL_AUTO_CONNECT_TO_SERVER";
        public const String BOOL_USE_CALLHISTORY_INTEGRATION = "BOOL_USE_CALLHISTORY_INTEGRATION";
        public const String BOOL_FORCE_FORWARD = "BOOL_FORCE_FORWARD";

        public const String STR_REF_COMMERCIALE = "STR_REF_COMMERCIALE";
        public const String STR_LICENSE_ID = "STR_LICENSE_ID";
        public const String STR_SERIAL_NUMBER = "STR_SERIAL_NUMBER";
        public const String STR_UTILISATION = "STR_UTILISATION";
        public const String STR_FORWARD_NUMBER = "STR_FORWARD_NUMBER";

        public const String INT_ALERT_EXPIRATION_DATE = "INT_ALERT_EXPIRATION_DATE";

        /// <summary>Group whose members share the user's forwards (same name the rules read).</summary>
        public const String CXiPAS_ShareGroup = "ShareGroup";

        /// <summary>File name, under ConfigPath/MyPagesHtml, of the user's application pages.</summary>
        public const String MY_APPLICATION_PAGES = "MY_APPLICATION_PAGES";
        public const String MY_APPLICATION_PAGES_DEFAULT = "default.html";

        /// <summary>File name, under ConfigPath/VorAlerters, of the user's alerter page.</summary>
        public const String VOR_ALERTERS_PAGE = "VOR_ALERTERS_PAGE";
        public const String VOR_ALERTERS_PAGE_DEFAULT = "default.html";
    }
}
