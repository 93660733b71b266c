using System;

namespace TWS_Constants
{
    /// <summary>
    /// Rule profiles that are chosen by role rather than by guid. GetString gives the text the
    /// rules and parameters controllers take in place of an application short name.
    /// </summary>
    public static class ERuleProfileGuid
    {
        /// <summary>The user's active profile of the rules application.</summary>
        public const int ACTIVE = 0;

        public static String GetString(int profile)
        {
            switch (profile)
            {
                case ACTIVE:
                    return "TWS-RUL";
                default:
                    throw new ArgumentOutOfRangeException("profile");
            }
        }
    }
}
