/*
 * Static helpers for call-forwarding rules, working in three areas. The first area resolves a
 * forward target: the phone type of a number, the official number for a phone type, and the
 * display name. It reads contacts through the CContext.Controllers token and contact controllers.
 * The second area decides whether a day (RUL) forward kind outranks a standby (PHP) forward kind,
 * and lists the kinds on either side of that decision; the delayed kinds depend on
 * GetNoreplyAuthorization, which reads two values from CRuleParametersCache. The third area
 * converts EForwardType to and from stored int codes and short/origin pairs, and builds condition
 * arrays. The class has no fields, so calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Localizing;
using TWS_Logger;

namespace RalvaNex
{
    /// <summary>
    /// Holds only static methods with no shared state, so callers never create an instance. Results
    /// depend only on the arguments, the contact and token controllers, and the rule parameter
    /// cache.
    /// </summary>
    public class CRuleForwardAction
    {
        //------------------------------------------------------------------------------  
        //  Méthodes générales
        //------------------------------------------------------------------------------  

        /// <summary>
        /// Retourne le type du numéro de transfert (Cell, WK, HM, FX, PJ, NT);
        /// en fonction du guidContact et du numéro de transfert
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="fwdContactGuid"></param>
        /// <param name="fwdNumber"></param>
        /// <returns>Le type du numéro de transfert correspondant</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetForwardPhoneType(string guidUser, string fwdContactGuid, CContact fwdContact, string fwdNumber)
        {
            // Gives two different "not found" results. If no contact can be resolved, the result
            // stays String.Empty. If a contact is found but none of its phones equals fwdNumber,
            // FirstOrDefault gives null. Callers testing the result should use
            // String.IsNullOrEmpty rather than comparing with String.Empty.
            string sType = String.Empty;

            if (fwdContact == null)
            {
                // A contact passed in is used as is, and the lookup is skipped. Otherwise the
                // user's token is fetched, and the person is looked up with the token's Guid
                // rather than with guidUser. If there is no token or fwdContactGuid is empty,
                // fwdContact stays null and the method returns String.Empty.
                CToken token = CContext.Controllers.Tokens.GetTokenByUser(guidUser);
                if ((token != null) && (fwdContact == null) && (!String.IsNullOrEmpty(fwdContactGuid)))
                {
                    fwdContact = CContext.Controllers.Contacts.GetPerson(token.Guid, fwdContactGuid);
                }
            }

            if (fwdContact != null)
            {
                // Phones is read as key/value pairs, with the phone type as Key and the number as
                // Value. The match is on exact equality with fwdNumber. When several types hold
                // the same number, the first pair in enumeration order supplies the returned type.
                sType = fwdContact.Phones.Where(phone => phone.Value == fwdNumber)
                                         .Select(phone => phone.Key)
                                         .FirstOrDefault();
            }

            return sType;
        }

        /// <summary>
        /// Retourne le numéro de transfert officiel du contact (tel absent => numéro du contact)
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="fwdContactGuid"></param>
        /// <param name="fwdNumber"></param>
        /// <param name="fwdPhoneType"></param>
        /// <returns>le numéro de transfert officiel</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetOfficialForwardNumber(string guidUser, string fwdContactGuid, CContact fwdContact, string fwdNumber, string fwdPhoneType, bool fwdToVoiceMail)
        {
            // The result starts as the caller's raw fwdNumber. It is replaced only when a
            // non-empty number of type fwdPhoneType is found on the target contact, or when the
            // voice-mail flag overrides everything at the end.
            string strForwardNumber = fwdNumber;
            string strOfficialNumber = String.Empty;

            CContact[] contacts = null;

            //------------------------------------------
            // Gestion du fwdNumber
            //------------------------------------------

            if (!String.IsNullOrEmpty(fwdContactGuid))
            {
                // All of the contact lookup runs only when fwdContactGuid is non-empty. With an
                // empty guid the method returns fwdNumber unchanged, or the voice-mail text if
                // fwdToVoiceMail is set.
                CToken token = CContext.Controllers.Tokens.GetTokenByUser(guidUser);
                // Three cases follow. With no contact passed and a phone type given, the method
                // searches the user's personal contacts, then the admin contacts. With a contact
                // passed and a phone type given, the else branch reads the type from that contact.
                // With no phone type, neither branch runs and the fallback below restores
                // fwdNumber.
                if ((fwdContact == null) && (!String.IsNullOrEmpty(fwdPhoneType)) && (!String.IsNullOrEmpty(fwdContactGuid)))
                {
                    //Recherche dans ses contacts personnels
                    contacts = CContext.Controllers.Contacts.GetPeople(guidUser, new string[] { fwdContactGuid });

                    // Contacts are scanned in the order GetPeople returns them. The first contact
                    // that has a non-empty number of the requested type wins, and the loop stops
                    // there.
                    if ((contacts != null) && (contacts.Length > 0))
                    {
                        foreach (CContact contact in contacts)
                        {
                            //Recherche dans ses contacts personnels
                            strOfficialNumber = contact.Phones.Where(phone => phone.Key == fwdPhoneType)
                                                              .Select(phone => phone.Value)
                                                              .FirstOrDefault();
                            if (!String.IsNullOrEmpty(strOfficialNumber))
                            {
                                fwdContact = contact;
                                break;
                            }
                        }
                    }

                    // The admin contacts are consulted only when the personal search found
                    // nothing. Example: fwdNumber "0102" and fwdPhoneType "WK". The personal
                    // contact holds only an HM number, so nothing is found there. An admin contact
                    // holds WK "0300", so strOfficialNumber becomes "0300" and that number is
                    // returned.
                    if (String.IsNullOrEmpty(strOfficialNumber))
                    {
                        //Recherche dans les contacts admin
                        contacts = CContext.Controllers.Contacts.GetPeopleForAdmin(guidUser, new string[] { fwdContactGuid });
                        if ((contacts != null) && (contacts.Length > 0))
                        {
                            foreach (CContact contact in contacts)
                            {
                                //Recherche dans les contacts admin
                                strOfficialNumber = contact.Phones.Where(phone => phone.Key == fwdPhoneType)
                                                                  .Select(phone => phone.Value)
                                                                  .FirstOrDefault();
                                if (!String.IsNullOrEmpty(strOfficialNumber))
                                {
                                    fwdContact = contact;
                                    break;
                                }
                            }
                        }
                    }

                    // Only a found number replaces the raw fwdNumber. An empty result leaves it to
                    // the fallback below.
                    if (!String.IsNullOrEmpty(strOfficialNumber))
                    {
                        strForwardNumber = strOfficialNumber;
                    }
                }
                else if (!String.IsNullOrEmpty(fwdPhoneType))
                {
                    //contact trouvé => numéro officiel = numéro de type fwdPhoneType de fwdContact
                    strOfficialNumber = fwdContact.Phones.Where(phone => phone.Key == fwdPhoneType)
                                                         .Select(phone => phone.Value)
                                                         .FirstOrDefault();
                    // This else branch is reached only with a non-null fwdContact: when fwdContact
                    // is null and the phone type is non-empty, the first branch always wins. The
                    // passed contact is read directly, with no controller calls.
                    if (!String.IsNullOrEmpty(strOfficialNumber))
                    {
                        strForwardNumber = strOfficialNumber;
                    }
                }

                // This covers a missing number of the requested type, an empty fwdPhoneType, and a
                // type found with an empty value. In each case the result goes back to the raw
                // fwdNumber.
                if (String.IsNullOrEmpty(strOfficialNumber))
                {
                    strForwardNumber = fwdNumber;
                    fwdPhoneType = String.Empty;
                }
            }

            // The voice-mail flag overrides any number resolved above and returns the text of
            // ETWSGlobalName.VoiceMail. The contact lookups still run before this check.
            if (fwdToVoiceMail)
            {
                strForwardNumber = ETWSGlobalName.VoiceMail.ToString();
            }

            return strForwardNumber;
        }

        /// <summary>
        /// Retourne le nom du numéro de transfert (nom sur le client post-transfert - tel absent => numéro brut du contact)
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="fwdContactGuid"></param>
        /// <param name="fwdContact"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetOfficialForwardName(string guidUser, string fwdContactGuid, CContact fwdContact)
        {
            // Delegates fully to the contacts controller, asking for the Description name type.
            // Both the guid and the contact object are passed through, so the controller decides
            // which one to use.
            return CContext.Controllers.Contacts.ToString(guidUser, fwdContactGuid, (int)ENameType.Description, fwdContact);
        }

        //------------------------------------------------------------------------------  
        //  Méthodes spécifiques aux priorités PHP / RUL
        //------------------------------------------------------------------------------  

        /// <summary>
        /// Retourne l'etat du noReplyAuthorization
        /// </summary>
        /// <returns>true = Authorization on / false = Authorization off</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetNoreplyAuthorization()
        {
            // Reads two rule parameters from the shared cache. The second argument of each Get
            // call is 13 and 15 respectively.
            int noAnswerDays = CRuleParametersCache.Instance.Get<int>(ERuleParameterKeys.CFUN, 13);
            int noReplyAuthorizationDays = CRuleParametersCache.Instance.Get<int>(ERuleParameterKeys.DNCFA, 15);

            // Authorization is on only while the CFUN value is strictly below the DNCFA value.
            // Example: with 13 and 15, 13 >= 15 is false, so the method returns true. With 15 and
            // 15 it returns false. The PHP/RUL comparisons and lists below branch on this result
            // for the delayed kinds.
            if (noAnswerDays >= noReplyAuthorizationDays)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Effectue la comparaison du transfert veille(PHP) et du transfert jour (RUL),
        /// retourne true si (RUL > PHP) / false (RUL < PHP)
        /// </summary>
        /// <param name="phpType"></param>
        /// <param name="rulType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRULTopPriorityCompareToPHP(EForwardType phpFwdType, EForwardType rulFwdType, ENumMapNumberType numberType)
        {
            // Returns true when the RUL kind outranks the PHP kind, with numberType narrowing two
            // cases. A PHP SimpleNoForward never loses on a Professional number, and a PHP
            // PackageNoForward never loses on a Personal number. Any PHP kind not listed here
            // returns false, unlike the other overload, which returns true for unlisted pairs.
            switch (phpFwdType)
            {
                case EForwardType.NoForward:
                    return false;

                case EForwardType.SimpleNoForward:
                    // On a non-Professional number, SimpleNoForward is beaten by every RUL kind
                    // except the three listed next. For example, a RUL VoiceMail against a PHP
                    // SimpleNoForward on a Personal number returns true.
                    if (numberType == ENumMapNumberType.Professional)
                    {
                        return false;
                    }
                    else
                    {
                        switch (rulFwdType)
                        {
                            case EForwardType.SimpleNoForward:
                            case EForwardType.NoAnswerVoiceMail:
                            case EForwardType.DelayedNoAnswerVoiceMail:
                                return false;

                            default:
                                return true;
                        }
                    }

                case EForwardType.PackageNoForward:
                    if (numberType == ENumMapNumberType.Personal)
                    {
                        return false;
                    }
                    else
                    {
                        switch (rulFwdType)
                        {
                            case EForwardType.PackageNoForward:
                            case EForwardType.ImmediateVoiceMail:
                            case EForwardType.DelayedImmediateVoiceMail:
                                return false;

                            default:
                                return true;
                        }
                    }

                // A PHP VoiceMail holds against RUL VoiceMail, ImmediateVoiceMail and
                // NoAnswerVoiceMail, and loses to any other RUL kind.
                case EForwardType.VoiceMail:
                    switch (rulFwdType)
                    {
                        case EForwardType.VoiceMail:
                        case EForwardType.ImmediateVoiceMail:
                        case EForwardType.NoAnswerVoiceMail:
                            return false;

                        default:
                            return true;
                    }

                case EForwardType.ImmediateVoiceMail:
                    if (rulFwdType == EForwardType.ImmediateVoiceMail)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                case EForwardType.NoAnswerVoiceMail:
                    if (rulFwdType == EForwardType.NoAnswerVoiceMail)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }

                // When both sides are delayed, as listed, the outcome is the no-reply
                // authorization itself. With authorization on, the RUL kind wins; with it off, the
                // PHP kind holds. Any non-delayed RUL kind wins outright.
                case EForwardType.DelayedSimpleNoForward:
                    switch (rulFwdType)
                    {
                        case EForwardType.DelayedSimpleNoForward:
                        case EForwardType.DelayedImmediateVoiceMail:
                        case EForwardType.DelayedNoAnswerVoiceMail:
                            return GetNoreplyAuthorization();

                        default:
                            return true;
                    }

                case EForwardType.DelayedImmediateVoiceMail:
                    if (rulFwdType == EForwardType.DelayedImmediateVoiceMail)
                    {
                        return GetNoreplyAuthorization();
                    }
                    return true;

                case EForwardType.DelayedNoAnswerVoiceMail:
                    if (rulFwdType == EForwardType.DelayedNoAnswerVoiceMail)
                    {
                        return GetNoreplyAuthorization();
                    }
                    return true;

                // ExtendSimpleNoForward on the PHP side is never beaten, the same outcome as the
                // default case.
                case EForwardType.ExtendSimpleNoForward:
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Effectue la comparaison du transfert veille(PHP) et du transfert jour (RUL),
        /// retourne si le transfert PHP prime sur le transfert RUL
        /// </summary>
        /// <param name="phpType"></param>
        /// <param name="rulType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRULTopPriorityCompareToPHP(EForwardType phpFwdType, EForwardType rulFwdType, bool isPHPvsPHPOrRULvsRUL = false)
        {
            // This overload has no number-type check. Pairs not caught by a case break out to the
            // final return true, so the RUL kind wins by default. The flag is meant for comparing
            // two kinds from the same side; for equal delayed pairs, it returns false instead of
            // consulting GetNoreplyAuthorization.
            switch (phpFwdType)
            {
                case EForwardType.NoForward:
                    return false;

                case EForwardType.SimpleNoForward:
                    switch (rulFwdType)
                    {
                        case EForwardType.SimpleNoForward:
                        case EForwardType.NoAnswerVoiceMail:
                        case EForwardType.DelayedNoAnswerVoiceMail:
                            return false;
                    }
                    // The break sends every other RUL kind to the final return true. Example: a
                    // PHP SimpleNoForward against a RUL VoiceMail returns true.
                    break;

                case EForwardType.PackageNoForward:
                    switch (rulFwdType)
                    {
                        case EForwardType.PackageNoForward:
                        case EForwardType.ImmediateVoiceMail:
                        case EForwardType.DelayedImmediateVoiceMail:
                            return false;
                    }
                    break;

                case EForwardType.VoiceMail:
                    switch (rulFwdType)
                    {
                        case EForwardType.VoiceMail:
                        case EForwardType.ImmediateVoiceMail:
                        case EForwardType.NoAnswerVoiceMail:
                            return false;
                    }
                    break;

                case EForwardType.ImmediateVoiceMail:
                    if (rulFwdType == EForwardType.ImmediateVoiceMail)
                    {
                        return false;
                    }
                    break;

                case EForwardType.NoAnswerVoiceMail:
                    if (rulFwdType == EForwardType.NoAnswerVoiceMail)
                    {
                        return false;
                    }
                    break;

                case EForwardType.DelayedSimpleNoForward:
                    switch (rulFwdType)
                    {
                        case EForwardType.DelayedSimpleNoForward:
                        case EForwardType.DelayedImmediateVoiceMail:
                        case EForwardType.DelayedNoAnswerVoiceMail:
                            // With the flag set, equal delayed kinds never outrank each other,
                            // whatever the rule parameters are. Without the flag, the result
                            // follows the no-reply authorization, as in the other overload.
                            if (isPHPvsPHPOrRULvsRUL)
                            {
                                return false;
                            }
                            else
                            {
                                return GetNoreplyAuthorization();
                            }
                    }
                    break;

                case EForwardType.DelayedImmediateVoiceMail:
                    if (rulFwdType == EForwardType.DelayedImmediateVoiceMail)
                    {
                        if (isPHPvsPHPOrRULvsRUL)
                        {
                            return false;
                        }
                        else
                        {
                            return GetNoreplyAuthorization();
                        }
                    }
                    break;

                case EForwardType.DelayedNoAnswerVoiceMail:
                    if (rulFwdType == EForwardType.DelayedNoAnswerVoiceMail)
                    {
                        if (isPHPvsPHPOrRULvsRUL)
                        {
                            return false;
                        }
                        else
                        {
                            return GetNoreplyAuthorization();
                        }
                    }
                    break;

                case EForwardType.ExtendSimpleNoForward:
                    return false;
            }

            // Reached for PHP kinds with no case here, and for pairs that broke out of a case. In
            // both situations the RUL kind is reported as outranking the PHP kind.
            return true;
        }

        /// <summary>
        /// For a RUL kind, lists the PHP kinds that hold against it. Each PHP kind added gives
        /// false from the bool overload of IsRULTopPriorityCompareToPHP, with the flag off, for
        /// this RUL kind. The delayed PHP kinds are added only while the no-reply authorization is
        /// off. An unlisted RUL kind, such as ExtendSimpleNoForward, yields an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<EForwardType> GetPHPForwardTypeListTopPriorityCompareToRUL(EForwardType rulFwdType)
        {
            List<EForwardType> phpFwdTypes = new List<EForwardType>();
            switch (rulFwdType)
            {
                case EForwardType.NoForward:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    break;

                case EForwardType.SimpleNoForward:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.SimpleNoForward);
                    break;

                case EForwardType.PackageNoForward:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.PackageNoForward);
                    break;

                case EForwardType.VoiceMail:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.VoiceMail);
                    break;

                case EForwardType.NoAnswerVoiceMail:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.SimpleNoForward);
                    phpFwdTypes.Add(EForwardType.VoiceMail);
                    phpFwdTypes.Add(EForwardType.NoAnswerVoiceMail);
                    break;

                case EForwardType.ImmediateVoiceMail:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.PackageNoForward);
                    phpFwdTypes.Add(EForwardType.VoiceMail);
                    phpFwdTypes.Add(EForwardType.ImmediateVoiceMail);
                    break;

                case EForwardType.DelayedSimpleNoForward:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    // When authorization is on, a RUL delayed kind beats a PHP
                    // DelayedSimpleNoForward, so only NoForward is kept. When it is off,
                    // DelayedSimpleNoForward holds too and is added.
                    if (!GetNoreplyAuthorization())
                    {
                        phpFwdTypes.Add(EForwardType.DelayedSimpleNoForward);
                    }
                    break;

                case EForwardType.DelayedNoAnswerVoiceMail:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.SimpleNoForward);
                    if (!GetNoreplyAuthorization())
                    {
                        phpFwdTypes.Add(EForwardType.DelayedSimpleNoForward);
                        phpFwdTypes.Add(EForwardType.DelayedNoAnswerVoiceMail);
                    }
                    break;

                case EForwardType.DelayedImmediateVoiceMail:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.PackageNoForward);
                    if (!GetNoreplyAuthorization())
                    {
                        phpFwdTypes.Add(EForwardType.DelayedSimpleNoForward);
                        phpFwdTypes.Add(EForwardType.DelayedImmediateVoiceMail);
                    }
                    break;
            }
            return phpFwdTypes;
        }

        /// <summary>
        /// Retourne les forward type ayant une priorité inférieure que le php
        /// </summary>
        /// <param name="phpFwdType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<EForwardType> GetRULForwardTypeListLowPriorityCompareToPHP(EForwardType phpFwdType)
        {
            // For a PHP kind, lists the RUL kinds that do not outrank it, mirroring the false
            // cases of the bool overload with the flag off. Example: PHP SimpleNoForward gives
            // SimpleNoForward, NoAnswerVoiceMail and DelayedNoAnswerVoiceMail. An unlisted PHP
            // kind, such as ExtendSimpleNoForward, yields an empty list.
            List<EForwardType> rulFwdTypes = new List<EForwardType>();
            switch (phpFwdType)
            {
                case EForwardType.NoForward:
                    rulFwdTypes.Add(EForwardType.NoForward);
                    rulFwdTypes.Add(EForwardType.SimpleNoForward);
                    rulFwdTypes.Add(EForwardType.PackageNoForward);
                    rulFwdTypes.Add(EForwardType.VoiceMail);
                    rulFwdTypes.Add(EForwardType.NoAnswerVoiceMail);
                    rulFwdTypes.Add(EForwardType.ImmediateVoiceMail);
                    rulFwdTypes.Add(EForwardType.DelayedSimpleNoForward);
                    rulFwdTypes.Add(EForwardType.DelayedNoAnswerVoiceMail);
                    rulFwdTypes.Add(EForwardType.DelayedImmediateVoiceMail);
                    break;

                case EForwardType.SimpleNoForward:
                    rulFwdTypes.Add(EForwardType.SimpleNoForward);
                    rulFwdTypes.Add(EForwardType.NoAnswerVoiceMail);
                    rulFwdTypes.Add(EForwardType.DelayedNoAnswerVoiceMail);
                    break;

                case EForwardType.PackageNoForward:
                    rulFwdTypes.Add(EForwardType.PackageNoForward);
                    rulFwdTypes.Add(EForwardType.ImmediateVoiceMail);
                    rulFwdTypes.Add(EForwardType.DelayedImmediateVoiceMail);
                    break;

                case EForwardType.VoiceMail:
                    rulFwdTypes.Add(EForwardType.VoiceMail);
                    rulFwdTypes.Add(EForwardType.NoAnswerVoiceMail);
                    rulFwdTypes.Add(EForwardType.ImmediateVoiceMail);
                    break;

                case EForwardType.NoAnswerVoiceMail:
                    rulFwdTypes.Add(EForwardType.NoAnswerVoiceMail);
                    break;

                case EForwardType.ImmediateVoiceMail:
                    rulFwdTypes.Add(EForwardType.ImmediateVoiceMail);
                    break;

                // The delayed entries exist only while the no-reply authorization is off. With it
                // on, every RUL kind wins against a delayed PHP kind, and the list comes back
                // empty.
                case EForwardType.DelayedSimpleNoForward:
                    if (!GetNoreplyAuthorization())
                    {
                        rulFwdTypes.Add(EForwardType.DelayedSimpleNoForward);
                        rulFwdTypes.Add(EForwardType.DelayedNoAnswerVoiceMail);
                        rulFwdTypes.Add(EForwardType.DelayedImmediateVoiceMail);
                    }
                    break;

                case EForwardType.DelayedNoAnswerVoiceMail:
                    if (!GetNoreplyAuthorization())
                    {
                        rulFwdTypes.Add(EForwardType.DelayedNoAnswerVoiceMail);
                    }
                    break;

                case EForwardType.DelayedImmediateVoiceMail:
                    if (!GetNoreplyAuthorization())
                    {
                        rulFwdTypes.Add(EForwardType.DelayedImmediateVoiceMail);
                    }
                    break;
            }

            return rulFwdTypes;
        }

        /// <summary>
        /// Lists the PHP kinds that pair with a given PHP kind; the list always contains the kind
        /// itself. The pairing is symmetric: whenever B appears in A's list, A appears in B's list.
        /// NoForward pairs with SimpleNoForward and PackageNoForward. VoiceMail pairs with
        /// NoAnswerVoiceMail and ImmediateVoiceMail. DelayedSimpleNoForward pairs with the two
        /// other delayed kinds. These lists ignore the no-reply authorization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<EForwardType> GetPHPForwardTypeListConflictPriorityCompareToPHP(EForwardType phpFwdType)
        {
            List<EForwardType> phpFwdTypes = new List<EForwardType>();
            switch (phpFwdType)
            {
                case EForwardType.NoForward:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.SimpleNoForward);
                    phpFwdTypes.Add(EForwardType.PackageNoForward);
                    break;

                case EForwardType.SimpleNoForward:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.SimpleNoForward);
                    break;

                case EForwardType.PackageNoForward:
                    phpFwdTypes.Add(EForwardType.NoForward);
                    phpFwdTypes.Add(EForwardType.PackageNoForward);
                    break;

                case EForwardType.VoiceMail:
                    phpFwdTypes.Add(EForwardType.VoiceMail);
                    phpFwdTypes.Add(EForwardType.NoAnswerVoiceMail);
                    phpFwdTypes.Add(EForwardType.ImmediateVoiceMail);
                    break;

                case EForwardType.NoAnswerVoiceMail:
                    phpFwdTypes.Add(EForwardType.VoiceMail);
                    phpFwdTypes.Add(EForwardType.NoAnswerVoiceMail);
                    break;

                case EForwardType.ImmediateVoiceMail:
                    phpFwdTypes.Add(EForwardType.VoiceMail);
                    phpFwdTypes.Add(EForwardType.ImmediateVoiceMail);
                    break;

                case EForwardType.DelayedSimpleNoForward:
                    phpFwdTypes.Add(EForwardType.DelayedSimpleNoForward);
                    phpFwdTypes.Add(EForwardType.DelayedNoAnswerVoiceMail);
                    phpFwdTypes.Add(EForwardType.DelayedImmediateVoiceMail);
                    break;

                case EForwardType.DelayedNoAnswerVoiceMail:
                    phpFwdTypes.Add(EForwardType.DelayedSimpleNoForward);
                    phpFwdTypes.Add(EForwardType.DelayedNoAnswerVoiceMail);
                    break;

                case EForwardType.DelayedImmediateVoiceMail:
                    phpFwdTypes.Add(EForwardType.DelayedSimpleNoForward);
                    phpFwdTypes.Add(EForwardType.DelayedImmediateVoiceMail);
                    break;
            }

            return phpFwdTypes;
        }

        //------------------------------------------------------------------------------  
        //  Méthodes spécifiques aux types de transfert
        //------------------------------------------------------------------------------  

        /// <summary>
        /// Retourne un int equivalent à un EForwardType pour pouvoir le ranger en base dans le champ fwdCondition
        /// </summary>
        /// <param name="fwdType"></param>
        /// <returns>int correspond au EForwardType</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetIntForwardCondition(EForwardType fwdType)
        {
            // Each forward kind maps to the switchboard code GetForwardType reads back into it.
            // For example, VoiceMail is stored as SimpleForward and ImmediateVoiceMail as
            // SimpleNoForward.
            if (fwdType == EForwardType.VoiceMail)
            {
                return (int)EForwardPBXType.SimpleForward;
            }
            else if (fwdType == EForwardType.ImmediateVoiceMail)
            {
                return (int)EForwardPBXType.SimpleNoForward;
            }
            else if (fwdType == EForwardType.NoAnswerVoiceMail)
            {
                return (int)EForwardPBXType.PackageForward;
            }
            else if (fwdType == EForwardType.NoForward)
            {
                // NoForward is the one kind in this chain stored under the code of the same name.
                // For every other kind the names differ, so match on the pairs written here, not
                // on the names.
                return (int)EForwardPBXType.NoForward;
            }
            else if (fwdType == EForwardType.PackageNoForward)
            {
                return (int)EForwardPBXType.ExtendSimpleNoForward;
            }
            else if (fwdType == EForwardType.SimpleNoForward)
            {
                return (int)EForwardPBXType.ExtendSimpleForward;
            }
            else if (fwdType == EForwardType.DelayedSimpleNoForward)
            {
                return (int)EForwardPBXType.SimpleForwardDelay;
            }
            else if (fwdType == EForwardType.DelayedImmediateVoiceMail)
            {
                return (int)EForwardPBXType.PackageForwardDelay;
            }
            else if (fwdType == EForwardType.DelayedNoAnswerVoiceMail)
            {
                return (int)EForwardPBXType.ExtendSimpleForwardDelay;
            }
            else if (fwdType == EForwardType.ExtendSimpleNoForward)
            {
                return (int)EForwardPBXType.VoiceMail;
            }

            // -1 means the kind has no switchboard code. Callers storing this into fwdCondition
            // have to handle that value.
            return -1;
        }

        /// <summary>
        /// Retourne un EForwardType en fonction du type de transfert PBX
        /// </summary>
        /// <param name="conditionFwdPBXType"></param>
        /// <returns>EForwardType</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EForwardType GetForwardType(int conditionFwdPBXType)
        {
            // Each switchboard code maps to a forward kind whose name differs from the code's
            // name. For example, SimpleForward maps to VoiceMail and VoiceMail maps to
            // ExtendSimpleNoForward; this method is the reverse of GetIntForwardCondition.
            // Any code not matched falls back to NoForward.
            if (conditionFwdPBXType == (int)EForwardPBXType.SimpleForward)
            {
                return EForwardType.VoiceMail;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.SimpleNoForward)
            {
                return EForwardType.ImmediateVoiceMail;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.PackageForward)
            {
                return EForwardType.NoAnswerVoiceMail;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.NoForward)
            {
                return EForwardType.NoForward;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.ExtendSimpleNoForward)
            {
                return EForwardType.PackageNoForward;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.ExtendSimpleForward)
            {
                return EForwardType.SimpleNoForward;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.SimpleForwardDelay)
            {
                return EForwardType.DelayedSimpleNoForward;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.PackageForwardDelay)
            {
                return EForwardType.DelayedImmediateVoiceMail;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.ExtendSimpleForwardDelay)
            {
                return EForwardType.DelayedNoAnswerVoiceMail;
            }
            else if (conditionFwdPBXType == (int)EForwardPBXType.VoiceMail)
            {
                return EForwardType.ExtendSimpleNoForward;
            }
            // Codes with no match, including the -1 that GetIntForwardCondition returns for
            // unmapped kinds, read back as NoForward.
            return EForwardType.NoForward;
        }

        /// <summary>
        /// Retourne un EForwardType en fonction du type de transfert
        /// </summary>
        /// <param name="fwdTypeS"></param>
        /// <param name="fwdTypeO"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EForwardType GetForwardType(EForwardTypeShort fwdTypeS, EForwardTypeOrigin fwdTypeO)
        {
            // Maps the short/origin grid onto the nine forward kinds, one per pair. TempoND
            // ignores the origin. Example: Delayed with Fixe gives DelayedImmediateVoiceMail, and
            // GetForwardTypeShort and GetForwardTypeOrigin turn that result back into Delayed and
            // Fixe.
            if (fwdTypeS == EForwardTypeShort.NoAnswer &&
                fwdTypeO == EForwardTypeOrigin.Other)
            {
                return EForwardType.VoiceMail;
            }
            else if (fwdTypeS == EForwardTypeShort.NoAnswer &&
                     fwdTypeO == EForwardTypeOrigin.Fixe)
            {
                return EForwardType.ImmediateVoiceMail;
            }
            else if (fwdTypeS == EForwardTypeShort.NoAnswer &&
                     fwdTypeO == EForwardTypeOrigin.Mobile)
            {
                return EForwardType.NoAnswerVoiceMail;
            }
            else if (fwdTypeS == EForwardTypeShort.Immediate &&
                     fwdTypeO == EForwardTypeOrigin.Other)
            {
                return EForwardType.NoForward;
            }
            else if (fwdTypeS == EForwardTypeShort.Immediate &&
                     fwdTypeO == EForwardTypeOrigin.Fixe)
            {
                return EForwardType.PackageNoForward;
            }
            else if (fwdTypeS == EForwardTypeShort.Immediate &&
                     fwdTypeO == EForwardTypeOrigin.Mobile)
            {
                return EForwardType.SimpleNoForward;
            }
            else if (fwdTypeS == EForwardTypeShort.Delayed &&
                     fwdTypeO == EForwardTypeOrigin.Other)
            {
                return EForwardType.DelayedSimpleNoForward;
            }
            else if (fwdTypeS == EForwardTypeShort.Delayed &&
                     fwdTypeO == EForwardTypeOrigin.Fixe)
            {
                return EForwardType.DelayedImmediateVoiceMail;
            }
            else if (fwdTypeS == EForwardTypeShort.Delayed &&
                     fwdTypeO == EForwardTypeOrigin.Mobile)
            {
                return EForwardType.DelayedNoAnswerVoiceMail;
            }
            else if (fwdTypeS == EForwardTypeShort.TempoND)
            {
                return EForwardType.ExtendSimpleNoForward;
            }

            // Any pair not matched falls back to NoForward, which GetForwardTypeShort and
            // GetForwardTypeOrigin turn into Immediate/Other rather than the original pair.
            return EForwardType.NoForward;
        }

        /// <summary>
        /// Retourne le type court (NoAnswer, Immediate)
        /// </summary>
        /// <param name="fwdType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EForwardTypeShort GetForwardTypeShort(EForwardType fwdType)
        {
            // Kinds not listed in the switch keep the Immediate default. ExtendSimpleNoForward
            // maps to TempoND, which GetForwardType(short, origin) turns back into
            // ExtendSimpleNoForward.
            EForwardTypeShort fwdTypeS = EForwardTypeShort.Immediate; // Type par défaut non renseigné
            switch (fwdType)
            {
                case EForwardType.NoForward:
                case EForwardType.SimpleNoForward:
                case EForwardType.PackageNoForward:
                    fwdTypeS = EForwardTypeShort.Immediate;
                    break;
                case EForwardType.VoiceMail:
                case EForwardType.NoAnswerVoiceMail:
                case EForwardType.ImmediateVoiceMail:
                    fwdTypeS = EForwardTypeShort.NoAnswer;
                    break;
                case EForwardType.DelayedSimpleNoForward:
                case EForwardType.DelayedNoAnswerVoiceMail:
                case EForwardType.DelayedImmediateVoiceMail:
                    fwdTypeS = EForwardTypeShort.Delayed;
                    break;
                case EForwardType.ExtendSimpleNoForward:
                    fwdTypeS = EForwardTypeShort.TempoND;
                    break;
            }

            return fwdTypeS;
        }

        /// <summary>
        /// Retourne l'origine du type court (Other, Fixe, Mobile)
        /// </summary>
        /// <param name="fwdType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EForwardTypeOrigin GetForwardTypeOrigin(EForwardType fwdType)
        {
            // ExtendSimpleNoForward, and any other kind not listed, gets the Other default. For
            // the ten kinds handled, this method with GetForwardTypeShort and
            // GetForwardType(short, origin) round-trips to the original kind.
            EForwardTypeOrigin fwdTypeO = EForwardTypeOrigin.Other; // Type par défaut non renseigné
            switch (fwdType)
            {
                case EForwardType.NoForward:
                case EForwardType.VoiceMail:
                case EForwardType.DelayedSimpleNoForward:
                    fwdTypeO = EForwardTypeOrigin.Other;
                    break;
                case EForwardType.PackageNoForward:
                case EForwardType.ImmediateVoiceMail:
                case EForwardType.DelayedImmediateVoiceMail:
                    fwdTypeO = EForwardTypeOrigin.Fixe;
                    break;
                case EForwardType.SimpleNoForward:
                case EForwardType.NoAnswerVoiceMail:
                case EForwardType.DelayedNoAnswerVoiceMail:
                    fwdTypeO = EForwardTypeOrigin.Mobile;
                    break;
            }

            return fwdTypeO;
        }

        /// <summary>
        /// Builds a new array the same length as conditions. Each entry is copied as is when on is
        /// true, or increased by one when on is false. A null or empty input returns null, not an
        /// empty array, so callers must check for null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[] GetConditions(int[] conditions, bool on)
        {
            int[] fwdConditions = null;
            if (conditions != null && conditions.Length > 0)
            {
                fwdConditions = new int[conditions.Length];
                for (int i = 0; i < conditions.Length; i++)
                {
                    // Example: conditions {4, 10} with on false give {5, 11}; with on true they
                    // give {4, 10}.
                    fwdConditions[i] = on ? Convert.ToInt32(conditions[i]) : Convert.ToInt32(conditions[i] + 1);
                }
            }
            return fwdConditions;
        }

        /// <summary>
        /// A single-condition form of GetConditions that always returns a one-element array.
        /// Example: condition 7 with on false gives {8}.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[] GetConditionsBasic(int condition, bool on)
        {
            return new int[] { on ? Convert.ToInt32(condition) : Convert.ToInt32(condition + 1) };
        }

        //------------------------------------------------------------------------------  
        //  Méthodes spécifiques aux priorités internes RUL / RUL ou PHP / PHP
        //------------------------------------------------------------------------------  

        /// <summary>
        /// Retourne true si fwdType1 et fwdType2 ont le même fwdOrigin
        /// </summary>
        /// <param name="fwdType1"></param>
        /// <param name="fwdType2"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsForwardTypeLinked(EForwardType fwdType1, EForwardType fwdType2)
        {
            // Works on the enum's int values. Two kinds are linked when both values give the same
            // quotient after integer division by 6, and at least one of them gives remainder 0.
            bool isForwardTypeLinked = false;

            int fwdType1DivResult = ((int)fwdType1) / 6;
            int fwdType2DivResult = ((int)fwdType2) / 6;
            int fwdType1ModResult = ((int)fwdType1) % 6;
            int fwdType2ModResult = ((int)fwdType2) % 6;
            if (fwdType1DivResult == fwdType2DivResult)
            {
                // Example: 6 and 8 both divide to 1, and 6 % 6 is 0, so they are linked. 7 and 8
                // also both divide to 1, but neither remainder is 0, so they are not. 5 and 6
                // divide to 0 and 1, so they are not linked either.
                if (fwdType1ModResult == 0 || fwdType2ModResult == 0)
                {
                    isForwardTypeLinked = true;
                }
            }

            return isForwardTypeLinked;
        }
    }
}
