/*
 * Caches one dialing plan per domain key and uses it to rewrite phone numbers between the form a
 * caller dials and the form the PBX expects, in either direction. Get loads a missing plan through
 * CDialingPlanManager and falls back to a built-in plan for prefix "33". The plan dictionary is
 * shared with Set and Save under a lock on the instance. Save updates the cache, persists the
 * plan, and then notifies the attached view and Change subscribers, in that order. NormalizeNumber
 * filters the number's characters and fills the plan's prefixes into each rule's placeholders. It
 * then applies the first matching rule by ascending priority and otherwise falls back to prefix
 * arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TWS_Constants;
using ZenvoTec.Datas;
using ZenvoTec.Managers;
using TWS_Interfaces;

namespace Telvirex.Controllers
{
    public class CDialingPlanController : IDialingPlanController
    {
        #region Events

        /// <summary>
        /// Raised by Save after the plan is persisted and the view's Saved call. It carries the
        /// domain key, with null already turned into "", and the saved plan.
        /// </summary>
        public event Action<string, CDialingPlan> Change;
        #endregion
        #region Properties

        /// <summary>
        /// Keyed by domain guid string, with a null guid stored under "". A missing key or a null
        /// value makes Get reload the entry, and every access is made while holding the lock on
        /// this instance.
        /// </summary>
        private Dictionary<string, CDialingPlan> _dialingPlans = new Dictionary<string, CDialingPlan>();
        /// <summary>
        /// Optional; when it is null, Get and Save skip all view updates.
        /// </summary>
        private IDialingPlanView _view;
        public IDialingPlanView View { set { _view = value; } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the cached plan for the domain, loading it on first use, and pushes it to the
        /// view on every call, not only on a load.
        /// </summary>
        public CDialingPlan Get(string guidDomain)
        {
            if (guidDomain == null) guidDomain = "";
            // The check-and-load and the read of the entry happen under the same lock.
            CDialingPlan dialingPlan;
            lock (this)
            {
                // load calls Set, which takes the same lock again; C# locks are reentrant on one
                // thread, so this does not deadlock, and the entry is present for the read below.
                if (!_dialingPlans.ContainsKey(guidDomain) || _dialingPlans[guidDomain] == null)
                    load(guidDomain);
                dialingPlan = _dialingPlans[guidDomain];
            }
            // The view is updated after the lock is released.
            if (_view != null)
                _view.DialingPlan = dialingPlan;
            return dialingPlan;
        }

        /// <summary>
        /// Runs only from Get, inside its lock. A domain with no stored plan gets the "33" default,
        /// which is cached but not saved through CDialingPlanManager.
        /// </summary>
        private void load(string guidDomain)
        {
            CDialingPlan dialingPlan = CDialingPlanManager.Load(guidDomain);

            if (dialingPlan == null)
            {
                dialingPlan = getDefault("33");
            }
            else
            {
                // Without this step, a null Remove would pass the != "" test in NormalizeNumber
                // and StartsWith(null) would throw, so the catch would return the filtered number
                // unchanged.
                if (dialingPlan.Add == null)
                    dialingPlan.Add = "";

                if (dialingPlan.Remove == null)
                    dialingPlan.Remove = "";

                // Every loaded rule is forced to CallerToPbx. For a plan cached by load, a
                // PbxToCaller normalization therefore finds no rule and can only be changed by the
                // Remove/Add fallback.
                foreach (var rule in dialingPlan.DialingPlanRules)
                    rule.Direction = EDialingPlanRuleDirection.EPRDCallerToPbx;
            }

            // Caching through Set stores the plan under the same key Get reads back.
            Set(guidDomain, dialingPlan);
        }

        /// <summary>
        /// Replaces the cached plan without persisting or notifying anyone; storing null clears the
        /// entry, so the next Get reloads it.
        /// </summary>
        public void Set(string guidDomain, CDialingPlan dialingPlan)
        {
            if (guidDomain == null) guidDomain = "";
            lock (this)
            {
                _dialingPlans[guidDomain] = dialingPlan;
            }
        }

        /// <summary>
        /// Routes the built default through Save, so it is cached, persisted and announced like any
        /// edited plan.
        /// </summary>
        public void SetDefault(string guidDomain, string localCountryPrefix)
        {
            Save(guidDomain, getDefault(localCountryPrefix));
        }

        /// <summary>
        /// The cache is updated before persistence, and listeners are told only after the manager
        /// call returns. If CDialingPlanManager.Save throws, the cache already holds the new plan,
        /// but neither the view nor Change is notified.
        /// </summary>
        public void Save(string guidDomain, CDialingPlan dialingPlan)
        {
            if (guidDomain == null) guidDomain = "";
            Set(guidDomain, dialingPlan);
            CDialingPlanManager.Save(guidDomain, dialingPlan);

            if (_view != null)
                _view.Saved();

            if (Change != null)
                Change(guidDomain, dialingPlan);
        }

        /// <summary>
        /// Builds a fresh plan with InternalLength 4, external prefix "0" and international prefix
        /// "00". A pattern wrapped in brackets is a regex once its outer brackets are stripped, and
        /// any other pattern is a literal prefix. Tokens such as [-ExternalPrefix-] are filled in
        /// later by TransformRule.
        /// </summary>
        private CDialingPlan getDefault(string localCountryPrefix)
        {
            CDialingPlan dialingPlan = new CDialingPlan();
            switch (localCountryPrefix)
            {
                // Only "33" gets this priority-5 rule, which after substitution becomes
                // ^(\+|00)?330 with value "00". So "+330123456789" becomes "00123456789".
                case "33":
                    dialingPlan.LocalCountryPrefix = localCountryPrefix;
                    dialingPlan.InternalLength = 4;
                    dialingPlan.ExternalPrefix = "0";
                    dialingPlan.InternationalPrefix = "00";
                    dialingPlan.DialingPlanRules = new List<CDialingPlanRule>();
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 5,
                        Pattern = @"[^(\+|[-InternationalPrefix-])?[-LocalCountryPrefix-]0]",
                        Value = "[-ExternalPrefix-]0"
                    });
                    // "+33(0)123456789" matches ^(\+|00)?33\((.+)\) with $2 = "0", and the value
                    // "0$2" turns the matched span into "00", giving "00123456789".
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 10,
                        Pattern = @"[^(\+|[-InternationalPrefix-])?[-LocalCountryPrefix-]\((.+)\)]",
                        Value = "[-ExternalPrefix-]$2"
                    });
                    // "+33123456789" or "0033123456789" matches ^(\+|00)?33, which is replaced by
                    // "00" to give "00123456789".
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 20,
                        Pattern = @"[^(\+|[-InternationalPrefix-])?[-LocalCountryPrefix-]]",
                        Value = "[-ExternalPrefix-]0"
                    });
                    // Keeps the leading code before a parenthesised part: "+44(0)2071234567"
                    // matches with $2 = "44" and becomes "00044(0)" minus the matched parentheses,
                    // that is "000442071234567".
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 30,
                        Pattern = @"[^(\+|[-InternationalPrefix-])?(.+)\(.+\)]",
                        Value = "[-ExternalPrefix-][-InternationalPrefix-]$2"
                    });
                    // A non-bracketed pattern is a literal prefix, so "+" becomes ^\+ and is
                    // replaced by "000".
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 40,
                        Pattern = "+",
                        Value = "[-ExternalPrefix-][-InternationalPrefix-]"
                    });
                    // Maps "#" to itself, so such numbers count as matched and skip the fallback
                    // that would prepend the external prefix.
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 50,
                        Pattern = "#",
                        Value = "#"
                    });
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 60,
                        Pattern = "*",
                        Value = "*"
                    });
                    break;

                // Any other prefix gets the same rules except the priority-5 one, with that prefix
                // filled in for [-LocalCountryPrefix-].
                default:
                    dialingPlan.LocalCountryPrefix = localCountryPrefix;
                    dialingPlan.InternalLength = 4;
                    dialingPlan.ExternalPrefix = "0";
                    dialingPlan.InternationalPrefix = "00";
                    dialingPlan.DialingPlanRules = new List<CDialingPlanRule>();
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 10,
                        Pattern = @"[^(\+|[-InternationalPrefix-])?[-LocalCountryPrefix-]\((.+)\)]",
                        Value = "[-ExternalPrefix-]$2"
                    });
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 20,
                        Pattern = @"[^(\+|[-InternationalPrefix-])?[-LocalCountryPrefix-]]",
                        Value = "[-ExternalPrefix-]0"
                    });
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 30,
                        Pattern = @"[^(\+|[-InternationalPrefix-])?(.+)\(.+\)]",
                        Value = "[-ExternalPrefix-][-InternationalPrefix-]$2"
                    });
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 40,
                        Pattern = "+",
                        Value = "[-ExternalPrefix-][-InternationalPrefix-]"
                    });
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 50,
                        Pattern = "#",
                        Value = "#"
                    });
                    dialingPlan.DialingPlanRules.Add(new CDialingPlanRule
                    {
                        Direction = EDialingPlanRuleDirection.EPRDCallerToPbx,
                        Type = EDialingPlanRuleType.EPRTTransformation,
                        Priority = 60,
                        Pattern = "*",
                        Value = "*"
                    });
                    break;
            }
            return dialingPlan;
        }

        /// <summary>
        /// Returns a new rule with the three placeholders replaced by the plan's prefixes in both
        /// Pattern and Value, leaving the stored rule unchanged. Direction and Type are not copied,
        /// so the copy is used here only for its Pattern and Value.
        /// </summary>
        public CDialingPlanRule TransformRule(CDialingPlanRule rule, CDialingPlan dialingPlan)
        {
            return new CDialingPlanRule
            {
                Priority = rule.Priority,
                Name = rule.Name,
                Pattern = rule.Pattern.Replace("[-InternationalPrefix-]", dialingPlan.InternationalPrefix).Replace("[-LocalCountryPrefix-]", dialingPlan.LocalCountryPrefix).Replace("[-ExternalPrefix-]", dialingPlan.ExternalPrefix),
                Value = rule.Value.Replace("[-InternationalPrefix-]", dialingPlan.InternationalPrefix).Replace("[-LocalCountryPrefix-]", dialingPlan.LocalCountryPrefix).Replace("[-ExternalPrefix-]", dialingPlan.ExternalPrefix)
            };
        }

        /// <summary>
        /// Both wrappers fix the type to transformation and differ only in direction.
        /// </summary>
        public string NormalizeNumberFromPbxToCaller(string guidDomain, string pbxNumber)
        {
            return NormalizeNumber(guidDomain, pbxNumber, EDialingPlanRuleType.EPRTTransformation, EDialingPlanRuleDirection.EPRDPbxToCaller);
        }

        public string NormalizeNumberFromCallerToPbx(string guidDomain, string dialedNumber)
        {
            return NormalizeNumber(guidDomain, dialedNumber, EDialingPlanRuleType.EPRTTransformation, EDialingPlanRuleDirection.EPRDCallerToPbx);
        }

        public string NormalizeNumber(string guidDomain, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction)
        {
            try
            {
                CDialingPlan dialingPlan = Get(guidDomain);
                string normalizedNber = "";
                bool done = false;

                // This check runs after Get, so the domain's plan is loaded and pushed to the view
                // even for empty input.
                if (string.IsNullOrEmpty(number))
                    return "";

                // Keeps only digits, + * # and both kinds of bracket, then turns square brackets
                // into parentheses so "[0]" and "(0)" are treated alike.
                number = Regex.Replace(number, @"[^\+\*\#\(\)\[\]0123456789]", "");
                number = number.Replace('[', '(').Replace(']', ')');

                // A + * or # survives only in first position and a parenthesis only after it; for
                // example, "(+33)1" filters to "33)1".
                for (int i = 0; i < number.Length; i++)
                {
                    if ((char.IsDigit(number[i]) || (number[i] == '+' && i == 0) || (number[i] == '*' && i == 0) || (number[i] == '#' && i == 0) || (number[i] == '(' && i > 0) || (number[i] == ')' && i > 0)))
                    {
                        normalizedNber += number[i];
                    }
                }

                // Caller-side numbers of InternalLength characters or fewer (four in the defaults)
                // are returned as filtered, with no rules applied; "1234" stays "1234".
                if (normalizedNber.Length <= dialingPlan.InternalLength && direction == EDialingPlanRuleDirection.EPRDCallerToPbx)
                    return normalizedNber;

                // Sorted by ascending priority; only the first rule that matches is applied.
                IList<CDialingPlanRule> rules = dialingPlan.DialingPlanRules.Where(r => r.Direction == direction && r.Type == type).OrderBy(r => r.Priority).ToList();

                if (rules != null && rules.Count > 0)
                {
                    foreach (CDialingPlanRule rule in rules)
                    {
                        CDialingPlanRule _rule = TransformRule(rule, dialingPlan);
                        // By default a pattern is escaped and anchored, so it matches as a literal
                        // prefix.
                        string pattern = "^" + Regex.Escape(_rule.Pattern);

                        // Brackets mark a raw regex: the first and last characters are removed and
                        // no ^ is added, so the regex must anchor itself. A pattern of two
                        // characters or fewer is always treated as literal.
                        if (_rule.Pattern.Length > 2 && _rule.Pattern[0] == '[' && _rule.Pattern[_rule.Pattern.Length - 1] == ']')
                            pattern = _rule.Pattern.Substring(1).Remove(_rule.Pattern.Length - 2);

                        // Regex.Replace rewrites every match; because the default patterns start
                        // with ^, only the leading part changes.
                        if (Regex.IsMatch(normalizedNber, pattern))
                        {
                            normalizedNber = Regex.Replace(normalizedNber, pattern, _rule.Value);
                            done = true;
                            break;
                        }
                    }
                }

                // Parentheses are dropped only after the rules run, because several patterns rely
                // on them to find the part in parentheses.
                normalizedNber = normalizedNber.Replace("(", "").Replace(")", "");

                // The PbxToCaller fallback applies only when no rule matched and the number is
                // longer than InternalLength. It strips Remove if the number starts with it, then
                // prepends Add.
                if (type == EDialingPlanRuleType.EPRTTransformation && direction == EDialingPlanRuleDirection.EPRDPbxToCaller && !done && normalizedNber.Length > dialingPlan.InternalLength)
                {
                    if (dialingPlan.Remove != "" && normalizedNber.StartsWith(dialingPlan.Remove))
                        normalizedNber = normalizedNber.Remove(0, dialingPlan.Remove.Length);

                    if (dialingPlan.Add != "")
                        normalizedNber = dialingPlan.Add + normalizedNber;
                }

                // With the defaults, "0123456789" matches no rule, and here it only gains the
                // external prefix, becoming "00123456789". A leading "+" becomes the international
                // prefix, and a leading international-plus-country prefix is removed first. Both
                // prefixes are concatenated into the regex unescaped.
                if (type == EDialingPlanRuleType.EPRTTransformation && direction == EDialingPlanRuleDirection.EPRDCallerToPbx && !done && normalizedNber.Length > dialingPlan.InternalLength)
                {
                    normalizedNber = Regex.Replace(normalizedNber, @"^\+", dialingPlan.InternationalPrefix);
                    normalizedNber = Regex.Replace(normalizedNber, @"^" + dialingPlan.InternationalPrefix + dialingPlan.LocalCountryPrefix, "");
                    normalizedNber = dialingPlan.ExternalPrefix + normalizedNber;
                }

                return normalizedNber;
            }
            catch (Exception)
            {
                // Returns number as it stands when the exception is thrown: the raw input if Get
                // fails, otherwise the character-filtered form.
                return number;
            }
        }
        #endregion

    }
}
