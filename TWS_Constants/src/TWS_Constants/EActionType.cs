namespace TWS_Constants
{
    public enum EActionType
    {
        UNDEFINED = 0,
        AddMessage = 1,
        AskFor = 2,
        CALL = 3,
        CALL_LOG = 4,
        CallLog = CALL_LOG,
        CallsUnanswered = 5,
        CHAT = 6,
        DIAL = 7,
        DISPLAY_CALL = 8,
        DOCUMENT = 9,
        EMAIL = 10,
        EXEC = 11,
        FILE_DOWNLOAD = 12,
        FILE_DOWNLOAD_READY = 13,
        GetDocumentsCallLogsByType = 14,
        GetDocumentsIncCallLogsByType = 15,
        GetDocumentsMissedCallLogsByType = 16,
        GetDocumentsOutCallLogsByType = 17,
        HINDENKEY = 18,
        IncomingFax = 19,
        MISSED_CALL = 20,
        NOTE = 21,
        PBX_VOICE_MAIL = 22,
        PBX_VOICE_MAIL_COUNT = 23,
        SIP_VOICEMAIL = 24,
        SMS = 25,
        VOICE_MAIL = 26,
        VOICEMAIL = 27
    }
}
