using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of the user parameters read by the rules.
    /// </summary>
    public static class CConstantUserParameters
    {
        public const String ADMIN_IS_AUTHORIZED_TO_CREATE = "ADMIN_IS_AUTHORIZED_TO_CREATE";
        public const String AST_ACTIVATE_RULE_INACTIVITY = "AST_ACTIVATE_RULE_INACTIVITY";
        public const String AST_CANCEL_PBX_ACTIVATION = "AST_CANCEL_PBX_ACTIVATION";
    }
}
