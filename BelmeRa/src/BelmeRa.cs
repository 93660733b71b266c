/*
 * Serves user-facing operations as a thin layer over the SelleNia.CContext controllers and
 * database. Most public methods forward their arguments to one controller call, or a short
 * sequence of them, and keep exceptions from reaching the caller. Many token-based methods first
 * resolve guidToken to the caller's guid or contact through the Tokens controller and pass that
 * identity on, while others hand the raw token straight to a controller. Failures are mostly
 * logged through CLogger and mapped by return type: null for objects and collections, ErrorMessage
 * on a pre-built CResult, -10 for int codes and false for the bool check. The class keeps no
 * fields; shared state is reached through the static SelleNia.CContext and the factory the
 * constructor initialises.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

namespace BelmeRa
{
    /// <summary>
    /// Allowed lets the host run this service with or without ASP.NET compatibility mode, so the
    /// service does not force that hosting setting either way.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class BelmeRa : TWS_Interfaces.IUserService
    {
        /// <summary>
        /// Calls CFactory.Init every time the service class is constructed, so the factory is set
        /// up before any operation on this instance reaches the controllers; how often that happens
        /// depends on the WCF instancing of the host.
        /// </summary>
        public BelmeRa()
        {
            TWS_Factory.CFactory.Init();
        }

        /// <summary>
        /// Adds a CORS header allowing any origin to the current outgoing web response. It reads
        /// WebOperationContext.Current, which is null outside a WCF web operation, so it can only
        /// be called while an operation is running.
        /// </summary>
        private void CheckHeadInfos()
        {
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
        }
        
        /// <summary>
        /// Ignores username and returns the same fixed text on every call, so a client can confirm
        /// it reaches the service without needing a user or a token.
        /// </summary>
        public string TWS_Test(string username)
        {
            return "Connection Success";
        }

        /// <summary>
        /// Tells a client, before it logs in, whether username is a known user and which
        /// AUTH/METHODS value applies. Both branches read the same parameter; the only difference
        /// is whether the found user's guid or null is passed as the third argument.
        /// </summary>
        public TWS_Database.CAutoConnectInfos TWS_GetAutoConnectInfos(string username)
        {
            try
            {
                TWS_Database.CAutoConnectInfos autoConnectInfos = new TWS_Database.CAutoConnectInfos();
                TWS_Database.CContact user = SelleNia.CContext.Controllers.Tokens.GetUserByUsername(username);
                // A null user is the not-found case; an exception from the lookup instead ends in
                // the catch with a null return, so callers must treat null as a failure rather
                // than as an unknown user.
                if (user == null)
                {
                    autoConnectInfos.IsUser = false;
                    autoConnectInfos.AuthMethods = SelleNia.CContext.Controllers.Parameters.GetValue("AUTH", "METHODS", (string)null, (string)null);
                }
                else
                {
                    autoConnectInfos.IsUser = true;
                    autoConnectInfos.AuthMethods = SelleNia.CContext.Controllers.Parameters.GetValue("AUTH", "METHODS", user.Guid, (string)null);
                }
                return autoConnectInfos;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Forwards the credentials unchanged to the Tokens controller with the fixed false flag;
        /// any exception is logged and becomes null, so null is the only failure signal this method
        /// gives.
        /// </summary>
        public TWS_Database.CToken TWS_GetMyToken(string username, string password)
        {
            try
            {
                return SelleNia.CContext.Controllers.Tokens.GetMyToken(username, password, false);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The result is created before the try so that the catch has an instance to write
        /// ex.Message into. On success it is replaced by the controller's own CResult, so whatever
        /// that carries, including its own ErrorMessage, reaches the caller unchanged.
        /// </summary>
        public TWS_Database.CResult<TWS_Database.CToken> TWS_GetMyToken2(string apiKey, string username, string password)
        {
            TWS_Database.CResult<TWS_Database.CToken> result = new TWS_Database.CResult<TWS_Database.CToken>();
            try
            {
                result = SelleNia.CContext.Controllers.Tokens.GetMyToken2(apiKey, username, password, false);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Same pattern as TWS_GetMyToken2, but with admin credentials and a target username, all
        /// forwarded together in one controller call.
        /// </summary>
        public TWS_Database.CResult<TWS_Database.CToken> TWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username)
        {
            TWS_Database.CResult<TWS_Database.CToken> result = new TWS_Database.CResult<TWS_Database.CToken>();
            try
            {
                result = SelleNia.CContext.Controllers.Tokens.GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Loads the full profile for the token holder; the token goes to the User controller as
        /// is, with no separate Tokens lookup in this method.
        /// </summary>
        public TWS_Database.CUserProfile TWS_GetMyProfile(string guidToken)
        {
            try
            {
                return SelleNia.CContext.Controllers.User.GetProfile(guidToken);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        public TWS_Database.CUserProfile TWS_GetMyProfileByVersion(string guidToken, string appVersion)
        {
            TWS_Database.CUserProfile profile = null;
            try
            {
                switch (appVersion)
                {
                    case "4.3.8":
                    case "4.3.9":
                    case "4.3.10":
                    case "4.3.11":
                        //
                        // version 4.3.x
                        //
                        profile = SelleNia.CContext.Controllers.User.GetProfile(guidToken);
                        break;

                    case "5.0.0.0":
                        //
                        // in version 5.0.0, we send only 1 queue
                        //
                        profile = SelleNia.CContext.Controllers.User.GetProfile(guidToken, TWS_Constants.ESystemVersion.TWS50);
                        break;
                }
                return profile;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds the lite profile by loading the full one and nulling People, PhoneQueues and
        /// Parameters before returning, which shrinks the payload sent back. If GetProfile returns
        /// null, the first assignment throws and the catch turns it into a logged null.
        /// </summary>
        public TWS_Database.CUserProfile TWS_GetMyPorfileLite(string guidToken)
        {
            try
            {
                TWS_Database.CUserProfile profile = SelleNia.CContext.Controllers.User.GetProfile(guidToken);
                profile.People = null;
                profile.PhoneQueues = null;
                profile.Parameters = null;
                return profile;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Blanks the password on the returned contact so it is not sent back to the client; the
        /// null checks let a missing user or missing UserInfos pass through unchanged.
        /// </summary>
        public TWS_Database.CContact TWS_GetMyUser(string guidToken)
        {
            try
            {
                TWS_Database.CContact user = SelleNia.CContext.Controllers.User.Get(guidToken);
                if ((user != null) && (user.UserInfos != null))
                    user.UserInfos.Password = string.Empty;
                return user;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the alerter content string from the User controller as is; null means either a
        /// null from the controller or a logged exception.
        /// </summary>
        public string TWS_GetMyAlerter(string guidToken)
        {
            try
            {
                return SelleNia.CContext.Controllers.User.GetAlerterContent(guidToken);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns a fixed text and touches no state, so a client can poll it without a token.
        /// </summary>
        public string TWS_KeepAlive()
        {
            try
            {
                return "Success";
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns the page description string built by the User controller, to which the raw token
        /// is passed directly.
        /// </summary>
        public string TWS_GetMyApplicationPages(string guidToken)
        {
            try
            {
                return SelleNia.CContext.Controllers.User.GetMyApplicationPages(guidToken);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Resolves the token to the caller's guid first, with true as the second argument, and
        /// only then queries notifications for that guid; if resolution throws, no query runs and
        /// null is returned.
        /// </summary>
        public TWS_Database.CNotification[] TWS_GetMyNotifications(string guidToken)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Notifications.GetNotifications(userGuid);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Same token-to-guid step as TWS_GetMyNotifications, followed by the new-documents query
        /// for that guid.
        /// </summary>
        public TWS_Database.CDocument[] TWS_GetNewDocuments(string guidToken)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Notifications.GetNewDocuments(userGuid);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Same token-to-guid step, followed by the notification views query for the caller's guid.
        /// </summary>
        public TWS_Database.CNotification[] TWS_GetNotificationViews(string guidToken)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Notifications.GetNotificationViews(userGuid);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Acknowledges the given notification guids for the token's user; the array goes to the
        /// controller unchanged, so empty, null or duplicate entries are left for the controller to
        /// handle.
        /// </summary>
        public TWS_Database.CResult TWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.Notifications.AcknowledgeNotifications(userGuid, guidsNotifications);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// The token lookup runs as a gate before sending and its return value is not used; the
        /// notification is passed to the controller as received. If the lookup throws, nothing is
        /// sent and the exception message ends up in ErrorMessage.
        /// </summary>
        public TWS_Database.CResult TWS_SendNotification(string guidToken, TWS_Database.CNotification notification, bool includeOwner)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.Notifications.SendNotification(notification, includeOwner);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// profiles starts as null, so when token resolution or the query throws, the logged catch
        /// falls through and null is returned.
        /// </summary>
        public TWS_Database.CProfile[] TWS_GetProfiles(string guidToken)
        {
            TWS_Database.CProfile[] profiles = null;
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                profiles = SelleNia.CContext.Controllers.User.GetProfiles(userGuid);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            return profiles;
        }

        /// <summary>
        /// Activates guidProfile for the caller's guid resolved from the token; a resolution
        /// failure is reported through ErrorMessage.
        /// </summary>
        public TWS_Database.CResult TWS_SetActiveProfile(string guidToken, string guidProfile)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.User.SetActiveProfile(userGuid, guidProfile);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Saves the profile for the caller's guid and returns the controller's CResult carrying
        /// the stored profile, or the pre-built one holding the exception message.
        /// </summary>
        public TWS_Database.CResult<TWS_Database.CProfile> TWS_SaveProfile(string guidToken, TWS_Database.CProfile profile)
        {
            TWS_Database.CResult<TWS_Database.CProfile> result = new TWS_Database.CResult<TWS_Database.CProfile>();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.User.SaveProfile(userGuid, profile);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Passes the caller's guid together with guidProfile, so the controller receives both the
        /// requester and the profile to delete.
        /// </summary>
        public TWS_Database.CResult TWS_DeleteProfile(string guidToken, string guidProfile)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.User.DeleteProfile(userGuid, guidProfile);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Starts from the full contact returned by GetUserByToken and passes its Guid; a null
        /// contact throws on user.Guid and comes back as a logged null.
        /// </summary>
        public ICollection<TWS_Database.CDirectory> TWS_GetMyDirectories(string guidToken)
        {
            try
            {
                TWS_Database.CContact user = SelleNia.CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Contacts.GetDirectories(user.Guid);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Lists collaboration servers directly from the database rather than through a controller,
        /// keeping those whose DomainGuid equals the caller's.
        /// </summary>
        public ICollection<TWS_Database.CCollaborationServer> TWS_GetMyCollaborations(string guidToken)
        {
            try
            {
                var user = SelleNia.CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                // ToList runs the query inside the try, so errors raised during enumeration are
                // caught and logged here instead of surfacing later when the result is serialised.
                return SelleNia.CContext.Database.Queryable<TWS_Database.CCollaborationServer>().Where(x => x.DomainGuid == user.DomainGuid).ToList();
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the contacts in guidDirectory as seen by the caller's guid from the token.
        /// </summary>
        public ICollection<TWS_Database.CContact> TWS_GetContactsByDirectory(string guidToken, string guidDirectory)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Contacts.GetByDirectory(userGuid, guidDirectory);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Like TWS_GetContactsByDirectory, but calls the Contacts controller's people query for
        /// the directory.
        /// </summary>
        public ICollection<TWS_Database.CContact> TWS_GetPeopleByDirectory(string guidToken, string guidDirectory)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Contacts.GetPeopleByDirectory(userGuid, guidDirectory);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Saves through the Contacts controller's SaveFavorite with the raw token; no Tokens
        /// lookup happens here, so token handling is left to that controller.
        /// </summary>
        public TWS_Database.CResult<TWS_Database.CContact> TWS_SaveContact(string guidToken, TWS_Database.CContact contact)
        {
            TWS_Database.CResult<TWS_Database.CContact> result = new TWS_Database.CResult<TWS_Database.CContact>();
            try
            {
                result = SelleNia.CContext.Controllers.Contacts.SaveFavorite(guidToken, contact);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Deletes through DeleteFavorite, again passing the raw token with guidContact.
        /// </summary>
        public TWS_Database.CResult TWS_DeleteContact(string guidToken, string guidContact)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                result = SelleNia.CContext.Controllers.Contacts.DeleteFavorite(guidToken, guidContact);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Forwards the raw token and culture string to the User controller; on exception the
        /// message is placed in ErrorMessage.
        /// </summary>
        public TWS_Database.CResult TWS_SetUserCulture(string guidToken, string newCulture)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                result = SelleNia.CContext.Controllers.User.SetCulture(guidToken, newCulture);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// The new password is passed unchanged with the caller's guid resolved from the token; any
        /// rules on the password itself are applied by the User controller.
        /// </summary>
        public TWS_Database.CResult TWS_SetUserPassword(string guidToken, string newPassword)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.User.SetPassword(userGuid, newPassword);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Takes a username instead of a token, so it can be called without a session; the User
        /// controller produces the new password.
        /// </summary>
        public TWS_Database.CResult TWS_GenerateUserPassword(string username)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                result = SelleNia.CContext.Controllers.User.GenerateNewPassword(username);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// deviceNumber identifies which of the caller's devices the password is for; the caller's
        /// guid comes from the token and the exception message, if any, goes into ErrorMessage.
        /// </summary>
        public TWS_Database.CResult TWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.User.SetDevicePassword(userGuid, deviceNumber, newPassword);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Sets the voicemail password for the caller's guid resolved from the token.
        /// </summary>
        public TWS_Database.CResult TWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.User.SetVoiceMailPassword(userGuid, newVoiceMailPassword);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Sets presence on the caller's own contact guid from GetUserByToken, with false as the
        /// third argument; a null contact throws on user.Guid and is reported through ErrorMessage.
        /// </summary>
        public TWS_Database.CResult TWS_SetUserPresence(string guidToken, TWS_Database.CPresenceInfo presence)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                TWS_Database.CContact user = SelleNia.CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                result = SelleNia.CContext.Controllers.Contacts.SetPresence(user.Guid, presence, false);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Routes to the Contacts controller with the raw token, person guid and phone key;
        /// TWS_SavePersonDefaultPhone reaches the ContactsLists controller instead and reports with
        /// an int code rather than a CResult.
        /// </summary>
        public TWS_Database.CResult TWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                result = SelleNia.CContext.Controllers.Contacts.SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// collaborationInfos starts as null, so a thrown exception yields a logged null array.
        /// </summary>
        public TWS_Database.CCollaborationInfos[] TWS_GetCollaborationInfos(string guidToken)
        {
            TWS_Database.CCollaborationInfos[] collaborationInfos = null;
            try
            {
                collaborationInfos = SelleNia.CContext.Controllers.User.GetCollaborationInfos(guidToken);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            return collaborationInfos;
        }

        /// <summary>
        /// Saves the collaboration infos through the User controller with the raw token.
        /// </summary>
        public TWS_Database.CResult TWS_SetCollaborationInfos(string guidToken, TWS_Database.CCollaborationInfos collaborationInfos)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                result = SelleNia.CContext.Controllers.User.SetCollaborationInfos(guidToken, collaborationInfos);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Fetches the pictures of guidPerson for the caller's guid resolved from the token.
        /// </summary>
        public TWS_Database.CContactPicture[] TWS_GetPictures(string guidToken, string guidPerson)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Contacts.GetPictures(userGuid, guidPerson);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Stores raw bytes as the caller's own picture: userGuid is passed both as the first
        /// argument and as the target contact, and the format is fixed to jpg whatever the bytes
        /// hold. Returns the guid from SetPicture, or null if anything throws.
        /// </summary>
        public string TWS_SetUserPicture(string guidToken, byte[] picture)
        {
            string guid = null;
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                guid = SelleNia.CContext.Controllers.Contacts.SetPicture(userGuid, userGuid, new TWS_Database.CContactPicture { Data = picture, ImageFormat = "jpg" });
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            return guid;
        }

        /// <summary>
        /// Takes a ready CContactPicture, so the client chooses the format and any other picture
        /// fields; both guid arguments are again the caller's.
        /// </summary>
        public string TWS_SetUserPicture2(string guidToken, TWS_Database.CContactPicture picture)
        {
            string guid = null;
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                guid = SelleNia.CContext.Controllers.Contacts.SetPicture(userGuid, userGuid, picture);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            return guid;
        }

        /// <summary>
        /// Same as the user variants except the target is guidContact, with the caller's guid as
        /// first argument, and the format comes from the client.
        /// </summary>
        public string TWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format)
        {
            string guid = null;
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                guid = SelleNia.CContext.Controllers.Contacts.SetPicture(userGuid, guidContact, new TWS_Database.CContactPicture { Data = pictureData, ImageFormat = format });
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            return guid;
        }

        /// <summary>
        /// Returns the token holder's contacts lists through the ContactsLists controller, which
        /// receives the raw token.
        /// </summary>
        public ICollection<TWS_Database.CContactsList> TWS_GetMyContactsLists(string guidToken)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.Get(guidToken);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the people held in the token holder's contacts lists.
        /// </summary>
        public ICollection<TWS_Database.CContact> TWS_GetMyPeople(string guidToken)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.GetPeople(guidToken);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Saves one contacts list and returns the stored list, or null on exception.
        /// </summary>
        public TWS_Database.CContactsList TWS_SaveContactsList(string guidToken, TWS_Database.CContactsList contactsList)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.Save(guidToken, contactsList);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Saves each list in turn with the same token and keeps only non-null results, so the
        /// output can be shorter than the input: three lists with one null save give two. An
        /// exception stops the loop; lists saved before it stay saved, yet the method returns null.
        /// A null array throws in foreach and also yields null.
        /// </summary>
        public TWS_Database.CContactsList[] TWS_SaveContactsLists(string guidToken, TWS_Database.CContactsList[] contactsLists)
        {
            try
            {
                List<TWS_Database.CContactsList> cls = new List<TWS_Database.CContactsList>();

                foreach (TWS_Database.CContactsList contactsList in contactsLists)
                {
                    TWS_Database.CContactsList dcl = SelleNia.CContext.Controllers.ContactsLists.Save(guidToken, contactsList);
                    if (dcl != null)
                        cls.Add(dcl);
                }

                return cls.ToArray();
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The array order is the requested order; it is passed whole to the controller in a single
        /// call.
        /// </summary>
        public TWS_Database.CResult TWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                result = SelleNia.CContext.Controllers.ContactsLists.SetPositions(guidToken, orderedGuidsContactsLists);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Deletes all given lists in one controller call with the raw token.
        /// </summary>
        public TWS_Database.CResult TWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                result = SelleNia.CContext.Controllers.ContactsLists.Delete(guidToken, guidsContactsLists);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Returns the public contacts lists visible to the token holder.
        /// </summary>
        public ICollection<TWS_Database.CContactsList> TWS_GetPublicContactsLists(string guidToken)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.GetPublic(guidToken);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the people in guidContactsList for the token holder.
        /// </summary>
        public ICollection<TWS_Database.CContact> TWS_GetPeopleByContactsList(string guidToken, string guidContactsList)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.GetPeopleByContactsList(guidToken, guidContactsList);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns the updated person contact from AddPerson, or null on exception.
        /// </summary>
        public TWS_Database.CContact TWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.AddPerson(guidToken, guidContactsList, guidPerson);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Makes the person's membership equal guidContactsLists: it adds the person to every
        /// requested list, reloads the person, then removes them from each recorded list that was
        /// not requested. Example: a person in A and B asked to be in B and C is added to B and C,
        /// reloaded with A, B and C, and removed from A only. An empty array removes the person
        /// from every list. If the reload returns null, PersonalInfos throws and the call returns
        /// null, while additions already made remain.
        /// </summary>
        public TWS_Database.CContact TWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson)
        {
            try
            {
                TWS_Database.CContact c = null;

                // Add person in each ContactsList
                foreach (string guidContactsList in guidContactsLists)
                {
                    c = SelleNia.CContext.Controllers.ContactsLists.AddPerson(guidToken, guidContactsList, guidPerson);
                }

                // Remove person in other ContactsList
                c = TWS_GetPerson(guidToken, guidPerson);
                // Except yields the recorded list guids absent from the request, without
                // duplicates; because the reload happens after the additions, the lists just added
                // appear in both sets and drop out.
                string[] guidToals = c.PersonalInfos.ContactsListsGuids.Except(guidContactsLists).ToArray();
                foreach (string guidContactsList in guidToals)
                {
                    SelleNia.CContext.Controllers.ContactsLists.RemovePerson(guidToken, guidContactsList, guidPerson);
                }

                // Update the person Infos
                c.PersonalInfos.ContactsListsGuids = guidContactsLists.ToList();
                // The returned contact carries exactly the requested list guids, set just above,
                // rather than the membership read during the reload.
                return c;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Applies TWS_SetPersonContactsLists to each person with the same list set. That method
        /// catches its own exceptions and returns null, so a failing person is skipped while the
        /// rest continue; four guids with one failure yield three contacts.
        /// </summary>
        public TWS_Database.CContact[] TWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons)
        {
            try
            {
                List<TWS_Database.CContact> result = new List<TWS_Database.CContact>();
                foreach (string guidPerson in guidPersons)
                {
                    TWS_Database.CContact c = TWS_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson);
                    if (c != null)
                        result.Add(c);
                }
                return result.ToArray();
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Adds every person to every list without removing any membership. c keeps only the
        /// contact returned by the last AddPerson for each person, and that is what enters the
        /// result. With an empty guidContactsLists no call is made, c stays null and the person is
        /// left out. An exception aborts all remaining work and returns null.
        /// </summary>
        public TWS_Database.CContact[] TWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons)
        {
            try
            {
                List<TWS_Database.CContact> result = new List<TWS_Database.CContact>();
                foreach (string guidPerson in guidPersons)
                {
                    TWS_Database.CContact c = null;
                    foreach (string guidContactsList in guidContactsLists)
                    {
                        c = SelleNia.CContext.Controllers.ContactsLists.AddPerson(guidToken, guidContactsList, guidPerson);
                    }
                    if (c != null)
                        result.Add(c);
                }
                return result.ToArray();
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Passes through the controller's int code; this method returns -10 when the controller
        /// call throws.
        /// </summary>
        public int TWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.RemovePerson(guidToken, guidContactsList, guidPerson);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Same int convention as TWS_RemovePersonFromContactsList, with -10 returned when saving
        /// the default phone throws.
        /// </summary>
        public int TWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Same int convention, with -10 returned when saving the display name throws.
        /// </summary>
        public int TWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName)
        {
            try
            {
                return SelleNia.CContext.Controllers.ContactsLists.SavePersonDisplayName(guidToken, guidPerson, displayName);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Saves the parameters and, only when the save returns 0, looks for BLF_FILTER__EDITABLE
        /// among them. If it is found, the whole array, not just that entry, is serialised into a
        /// SET_MINI_PARAMETERS event addressed to the token's user. A non-zero result is returned
        /// unchanged with no event.
        /// </summary>
        public int TWS_SetParametersForUser(string guidToken, TWS_Database.CMiniParameter[] miniParameters)
        {
            try
            {
                int result = SelleNia.CContext.Controllers.Parameters.SetParametersForUser(guidToken, miniParameters);

                //
                // Special Rule when BLF_FILTER__EDITABLE is switched
                //
                if (result == 0)
                {
                    if (miniParameters != null && miniParameters.Length > 0)
                    {
                        foreach (TWS_Database.CMiniParameter miniParameter in miniParameters)
                        {
                            if (miniParameter != null)
                            {
                                if (miniParameter.Name == TWS_Constants.ESystemParameter.BLF_FILTER__EDITABLE)
                                {
                                    // The user is looked up only once a matching parameter is
                                    // found, so calls without that name cost no extra token
                                    // lookup.
                                    TWS_Database.CContact user = SelleNia.CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                                    if (user != null && !string.IsNullOrEmpty(user.Guid))
                                    {
                                        // The event carries the XML form of the complete
                                        // miniParameters array, so the receiver gets every value
                                        // saved in this call.
                                        CGenericMessageEvent genericMessageEvent = new CGenericMessageEvent(
                                            CGenericMessageEvent.EMessageEventType.NATIVE,
                                            TWS_Constants.CConstants.MessageEvents.SET_MINI_PARAMETERS,
                                            TWS_Constants.CTools.XmlSerialize<TWS_Database.CMiniParameter[]>(miniParameters)
                                        );

                                        CGenericSocketClient.SendGenericEventAndClose(new CGenericEvent(user.Guid, "", "", genericMessageEvent), "");
                                        // Leaving the loop after the send means at most one event
                                        // per call, even if the array repeats the parameter name.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                // -10 is this method's code for an exception, whether it came from the save, the
                // lookup or the send.
                return -10;
            }
        }

        /// <summary>
        /// Set a list of parameters and notify the profile and the caller.
        /// The 'caller' is the user associated to the provided token.
        /// Useful for updating values when drag and dropping a contact into a list, for example.
        /// </summary>
        public int TWS_SetParametersForUserAndCaller(string guidToken, TWS_Database.CMiniParameter[] miniParameters)
        {
            try
            {
                int result = SelleNia.CContext.Controllers.Parameters.SetParametersForUser(guidToken, miniParameters);

                // Unlike TWS_SetParametersForUser, the event is sent after any successful
                // non-empty save, whatever parameter names it contains.
                if (result == 0)
                {
                    if (miniParameters != null && miniParameters.Length > 0)
                    {
                        TWS_Database.CContact user = SelleNia.CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                        if (user != null && !string.IsNullOrEmpty(user.Guid))
                        {
                            CGenericMessageEvent genericMessageEvent = new CGenericMessageEvent(
                                CGenericMessageEvent.EMessageEventType.NATIVE,
                                TWS_Constants.CConstants.MessageEvents.SET_MINI_PARAMETERS,
                                TWS_Constants.CTools.XmlSerialize<TWS_Database.CMiniParameter[]>(miniParameters)
                            );

                            // Only the token's user is addressed; if the token resolves to a null
                            // contact or an empty guid, the save stands and no event is sent, yet
                            // 0 is still returned.
                            CGenericSocketClient.SendGenericEventAndClose(new CGenericEvent(user.Guid, "", "", genericMessageEvent), "");
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// Returns the phones of the token holder as built by the User controller.
        /// </summary>
        public List<TWS_Database.CUserPhone> TWS_GetUserPhones(string guidToken)
        {
            try
            {
                return SelleNia.CContext.Controllers.User.GetUserPhones(guidToken);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The catch returns null instead of a CResult with ErrorMessage, so a caller must check
        /// for a null result as well as for the message.
        /// </summary>
        public TWS_Database.CResult<TWS_Database.CUserPhone> TWS_SaveUserPhone(string guidToken, TWS_Database.CUserPhone userPhone)
        {
            try
            {
                return SelleNia.CContext.Controllers.User.SaveUserPhone(guidToken, userPhone);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Likewise returns null on exception rather than a CResult carrying the message.
        /// </summary>
        public TWS_Database.CResult TWS_DeleteUserPhone(string guidToken, string guidUserPhone)
        {
            try
            {
                return SelleNia.CContext.Controllers.User.DeleteUserPhone(guidToken, guidUserPhone);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the caller's contact directly from the database, sets admin username and password
        /// on every device whose Number equals deviceNumber, then saves the whole contact. If no
        /// device matches, the contact is saved unchanged and no error is reported; a missing
        /// contact makes user.Devices throw and its message goes into ErrorMessage.
        /// </summary>
        public TWS_Database.CResult TWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                TWS_Database.CContact user = SelleNia.CContext.Database.Queryable<TWS_Database.CContact>().FirstOrDefault(x => x.Guid == userGuid);

                foreach (TWS_Database.CDevice device in user.Devices.Where(u => u.Number == deviceNumber))
                {
                    device.AdminUsername = adminUsername;
                    device.AdminPassword = adminPassword;
                }

                // Saving the parent contact is what persists the device changes; the loop above
                // only edits the loaded objects.
                SelleNia.CContext.Database.Save(user);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Same flow as TWS_SetDeviceAdminInfo but for the device Ip, with the address checked
        /// before anything else.
        /// </summary>
        public TWS_Database.CResult TWS_SetDeviceIp(string guidToken, string deviceNumber, string ip)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                // check if param is a valid ip adresse
                System.Net.IPAddress.Parse(ip);

                // IPAddress.Parse above throws on a null or malformed ip such as not-an-ip before
                // the token or database is touched, so its message lands in ErrorMessage and
                // nothing is saved. The original string, not the parsed value, is what gets
                // stored.
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                TWS_Database.CContact user = SelleNia.CContext.Database.Queryable<TWS_Database.CContact>().FirstOrDefault(x => x.Guid == userGuid);

                foreach (TWS_Database.CDevice device in user.Devices.Where(u => u.Number == deviceNumber))
                {
                    device.Ip = ip;
                }

                SelleNia.CContext.Database.Save(user);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the caller's presence entries for the guid resolved from the token.
        /// </summary>
        public TWS_Database.CUserPresence[] TWS_GetUserPresences(string guidToken)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.User.GetUserPresences(userGuid);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        public TWS_Database.CResult<TWS_Database.CUserPresence> TWS_SaveUserPresence(string guidToken, TWS_Database.CUserPresence userPresence)
        {
            TWS_Database.CResult<TWS_Database.CUserPresence> result = new TWS_Database.CResult<TWS_Database.CUserPresence>();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                // The token has already been resolved above; in practice this guard covers a null
                // userPresence, in which case nothing is saved and the empty result returns with
                // no error message.
                if (guidToken != null && userPresence != null)
                {
                    // UserGuid is overwritten with the caller's guid, so the presence is saved for
                    // the token's user whatever UserGuid the client sent.
                    userPresence.UserGuid = userGuid;
                    result = SelleNia.CContext.Controllers.User.SaveUserPresence(userPresence);
                }

            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Deletes only presences the caller owns: it fetches the caller's presences, keeps the
        /// requested guids found among them and passes just those on. Example: owning p1 and p2 and
        /// asking for p2 and p9 deletes p2 alone, and asking only for p9 sends an empty array. A
        /// null guidsUserPresences throws in Where and is reported in ErrorMessage.
        /// </summary>
        public TWS_Database.CResult TWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                // ownedGuids is turned into an array once, so the filter below checks membership
                // against a fixed list instead of re-running the projection for each requested
                // guid.
                string[] ownedGuids = SelleNia.CContext.Controllers.User.GetUserPresences(userGuid).Select(p => p.Guid).ToArray();
                result = SelleNia.CContext.Controllers.User.DeleteUserPresences(guidsUserPresences.Where(g => ownedGuids.Contains(g)).ToArray());
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Takes user guids directly rather than a token; an exception yields false, so a failed
        /// check reads the same as a denied one.
        /// </summary>
        public bool TWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson)
        {
            try
            {
                return SelleNia.CContext.Controllers.Authorizations.IsUserAuthorizedToCallLog(guidUserRequester, guidPerson);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Searches with a null directory list and false as the last flag, so no directory
        /// restriction is passed.
        /// </summary>
        public TWS_Database.CSearchResult TWS_SearchPeople(string guidToken, string search)
        {
            try
            {
                return SelleNia.CContext.Controllers.Contacts.SearchPeople(guidToken, search, (string[])null, false);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Runs the same search as TWS_SearchPeople, then reduces Results to the properties named
        /// in keepProperties through CObjectsShrinker before returning csr. A null csr throws on
        /// Results and gives a logged null.
        /// </summary>
        public TWS_Database.CSearchResult TWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties)
        {
            try
            {
                TWS_Database.CSearchResult csr = SelleNia.CContext.Controllers.Contacts.SearchPeople(guidToken, search, (string[])null, false);
                // Results is copied into an object local because a ref argument must be a variable
                // of exactly the parameter type.
                object o = csr.Results;
                TWS_Database.CObjectsShrinker.KeepProperties(ref o, keepProperties);
                return csr;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Same search as TWS_SearchPeople, restricted by the caller-supplied guidsDirectories.
        /// </summary>
        public TWS_Database.CSearchResult TWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories)
        {
            try
            {
                return SelleNia.CContext.Controllers.Contacts.SearchPeople(guidToken, search, guidsDirectories, false);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Resolves the token to the caller's contact and fetches guidPerson as seen by that
        /// caller. TWS_SetPersonContactsLists uses this method for its reload, so a failure here
        /// surfaces there as a null return.
        /// </summary>
        public TWS_Database.CContact TWS_GetPerson(string guidToken, string guidPerson)
        {
            try
            {
                TWS_Database.CContact callerInfos = SelleNia.CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Contacts.GetPerson(callerInfos.Guid, guidPerson);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Fetches several people at once for the caller's guid, with null as the personal contacts
        /// argument.
        /// </summary>
        public ICollection<TWS_Database.CContact> TWS_GetPeople(string guidToken, string[] guidsPeople)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Contacts.GetPeople(userGuid, guidsPeople, (TWS_Database.CPersonalContact[])null);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the contacts linked to guidPerson for the caller's guid resolved from the token.
        /// </summary>
        public ICollection<TWS_Database.CContact> TWS_GetContactsByPerson(string guidToken, string guidPerson)
        {
            try
            {
                string userGuid = SelleNia.CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                return SelleNia.CContext.Controllers.Contacts.GetByPerson(userGuid, guidPerson);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes no token; the config goes to the Admin controller, and either its CResult or the
        /// pre-built one holding the exception message is returned.
        /// </summary>
        public TWS_Database.CResult<TWS_Database.CConfigStandalone> TWS_SaveConfigStandalone(TWS_Database.CConfigStandalone config)
        {
            TWS_Database.CResult<TWS_Database.CConfigStandalone> result = new TWS_Database.CResult<TWS_Database.CConfigStandalone>();
            try
            {
                result = SelleNia.CContext.Controllers.Admin.SaveConfigStandalone(config);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Returns the standalone config from the Admin controller without any token, or null on
        /// exception.
        /// </summary>
        public TWS_Database.CConfigStandalone TWS_GetConfigStandalone()
        {
            try
            {
                return SelleNia.CContext.Controllers.Admin.GetConfigStandalone();
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// guid and filePath are forwarded to the User controller without a token lookup; the
        /// exception message, if any, goes into ErrorMessage.
        /// </summary>
        public TWS_Database.CResult TWS_StoreFile(string guid, string filePath)
        {
            TWS_Database.CResult result = new TWS_Database.CResult();
            try
            {
                result = SelleNia.CContext.Controllers.User.StoreFile(guid, filePath);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the controller's CResult of string for guid, or the pre-built one carrying only
        /// the exception message.
        /// </summary>
        public TWS_Database.CResult<string> TWS_GetFile(string guid)
        {
            TWS_Database.CResult<string> result = new TWS_Database.CResult<string>();
            try
            {
                result = SelleNia.CContext.Controllers.User.GetFile(guid);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result;
        }
        /// <summary>
        /// Unwraps the controller's CResult and returns only its Result, so the caller receives the
        /// CDevicePbxLink itself. On exception the catch fills ErrorMessage on the locally built
        /// result, but only Result leaves the method, so the message is logged and not returned.
        /// </summary>
        public TWS_Database.Artifacts.CDevicePbxLink TWS_GetDevicePbxLink(string guidToken)
        {
            TWS_Database.CResult<TWS_Database.Artifacts.CDevicePbxLink> result = new TWS_Database.CResult<TWS_Database.Artifacts.CDevicePbxLink>();
            try
            {
                result = SelleNia.CContext.Controllers.User.GetDevicePbxLink(guidToken);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                TWS_Logger.CLogger.Error(ex);
            }
            return result.Result;
        }

        public TWS_Database.CResult<TWS_Database.CPbxLink> TWS_GetPbxLinkByGuid(string pbxLinkGuid)
        {
            TWS_Database.CResult<TWS_Database.CPbxLink> result = new TWS_Database.CResult<TWS_Database.CPbxLink>();
            try
            {
                // Reads the link directly from the database. First, unlike the FirstOrDefault
                // calls elsewhere in this class, throws when no row matches, so an unknown
                // pbxLinkGuid comes back with ErrorMessage set and Result left at its initial
                // value.
                TWS_Database.CPbxLink t = SelleNia.CContext.Database.Queryable<TWS_Database.CPbxLink>().First(x => x.Guid == pbxLinkGuid);
                result.Result = t;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
    }
}
