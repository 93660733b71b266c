using System;

namespace TWS_Constants
{
    /// <summary>
    /// Fixed guids of records every installation has.
    /// </summary>
    public static class CConst
    {
        /// <summary>Guid of the public directory in the full-text index.</summary>
        public const String GUID_PUBLICDIRECTORY = "22222222-0001-ffff-ffff-ffffffffffff";
    }
}
