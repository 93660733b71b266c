/*
 * Converts phone numbers between the form callers use and the form the PBX dials, per domain, by
 * applying that domain's dialing plan: prioritised rules first, then fallback prefix handling.
 * Domain plans are cached in a dictionary keyed by domain guid. GetByDomain fills the cache from
 * the database, and the update subscriptions made in the constructor refresh or drop entries when
 * Save or Delete signal a change. The public normalize, SMS, reverse-lookup, contact and resolve
 * methods all reach the private normalizeNumber. Plan rules can also be built from XML files,
 * imported from XML content and exported to an XML file.
 */
namespace TWS_DialingPlanController
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TWS_Constants;
    using SelleNia;
    using TWS_Database;
    using TWS_Interfaces;
    using TWS_Logger;
    using System.IO;
    using System.Xml.Linq;
    using System.Text.RegularExpressions;

    public class CDialingPlanController : IDialingPlanController
    {
        /// <summary>
        /// Cache of each domain's main plan, keyed by domain guid, with a null domain stored under
        /// "". A value can be null when the database had no plan for that domain. Writes to it are
        /// made inside lock(this).
        /// </summary>
        private Dictionary<string, CDialingPlan> _dialingPlans = new Dictionary<string, CDialingPlan>();

        public CDialingPlanController()
        {
            // Save and Delete signal these same keys with plan guids, which is how the cache
            // learns that a stored plan changed or went away.
            CContext.Controllers.Update.Subscribe(EUpdateWhat.DialingPlan, dialingPlan_UPDATE);
            CContext.Controllers.Update.Subscribe(EUpdateWhat.DialingPlanDelete, dialingPlan_DELETE);
        }

        public CDialingPlanRule TransformRule(CDialingPlanRule rule, CDialingPlan dialingPlan)
        {
            // Returns a copy with the plan's prefixes substituted for the placeholders, and the
            // stored rule is left unchanged. Guid, Direction and Type are not copied, because
            // callers only use Pattern and Value. Example: InternationalPrefix "00" and
            // LocalCountryPrefix "41" turn the pattern
            // "[-InternationalPrefix-][-LocalCountryPrefix-]" into "0041".
            return new CDialingPlanRule()
                {
                    Priority = rule.Priority,
                    Name = rule.Name,
                    Pattern = rule.Pattern.Replace("[-InternationalPrefix-]", dialingPlan.InternationalPrefix)
                    .Replace("[-LocalCountryPrefix-]", dialingPlan.LocalCountryPrefix)
                    .Replace("[-ExternalPrefix-]", dialingPlan.ExternalPrefix),
                    Value = rule.Value.Replace("[-InternationalPrefix-]", dialingPlan.InternationalPrefix)
                    .Replace("[-LocalCountryPrefix-]", dialingPlan.LocalCountryPrefix)
                    .Replace("[-ExternalPrefix-]", dialingPlan.ExternalPrefix)
                };
        }

        public string NormalizeNumberFromPbxToCaller(string guidDomain, string pbxNumber)
        {
            // In-direction Outbound rules apply here. If none matches, the fallback strips the
            // plan's Remove prefix and prepends Add.
            return NormalizeNumber(guidDomain, pbxNumber, EDialingPlanRuleType.Outbound, EDialingPlanRuleDirection.In);
        }

        public string NormalizeNumberFromCallerToPbx(string guidDomain, string dialedNumber)
        {
            // Out-direction Outbound rules apply here. A number no longer than InternalLength
            // comes back as an extension before any rule is tried.
            return NormalizeNumber(guidDomain, dialedNumber, EDialingPlanRuleType.Outbound, EDialingPlanRuleDirection.Out);
        }

        private bool IsValidEmail(string strIn)
        {
            // Lets NormalizeNumberForReverse hand back mail-style addresses without cutting them
            // to the reverse length.
            return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }

        public string NormalizeNumberForReverse(string guidDomain, string number)
        {
            try
            {
                // The plan is needed only for InternalReverseLength. If it is null, reading that
                // property throws, and the catch returns the number as normalized so far.
                CDialingPlan dialingPlan = GetByDomain(guidDomain, true);
                // in SML, we are getting all numbers which are usually relative to GUI with international
                // standard, we need to convert this number, reverse and cut it down to, N-length
                number = NormalizeNumberFromPbxToCaller(guidDomain, number);
                if (IsValidEmail(number)) return number;

                // Keeps the last InternalReverseLength characters. With 9, "+41441234567" becomes
                // "441234567". Shorter numbers are returned whole.
                if (number != null && number.Length > dialingPlan.InternalReverseLength)
                {
                    number = number.Substring(number.Length - dialingPlan.InternalReverseLength);
                }
                return number;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return number;
            }
        }

        public string NormlizeNumberForSms(string guidDomain, string number)
        {
            try
            {
                CDialingPlan dialingPlan = GetByDomain(guidDomain, true);
                number = NormalizeNumberFromCallerToPbx(guidDomain, number);
                // With ExternalPrefix "0" and InternationalPrefix "00" this is "000", so
                // "00049301234" becomes "49301234".
                string concatPrefix = dialingPlan.ExternalPrefix + dialingPlan.InternationalPrefix;
                // A number shorter than two characters makes Substring throw in the else branch,
                // and the catch then returns the number already normalized.
                if (number.StartsWith(concatPrefix))
                {
                    //remove the double prefix
                    number = number.Substring(concatPrefix.Length);
                }
                else
                {
                    //replace the external prefix with country prefix, as sms lib does not support international sms
                    number = dialingPlan.LocalCountryPrefix + number.Substring(2);
                }
                CLogger.Info("guidDomain=" + guidDomain + ", result=" + number);
                return number;
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                return number;
            }
        }

        /// <summary>
        /// A failed plan lookup is logged and returns the input unchanged. A null plan is passed on
        /// and ends in normalizeNumber's catch.
        /// </summary>
        public string NormalizeNumber(string guidDomain, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true)
        {
            CDialingPlan dialingPlan;
            try
            {
                dialingPlan = GetByDomain(guidDomain, useCache);
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                return number;
            }
            return normalizeNumber(dialingPlan, guidDomain, number, type, direction);
        }

        /// <summary>
        /// Converts the number with the given dialing plan in place of the domain's own plan. The
        /// domain still resolves the voicemail keyword.
        /// </summary>
        public string NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true)
        {
            CDialingPlan dialingPlan = null;
            try
            {
                // The cache is keyed by domain, so finding a plan by its own guid means scanning
                // the values. Only plans loaded by GetByDomain, which have no GuidPbxLink, are
                // ever cached, so any other plan comes from the database.
                if (useCache)
                {
                    lock (this)
                    {
                        dialingPlan = _dialingPlans.Values.Where(dp => dp != null && dp.Guid == guidDialingPlan).FirstOrDefault();
                    }
                }
                if (dialingPlan == null)
                {
                    dialingPlan = CContext.Database.Queryable<CDialingPlan>()
                        .Where(dp => dp.Guid == guidDialingPlan)
                        .FirstOrDefault();
                }
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                return number;
            }
            // If no plan was found, normalizeNumber's catch returns the number as cleaned up to
            // the point of failure.
            return normalizeNumber(dialingPlan, guidDomain, number, type, direction);
        }

        /// <summary>
        /// A number is external when it starts with + or has more digits than the domain's
        /// internal numbers (InternalLength), the limit NormalizeNumber uses for extensions.
        /// </summary>
        public bool IsNumberExternal(string guidDomain, string number)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(number)) return false;
                // A leading + marks the number as external without loading the plan.
                if (number.Trim().StartsWith("+")) return true;

                CDialingPlan dialingPlan = GetByDomain(guidDomain, true);
                // Separators are ignored when counting. With InternalLength 4, "12-34" has 4
                // digits and is internal, while "123 45" has 5 and is external.
                string digits = Regex.Replace(number, "[^0-9]", "");
                return digits.Length > dialingPlan.InternalLength;
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                return false;
            }
        }

        /// <summary>
        /// Sets the RawValue of each phone of the contact to its number as the PBX dials it (the
        /// form call events carry), keeping Value as it is shown. The contact itself is changed
        /// and returned.
        /// </summary>
        public CContact ConvertContact(CContact contact)
        {
            try
            {
                if (contact != null && contact.Phones != null)
                {
                    // Each phone is converted with the contact's DomainGuid. An exception ends the
                    // loop, leaving earlier phones converted and later ones untouched.
                    foreach (CContactInfo phone in contact.Phones)
                    {
                        if (phone != null && !string.IsNullOrWhiteSpace(phone.Value))
                        {
                            phone.RawValue = NormalizeNumberFromCallerToPbx(contact.DomainGuid, phone.Value);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                CLogger.Error(er);
            }
            return contact;
        }

        private string normalizeNumber(CDialingPlan dialingPlan, string guidDomain, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction)
        {
            try
            {
                // clean unwanted chars first
                string tempnum = "";


                bool validRuleFound = false;

                // Both null and empty input give "".
                if (string.IsNullOrEmpty(number))
                {
                    return "";
                }
                // A value containing @ or starting with a SIP scheme is passed through with no
                // rules applied. Replace removes the scheme text wherever it occurs, so
                // "sip:100@host" returns "100@host".
                if (number.IndexOf("@") >= 0 || number.IndexOf("sip:") == 0 || number.IndexOf("sips:")==0)
                {
                    number = number.Replace("sip:", string.Empty);
                    number = number.Replace("sips:", string.Empty);
                    return number;
                }
                // The voicemail keyword is resolved with no user, which reads the domain's own
                // voicemail parameter before the result is normalized like any other number.
                if (number == ETWSGlobalName.Voicemail.ToString()) number = ResolveVmNumber(guidDomain, "", number);

                // Keeps only digits and + * # ( ) [ ], then turns square brackets into
                // parentheses, so "+41 [0]44-123" becomes "+41(0)44123".
                number = Regex.Replace(number, "[^\\+\\*\\#\\(\\)\\[\\]0123456789]", "");
                number = number.Replace('[', '(').Replace(']', ')');

                // The characters +, * and # survive only as the first character, and parentheses
                // survive only after it. So "*31#123" becomes "*31123" and "(0)44" becomes "0)44".
                for (int i = 0; i < number.Length; i++)
                {
                    if (char.IsDigit(number[i]) ||
                        (number[i] == '+' && i == 0) ||
                        (number[i] == '*' && i == 0) ||
                        (number[i] == '#' && i == 0) ||
                        (number[i] == '(' && i > 0) ||
                        (number[i] == ')' && i > 0))
                    {
                        tempnum += number[i];
                    }
                }

                // Only outgoing numbers can be short-circuited as extensions, and they keep any
                // parentheses. With InternalLength 4, "1234" is returned as is. Incoming numbers
                // always go through the rules.
                if (tempnum.Length <= dialingPlan.InternalLength && direction == EDialingPlanRuleDirection.Out)
                {
                    return tempnum;
                }

                // Rules are tried lowest Priority first, and only the first match is applied.
                var dialingPlanRules = dialingPlan.DialingPlanRules.Where(r => r.Direction == direction && r.Type == type)
                    .OrderBy(r => r.Priority)
                    .ToList();
                if (dialingPlanRules != null && dialingPlanRules.Count > 0)
                {
                    foreach (var rule in dialingPlanRules)
                    {
                        CDialingPlanRule transformedRule = TransformRule(rule, dialingPlan);

                        string pattern = null;
                        // A pattern wrapped in square brackets is a raw regular expression:
                        // "[^00(\d+)]" becomes "^00(\d+)". Any other pattern is a literal prefix
                        // that is escaped and anchored, so "00" becomes "^00".
                        if (transformedRule.Pattern.Length > 2 && transformedRule.Pattern[0] == '[' && transformedRule.Pattern[transformedRule.Pattern.Length - 1] == ']')
                        {
                            pattern = transformedRule.Pattern.Substring(1).Remove(transformedRule.Pattern.Length - 2);
                        }
                        else
                        {
                            pattern = "^" + Regex.Escape(transformedRule.Pattern);
                        }

                        // Regex.Replace rewrites every match, which for an anchored pattern is
                        // only the leading part. With pattern "^00" and value "+", "0041441234567"
                        // becomes "+41441234567".
                        if (Regex.IsMatch(tempnum, pattern))
                        {
                            tempnum = Regex.Replace(tempnum, pattern, transformedRule.Value);
                            validRuleFound = true;
                            break;
                        }
                    }
                }

                // Parentheses stay in place during rule matching and are removed only now, so
                // "+41(0)44" ends as "+41044".
                tempnum = tempnum.Replace("(", "").Replace(")", "");

                //Remove perfix and 0
                if (type == EDialingPlanRuleType.Outbound && direction == EDialingPlanRuleDirection.In && !validRuleFound && tempnum.Length > dialingPlan.InternalLength)
                {
                    // This fallback runs only for incoming numbers longer than InternalLength that
                    // matched no rule. With Remove "0" and Add "+41", "0441234567" becomes
                    // "+41441234567".
                    if (!string.IsNullOrWhiteSpace(dialingPlan.Remove) && tempnum.StartsWith(dialingPlan.Remove)) tempnum = tempnum.Remove(0, dialingPlan.Remove.Length);
                    if (!string.IsNullOrWhiteSpace(dialingPlan.Add)) tempnum = dialingPlan.Add + tempnum;
                }

                // The outgoing fallback traced with InternationalPrefix "00", LocalCountryPrefix
                // "41" and ExternalPrefix "0": "+41441234567" becomes "0041441234567", then
                // "441234567", then "0441234567". A foreign "+49301234" becomes "0049301234" and
                // then "00049301234".
                if (type == EDialingPlanRuleType.Outbound && direction == EDialingPlanRuleDirection.Out && !validRuleFound && tempnum.Length > dialingPlan.InternalLength)
                {
                    //International number coming IN
                    tempnum = Regex.Replace(tempnum, "^\\+", dialingPlan.InternationalPrefix);
                    //Local number coming IN
                    tempnum = Regex.Replace(tempnum, "^" + dialingPlan.InternationalPrefix + dialingPlan.LocalCountryPrefix, "");
                    tempnum = dialingPlan.ExternalPrefix + tempnum;
                }

                return tempnum;
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                // Returns the number as cleaned up to the point of failure, which may already have
                // lost its separators.
                return number;
            }
        }

        /// <summary>
        /// Only the voicemail keyword is resolved, and any other number is returned unchanged.
        /// guidUserOrDomain may hold either a user guid or the domain guid.
        /// </summary>
        public string ResolveVmNumber(string guidDomain, string guidUserOrDomain, string number)
        {
            string resolvedNumber = number;
            if (number == ETWSGlobalName.Voicemail.ToString())
            {
                CToken token = null;
                // An empty value, or the domain's own guid, selects the domain. A user guid is
                // looked up to a token.
                if (string.IsNullOrWhiteSpace(guidUserOrDomain) || guidDomain == guidUserOrDomain) guidUserOrDomain = guidDomain;
                else token = CContext.Controllers.Tokens.GetTokenByUser(guidUserOrDomain);

                // With a token, the domain's toolkit service resolves the keyword for that user.
                // Without one, the voicemail parameter is read for guidUserOrDomain, which is
                // still the user guid if the token lookup found nothing.
                if (token != null) resolvedNumber = CContext.Services.Toolkit(guidDomain).TWS_NormalizeNumber(token.Guid, number);
                else resolvedNumber = CContext.Controllers.Parameters.GetValue(ETWSGlobalName.Voicemail.ToString(), "", guidUserOrDomain, "TWS-CAL");
            }
            return resolvedNumber;
        }

        /// <summary>
        /// Resolves the voicemail keyword for the user, then converts the result to the form the
        /// PBX dials.
        /// </summary>
        public string ResolveNumber(string guidDomain, string guidUser, string number)
        {
            string resolvedNumber = number;
            if (number == ETWSGlobalName.Voicemail.ToString())
            {
                resolvedNumber = ResolveVmNumber(guidDomain, guidUser, number);
            }
            resolvedNumber = NormalizeNumberFromCallerToPbx(guidDomain, resolvedNumber);
            return resolvedNumber;
        }


        /// <summary>
        /// Reloads a cached plan after a save. Plans not in the cache are skipped, since
        /// GetByDomain will load them on first use. The nested lock in GetByDomain is taken by the
        /// same thread, so it does not block.
        /// </summary>
        private void dialingPlan_UPDATE(string guidDialingPlan)
        {
            lock (this)
            {
                string guidDomain = _dialingPlans.Values.Where(dp => dp != null && dp.Guid == guidDialingPlan)
                    .Select(dp => dp.DomainGuid)
                    .FirstOrDefault();

                if (guidDomain != null)
                {
                    _dialingPlans[guidDomain] = GetByDomain(guidDomain, false);
                }
            }
        }

        /// <summary>
        /// Drops the domain entry whose cached plan has this guid, so the next GetByDomain queries
        /// the database again.
        /// </summary>
        private void dialingPlan_DELETE(string guidDialingPlan)
        {
            lock (this)
            {
                string guidDomain = _dialingPlans.Values.Where(dp => dp != null && dp.Guid == guidDialingPlan)
                    .Select(dp => dp.DomainGuid)
                    .FirstOrDefault();

                if (guidDomain != null)
                {
                    _dialingPlans.Remove(guidDomain);
                }
            }
        }

        /// <summary>
        /// A null domain is treated as "", so it shares one cache entry. The result can be null
        /// when the domain has no plan.
        /// </summary>
        public CDialingPlan GetByDomain(string guidDomain, bool useCache)
        {
            try
            {
                if (guidDomain == null) guidDomain = "";
                lock (this)
                {
                    // The plan is reloaded when caching is off, when the domain is not yet cached,
                    // or when a null was cached earlier, so a domain without a plan is queried on
                    // each call. Only a plan with no GuidPbxLink counts as the domain's own plan.
                    if (!useCache || !_dialingPlans.ContainsKey(guidDomain) || _dialingPlans[guidDomain] == null)
                        _dialingPlans[guidDomain] =
                        CContext.Database.Queryable<CDialingPlan>()
                            .Where(dp => dp.DomainGuid == guidDomain && dp.GuidPbxLink == null)
                            .FirstOrDefault();
                }
            }
            catch (Exception er)
            {
                CLogger.Error(er);
            }
            return _dialingPlans[guidDomain];
        }


        /// <summary>
        /// Unlike GetByDomain, this bypasses the cache and includes plans that have a GuidPbxLink.
        /// It returns null on error.
        /// </summary>
        public CDialingPlan[] GetAllByDomain(string guidDomain)
        {
            try
            {
                return CContext.Database.Queryable<CDialingPlan>()
                    .Where(dp => dp.DomainGuid == guidDomain)
                    .ToArray();
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                return null;
            }
        }

        /// <summary>
        /// Reads rules from ConfigPath/DefaultDialingPlans/&lt;prefix&gt;.xml, for example
        /// "41.xml", and falls back to "default.xml" when that file is missing. Only the rules are
        /// filled in; CreateDefault sets the plan fields.
        /// </summary>
        private CResult<CDialingPlan> getDefault(string localCountryPrefix)
        {
            CResult<CDialingPlan> result = new CResult<CDialingPlan>();
            try
            {
                string dialingPlansPath = CContext.ConfigPath + Path.DirectorySeparatorChar + "DefaultDialingPlans" + Path.DirectorySeparatorChar;
                string countryPlanFile = dialingPlansPath + localCountryPrefix + ".xml";
                string defaultPlanFile = dialingPlansPath + "default.xml";

                string planFile = File.Exists(countryPlanFile) ? countryPlanFile : defaultPlanFile;
                string xml = File.ReadAllText(planFile);
                CDialingPlan dialingPlan = new CDialingPlan();
                dialingPlan.DialingPlanRules = rulesFromXml(xml, EDialingPlanRuleType.Outbound);

                result.Result = dialingPlan;
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                result.ErrorMessage = er.Message;
            }

            return result;
        }
        /// <summary>
        /// Each child of the root element becomes one rule tagged with the given type. Child values
        /// are matched by local name, so XML namespaces do not matter. The Template element fills
        /// Pattern and the Result element fills Value.
        /// </summary>
        private List<CDialingPlanRule> rulesFromXml(string xml, EDialingPlanRuleType type)
        {
            var result = new List<CDialingPlanRule>();

            var doc = XDocument.Parse(xml);
            foreach (var element in doc.Root.Elements())
            {
                var dialingPlanRule = new CDialingPlanRule()
                {
                    Guid = element.Elements().Where(e => e.Name.LocalName == "Guid").Select(e => e.Value).FirstOrDefault() ?? Guid.NewGuid().ToString().ToLower(),
                    Name = element.Elements().Where(e => e.Name.LocalName == "Name").Select(e => e.Value).FirstOrDefault(),
                    Priority = element.Elements().Where(e => e.Name.LocalName == "Priority").Select(e => int.Parse(e.Value)).FirstOrDefault(),
                    Pattern = element.Elements().Where(e => e.Name.LocalName == "Template").Select(e => e.Value).FirstOrDefault(),
                    Value = element.Elements().Where(e => e.Name.LocalName == "Result").Select(e => e.Value).FirstOrDefault(),
                    Direction = element.Name.LocalName == "TWS_Rules_Out" ? EDialingPlanRuleDirection.Out : EDialingPlanRuleDirection.In,
                    Type = type
                };
                result.Add(dialingPlanRule);
            }
            return result;
        }

        /// <summary>
        /// Builds a plan from the default rule file for the country, fills in the given prefixes
        /// and fixed defaults, then stores it through Save so the cache update is signalled.
        /// </summary>
        public CResult<CDialingPlan> CreateDefault(string guidDomain, int internalLength, string localCountryPrefix, string externalPrefix, string internationalPrefix)
        {
            CResult<CDialingPlan> result = new CResult<CDialingPlan>();
            try
            {
                CResult<CDialingPlan> defaultDialilngPlanResult = getDefault(localCountryPrefix);
                defaultDialilngPlanResult.ThrowIfError();

                CDialingPlan dialingPlan = defaultDialilngPlanResult.Result;
                dialingPlan.DomainGuid = guidDomain;
                dialingPlan.InternalLength = internalLength;
                dialingPlan.LocalCountryPrefix = localCountryPrefix;
                dialingPlan.ExternalPrefix = externalPrefix;
                dialingPlan.InternationalPrefix = internationalPrefix;
                dialingPlan.Remove = "0";
                dialingPlan.Add = "";
                dialingPlan.InternalReverseLength = 9;
                // One # for each internal digit, so internalLength 3 gives "###".
                dialingPlan.InternalPattern = "".PadLeft(internalLength, '#');

                result = Save(dialingPlan);
            }
            catch (Exception er)
            {
                result.ErrorMessage = er.Message;
                CLogger.Error(er);
            }

            return result;
        }

        /// <summary>
        /// Rules without a guid get one before storing. The returned result is the database's
        /// result, or carries the error message on exception.
        /// </summary>
        public CResult<CDialingPlan> Save(CDialingPlan dialingPlan)
        {
            CResult<CDialingPlan> result = new CResult<CDialingPlan>();
            try
            {
                if (dialingPlan.DialingPlanRules != null)
                {
                    foreach (CDialingPlanRule rule in dialingPlan.DialingPlanRules)
                        if (string.IsNullOrWhiteSpace(rule.Guid))
                            rule.Guid = Guid.NewGuid().ToString().ToLower();
                }

                result = CContext.Database.Save<CDialingPlan>(dialingPlan);
                // The update is signalled only when the database returned a plan. The guid it
                // sends is what dialingPlan_UPDATE uses to find the cache entry.
                if (result.Result != null) CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DialingPlan, result.Result.Guid, true); 
            }
            catch (Exception er)
            {
                result.ErrorMessage = er.Message;
                CLogger.Error(er);
            }

            return result;
        }

        /// <summary>
        /// The delete signal is sent only after the database delete succeeds. ThrowIfError sends a
        /// failure to the catch, which keeps its message.
        /// </summary>
        public CResult Delete(string[] guidsDialingPlans)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Database.Delete<CDialingPlan>(guidsDialingPlans);
                result.ThrowIfError();

                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DialingPlanDelete, guidsDialingPlans);
            }
            catch (Exception er)
            {
                result.ErrorMessage = er.Message;
                CLogger.Error(er);
            }

            return result;
        }

        /// <summary>
        /// Returns 0 on success and -10 when an exception is logged. The domain's plan is loaded
        /// fresh from the database, not from the cache.
        /// </summary>
        public int ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content)
        {
            try
            {
                CDialingPlan dialingPlan = GetByDomain(guidDomain, false);

                List<CDialingPlanRule> importedDialingplanRules =  rulesFromXml(content, type);

                if (dialingPlan.DialingPlanRules == null) dialingPlan.DialingPlanRules = new List<CDialingPlanRule>();

                // Only rules of the imported type are replaced, and rules of other types are kept.
                dialingPlan.DialingPlanRules.RemoveAll(dpr => dpr.Type == type);
                dialingPlan.DialingPlanRules.AddRange(importedDialingplanRules);

                Save(dialingPlan);

                return 0;
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                return -10;
            }
        }

        /// <summary>
        /// Writes the plan's rules of one type, split into In and Out rows, and returns 0 on
        /// success or -1 on error.
        /// </summary>
        public int ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type)
        {
            try
            {
                CDomain domain = CContext.Database.Queryable<CDomain>().Where(d => d.Guid == guidDomain).FirstOrDefault();

                CDialingPlan activeDialingPlan =  GetByDomain(guidDomain, false);

                Configuration config = new Configuration();
                foreach (CDialingPlanRule rule in activeDialingPlan.DialingPlanRules)
                {
                    if (rule.Type == type)
                    {
                        if (rule.Direction == EDialingPlanRuleDirection.In)
                        {
                            config.TWS_Rules_In.AddTWS_Rules_InRow(rule.Guid, rule.Name, rule.Priority, rule.Pattern, rule.Value);
                        }
                        else if (rule.Direction == EDialingPlanRuleDirection.Out)
                        {
                            config.TWS_Rules_Out.AddTWS_Rules_OutRow(rule.Guid, rule.Name, rule.Priority, rule.Pattern, rule.Value);
                        }
                    }
                }
                config.AcceptChanges();
                // The file name is ConfigPath/TWS_DialingPlanRules_<domain name>.xml. If the
                // domain is not found, reading its name throws and the method returns -1.
                config.WriteXml(CContext.ConfigPath + Path.DirectorySeparatorChar + "TWS_DialingPlanRules_" + domain.Name + ".xml");

                return 0;
            }
            catch (Exception er)
            {
                CLogger.Error(er);
                return -1;
            }
        }
    }
}
