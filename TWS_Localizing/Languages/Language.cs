/*
 * Exposes each user interface text as a static read-only property whose getter asks
 * LangHelper.GetString for the key equal to the property's own name. Nothing is cached, so every
 * read performs a fresh lookup and picks up whatever language LangHelper holds at that moment. The
 * class keeps no state and all its members are static, so it is used without an instance.
 */
namespace TWS_Localizing.Languages
{
    /// <summary>
    /// The texts of the user interface, one property a key of the table Languages/Language.txt, in
    /// the current language of <see cref="LangHelper"/>.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// nameof turns the identifier into the key at compile time, so renaming a property also
        /// renames the key it looks up, and the table entry must be renamed with it; for example,
        /// AllContacts asks for "AllContacts". Unlike LanguageManager.LabelUndefined, the text is
        /// returned as GetString gives it, with no change of case.
        /// </summary>
        public static string AllContacts { get { return LangHelper.GetString(nameof(AllContacts)); } }

        public static string AllDay { get { return LangHelper.GetString(nameof(AllDay)); } }

        public static string AllNotes { get { return LangHelper.GetString(nameof(AllNotes)); } }

        public static string AudioVideoDeviceFailure { get { return LangHelper.GetString(nameof(AudioVideoDeviceFailure)); } }

        public static string AvailableSoon { get { return LangHelper.GetString(nameof(AvailableSoon)); } }

        public static string Calendar { get { return LangHelper.GetString(nameof(Calendar)); } }

        /// <summary>
        /// The underscore is part of the key: Calendar_Busy looks up "Calendar_Busy", not a nested
        /// key, and each of the five Calendar_ properties makes its own lookup.
        /// </summary>
        public static string Calendar_Busy { get { return LangHelper.GetString(nameof(Calendar_Busy)); } }

        public static string Calendar_Free { get { return LangHelper.GetString(nameof(Calendar_Free)); } }

        public static string Calendar_OutOfOffice { get { return LangHelper.GetString(nameof(Calendar_OutOfOffice)); } }

        public static string Calendar_Tentative { get { return LangHelper.GetString(nameof(Calendar_Tentative)); } }

        public static string Calendar_WorkingElsewhere { get { return LangHelper.GetString(nameof(Calendar_WorkingElsewhere)); } }

        public static string CallFrom { get { return LangHelper.GetString(nameof(CallFrom)); } }

        public static string CallLog { get { return LangHelper.GetString(nameof(CallLog)); } }

        /// <summary>
        /// Each CallLogMessage_ text is a separate key per call kind (all, incoming, missed,
        /// outgoing), so a new kind needs both a property here and an entry in the table.
        /// </summary>
        public static string CallLogMessage_DeleteAll { get { return LangHelper.GetString(nameof(CallLogMessage_DeleteAll)); } }

        public static string CallLogMessage_DeleteIncomingCall { get { return LangHelper.GetString(nameof(CallLogMessage_DeleteIncomingCall)); } }

        public static string CallLogMessage_DeleteMissedCall { get { return LangHelper.GetString(nameof(CallLogMessage_DeleteMissedCall)); } }

        public static string CallLogMessage_DeleteOutgoingCall { get { return LangHelper.GetString(nameof(CallLogMessage_DeleteOutgoingCall)); } }

        public static string CallLogMessage_DisplayAll { get { return LangHelper.GetString(nameof(CallLogMessage_DisplayAll)); } }

        public static string CallLogMessage_DisplayIncomingCall { get { return LangHelper.GetString(nameof(CallLogMessage_DisplayIncomingCall)); } }

        public static string CallLogMessage_DisplayMissedCall { get { return LangHelper.GetString(nameof(CallLogMessage_DisplayMissedCall)); } }

        public static string CallLogMessage_DisplayOutgoingCall { get { return LangHelper.GetString(nameof(CallLogMessage_DisplayOutgoingCall)); } }

        /// <summary>
        /// The CallLogTitle_ keys follow the same four kinds as the CallLogMessage_ ones above;
        /// nothing in this class checks that the two sets stay aligned.
        /// </summary>
        public static string CallLogTitle_AllCalls { get { return LangHelper.GetString(nameof(CallLogTitle_AllCalls)); } }

        public static string CallLogTitle_IncomingCalls { get { return LangHelper.GetString(nameof(CallLogTitle_IncomingCalls)); } }

        public static string CallLogTitle_MissedCalls { get { return LangHelper.GetString(nameof(CallLogTitle_MissedCalls)); } }

        public static string CallLogTitle_OutgoingCalls { get { return LangHelper.GetString(nameof(CallLogTitle_OutgoingCalls)); } }

        public static string Chat { get { return LangHelper.GetString(nameof(Chat)); } }

        public static string Conference { get { return LangHelper.GetString(nameof(Conference)); } }

        public static string ContactsPublics { get { return LangHelper.GetString(nameof(ContactsPublics)); } }

        public static string FieldRequired { get { return LangHelper.GetString(nameof(FieldRequired)); } }

