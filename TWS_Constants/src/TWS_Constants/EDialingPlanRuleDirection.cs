namespace TWS_Constants
{
    public enum EDialingPlanRuleDirection
    {
        Both = 0,
        DIALING_PLAN_Local = 1,
        DIALING_PLAN_NonLocal = 2,
        EPRDCallerToPbx = 3,
        EPRDPbxToCaller = 4,
        In = 5,
        Normalized = 6,
        Out = 7,
        RULE_OUT = 8
    }
}
