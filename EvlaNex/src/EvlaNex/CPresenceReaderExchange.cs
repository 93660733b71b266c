/*
 * Reads calendar-based presence from Exchange over WebDAV for a set of authorized contacts.
 * Connect copies the collaboration server settings and starts an empty session list. OpenDatabase
 * then builds one ExchangeAccount per usable mailbox, either from a per-user CCollaborationInfos
 * record or from the server-wide login applied to each contact email. GetPresences asks every
 * session for appointments covering the current time and turns each into a CPresenceInfo; when a
 * contact has several sessions or overlapping appointments, SelectEvent keeps one. Connect must
 * run before OpenDatabase, and OpenDatabase before GetPresences, since they share _esServerName,
 * _esDomain and _esExchangeSessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net;
using Independentsoft.Webdav.Exchange;
using TWS_Database;
using TWS_Logger;
using SelleNia;
using System.Globalization;
using TWS_Constants;
using PresenceModels;

using Extension = Independentsoft.Webdav.Exchange;

namespace EvlaNex
{
    /// <summary>
    /// Exceptions in OpenDatabase, GetPresences, GetSessionStatus and GetMailBox are logged through
    /// CLogger and swallowed, so callers get partial or empty results rather than exceptions;
    /// Connect has no such guard.
    /// </summary>
    public class CPresenceReaderExchange : CPresenceReaderBase, TWS_Interfaces.IPresencesReader
    {

        /// <summary>
        /// Lowercased in Connect; GetServerEmail builds every mailbox address from it, so the
        /// server part of each address is lowercase.
        /// </summary>
        private string _esServerName;
        private string _esLogin;
        /// <summary>
        /// Optional; when blank, GetMailBox builds credentials without a domain.
        /// </summary>
        private string _esDomain;
        private string _esPassword;
        /// <summary>
        /// One entry per mailbox, not per contact: a contact with three emails and no record gets
        /// three sessions, which GetPresences merges again.
        /// </summary>
        private List<ExchangeAccount> _esExchangeSessions;

        public void Connect()
        {

            CLogger.InfoLog(filename, string.Empty);

            this._esServerName = this._collaborationServer.ServerName.ToLower();
            this._esLogin = this._collaborationServer.Login;
            this._esDomain = this._collaborationServer.MsDomain;
            // Decrypted with collaborationKey; OpenDatabase decrypts the same server password
            // again for each email rather than reading this field.
            this._esPassword = CHelps.Uncrypt(this._collaborationServer.Password, this.collaborationKey);
            // Starting a fresh list means a second Connect before OpenDatabase drops the earlier
            // sessions instead of adding duplicates.
            this._esExchangeSessions = new List<ExchangeAccount>();


            
        }

        public void OpenDatabase()
        {
            try
            {

                CLogger.InfoLog(filename, string.Empty);

                // Open the userDb
                CContact[] users = this.GetAuthorizedUsers();

                // Each user runs in its own try, so a failing lookup or mailbox for one user is
                // logged and the loop moves on to the next.
                foreach (CContact user in users)
                {
                    try
                    {
                        // At most one record per user and server type is used; FirstOrDefault
                        // takes the first if several match.
                        CCollaborationInfos record = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(m => m.UserGuid == user.Guid && m.ServerType == this._collaborationServer.ServerType);
                        // Without a record, the server-wide login and password are used for every
                        // email the contact has; a contact with no emails gets no session.
                        if (record == null)
                        {
                            //Utiliser les emails du contact cad l equivalent de setrecord
                            foreach (var email in user.Emails)
                            {
                                string password = CHelps.Uncrypt(this._collaborationServer.Password, this.collaborationKey);
                                string emailValue = GetServerEmail(user, email.Value);
                                // GetMailBox can return null for a blank login or a failure; the
                                // null is stored, and GetSessionStatus later fails inside its try
                                // and returns null for that session.
                                var mb = GetMailBox(emailValue, this._collaborationServer.Login, password);

                                var esession = new ExchangeAccount();
                                esession.SetSession(mb);
                                esession.SetLoginName(this._collaborationServer.Login);
                                esession.OwnerGuid = user.Guid;
                                esession.SetEmail(emailValue);
                                esession.SetContact(user);

                                this._esExchangeSessions.Add(esession);
                            }
                            continue;
                        }
                        
                        // Both checks together pass only when Successful holds true. A false or
                        // missing value adds no session for this user at all, because the record
                        // exists and the server-wide branch above was not taken.
                        if (record.LastSync.Successful.GetValueOrDefault() && record.LastSync.Successful.HasValue)
                        {
                            

                            // The user's own stored username and password replace the server-wide
                            // ones, and the stored email feeds GetServerEmail.
                            string password =CHelps.Uncrypt(record.Password, this.collaborationKey);
                            string emailValue = GetServerEmail(user, record.Email);
                            var mb = GetMailBox(emailValue, record.Username, password);

                            var esession = new ExchangeAccount();
                            esession.SetSession(mb);
                            esession.SetLoginName(record.Username);
                            esession.OwnerGuid = user.Guid;
                            esession.SetEmail(emailValue);
                            esession.SetContact(user);

                            this._esExchangeSessions.Add(esession);
                        }
                    }
                    catch (Exception e)
                    {
                        CLogger.ErrorLog(filename, e);
                    }
                }
                

            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }

        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {

            CLogger.InfoLog(this.filename, string.Empty);
            // Keyed by the contact object each session holds, so sessions sharing a contact merge
            // into one entry.
            Dictionary<CContact, CPresenceInfo> l_dReturn = new Dictionary<CContact, CPresenceInfo>();

            try
            {
                foreach (var item in this._esExchangeSessions)
                {
                    

                    // A null result (no current appointment and no existing presence, or an error)
                    // adds nothing for this session.
                    CPresenceInfo info = GetSessionStatus(item);
                    // When the contact already has an entry, SelectEvent keeps the stronger one;
                    // Free from one mailbox and Busy from another leave Busy.
                    if(info != null)
                        l_dReturn[item.GetContact()] = l_dReturn.ContainsKey(item.GetContact()) ? SelectEvent(l_dReturn[item.GetContact()], info) : info;
                    
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop; contacts handled before it stay in the returned
                // dictionary.
                CLogger.ErrorLog(filename, ex);
            }

            return l_dReturn;
        }

        /// <summary>
        /// Finds appointments in the session's calendar that span the current moment and reduces
        /// them to one CPresenceInfo, or null when there is nothing to report or the search fails.
        /// </summary>
        private CPresenceInfo GetSessionStatus(ExchangeAccount p_l_esSession)
        {
            try
            {

                CLogger.InfoLog(this.filename, "Version de l'exchange : " + p_l_esSession.GetEmail());
                var l_mblRs = p_l_esSession.GetSession().Mailbox;
                
                // The same attribute list is given to Select and to SearchResult; GetEventState
                // reads record columns by their positions in this list.
                Extension.Sql.Select l_dloSelect = new Extension.Sql.Select(GetSearchEventAttributes());
                Extension.Sql.From l_dloFrom = new Extension.Sql.From(l_mblRs.Calendar);

                Extension.Sql.Where l_dloWhere = new Extension.Sql.Where();
                Extension.Sql.Condition l_dloContentClassCond = new Extension.Sql.Condition(Extension.Properties.ItemProperty.ContentClass, Extension.Sql.Operator.Equals, ContentClassType.Appointment);
                // Start <= now and end >= now, in local time: a 9:00 to 10:00 appointment matches
                // at 9:00, 9:30 and 10:00 but not at 10:01.
                Extension.Sql.Condition l_dloStartDateCond = new Extension.Sql.Condition(Extension.Properties.AppointmentProperty.StartDate, Extension.Sql.Operator.LowerEqual, DateTime.Now);
                Extension.Sql.Condition l_dloEndDateCond = new Extension.Sql.Condition(Extension.Properties.AppointmentProperty.EndDate, Extension.Sql.Operator.GreaterEqual, DateTime.Now);

                l_dloWhere.Add(l_dloContentClassCond);
                l_dloWhere.Add(Extension.Sql.LogicalOperator.And);
                l_dloWhere.Add(l_dloStartDateCond);
                l_dloWhere.Add(Extension.Sql.LogicalOperator.And);
                l_dloWhere.Add(l_dloEndDateCond);

                Extension.Sql.SqlQuery l_dloQuery = new Extension.Sql.SqlQuery(l_dloSelect, l_dloFrom, l_dloWhere);
                Extension.MultiStatus l_dloMulStatus = p_l_esSession.GetSession().Search(l_dloQuery);
                Extension.SearchResult l_dloSearchResult = new Extension.SearchResult(l_dloMulStatus, GetSearchEventAttributes());
                Extension.SearchResultRecord[] l_arrsrRecords = l_dloSearchResult.Record;

                CPresenceInfo l_dloReturn = null;
                // With no current appointment, a default "Disponible" presence is returned only if
                // the contact already lists a Presence-type entry; otherwise the result stays
                // null.
                if (l_arrsrRecords.Length == 0)
                {
                    if (p_l_esSession.GetContact().Presences.Count(m => m.Type == EPresenceType.Presence) > 0)
                    {
                        l_dloReturn = new CPresenceInfo() { Status = "Disponible", Type = EPresenceType.Presence };
                    }
                }
                if (l_arrsrRecords.Length == 1)
                {
                    l_dloReturn = this.GetEventState(l_arrsrRecords[0]);
                }
                else if (l_arrsrRecords.Length > 1)
                {
                    // Several overlapping appointments are folded into one through SelectEvent.
                    l_dloReturn = this.GetEventState(l_arrsrRecords);
                }
                
                // Private entries are logged without their subject or status.
                if(l_dloReturn != null)
                    CLogger.InfoLog(this.filename, "Username: " + p_l_esSession.GetLoginName() + " Busy Status: " + l_dloReturn.StatusBusy + " Privacy: " + ((l_dloReturn.IsPrivate) ? "Private" : l_dloReturn.Summary + " " + l_dloReturn.Status));
                else
                {
                    CLogger.InfoLog(this.filename, "Username: " + p_l_esSession.GetLoginName() + " No presence found.  Busy Status: Disponible Privacy: Public");
                }
                return l_dloReturn;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(this.filename, ex, p_l_esSession.GetLoginName());
                
            }
            return null;
        }

        /// <summary>
        /// Builds the mailbox address from the server name. A {username} placeholder takes
        /// precedence over {email}. Without either, the local part of the email is appended: server
        /// name mail/exchange/ and email user1@corp give mail/exchange/user1. A null or empty email
        /// appends the contact's username to the server name as it stands.
        /// </summary>
        private string GetServerEmail(CContact p_dloUser, string p_stzEmail)
        {
            string l_stbAddress;
            if (p_stzEmail != null && !string.IsNullOrEmpty(p_stzEmail))
            {
                if (this._esServerName.Contains("{username}"))
                {
                    l_stbAddress = this._esServerName.Replace("{username}", p_dloUser.UserInfos.Username);
                }
                else if (this._esServerName.Contains("{email}"))
                {
                    l_stbAddress = this._esServerName.Replace("{email}", p_stzEmail);
                }
                else
                {
                    int l_i32At = p_stzEmail.LastIndexOf("@");
                    string l_stzUsername = p_stzEmail;
                    // Keeps everything before the last @; an address with no @, or one starting
                    // with @, is appended whole.
                    if (l_i32At > 0)
                    {
                        l_stzUsername = p_stzEmail.Substring(0, l_i32At);
                    }
                    l_stbAddress = this._esServerName + l_stzUsername;
                }
            }
            else
            {
                l_stbAddress = this._esServerName + p_dloUser.UserInfos.Username;
            }
            return l_stbAddress;
        }

        /// <summary>
        /// Does nothing; sessions stay in the list until the next Connect replaces it.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// Returns null when the username is blank, or when creating the session throws (after
        /// logging). The server argument is the address from GetServerEmail and becomes the
        /// session's UserMailbox.
        /// </summary>
        private Resource GetMailBox(string p_stzServer, string p_stzUsername, string p_stzPassword)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(p_stzUsername))
                {
                    NetworkCredential l_dloCredential;
                    if (string.IsNullOrWhiteSpace(this._esDomain))
                    {
                        l_dloCredential = new NetworkCredential(p_stzUsername, p_stzPassword);
                    }
                    else
                    {
                        l_dloCredential = new NetworkCredential(p_stzUsername, p_stzPassword, this._esDomain);
                    }
                    var session = new WebdavSession(l_dloCredential);
                    session.UserMailbox = p_stzServer;
                    
                    return new Resource(session);
                }
                return null;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(this.filename, ex);
                return null;
            }
        }

        

        /// <summary>
        /// Turns one search record into a presence. Columns are read by position in
        /// GetSearchEventAttributes: 1 start, 2 end, 3 subject, 5 busy status, 7 private flag, 9
        /// hidden flag, 10 sensitivity.
        /// </summary>
        private CPresenceInfo GetEventState(Extension.SearchResultRecord p_dloSearchResult)
        {
            CPresenceInfo l_dloReturn = new CPresenceInfo();
            var l_arrpColumns = p_dloSearchResult.Property;
            l_dloReturn.Type = EPresenceType.Presence;

            // The entry is marked private when column 9 or 7 is true, or column 10 differs from "normal".
            if (IsTrueValue(l_arrpColumns[9].Value)
                || l_arrpColumns[10].Value != "normal"
                    || IsTrueValue(l_arrpColumns[7].Value))
            {
                l_dloReturn.IsPrivate = true;
            }
          
            l_dloReturn.Status = string.Empty;
            l_dloReturn.Summary = l_arrpColumns[3].Value;
            // DateTime.Parse uses the current culture; a value it cannot read throws, and
            // GetSessionStatus catches this and returns null for the whole session.
            l_dloReturn.Start = DateTime.Parse(l_arrpColumns[1].Value);
            l_dloReturn.End = DateTime.Parse(l_arrpColumns[2].Value);
            // The busy status is lowercased before matching, so "Busy" and "BUSY" both map to
            // Busy. A value matched by no case is stored raw, and GetStateValue then ranks it 0,
            // like Available.
            switch (l_arrpColumns[5].Value.ToLower())
            {
                case "oof":
                case "normal":
                    l_dloReturn.StatusBusy = ECalendarState.Available.ToString();
                    break;
                case "noData":
                case "tentative":
                    l_dloReturn.StatusBusy = ECalendarState.Unknow.ToString();
                    break;
                case "busy":
                case "busytentative":
                    l_dloReturn.StatusBusy = ECalendarState.Busy.ToString();
                    break;
                case "busyunavailable":
                case "free":
                    l_dloReturn.StatusBusy = ECalendarState.Free.ToString();
                    break;
                default:
                    l_dloReturn.StatusBusy = l_arrpColumns[5].Value;
                    break;
            }

            return l_dloReturn;
        }

        /// <summary>
        /// Accepts "1" or "true" in any letter case; null, "0", "false" and anything else count as
        /// false.
        /// </summary>
        private static bool IsTrueValue(string p_stzValue)
        {
            return p_stzValue == "1" || string.Equals(p_stzValue, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The first record seeds the result, and each later one is compared with the current
        /// winner through SelectEvent; only an empty array gives null.
        /// </summary>
        private CPresenceInfo GetEventState(Extension.SearchResultRecord[] p_arrsrRecords)
        {
            CPresenceInfo l_dloReturn = null;
            foreach (Extension.SearchResultRecord l_dloItem in p_arrsrRecords)
            {
                var l_dloEvent = GetEventState(l_dloItem);
                if (l_dloReturn == null)
                {
                    l_dloReturn = l_dloEvent;
                    continue;
                }

                l_dloReturn = SelectEvent(l_dloReturn, l_dloEvent);
            }
            return l_dloReturn;
        }

        /// <returns>Retour l_dloOne si c'est le meilleur choix</returns>
        private CPresenceInfo SelectEvent(CPresenceInfo l_dloOne, CPresenceInfo l_dloTwo)
        {
            CPresenceInfo l_dloReturn = null;
            // The higher GetStateValue rank wins, so Unknow (3) beats Busy (2), Busy beats Free
            // (1), and Free beats Available or any unrecognized status (0).
            int l_i32FirstState = this.GetStateValue(l_dloOne);
            int l_i32SecondState = this.GetStateValue(l_dloTwo);

            // On equal rank the shorter appointment wins: two Busy entries of 30 minutes and 2
            // hours keep the 30-minute one, and equal lengths keep l_dloOne.
            if (l_i32FirstState == l_i32SecondState)
            {
                TimeSpan l_tsFirstTimeSpan = l_dloOne.End - l_dloOne.Start;
                TimeSpan l_tsSecondTimeSpan = l_dloTwo.End - l_dloTwo.Start;
                if (l_tsFirstTimeSpan.TotalSeconds <= l_tsSecondTimeSpan.TotalSeconds)
                {
                    l_dloReturn = l_dloOne;
                }
                else
                {
                    l_dloReturn = l_dloTwo;
                }
            }
            else if (l_i32FirstState > l_i32SecondState)
            {
                l_dloReturn = l_dloOne;
            }
            else
            {
                l_dloReturn = l_dloTwo;
            }

            return l_dloReturn;
        }

        /// <summary>
        /// Ranks a StatusBusy string for SelectEvent; the labels match the ECalendarState names
        /// that GetEventState stores, and any other value stays 0.
        /// </summary>
        private int GetStateValue(CPresenceInfo l_dloEventState)
        {
            int l_i32Return = 0;
            switch (l_dloEventState.StatusBusy)
            {
                case "Available":
                    l_i32Return = 0;
                    break;
                case "Free":
                    l_i32Return = 1;
                    break;
                case "Busy":
                    l_i32Return = 2;
                    break;
                case "Unknow":
                    l_i32Return = 3;
                    break;
            }
            return l_i32Return;
        }

        /// <summary>
        /// Order matters: GetEventState reads columns by index into this array, so inserting or
        /// moving an entry shifts every later index it uses.
        /// </summary>
        private Extension.PropertyName[] GetSearchEventAttributes()
        {
            return new Extension.PropertyName[]{
                Extension.Properties.ItemProperty.ContentClass,
                Extension.Properties.AppointmentProperty.StartDate,
                Extension.Properties.AppointmentProperty.EndDate,
                Extension.Properties.ItemProperty.Subject,
                Extension.Properties.ItemProperty.Body,
                Extension.Properties.AppointmentProperty.BusyStatus, 
                Extension.Properties.ItemProperty.EntryID,
                Extension.Properties.ItemProperty.IsPrivate,
                Extension.Properties.AppointmentProperty.Priority,
                Extension.Properties.ItemProperty.IsHidden,
                Extension.Properties.ItemProperty.Sensitivity
            };
        }

    }

}