        public static string Finish { get { return LangHelper.GetString(nameof(Finish)); } }

        public static string Hours { get { return LangHelper.GetString(nameof(Hours)); } }

        /// <summary>
        /// The Init properties are independent lookups; this class imposes no order among them.
        /// </summary>
        public static string InitAlerter { get { return LangHelper.GetString(nameof(InitAlerter)); } }

        public static string InitBisNumber { get { return LangHelper.GetString(nameof(InitBisNumber)); } }

        public static string InitConnectEventManager { get { return LangHelper.GetString(nameof(InitConnectEventManager)); } }

        public static string InitConnectingPlugin { get { return LangHelper.GetString(nameof(InitConnectingPlugin)); } }

        public static string InitConnectingServer { get { return LangHelper.GetString(nameof(InitConnectingServer)); } }

        public static string InitConnectingSocialNetwork { get { return LangHelper.GetString(nameof(InitConnectingSocialNetwork)); } }

        public static string InitGetPresence { get { return LangHelper.GetString(nameof(InitGetPresence)); } }

        public static string InitGetToken { get { return LangHelper.GetString(nameof(InitGetToken)); } }

        public static string InitGetUserProfile { get { return LangHelper.GetString(nameof(InitGetUserProfile)); } }

        public static string InitStartPlugin { get { return LangHelper.GetString(nameof(InitStartPlugin)); } }

        public static string InitTokenDone { get { return LangHelper.GetString(nameof(InitTokenDone)); } }

        public static string InitUserProfileDone { get { return LangHelper.GetString(nameof(InitUserProfileDone)); } }

        public static string ListsPublics { get { return LangHelper.GetString(nameof(ListsPublics)); } }

        public static string MakeCallFromMobile { get { return LangHelper.GetString(nameof(MakeCallFromMobile)); } }

        public static string ManyResult { get { return LangHelper.GetString(nameof(ManyResult)); } }

        public static string Minutes { get { return LangHelper.GetString(nameof(Minutes)); } }

        public static string MyLists { get { return LangHelper.GetString(nameof(MyLists)); } }

        public static string MyTWSContacts { get { return LangHelper.GetString(nameof(MyTWSContacts)); } }

        public static string NoResult { get { return LangHelper.GetString(nameof(NoResult)); } }

        public static string None { get { return LangHelper.GetString(nameof(None)); } }

        public static string Notes { get { return LangHelper.GetString(nameof(Notes)); } }

        /// <summary>
        /// Presence_ texts are fetched by key only; nothing here maps a presence value to its
        /// property, so any such mapping has to use these exact names.
        /// </summary>
        public static string Presence_Absent { get { return LangHelper.GetString(nameof(Presence_Absent)); } }

        public static string Presence_Busy { get { return LangHelper.GetString(nameof(Presence_Busy)); } }

        public static string Presence_Disconnected { get { return LangHelper.GetString(nameof(Presence_Disconnected)); } }

        public static string Presence_Offline { get { return LangHelper.GetString(nameof(Presence_Offline)); } }

        public static string Presence_Online { get { return LangHelper.GetString(nameof(Presence_Online)); } }

        public static string Presence_VoiceMail { get { return LangHelper.GetString(nameof(Presence_VoiceMail)); } }

        /// <summary>
        /// Result and Results are two separate keys; choosing the singular or plural form for a
        /// count is left to the caller, as this class does no counting.
        /// </summary>
        public static string Result { get { return LangHelper.GetString(nameof(Result)); } }

        public static string Results { get { return LangHelper.GetString(nameof(Results)); } }

        /// <summary>
        /// SMS is its own key, distinct from the SmsError, SmsSending and SmsSent keys, whose
        /// casing differs; the key text is the identifier exactly as written.
        /// </summary>
        public static string SMS { get { return LangHelper.GetString(nameof(SMS)); } }

        public static string SmsError { get { return LangHelper.GetString(nameof(SmsError)); } }

        public static string SmsSending { get { return LangHelper.GetString(nameof(SmsSending)); } }

        public static string SmsSent { get { return LangHelper.GetString(nameof(SmsSent)); } }

        public static string SpeakingWith { get { return LangHelper.GetString(nameof(SpeakingWith)); } }

        /// <summary>
        /// Because a getter runs on every read, a value stored by a caller keeps the language of
        /// the moment it was read and does not follow a later language change.
        /// </summary>
        public static string TWS { get { return LangHelper.GetString(nameof(TWS)); } }

        public static string Unknown { get { return LangHelper.GetString(nameof(Unknown)); } }

        public static string Until { get { return LangHelper.GetString(nameof(Until)); } }

        public static string UpdateMessageSuccessful { get { return LangHelper.GetString(nameof(UpdateMessageSuccessful)); } }

        /// <summary>
        /// Adding a text means adding a property of this same shape; the getter's nameof must name
        /// the property itself, or it reads another property's key.
        /// </summary>
        public static string VoiceMail { get { return LangHelper.GetString(nameof(VoiceMail)); } }
    }
}
