/*
 * Holds the fixed error text used for an unknown user.
 */
using System;

namespace TWS_Constants
{
    public class CUserError
    {
        public const String userUnknown = "unknown user";
    }
}
