/*
 * Decides whether a call-handling rule applies to a call. IsApplicable works through a chain of
 * checks: the rule's activation state, its call direction, its forward type against the user's
 * number type, and its date, hour and day window with the user's current presence. It then applies
 * the rule's exclude filters and include filters to the calling number and the called number. A
 * filter matches by phone-number pattern, by contact, by contacts list or by directory. The number
 * tests look up contacts by normalized phone number through the shared controller context. All
 * methods are static and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using Prironor.Trace;
using System.Runtime.CompilerServices;

namespace RalvaNex
{
    public class CRuleIsApplicable
    {
        /// <summary>
        /// Every check must pass for a true result. Any exception thrown along the chain, including
        /// from the filter and presence lookups, is logged and the rule counts as not applicable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsApplicable(string guidUser, CRule rule, DateTime dt, string numberOfUser, string numberOfUser2, ENumMapNumberType userNumberType, string contactPhoneType, ECallDirectionType callDirection, bool resolveConflict)
        {
            try
            {
                // A rule passes this gate if it is AlwaysEnabled, or if it is a Presence rule that
                // is Enabled and whose InstantType has an integer value above zero.
                if (rule.ActivationState == ERuleActivationState.AlwaysEnabled || (rule.RuleType == ERuleType.Presence && rule.ActivationState == ERuleActivationState.Enabled && (int)rule.InstantType > 0))
                {
                    // A rule marked Indifferent accepts a call in either direction. Any other
                    // direction must equal the call's direction.
                    if (rule.CallDirection == callDirection || rule.CallDirection == ECallDirectionType.Indifferent)
                    {
                        if (IsApplicableForForwardAction(rule.ForwardType, userNumberType))
                        {
                            if (IsApplicableForTheInstant(rule, dt))
                            {
                                // The exclude pass comes first. It returns false when the caller
                                // or the callee hits an exclude filter, and true when the rule has
                                // no exclude filters.
                                if (MatchesRuleFilters(rule.DomainGuid, guidUser, rule.RuleFiltersExclude, numberOfUser, numberOfUser2, contactPhoneType, ERuleFilterType.Exclude))
                                {
                                    // The include pass returns true only when each side that has
                                    // include filters matches one of them. A rule with no include
                                    // filters passes.
                                    if (MatchesRuleFilters(rule.DomainGuid, guidUser, rule.RuleFiltersInclude, numberOfUser, numberOfUser2, contactPhoneType, ERuleFilterType.Include))
                                    {
                                        // A rule for the REC application applies as soon as its
                                        // filters pass. It skips the forward-number comparison
                                        // below.
                                        if (rule.ApplicationGuid == CTwsApplicationsGuids.REC)
                                            return true;

                                        if (resolveConflict)
                                            return true;
                                        else
                                        {
                                            if (!resolveConflict)
                                            {
                                                // When conflicts are not being resolved, the rule's
                                                // forward target is turned into its official number.
                                                // This covers a forward to a person, a phone type or
                                                // voicemail.
                                                string officialNumber = CRuleForwardAction.GetOfficialForwardNumber(guidUser, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber, rule.ForwardPhoneType, rule.ForwardToVoiceMail);
                                                // If the user's number equals the number the rule
                                                // forwards to, the rule is rejected. A call from the
                                                // forward destination therefore does not trigger
                                                // that same rule.
                                                if (numberOfUser == officialNumber)
                                                {
                                                    return false;
                                                }
                                                else
                                                    return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when any check in the chain fails.
                return false;
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
            return false;
        }
        /// <summary>
        /// Compares the rule's forward type with the kind of number the user has. The generic
        /// Always, Busy and NoAnswer types and OtherAlways accept both work and mobile numbers.
        /// Each Work or Mobile variant accepts only its own kind. For example, WorkBusy with a
        /// Mobile number gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsApplicableForForwardAction(EForwardType fwdType, ENumMapNumberType userNumberType)
        {
            switch (userNumberType)
            {
                case ENumMapNumberType.Work: //Work
                    {
                        if (fwdType == EForwardType.Always || fwdType == EForwardType.WorkAlways || fwdType == EForwardType.Busy || fwdType == EForwardType.WorkBusy || fwdType == EForwardType.NoAnswer || fwdType == EForwardType.WorkNoAnswer || fwdType == EForwardType.OtherAlways)
                            return true;
                        else
                            return false;
                    }
                case ENumMapNumberType.Mobile: //Mobile
                    {
                        if (fwdType == EForwardType.Always || fwdType == EForwardType.MobileAlways || fwdType == EForwardType.Busy || fwdType == EForwardType.MobileBusy || fwdType == EForwardType.NoAnswer || fwdType == EForwardType.MobileNoAnswer || fwdType == EForwardType.OtherAlways)
                            return true;
                        else
                            return false;
                    }
                // A number type other than Work or Mobile never matches any forward type.
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// The rule applies at the instant dt only if dt falls inside the rule's date range, hour
        /// range and day set, and the rule's presence condition holds. The presence condition is
        /// checked only when InstantType is not Undefined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsApplicableForTheInstant(CRule rule, DateTime dt)
        {
            // The Whatever branch sets res to true. The default branch reads res while it is still
            // false.
            bool res = false, testOk = true;
            EPresenceType instantType = rule.InstantType;

            //Checks The range date
            //------------------------------------------
            if (CRuleRangeDate.IsInsideDate(dt, rule.DateStart, rule.DateEnd) && CRuleRangeDate.IsInsideHour(dt, rule.TimeStart, rule.TimeEnd) && CRuleRangeDate.IsInsideDay(dt, rule.Days))
                testOk = true;
            else
                testOk &= false;
            //------------------------------------------

             //Checks The presences rule
                    //------------------------------------------
                    CPresenceInfo[] presences = null;
                    // The presence lookup runs even when the date window has already failed. Its
                    // result is then ignored because testOk is false.
                    if (instantType != EPresenceType.Undefined)
                    {
                        // The presence lookup blocks on the task's Result. A null result or an
                        // empty array fails the rule after a trace line is written.
                        presences = CContext.Controllers.Contacts.GetContactActualPresence(rule.UserGuid).Result;
                        if (presences == null || presences.Length == 0)
                        {
                            ClTrace.WriteLine(CTrWords.RulesController.Rule_IsApplicable_CannotGetPersonPresence);
                            testOk &= false;
                        }

                        if (testOk)
                        {
                            // InstantEnum holds the integer value of the required state. It is
                            // cast to ECalendarState or ETWSState according to the presence type.
                            int enumVal = rule.InstantEnum;

                            // Each pass runs the same test over the whole presences array. The
                            // outcome is the same whether there is one presence or several.
                            for (int i = 0; i < presences.Length; ++i)
                            {
                                switch (instantType)
                                {
                                    case EPresenceType.Calendar:
                                        // The presence status is compared without regard to case
                                        // against the name of the enum member stored in
                                        // InstantEnum. For example, a value whose member is named
                                        // Busy matches "busy". The user holds one presence per
                                        // application, so the rule applies when one of them is in
                                        // that state.
                                        testOk &= presences.Any(p => p.StatusBusy != null && p.StatusBusy.ToUpper() == ((ECalendarState)enumVal).ToString().ToUpper());

                                        break;
                                    case EPresenceType.Tws:
                                        // Works like the Calendar case, but matches the StatusBusy
                                        // text against the ETWSState member name.
                                        testOk &= presences.Any(p => p.StatusBusy != null && p.StatusBusy.ToUpper() == ((ETWSState)enumVal).ToString().ToUpper());
                                        break;
                                    case EPresenceType.Whatever:
                                        {
                                            // Any presence of the user matches the Whatever
                                            // type; an unknown type still clears testOk.
                                            res = true;
                                            testOk &= res;
                                        }
                                        break;
                                    default:
                                        testOk &= res;
                                        break;
                                }
                            }

                            // A failed presence test returns false here. Otherwise execution falls
                            // through and returns the accumulated testOk.
                            if (!testOk)
                            {
                                return false;
                            }
                        }
                    }
                    //------------------------------------------
            return testOk;
        }

        /// <param name="domainGuid"> Guid domaine of user</param>
        /// <param name="ruleFilterList">List of Filter to check Ex: [CRuleFilter:('CONTACT'/'PERSONS_LISTS'/'CRITERIA_TESTED')]</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesRuleFilters(string domainGuid, string userGuid, List<CRuleFilter> ruleFilterList, string numberOfUser, string numberOfUser2, string contactPhoneType, ERuleFilterType filterType)
        {
            // Returns true when the call gets past the filters. For Exclude this means neither
            // number hit a filter. For Include it means each side with filters matched one of
            // them. Part 1 tests numberOfUser against the SenderOnly and SenderAndDest filters.
            // Part 2 tests numberOfUser2 against the DestOnly and SenderAndDest filters.
            bool passTestNumberOfCallingUser = false;
            bool passTestNumberOfCalledUser = false;
            IEnumerable<CRuleFilter> tmpList;
            // These contact arrays stay null. Each Test method therefore looks up contacts for the
            // number on its own.
            CContact[] contactsNumberOfUser = null;
            CContact[] contactsNumberOfUser2 = null;

            // An empty or null filter list places no restriction on the rule, for both Exclude and
            // Include.
            if (ruleFilterList == null || ruleFilterList.Count == 0)
            {
                return true;
            }
            //--- PART 1 : search filter for numberOfUser (sender) ---
            tmpList = ruleFilterList.Where(r => r.SearchType == ERuleSearchType.SenderOnly || r.SearchType == ERuleSearchType.SenderAndDest);
            if (tmpList == null || tmpList.ToList().Count() == 0)
            {
                // With no filters for this side, the side counts as passed for Include and as not
                // hit for Exclude. For example, an include list holding only DestOnly filters
                // leaves the sender side true and lets Part 2 decide.
                passTestNumberOfCallingUser = filterType == ERuleFilterType.Include;
            }
            else
            {
                // The tests are joined with OR. The first one that matches stops the rest, so
                // later tests do no contact lookups.
                passTestNumberOfCallingUser = TestInPhoneNumbers(domainGuid, userGuid, contactsNumberOfUser, numberOfUser, contactPhoneType, tmpList) ||
                                              TestInList(domainGuid, userGuid, contactsNumberOfUser, numberOfUser, tmpList) ||
                                              TestInPersonsList(domainGuid, userGuid, contactsNumberOfUser, numberOfUser, tmpList) ||
                                              TestInCompaniesList(domainGuid, userGuid, contactsNumberOfUser, numberOfUser, tmpList);
            }
            // An excluded sender rejects at once, and a sender that fails to match an include
            // filter also rejects at once. In both cases the recipient side is not tested.
            if (passTestNumberOfCallingUser && filterType == ERuleFilterType.Exclude)
            {
                return !passTestNumberOfCallingUser;
            }
            else if (!passTestNumberOfCallingUser && filterType == ERuleFilterType.Include)
            {
                return passTestNumberOfCallingUser;
            }
            //-------------------------------------
            //--- PART 2 : search filter for numberOfUser2 (recipient) ---
            tmpList = ruleFilterList.Where(r => r.SearchType == ERuleSearchType.DestOnly || r.SearchType == ERuleSearchType.SenderAndDest);
            if (tmpList == null || tmpList.ToList().Count() == 0)
            {
                passTestNumberOfCalledUser = filterType == ERuleFilterType.Include;
            }
            else
            {
                passTestNumberOfCalledUser = TestInPhoneNumbers(domainGuid, userGuid, contactsNumberOfUser2, numberOfUser2, contactPhoneType, tmpList) ||
                                              TestInList(domainGuid, userGuid, contactsNumberOfUser2, numberOfUser2, tmpList) ||
                                              TestInPersonsList(domainGuid, userGuid, contactsNumberOfUser2, numberOfUser2, tmpList) ||
                                              TestInCompaniesList(domainGuid, userGuid, contactsNumberOfUser2, numberOfUser2, tmpList);
            }

            // For Exclude, a hit on either side rejects. For Include, both sides must pass. By
            // this point the sender side is already known to pass.
            if (filterType == ERuleFilterType.Exclude)
            {
                return !(passTestNumberOfCallingUser || passTestNumberOfCalledUser);
            }
            else if (filterType == ERuleFilterType.Include)
            {
                return passTestNumberOfCallingUser && passTestNumberOfCalledUser;
            }

            // Returned only when filterType is neither Exclude nor Include.
            return false;
        }

        /// <summary>
        /// Matches when one of the contacts found for the number is the same person that a
        /// ContactsList filter names in WhatGuid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TestInList(string domainGuid, string userGuid,CContact[] thePersonsOfUser,string phoneNumber,
            IEnumerable<CRuleFilter> ruleFilteredList)
        {

            bool res = false;

            // A null contact array is filled by a lookup on the number. An empty number yields an
            // empty array and so no match.
            if (thePersonsOfUser == null)
                thePersonsOfUser = GetPersons(domainGuid, userGuid, phoneNumber);

            if (thePersonsOfUser != null)
            {
                IEnumerable<CContact> queryTest = (from person in thePersonsOfUser
                                                   from ruleFilter in ruleFilteredList
                                                   select new { person, ruleFilter })
                                                   .Where(a => a.ruleFilter.WhatType == ERuleFilterWhatType.ContactsList && a.person.PersonGuid == a.ruleFilter.WhatGuid)
                                                   .Select(a => a.person);
                if (queryTest != null)
                {
                    res = queryTest.ToList().Count() > 0;
                }
            }
            return res;
        }

        /// <summary>
        /// Matches when one of the contacts found for the number belongs to any contacts list named
        /// by a PersonsLists filter. If there are no such filters, the membership service is never
        /// called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TestInPersonsList(string domainGuid, string userGuid, CContact[] thePersonsOfUser, string phoneNumber,
            IEnumerable<CRuleFilter> ruleFilteredList)
        {

            bool res = false;

            if (thePersonsOfUser == null)
                thePersonsOfUser = GetPersons(domainGuid, userGuid, phoneNumber);

            if (thePersonsOfUser != null)
            {
                IEnumerable<string> peopleListGuids = ruleFilteredList
                                                   .Where(ruleFilter => ruleFilter.WhatType == ERuleFilterWhatType.PersonsLists)
                                                   .Select(ruleFilter => ruleFilter.WhatGuid);
                if (peopleListGuids != null && peopleListGuids.ToList().Count() > 0)
                {
                    // Each contact causes one IsPersonInContactsLists call with all the list guids
                    // at once.
                    IEnumerable<CContact> queryTest = thePersonsOfUser
                                                   .Where(person => CContext.Controllers.ContactsLists.IsPersonInContactsLists(person.PersonGuid, peopleListGuids.ToArray()));
                    if (queryTest != null)
                    {
                        res = queryTest.ToList().Count() > 0;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Matches when a contact found for the number has merged directory guids that contain the
        /// WhatGuid of a CompaniesList filter. Contacts without merged info or directory guids are
        /// skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TestInCompaniesList(string domainGuid, string userGuid, CContact[] thePersonsOfUser, string phoneNumber,
            IEnumerable<CRuleFilter> ruleFilteredList)
        {

            bool res = false;

            if (thePersonsOfUser == null)
                thePersonsOfUser = GetPersons(domainGuid, userGuid, phoneNumber);

            if (thePersonsOfUser != null)
            {
                IEnumerable<CContact> queryTest = (from person in thePersonsOfUser
                                                   from ruleFilter in ruleFilteredList
                                                   select new { person, ruleFilter })
                                                   .Where(a => a.ruleFilter.WhatType == ERuleFilterWhatType.CompaniesList
                                                               && a.person.MergedInfos != null && a.person.MergedInfos.DirectoriesGuids != null
                                                               && a.person.MergedInfos.DirectoriesGuids.Contains(a.ruleFilter.WhatGuid))
                                                   .Select(a => a.person);
                if (queryTest != null)
                {
                    res = queryTest.ToList().Count() > 0;
                }
            }
            return res;
        }



        /// <summary>
        /// Tests each ContactsLists or ContactsList filter against the number through
        /// TestPersonWhatType. A single matching filter is enough.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TestInPhoneNumbers(string domainGuid, string userGuid, CContact[] thePersonsOfUser, string phoneNumber,
            string personPhoneType, IEnumerable<CRuleFilter> ruleFilteredList)
        {

            bool result = false;

            if (thePersonsOfUser == null)
                thePersonsOfUser = GetPersons(domainGuid, userGuid, phoneNumber);
            IEnumerable<CRuleFilter> queryTest = from ruleFilter in ruleFilteredList
                                                 where ((ruleFilter.WhatType == ERuleFilterWhatType.ContactsLists || ruleFilter.WhatType == ERuleFilterWhatType.ContactsList) &&
                                                 (TestPersonWhatType(domainGuid, thePersonsOfUser, phoneNumber, personPhoneType, ruleFilter)))
                                                 select ruleFilter;
            if (queryTest != null)
            {
                result = queryTest.ToList().Count() > 0;
            }

            return result;
        }

        /// <summary>
        /// A filter's PhoneNumber is matched in one of four forms, in this order: a lone star for
        /// an empty number, a trailing-star prefix, a bracketed regular expression, or an exact
        /// number compared after dialing-plan normalization. When the exact comparison fails, the
        /// contacts found for the number are compared with the contact the filter names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TestPersonWhatType(string domainGuid, CContact[] thePersonsOfUser, string phoneNumber, string personPhoneType, CRuleFilter ruleFiltered)
        {
            bool res = false;

            // The characters of the TwsIdMustBeAnumeric word are trimmed from both ends of the
            // number. If nothing but whitespace remains and the filter's number is the STAR word,
            // the filter matches.
            if (string.IsNullOrWhiteSpace(phoneNumber.Trim(CTrWords.Login.TwsIdMustBeAnumeric.ToCharArray())) && ruleFiltered.PhoneNumber == CRcWords.CWord.STAR)
                return true;

            string numberToMatch = ruleFiltered.PhoneNumber;
            if (!string.IsNullOrEmpty(numberToMatch))
            {
                // This branch is taken when the first '*' is the last character. For example,
                // "0123*" becomes the prefix "0123", which matches "01234567" but not "012". A
                // lone "*" becomes an empty prefix and matches any number.
                if (numberToMatch.IndexOf('*'.ToString()) == numberToMatch.Length - 1)//* is in final position
                {
                    // Trim also strips any leading stars.
                    numberToMatch = numberToMatch.Trim(new char[] { '*' });
                    if (phoneNumber.Length >= numberToMatch.Length)
                    {
                        string phStart = phoneNumber.Substring(0, numberToMatch.Length);

                        if (phStart == numberToMatch)
                        {
                            return true;
                        }
                    }
                    // A failed prefix match returns false straight away. The other forms are not
                    // tried.
                    return res;
                }
            }

            // A value that starts with '[' and ends with ']' is treated as a pattern. The outer
            // brackets are dropped and the rest is used as a regular expression. For example,
            // "[^06\d{8}$]" is tested as ^06\d{8}$. The match is unanchored unless the pattern
            // itself anchors.
            if (!string.IsNullOrEmpty(numberToMatch) && (numberToMatch.IndexOf('[') == 0) && (numberToMatch.IndexOf(']') == numberToMatch.Length - 1))
            {
                Regex expr = new Regex(numberToMatch.Substring(1, numberToMatch.Length - 2));
                if (expr.IsMatch(phoneNumber))
                {
                    return true;
                }
            }
            else
            {
                // An empty filter number is compared as it stands. A non-empty one is normalized
                // by the same dialing plan as the incoming number, so that both sides share one
                // format.
                string tmpNberFtered = string.IsNullOrEmpty(numberToMatch) ? numberToMatch : CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, numberToMatch);
                string nberToMatchNorm = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, phoneNumber);
                if (tmpNberFtered == nberToMatchNorm)
                {
                    // An exact number match still needs the call's phone type to be blank or equal
                    // to the filter's PersonPhoneType.
                    if (string.IsNullOrWhiteSpace(personPhoneType) || personPhoneType == ruleFiltered.PersonPhoneType)
                    {
                        return true;
                    }
                }
                else if (thePersonsOfUser != null && thePersonsOfUser.Length > 0)
                {
                    // The lambda sets this flag when the filter's contact has a phone whose value
                    // equals the normalized number, and either the filter sets no phone type or
                    // that phone's key equals it.
                    bool tmpResult = false;

                    Action<CContact> forEach = (p) =>
                    {
                        if (p.PersonGuid == ruleFiltered.WhatGuid)
                        {
                            if (p.Phones != null)
                            {
                                CContactInfo ph = p.Phones.FirstOrDefault(phone => phone.Value == nberToMatchNorm);
                                if (String.IsNullOrEmpty(ruleFiltered.PersonPhoneType) || (ph != null && ph.Key == ruleFiltered.PersonPhoneType))
                                {
                                    tmpResult = true;
                                }
                            }
                        }
                    };
                    // The contacts are scanned only when the call carries no phone type. Otherwise
                    // the check that follows only needs the types to be equal and the filter's
                    // contact to be among the contacts found.
                    if (string.IsNullOrEmpty(personPhoneType))
                        thePersonsOfUser.ToList().ForEach(forEach);
                    if (tmpResult == true)
                    {
                        return true;
                    }
                    else if (!string.IsNullOrEmpty(personPhoneType) && personPhoneType == ruleFiltered.PersonPhoneType && thePersonsOfUser.Any(p => p.PersonGuid == ruleFiltered.WhatGuid))
                    {
                        return true;
                    }

                }

            }

            return res;
        }

        /// <summary>
        /// Normalizes the number with the domain's dialing plan and returns the contacts that the
        /// user can reach by that number. An empty or null number returns an empty array without
        /// any lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CContact[] GetPersons(string domainGuid, string userGuid, string phoneNumber)
        {
            CContact[] thePersonsOfUser = new CContact[0];
            if(!string.IsNullOrEmpty(phoneNumber))
            {
                phoneNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, phoneNumber);
                thePersonsOfUser = CContext.Controllers.Contacts.GetByPhoneNumber(phoneNumber, domainGuid, false, userGuid);
            }
            return thePersonsOfUser;
        }
    }
}
