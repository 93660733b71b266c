namespace TWS_Constants
{
    public enum EDialingPlanRuleType
    {
        DIALING_PLAN_Place = 0,
        EPRTTransformation = 1,
        Normal = 2,
        Outbound = 3,
        Phone = 4,
        RULE_INTERNAL_NUMBER = 5
    }
}
