/*
 * Reads calendar presence for each authorized contact from a collaboration server over HTTP and
 * returns one presence per contact. GetPresences picks credentials through getCredential and
 * passes them to GetPresenceZimbra. GetPresenceZimbra fetches a JSON calendar covering today
 * through tomorrow and turns each event into a CPresenceInfo with UTC times from getDateTimeUTC.
 * It keeps the event that covers the current moment and wins getPresenceHigherPriority. The reader
 * shares the inherited server settings, decryption key and log name across calls. Connect installs
 * the process-wide certificate check that the web requests depend on.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using TWS_Database;
using TWS_Constants;
using SelleNia;
using TWS_Logger;
using TZ4Net;
using Newtonsoft.Json.Linq;
using TlsTrust;



namespace EvlaNex
{
    /// <summary>
    /// Implements IPresencesReader on top of CPresenceReaderBase, from which it takes
    /// _collaborationServer, collaborationKey, filename and GetAuthorizedUsers.
    /// </summary>
    public class CPresenceReaderZimbra : CPresenceReaderBase, IPresencesReader
    {
        /// <summary>
        /// Inserted between the server, the mailbox address and each date part when
        /// GetPresenceZimbra builds the request URL.
        /// </summary>
        private const string urlSeparator = "<unreadable>";

        #region Methods -> Public
        /// <summary>
        /// The callback is set on ServicePointManager, so it applies to every later WebRequest in
        /// the process, not just this reader's. A certificate with any SSL policy error makes the
        /// request fail, which GetPresenceZimbra then catches as a WebException.
        /// </summary>
        public void Connect()
        {
            CLogger.InfoLog(filename);
            // Require valid server certificates
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }
        /// <summary>
        /// Only writes a log entry; the reader keeps no database connection of its own.
        /// </summary>
        public void OpenDatabase()
        {
            CLogger.InfoLog(filename);
        }

        /// <summary>
        /// After quotes are stripped, input is read by position: characters 0–3 year, 4–5 month,
        /// 6–7 day, index 8 skipped as a separator, 9–10 hour, 11–12 minute, 13–14 second. Text
        /// shorter than 15 characters or holding non-digits throws out of Substring or
        /// Convert.ToInt32 to the caller.
        /// </summary>
        public DateTime getDateTimeUTC(string input, string stdname)
        {
            // Get date values from ical data
            input = input.Trim().Replace("\"", "");
            stdname = stdname.Trim().Replace("\"", "");
            int year = Convert.ToInt32(input.Substring(0, 4)); // yyyyMMdd
            int month = Convert.ToInt32(input.Substring(4, 2));
            int day = Convert.ToInt32(input.Substring(6, 2));
            int hour = Convert.ToInt32(input.Substring(9, 2));
            int minute = Convert.ToInt32(input.Substring(11, 2));
            int second = Convert.ToInt32(input.Substring(13, 2));
            // Local TimeZone
            OlsonTimeZone localZone = OlsonTimeZone.GetInstanceFromOlsonName(stdname);
            DateTime localDt = new DateTime(year, month, day, hour, minute, second);
            // The parts are taken as wall-clock time in the named Olson zone and converted to UTC,
            // so in a zone at +2 hours, 10:00 becomes 08:00.
            return localZone.ToUniversalTime(localDt);
        }
        /// <summary>
        /// Starts from the server-wide login and decrypted password, then replaces both with the
        /// contact's own collaboration account when the lookup finds one. If the lookup throws, the
        /// error is logged and the server-wide pair is returned.
        /// </summary>
        public NetworkCredential getCredential(string userguid)
        {
            NetworkCredential mycred = new NetworkCredential();
            mycred.UserName = _collaborationServer.Login;
            mycred.Password = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);
            try
            {
                CCollaborationInfos collaborationInfo = CContext.Controllers.Contacts.GetCollaborationInfo(userguid, EServerType.Collaboration);
                if (collaborationInfo != null)
                {
                    mycred.UserName = collaborationInfo.Username;
                    mycred.Password = CHelps.Uncrypt(collaborationInfo.Password, collaborationKey);
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
            return mycred;
        }

        /// <summary>
        /// Maps StatusBusy codes "0" to "3", or the matching ECalendarState names, onto a ranking. Any other value, including null, ranks
        /// as 0, the same as Free.
        /// </summary>
        private int getPresencePriority(CPresenceInfo pi)
        {
            int priority = 0;

            switch (pi.StatusBusy)
            {
                case "0": //Free
                case "Free":
                    priority = 0;
                    break;
                case "1": //Busy
                case "Busy":
                    priority = 1;
                    break;
                case "2": //Tentative
                case "Tentative":
                    priority = 2;
                    break;
                case "3": //Out Of Office
                case "OutOfOffice":
                    priority = 3;
                    break;
                default:
                    break;
            }

            return priority;
        }

        /// <summary>
        /// Returns whichever presence ranks higher by getPresencePriority. On a tie the shorter
        /// event wins, and when durations are equal the first argument is kept. For example, Busy
        /// (1) against Tentative (2) yields the Tentative one, and two Busy events of 60 and 30
        /// minutes yield the 30-minute one.
        /// </summary>
        private CPresenceInfo getPresenceHigherPriority(CPresenceInfo pi, CPresenceInfo otherpi)
        {
            CPresenceInfo pii = null;
            int priority = getPresencePriority(pi);
            int otherPriority = getPresencePriority(otherpi);

            if (priority == otherPriority)
            {
                TimeSpan ts = pi.End - pi.Start;
                TimeSpan otherTs = otherpi.End - otherpi.Start;

                if (ts.TotalSeconds <= otherTs.TotalSeconds)
                {
                    pii = pi;
                }
                else
                {
                    pii = otherpi;
                }
            }
            else if (priority > otherPriority)
            {
                pii = pi;
            }
            else
            {
                pii = otherpi;
            }

            return pii;
        }

        /// <summary>
        /// Queries one mailbox for today's and tomorrow's events and returns the highest-priority
        /// event that covers the current moment. It never returns null: when no event matches, or
        /// after any caught failure, it returns a default presence with Status "Avail".
        /// </summary>
        private CPresenceInfo GetPresenceZimbra(string server, string email, NetworkCredential cred, string userguid)
        {


            CPresenceInfo ftPi = null;
            CPresenceInfo pi = null;
            DateTime start, end;
            string privateFlag, busyStatus;

            int cYear, cMonth, cDay;
            int nYear, nMonth, nDay;

            string myDate = "";

            try
            {
                // The range uses the local clock, and month and day are not zero-padded, so a
                // third month and seventh day are written as 3 and 7; the end is the following
                // local day.
                DateTime current = DateTime.Now;
                cYear = current.Year; cMonth = current.Month; cDay = current.Day;
                DateTime next = current.AddDays(1);
                nYear = next.Year; nMonth = next.Month; nDay = next.Day;

                myDate = server + urlSeparator + email + "&fmt=json&start=" + cYear + urlSeparator + cMonth + urlSeparator + cDay + "&end=" + nYear + urlSeparator + nMonth + urlSeparator + nDay;

                CLogger.InfoLog(filename, "--CHeck Services by Date : --" + myDate);


                WebRequest request = WebRequest.Create(myDate);
                request.PreAuthenticate = true;

                request.Credentials = cred;
                CLogger.InfoLog(filename, "--Rquest : --" + request.ToString());

                // Any HTTP failure, including a certificate rejected by Connect's callback,
                // surfaces here as a WebException handled below.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    string json = sr.ReadToEnd();
                    CLogger.InfoLog(filename, "--Data from ical --" + json);
                    #region V2
                    // The key is renamed in the raw text before parsing, so every quoted
                    // occurrence of it followed by a colon is renamed, and all lookups below use
                    // the new name.
                    string json2 = json.Replace("\"le-yhktA\":", "\"yl3hQtrmh0v\":");

                    JObject parsedson = JObject.Parse(json2);
                    if (parsedson["yl3hQtrmh0v"] != null)
                    {
                        JArray obj = (JArray)parsedson.SelectToken("yl3hQtrmh0v");
                        CLogger.InfoLog(filename, "--Compter Pif Paf : --" + obj.Count);
                        for (int i = 0; i < obj.Count; i++)
                        {
                            // Each event has its own try block, so an event with a missing field
                            // (the indexer yields null and the next access throws) is logged and
                            // skipped without ending the loop.
                            try
                            {
                                pi = new CPresenceInfo();
                                pi.Status = string.Empty;

                                // Events start as private; only a flag value of exactly "f" clears
                                // it.
                                pi.IsPrivate = true;

                                privateFlag = parsedson["yl3hQtrmh0v"][i]["n"][0]["n"][0]["f"].ToString().Replace("\"", "");
                                if (privateFlag == "f")
                                {
                                    pi.IsPrivate = false;
                                }
                                pi.Summary = parsedson["yl3hQtrmh0v"][i]["n"][0]["n"][0]["su"].ToString().Replace("\"", "");
                                // Start and end come from the first entry nested under the event,
                                // while the zone name comes from the outer entry; getDateTimeUTC
                                // converts both to UTC.
                                start = getDateTimeUTC(parsedson["yl3hQtrmh0v"][i]["n"][0]["n"][0]["s"][0]["u"].ToString(), parsedson["yl3hQtrmh0v"][i]["n"][0]["s"][0]["tz"].ToString());
                                end = getDateTimeUTC(parsedson["yl3hQtrmh0v"][i]["n"][0]["n"][0]["e"][0]["u"].ToString(), parsedson["yl3hQtrmh0v"][i]["n"][0]["s"][0]["tz"].ToString());
                                // The domain's checkworktime parameter is passed on as the day
                                // setting that isOtherDaySingleDayEvent examines.
                                string acDay = CContext.Controllers.Parameters.GetParameterValueByDomain(_collaborationServer.DomainGuid, CSeldarexApplicationsGuids.SRV, "checkworktime", string.Empty);
                                // When the event starts and ends on one day other than today
                                // (UTC), its times of day are moved onto today's UTC date, so it
                                // is tested against the current moment as if it happened today.
                                // Otherwise the dates stay as read.
                                if (isOtherDaySingleDayEvent(start, end, acDay))
                                {
                                    CLogger.InfoLog(filename, "--Date Startd  : --" + start + "--" + end);
                                    DateTime cur = DateTime.Now;
                                    DateTime curUTC = cur.ToUniversalTime();
                                    // The rebuilt values have Unspecified kind, which ToLocalTime
                                    // below treats as UTC.
                                    start = new DateTime(curUTC.Year, curUTC.Month, curUTC.Day, start.Hour, start.Minute, start.Second);
                                    end = new DateTime(curUTC.Year, curUTC.Month, curUTC.Day, end.Hour, end.Minute, end.Second);
                                    CLogger.InfoLog(filename, "--Date Startd  : --" + start + "--" + end);

                                }
                                else
                                {
                                    CLogger.InfoLog(filename, "--Date Ignored   : --" + start + "--" + end);
                                }

                                pi.Type = EPresenceType.Calendar;
                                pi.Start = start.ToLocalTime();
                                pi.End = end.ToLocalTime();
                                CLogger.InfoLog(filename, "Dates : " + pi.Start.ToString() + "--" + pi.End.ToString());
                                // The fb code is mapped to an ECalendarState name, which
                                // getPresencePriority recognizes alongside the numeric codes.
                                busyStatus = parsedson["yl3hQtrmh0v"][i]["n"][0]["n"][0]["fb"].ToString().Replace("\"", "");
                                switch (busyStatus)
                                {
                                    case "T":
                                        pi.StatusBusy = ECalendarState.Tentative.ToString();
                                        break;
                                    case "<unreadable>":
                                        pi.StatusBusy = ECalendarState.Free.ToString();
                                        break;
                                    case "O":
                                        pi.StatusBusy = ECalendarState.OutOfOffice.ToString();
                                        break;
                                    case "B":
                                        pi.StatusBusy = ECalendarState.Busy.ToString();
                                        break;
                                    default:
                                        pi.StatusBusy = ECalendarState.Tentative.ToString(); // Same behavior as if the event is private even if it is not
                                        break;

                                }

                                DateTime currentDateLocal = DateTime.Now.ToLocalTime();
                                // Both bounds are inclusive: an event counts when Start <= now <=
                                // End. The running winner among such events is kept through
                                // getPresenceHigherPriority.
                                if (DateTime.Compare(currentDateLocal, pi.Start) >= 0 && DateTime.Compare(currentDateLocal, pi.End) <= 0)
                                {
                                    if (ftPi == null)
                                    {
                                        ftPi = pi;
                                    }
                                    else
                                    {
                                        if (pi != null)
                                        {
                                            ftPi = getPresenceHigherPriority(ftPi, pi);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                CLogger.ErrorLog(filename, ex);
                            }
                        }
                    }

                    #endregion
                }
            }
            catch (WebException we)
            {
                // A web failure is also reported against the contact's own collaboration account,
                // when one exists, before it is logged.
                CCollaborationInfos collaborationInfo = CContext.Controllers.Contacts.GetCollaborationInfo(userguid, EServerType.Collaboration);
                if (collaborationInfo != null)
                {
                    CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(collaborationInfo, we);
                }

                CLogger.ErrorLog(filename, we);

            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }


            // Reached when no event covered the current moment or an error was caught; StatusBusy
            // is left unset on this default.
            if (ftPi == null)
            {
                CLogger.ErrorLog(filename, "ERROR: Getting pre - REallocation to Free");
                CPresenceInfo defaultInfo = new CPresenceInfo();
                defaultInfo.Status = "Avail";
                defaultInfo.Type = EPresenceType.Calendar;
                ftPi = defaultInfo;
            }

            return ftPi;
        }

        /// <summary>
        /// The first character of objValue is parsed as a day number, and a value of 6 (Saturday)
        /// gives false. Otherwise the result is true only when start and end share a calendar date
        /// that differs from today's UTC date. An empty objValue skips the parse, while a non-digit
        /// first character throws, is logged, and gives false.
        /// </summary>
        private bool isOtherDaySingleDayEvent(DateTime start, DateTime end, string objValue = "")
        {
            bool r = false;
            int iObjValue = -1;
            try
            {
                #region Treatment
                if (!string.IsNullOrEmpty(objValue))
                {
                    string sTmp = objValue.Substring(0, 1);
                    if (!string.IsNullOrEmpty(sTmp))
                    {
                        iObjValue = int.Parse(sTmp);
                    }
                }
                #endregion Treatment

                if (iObjValue != (int)System.DayOfWeek.Saturday)
                {
                    DateTime now = DateTime.Now.ToUniversalTime(); // UTC time
                    DateTime nowClear = new DateTime(now.Year, now.Month, now.Day);
                    // These keep only the date parts of start and end, dropping the time of day.
                    DateTime yesterday = new DateTime(start.Year, start.Month, start.Day);
                    DateTime tomorrow = new DateTime(end.Year, end.Month, end.Day);

                    if (yesterday == tomorrow && yesterday != nowClear)
                    {
                        r = true;
                    }


                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return r;
        }

        /// <summary>
        /// Adds one entry per authorized contact, skipping contacts whose credentials are both
        /// blank. The first email address is queried first; if that yields null, the part before
        /// '@' is tried. Any exception for one contact is logged and the loop moves on, including
        /// Dictionary.Add rejecting a contact key that is already present.
        /// </summary>
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            var presences = new Dictionary<CContact, CPresenceInfo>();
            string password = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);
            var myContacts = GetAuthorizedUsers();
            foreach (var userContact in myContacts)
            {
                CLogger.InfoLog(filename, "            ---> LOF ON CONTACT IN TRANSLATING AUTHORIZATION");
                CLogger.InfoLog(filename, "                 " + userContact.UserInfos.Username);
                try
                {
                    CLogger.InfoLog(filename, "                 Searching Credential", userContact.UserInfos.Username);
                    var cred = getCredential(userContact.Guid);
                    // A contact is skipped only when both username and password are blank; if just
                    // one is blank, the query still goes ahead.
                    if (string.IsNullOrWhiteSpace(cred.UserName) && string.IsNullOrWhiteSpace(cred.Password))
                    {
                        CLogger.InfoLog(filename, "                 Don't  Pass by authentication ");
                        continue;
                    }

                    var pi = GetPresenceZimbra(_collaborationServer.ServerName, userContact.Emails[0].Value, cred, userContact.Guid);
                    if (pi == null && userContact.Emails != null && userContact.Emails.Count > 0)
                    {
                        CLogger.InfoLog(filename, " Vice UPN  for : LOF", userContact.UserInfos.Username, userContact.Emails[0].Value);

                        // For an address with a single '@', this keeps the local part before it.
                        string viceUPN = userContact.Emails[0].Value.Split('@')[0];
                        CLogger.InfoLog(filename, "   Vice UPN is : LOF", viceUPN);

                        pi = GetPresenceZimbra(_collaborationServer.ServerName, viceUPN, cred, userContact.Guid);
                        if (pi != null)
                        {
                            presences.Add(userContact, pi);
                        }
                    }
                    else
                    {
                        presences.Add(userContact, pi);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.ErrorLog(filename, ex); ;
                }
            }
            return presences;
        }

        /// <summary>
        /// Empty, since the reader holds no connection between calls.
        /// </summary>
        public void Disconnect()
        {
        }
        #endregion
    }
}
