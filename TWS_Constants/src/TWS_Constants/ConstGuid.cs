using System;

namespace TWS_Constants
{
    /// <summary>
    /// Fixed guids of the server's own users.
    /// </summary>
    public static class ConstGuid
    {
        /// <summary>User recorded as LastModifiedUser of the contacts written by the contacts
        /// synchronisation.</summary>
        public const String cZallatiaUserGuid = "5A4C5441-0001-ffff-ffff-ffffffffffff";
    }
}
