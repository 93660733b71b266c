namespace SipCSTA
{
    /// <summary>
    /// Constants of the call-control feature table (SipCSTAFTRCallControlConfiguration): one row
    /// index per feature, FTR_CALLCONTROL_COUNT rows; two data slots per row (minimum, maximum);
    /// the values stored for a boolean feature.
    /// </summary>
    public static class Defines
    {
        public const int FTR_CALLCONTROL_HOLD = 0;
        public const int FTR_CALLCONTROL_CONFERENCE = 1;
        public const int FTR_CALLCONTROL_BRIDGE = 2;
        public const int FTR_CALLCONTROL_TRANSFER = 3;
        public const int FTR_CALLCONTROL_MONITOR = 4;
        public const int FTR_CALLCONTROL_DISTINCTIVE_RINGING = 5;
        public const int FTR_CALLCONTROL_DND = 6;
        public const int FTR_CALLCONTROL_FWD = 7;
        public const int FTR_CALLCONTROL_MW = 8;
        public const int FTR_CALLCONTROL_CWD = 9;
        public const int FTR_CALLCONTROL_PRIVACY = 10;
        public const int FTR_CALLCONTROL_COUNT = 11;

        public const int FTR_DATA_MINVALUE = 0;
        public const int FTR_DATA_MAXVALUE = 1;
        public const int FTR_DATALEN = 2;

        public const int FALSE = 0;
        public const int TRUE = 1;
        public const int MAXVALUE = int.MaxValue;
    }
}
