using TWS_Constants;
using TWS_Database;

namespace RalvaNex
{
    /// <summary>
    /// Shared predicates and selectors of the rules controller's queries.
    /// </summary>
    internal static class DelegateCache
    {
        internal static class DelegatePredicates
        {
            /// <summary>
            /// True for a user's copy of an admin rule (rule type 2 of the contracts, ADMIN).
            /// </summary>
            internal static bool IsRuleTypeTwoMatch(CRule r)
            {
                return r.RuleType == ERuleType.Admin;
            }

            internal static string SelectGroupGuid(CGroup g)
            {
                return g.Guid;
            }
        }
    }
}
