namespace TWS_Constants
{
    /// <summary>
    /// Defines the token values for different access tokens.
    /// </summary>
    public class EToken
    {
        /// <summary>
        /// Token that indicates VTI.
        /// </summary>
        public const string VTI_TOKEN = "4BCBA9C6-0001-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates CSTA.
        /// </summary>
        public const string CSTA_TOKEN = "4BCBA9C6-0002-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates SCR.
        /// </summary>
        public const string SCR_TOKEN = "4BCBA9C6-0003-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates MSR
        /// </summary>
        public const string MSR_TOKEN = "4BCBA9C6-0004-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates EVT.
        /// </summary>
        public const string EVT_TOKEN = "4BCBA9C6-0005-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates GEN.
        /// </summary>
        public const string GEN_TOKEN = "4BCBA9C6-0006-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates FLSH.
        /// </summary>
        public const string FLSH_TOKEN = "4BCBA9C6-0007-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates ATPC.
        /// </summary>
        public const string ATPC_TOKEN = "4BCBA9C6-0008-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates MTL.
        /// </summary>
        public const string MTL_TOKEN = "4BCBA9C6-0009-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates ATN.
        /// </summary>
        public const string ATN_TOKEN = "4BCBA9C6-000A-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates TLN.
        /// </summary>
        public const string TLN_TOKEN = "4BCBA9C6-000B-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Token that indicates WBS.
        /// </summary>
        public const string WBS_TOKEN = "4BCBA9C6-000C-ffff-ffff-ffffffffffff";
    }
}
