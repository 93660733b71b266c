namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// Texts of the VTI device: trace formats ({0} the device, then the values the caller passes)
    /// and the pieces of the voice-order event XML sent to web clients.
    /// </summary>
    public static class VSTR
    {
        public const string FUNC_GET_XML_VOICE_ORDER_EVENT = "getXMLVoiceOrderEvent";
        public const string FUNC_ON_TEL_COM = "onTelCom";

        public const string TRACE_DEVICE_AN_EXCEPTION_OCCURS_IN = "[{0}] An exception occurs in (";
        public const string TRACE_DEVICE_PRE_TELCOM_RECEIVED = "[{0}] PreTelCom received ({1})";
        public const string TRACE_DEVICE_PRE_TELCOM_RECEIVED_DURING = "[{0}] PreTelCom type {1} received ({2})";
        public const string TRACE_DEVICE_TELCOM_RECEIVED_DURING = "[{0}] TelCom type {1} received, waiting ({2})";
        public const string TRACE_DEVICE_TELCOM_RECEIVED = "[{0}] TelCom type {1} received ({2})";
        public const string TRACE_DEVICE_TELCOM_PROCESSED = "[{0}] TelCom type {1} processed ({2})";

        public const string HELPER_VTI_XML_TAGNAME_VO_COMMAND = "VO_COMMAND";
        public const string HELPER_VTI_XML_TAGNAME_FAR_REALM = "FAR_REALM";
        public const string HELPER_VTI_XML_TAGNAME_RTP_TSAP_ID = "RTP_TSAP_ID";
        public const string HELPER_VTI_XML_TAGNAME_RTCP_TSAP_ID = "RTCP_TSAP_ID";
        public const string HELPER_VTI_XML_TAGNAME_CODECH323_TYPE = "CODECH323_TYPE";
        public const string HELPER_VTI_XML_TAGNAME_CODECH323_SUBTYPE = "CODECH323_SUBTYPE";
        public const string HELPER_VTI_XML_TAGNAME_FRAMES_NUMBER = "FRAMES_NUMBER";
        public const string VST_VO_COMMAND_DTMF = "DTMF:";

        // <VoiceOrderEvent application="App">
        //     <User number="100"
        // />
        //     <VoiceOrder number="100"
        //     VO_COMMAND="1"
        //     ...
        // />
        // </VoiceOrderEvent>
        public const string XML_INDENTATION_VOICE_ORDER_EVENT = "<VoiceOrderEvent";
        public const string XML_COUPLE_APPLICATION_NAME = " application=\"";
        public const string XML_COUPLE_APPLICATION_ENDLINE = "\">";
        public const string XML_INDENTATION_ENDLINE = "\r\n";
        public const string XML_INDENTATION_DOUBLE = "    ";
        public const string XML_INDENTATION_USER = "<User";
        public const string XML_COUPLE_USER_NUMBER = " number=\"";
        public const string XML_COUPLE_USER_NUMBER_ENDLINE = "\"\r\n";
        public const string XML_INDENTATION_VOICE_ORDER_USER_TYPE = "/>\r\n    <VoiceOrder";
        public const string XML_INDENTATION_VOICE_ORDER = "/>\r\n</VoiceOrderEvent>\r\n";
    }
}
