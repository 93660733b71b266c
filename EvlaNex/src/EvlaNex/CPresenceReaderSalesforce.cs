/*
 * Builds each authorized user's current presence from Salesforce calendar entries. Connect logs in
 * a shared service and sets _IsConnected, and GetPresences refuses to work until that flag is set.
 * For each user, GetPresences uses a personal connection when stored Salesforce credentials exist,
 * and otherwise queries the shared service under each of the user's email addresses. The first
 * calendar row that ConvertToCalendarState accepts as happening now becomes that user's presence.
 * Users with no match but an email-type presence get a default email presence. Errors are logged
 * and swallowed at every level, so the returned dictionary may be partial or empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using ZaldeVex;
using SelleNia;

namespace EvlaNex
{
    public class CPresenceReaderSalesforce : CPresenceReaderBase, IPresencesReader
    {
        #region members
        /// <summary>
        /// Set only after the shared login succeeds.
        /// </summary>
        private bool _IsConnected;
        /// <summary>
        /// Shared service created in Connect, used for users who have no stored credentials of
        /// their own.
        /// </summary>
        private CSalesForce _SalesForce_Service;
        #endregion

        #region constructor / destructor

        #endregion

        #region public function
        /// <summary>
        /// Initialisation for the salesforce connection
        /// </summary>
        public void Connect()
        {
            // A failure here is logged, not thrown, and leaves _IsConnected false.
            try
            {
                CLogger.InfoLog(filename, "");
                _SalesForce_Service = new CSalesForce(filename);
                // A blank ServerName keeps the service's default URL.
                if (!string.IsNullOrWhiteSpace(_collaborationServer.ServerName))
                    _SalesForce_Service.ChangeServerURL(_collaborationServer.ServerName);
                CLogger.InfoLog(filename, "Connecting to Gts Server" + _collaborationServer.ServerName);
                // The password goes through CHelps.Uncrypt with collaborationKey before login.
                string password = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);
                _SalesForce_Service.Connection(_collaborationServer.Login, password, _collaborationServer.MsDomain);
                CLogger.InfoLog(filename, "Connected");
                _IsConnected = true;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }
        /// <summary>
        /// Ouverture de la base de données
        /// </summary>
        public void OpenDatabase()
        {

        }
        /// <summary>
        /// Renvoi les presences des utilisateurs pour le connecteur salesforce
        /// </summary>
        /// <returns></returns>
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            CLogger.InfoLog(filename, "Demarrage CSalesForce.GetPresences");
            // Each user is added at most once, because both loops stop after the first match.
            Dictionary<CContact, CPresenceInfo> presences = new Dictionary<CContact, CPresenceInfo>();
            try
            {
                // This throw is caught below, so an unconnected reader returns an empty
                // dictionary.
                if (!_IsConnected)
                    throw new Exception(StringResources.wLjXTP3gch(17278));
                CContact[] users = GetAuthorizedUsers();
                CLogger.InfoLog(filename, users.Length + StringResources.wLjXTP3gch(17330));
                foreach (CContact user in users)
                {
                    // The per-user try means one failing user is logged and the loop moves on to
                    // the next.
                    try
                    {
                    // Maps the account name passed to GetCalendars to the service that queries it,
                    // and is rebuilt for every user.
                    Dictionary<string, CSalesForce> services = new Dictionary<string, CSalesForce>();
                    CCollaborationInfos infos = CContext.Database.Queryable<CCollaborationInfos>()
                        .FirstOrDefault(c => c.UserGuid == user.Guid && c.ServerType == ECollaborationServerType.eSalesForce);
                    // Looks for this user's stored Salesforce credentials; the first match wins.
                    if (infos != null)
                    {
                        CLogger.Info(" if (authorization is GoogleAppsAPI.COAuthconst)");
                        CSalesForce userService = new CSalesForce(filename);
                        string password = CHelps.Uncrypt(infos.Password, collaborationKey);
                        // The personal login passes no domain, unlike the shared login in Connect.
                        userService.Connection(infos.Username, password);
                        services.Add(infos.Username, userService);
                    }
                    else
                    {
                        foreach (CContactInfo item in user.Emails)
                        {
                            // Skips repeated addresses, since Dictionary.Add would throw on a
                            // duplicate key.
                            if (!services.ContainsKey(item.Value))
                                services.Add(item.Value, _SalesForce_Service);
                        }
                    }
                    // Tries each service in turn and stops at the first one with a current entry.
                    foreach (KeyValuePair<string, CSalesForce> service in services)
                    {
                        CLogger.InfoLog(filename, StringResources.wLjXTP3gch(17404) + service.Key);
                        bool found = false;
                        DataTable calendars = service.Value.GetCalendars(GetCalendarFields(), service.Key);
                        if (calendars != null)
                        {
                            foreach (DataRow row in calendars.Rows)
                            {
                                // Rows that are not current, or that fail to parse, come back as
                                // null and are skipped.
                                CPresenceInfo presence = ConvertToCalendarState(row, user.Guid);
                                if (presence != null)
                                {
                                    found = true;
                                    presences.Add(user, presence);
                                    break;
                                }
                            }
                        }
                        if (found)
                        {
                            CLogger.InfoLog(filename, StringResources.wLjXTP3gch(17452) + service.Key);
                            // Stops the service loop once this user has a presence.
                            break;
                        }
                        CLogger.InfoLog(filename, StringResources.wLjXTP3gch(17494) + service.Key);
                    }
                    // Fallback for users left without a calendar-based presence.
                    if (!presences.ContainsKey(user))
                    {
                        // Only users who already have an email-type presence get the default
                        // status from the string resource.
                        if (user.Presences.Count(p => p.Type == EPresenceType.EMail) > 0)
                        {
                            CPresenceInfo presence = new CPresenceInfo();
                            presence.Status = StringResources.wLjXTP3gch(3596);
                            presence.Type = EPresenceType.EMail;
                            presences.Add(user, presence);
                        }
                    }
                    }
                    catch (Exception exn)
                    {
                        CLogger.ErrorLog(filename, exn);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
            return presences;
        }

        /// <summary>
        /// Convert a salesforce calendar entry in users status
        /// </summary>
        /// <param name="row"></param>
        /// <param name="userguid"></param>
        /// <returns></returns>
        private CPresenceInfo ConvertToCalendarState(DataRow row, string userguid)
        {
            // A missing column or an unparsable value is logged, and null is returned so the
            // caller skips the row.
            try
            {
                CPresenceInfo status = new CPresenceInfo();
                status.Type = EPresenceType.EMail;
                // Start and end are parsed from string columns with DateTime.Parse in the current
                // culture.
                DateTime dtstart = DateTime.Parse(row[StringResources.wLjXTP3gch(14478)] as string);
                DateTime dtend = DateTime.Parse(row[StringResources.wLjXTP3gch(14508)] as string);
                // When this flag is true, the entry covers the whole start day: a start at 14:30
                // becomes midnight of that day, and the end becomes the next midnight.
                if (bool.Parse(row[StringResources.wLjXTP3gch(17542)] as string))
                {
                    dtstart = new DateTime(dtstart.Year, dtstart.Month, dtstart.Day, 0, 0, 0);
                    dtend = dtstart.AddDays(1);
                }
                // Now must fall strictly inside the range; otherwise the method returns null.
                if ((dtstart < DateTime.Now) && (dtend > DateTime.Now))
                {
                    status.IsPrivate = bool.Parse(row[StringResources.wLjXTP3gch(17572)] as string);
                    // Private entries hide their summary.
                    status.Summary = status.IsPrivate ? "***PRIVATE***" : row[StringResources.wLjXTP3gch(14460)] as string;
                    status.End = dtend;
                    status.Start = dtstart;
                    // The busy text is compared in upper case: TENTATIVE, OOF and BUSY become enum
                    // names, and other values pass through unchanged. A null value throws inside
                    // ToUpper and is handled by the catch.
                    status.StatusBusy = row[StringResources.wLjXTP3gch(17594)] as string;
                    if (status.StatusBusy.ToUpper() == "TENTATIVE")
                        status.StatusBusy = ECalendarState.eTentative.ToString();
                    if (status.StatusBusy.ToUpper() == "OOF")
                        status.StatusBusy = ECalendarState.eOutOfOffice.ToString();
                    if (status.StatusBusy.ToUpper() == "BUSY")
                        status.StatusBusy = ECalendarState.eBusy.ToString();
                    return status;
                }
            }
            catch (Exception exn)
            {
                CLogger.ErrorLog(filename, exn);
            }
            return null;
        }

       
        /// <summary>
        /// 
        /// </summary>
        public void Disconnect()
        {
            // Only logs; neither the shared nor any per-user service is closed here.
            CLogger.InfoLog(filename, "CSalesForce.Disconnect()");
        }

        /// <summary>
        /// Builds the fifteen columns requested from GetCalendars, including every column that
        /// ConvertToCalendarState reads.
        /// </summary>
        private string[] GetCalendarFields()
        {
            List<string> fields = new List<string>();
            fields.Add(StringResources.wLjXTP3gch(10358));
            fields.Add(StringResources.wLjXTP3gch(17656));
            fields.Add(StringResources.wLjXTP3gch(17670));
            fields.Add(StringResources.wLjXTP3gch(17594));
            fields.Add(StringResources.wLjXTP3gch(14460));
            fields.Add(StringResources.wLjXTP3gch(17686));
            fields.Add(StringResources.wLjXTP3gch(17542));
            fields.Add(StringResources.wLjXTP3gch(17706));
            fields.Add(StringResources.wLjXTP3gch(17742));
            fields.Add(StringResources.wLjXTP3gch(17770));
            fields.Add(StringResources.wLjXTP3gch(14478));
            fields.Add(StringResources.wLjXTP3gch(14508));
            fields.Add(StringResources.wLjXTP3gch(17808));
            fields.Add(StringResources.wLjXTP3gch(17572));
            fields.Add(StringResources.wLjXTP3gch(17834));
            return fields.ToArray();
        }
        #endregion
    }
}
