/*
 * Reads calendar-based presence from Google calendars for the authorized users. Connect finds the
 * OAuth token file and stores its path in _oauthTokenFile, which GetPresences passes to the
 * GoogleApps client. It looks first in the config path by the login's mail user part, then under
 * the data path by server Guid. GetPresences asks for each user's calendars under up to three
 * names, picks one entry and maps it to a CPresenceInfo. OpenDatabase only logs, and Disconnect
 * does nothing.
 */
using System;
using System.Net.Mail;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using SelleNia;
using TWS_Database;
using TWS_Constants;
using TWS_Interfaces;
using TWS_Logger;
using System.Runtime.CompilerServices;

namespace EvlaNex
{
    public class CPresenceReaderGoogleApps : CPresenceReaderBase, IPresencesReader
    {
        private string _oauthTokenFile;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect()
        {
            CLogger.InfoLog(filename, String.Empty);

            MailAddress sender_ = new MailAddress(_collaborationServer.Login);
            string username = sender_.User;
            string jsonfile = "oauth.token." + username + ".json";
            _oauthTokenFile = Path.Combine(CContext.ConfigPath, jsonfile);
            if (!File.Exists(_oauthTokenFile))
            {
                // The fallback name is the server Guid with the database id removed, kept under
                // the domain's folder in the data directory.
                jsonfile = "oauth.token." + _collaborationServer.Guid.Replace(CDatabase.DatabaseId, "") + ".json";
                _oauthTokenFile = Path.Combine(CContext.DataPath, CConstants.DATA_DIR_DIRECTORY, _collaborationServer.DomainGuid, jsonfile);
                if (!File.Exists(_oauthTokenFile))
                {
                    throw new Exception("TS_GoogleApps Presences Reader, token file :" + _oauthTokenFile + " doesn't exist.");
                }
            }
            CLogger.InfoLog(filename, _oauthTokenFile + " used as OAuth token file");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenDatabase()
        {
            CLogger.InfoLog(filename, String.Empty);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<CContact, CPresenceInfo> GetPresences()
        {
            try
            {
                Dictionary<CContact, CPresenceInfo> presences = new Dictionary<CContact, CPresenceInfo>();

				Telvirex.TWS.Common.TWS_GoogleApps.GoogleApps googleApps = new Telvirex.TWS.Common.TWS_GoogleApps.GoogleApps(_collaborationServer.Login, _oauthTokenFile, _collaborationServer.MsDomain, filename);
                CContact[] actives = GetAuthorizedUsers();

				Telvirex.TWS.Common.TWS_GoogleApps.GA_Calendar[] calendars = null;

				foreach (CContact contact in actives)
				{
					string message = "- Getting user calendars for [" + contact.UserInfos.Username;
					
					// Only the part of the username before "@" is used for the first lookup.
					string userName = contact.UserInfos.Username.Split('@')[0];
					
					calendars = googleApps.GetCalendars(userName);
					
                    // If user is hidden, try with mail
                    if (calendars == null && contact.Emails != null && contact.Emails.Count > 0)
                    {
                        // A null result counts as hidden. The lookups run in this order: username
                        // part, full first email, then that email's local part if it differs from
                        // the username part. The log message records each attempt.
                        string email = contact.Emails[0].Value;
						message += " hidden";
                        if(!String.IsNullOrEmpty(email))
						{
							message += ", trying with "+email;
							
							calendars = googleApps.GetCalendars(email);
							
							if(calendars == null)
							{
								message += " hidden";
								
								string alt = (contact.Emails[0].Value.Split('@'))[0];
								if(alt != userName)
								{
									message += ", trying with "+alt;
									calendars = googleApps.GetCalendars(alt);
									
									if(calendars == null)
									{
										message += " hidden";
									}
								}
							}
						}
                    }
					else if(calendars == null)
					{
						message += " hidden";
					}
					
					message += calendars != null ? ". Got calendars." : "";
					
					CLogger.InfoLog(filename, message);
					
					CPresenceInfo presence = null;

                    if (calendars != null)
                    {
						if(calendars.Length > 0)
						{
							// The second ordering replaces the first, so the entry with the latest
							// EndTime is chosen. Among equal end times the stable sort keeps the
							// lowest Status first.
							presence = EventToPresence(calendars.OrderBy(c => c.Status).OrderByDescending(c => c.EndTime).ToArray()[0]);
						}
						else if(contact.Presences != null && contact.Presences.Exists(c => c.Type == EPresenceType.CALENDAR))
						{
							// An empty calendar list reports offline only if the contact already
							// has a calendar presence.
							presence = new CPresenceInfo();
							presence.Type = EPresenceType.CALENDAR;
							presence.Status = "offline";
						}
                    }
					
					// Contacts with no result are left out of the dictionary.
					if(presence != null)
						presences.Add(contact, presence);
				}
                return presences;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Any failure is logged and null is returned instead of a partial dictionary, so
                // callers must handle null.
                return null;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CPresenceInfo EventToPresence(Telvirex.TWS.Common.TWS_GoogleApps.GA_Calendar c)
		{
            CPresenceInfo presence = new CPresenceInfo();
			presence.Type = EPresenceType.CALENDAR;
			// "confirmed" maps to Busy and any other status to WorkingElsewhere; "private" and
			// "confidential" visibility both mark the presence as private.
			presence.StatusBusy = c.Status=="confirmed" ? ECalendarState.Busy.ToString() : ECalendarState.WorkingElsewhere.ToString();
			presence.IsPrivate = c.Visibility=="private" || c.Visibility=="confidential" ;
			presence.Status = "";
			
			presence.Start = c.StartTime;
			presence.End = c.EndTime;
			presence.Summary = c.Title;
			
			return presence;
		}

        /// <summary>
        /// No connection is held, so there is nothing to release.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
        }
    }
}
