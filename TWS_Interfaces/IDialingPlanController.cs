/*
 * Declares the contract for the dialing plans of domains: reading, creating a default plan,
 * saving, deleting, importing and exporting rules, and rewriting numbers between PBX and caller
 * forms, for reverse lookup and for SMS. Every rewriting method takes the domain Guid first, and
 * the generic NormalizeNumber and NormalizeNumberByDialingPlan also take the rule type and
 * direction explicitly.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Dialing plans of the domains and the normalisation of numbers between the PBX and the
    /// callers.
    /// </summary>
    public interface IDialingPlanController
    {
        /// <summary>
        /// useCache has no default here, so every caller must say whether the cache may be used.
        /// </summary>
        CDialingPlan GetByDomain(string guidDomain, bool useCache);
        CDialingPlan[] GetAllByDomain(string guidDomain);
        /// <summary>
        /// The internal number length and the country, external and international prefixes are all
        /// given by the caller.
        /// </summary>
        CResult<CDialingPlan> CreateDefault(string guidDomain, int internalLength, string localCountryPrefix, string externalPrefix, string internationalPrefix);
        CResult<CDialingPlan> Save(CDialingPlan dialingPlan);
        CResult Delete(string[] guidsDialingPlans);
        /// <summary>
        /// Rules arrive as a single content string; this method and ExportDialingPlanRules both
        /// return an int.
        /// </summary>
        int ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content);
        int ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type);

        string NormalizeNumberFromPbxToCaller(string guidDomain, string pbxNumber);
        string NormalizeNumberFromCallerToPbx(string guidDomain, string dialedNumber);
        string NormalizeNumberForReverse(string guidDomain, string number);
        string NormlizeNumberForSms(string guidDomain, string number);
        /// <summary>
        /// useCache defaults to true here, unlike GetByDomain, where it must be passed.
        /// </summary>
        string NormalizeNumber(string guidDomain, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true);
        /// <summary>
        /// Same shape as NormalizeNumber, but names one dialing plan of the domain by its Guid.
        /// </summary>
        string NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true);
        bool IsNumberExternal(string guidDomain, string number);
        /// <summary>
        /// guidUserOrDomain accepts either a user or a domain Guid.
        /// </summary>
        string ResolveVmNumber(string guidDomain, string guidUserOrDomain, string number);
        string ResolveNumber(string guidDomain, string guidUser, string number);
        /// <summary>
        /// Takes and returns a CContact, with no domain Guid argument.
        /// </summary>
        CContact ConvertContact(CContact contact);
    }
}
