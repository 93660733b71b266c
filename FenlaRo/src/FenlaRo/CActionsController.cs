/*
 * Builds and sends notification emails for voicemail, recording and missed-call events, and sends,
 * receives and threads SMS messages through a controller per provider. Email content comes from
 * parameters, localized strings and HTML templates. It is turned into a MailBee message and handed
 * to an SMTP server, with at most one retry. Outgoing SMS may carry a short reply code. Incoming
 * SMS are matched to an earlier document by that code or by a recent exchange with the same
 * number, then saved as documents with access lists and notifications. Provider controllers are
 * cached in a static dictionary shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Xml;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using System.Text.RegularExpressions;
using TWS_Interfaces;
using FenlaRo.SMS;
using MailBee.Mime;
using MailBee.Security;
using MailBee.SmtpMail;
using TWS_Localizing;

using System.Threading;
using System.Threading.Tasks;

namespace FenlaRo
{
    /// <summary>
    /// Instance state is limited to the template paths and the name pattern that FormatContactName
    /// resets. Parameters are read from CContext at each call, so every call sees the current
    /// configuration.
    /// </summary>
    public class CActionsController : IActionsController
    {
        /// <summary>
        /// Path of the HTML template for message and recording emails. GetHTMLMailText expands its
        /// [Menu] and [Content] lines once per label/value pair.
        /// </summary>
        private string HTMLEMAILDATA;
        /// <summary>
        /// Template for missed-call emails, read whole. MakeEmailSubjectAndText replaces its
        /// [Content] and [MailSignature] tokens.
        /// </summary>
        private string HTMLEMAILDATA_NOANSWER;
        /// <summary>
        /// Logo file embedded when an HTML body references cid:tws.png. buildMailBeeMessage derives
        /// the other variant's logo by swapping the file name in this path.
        /// </summary>
        private string HTMLEMAILIMG;
        private const string FIRSTNAMESTR = "[-FirstName-]";
        private const string LASTNAMESTR = "[-LastName-]";
        /// <summary>
        /// One cryptographic generator shared by all instances. Only NextRandomIndex uses it, to
        /// draw reply-code characters.
        /// </summary>
        private static readonly System.Security.Cryptography.RandomNumberGenerator _random = System.Security.Cryptography.RandomNumberGenerator.Create();
        /// <summary>
        /// Name pattern holding the two placeholders. FormatContactName rewrites it at each call,
        /// so a previous call's one-name pattern does not carry over.
        /// </summary>
        private string FORMATNAME;
        /// <summary>
        /// Column width in characters that GetStringTAB uses to decide how many tab stops a label
        /// already covers.
        /// </summary>
        private const int TABLENGTH = 6;
        /// <summary>
        /// Cache of SMS provider controllers keyed by host, username and domain. GetSMSController
        /// creates it lazily, and its entries are kept for the life of the process.
        /// </summary>
        private static Dictionary<string, CSMSController> _dicSMSControllers;

        /// <summary>
        /// The paths are built under CContext.ConfigPath once, at construction. A later change of
        /// that path is not seen by this instance.
        /// </summary>
        public CActionsController()
        {
            HTMLEMAILDATA = CContext.ConfigPath + Path.DirectorySeparatorChar + "HTMLMail" + Path.DirectorySeparatorChar + "mailModel.html";
            HTMLEMAILDATA_NOANSWER = CContext.ConfigPath + Path.DirectorySeparatorChar + "HTMLMail" + Path.DirectorySeparatorChar + "mailModel_NoAnswer.html";
            HTMLEMAILIMG = CContext.ConfigPath + Path.DirectorySeparatorChar + "HTMLMail" + Path.DirectorySeparatorChar + "images" + Path.DirectorySeparatorChar + "tws.png";
            FORMATNAME = "[-FirstName-] [-LastName-]";
        }

        #region parametres
        private string GetSMTPServerParameter(string userGuid)
        {
            return CContext.Controllers.Parameters.GetValue("SmtpServer", "localhost", userGuid, "TWS-SRV");
        }

        /// <summary>
        /// A missing, zero or negative port parameter falls back to 25.
        /// </summary>
        private int GetSMTPServerPortParameter(string userGuid)
        {
            int smtpport = CContext.Controllers.Parameters.GetValue<int>("SmtpServerPort", 25, userGuid, "TWS-SRV");
            if (smtpport <= 0) smtpport = 25;

            return smtpport;
        }

        private string GetSMTPAuthUserNameParameter(string userGuid)
        {
            return CContext.Controllers.Parameters.GetValue("SmtpAuthUserName", "", userGuid, "TWS-SRV");
        }

        private string GetSMTPAuthPasswordParameter(string userGuid)
        {
            return CContext.Controllers.Parameters.GetValue("SmtpAuthPassword", "", userGuid, "TWS-SRV");
        }

        /// <summary>
        /// The [TWS] token in the configured or default sender address is replaced by the user's
        /// variant name in lower case.
        /// </summary>
        private string GetEmailFromParameter(string userGuid)
        {
            return CContext.Controllers.Parameters.GetValue("EmailFrom", "[TWS].noreply@telvirex.example", userGuid, "TWS-SRV").Replace("[TWS]", CContext.TwsVariant(userGuid).ToLower());
        }

        /// <summary>
        /// Chooses HTML (true) or plain-text (false) emails for the user. The default is plain
        /// text.
        /// </summary>
        private bool GetEmailFormatHTMLParameter(string userGuid)
        {
            return CContext.Controllers.Parameters.GetValue<bool>("EmailFormatHTML", false, userGuid, "TWS-SRV");
        }

        /// <summary>
        /// Picks the subject template by email type and application. Message types get a template
        /// only for MAL, RUL or REC, while missed-call types get one for any application. Every
        /// other combination returns an empty string, and with an empty subject buildMailBeeMessage
        /// builds no message.
        /// </summary>
        private string GetEmailSubjectParameter(string appGuid, string userGuid, EActionEmailType emailType)
        {
            string subject = string.Empty;
            switch (emailType)
            {
                case EActionEmailType.Message:
                case EActionEmailType.NewMessage:
                    // MAL and RUL share the same templates; NewMessage selects the "new" wording.
                    if ((appGuid == CTwsApplicationsGuids.MAL) || (appGuid == CTwsApplicationsGuids.RUL))
                    {
                        if (emailType == EActionEmailType.NewMessage)
                            subject = CContext.Controllers.Parameters.GetValue("EmailSubjectNewMAL", "[NewMessage] [of] [contact]", userGuid, "TWS-SRV");
                        else
                            subject = CContext.Controllers.Parameters.GetValue("EmailSubjectMAL", "[Message] [of] [contact]", userGuid, "TWS-SRV");
                    }
                    if (appGuid == CTwsApplicationsGuids.REC)
                        subject = CContext.Controllers.Parameters.GetValue("EmailSubjectREC", "[Recording] : [contact]", userGuid, "TWS-SRV");
                    break;

                case EActionEmailType.NewMissedCall:
                case EActionEmailType.MissedCall:
                    subject = CContext.Controllers.Parameters.GetValue("EmailSubjectMissedCall", "[NewMissedCall] [of] [contact]", userGuid, "TWS-SRV");
                    break;
            }
            return subject;
        }

        /// <summary>
        /// Formater le nom du contact à partir de son Prenom et de son Nom
        /// </summary>
        /// <param name="firstname">The first name.</param>
        /// <param name="lastname">The last name.</param>
        /// <returns></returns>
        public string FormatContactName(string userGuid, string firstname, string lastname)
        {
            string result = string.Empty;

            // An empty name reduces the pattern to the other name's placeholder. When both names
            // are empty, the result is an empty string.
            FORMATNAME = "[-FirstName-] [-LastName-]";
            if (string.IsNullOrEmpty(firstname))
                FORMATNAME = LASTNAMESTR;
            if (string.IsNullOrEmpty(lastname))
                FORMATNAME = FIRSTNAMESTR;
            if ((string.IsNullOrEmpty(firstname)) && (string.IsNullOrEmpty(lastname)))
                return result;

            // IsLastNameFirst (default true) swaps the values put into the placeholders. With
            // first name "A" and last name "B" the result is "B A", or "A B" when the parameter is
            // false.
            if (CContext.Controllers.Parameters.GetValue<bool>("IsLastNameFirst", true, userGuid, "TWS-CAL"))
            {
                result = FORMATNAME.Replace(FIRSTNAMESTR, lastname).Replace(LASTNAMESTR, firstname);
            }
            else
            {
                result = FORMATNAME.Replace(FIRSTNAMESTR, firstname).Replace(LASTNAMESTR, lastname);
            }

            return result;
        }
        #endregion

        #region HTML
        /// <summary>
        /// Duration is in milliseconds and is written as hours, minutes and seconds with localized
        /// units, leaving out zero parts. With the default units, 3725000 gives "1 h 2 min 5 sec"
        /// and 0 gives an empty string.
        /// </summary>
        private string GetStringTime(string culture, int duration)
        {
            string result = string.Empty;
            TimeSpan time = new TimeSpan(0, 0, 0, 0, duration);

            if (time.Hours != 0)
                result = result + time.Hours + ' ' + LangHelper.GetString(culture, "MailContent_ShortHour", "h", "") + ' ';
            if (time.Minutes != 0)
                result = result + time.Minutes + ' ' + LangHelper.GetString(culture, "MailContent_ShortMin", "min", "") + ' ';
            if (time.Seconds != 0)
                result = result + time.Seconds + ' ' + LangHelper.GetString(culture, "MailContent_ShortSec", "sec", "");

            return result;
        }

        /// <summary>
        /// Returns baseNber tabs minus the tab stops already covered by befString plus add
        /// characters, so that values line up in the plain-text body. Example: label "Poste" (5
        /// chars) with add 2 gives 7/6 = 1, so 4 - 1 = 3 tabs. A label of 22 or more characters
        /// gives no tab.
        /// </summary>
        private string GetStringTAB(int baseNber, string befString, int add)
        {
            string result = string.Empty;
            string tab = "\t";
            int befTAB = 0;

            if (string.IsNullOrEmpty(befString) == false)
                befTAB = ((befString.Length + add) / TABLENGTH);

            for (int i = 0; i < baseNber - befTAB; i++)
                result += tab;

            return result;
        }

        /// <summary>
        /// Builds the display text for a party. A given contactDisplay is used as is unless a
        /// contact is available; in that case the contact's formatted name wins. The number is
        /// appended in brackets unless the name is the number itself. Example: name "B A" and
        /// number 123 give "B A (123)". Empty or masked results become "****".
        /// </summary>
        private string GetContactNameForEmail(string domainGuid, string userGuid, string contactDisplay, string number, CContact contact = null, bool isForMailInterface = false)
        {
            string result = "";
            if (string.IsNullOrEmpty(contactDisplay.Trim()) == false)
                result = contactDisplay;
            else if (contact == null)
                contact = GetContact(domainGuid, userGuid, number);

            if (contact != null)
            {
                result = FormatContactName(userGuid, contact.Firstname, contact.Lastname);
                result = result.Trim();
                // For the mail interface an empty formatted name stays empty and ends as "****".
                // Otherwise it falls back to the number.
                if (isForMailInterface)
                    result = string.IsNullOrEmpty(result) ? "" : result;
                else
                    result = string.IsNullOrEmpty(result) ? number : result;
            }
            if ((string.IsNullOrEmpty(result) == false) && (result != "*") && (result != "****"))
            {
                result = result == number ? number : result + " (" + number + ")";
                result = result.Trim();
            }
            result = (string.IsNullOrEmpty(result) || result == "*" || result == "****") ? "****" : result;
            return result;
        }

        /// <summary>
        /// Returns the first contact found for the number. It returns null when there is no domain
        /// or when the number contains no digit; the regex only checks that at least one digit
        /// appears somewhere.
        /// </summary>
        private CContact GetContact(string domainGuid, string userGuid, string number)
        {
            CContact contact = null;

            if (string.IsNullOrEmpty(domainGuid))
            {
                return contact;
            }
            Regex regex = new Regex("[0-9]+", RegexOptions.IgnorePatternWhitespace);
            if (regex.IsMatch(number))
            {
                CContact [] contacts = CContext.Controllers.Contacts.GetByPhoneNumber(number, domainGuid, false, userGuid); 
                if ((contacts != null) && (contacts.Length > 0))
                {
                    contact = contacts[0];
                }
            }
            return contact;
        }

        /// <summary>
        /// Fills the subject template token by token, in a fixed order. It then resolves the [of]
        /// [contact] pair from the remote name built by GetContactNameForEmail.
        /// </summary>
        private string GetSubject(string appGuid, CContact user, string remoteContactName, string remoteContactNumber, EActionEmailType emailType)
        {
            string subject = GetEmailSubjectParameter(appGuid, user.Guid, emailType);

            if (subject.Contains("[Recording]"))
                subject = subject.Replace("[Recording]", LangHelper.GetString(user.UserInfos.Culture, "MailSubject_Recording", "Enregistrement", ""));

            if (subject.Contains("[NewMessage]"))
                subject = subject.Replace("[NewMessage]", LangHelper.GetString(user.UserInfos.Culture, "MailSubject", "Vous avez un nouveau message vocal", ""));

            if (subject.Contains("[Message]"))
                subject = subject.Replace("[Message]", LangHelper.GetString(user.UserInfos.Culture, "MailSubject_Msg", "Message vocal", ""));

            if ((subject.Contains("[User]")) && (user != null))
                subject = subject.Replace("[User]", FormatContactName(user.Guid, user.Firstname, user.Lastname));

            if (subject.Contains("[NewMissedCall]"))
                subject = subject.Replace("[NewMissedCall]", LangHelper.GetString(user.UserInfos.Culture, "MailMissedCallSubject", "Vous avez reçu un appel en absence", ""));

            // There are three cases. An unknown or masked caller gets MailContent_Of3 plus the
            // unknown-caller phrase and the number, or "****" when there is no number. A name that
            // differs from the number uses MailContent_Of1. A bare number uses MailContent_Of2.
            // For French cultures the space after [of] is removed too, so the default "d'" joins
            // the next word.
            if (subject.Contains("[of]") && subject.Contains("[contact]"))
            {
                if (string.IsNullOrWhiteSpace(remoteContactName) || remoteContactName == "****")
                {
                    string rnn = string.IsNullOrWhiteSpace(remoteContactNumber) ? "****" : remoteContactNumber;
                    if (!string.IsNullOrWhiteSpace(user.UserInfos.Culture) && (user.UserInfos.Culture.Substring(0, 2).ToUpper() == "FR") && subject.IndexOf("[of] ") >= 0)
                        subject = subject.Replace("[of] ", LangHelper.GetString(user.UserInfos.Culture, "MailContent_Of3", "d'", "")).Replace("[contact]", LangHelper.GetString(user.UserInfos.Culture, "MailContent_UnknownCaller", "un correspondant inconnu", "") + " (" + rnn + ")");
                    else
                        subject = subject.Replace("[of]", LangHelper.GetString(user.UserInfos.Culture, "MailContent_Of3", "d'", "")).Replace("[contact]", LangHelper.GetString(user.UserInfos.Culture, "MailContent_UnknownCaller", "un correspondant inconnu", "") + " (" + rnn + ")");
                }
                else if (remoteContactName != remoteContactNumber)
                    subject = subject.Replace("[of]", LangHelper.GetString(user.UserInfos.Culture, "MailContent_Of1", "de", "")).Replace("[contact]", remoteContactName);    
                else
                    subject = subject.Replace("[of]", LangHelper.GetString(user.UserInfos.Culture, "MailContent_Of2", "du", "")).Replace("[contact]", remoteContactNumber);
            }
            else if (subject.Contains("[contact]"))
                subject = subject.Replace("[contact]", remoteContactName);

            // Only the first character is upper-cased, so a subject that starts with a lower-case
            // localized word still reads as a sentence.
            if (!string.IsNullOrWhiteSpace(subject) && (subject.Length > 1))
                subject = subject.Substring(0, 1).ToUpper() + subject.Substring(1, subject.Length - 1);

            return subject;
        }

        /// <summary>
        /// Expands the HTML template with one line per label/value pair and joins the lines without
        /// separators. Returns an empty string when the file is missing, the dictionary is empty or
        /// reading fails; the caller then falls back to plain text.
        /// </summary>
        private string GetHTMLMailText(string userGuid, Dictionary<string, string> dic, string twsVariant)
        {
            var result = string.Empty;
            try
            {
                if (File.Exists(HTMLEMAILDATA))
                {
                    if (dic != null && dic.Count > 0)
                    {
                        var lines = File.ReadAllLines(HTMLEMAILDATA);

                        if (lines != null && lines.Length > 0)
                        {
                            List<string> list = new List<string>(lines);

                            var indexMenu = list.FindIndex(val => val.Contains("[Menu]"));
                            var indexContent = list.FindIndex(val => val.Contains("[Content]"));
                            // When [Menu] and [Content] are on the same line, that line is cloned
                            // once per pair with both tokens filled. With four pairs, four lines
                            // take the place of one.
                            if (indexContent == indexMenu && indexContent >= 0)
                            {
                                List<string> lstNewHTML = new List<string>();
                                string origin = list[indexMenu];
                                foreach (var help in dic)
                                {
                                    lstNewHTML.Add(origin.Replace("[Menu]", help.Key).Replace("[Content]", help.Value));
                                }

                                if (lstNewHTML.Count > 0)
                                {
                                    list.RemoveAt(indexMenu);
                                    list.InsertRange(indexMenu, lstNewHTML);
                                }
                            }
                            else
                            {
                                // Otherwise the [Menu] line and the [Content] line are cloned
                                // separately, keys into the first and values into the second. The
                                // [Content] index is looked up again because inserting the menu
                                // lines shifts the later indexes.
                                if (indexMenu >= 0)
                                {
                                    List<string> lstNewHTML = new List<string>();
                                    string origin = list[indexMenu];
                                    foreach (var help in dic)
                                    {
                                        lstNewHTML.Add(origin.Replace("[Menu]", help.Key));
                                    }

                                    if (lstNewHTML.Count > 0)
                                    {
                                        list.RemoveAt(indexMenu);
                                        list.InsertRange(indexMenu, lstNewHTML);
                                    }
                                }

                                indexContent = list.FindIndex(val => val.Contains("[Content]"));
                                if (indexContent >= 0)
                                {
                                    List<string> lstNewHTML = new List<string>();
                                    string origin = list[indexContent];
                                    foreach (var help in dic)
                                    {
                                        lstNewHTML.Add(origin.Replace("[Content]", help.Value));
                                    }

                                    if (lstNewHTML.Count > 0)
                                    {
                                        list.RemoveAt(indexContent);
                                        list.InsertRange(indexContent, lstNewHTML);
                                    }
                                }
                            }
                            if (list != null && list.Count > 0)
                                list.ForEach(l => result += l);

                            // For the Zenvodor variant the template's fixed colours are swapped
                            // and the image reference becomes cid:zenvodor.png, which
                            // buildMailBeeMessage uses to pick the logo file. These replacements
                            // only apply when the template contains the exact style strings.
                            if(twsVariant.ToUpper() == ETwsVariant.Zenvodor.ToString().ToUpper())
                                result = result.Replace("background-color:#38393B", "background-color:#021828").Replace("background-color:#FFFFFF", "background-color:#DCDCDC").Replace("background-color:#F3F3F3;color:#000000", "background-color:#0E2842;color:#FFFFFF").Replace("cid:tws.png",  "cid:zenvodor.png");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Plain-text form of the same pairs: one tab-indented "label :" line per pair, padded by
        /// GetStringTAB so that the values start near the same tab stop.
        /// </summary>
        private string GetStringText(Dictionary<string, string> dic)
        {
            string result = string.Empty;

            if (dic != null)
            {
                foreach (var help in dic)
                {
                    result += "\t" + help.Key + " :" + GetStringTAB(4, help.Key, 2) + help.Value + "\r\n";
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a two-item array with the subject first and the body second. The body's form
        /// depends on the email type; types other than the four handled leave the body null.
        /// </summary>
        private string[] MakeEmailSubjectAndText(string appGuid, CContact user, EActionEmailType emailType, string remoteContactNumber, string remoteContactName, DateTime date, int duration, bool isHTML = true)
        {
            string twsVariant = CContext.TwsVariant(user.Guid);
            string[] emailSubjectAndText = new string[2];
            emailSubjectAndText[0] = GetSubject(appGuid, user, remoteContactName, remoteContactNumber, emailType);

            switch (emailType)
            {
                case EActionEmailType.Message:
                case EActionEmailType.NewMessage:
                    // The user must have at least one device. When a username is set, it is shown
                    // with the device number in brackets.
                    string device = string.IsNullOrEmpty(user.UserInfos.Username) ? user.Devices[0].Number : user.UserInfos.Username + " (" + user.Devices[0].Number + ")";
                    // A blank remote name, or one made only of '*' characters, is shown as "****".
                    string remoteName = !string.IsNullOrWhiteSpace(remoteContactName) && !remoteContactName.All(c => c == '*') ? remoteContactName : "****";
                    string dstart = LangHelper.GetStringDate(user.UserInfos.Culture, date, user.Guid);
                    string dur = GetStringTime(user.UserInfos.Culture, duration);

                    string device_str = LangHelper.GetString(user.UserInfos.Culture, "MailContent_Device", "Poste", "");
                    string caller_str = LangHelper.GetString(user.UserInfos.Culture, "MailContent_Caller", "Correspondant", "");
                    if (appGuid == CTwsApplicationsGuids.REC)
                        caller_str = LangHelper.GetString(user.UserInfos.Culture, "MailContent_Speaker", "Correspondant", "");
                    string date_str = LangHelper.GetString(user.UserInfos.Culture, "MailContent_Start", "Début", "");
                    string duration_str = LangHelper.GetString(user.UserInfos.Culture, "MailContent_Duration", "Durée", "");

                    // The localized labels are dictionary keys, so they must all differ, or Add
                    // throws.
                    Dictionary<string, string> dicForHTML = new Dictionary<string, string>();
                    dicForHTML.Add(device_str, device);
                    dicForHTML.Add(caller_str, remoteName);
                    dicForHTML.Add(date_str, dstart);
                    dicForHTML.Add(duration_str, dur);

                    if (isHTML)
                    {
                        emailSubjectAndText[1] = GetHTMLMailText(user.Guid, dicForHTML, twsVariant);

                        if (string.IsNullOrEmpty(emailSubjectAndText[1]) == false)
                        {
                            // [TWS] and [Title] are replaced in the whole filled template, so they
                            // also work outside the expanded lines.
                            emailSubjectAndText[1] = emailSubjectAndText[1].Replace("[TWS]", twsVariant);
                            if (appGuid == CTwsApplicationsGuids.REC)
                                emailSubjectAndText[1] = emailSubjectAndText[1].Replace("[Title]", LangHelper.GetString(user.UserInfos.Culture, "MailSubject_Recording", "Enregistrement", ""));
                            else
                                emailSubjectAndText[1] = emailSubjectAndText[1].Replace("[Title]", LangHelper.GetString(user.UserInfos.Culture, "MailSubject_Msg", "Message vocal", ""));
                        }
                    }
                    // Plain text is also used when the HTML template produced nothing. It ends
                    // with a blank line and the localized signature.
                    if (!isHTML || string.IsNullOrEmpty(emailSubjectAndText[1]))
                    {
                        emailSubjectAndText[1] = GetStringText(dicForHTML);
                        emailSubjectAndText[1] += "\r\n";
                        emailSubjectAndText[1] += "\r\n";
                        emailSubjectAndText[1] += LangHelper.GetString(user.UserInfos.Culture, "MailSignature", "Message envoyé par TWS", twsVariant);
                    }

                    break;

                case EActionEmailType.MissedCall:
                case EActionEmailType.NewMissedCall:
                    string strForHTML = "";
                    string body = "[Content]";
                    if (isHTML)
                        body = File.ReadAllText(HTMLEMAILDATA_NOANSWER);

                    if (emailType == EActionEmailType.NewMissedCall)
                        strForHTML = LangHelper.GetString(user.UserInfos.Culture, "MailContent_MissedCallWithoutMsg", "a essayé de vous joindre sans laisser de message le", "");
                    else if (emailType == EActionEmailType.MissedCall)
                        strForHTML = LangHelper.GetString(user.UserInfos.Culture, "MailContent_MissedCall", "a essayé de vous joindre le", "");
                    string caller_date = LangHelper.GetStringDate(user.UserInfos.Culture, date, user.Guid);
                    string caller_at = LangHelper.GetString(user.UserInfos.Culture, "RulesAt", "à", "");
                    // The localized date string is split on spaces. The first token is taken as
                    // the day part. The second token, plus a third when present (such as an AM/PM
                    // marker), is taken as the time part, so the string must contain at least one
                    // space.
                    string caller_ddate = caller_date.Split(" ".ToCharArray())[0];
                    string caller_hdate;
                    if (caller_date.Split(" ".ToCharArray()).Length > 2)
                        caller_hdate = caller_date.Split(" ".ToCharArray())[1] + " " + caller_date.Split(" ".ToCharArray())[2];
                    else
                        caller_hdate = caller_date.Split(" ".ToCharArray())[1];
                    string remoteNumber = string.IsNullOrWhiteSpace(remoteContactNumber) ? "****" : remoteContactNumber;
                    // An unknown caller is written as the unknown-caller phrase followed by the
                    // number in brackets. The first letter is capitalized because the sentence
                    // starts with this name.
                    string remoteName2 = !string.IsNullOrWhiteSpace(remoteContactName) && !remoteContactName.All(c => c == '*') ? remoteContactName : LangHelper.GetString(user.UserInfos.Culture, "MailContent_UnknownCaller", "un correspondant inconnu", "") + " (" + remoteNumber + ")";
                    remoteName2 = remoteName2.Substring(0, 1).ToUpper() + remoteName2.Substring(1);
                    body = body.Replace("[Content]", remoteName2 + " " + strForHTML + " " + caller_ddate + " " + caller_at + " " + caller_hdate + ".");
                    if (!isHTML)
                        body += "\r\n" + "\r\n";
                    string signature = LangHelper.GetString(user.UserInfos.Culture, "MailSignature", "Message envoyé par TWS", twsVariant);
                    // In HTML, when the template references cid:tws.png at an index above 0, the
                    // signature is cut just before the first occurrence of the variant name, so
                    // the signature must contain that name. Otherwise the full signature replaces
                    // [MailSignature]. Plain text appends the signature after a blank line.
                    body = isHTML ? (body.IndexOf("cid:tws.png") > 0 ? body.Replace("[MailSignature]", signature.Substring(0, signature.IndexOf(twsVariant))) : body.Replace("[MailSignature]", signature)) : body + signature;
                    if (twsVariant.ToUpper() == ETwsVariant.Zenvodor.ToString().ToUpper())
                        body = body.Replace("cid:tws.png", "cid:zenvodor.png");
                    emailSubjectAndText[1] = body;

                    break;
            }

            return emailSubjectAndText;
        }

        #endregion

        #region Send Email
        #region MailBee
        /// <summary>
        /// Builds the mail bee message.
        /// http://www.afterlogic.com/mailbee-net/examples/4 : HTML Email with embedded image
        /// </summary>
        private MailMessage buildMailBeeMessage(string userGuid, string emailFrom, string contactNameFrom, string emailTo, string contactNameTo, string subject, string text, string fileName = "", bool isHTML = true)
        {
            // Returns null unless the sender, the recipients and the subject are all non-blank. A
            // blank sender is first replaced by the configured EmailFrom.
            MailMessage msg = null;

            if (string.IsNullOrWhiteSpace(emailFrom))
            {
                emailFrom = GetEmailFromParameter(userGuid);
            }
            if ((!string.IsNullOrWhiteSpace(emailFrom)) && (!string.IsNullOrWhiteSpace(emailTo)) && (!string.IsNullOrWhiteSpace(subject)))
            {
                // Recipients and names are ';'-separated lists paired by position. "a@x;b@y" with
                // names "A" gives A for the first address and a bare second address. With a single
                // address, the whole name string is its display name.
                string[] tabEmailTo    = emailTo.Split(";".ToArray());
                string[] tabContactTo = contactNameTo.Split(";".ToArray());

                msg = new MailMessage();
                if (string.IsNullOrWhiteSpace(contactNameFrom))
                    msg.From = new EmailAddress(emailFrom);
                else
                    msg.From = new EmailAddress(emailFrom, contactNameFrom);

                if (tabEmailTo.Count() == 1)
                {
                    if (string.IsNullOrWhiteSpace(contactNameTo))
                        msg.To.Add(new EmailAddress(emailTo));
                    else
                        msg.To.Add(new EmailAddress(emailTo, contactNameTo));
                }
                else
                {
                    int i = 0;
                    foreach (string emt in tabEmailTo)
                    {
                        if (i < tabContactTo.Count())
                            msg.To.Add(new EmailAddress(tabEmailTo[i], tabContactTo[i]));
                        else
                            msg.To.Add(new EmailAddress(tabEmailTo[i]));
                        i++;
                    }
                }
                
                msg.Subject = subject;

                if (isHTML)
                {
                    // HTML mails carry a fixed plain-text alternative. In plain mails, every
                    // "<...>" run is stripped from the text.
                    msg.BodyHtmlText = text;
                    msg.BodyPlainText = "This is an HTML email.";
                }
                else
                {
                    msg.BodyPlainText = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "");
                }

                // Attach a file to an e-mail message
                if (!string.IsNullOrWhiteSpace(fileName) && (fileName.Length > 4))
                    msg.Attachments.Add(fileName); 

                // attachement embedded
                if (isHTML)
                {
                    // At most one logo is attached: the default one when the body references
                    // cid:tws.png, otherwise the Zenvodor one when that reference is present.
                    if (text.IndexOf("src=\"cid:tws.png\"") >= 0)
                        msg.Attachments.Add(HTMLEMAILIMG);
                    else if (text.IndexOf("src=\"cid:zenvodor.png\"") >= 0)
                        msg.Attachments.Add(HTMLEMAILIMG.Replace("tws.png", "zenvodor.png"));
                }
            }

            return msg;
            
        }

        /// <summary>
        /// Reads the user's server, port and credentials and makes a first attempt; isLooping false
        /// leaves one retry available.
        /// </summary>
        private EError SendEmailToSmtp(string userGuid, MailMessage msg, bool isLooping)
        {
            string smtpServer = string.Empty;
            string smtpUser = string.Empty;
            string smtpPass = string.Empty;
            int smtpPort = 25;

            smtpServer = GetSMTPServerParameter(userGuid);
            smtpPort = GetSMTPServerPortParameter(userGuid);
            smtpUser = GetSMTPAuthUserNameParameter(userGuid);
            smtpPass = GetSMTPAuthPasswordParameter(userGuid);

            return SendEmailToSmtp(smtpServer, smtpPort, smtpUser, smtpPass, msg, isLooping, false, string.Empty);
        }

        /// <summary>
        /// Sends with at most one retry. A first attempt that fails or throws calls this method
        /// once more with isLooping true, and that second call never recurses. The result is
        /// NoError, ErrorSendEmail or Failed from the last attempt.
        /// </summary>
        private EError SendEmailToSmtp(string smtpServer, int smtpPort, string smtpUser, string smtpPass, MailMessage msg, bool isLooping, bool isCopyToSend, string userEmail)
        {
            Smtp smtp = null;
            SmtpServer mg = null;
            EError res = EError.NoError;

            try
            {
                Smtp.LicenseKey = "YOUR_MAILBEE_LICENSE_KEY";

                smtp = new Smtp();

                // Adds the SMTP servers into Smtp collection.
                if (string.IsNullOrWhiteSpace(smtpUser))
                {
                    // Without a user name, the connection upgrades with STARTTLS when offered and
                    // no login is made. With a user name, SASL LOGIN, PLAIN or EXTERNAL may be
                    // used.
                    mg = new SmtpServer(smtpServer, smtpPort, SslStartupMode.UseStartTlsIfSupported);
                    smtp.SmtpServers.Add(mg);
                }
                else
                {
                    mg = smtp.SmtpServers.Add(smtpServer, smtpUser, smtpPass);
                    mg.Port = smtpPort;
                    mg.AuthMethods = AuthenticationMethods.SaslLogin | AuthenticationMethods.SaslPlain | AuthenticationMethods.SaslExternal;
                }
                if (isLooping)
                {
                    // On the retry the extended SMTP options are cleared for the second attempt.
                    mg.SmtpOptions = ExtendedSmtpOptions.Null;
                }
                // Assigns the built message to the SMTP object.
                smtp.Message = msg;
                // sets the authentication options
                mg.AuthOptions = AuthenticationOptions.AllowTextCredentials | AuthenticationOptions.PreAuthenticate;

                // A blind copy goes to userEmail only when requested. The user-based overload
                // always passes false.
                if (isCopyToSend && !string.IsNullOrWhiteSpace(userEmail))
                    smtp.Bcc.Add(new EmailAddress(userEmail));

                ClTrace.WriteLine("(smtpServer={3}@{0}:{4}, isLooping={1}, send a copy={2})", smtpServer, isLooping, isCopyToSend, smtpUser, smtpPort);

                // Submits the message to a remote (or local) SMTP server for delivery to the recipient's mailbox.
                if (smtp.Send() == false)
                    res = EError.ErrorSendEmail;

                if ((res != EError.NoError) && (isLooping == false))
                    res = SendEmailToSmtp(smtpServer, smtpPort, smtpUser, smtpPass, msg, true, isCopyToSend, userEmail);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                res = EError.Failed;
                if (isLooping == false)
                    res = SendEmailToSmtp(smtpServer, smtpPort, smtpUser, smtpPass, msg, true, isCopyToSend, userEmail);
            }

            return res;
        }

        /// <summary>
        /// Builds the message and sends it. When mailGuid is given, it becomes the Message-ID.
        /// Exceptions are logged and reported as Failed.
        /// </summary>
        private EError SendEmailWithoutSaving(string userGuid, string emailFrom, string contactNameFrom, string emailTo, string contactNameTo, string subject, string text, string fileAttachment, string mailGuid, bool isHTML = false)
        {
            MailMessage msg = null;

            try
            {
                msg = buildMailBeeMessage(userGuid, emailFrom, contactNameFrom, emailTo, contactNameTo, subject, text, fileAttachment, isHTML);
                if (!string.IsNullOrWhiteSpace(mailGuid))
                    msg.MessageID = mailGuid;

                return SendEmailToSmtp(userGuid, msg, false);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return EError.Failed;
            }
        }

        #endregion

        /// <summary>
        /// Plain-text send with no Message-ID override. The attachment path is only attached when
        /// it is longer than four characters.
        /// </summary>
        public EError SendEmail(string userGuid, string emailFrom, string contactNameFrom, string emailTo, string contactNameTo, string subject, string text, string fileAttachmentPath = "")
        {
            return SendEmailWithoutSaving(userGuid, emailFrom, contactNameFrom, emailTo, contactNameTo, subject, text, fileAttachmentPath, "", false);
        }

        /// <summary>
        /// Resolves the user and the application guid from its short name; if either is missing,
        /// the result is WrongParameters. The remote party is known only by its number, so its name
        /// is resolved through the contacts.
        /// </summary>
        public EError SendEmailAndFileForApplication(string appShortName, string userGuid, EActionEmailType emailType, string remoteNumber, DateTime dateStart, int mediaDuration, string mediaFilePath)
        {
            CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
            string appGuid = CTwsApplicationsGuids.Get(appShortName);
            
            if (!string.IsNullOrWhiteSpace(appGuid) && (user != null))
                return SendApplicationEMail(appGuid, user, emailType, null, "", remoteNumber, dateStart, mediaDuration, mediaFilePath, "");
            return EError.WrongParameters;
        }

        public EError SendEmailForNoAnswerCall(string userGuid, string remotePersonGuid, string remoteInfoDisplay, string remoteNumber, DateTime dateStart)
        {
            CContact user = null;
            CContact remotePerson = null;

            ClTrace.WriteLine("userGuid=" + userGuid + " - remotePersonGuid=" + remotePersonGuid + " - remoteInfoDisplay=" + remoteInfoDisplay + " - remoteNumber=" + remoteNumber + " - dateStart=" + dateStart.ToLongTimeString());

            user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
            
            // The remote contact is fetched only when its guid is given and there is a display
            // text or a number to show.
            if ((!string.IsNullOrEmpty(remoteInfoDisplay) || !string.IsNullOrEmpty(remoteNumber)) && !string.IsNullOrEmpty(remotePersonGuid))
                remotePerson = CContext.Controllers.Contacts.GetPerson(userGuid, remotePersonGuid);
                
            if (user != null)
            {
                // The email is sent on a background task, and this method returns NoError at once;
                // the task's EError result is not observed. An empty application guid is enough
                // here because missed-call subjects do not depend on the application.
                Task.Factory.StartNew(p => SendApplicationEMail(p as Tuple<string, CContact, EActionEmailType, CContact, string, string, DateTime>),
                                         Tuple.Create("", user, EActionEmailType.MissedCall, remotePerson, remoteInfoDisplay, remoteNumber, dateStart));
                return EError.NoError;
            }
            return EError.WrongParameters;
        }

        /// <summary>
        /// Unpacks the tuple passed by the background task. A duration of 0 and no attachment fit a
        /// missed call.
        /// </summary>
        private EError SendApplicationEMail(Tuple<string, CContact, EActionEmailType, CContact, string, string, DateTime> tuple)
        {
            return SendApplicationEMail(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5, tuple.Item6, tuple.Item7, 0, "");
        }

        /// <summary>
        /// The user's first email address is the only recipient, shown with the user's own name.
        /// The remote party's name feeds the subject and the body. The sender name stays empty, so
        /// From carries only the address.
        /// </summary>
        private EError SendApplicationEMail(string appGuid, CContact twsUser, EActionEmailType emailType, CContact remotePerson, string remoteInfoDisplay, string remoteContactNumber, DateTime dateStart, int mediaDuration, string mediaFilePath, string mailGuid = "")
        {
            EError res = EError.NoError;
            string[] emailSubjectAndText;
            string emailFrom = string.Empty;
            string contactFrom = string.Empty;
            string emailTo = string.Empty;
            string contactTo = string.Empty;
            string contactTo2 = string.Empty;
            bool isHTML = true;
            
            try
            {
                ClTrace.WriteLine("start");
                if (twsUser != null)
                {
                    emailFrom = GetEmailFromParameter(twsUser.Guid);
                    if ((twsUser.Emails != null) && (twsUser.Emails.Count > 0))
                    {
                        emailTo = twsUser.Emails[0].Value;
                        contactTo2 = GetContactNameForEmail(twsUser.DomainGuid, twsUser.Guid, "", "", twsUser);
                    }
                    ClTrace.WriteLine("emailFrom=" + emailFrom + " - emailTo=" + emailTo + " - contactNameTo=" + contactTo2);
                    if ((string.IsNullOrWhiteSpace(emailFrom) == false) && (string.IsNullOrWhiteSpace(emailTo) == false))
                    {
                        // The HTML/plain choice is read once here, and the same flag drives both
                        // the body building and the message building.
                        isHTML = GetEmailFormatHTMLParameter(twsUser.Guid);
                        contactTo = GetContactNameForEmail(twsUser.DomainGuid, twsUser.Guid, remoteInfoDisplay, remoteContactNumber, remotePerson);
                        emailSubjectAndText = MakeEmailSubjectAndText(appGuid, twsUser, emailType, remoteContactNumber, contactTo, dateStart, mediaDuration, isHTML);
                        res = SendEmailWithoutSaving(twsUser.Guid, emailFrom, contactFrom, emailTo, contactTo2, emailSubjectAndText[0], emailSubjectAndText[1], mediaFilePath, mailGuid, isHTML);
                    }
                    else
                        res = EError.WrongParameters;
                    ClTrace.WriteLine("({0}, user={1}, emailFrom ={2}, contactFrom ={3}, emailTo ={4}, contactTo ={5}, File ={6}) - res = {7}", appGuid, twsUser.Guid, emailFrom, contactFrom, emailTo, contactTo2, mediaFilePath, res.ToString());
                }
                else
                    res = EError.UserNotFound;
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
                res = EError.Failed;
            }
            return res;

        }
        #endregion
        #region .net
        /// <summary>
        /// Builds the MAL net message.
        /// </summary>
        /// <param name="emailFrom">The email from.</param>
        /// <param name="contactNameFrom">The contact name from.</param>
        /// <param name="emailTo">The email to.</param>
        /// <param name="contactNameTo">The contact name to.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private System.Net.Mail.MailMessage buildMALNetMessage(string emailFrom, string contactNameFrom, string emailTo, string contactNameTo, string subject, string text, string fileName = "")
        {
            System.Net.Mail.MailMessage msg = null;

            if ((string.IsNullOrWhiteSpace(emailFrom) == false) && (string.IsNullOrWhiteSpace(emailTo) == false) && (string.IsNullOrWhiteSpace(subject) == false))
            {
                msg = new System.Net.Mail.MailMessage();
                if (string.IsNullOrWhiteSpace(contactNameFrom))
                    msg.From = new System.Net.Mail.MailAddress(emailFrom);
                else
                    msg.From = new System.Net.Mail.MailAddress(emailFrom, contactNameFrom);

                if (string.IsNullOrWhiteSpace(contactNameTo))
                    msg.To.Add(new System.Net.Mail.MailAddress(emailTo));
                else
                    msg.To.Add(new System.Net.Mail.MailAddress(emailTo, contactNameTo));

                msg.Subject = subject;

                // Attach a file to an e-mail message
                if (!String.IsNullOrWhiteSpace(fileName) && (fileName.Length > 4))
                {
                    // Create  the file attachment for this e-mail message.
                    if (CTools.IsExtInFileName(fileName, ".mp3"))
                    {
                        msg.Attachments.Add(new System.Net.Mail.Attachment(fileName, "audio/mpeg"));
                    }
                    else
                        if (CTools.IsExtInFileName(fileName, ".wav"))
                        {
                            msg.Attachments.Add(new System.Net.Mail.Attachment(fileName, "audio/x-wav"));
                        }
                }
                msg.Body = text;
                msg.IsBodyHtml = false;
            }

            return msg;
        }
        #endregion
        #region Mailbox
        private void addEmailToSentItems(CContact user, MailMessage mail)
        {
        }
        #endregion

        #region SMS

        /// <summary>
        /// Fills the configurable reply-code template with the localized instruction and the code.
        /// SendSms passes the code with a leading '@', which is the form GetReplyCodeFromSMS
        /// expects at the start of an answer.
        /// </summary>
        private static string GetReplySMSText(CContact user, string answercode)
        {
            return CContext.Controllers.Parameters.GetValue("SMSReplyCodeText", "[ReplyCodeText] [ReplyCode]", user.Guid, "TWS-CAL")
                                                  .Replace("[ReplyCodeText]", LangHelper.GetString(user.UserInfos.Culture, "SMS_ReplyCodeText", "Utilisez ce code suivi de votre message pour répondre :", ""))
                                                  .Replace("[ReplyCode]", answercode);
        }

        /// <summary>
        /// Text of the automatic reply to an SMS without a usable code. No user is known at that
        /// point, so the parameter is read at domain level and the text is localized in the
        /// installed UI culture.
        /// </summary>
        private static string GetRejectSMSText(string domainGuid)
        {
            return CContext.Controllers.Parameters.GetValue("SMSNoCodeText", "[NoCodeText]", domainGuid, "TWS-CAL")
                                                  .Replace("[NoCodeText]", LangHelper.GetString(CultureInfo.InstalledUICulture.Name, "SMS_NoCodeText", "Code erroné ou introuvable dans votre réponse. Le destinataire ne recevra pas ce message.", ""));
        }

        /// <summary>
        /// Reply-code lifetime in days, default 0. Its meaning differs in GetLastDocumentWithCode,
        /// GetLastDocumentWithDelay and GenerateSMSAnswerCode.
        /// </summary>
        private static int GetSMSCodeExpirationDayDuration(string domainGuid)
        {
            return CContext.Controllers.Parameters.GetValue<int>("SMSCodeExpirationDuration", 0, domainGuid, "TWS-CAL");
        }

        /// <summary>
        /// Length of generated codes, default 3. Generate and GetReplyCodeFromSMS read the same
        /// value, so codes match.
        /// </summary>
        private static int GetSMSCodeSize(string domainGuid)
        {
            return CContext.Controllers.Parameters.GetValue<int>("SMSCodeSize", 3, domainGuid, "TWS-CAL");
        }

        /// <summary>
        /// Finds the most recently sent SMS carrying the code, then applies the expiry. With 0, the
        /// code stays valid only until some received SMS carries it. With 9999 or a negative value
        /// it never expires. With N days, a send at least N days old is invalid. Returns the sent
        /// document or null.
        /// </summary>
        private CDocument GetLastDocumentWithCode( string domainGuid, string codeSMS)
        {
            CDocument lc_doc = null;

            CDocument res = CContext.Database.Queryable<CDocument>()
                                    .Where(d => d.ActionType == EActionType.SMS && d.Sms != null && d.Sms.answerCode == codeSMS && d.Sms.direction == ESMSDirectionType.Send)
                                    .OrderByDescending(d=> d.Sms.sentOn)
                                    .FirstOrDefault();

            if(res != null)
            {
                int ExpDays = GetSMSCodeExpirationDayDuration(domainGuid);
                lc_doc = res;
                if (ExpDays == 0)
                {
                    res = CContext.Database.Queryable<CDocument>()
                                    .Where(d => d.ActionType == EActionType.SMS && d.Sms != null && d.Sms.answerCode == codeSMS && d.Sms.direction == ESMSDirectionType.Receive)
                                    .OrderByDescending(d => d.Sms.sentOn)
                                    .FirstOrDefault();
                    if ((res != null))
                        lc_doc = null;
                }
                else if ((ExpDays != 9999) && (ExpDays > 0))
                {
                    if ((DateTime.Now - lc_doc.Sms.sentOn).TotalDays >= ExpDays ) 
                        lc_doc = null;
                }
            }

            return lc_doc;
        }

        /// <summary>
        /// Links an SMS without a code to a recent dialogue. It finds the last SMS received from
        /// the same number that carried a code. That SMS is returned only if it arrived less than
        /// codeDialogDelay minutes ago and is within the expiry days. With expiry 0 the day test
        /// never passes; a negative expiry skips the test.
        /// </summary>
        private CDocument GetLastDocumentWithDelay(string domainGuid, string number, int codeDialogDelay)
        {
            CDocument lc_doc = null;

            // The number goes through both normalizations so that it has the same form as the
            // ToPhone stored by ReceiveSms.
            string nber = CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(domainGuid, number);
            nber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, nber);
            CDocument res = CContext.Database.Queryable<CDocument>()
                                    .Where(d => d.ActionType == EActionType.SMS && d.Sms != null && d.ToPhone == nber && d.Sms.direction == ESMSDirectionType.Receive && d.Sms.answerCode != "" && d.Sms.answerCode != null)
                                    .OrderByDescending(d => d.Sms.sentOn)
                                    .FirstOrDefault();

            if (res != null && codeDialogDelay > 0)
            {
                if ((DateTime.Now - res.Sms.sentOn).TotalMinutes < codeDialogDelay)
                {
                    int ExpDays = GetSMSCodeExpirationDayDuration(domainGuid);
                    if (ExpDays < 0 || (DateTime.Now - res.Sms.sentOn).TotalDays < ExpDays)
                        lc_doc = res;
                }
            }

            return lc_doc;
        }

        private bool IsRejectSMSAlreadySend(string domainGuid)
        {
            DateTime dtnow = DateTime.Now;
            return CContext.Database.Queryable<CDocument>().Any(d => d.ActionType == EActionType.SMS && d.Sms != null && d.Sms.direction == ESMSDirectionType.Receive
                                                          && (d.Sms.sentOn - dtnow).TotalHours >= 24
                                                          && d.Sms.statusCode == EStatusCode.NCR.ToString());
        }

        /// <summary>
        /// Wraps the text with the SMSPrefix and SMSSuffix parameters, read for the user or else
        /// the domain. Escaped backslash-r backslash-n pairs in the parameters become line breaks.
        /// With a user, [Firstname] and [Lastname] are filled in the prefix and suffix. Without a
        /// user, the prefix and suffix are only added when the text itself contains one of these
        /// placeholders.
        /// </summary>
        private string GetSMSTextWithPrefixOrSuffix(string text, CContact user, string domainGuid = "")
        {
            string newText = text;
            string guid = user != null ? user.Guid : domainGuid;

            string prefix = CContext.Controllers.Parameters.GetValue("SMSPrefix", "", guid, "TWS-CAL");
            string suffix = CContext.Controllers.Parameters.GetValue("SMSSuffix", "", guid, "TWS-CAL");

            if (!string.IsNullOrEmpty(prefix))
            {
                prefix = prefix.Replace("\\r\\n", "\r\n");
                if (user != null)
                    newText = prefix.Replace("[Firstname]", user.Firstname).Replace("[Lastname]", user.Lastname) + " " + newText;
                else if(newText.IndexOf("[Firstname]") >= 0 || newText.IndexOf("[Lastname]") >= 0)
                    newText = prefix + " " + newText;
            }
            if (!string.IsNullOrEmpty(suffix))
            {
                suffix = suffix.Replace("\\r\\n", "\r\n");
                if (user != null)
                    newText = newText + " " + suffix.Replace("[Firstname]", user.Firstname).Replace("[Lastname]", user.Lastname);
                else if(newText.IndexOf("[Firstname]") >= 0 || newText.IndexOf("[Lastname]") >= 0)
                    newText = newText + " " + suffix;
            }

            return newText;
        }

        /// <summary>
        /// Sends an SMS for the token's user and records it as a document: a new root document when
        /// documentGuid is empty, otherwise a child of an existing one. An unknown SMSReject or
        /// SMSSendingCode value makes Enum.Parse throw, which ends with ErrorMessage set. When no
        /// user matches the token, the result comes back empty.
        /// </summary>
        public CResult<CDocument> SendSms(string tokenGuid, string guidContact, string documentGuid, string phoneNbr, string subject, string message, EActionPublicStatus publicStatus)
        {
            CResult<CDocument> res = new CResult<CDocument>();

            try
            {
                CContact user = CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);
                if (user != null)
                {
                    string contactPhone = phoneNbr;

                    CLogger.Info("user={0}, contactPhone={1}", user.Firstname, phoneNbr);

                    string rmode = CContext.Controllers.Parameters.GetValue("SMSReject", "ReceiveButReplyIfNoCode", user.Guid, "TWS-CAL"); //RejectAndReplyIfNoCode - RejectIfNoCode - ReceiveButReplyIfNoCode
                    string SendingCodeSMS = CContext.Controllers.Parameters.GetValue("SMSSendingCode", "SendInSMS", user.Guid, "TWS-CAL");
                    ERejectSMSType Rmode = (ERejectSMSType)Enum.Parse(typeof(ERejectSMSType), rmode);
                    ESendingCodeSMS SendingCode = (ESendingCodeSMS)Enum.Parse(typeof(ESendingCodeSMS), SendingCodeSMS);

                    // The first SMS provider of the user's domain is used.
                    CSmsProvider smsserver = CContext.Database.Queryable<CSmsProvider>().FirstOrDefault(u => u.DomainGuid == user.DomainGuid);

                    if (smsserver != null)
                    {
                        SMS.SMSData smsData = new SMS.SMSData();
                        string answercode = "";
                        string replySMSText = "";
                        CContact contactPerson = null;
                        bool newCode = false;
                        bool newSMS = false;

                        smsData.host = smsserver.Host;
                        smsData.mobileNumbers = new string[1];

                        // The provider gets the number in SMS form, while contactPhone is
                        // normalized to caller form for storage and code lookup.
                        smsData.mobileNumbers[0] = CContext.Controllers.DialingPlan.NormlizeNumberForSms(user.DomainGuid, phoneNbr);

                        smsData.textContent = message.Trim();
                        if (!string.IsNullOrEmpty(subject))
                            smsData.textContent = subject.Trim() + " : " + smsData.textContent;

                        smsData.password = CHelps.Uncrypt(smsserver.Password);
                        smsData.username = smsserver.Username;

                        contactPhone = CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(smsserver.DomainGuid, contactPhone);
                        contactPhone = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(smsserver.DomainGuid, contactPhone);

                        // SendSMSOnly mode uses no code. Otherwise the last valid code for this
                        // user and number is reused or a fresh one is made, and newCode tells
                        // which happened.
                        if (Rmode != ERejectSMSType.SendSMSOnly)
                            answercode = GenerateSMSAnswerCode(user, smsData, contactPhone, ref newCode);

                        if (!string.IsNullOrEmpty(answercode))
                        {
                            replySMSText = GetReplySMSText(user, "@" + answercode);
                            
                            // By mode: SendInSMS appends the reply text every time, and SendNewSMS
                            // sends it separately every time. SendInSMSOnce and SendNewSMSOnce do
                            // so only when the code is new.
                            if( newCode  || SendingCode == ESendingCodeSMS.SendInSMS ||  SendingCode == ESendingCodeSMS.SendNewSMS)
                            {
                               
                                if(SendingCode == ESendingCodeSMS.SendInSMS || SendingCode == ESendingCodeSMS.SendInSMSOnce)
                                {
                                    smsData.textContent = smsData.textContent + "\r\n" + replySMSText;
                                }
                                else if (SendingCode == ESendingCodeSMS.SendNewSMS || SendingCode == ESendingCodeSMS.SendNewSMSOnce)
                                {
                                    newSMS = true;
                                }                                
                            }
                        }

                        // The prefix and suffix are applied after the reply text is appended, so
                        // they wrap it too.
                        smsData.textContent = GetSMSTextWithPrefixOrSuffix(smsData.textContent, user);

                        CSMSController smscontroller = GetSMSController(smsserver);
                        if (smscontroller != null)
                        {
                            if (smscontroller.SendSMS(smsData).Ok)
                            {
                                if (newSMS)
                                {
                                    // The separate reply-code SMS is sent from a background task
                                    // after two seconds, with its own prefix and suffix, and its
                                    // result is not checked.
                                    Task.Factory.StartNew(() =>
                                    {
                                        Thread.Sleep(2000);//To be sure not to be reject by smsserver if same text is send again

                                        smscontroller.SendSMS(new SMSData() { host = smsData.host, mobileNumbers = smsData.mobileNumbers, textContent = GetSMSTextWithPrefixOrSuffix(replySMSText, user), username = smsData.username, password = smsData.password });
                                    }
                                    );
                                }                                

                                // Nothing below runs unless the provider reports success, so a
                                // failed send stores no document.
                                contactPerson = CContext.Controllers.Contacts.GetPerson(user.Guid, guidContact);

                                CSMS sms = new CSMS();
                                sms.sentOn = DateTime.Now;
                                sms.ToNumber = contactPhone;
                                sms.smsId = smsData.smsid;
                                sms.statusCode = smsData.statuscode;
                                sms.answerCode = answercode;

                                CDocument doc = new CDocument();
                                doc.OwnerGuid = user.Guid;
                                doc.OwnerFirstName = user.Firstname;
                                doc.OwnerLastName = user.Lastname;
                                doc.OwnerPicture = user.Picture;
                                doc.CreateOn = DateTime.Now;
                                doc.ActionType = EActionType.SMS;
                                doc.Subject = subject;
                                doc.Text = message.Trim();
                                doc.ToGuid = guidContact;
                                doc.ToPhone = sms.ToNumber;
                                if (contactPerson != null)
                                {
                                    doc.ToLastName = contactPerson.Lastname;
                                    doc.ToFirstName = contactPerson.Firstname;
                                    doc.ToPicture = contactPerson.Picture;
                                }
                                doc.Sms = sms;

                                doc.Acls = new List<string>();
                                doc.Acls.Add(user.Guid);

                                // A new root document is saved and notified. When
                                // SMSCreateDocForOtherUsers is set for a recipient who is a user,
                                // a mirrored copy is also saved: owner and recipient are swapped,
                                // it is marked as received, and only that user can see it.
                                if (string.IsNullOrEmpty(documentGuid))
                                {
                                    res = CContext.Database.Save(doc);

                                    CNotification notif = CContext.Controllers.Notifications.CreateNotificationFromDocument(doc, null);
                                    CContext.Controllers.Notifications.SendNotification(notif);

                                    if (contactPerson != null && contactPerson.IsUser && CContext.Controllers.Parameters.GetValue<bool>("SMSCreateDocForOtherUsers", false, contactPerson.Guid, "TWS-CAL"))
                                    {
                                        //Reinitialiser pour :  l'autre user en recepteur
                                        CDocument dropDoc = CTools.CopyRecursive<CDocument, CDocument>(doc);
                                        dropDoc.Guid = "";
                                        dropDoc.OwnerGuid = doc.ToGuid;
                                        dropDoc.OwnerFirstName = doc.ToFirstName;
                                        dropDoc.OwnerLastName = doc.ToLastName;
                                        dropDoc.OwnerPicture = doc.ToPicture;
                                        dropDoc.ToGuid = doc.OwnerGuid;
                                        dropDoc.ToFirstName = doc.OwnerFirstName;
                                        dropDoc.ToLastName = doc.OwnerLastName;
                                        dropDoc.ToPicture = doc.OwnerPicture;
                                        dropDoc.ToPhone = "";

                                        dropDoc.Sms.direction = ESMSDirectionType.Receive;
                                        dropDoc.Acls = new List<string> { contactPerson.Guid };

                                        CContext.Database.Save(dropDoc);
                                    }

                                    res.Result = doc;
                                }
                                else
                                {
                                    // Otherwise the SMS joins an existing thread. It becomes a
                                    // child of the given document, takes its RootGuid, and is
                                    // saved with the parent. The result holds the parent.
                                    CDocument mainDoc;
                                    mainDoc = CContext.Database.Queryable<CDocument>().Where(d => d.Guid == documentGuid).FirstOrDefault();
                                    if (mainDoc != null)
                                    {
                                            if(mainDoc.ChildDocuments == null)
                                                mainDoc.ChildDocuments = new List<CDocument>();
                                            mainDoc.ChildDocuments.Add(doc);
                                            doc.RootGuid = mainDoc.RootGuid;
                                            
                                            CContext.Database.Save(mainDoc);

                                            CNotification notif = CContext.Controllers.Notifications.CreateNotificationFromDocument(doc, mainDoc.RootGuid);
                                            CContext.Controllers.Notifications.SendNotification(notif);

                                            res.Result = mainDoc;
                                    }
                                }
                            }
                        }
                        else
                            res.ErrorMessage = "SMS Provider not found";
                    }
                    else
                        res.ErrorMessage = "SMS Sent from server failed";
                }
            }
            catch (Exception e)
            {
                res.ErrorMessage = e.Message;
            }
            return res;
        }

        /// <summary>
        /// Reuses the newest code this user already sent to this number if it has not expired. With
        /// expiry N of 0 or more, sends at least N days old are skipped, so 0 skips them all and
        /// always forces a new code. A negative expiry accepts any age. If nothing is reused, codes
        /// are drawn until one is used by no SMS document, and newCode is set.
        /// </summary>
        private string GenerateSMSAnswerCode(CContact user, SMS.SMSData smsData, string phoneNumber, ref bool newCode)
        {
            string answerCode = "";

            if (user != null && smsData != null)
            {
                List<CSMS> SendingSMS = CContext.Database.Queryable<CDocument>()
                                                                .Where(d => d.ActionType == EActionType.SMS && d.OwnerGuid == user.Guid && d.Sms != null && d.Sms.ToNumber == phoneNumber && d.Sms.direction == ESMSDirectionType.Send)
                                                                .Select(d => d.Sms)
                                                                .OrderByDescending(s => s.sentOn)
                                                                .ToList();
                int ExpDays = GetSMSCodeExpirationDayDuration(user.DomainGuid);
                for (int i = 0; i < SendingSMS.Count; i++)
                {
                    if (ExpDays > -1)
                    {
                        if ((DateTime.Now - SendingSMS[i].sentOn).TotalDays >= ExpDays)
                            continue;
                    }
                    if (!string.IsNullOrEmpty(SendingSMS[i].answerCode.Trim()))
                    {
                        answerCode = SendingSMS[i].answerCode.Trim();
                        break;
                    }
                }

                if (string.IsNullOrEmpty(answerCode))
                {
                    bool Isnew = true;
                    // Repeats until the drawn code matches no stored SMS. With the default size 3
                    // there are 36^3 = 46656 possible codes.
                    while (Isnew)
                    {
                        if (Isnew)
                            answerCode = Generate(user.DomainGuid);
                        Isnew = CContext.Database.Queryable<CDocument>().Any(d => d.ActionType == EActionType.SMS && d.Sms != null && d.Sms.answerCode == answerCode);
                    }
                    newCode = true;
                }
            }
            return answerCode;
        }

        /// <summary>
        /// Builds a code of GetSMSCodeSize characters, each drawn evenly from the 26 lower-case
        /// letters and 10 digits. These are the characters GetReplyCodeFromSMS accepts.
        /// </summary>
        public string Generate(string domainGuid)
        {
            string text = "abcdefghijklmnopqrstuvwxyz0123456789";
            String rand = "";
            int charSize = GetSMSCodeSize(domainGuid);
            for (int i = 0; i < charSize; i++)
            {
                int n = NextRandomIndex(text.Length);
                rand += text[n];
            }
            return rand;
        }

        /// <summary>
        /// Returns an unbiased index in [0, max). Four-byte values at or above the largest multiple
        /// of max are redrawn. For max 36, uint.MaxValue % 36 = 3, so limit = 4294967292 and only
        /// the top 4 values are rejected; the rest map evenly onto the 36 indexes. max must be
        /// positive.
        /// </summary>
        private static int NextRandomIndex(int max)
        {
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
            byte[] buffer = new byte[4];
            uint value;
            do
            {
                _random.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            return (int)(value % (uint)max);
        }

        /// <summary>
        /// Returns the cached controller for the provider's host, username and domain, creating it
        /// on first use. Hosts containing "ecosms" in any case get CEcoSMS, and all others get
        /// CSMSEagle, so the result is never null.
        /// </summary>
        private static CSMSController GetSMSController(CSmsProvider smsserver)
        {
            CSMSController result = null;

            if (_dicSMSControllers == null)
            {
                _dicSMSControllers = new Dictionary<string, CSMSController>();
            }

            string key = smsserver.Host + "/" + smsserver.Username + "/" + smsserver.DomainGuid;
            if (_dicSMSControllers.ContainsKey(key))
            {
                result = _dicSMSControllers[key];
            }
            else
            {
                if (!string.IsNullOrEmpty(smsserver.Host) && (smsserver.Host.ToLower().IndexOf("ecosms") >= 0))
                {
                    result = new CEcoSMS();
                }
                else
                {
                    result = new CSMSEagle();
                }
                _dicSMSControllers.Add(key, result);
            }
            return result;
        }

        /// <summary>
        /// Builds the access lists for an SMS that matched no thread. Index 0 lists the domain,
        /// users and groups whose SMSReceivers value is true; index 1 lists the others. An entry is
        /// null when its list is empty. The domain is placed only when the SMSReceivers parameter
        /// exists. A value that does not parse as bool counts as false, and targets whose user or
        /// group no longer exists are left out.
        /// </summary>
        private List<string>[] GetAuthorizedSMSReceivers(string domainGuid)
        {
            List<string> admin_lst = new List<string>();
            List<string> notadmin_lst = new List<string>();
            List<string>[] res = new List<string>[2];

            CParameter p = CContext.Database.Queryable<CParameter>().FirstOrDefault(p1 => p1.Name == "SMSReceivers");
            if (p != null)
            {
                CTargetedParameter[] targetedParameters = CContext.Controllers.Parameters.GetTargetedParametersByParameter(p.Guid, domainGuid);

                if (CContext.Controllers.Parameters.GetValue<bool>("SMSReceivers", false, domainGuid, "TWS-CAL"))
                    admin_lst.Add(domainGuid);
                else
                    notadmin_lst.Add(domainGuid);
                if (targetedParameters != null && targetedParameters.Length > 0)
                {
                    foreach (CTargetedParameter tp in targetedParameters)
                    {
                        bool isReceiver = false;
                        bool parsed = bool.TryParse(tp.Value, out isReceiver);
                        if (tp.GuidWhoType == EGuidType.User)
                        {
                            CContact c = CContext.Database.Queryable<CContact>().FirstOrDefault(c1 => c1.Guid == tp.GuidWho);
                            if (c != null)
                            {
                                if (parsed && isReceiver)
                                    admin_lst.Add(c.Guid);
                                else
                                    notadmin_lst.Add(c.Guid);
                            }
                        }
                        else if (tp.GuidWhoType == EGuidType.Group)
                        {
                            CGroup g = CContext.Database.Queryable<CGroup>().FirstOrDefault(g1 => g1.Guid == tp.GuidWho);
                            if (g != null)
                            {
                                if (parsed && isReceiver)
                                    admin_lst.Add(g.Guid);
                                else
                                    notadmin_lst.Add(g.Guid);
                            }
                        }
                    }
                }
            }
            if (admin_lst.Count > 0)
                res[0] = admin_lst;
            if (notadmin_lst.Count > 0)
                res[1] = notadmin_lst;
            return res;
        }

        /// <summary>
        /// Push entry point, with automatic replies allowed.
        /// </summary>
        public void ReceiveSms(string apikey, string sender, DateTime receiveTime, string msgid, string text)
        {
            ReceiveSms(apikey, sender, receiveTime, msgid, text, false);
        }

        /// <summary>
        /// Handles one incoming SMS. A message whose smsId is already stored is not processed
        /// again, but a read mark is still requested. Otherwise the text is matched to a thread by
        /// its leading code or by a recent exchange with the sender. An automatic reply may be
        /// sent, and the SMS is saved and notified unless reject mode drops it.
        /// </summary>
        public void ReceiveSms(string apikey, string sender, DateTime receiveTime, string msgid, string text, bool noAutoAnswer) // message of the sender
        {
            string anscode = "";
            string statuscode = "";
            CDocument mainDoc = null;
            bool savestep = true;

            try
            {
                CSmsProvider smsserver = CContext.Database.Queryable<CSmsProvider>().FirstOrDefault(u => u.API == apikey);
                if (smsserver != null)
                {
                    CSMSController smscontroller;
                    CDocument adoc = CContext.Database.Queryable<CDocument>().FirstOrDefault(d => d.ActionType == EActionType.SMS && d.Sms != null && d.Sms.smsId == msgid);

                    smscontroller = GetSMSController(smsserver);

                    if (adoc == null)
                    {
                        string rmode = CContext.Controllers.Parameters.GetValue("SMSReject", "ReceiveButReplyIfNoCode", smsserver.DomainGuid, "TWS-CAL");
                        ERejectSMSType Rmode = (ERejectSMSType)Enum.Parse(typeof(ERejectSMSType), rmode);

                        // In SendSMSOnly mode no code is read and no reply is sent, and the SMS is
                        // still saved without a thread.
                        if (Rmode != ERejectSMSType.SendSMSOnly && smscontroller != null)
                        {
                            anscode = GetReplyCodeFromSMS(smsserver.DomainGuid, text);
                            if (!string.IsNullOrWhiteSpace(anscode))
                            {
                                mainDoc = GetLastDocumentWithCode(smsserver.DomainGuid, anscode);
                            }
                            else
                            {
                                int CodeDialogDelay = CContext.Controllers.Parameters.GetValue<int>("SMSCodeSameDialogDelay", 0, smsserver.DomainGuid, "TWS-CAL");
                                if (CodeDialogDelay > 0)
                                    mainDoc = GetLastDocumentWithDelay(smsserver.DomainGuid, sender, CodeDialogDelay);
                            }

                            // The SMS is saved when a thread was found, or when the mode is
                            // neither RejectIfNoCode nor RejectAndReplyIfNoCode. In those two
                            // modes an unmatched SMS is dropped.
                            savestep = (mainDoc != null || ((Rmode != ERejectSMSType.RejectAndReplyIfNoCode) && (Rmode != ERejectSMSType.RejectIfNoCode)));

                            if (noAutoAnswer == false && mainDoc == null && smscontroller != null)
                            {
                                // The reply goes to the raw sender number from a background task.
                                // When the SMS is kept, NCR is stored as its status.
                                if (Rmode == ERejectSMSType.RejectAndReplyIfNoCode || Rmode == ERejectSMSType.ReceiveButReplyIfNoCode)
                                {
                                    {
                                        SMS.SMSData smsdata = new SMS.SMSData()
                                        {
                                            host = smsserver.Host,
                                            username = smsserver.Username,
                                            password = CHelps.Uncrypt(smsserver.Password),
                                            mobileNumbers = new string[] { sender },
                                            textContent = GetSMSTextWithPrefixOrSuffix(GetRejectSMSText( smsserver.DomainGuid), null, smsserver.DomainGuid)
                                        };
                                        statuscode = EStatusCode.NCR.ToString();
                                        CResult resultRead = null;
                                        Task.Factory.StartNew(() => resultRead = smscontroller.SendSMS(smsdata));
                                    }
                                }
                            }
                        }

                        if (savestep)
                        {
                            CContact cto = null;
                            CSMS sms = new CSMS();
                            sms.sentOn = receiveTime;
                            sms.ToNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(smsserver.DomainGuid, sender);
                            sms.ToNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(smsserver.DomainGuid, sms.ToNumber);
                            sms.smsId = msgid;
                            sms.direction = ESMSDirectionType.Receive;
                            sms.statusCode = statuscode;
                            sms.answerCode = anscode;

                            CDocument doc = new CDocument();
                            // Without a thread, the document gets a fixed guid as both owner and
                            // recipient and is shared through the SMSReceivers lists instead of an
                            // owner ACL.
                            doc.OwnerGuid = mainDoc == null ? "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B" : mainDoc.OwnerGuid;
                            if (mainDoc != null)
                            {
                                CContact person = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == doc.OwnerGuid);
                                doc.OwnerFirstName = person.Firstname;
                                doc.OwnerLastName = person.Lastname;
                                doc.OwnerPicture = person.Picture;
                            }
                            // When polled (noAutoAnswer true), the creation time is the provider's
                            // receive time; on push it is the current time.
                            doc.CreateOn = noAutoAnswer?sms.sentOn: DateTime.Now; 
                            doc.ActionType = EActionType.SMS;
                            if (!string.IsNullOrEmpty(anscode) )
                            {
                                // Removes the "@code" marker from the text. For "@abc hello" with
                                // code "abc", the marker is at 0, so the text becomes "" + "
                                // hello", trimmed below to "hello".
                                text = text.Substring(0, text.IndexOf("@" + anscode)) + text.Substring(text.IndexOf("@" + anscode) + anscode.Length + 1);//eleve le message et le premier caracter ('@')
                            }
                            doc.Text = text.Trim();
                            doc.ToGuid = mainDoc == null ? "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B" : mainDoc.ToGuid;
                            doc.ToPhone = sms.ToNumber;
                            if (mainDoc != null)
                            {
                                cto = CContext.Controllers.Contacts.GetPerson(doc.OwnerGuid, doc.ToGuid);
                                if (cto != null)
                                {
                                    doc.ToFirstName = cto.Firstname;
                                    doc.ToLastName = cto.Lastname;
                                    doc.ToPicture = cto.Picture;
                                }
                            }

                            doc.Sms = sms;

                            doc.Acls = new List<string>();

                            if (mainDoc != null)
                                doc.Acls.Add(doc.OwnerGuid);
                            else
                            {
                                List<string>[] _lst = GetAuthorizedSMSReceivers(smsserver.DomainGuid);
                                doc.Acls = _lst[0];
                                doc.AclsDeny = _lst[1];
                            }
                            
                            CContext.Database.Save(doc);

                            CNotification notif = CContext.Controllers.Notifications.CreateNotificationFromDocument(doc, null);
                            bool createAnswer = false;
                            // When the thread's correspondent is a user with
                            // SMSCreateDocForOtherUsers set, a mirrored copy marked as sent is
                            // stored for them, and SendNotification is told that such a copy
                            // exists.
                            if (cto != null && cto.IsUser)
                            {
                                createAnswer = CContext.Controllers.Parameters.GetValue<bool>("SMSCreateDocForOtherUsers", false, cto.Guid, "TWS-CAL");
                                if (createAnswer)
                                {
                                    CDocument answer = CTools.CopyRecursive<CDocument, CDocument>(doc);
                                    answer.Guid = "";
                                    answer.OwnerGuid = doc.ToGuid;
                                    answer.OwnerFirstName = doc.ToFirstName;
                                    answer.OwnerLastName = doc.ToLastName;
                                    answer.OwnerPicture = doc.ToPicture;
                                    answer.ToGuid = doc.OwnerGuid;
                                    answer.ToFirstName = doc.OwnerFirstName;
                                    answer.ToLastName = doc.OwnerLastName;
                                    answer.ToPicture = doc.OwnerPicture;
                                    answer.ToPhone = "";

                                    answer.Sms.direction = ESMSDirectionType.Send;
                                    answer.Acls = new List<string> { cto.Guid };

                                    CContext.Database.Save(answer);
                                }
                            }

                            CContext.Controllers.Notifications.SendNotification(notif, createAnswer);
                        }
                    }
                    //-- Tag as read message to smsserver if needed
                    System.Threading.Thread.Sleep(300);//Don't ask tagastread just after send message
                    // Only CSMSEagle controllers are asked to mark the message, identified by
                    // msgid, as read. This runs on a background task whose result is not checked.
                    if (smscontroller != null && smscontroller is CSMSEagle)
                    {
                        CResult resultRead = null;
                        Task.Factory.StartNew(() =>
                                                resultRead = smscontroller.ReadSMS(new FenlaRo.SMS.SMSData()
                                                {
                                                    host = smsserver.Host,
                                                    username = smsserver.Username,
                                                    password = CHelps.Uncrypt(smsserver.Password),
                                                    smsid = msgid,
                                                    mobileNumbers = new string[] { sender }
                                                })
                        );
                    }

                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        private string GetReplyCodeFromSMS(string domainGuid, string text)
        {
            string answercode = "";
            if (!string.IsNullOrWhiteSpace(text))
            {
                text = text.Trim();
                int charSize = GetSMSCodeSize(domainGuid);

                Regex re = new Regex(@"^@[a-z0-9]{" + charSize + @"}");
                Match mc = re.Match(text);
                if (!string.IsNullOrEmpty(mc.Value))
                {
                    answercode = mc.Value.Substring(1);
                }
            }
            return answercode;
        }

        /// <summary>
        /// Sends one SMS through a fixed HTTP GET endpoint, prints the raw XML answer with its
        /// status_code and status_msg elements, and always returns 0.
        /// </summary>
        public int SendSmsTest(string phoneNbr, string subject, string message)
        {
            string num = phoneNbr;
            string textBody = subject + ":" + message;
            string userApiKey = "YOUR_API_KEY";

            string task = "sendSMS";
            const string urlSendSms = "http://sms.alpha.orange-api.net/sms/sendSMS.xml?id=" + "{0}" + "&to=" + "{1}" + "&content=" + "{2}";

            string url = string.Format(urlSendSms, userApiKey, num, textBody);

            WebClient sender = new WebClient();
            String result = sender.DownloadString(url);

            Console.WriteLine("Result : " + result);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(result);

            Console.WriteLine("Status code : " + xmlDoc.GetElementsByTagName("status_code")[0].InnerText);
            Console.WriteLine("Status message : " + xmlDoc.GetElementsByTagName("status_msg")[0].InnerText);
            return 0;
        }

        /// <summary>
        /// Polls the domain's provider for unread SMS and passes each message to ReceiveSms with
        /// the provider's API key, so ReceiveSms finds the same provider again.
        /// </summary>
        public CResult GetUnreadSMS(string domainGuid, bool noAutoAnswer = false)
        {
            CResult res = new CResult();

            CSmsProvider smsserver = CContext.Database.Queryable<CSmsProvider>().FirstOrDefault(u => u.DomainGuid == domainGuid);
            if (smsserver != null)
            {
                CSMSController SMSC = GetSMSController(smsserver);

                if (SMSC != null && SMSC.GetType() != typeof(CEcoSMS) )//Ecosms : txt received by push
                {
                    SMSData smsData = new SMSData()
                    {
                        host = smsserver.Host,
                        username = smsserver.Username,
                        password = CHelps.Uncrypt(smsserver.Password)
                    };

                    CResult<SMSData[]> result = SMSC.GetUnreadSMS(smsData);

                    if (result.Ok)
                    {
                        foreach (SMSData data in result.Result)
                        {
                            // Only the first number of each message is used as the sender.
                            ReceiveSms(smsserver.API, data.mobileNumbers[0], data.sendAt, data.smsid, data.textContent, noAutoAnswer);
                        }
                    }
                }
            }

            return res;
        }


        #endregion
    }
}
