/*
 * Groups a dialing plan's international, local-country and external prefixes, an internal length,
 * Add and Remove strings and a list of CDialingPlanRule entries, all stored as given with no
 * checks.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;

namespace ZenvoTec.Datas
{
    public class CDialingPlan
    {
        private String _internationalPrefix;
        private String _localCountryPrefix;
        private String _externalPrefix;
        /// <summary>
        /// InternalLength defaults to 0 and the rule list to null until set. This class does not
        /// push its prefixes into the rules' own prefix setters, so each rule must be given them
        /// separately.
        /// </summary>
        private int _internalLength;
        private String _add;
        private String _remove;
        private List<CDialingPlanRule> _dialingPlanRules;

        public String InternationalPrefix
        {
            get { return _internationalPrefix; }
            set { _internationalPrefix = value; }
        }

        public String LocalCountryPrefix
        {
            get { return _localCountryPrefix; }
            set { _localCountryPrefix = value; }
        }

        public String ExternalPrefix
        {
            get { return _externalPrefix; }
            set { _externalPrefix = value; }
        }

        public int InternalLength
        {
            get { return _internalLength; }
            set { _internalLength = value; }
        }

        public String Add
        {
            get { return _add; }
            set { _add = value; }
        }

        public String Remove
        {
            get { return _remove; }
            set { _remove = value; }
        }

        public List<CDialingPlanRule> DialingPlanRules
        {
            get { return _dialingPlanRules; }
            set { _dialingPlanRules = value; }
        }
    }
}
