/*
 * Holds one user's rules as an ordered list and answers questions about them and about that user.
 * Rule lookup walks the list in its current order and returns the first rule that
 * CRuleIsApplicable accepts, so list order decides which rule wins. RuleMoveToRank sorts the list,
 * renumbers priorities around the moved rule and flags changed rules with ToBeSaved. The device
 * properties share a lazily loaded _userDevice, taken from the user's contact. The parameter
 * properties query the controller again on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;


namespace RalvaNex
{
    /// <summary>
    /// List of CRule for the user in _guidUser; the order of items matters because FindTheRule
    /// stops at the first match.
    /// </summary>
    public class CRules : List<CRule>
    {
        private string _guidUser;
        /// <summary>
        /// Filled on first need by UserDevicePBXType or UserDeviceNumber, then reused by both until
        /// the instance is discarded.
        /// </summary>
        private CDevice _userDevice;
        private EPbxType _userDevicePbxType;
        private string _userDeviceNumber;
        private CProfile _profile;
        private EUserType _userType;
        private bool _umKeepFreshRulesInCache;

        private bool _astForceNoPbxActivation;
 
        private bool _ast_Build__buildRules_ForceNoRuleApplication;
        private bool _isTimeToUpdateCauseNewAdminRule;
        private bool _keepRulesInCacheWhileAdminUpdateOrMultiUpdates;

        #region public 

        /// <summary>
        /// Each read builds a new array, so changing the array leaves the list itself unchanged.
        /// </summary>
        public CRule[] Rules => ToArray();

        public string UserGuid
        {
            get => _guidUser;
            set { _guidUser = value; }
        }

        public string DomainGuid
        {
            get
            {
                // Stays empty when the list has no rules or no rule carries a non-blank
                // DomainGuid.
                var domainGuid= string.Empty;
                if(Count>0) {
                    foreach(var rule in this) {
                        // Takes the first non-blank domain in list order; null entries are
                        // skipped.
                        if(rule!=null && !string.IsNullOrWhiteSpace(rule.DomainGuid)) { domainGuid=rule.DomainGuid; break; }
                    }
                }

                return domainGuid;
            }
        }

        public CProfile ProfileActive
        {
            get
            {
                // Loaded only while the cached value is null, so a lookup that returns null is
                // retried on the next read; the setter can replace the cache directly.
                if (_profile == null) { _profile= CContext.Controllers.User.GetActiveProfile(UserGuid); }
                return _profile;
            }
            set { _profile = value; }
        }

        public DateTime LastUpdate { get; set; }

        public EPbxType UserDevicePBXType
        {
            get
            {
                // Reset on every read, so Windows is returned whenever no device or no matching
                // PBX link is found.
                _userDevicePbxType = EPbxType.Windows;
                if (_userDevice == null) {
                    // Uses the contact whose Guid equals the user guid and keeps only its first
                    // device.
                    var contact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == _guidUser);
                    if (contact != null) {
                        if (contact.Devices != null && contact.Devices.Count>0 && contact.Devices[0] != null) {
                            _userDevice = contact.Devices[0];
                        }
                    }
                }

                if (_userDevice != null) {
                    CPbxLink[] arrayOfPlinkOfProtocol = null;
                    // A device with a protocol only considers links of that protocol in its
                    // domain; otherwise every link of the domain is a candidate.
                    if (_userDevice.Protocole != EProtocol.None) {
                        arrayOfPlinkOfProtocol = CContext.Controllers.Admin.GetPbxLinksByProtocol(_userDevice.DomainGuid,
                            _userDevice.Protocole);
                    }
                    else {
                        arrayOfPlinkOfProtocol= CContext.Controllers.Admin.GetPbxLinksByDomain(_userDevice.DomainGuid);
                    }
                    if (arrayOfPlinkOfProtocol != null) {
                        CPbxLink plink= null;
                        // An explicit PbxLinkGuid must match a candidate, with no fallback to the
                        // first link; without one, the first candidate is used.
                        if (!string.IsNullOrWhiteSpace(_userDevice.PbxLinkGuid)) {
                            plink = arrayOfPlinkOfProtocol.FirstOrDefault(a => a.Guid == _userDevice.PbxLinkGuid);
                        }
                        else if (arrayOfPlinkOfProtocol.Length > 0 && arrayOfPlinkOfProtocol[0] != null) {
                            plink = arrayOfPlinkOfProtocol[0];
                        }

                        if (plink != null) {
                            _userDevicePbxType = plink.PbxType;
                        }
                    }
                }
                return _userDevicePbxType;
            }
        }

        public string UserDeviceNumber
        {
            get
            {
                // Reset on every read, so the result is empty when no device can be loaded.
                _userDeviceNumber = string.Empty;
                if (_userDevice == null) {
                    var contact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == _guidUser);
                    if (contact != null) {
                        if (contact.Devices != null && contact.Devices.Count > 0 && contact.Devices[0] != null) {
                            _userDevice = contact.Devices[0];
                        }
                    }
                }

                if (_userDevice != null) {
                    _userDeviceNumber = _userDevice.Number;
                }

                return _userDeviceNumber;
            }
        }

        public bool IsTimeToUpdateCauseNewAdminRule
        {
            get => _isTimeToUpdateCauseNewAdminRule;
            set { _isTimeToUpdateCauseNewAdminRule = value; }
        }

        public bool KeepRulesInCacheWhileAdminUpdateOrMultiUpdates
        {
            get => _keepRulesInCacheWhileAdminUpdateOrMultiUpdates;
            set { _keepRulesInCacheWhileAdminUpdateOrMultiUpdates = value; }
        }

        public bool ASTForceNoPBXActivation
        {
            get
            {
                // Read from the user's parameters each time, defaulting to false when unset.
                var value=  CContext.Controllers.Parameters.GetValue(CConstantUserParameters.AST_CANCEL_PBX_ACTIVATION,
                    false, UserGuid);
                _astForceNoPbxActivation=value;
                return _astForceNoPbxActivation;
            } 
        }

        public bool IsUserAuthorizedToCreateWithAdminRuleParameter
        {
            get
            {
                // Defaults to true; the result is also kept in _umKeepFreshRulesInCache, which
                // both constructors set to true.
                var value = CContext.Controllers.Parameters.GetValue(CConstantUserParameters.ADMIN_IS_AUTHORIZED_TO_CREATE,
                    true, UserGuid);
                 _umKeepFreshRulesInCache = value;
                 return _umKeepFreshRulesInCache;
            }
        }

        public bool IsUserAuthorizedToActivateInactivityRules
        {
            get
            {
                // Defaults to false when the user has no such parameter.
                return CContext.Controllers.Parameters.GetValue(CConstantUserParameters.AST_ACTIVATE_RULE_INACTIVITY,
                    false, UserGuid);
            }
        }       
        #endregion



        #region construction

        public CRules()
        {
            _umKeepFreshRulesInCache = true;
            LastUpdate = DateTime.Now;
        }

        public CRules(string guidUser, List<CRule> rules, EUserType userType=EUserType.Undefined)
        {
            _umKeepFreshRulesInCache = true;
            LastUpdate = DateTime.Now;
            _guidUser = guidUser;
            _userType = userType;
            // Rules are added in the given order; a null list leaves the collection empty.
            rules?.ForEach(Add);
        }

        #endregion

        #region find

        public CRule FindTheRule(string guidUser, DateTime dt, string caller, string caller2,
            ENumMapNumberType userNumberType)
        {
            // Calls the full overload with no contact phone type, an undefined call direction and
            // no conflict resolution.
            return FindTheRule(guidUser, dt, caller, caller2, userNumberType, string.Empty, ECallDirectionType.Undefined,
                false);
        }

        /// <summary>
        /// Returns the first applicable rule in list order, or null when the list is empty or
        /// nothing applies.
        /// </summary>
        public CRule FindTheRule(string guidUser, DateTime dt, string numberOfUser, string numberOfUser2,
            ENumMapNumberType userNumberType,
            string contactPhoneType, ECallDirectionType callDirection, bool resolveConflict)
        {
            CRule rule = null;

            // loop while rule not found according to different criterium
            for (var i = 0; i < Count; i++)
            {
                rule = this[i];

                if (CRuleIsApplicable.IsApplicable(guidUser, rule, dt, numberOfUser, numberOfUser2, userNumberType,
                    contactPhoneType, callDirection, resolveConflict))
                {
                    break;
                }
                // Cleared so that a loop ending without a match returns null rather than the last
                // rule tested.
                rule = null;
            }

            return rule;
        }

        public CRule GetRuleByGuid(string guid)
        {
            // Returns null when no rule has this guid.
            return this.FirstOrDefault(r => r.Guid == guid);
        }

        /// <summary>
        /// Gives the rule newpriority and renumbers the others. Rules after the moved rule's new
        /// slot get consecutive values from newpriority+1 upward, and any rule whose value changes
        /// is flagged ToBeSaved. Returns RuleCanNotBeFound for an unknown guid, an error for PHP or
        /// undefined rules, and NoError when the rank is unchanged.
        /// </summary>
        public EError RuleMoveToRank(string guid, int newpriority)
        {
            var err = EError.NoError;
            var oRule = GetRuleByGuid(guid);
            var up = false;
            var oldPriority = -1;
            var indexOf = -1;
            var i = -1;

            CRulesSorter theSorter = new CRulesSorter();
            // Sorted before the lookup, even when the guid is unknown or the method returns early.
            Sort(0, Count, theSorter);

            if (oRule != null) {
                if (oRule.ApplicationGuid == CTwsApplicationsGuids.PHP || oRule.RuleType == ERuleType.Undefined)
                    return EError.UpdateOrderErrorRuleUndefined;
                oldPriority = oRule.Priority;
                if (oldPriority < 1) {
                    // A missing or non-positive priority is treated as the last rank, so the rule
                    // can still be moved.
                    oldPriority = Count;
                }
            }

            // adding priority loosed cause old rules have not the priority field assigned
            if (oldPriority >= 1) {
                if(newpriority<=0 || newpriority>=Count)
                {
                    // Out-of-range targets are clamped to the last rank, e.g. with 5 rules a
                    // request for 0 or 7 becomes 5.
                    newpriority = Count;
                }

                if (oldPriority > newpriority) {
                    up = false;
                }
                else if (oldPriority < newpriority) {
                    up = true;
                }
                else {
                    return EError.NoError;
                }

                // the sort method just after removing the fake priority will move down in the list the rules which have the fake priority -100
                //  so we will find the first user rule  
                oRule.Priority = -100;
                // After this sort the code takes this[0] as the moved rule, so the sorter must
                // place the -100 priority first.
                Sort(0, Count, theSorter);

                // search indexOf of rule with the same ruletype and the new wanted priority
                indexOf = FindIndexOfRule(oRule.RuleType, newpriority);
                // if rule down in the list, then the current rule must be resetted in memory to be pushed up 
                indexOf = up ? indexOf : indexOf - 1;

                // the current rule will be higher than others ...
                oRule = this[0];
                oRule.Priority = newpriority;
                oRule.ToBeSaved = true;

                //...so all upper rules must be updated ...
                for (i = 1; indexOf >= 0 && i <= indexOf; i++)
                {
                    oRule = this[i];
                    var priority = i;
                    if (oRule.Priority != priority) {
                        oRule.Priority = priority;
                        oRule.ToBeSaved = true;
                    }
                }

                oldPriority = newpriority;
                // and others will be lower ..., with 1 higher than the old own priority
                for (i = indexOf + 1; indexOf >= 0 && i < Count; i++)
                {
                    oRule = this[i];
                    if (oRule.Priority != oldPriority + 1) {
                        oRule.Priority = oldPriority + 1;
                        oRule.ToBeSaved= true;
                    }
                    oldPriority++;
                }

                // resort for sure
                Sort(0, Count, theSorter);

            }
            else {
                err = EError.RuleCanNotBeFound;
          }
            return err;
        }

        private int FindIndexOfRule(ERuleType ruleType, int priority)
        {
            // Matches on both rule type and priority; returns -1 when no rule matches.
            return FindIndex(r => r.RuleType == ruleType && r.Priority == priority);
        }



        #endregion

    }
}
