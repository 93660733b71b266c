/*
 * Reads the current calendar presence of authorized contacts from an Exchange server through the
 * Independentsoft client. OpenDatabase builds one resource per user that pairs the contact, its
 * collaboration info and a Service whose credentials come from that info or from the shared server
 * login. GetPresences then queries, for each resource, one or more mailboxes for calendar items
 * covering the present moment, turns each visible appointment into a CPresenceInfo and keeps the
 * highest-ranking one via NestPriorities. The _resources list is the only state carried between
 * these calls, so GetPresences returns an empty dictionary until OpenDatabase has added something.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TWS_Database;
using SelleNia;
using Independentsoft.Exchange;
using TWS_Constants;

namespace EvlaNex
{
    public class CPresenceReaderExchange2010 : CPresenceReaderBase, IPresencesReader
    {
        /// <summary>
        /// Filled lazily by OpenDatabase and read by GetPresences; stays null when no user yielded
        /// a service, which GetPresences treats as nothing to do.
        /// </summary>
        private List<CalendarExchange2010Resource> _resources;

        /// <summary>
        /// Only writes a log entry; the per-user Service objects are created in OpenDatabase.
        /// </summary>
        public void Connect()
        {
            TWS_Logger.CLogger.InfoLog(filename, "");
        }

        public void OpenDatabase()
        {
            TWS_Logger.CLogger.InfoLog(filename, "");

            CContact[] users = GetAuthorizedUsers();
            CCollaborationInfos collaboration;
            Service service;

            TWS_Logger.CLogger.InfoLog(filename, "Users: " + users.Count());

            // Each user is handled in its own try, so a failing lookup or credential decryption is
            // logged and skipped without stopping the others.
            foreach (CContact user in users)
            {
                try
                {
                    collaboration = SelleNia.CContext.Controllers.Contacts.GetCollaborationInfo(user.Guid, EServerType.Cloud_Exchange2010);
                    service = this.GetServiceExchange2010(collaboration);

                    // A user for whom no service could be built (blank username, or an error
                    // inside GetServiceExchange2010) gets no resource and therefore no presence.
                    if (service != null)
                    {
                        // Appends to any existing list rather than replacing it.
                        if (_resources == null) _resources = new List<CalendarExchange2010Resource>();

                        _resources.Add(new CalendarExchange2010Resource()
                        {
                            Service = service,
                            Contact = user,
                            CollaborationInfo = collaboration
                        });
                    }
                }
                catch (Exception ce)
                {
                    TWS_Logger.CLogger.ErrorLog(filename, ce);
                }
            }
        }

        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            TWS_Logger.CLogger.InfoLog(filename, "");

            try
            {
                Dictionary<CContact, CPresenceInfo> presences = new Dictionary<CContact, CPresenceInfo>();

                if (_resources != null)
                {
                    foreach (CalendarExchange2010Resource resource in _resources)
                    {
                        try
                        {
                            // By default every address of the contact is tried in order.
                            string[] emails = resource.Contact.Emails.Select(c => c.Value).ToArray();

                            // A non-blank collaboration email overrides that list, so only that
                            // mailbox is queried.
                            if (resource.CollaborationInfo != null && !string.IsNullOrWhiteSpace(resource.CollaborationInfo.Email))
                                emails = new[] { resource.CollaborationInfo.Email };

                            foreach (string email in emails)
                            {
                                Mailbox person = new Mailbox(email);
                                CPresenceInfo presenceInfo = this.GetPresenceInfoFromMailbox(resource, person);

                                // A null result (an error, or no usable appointment) moves on to
                                // the next address.
                                if (presenceInfo != null)
                                {
                                    // Only the empty-calendar placeholder carries Status "Frei",
                                    // because ReadAppointment sets Status to empty. An address
                                    // with nothing scheduled is therefore skipped when the contact
                                    // has no calendar-type presence yet, and the next address is
                                    // tried. Example: with two addresses, the first empty and the
                                    // contact lacking calendar presences, the first is skipped and
                                    // the second is queried.
                                    if (presenceInfo.Status == "Frei" && resource.Contact.Presences.Where(c => c.Type == EPresenceType.calendar).Count() == 0)
                                    {
                                        TWS_Logger.CLogger.InfoLog(filename, "E-Mailadresse " + email + " ist für diesen Kontakt nicht zuständig.");
                                        continue;
                                    }
                                    else
                                    {
                                        TWS_Logger.CLogger.InfoLog(filename, "E-Mailadresse " + email + " - " + presenceInfo.StatusBusy + " - " + (presenceInfo.IsPrivate ? "*private*" : presenceInfo.Summary + " - " + presenceInfo.Status));
                                        // The first accepted address wins, and break stops further
                                        // queries. Add throws if the contact is already a key; the
                                        // per-resource catch logs that and continues.
                                        presences.Add(resource.Contact, presenceInfo);
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception se)
                        {
                            TWS_Logger.CLogger.ErrorLog(filename, se);
                        }
                    }
                }

                TWS_Logger.CLogger.InfoLog(filename, "ok");
                return presences;
            }
            catch (Exception se)
            {
                TWS_Logger.CLogger.ErrorLog(filename, se);
                // Callers get null, not a partial dictionary, when something outside the
                // per-resource handling fails.
                return null;
            }
        }

        public void Disconnect()
        {
            TWS_Logger.CLogger.InfoLog(filename, "");
        }

        private And CreateFilter()
        {
            IsLessThanOrEqualTo greaterThenStart = new IsLessThanOrEqualTo(AppointmentPropertyPath.StartTime, DateTime.Now);
            IsGreaterThanOrEqualTo lowerThenEnd = new IsGreaterThanOrEqualTo(AppointmentPropertyPath.EndTime, DateTime.Now);
            And filter = new And(greaterThenStart, lowerThenEnd);

            return filter;
        }

        /// <summary>
        /// Limits the FindItem response in GetPresenceInfoFromMailbox to these fields, which cover
        /// every field ReadAppointment reads.
        /// </summary>
        private List<PropertyPath> AddProperties()
        {
            List<PropertyPath> properties = new List<PropertyPath>();
            properties.Add(AppointmentPropertyPath.StartTime);
            properties.Add(AppointmentPropertyPath.EndTime);
            properties.Add(ItemPropertyPath.Subject);
            properties.Add(AppointmentPropertyPath.BusyStatus);
            properties.Add(AppointmentPropertyPath.IsPrivate);
            properties.Add(AppointmentPropertyPath.Priority);
            properties.Add(ItemPropertyPath.IsHidden);
            properties.Add(ItemPropertyPath.Sensitivity);

            return properties;
        }

        private CPresenceInfo ReadAppointment(Appointment appointment)
        {
            try
            {
                // Hidden items yield null, and GetPresenceInfoFromMailbox then ignores them.
                if (appointment.IsHidden)
                    return null;

                CPresenceInfo presenceInfo = new CPresenceInfo();
                // An empty status marks a real appointment and sets it apart from the "Frei"
                // placeholder tested in GetPresences.
                presenceInfo.Status = string.Empty;
                presenceInfo.IsPrivate = appointment.IsPrivate;
                presenceInfo.Summary = appointment.Subject;
                presenceInfo.Type = EPresenceType.calendar;
                presenceInfo.Start = appointment.StartTime;
                presenceInfo.End = appointment.EndTime;

                // Known busy states map to ECalendarState names, which are the strings GetPriority
                // matches; any other value keeps the library's own enum name.
                switch (appointment.BusyStatus)
                {
                    case Independentsoft.Exchange.BusyStatus.Busy:
                        presenceInfo.StatusBusy = TWS_Constants.ECalendarState.BUSY.ToString();
                        break;

                    case Independentsoft.Exchange.BusyStatus.Free:
                        presenceInfo.StatusBusy = TWS_Constants.ECalendarState.FREE.ToString();
                        break;

                    case Independentsoft.Exchange.BusyStatus.Oof:
                        presenceInfo.StatusBusy = TWS_Constants.ECalendarState.OOF.ToString();
                        break;

                    case Independentsoft.Exchange.BusyStatus.Tentative:
                        presenceInfo.StatusBusy = TWS_Constants.ECalendarState.TENTATIVE.ToString();
                        break;

                    case Independentsoft.Exchange.BusyStatus.WorkingElsewhere:
                        presenceInfo.StatusBusy = TWS_Constants.ECalendarState.WORKING_ELSEWHERE.ToString();
                        break;

                    default:
                        presenceInfo.StatusBusy = appointment.BusyStatus.ToString();
                        break;
                }

                return presenceInfo;
            }
            catch (Exception)
            {
                // Any failure while reading the item is treated like a hidden item.
                return null;
            }
        }

        /// <summary>
        /// Returns the higher-priority entry. On a tie the shorter Start-to-End span wins, and the
        /// current entry is kept when the spans are equal. Example: current BUSY lasting one hour
        /// (1) against new OOF lasting all day (3) returns the new one; two BUSY entries of 60 and
        /// 30 minutes return the 30-minute one.
        /// </summary>
        private CPresenceInfo NestPriorities(CPresenceInfo presenceInfoCurrent, CPresenceInfo presenceInfoNew)
        {
            CPresenceInfo presenceInfoBest = null;
            int CurrentPriority = GetPriority(presenceInfoCurrent);
            int NewPriority = GetPriority(presenceInfoNew);

            if (CurrentPriority == NewPriority)
            {
                TimeSpan CurrentTimeSpan = presenceInfoCurrent.End - presenceInfoCurrent.Start;
                TimeSpan NewTimeSpan = presenceInfoNew.End - presenceInfoNew.Start;

                if (CurrentTimeSpan.TotalSeconds <= NewTimeSpan.TotalSeconds)
                    presenceInfoBest = presenceInfoCurrent;
                else
                    presenceInfoBest = presenceInfoNew;
            }
            else if (CurrentPriority > NewPriority)
                presenceInfoBest = presenceInfoCurrent;
            else
                presenceInfoBest = presenceInfoNew;

            return presenceInfoBest;
        }

        /// <summary>
        /// Matches StatusBusy against the names of the calendar state constants; anything not
        /// listed ranks 0 like Free.
        /// </summary>
        private int GetPriority(CPresenceInfo pInfo)
        {
            int Priority = 0;

            // The ranking from high to low is OOF 3, TENTATIVE 2, BUSY 1, FREE 0, so a tentative
            // entry outranks a busy one.
            switch (pInfo.StatusBusy)
            {
                case nameof(TWS_Constants.ECalendarState.FREE):
                    Priority = 0;
                    break;

                case nameof(TWS_Constants.ECalendarState.BUSY):
                    Priority = 1;
                    break;

                case nameof(TWS_Constants.ECalendarState.TENTATIVE):
                    Priority = 2;
                    break;

                case nameof(TWS_Constants.ECalendarState.OOF):
                    Priority = 3;
                    break;
            }

            return Priority;
        }

        private Service GetServiceExchange2010(CCollaborationInfos collaboration)
        {
            try
            {
                string username = string.Empty;
                string password = string.Empty;

                // Per-user credentials are used only when the last sync of that collaboration info
                // succeeded. Otherwise, including when the info is null, the shared server login
                // is used.
                if (collaboration != null && collaboration.LastSync.Successful == true && collaboration.LastSync.Successful.HasValue)
                {
                    username = collaboration.Username;
                    password = CHelps.Uncrypt(collaboration.Password, CPresenceReaderBase.collaborationKey);
                }
                else
                {
                    username = _collaborationServer.Login;
                    password = CHelps.Uncrypt(_collaborationServer.Password, CPresenceReaderBase.collaborationKey);
                }

                // A blank username returns null, which makes OpenDatabase skip the user.
                if (!string.IsNullOrWhiteSpace(username))
                {
                    NetworkCredential cardDavCredential = new NetworkCredential(username, password);
                    // The server name always comes from the shared server record, whichever
                    // credentials were chosen.
                    Service exService = new Service(_collaborationServer.ServerName, cardDavCredential);

                    return exService;
                }
                else
                    return null;
            }
            catch (Exception ce)
            {
                TWS_Logger.CLogger.ErrorLog(filename, ce);
                return null;
            }
        }

        private CPresenceInfo GetPresenceInfoFromMailbox(CalendarExchange2010Resource resource, Mailbox person)
        {
            try
            {
                CPresenceInfo presenceInfoBest = null;            
                StandardFolderId sfId = new StandardFolderId(StandardFolder.Calendar, person);
                // Start and end are both set to now, so the view asks only for items overlapping
                // the present moment.
                CalendarView cv = new CalendarView(DateTime.Now, DateTime.Now);
                FindItemResponse FindItemReponse = resource.Service.FindItem(sfId, this.AddProperties(), cv);

                // If items are returned but none is a visible appointment, presenceInfoBest stays
                // null. An empty result instead yields the "Frei" placeholder.
                if (FindItemReponse.Items != null && FindItemReponse.Items.Count > 0)
                {
                    for (int i = 0; i < FindItemReponse.Items.Count; i++)
                    {
                        if (FindItemReponse.Items[i] is Appointment)
                        {
                            Appointment Presence = (Appointment)FindItemReponse.Items[i];
                            CPresenceInfo presenceInfo = this.ReadAppointment(Presence);

                            // The first appointment seeds the best value even when ReadAppointment
                            // returned null for it; later non-null ones are merged pairwise
                            // through NestPriorities.
                            if (presenceInfoBest == null)
                                presenceInfoBest = presenceInfo;
                            else if (presenceInfo != null)
                                presenceInfoBest = NestPriorities(presenceInfoBest, presenceInfo);
                        }
                    }
                }
                else
                {
                    // Placeholder without StatusBusy; GetPresences decides whether it counts for
                    // the contact.
                    presenceInfoBest = new CPresenceInfo()
                    {
                        Status = "Frei",
                        Type = EPresenceType.calendar
                    };
                }

                return presenceInfoBest;
            }
            catch (WebException we)
            {
                // Network failures are also reported against the user's collaboration info, when
                // one exists, before returning null.
                TWS_Logger.CLogger.ErrorLog(filename, we, person.EmailAddress);

                if (resource.CollaborationInfo != null)
                    SelleNia.CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(resource.CollaborationInfo, we);

                return null;
            }
            catch (Exception ce)
            {
                TWS_Logger.CLogger.ErrorLog(filename, ce, person.EmailAddress);

                return null;
            }
        }
    }

    /// <summary>
    /// Bundle built by OpenDatabase for one user: the Exchange service to query, the contact used
    /// as the result key, and the collaboration info whose email may replace the contact's
    /// addresses.
    /// </summary>
    public class CalendarExchange2010Resource
    {
        public Service Service { get; set; }
        public CContact Contact { get; set; }
        public CCollaborationInfos CollaborationInfo { get; set; }
    }
}
