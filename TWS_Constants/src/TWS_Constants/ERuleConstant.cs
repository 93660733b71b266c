using System;

namespace TWS_Constants
{
    /// <summary>
    /// Defines constant values for rules.
    /// Here for example we are defining hidden number value
    /// and the regular expression default value for rules.
    /// </summary>
    public class ERuleConstant
    {
        /// <summary>
        /// Defines hidden number value.
        /// </summary>
        public const String HIDDEN_NUMBER = "****";
        /// <summary>
        /// Defines regular expression default value for rules.
        /// </summary>
        public const char REGULAR_EXPR_ALL = '*';
    }
}
