using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using RalvaNex;

namespace EmptyClass
{
    /// <summary>
    /// The recording rules (rules of the REC application) of a recorder device's user.
    /// </summary>
    public class CRecordingRules
    {
        public string UserGuid { get; set; }
        public List<CRule> Rules { get; set; }

        /// <summary>
        /// True when one of the rules applies now to a call between the two users.
        /// </summary>
        public bool FindTheRule(string deviceNumber, string user, string user2, EConnectionDirection direction)
        {
            if (Rules == null)
                return false;

            foreach (CRule rule in Rules)
            {
                if (CRuleIsApplicable.IsApplicable(UserGuid, rule, DateTime.Now, user, user2, ENumMapNumberType.Work, string.Empty, ECallDirectionType.Undefined, true))
                    return true;
            }
            return false;
        }
    }
}
