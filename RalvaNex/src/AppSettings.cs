namespace RalvaNex
{
    /// <summary>
    /// Values CWebSvc puts in a CForwardInfo. NoForwarding marks a forward to remove: the toolkit
    /// clears every forward whose field holds a value in the "to delete" info, and CWebSvc then
    /// expects that field empty in the info the switch returns.
    /// </summary>
    internal static class AppSettings
    {
        public const string NoForwarding = "NOFORWARD";
    }
}
