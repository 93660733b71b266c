namespace TWS_Constants
{
    /// <summary>
    /// This class contains the token of all in-house codecs.
    /// </summary>
    public class EToken
    {
        /// <summary>
        /// Constant value for VTI's DTMF codec token in centum code
        /// </summary>
        public const string VTI_TOKEN = "4BCBA9C6-0001-ffff-ffff-ffffffffffff";
        
        /// <summary>
        /// Constant value for CSTA's DTMF codec token in centum code
        /// </summary>
        public const string CSTA_TOKEN = "4BCBA9C6-0002-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for Screen DTMF codec token in centum code
        /// </summary>
        public const string SCR_TOKEN = "4BCBA9C6-0003-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for Keypad Relay DTMF codec token in centum code
        /// </summary>
        public const string MSR_TOKEN = "4BCBA9C6-0004-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for Event DTMF codec token in centum code
        /// </summary>
        public const string EVT_TOKEN = "4BCBA9C6-0005-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for General DTMF codec token in centum code
        /// </summary>
        public const string GEN_TOKEN = "4BCBA9C6-0006-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for Flash DTMF codec token in centum code
        /// </summary>
        public const string FLSH_TOKEN = "4BCBA9C6-0007-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for ATPC DTMF codec token in centum code
        /// </summary>
        public const string ATPC_TOKEN = "4BCBA9C6-0008-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for MTL DTMF codec token in centum code
        /// </summary>
        public const string MTL_TOKEN = "4BCBA9C6-0009-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for ATN DTMF codec token in centum code
        /// </summary>
        public const string ATN_TOKEN = "4BCBA9C6-000A-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for TLN DTMF codec token in centum code
        /// </summary>
        public const string TLN_TOKEN = "4BCBA9C6-000B-ffff-ffff-ffffffffffff";

        /// <summary>
        /// Constant value for WBS DTMF codec token in centum code
        /// </summary>
        public const string WBS_TOKEN = "4BCBA9C6-000C-ffff-ffff-ffffffffffff";
    }
}
