namespace RalvaNex
{
    /// <summary>
    /// Trace texts of the rule engine.
    /// </summary>
    internal static class CTrWords
    {
        internal static class RulesController
        {
            public const string Rule_IsApplicable_CannotGetPersonPresence = "Rule IsApplicable: cannot get the presence of the rule's owner.";
        }

        internal static class Login
        {
            public const string TwsIdMustBeAnumeric = "TWS id must be a numeric";
        }
    }
}
