namespace TWS_Constants
{
    /// <summary>
    /// Activation state of a rule.
    /// </summary>
    public enum ERuleActivationState
    {
        DISABLED = 0,
        Active,
        AlwaysEnabled,
        BISOU,
        DEACTIVATE,
        Enabled,
        INACTIVE,
        Inactive = INACTIVE,
        RuleDisable,
        RuleEnable
    }
}
