// Stand-in for Unigone.SipAPI (not served): Utils, fresh tags and branch identifiers.
using System;

namespace Unigone.SipAPI.Util
{
    public static class Utils
    {
        public static string generateTag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>A branch with the RFC 3261 magic cookie.</summary>
        public static string generateBranchId()
        {
            return "z9hG4bK" + Guid.NewGuid().ToString("N").Substring(0, 16);
        }
    }
}
