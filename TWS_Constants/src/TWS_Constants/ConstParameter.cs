using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of the contact search parameters read per user.
    /// </summary>
    public static class ConstParameter
    {
        /// <summary>Most contacts returned by a search (int).</summary>
        public const String cCfgMaxResultCount = "CfgMaxResultCount";

        /// <summary>Convert the searched text (accents, phone formats) before searching (bool).</summary>
        public const String cCfgConvertSearch = "CfgConvertSearch";
    }
}
