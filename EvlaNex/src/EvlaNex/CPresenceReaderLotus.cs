/*
 * Reads the current calendar busy state of authorized contacts from Lotus Domino databases through
 * a Notes session. Connect opens the session and resets the authorized-user list, OpenDatabase
 * fills that list, and GetPresences then reads each user's state, so the calls must come in that
 * order; Disconnect recycles the session. OpenDatabase first tries to give contacts lacking a
 * custom that contains filename one through the address book (names.nsf), by matching its
 * InternetAddress items to contact emails. GetPresences searches each user's mail database for
 * documents booked under filename and keeps the first appointment whose period contains the
 * current UTC time.
 */
using ContactCollaboration;
using lotus.domino;
using SyncWindows;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
    /// <summary>
    /// Keeps a Notes session and the list of users built by OpenDatabase; filename,
    /// _collaborationServer and collaborationKey are inherited, and filename serves both as the log
    /// target and as the text matched in customs and booking searches.
    /// </summary>
    public class CPresenceReaderLotus : CPresenceReaderBase, IPresencesReader
    {
        /// <summary>
        /// Null until Connect succeeds; every Notes lookup in this class goes through it.
        /// </summary>
        private Session _notesSession;
        /// <summary>
        /// Recreated empty by each Connect and only appended to by OpenDatabase, so a second
        /// OpenDatabase call without a new Connect appends the same users again.
        /// </summary>
        private List<ContactCollaborationState> _authorizedUsers;

        /// <summary>
        /// Failures are logged and swallowed, so nothing tells the caller whether the session
        /// exists; the list is reset before the session is created, so it is empty, not null, even
        /// when creation fails.
        /// </summary>
        public void Connect()
        {
            try
            {
                CLogger.InfoLog(filename, "Start loading users' presences...");
                CLogger.InfoLog(filename, string.Empty);

                _authorizedUsers = new List<ContactCollaborationState>();

                // The stored password goes through CHelps.Uncrypt with collaborationKey before
                // use, and the server is addressed as "ServerName:Port", e.g. a name srv and port
                // 63148 give "srv:63148".
                string unpwd = CHelps.Uncrypt(_collaborationServer.Password, collaborationKey);
                _notesSession = NotesFactory.createSession(string.Concat(_collaborationServer.ServerName, ":", _collaborationServer.Port), _collaborationServer.Login, unpwd);

                CLogger.InfoLog(filename, "Connected to Lotus");
            }
            catch (NotesException ne)
            {
                CLogger.ErrorLog(filename, ne, ne.getMessage());
            }
            catch (System.Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }

        public void Disconnect()
        {
            try
            {
                CLogger.InfoLog(filename, string.Empty);

                // recycle releases the Domino objects held by the session; the field is not
                // cleared afterwards, and a java.io.EOFException is caught apart from
                // NotesException, both only logged.
                if (_notesSession != null)
                    _notesSession.recycle();
            }
            catch (NotesException ne)
            {
                CLogger.ErrorLog(filename, ne, ne.getMessage());
            }
            catch (java.io.EOFException eofException)
            {
                CLogger.ErrorLog(filename, eofException);
            }
            catch (System.Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }

        /// <summary>
        /// Requires Connect first, since _authorizedUsers is added to without a null check and the
        /// address-book lookup uses _notesSession. There is no try/catch here, so an exception from
        /// GetAuthorizedUsers or the database query reaches the caller.
        /// </summary>
        public void OpenDatabase()
        {
            CLogger.InfoLog(filename, string.Empty);

            CContact[] users = GetAuthorizedUsers();

            // travail en premier les users qui n'ont pas encore de custom contenant le nom de la mail file
            List<CContact> usersWithCustoms = users.Where(c => c.Customs == null || c.Customs.Count == 0 || !c.Customs.Any(cc => cc.Value.ToLower().Contains(filename.ToLower()))).ToList();
            // SetAuthorizedUsersWithCustoms edits the Customs lists of these same contact objects,
            // which is why the full array is filtered again below instead of reusing this list.
            if (usersWithCustoms.Count() > 0)
                SetAuthorizedUsersWithCustoms(usersWithCustoms);

            // Users with a custom containing the mail file name are kept here; only users without
            // such a custom went through the address-book lookup. A user still without any custom
            // at this point has a null Customs list and is left out.
            users = users.Where(c => c.Customs != null && c.Customs.Any(cc => cc.Value.ToLower().Contains(filename.ToLower()))).ToArray();

            CLogger.InfoLog(filename, "Authorized users : " + users.Count());

            foreach (var user in users)
            {
                // At most one CCollaborationInfos is taken per user, matched on Guid and on the
                // server type compared as int; when none exists it stays null, which sends the
                // user to the mail-file lookup in GetPresences.
                CCollaborationInfos cInfos = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(ci => ci.UserGuid == user.Guid && (int)ci.ServerType == (int)_collaborationServer.ServerType);

                ContactCollaborationState auser = new ContactCollaborationState();
                auser.SetContact(user);
                auser.SetCollaborationInfos(cInfos);
                _authorizedUsers.Add(auser);
            }
        }

        /// <summary>
        /// Users with collaboration infos go to GetPresenceWithCollaborationInfos, which returns
        /// null, so only users without them can produce an entry. Any exception, including a
        /// duplicate contact key in Add, drops the partial dictionary and returns null rather than
        /// an empty one.
        /// </summary>
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            try
            {
                CLogger.InfoLog(filename, string.Empty);

                Dictionary<CContact, CPresenceInfo> presences = new Dictionary<CContact, CPresenceInfo>();

                foreach (ContactCollaborationState auth in _authorizedUsers)
                {
                    CLogger.InfoLog(filename, "Treat user " + auth.GetContact().UserInfos.Username);

                    CPresenceInfo pi = null;

                    if (auth.GetCollaborationInfos() == null)
                        pi = GetPresenceWithLotusFileName(auth.GetContact());
                    else
                        pi = GetPresenceWithCollaborationInfos(auth.GetContact(), auth.GetCollaborationInfos());

                    // An empty Status is kept only when the contact already holds a CALENDAR
                    // presence: a user with no current appointment but an existing CALENDAR
                    // presence is still returned with an empty Status, while one without such a
                    // presence is skipped.
                    if (pi != null)
                    {
                        // on n'est pas en status busy et on n'a pas de statut busy
                        if (pi.Status == CConstants.EMPTY_STRING && auth.GetContact().Presences.Where(c => c.Type == EPresenceType.CALENDAR).Count() == 0)
                        {
                            CLogger.InfoLog(filename, auth.GetContact().UserInfos.Username + " is not busy and haven't a busy status, don't active busy emulation status");
                            continue;
                        }

                        CLogger.InfoLog(filename, auth.GetContact().UserInfos.Username + " added.");

                        presences.Add(auth.GetContact(), pi);
                    }
                }

                return presences;
            }
            catch (System.Exception ex)
            {
                CLogger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Permet de récupérer les mail file associé via les custom path pour les users
        /// qui n'en ont pas encore.
        /// </summary>
        /// <param name="users">Liste des utilisateurs sans custom path de mail file</param>
        private void SetAuthorizedUsersWithCustoms(List<CContact> users)
        {
            try
            {
                CLogger.InfoLog(filename, "Search user with 'filename' "+filename+" in their emails path");

                CLogger.InfoLog(filename, "Open the user's address book");

                // The directory name gives the server, with an empty name replaced by
                // STR_CURRENT_SERVER; names.nsf is then opened with false, so it is not created
                // when missing.
                DbDirectory dbDir = _notesSession.getDbDirectory(null);
                string serverName = dbDir.getName();

                if (string.IsNullOrEmpty(serverName))
                    serverName = CConstants.STR_CURRENT_SERVER;

                Database dbAddrBook = _notesSession.getDatabase(serverName, "names.nsf", false);

                if (dbAddrBook != null && dbAddrBook.isOpen())
                {
                    CLogger.InfoLog(filename, "Fetch data in names.fsf... ");

                    dbAddrBook.setDelayUpdates(true);
                    View view = dbAddrBook.getView("($Users)");

                    // The ($Users) view is walked document by document; getNextDocument runs after
                    // every entry, including one whose processing threw, so a single bad person
                    // document does not stop the scan.
                    ViewNavigator vn = view.createViewNav();
                    ViewEntry ve = vn.getFirstDocument();

                    //  -> récupération des common infos

                    string DomainFormat = CToolsLotus.GetDomainMailFileFormat(_collaborationServer.DomainGuid, _collaborationServer.ServerType.ToString());
                    // The item that holds the mail file is named from the domain's mail-file
                    // format and read from every person document below.
                    string lotusFileItemName = CToolsLotus.GetMailFileItemFromFormat(DomainFormat, false);

                    while (ve != null)
                    {
                        try
                        {
                            var emailName = string.Empty;

                            var doc = ve.getDocument();

                            // On gère les séparateurs possibles dans les adresses emails
                            emailName = ((java.lang.Object)doc.getItemValue("FullName")).toString();
                            // getItemValue returns a java.util.Vector whose toString wraps values
                            // in brackets, so a single value [abc] becomes abc and several values
                            // become one comma-separated string.
                            emailName = emailName.Replace("[", "");
                            emailName = emailName.Replace("]", "");

                            // on trouve le "FullName"
                            if (!string.IsNullOrEmpty(emailName))
                            {
                                // On gère les séparateurs possibles dans les adresses emails
                                var email = ((java.lang.Object)doc.getItemValue("InternetAddress")).toString();
                                // The listed prefixes and the Vector brackets are stripped so the
                                // address can be compared with contact emails below.
                                email = email.Replace("CN=", "");
                                email = email.Replace("emails/O=", "");
                                email = email.Replace("[", "");
                                email = email.Replace("]", "");

                                // on trouve le mailFile
                                var mailFile = ((java.lang.Object)doc.getItemValue(lotusFileItemName)).toString();

                                // ATTENTION mailFile PEUT BIEN ÊTRE VIDE
                                if (!string.IsNullOrEmpty(mailFile))
                                {
                                    // The formatted name is the value stored as the custom;
                                    // OpenDatabase keeps the user only if it contains filename,
                                    // and GetPresenceWithLotusFileName then opens it as the mail
                                    // database path.
                                    string lotusfileNameFormated = CToolsLotus.GetLotusFileNameFormatted(mailFile, DomainFormat, lotusFileItemName);

                                    CLogger.InfoLog(filename, "EmailName Looking for -> " + emailName + " / " + email + " / " + lotusfileNameFormated);

                                    // The match is an exact, case-sensitive comparison between the
                                    // cleaned InternetAddress item and a contact email value.
                                    var user = users.FirstOrDefault(u => u.Emails.Any(v => v.Value == email));

                                    if (user != null)
                                    {
                                        CLogger.InfoLog(filename, emailName + " found in contact list");

                                        if (user.Customs == null)
                                            user.Customs = new List<CContactInfo>();

                                        // A new value is added in memory, persisted with SetCustom
                                        // and the user leaves the pending list; if the same value
                                        // already exists nothing is saved and the user stays
                                        // pending, so the loop at the end also gives it filename.
                                        var custom = user.Customs.FirstOrDefault(u => u.Value == lotusfileNameFormated);
                                        if (custom == null)
                                        {
                                            var customInfo = new CContactInfo() { Value = lotusfileNameFormated, Type = EContactInfoType.CUSTOM };
                                            user.Customs.Add(customInfo);
                                            CContext.Database.QueriesContacts.SetCustom(user.Guid, customInfo);
                                            // Removing from users is possible here because the
                                            // loop walks the view, not this list; it also keeps
                                            // later entries with the same address from matching
                                            // this user again.
                                            users.Remove(user);
                                        }

                                    }
                                    else
                                    {
                                        CLogger.InfoLog(filename, emailName + " not found in contact list");
                                    }
                                }
                                else
                                {
                                    CLogger.WarnLog(filename, "Mailfile value read is empty, skip this user");
                                }
                            }
                            else
                            {
                                CLogger.InfoLog(filename, "The Username is empty skip this user ");
                            }
                        }
                        catch (NotesException ne)
                        {
                            CLogger.ErrorLog(filename, ne, ne.getMessage());
                        }
                        catch (System.Exception ex)
                        {
                            CLogger.ErrorLog(filename, ex);
                        }

                        ve = vn.getNextDocument();
                    }
                    
                    CLogger.InfoLog(filename, "No more user to find with " + filename + " on custom path");

                    // Users not matched in the address book get filename itself as a custom, in
                    // memory only since SetCustom is not called, so OpenDatabase keeps them and
                    // the mail lookup can open filename as the database path.
                    foreach (CContact user in users)
                    {
                        if (user.Customs == null)
                            user.Customs = new List<CContactInfo>();

                        var custom = user.Customs.FirstOrDefault(u => u.Value == filename);
                        if (custom == null)
                            user.Customs.Add(new CContactInfo() { Value = filename, Type = EContactInfoType.CUSTOM });
                    }

                    CLogger.InfoLog(filename, "End fetching data in names.fsf");
                }
                else
                {
                    // No custom is added on this path, so users still lacking a custom that
                    // contains filename are dropped by OpenDatabase.
                    CLogger.WarnLog(filename, "Can't access to Address Book (names.nsf)");
                }
            }
            catch (NotesException ne)
            {
                CLogger.ErrorLog(filename, ne, ne.getMessage());
            }
            catch (System.Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }

        /// <summary>
        /// Returns null only when an exception is caught; a missing or unopenable mail database, or
        /// one with no current booking, yields a CALENDAR presence with an empty Status, which
        /// GetPresences reads as not busy.
        /// </summary>
        private CPresenceInfo GetPresenceWithLotusFileName(CContact c)
        {
            try
            {
                CLogger.InfoLog(filename, c.Guid + " use mailfile " + filename);

                CPresenceInfo presence = null;

                // fetch data from database
                DbDirectory dbDir = _notesSession.getDbDirectory(null);
                string serverName = dbDir.getName();

                if (serverName == null)
                    serverName = CConstants.STR_CURRENT_SERVER;

                // ATTENTION, on doit récupérer la valeur de filename depuis le custom path, il n'est plus en dur : 

                var filenameFromCustomPaht = c.Customs.FirstOrDefault(p => p.Value.Contains(filename)).Value;

                // The path is the first custom whose Value contains filename, compared
                // case-sensitively; if none matches, FirstOrDefault yields null, reading Value
                // throws, and the catch returns null, so the user is left out of GetPresences.
                CLogger.InfoLog(filename, "Open mail base with file name " + filenameFromCustomPaht);

                Database dbMail = _notesSession.getDatabase(serverName, filenameFromCustomPaht, false);
                if (dbMail != null)
                {
                    if (dbMail.isOpen())
                    {
                        presence = GetBusyStatus(dbMail);
                    }
                    else
                    {
                        CLogger.WarnLog(filename, "Can't open mail base for " + filenameFromCustomPaht);
                    }
                }
                else
                {
                    CLogger.InfoLog(filename, "Fail to load mail base -> " + filenameFromCustomPaht);
                }

                if (presence == null)
                {
                    CPresenceInfo a = new CPresenceInfo() { Status = CConstants.EMPTY_STRING, Type = EPresenceType.CALENDAR };
                    presence = a;
                }

                return presence;
            }
            catch (System.Exception ex)
            {
                CLogger.ErrorLog(filename, ex);

                return null;
            }
        }

        /// <summary>
        /// Searches dbMail with a Notes selection formula for documents whose $Booking item equals
        /// filename, e.g. filename abc gives SELECT $Booking = "abc". Each document becomes a
        /// candidate busy presence, and the first whose period contains the current UTC time is
        /// returned; null means no document matched or an error was logged.
        /// </summary>
        private CPresenceInfo GetBusyStatus(Database dbMail)
        {

            string selectionFormula = "SELECT $" + "Booking" + " = \"" + filename + "\"";

            DocumentCollection docsCal = dbMail.search(selectionFormula);

            CLogger.InfoLog(filename, "Search query -> " + selectionFormula);

            string domainGuid = CContext.Controllers.Parameters.GetValue<string>(CConstants.PARAM_CORE_COLLAB_NOTES_DOMAINGUID, "");

            int count = docsCal.getCount();

            CLogger.InfoLog(filename, "Number of result " + count.ToString());

            if (docsCal.getCount() > 0)
            {
                // The collection is walked with getFirstDocument and getNextDocument for count
                // iterations, and the return inside the loop stops at the first current
                // appointment.
                Document doc = docsCal.getFirstDocument();

                CLogger.InfoLog(filename, "Treat main document");

                try
                {
                    for (int i = 0; i < count; i++)
                    {
                        // StatusBusy starts as Busy and Status is set, since an empty status means
                        // not busy in GetPresences. Only an appointment of type "0" turns
                        // StatusBusy to Offline.
                        CPresenceInfo ci = new CPresenceInfo() { Type = EPresenceType.CALENDAR, Status = ECalendarState.Busy.ToString(), StatusBusy = ECalendarState.Busy.ToString() };

                        // retrieve if it is free or not
                        if (doc.hasItem("AppointmentType"))
                        {
                            // Only the first AppointmentType value is read; an empty vector leaves
                            // appType empty and StatusBusy stays Busy.
                            java.util.Vector value = doc.getItemValue("AppointmentType");
                            int lenght = value.size();

                            string appType = string.Empty;

                            if (lenght > 0)
                                appType = (string)value.elementAt(0);

                            if (appType == "0")
                            {
                                ci.StatusBusy = ECalendarState.Offline.ToString();
                            }
                        }

                        // Documents lacking a CrossCertificate item are flagged private.
                        if (!doc.hasItem("CrossCertificate"))
                            ci.IsPrivate = true;

                        // Subject is read through the Vector's toString like FullName above, hence
                        // the bracket removal.
                        ci.Summary = ((java.lang.Object)doc.getItemValue("Subject")).toString();
                        ci.Summary = ci.Summary.Replace("[", "");
                        ci.Summary = ci.Summary.Replace("]", "");

                        // retrieve time periode
                        List<SyncWindow> periodes = new List<SyncWindow>();
                        java.util.Vector startDateTime = doc.getItemValue("StartDateTime");
                        java.util.Vector endDateTime = doc.getItemValue("EndDateTime");

                        // StartDateTime and EndDateTime are paired by index, with the start
                        // vector's size as the count, e.g. three starts give the windows
                        // (start0,end0) to (start2,end2).
                        int num = startDateTime.size();

                        // parcourt des périodes enregistd
                        for (int j = 0; j < num; j++)
                        {
                            CLogger.InfoLog(filename, "Loop over " + j.ToString() + "/" + num.ToString() );

                            lotus.domino.DateTime start = (lotus.domino.DateTime)startDateTime.elementAt(j);
                            lotus.domino.DateTime end = (lotus.domino.DateTime)endDateTime.elementAt(j);

                            var prod = GetFormatedDateTime(start);
                            var prodEnd = GetFormatedDateTime(end);

                            // A pair where either side fails to parse is logged and left out, so
                            // it can never be the current period.
                            if (prod != null && prodEnd != null)
                            {
                                CLogger.InfoLog(filename, "Prod StartDateTime ->" + start.getGMTTime() + " - " + end.getGMTTime() + " --- " + prod.ToString() + " - " + prodEnd.ToString() + "]");

                                var periode = new SyncWindow();
                                periode.SetStartTime(prod.Value);
                                periode.SetEndTime(prodEnd.Value);

                                periodes.Add(periode);
                            }
                            else
                            {
                                CLogger.WarnLog(filename, "Prod StartDateTime ->" + start.getGMTTime() + " - " + end.getGMTTime() + " null");
                            }
                        }

                        var dtNow = System.DateTime.UtcNow;
                        // Both bounds are inclusive, so a meeting that ends exactly now still
                        // counts. The period times come from parsing, as local or as universal
                        // time, and are compared in universal time.
                        var periodeNow = periodes.FirstOrDefault(u => u.GetStartTime().ToUniversalTime() <= dtNow && u.GetEndTime().ToUniversalTime() >= dtNow);
                        // Example: windows 09:00-10:00 and 14:00-15:00 UTC with now at 14:30 UTC
                        // select the second, and ci.Start and ci.End take 14:00 and 15:00 as
                        // parsed; at 16:00 nothing matches and the next document is tried.
                        if (periodeNow != null)
                        {
                            CLogger.InfoLog(filename, "Current Period has been found -> done");

                            ci.Start = periodeNow.GetStartTime();
                            ci.End = periodeNow.GetEndTime();

                            return ci;
                        }
                        else
                        {
                            CLogger.InfoLog(filename, "Period has not been found");
                        }

                        doc = docsCal.getNextDocument();
                    }

                }
                catch (NotesException ne)
                {
                    CLogger.ErrorLog(filename, ne.getMessage());
                }
                catch (System.Exception ex)
                {
                    CLogger.ErrorLog(filename, ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Parses the GMT text of a Notes DateTime, returning null when parsing fails. Without
        /// TimeZone, as GetBusyStatus calls it, the current culture's rules apply; with TimeZone
        /// the value is used as a culture name, and AssumeLocal with AdjustToUniversal turns a
        /// string without an offset into universal time.
        /// </summary>
        private System.DateTime? GetFormatedDateTime(lotus.domino.DateTime ndt, string TimeZone = null)
        {
            System.DateTime dt;
            if (string.IsNullOrEmpty(TimeZone))
            {
                CLogger.InfoLog(filename, "Use Default Time zone");

                if (!System.DateTime.TryParse(ndt.getGMTTime(), out dt))
                {
                    CLogger.WarnLog(filename, "Unable to parse date -> " + ndt.getGMTTime());
                    return null;
                }
            }
            else
            {
                DateTimeStyles dateTimeStyles = DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal;
                CLogger.InfoLog(filename, "Use Time zone -> " + TimeZone);
                // on parse avec le timezone
                CultureInfo culture = new CultureInfo(TimeZone, true);

                if (!System.DateTime.TryParse(ndt.getGMTTime(), culture, dateTimeStyles, out dt))
                {
                    CLogger.WarnLog(filename, "Unable to parse date -> " + ndt.getGMTTime());
                    return null;
                }
            }

            return dt;
        }

        /// <summary>
        /// Always returns null after logging, so GetPresences adds no entry for users whose
        /// collaboration infos were found.
        /// </summary>
        private CPresenceInfo GetPresenceWithCollaborationInfos(CContact c, CCollaborationInfos usr)
        {
            CLogger.InfoLog(filename, c.Guid + " use CollaborationInfos as well");

            return null;
        }
    }
}
