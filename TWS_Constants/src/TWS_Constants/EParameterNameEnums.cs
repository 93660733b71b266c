using System;

namespace TWS_Constants
{
    /// <summary>
    /// Scopes (application names) under which some server parameters are stored.
    /// </summary>
    public static class EParameterNameEnums
    {
        public const String ApplyDoubleDeliverEventCheck = "ApplyDoubleDeliverEventCheck";
    }
}
