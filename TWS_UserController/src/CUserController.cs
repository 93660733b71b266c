/*
 * Serves per-user requests for the telephony web service. Each public method identifies the caller
 * either from a session token, through CContext.Controllers.Tokens, or directly from a user guid.
 * It then reads or writes contact, profile, phone, presence and collaboration records through
 * CContext.Database. Failures are logged with CLogger and reported as null, as an error-carrying
 * CResult or as an EError code, so almost nothing throws to the caller. Profiles tie most methods
 * together: GetActiveProfile falls back to GetDefaultProfile, which calls CreateDefaultProfile,
 * which saves through SaveProfile and then calls SetActiveProfile, so a user without profiles gets
 * one on first read. GetProfile assembles a CUserProfile from these parts and from other
 * controllers, and a cached administrator token is the only instance state.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Database.Artifacts;
using TWS_Logger;
using TWS_Interfaces;

namespace TWS_UserController
{
    /// <summary>
    /// Instance members share nothing except _adminTLKUser, so two instances each keep and fill
    /// their own cached admin token independently.
    /// </summary>
    public class CUserController : IUserController
    {
        /// <summary>
        /// Holds the session-token guid of the first user found with a device numbered "admin". An
        /// empty value means the lookup has not yet succeeded. Once it is set, GetAdminTLKUserToken
        /// returns it for the life of this instance without querying again.
        /// </summary>
        private string _adminTLKUser;

        /// <summary>
        /// NoInlining on this and every other member stops the JIT from folding the body into its
        /// callers, so each call keeps its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CUserController()
        {
            // Starting empty is what GetAdminTLKUserToken reads as not yet looked up.
            _adminTLKUser = string.Empty;
        }

        /// <summary>
        /// Get the user profile and its parameters
        /// TWSApp 5000 client call: GetUserProfile
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CUserProfile GetProfile(string guidToken)
        {
            // Uses the TWS client version, so the non-WorkGroup branch of the overload runs. That
            // branch fills contacts lists and people and trims the profile list.
            return GetProfile(guidToken, ESystemVersion.TWS);
        }

        /// <summary>
        /// Get the user profile and its parameters
        /// TWSApp 5000 client call: GetUserProfile
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="TWSAppVersion">Client version</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CUserProfile GetProfile(string guidToken, ESystemVersion TWSAppVersion)
        {
            // Any exception from the token lookup or from any query or controller call below is
            // logged. It turns the whole answer into null, so the client never receives a partly
            // filled profile.
            try
            {
                CUserProfile userProfile = new CUserProfile();

                // get user
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                // get authorized phone queues
                string[] guidsPhoneQueues = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.PhoneQueue);
                // Keeps only the queues whose Guid appears in the authorized list. ToArray
                // materialises the query here, and an empty authorization list gives an empty
                // array rather than null.
                userProfile.PhoneQueues = CContext.Database
                                                  .Queryable<CPhoneQueue>()
                                                  .Where(m => guidsPhoneQueues.Contains(m.Guid))
                                                  .ToArray(); ;

                // get authorized tenants
                string[] guidTenants = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.Tenant);

                // get user
                userProfile.User = CContext.Controllers.Contacts.GetPerson(user.Guid, user.PersonGuid);

                // get user parameters
                userProfile.Parameters = CContext.Controllers.Parameters.GetParametersByUser(guidToken, TWSAppVersion);

                // get contacts list
                if (TWSAppVersion != ESystemVersion.WorkGroup)
                {
                    // Both contacts-list calls take the token rather than the user guid, so they
                    // resolve the user again on their own.
                    userProfile.ContactsLists = CContext.Controllers.ContactsLists.Get(guidToken);

                    userProfile.People = CContext.Controllers.ContactsLists.GetPeople(guidToken);

                    // get user profile
                    userProfile.Profiles = (from CProfile p in this.GetProfiles(user.Guid)
                                            select new CProfile()
                                            {
                                                // Non-WorkGroup clients get new CProfile copies
                                                // carrying only Guid, Name and IsDefault; every
                                                // other field stays at its CProfile default. If
                                                // GetProfiles returns null after logging its own
                                                // error, enumerating it throws here, and the outer
                                                // catch makes GetProfile return null.
                                                Guid = p.Guid,
                                                Name = p.Name,
                                                IsDefault = p.IsDefault
                                            }).ToArray();
                }
                else
                {
                    // WorkGroup clients receive the stored profile records in full. ContactsLists
                    // and People are left unset for them.
                    userProfile.Profiles = this.GetProfiles(user.Guid).ToArray();
                }

                // get collaboration guid
                userProfile.CollaborationGuids = (from i in CContext.Database.Queryable<CCollaborationInfos>()
                                                  where i.UserGuid == user.Guid
                                                  select i.Guid).ToArray();

                // get PBX type
                userProfile.PbxType =
                    (from l in CContext.Database.Queryable<CPbxLink>()
                     where l.DomainGuid == user.DomainGuid
                     select l.PbxType).FirstOrDefault();

                // get authorized applications
                userProfile.AuthorizedApplications = CTwsApplicationsGuids.Parse(guidTenants);

                // user presences
                userProfile.UserPresences = GetUserPresences(user.Guid);

                // CollaborationGuids, PbxType and UserPresences are filled by the steps above.
                // PbxType is taken from the first PBX link of the user's domain, or the type's
                // default when the domain has none.
                return userProfile;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Get user
        /// TWSApp 5000 client call: GetUser
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact Get(string guidToken)
        {
            // Resolves the user and loads the person record the same way GetProfile does. Any
            // exception on the way is logged and yields null.
            try
            {
                // get user by token
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                // get user person
                return CContext.Controllers.Contacts.GetPerson(user.Guid, user.PersonGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Get my application pages to display
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMyApplicationPages(string guidToken)
        {
            try
            {
                // Stays null when the configured page file is missing, so callers see null both
                // for a missing file and for an error.
                string ret = null;

                // get user from token
                string guidUserByToken = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

                // get page to get
                string myPagesHtml = CContext.Controllers.Parameters.GetValue(CTwsParameters.TWS_USER, CTwsParameters.MY_APPLICATION_PAGES, guidUserByToken, CTwsParameters.MY_APPLICATION_PAGES_DEFAULT);

                // get my application pages html content
                string html = System.IO.Path.Combine(CContext.ConfigPath, "MyPagesHtml", myPagesHtml);
                // The file name is the user's MY_APPLICATION_PAGES parameter under TWS_USER, with
                // MY_APPLICATION_PAGES_DEFAULT passed as the last argument of GetValue. The file
                // is looked up in the MyPagesHtml folder under ConfigPath, so a value of
                // pages.html reads MyPagesHtml/pages.html there.
                if (File.Exists(html))
                {
                    // Read as UTF-8 and returned as a single string of HTML.
                    ret = File.ReadAllText(html, System.Text.Encoding.UTF8);
                }

                return ret;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Set a new culture user
        /// TWSApp 5000 client call: SetCulture
        /// </summary>
        /// <param name="guidToken">Session guid</param>
        /// <param name="newCulture">New culture</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult SetCulture(string guidToken, string newCulture)
        {
            // A fresh CResult without ErrorMessage is returned on success. It is also returned
            // when the token resolves to no user, because the null-user case does nothing.
            CResult result = new CResult();

            try
            {
                // get user
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                if (user != null)
                {
                    // A user without a UserInfos record gets one created, so the culture has
                    // somewhere to live. The new record is stored by the same save below.
                    if (user.UserInfos == null)
                    {
                        user.UserInfos = new CUserInfos();
                    }

                    // save culture
                    user.UserInfos.Culture = newCulture;

                    // save user
                    CContext.Database.Save<CContact>(user).ThrowIfError();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the client; the full exception goes to the
                // log.
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Set user voice mail password
        /// TWSApp 5000 client call: SetVoiceMailPassword
        /// </summary>
        /// <param name="guidUser">Guid user</param>
        /// <param name="newVoiceMailPassword">New voice mail password</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult SetVoiceMailPassword(string guidUser, string newVoiceMailPassword)
        {
            CResult result = new CResult();

            try
            {
                // Convert.ToInt32 throws FormatException for non-numeric text and
                // OverflowException beyond the Int32 range; the catch reports both through
                // ErrorMessage. A null string converts to 0 and therefore passes the range check.
                int passwordNumber = Convert.ToInt32(newVoiceMailPassword);
                // Accepts parsed values from 0 to 9999 inclusive. The original string, not the
                // number, is stored, so "0042" parses to 42, passes, and is kept with its leading
                // zeros.
                if (passwordNumber >= 0 && passwordNumber <= 9999)
                {
                    // get user
                    CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == guidUser);

                    // An unknown user or one without UserInfos is skipped, and the result comes
                    // back with no error.
                    if (user != null && user.UserInfos != null)
                    {
                        // set voice mail password
                        user.UserInfos.VoiceMailPassword = newVoiceMailPassword;

                        // save user
                        CContext.Controllers.Contacts.Save(user, true).ThrowIfError();
                    }
                }
                else
                {
                    // Out-of-range values such as 12345 or -1 are reported with the name of the
                    // EmptyNumber code, not with an exception message.
                    result.ErrorMessage = EError.EmptyNumber.ToString();
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Set a new device password
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="deviceNumber"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult SetDevicePassword(string guidUser, string deviceNumber, string newPassword)
        {
            // The lookup uses the user guid directly, with no token. The caller is expected to
            // have resolved the user already.
            CResult result = new CResult();

            try
            {
                // get user
                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == guidUser);

                if (user != null && user.Devices != null)
                {
                    // Picks the first device whose Number equals deviceNumber exactly. A missing
                    // user, device list or device leaves the result without an error, and nothing
                    // is saved.
                    CDevice device = user.Devices.Where(d => d.Number == deviceNumber).FirstOrDefault();

                    // The CResult returned by Contacts.Save is not read, so only an exception
                    // thrown by that call reaches ErrorMessage.
                    if (device != null)
                    {
                        // set password to device
                        device.Pass = newPassword;

                        // save contact
                        CContext.Controllers.Contacts.Save(user, false);
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Set user password
        /// TWSApp 5000 client call: SetPassword
        /// </summary>
        /// <param name="guidUser">Guid user</param>
        /// <param name="newPassword">New password</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult SetPassword(string guidUser, string newPassword)
        {
            CResult result = new CResult();

            try
            {
                // get user
                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == guidUser);

                // The password is written to UserInfos.Password exactly as given. The save result
                // goes through ThrowIfError, so anything it raises lands in the catch and is
                // reported as ErrorMessage.
                if (user != null && user.UserInfos != null)
                {
                    // set password
                    user.UserInfos.Password = newPassword;

                    // save user
                    CContext.Database.Save<CContact>(user).ThrowIfError();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Generate a new password and send it to the mail recipient
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult GenerateNewPassword(string username)
        {
            // Every failure path below throws an Exception with a message for the client. The
            // catch turns that message into ErrorMessage and puts the username into InfoMessage.
            CResult result = new CResult();

            try
            {
                // A blank or null username is rejected before it is normalised, so the catch
                // echoes the raw value back.
                if (string.IsNullOrWhiteSpace(username))
                {
                    throw new Exception("Username is empty.");
                }

                username = username.ToLower().Trim();

                // get users
                CContact[] users = CContext.Database.Queryable<CContact>().Where(c => c.UserInfos.Username == username && c.IsUser == true).ToArray();

                // Zero, one and several matches are handled separately. Only a single matching
                // user gets a new password, so a username shared by several users is refused.
                if (users.Count() == 0)
                {
                    throw new Exception("User not found.");
                }
                else if (users.Count() == 1)
                {
                    // The username itself is preferred as the recipient when it is a valid email
                    // address. Otherwise only the first entry of Emails is tried, and later
                    // addresses are never considered.
                    CContact user = users[0];

                    // get recipient
                    string recipient = string.Empty;

                    // check if username is an email address
                    if (CTools.IsValidEmail(user.UserInfos.Username))
                    {
                        recipient = user.UserInfos.Username;
                    }
                    // check for a email address in the emails of the user
                    else if (user.Emails != null &&
                             user.Emails.Count > 0 &&
                             CTools.IsValidEmail(user.Emails[0].Value))
                    {
                        recipient = user.Emails[0].Value;
                    }

                    // Without a usable address the stored password stays unchanged, because
                    // generating and saving the new one happen only inside this branch.
                    if (!string.IsNullOrEmpty(recipient))
                    {
                        // generate new password
                        string newPassword = CTools.GeneratePassword(8);
                        // Goes through CContext.Controllers.User rather than this, so whichever
                        // IUserController is registered there performs the save. Its CResult
                        // becomes this method's result, and a save error stays in ErrorMessage
                        // without stopping the email that follows.
                        result = CContext.Controllers.User.SetPassword(user.Guid, newPassword);

                        // send email
                        CContext.Controllers.Actions.SendEmail(user.Guid, "", "", recipient, "", CApplicationsTWTLocalizer.PasswordForgottenTitle, CApplicationsTWTLocalizer.PasswordMessageContent + newPassword, "");

                        // On this path InfoMessage carries the address the password was sent to.
                        result.InfoMessage = recipient;
                    }
                    else
                    {
                        throw new Exception("Failed to send email, please contact your administrator");
                    }
                }
                else
                {
                    // Reached when more than one IsUser contact has the same normalised username.
                    throw new Exception("Multiple usernames found, please contact your administrator");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
                result.InfoMessage = username;
            }

            return result;
        }

        /// <summary>
        /// Get collaboration tools
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CCollaborationInfos[] GetCollaborationInfos(string guidToken)
        {
            // Null, rather than an empty array, tells the caller that the lookup failed. A user
            // with no entries gets an empty array.
            CCollaborationInfos[] result = null;

            try
            {
                // get user from token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

                // get tools
                result = CContext.Database.Queryable<CCollaborationInfos>().Where(i => i.UserGuid == guidUser).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Set collaboration tools
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="collaborationInfos"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult SetCollaborationInfos(string guidToken, CCollaborationInfos collaborationInfos)
        {
            CResult result = new CResult();

            try
            {
                // get user from token
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);


                // get tools
                CCollaborationInfos actualCollaborationInfos = CContext.Database.Queryable<CCollaborationInfos>().Where(i => i.UserGuid == user.Guid && (int)i.ServerType == (int)collaborationInfos.ServerType).FirstOrDefault();

                // The existing record is matched on user guid and ServerType compared as ints, so
                // each server type has at most one record reused here. A request whose Username
                // and Password are both blank is treated as removing that server type's record.
                if (string.IsNullOrWhiteSpace(collaborationInfos.Username) && string.IsNullOrWhiteSpace(collaborationInfos.Password))
                {
                    // delete if it's empty
                    if (actualCollaborationInfos != null)
                    {
                        // Deletion happens only when a record exists. Clearing a type that was
                        // never stored is a silent no-op.
                        CContext.Database.Delete<CCollaborationInfos>(new string[] { actualCollaborationInfos.Guid });
                    }
                }
                else
                {
                    // save
                    if (actualCollaborationInfos != null)
                    {
                        // Taking over the stored guid ties this save to the existing record for
                        // the server type.
                        collaborationInfos.Guid = actualCollaborationInfos.Guid;
                    }
                    // UserGuid is overwritten with the token's user, whatever the client sent in
                    // collaborationInfos.
                    collaborationInfos.UserGuid = user.Guid;
                    CContext.Database.Save<CCollaborationInfos>(collaborationInfos);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Get user's profiles
        /// </summary>
        /// <param name="guidUser"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CProfile[] GetProfiles(string guidUser)
        {
            // Returns null on a database error and an empty array when the user has no profiles.
            // GetProfile, RemoveRuleFromAllProfile and RemoveRulesFromAllProfile react differently
            // to the two.
            CProfile[] result = null;

            try
            {
                // get profiles
                result = CContext.Database.Queryable<CProfile>().Where(p => p.UserGuid == guidUser).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Set active profile
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="guidProfile"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CProfile> SetActiveProfile(string guidUser, string guidProfile)
        {
            CResult<CProfile> result = new CResult<CProfile>();

            try
            {
                // get user
                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == guidUser);

                // get profile
                CProfile profile = CContext.Database.Queryable<CProfile>().FirstOrDefault(p => p.Guid == guidProfile);

                // Only the existence of the profile, the user and the user's UserInfos is
                // required. The update writes just the UserInfos.ActiveProfileGuid path of the
                // contact instead of saving the whole record.
                if (profile != null && user != null && user.UserInfos != null)
                {
                    // set profile guid
                    CContext.Database.Update<CContact>(user.Guid, "UserInfos.ActiveProfileGuid", profile.Guid);

                    // Result is set only after the update call. A result with neither Result nor
                    // ErrorMessage therefore means one of the lookups found nothing.
                    result.Result = profile;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult ChangeProfilesOutNumber(string guidUser, string numberFrom, string numberTo)
        {
            return new CResult();
        }

        /// <summary>
        /// Get the current profile
        /// </summary>
        /// <param name="guidUser"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CProfile GetActiveProfile(string guidUser)
        {
            // Null is returned after an error, and also when the stored active guid points at no
            // profile.
            CProfile result = null;

            try
            {
                // get user
                string guidProfile = CContext.Database.Queryable<CContact>().Where(m => m.Guid == guidUser).Select(m => m.UserInfos.ActiveProfileGuid).FirstOrDefault();

                // get profile
                if (guidProfile == null)
                {
                    // A null ActiveProfileGuid, which FirstOrDefault also yields when no contact
                    // matches, falls back to the default profile. That profile is created if
                    // needed and then stored as active, so the next call takes the other branch.
                    result = GetDefaultProfile(guidUser);

                    // set active profile
                    if (result != null)
                    {
                        // When the default profile was just created, CreateDefaultProfile has
                        // already made it active, so this writes the same guid again. The returned
                        // CResult is ignored, and the profile is returned even if this update
                        // fails.
                        SetActiveProfile(guidUser, result.Guid);
                    }
                }
                else
                {
                    // An active guid that matches no profile yields null here, with no fallback to
                    // the default profile.
                    result = CContext.Database.Queryable<CProfile>().FirstOrDefault(m => m.Guid == guidProfile);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Get default profile and create it if it's not exist
        /// </summary>
        /// <param name="guidUser"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CProfile GetDefaultProfile(string guidUser)
        {
            CProfile result = null;

            try
            {
                // The default is the user's first profile flagged IsDefault. If several are
                // flagged, the store's order decides which one is returned.
                result = CContext.Database.Queryable<CProfile>().Where(p => p.UserGuid == guidUser && p.IsDefault == true).FirstOrDefault();

                // After creating the default, the profile is queried again instead of using
                // CreateDefaultProfile's return value. If creation failed, the second query
                // usually finds nothing and the method returns null.
                if (result == null)
                {
                    // create default profile if it's not exist
                    CreateDefaultProfile(guidUser);

                    // get default profile
                    result = CContext.Database.Queryable<CProfile>().Where(p => p.UserGuid == guidUser && p.IsDefault == true).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Create VM profile
        /// </summary>
        /// <param name="guidUser">User guid</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateVMProfile(string guidUser)
        {
            try
            {
                // The VM profile is never the default. Both its answer and out numbers are the
                // user's first device number: a user whose first device is 201 gets AnswerNumber =
                // OutNumber = 201, and a user without devices gets empty strings.
                CProfile profile = new CProfile();
                profile.UserGuid = guidUser;
                profile.Name = "VM";
                profile.AnswerNumber = this.GetUserDefaultDevice(guidUser);
                profile.OutNumber = profile.AnswerNumber;
                profile.IsDefault = false;

                // save profile
                var result = this.SaveProfile(guidUser, profile);

                // The voice mail rule is created only after the save returned a profile, because
                // the rule needs result.Result.Guid. It also needs the user's DomainGuid, so it is
                // skipped when the contact cannot be loaded.
                if (result != null && result.Result != null)
                {
                    var user = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == guidUser);

                    if (user != null)
                    {
                        // Create new default VM rule
                        CContext.Controllers.Rules.CreateDefaultVoiceMailRule(guidUser, user.DomainGuid, result.Result.Guid);
                    }
                }

                // ThrowIfError runs only after the rule step. Whatever it raises is just logged,
                // since this method returns nothing.
                result.ThrowIfError();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Create a default profile
        /// </summary>
        /// <param name="guidUser"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CProfile CreateDefaultProfile(string guidUser)
        {
            try
            {
                // Built like the VM profile but named Default and flagged IsDefault, which is the
                // flag GetDefaultProfile queries for.
                CProfile profile = new CProfile();
                profile.UserGuid = guidUser;
                profile.Name = "Default";
                profile.AnswerNumber = this.GetUserDefaultDevice(guidUser);
                profile.OutNumber = profile.AnswerNumber;
                profile.IsDefault = true;

                // save profile
                var result = this.SaveProfile(guidUser, profile);
                // Placed before SetActiveProfile, so a save error raised here skips making the
                // profile active and returns null through the catch.
                result.ThrowIfError();

                // change current profile
                this.SetActiveProfile(guidUser, result.Result.Guid);

                // The returned profile is the one from SaveProfile's result, carrying whatever
                // Guid the store gave it.
                return result.Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// Save a profile
        /// If the result is not null, the OK is true, the result is the saved CProfile
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CProfile> SaveProfile(string guidUser, CProfile profile)
        {
            // Starts as an empty result so the catch always has an object to write ErrorMessage
            // into, even if the save call itself throws.
            CResult<CProfile> result = new CResult<CProfile>();

            try
            {
                // set user guid
                profile.UserGuid = guidUser;

                // save profile
                result = CContext.Database.Save<CProfile>(profile);

                // Anything ThrowIfError raises is caught and copied into ErrorMessage. That is why
                // the rule methods below test ErrorMessage instead of catching exceptions. Before
                // saving, the profile's UserGuid is overwritten with guidUser, whatever it
                // carried.
                result.ThrowIfError();
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Return the token of the first administrator
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAdminTLKUserToken()
        {
            // The search runs only while the cache is empty. A successful lookup is therefore done
            // once per instance, but a failed one is repeated on every call.
            if (string.IsNullOrEmpty(_adminTLKUser))
            {
                // Candidates are users that have devices and user infos, ordered by Firstname.
                // Among several admin users, the alphabetically first one that has a token wins.
                var contacts = from c in CContext.Database.Queryable<CContact>()
                               where
                                   c.IsUser == true &&
                                   c.Devices != null &&
                                   c.UserInfos != null
                               orderby c.Firstname
                               select c;

                // Count() runs the query, and the foreach below runs it again, so the store is
                // queried twice when there are candidates.
                if (contacts != null && contacts.Count() > 0)
                {
                    foreach (var c in contacts)
                    {
                        if (c.Devices != null)
                        {
                            // A user qualifies when any of its devices has the Number "admin".
                            if (c.Devices.Any(d => d.Number == "admin"))
                            {
                                var token = CContext.Controllers.Tokens.GetTokenByUser(c.Guid);
                                // A qualifying user without a token is skipped, and the search
                                // continues with the next one. If none has a token, the cache
                                // stays empty.
                                if (token != null)
                                {
                                    _adminTLKUser = token.Guid;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Returns the cached token guid, or an empty string when no admin user with a token
            // was found.
            return _adminTLKUser;
        }

        /// <summary>
        /// Return the out number for a user profile
        /// </summary>
        /// <param name="guidUser"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUserDefaultDevice(string guidUser)
        {
            string ret = string.Empty;

            // get user
            CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == guidUser);

            // The default device is simply Devices[0]. An empty string is returned for an unknown
            // user, a missing or empty device list, or a null first entry. There is no try/catch
            // here, so database exceptions reach the caller.
            if (user != null && user.Devices != null &&
                user.Devices.Count > 0 && user.Devices[0] != null)
            {
                ret = user.Devices[0].Number;
            }

            return ret;
        }

        /// <summary>
        /// Return actual out number
        /// </summary>
        /// <param name="guidUser"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetActualOutNumber(string guidUser)
        {
            string ret = string.Empty;

            try
            {
                // GetActiveProfile may create and activate a default profile for a user who has
                // none.
                var profile = this.GetActiveProfile(guidUser);

                // If the active profile is null, reading OutNumber throws and the catch logs it,
                // leaving the empty string. A whitespace-only OutNumber is also returned as empty.
                if (!string.IsNullOrWhiteSpace(profile.OutNumber))
                {
                    ret = profile.OutNumber;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return ret;
        }

        /// <summary>
        /// Set left/right number in profile
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="guidProfile"></param>
        /// <param name="outNumber"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CProfile> SetOutNumberInProfile(string guidUser, string guidProfile, string outNumber)
        {
            CResult<CProfile> result = new CResult<CProfile>();

            try
            {
                CProfile profile = CContext.Database.Queryable<CProfile>().FirstOrDefault(m => m.Guid == guidProfile);

                // The empty-number check comes before the profile check. An empty outNumber for an
                // unknown profile therefore reports EmptyNumber.
                if (string.IsNullOrEmpty(outNumber))
                {
                    result.ErrorMessage = EError.EmptyNumber.ToString();
                }
                else if (profile == null)
                {
                    result.ErrorMessage = EError.ProfileNotFound.ToString();
                }
                else
                {
                    profile.OutNumber = outNumber;

                    // The result is replaced by the Save call's CResult<CProfile>. The profile is
                    // loaded by guid alone, and guidUser plays no part in the update.
                    result = CContext.Database.Save<CProfile>(profile);
                }

                // Applies to both the validation messages set above and the Save result. Whatever
                // it raises is caught and its message written to ErrorMessage.
                result.ThrowIfError();
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Delete profile
        /// </summary>
        /// <param name="guidProfile"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult DeleteProfile(string guidUser, string guidProfile)
        {
            CResult result = new CResult();

            try
            {
                // Get profile from GUID
                CProfile profile = CContext.Database.Queryable<CProfile>().FirstOrDefault(m => m.Guid == guidProfile);

                // Deleting needs all three conditions: the profile exists, belongs to guidUser and
                // is not the default. The else-if chain reports the first one that fails, testing
                // existence first. Another user's default profile therefore reports the ownership
                // message, not the default one.
                if (profile != null && profile.UserGuid == guidUser && profile.IsDefault != true)
                {
                    // The result is replaced by the Delete call's CResult, so a store error comes
                    // back through it.
                    result = CContext.Database.Delete<CProfile>(new string[] { guidProfile });
                }
                else if (profile == null)
                {
                    result.ErrorMessage = EError.ProfileNotFound.ToString();
                }
                else if (profile.UserGuid != guidUser)
                {
                    result.ErrorMessage = "Try to delete a profile from another user";
                }
                else if (profile.IsDefault)
                {
                    result.ErrorMessage = "Cannot remove default profile";
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Add a rule guid to a profile
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="guidProfile"></param>
        /// <param name="guidRule"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AddRuleToProfile(string guidUser, string guidProfile, string guidRule)
        {
            // Errors are reported as EError codes, not messages: OK, ProfileNotFound or
            // UnknownError.
            EError result = EError.OK;
            CProfile profile = null;

            try
            {
                // A blank guidProfile targets the user's active profile. Through GetActiveProfile,
                // that may first create and activate a default profile.
                if (string.IsNullOrWhiteSpace(guidProfile))
                {
                    // get active profile
                    profile = GetActiveProfile(guidUser);
                }
                else
                {
                    // An explicit guidProfile is loaded by guid alone. SaveProfile later stamps
                    // guidUser onto it as its UserGuid.
                    profile = CContext.Database.Queryable<CProfile>().FirstOrDefault(m => m.Guid == guidProfile);
                }

                if (profile == null)
                {
                    result = EError.ProfileNotFound;
                }
                else
                {
                    // Profiles stored without a rule list get an empty one, so the first rule can
                    // be added.
                    if (profile.RulesGuids == null)
                    {
                        profile.RulesGuids = new List<string>();
                    }

                    // add rule guid in the profile
                    if (!profile.RulesGuids.Contains(guidRule))
                    {
                        // Reached only when the guid is not yet present. A repeated call returns
                        // OK without saving, so entries are never duplicated by this method.
                        profile.RulesGuids.Add(guidRule);

                        // save profile
                        if (!string.IsNullOrWhiteSpace(SaveProfile(guidUser, profile).ErrorMessage))
                        {
                            // A save error becomes UnknownError. The message itself is only in the
                            // log written by SaveProfile.
                            result = EError.UnknownError;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result = EError.UnknownError;
            }

            return result;
        }

        /// <summary>
        /// Remove a rule guid to a profile
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="guidProfile"></param>
        /// <param name="guidRule"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError RemoveRuleFromProfile(string guidUser, string guidProfile, string guidRule)
        {
            EError result = EError.OK;
            CProfile profile = null;

            try
            {
                // Unlike AddRuleToProfile, a blank guidProfile is not resolved to the active
                // profile; it is looked up as given.
                profile = CContext.Database.Queryable<CProfile>().FirstOrDefault(m => m.Guid == guidProfile);

                if (profile == null)
                {
                    result = EError.ProfileNotFound;
                }
                else
                {
                    // Nothing is saved when the list is null or does not hold the rule, and the
                    // result stays OK.
                    if (profile.RulesGuids != null &&
                        profile.RulesGuids.Contains(guidRule))
                    {
                        // List.Remove drops only the first occurrence. AddRuleToProfile never adds
                        // a duplicate, so lists built by it lose the rule entirely.
                        profile.RulesGuids.Remove(guidRule);

                        // save profile
                        if (!string.IsNullOrWhiteSpace(SaveProfile(guidUser, profile).ErrorMessage))
                        {
                            result = EError.UnknownError;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result = EError.UnknownError;
            }

            return result;
        }

        /// <summary>
        /// Remove a rule guid to all user's profiles
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="guidRule"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError RemoveRuleFromAllProfile(string guidUser, string guidRule)
        {
            EError result = EError.OK;

            CProfile[] profiles = null;

            try
            {
                // get profiles
                profiles = this.GetProfiles(guidUser);

                // Null from GetProfiles means a database error and is reported as ProfileNotFound.
                // An empty array keeps the result OK.
                if (profiles == null)
                {
                    result = EError.ProfileNotFound;
                }
                else if (profiles != null && profiles.Count() > 0)
                {
                    // Each profile holding the rule is saved on its own. A failed save sets
                    // UnknownError, but the loop goes on with the rest, and earlier saves are not
                    // undone. For example, with three matching profiles and a failure on the
                    // second, the first and third are still saved and the result is UnknownError.
                    profiles.ToList().ForEach(p =>
                    {
                        if (p.RulesGuids != null &&
                            p.RulesGuids.Contains(guidRule))
                        {
                            p.RulesGuids.Remove(guidRule);

                            // save profile
                            if (!string.IsNullOrWhiteSpace(SaveProfile(guidUser, p).ErrorMessage))
                            {
                                result = EError.UnknownError;
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result = EError.UnknownError;
            }

            return result;
        }

        /// <summary>
        /// Remove a rules guid to all user's profiles
        /// </summary>
        /// <param name="guidUser"></param>
        /// <param name="guidRules"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError RemoveRulesFromAllProfile(string guidUser, string[] guidRules)
        {
            EError result = EError.OK;

            CProfile[] profiles = null;

            try
            {
                // get profiles
                profiles = this.GetProfiles(guidUser);

                if (profiles == null)
                {
                    result = EError.ProfileNotFound;
                }
                else if (profiles != null && profiles.Count() > 0)
                {
                    profiles.ToList().ForEach(p =>
                    {
                        // Unlike the single-rule variant, every profile that has a RulesGuids list
                        // is saved when guidRules is non-empty, even when none of the guids were
                        // in it. A null or empty guidRules saves nothing and returns OK.
                        if (p.RulesGuids != null && guidRules != null && guidRules.Length > 0)
                        {
                            guidRules.ToList().ForEach(guidRule =>
                            {
                                // Each guid is removed once, by its first occurrence.
                                if (p.RulesGuids.Contains(guidRule))
                                {
                                    p.RulesGuids.Remove(guidRule);
                                }
                            });

                            // save profile
                            if (!string.IsNullOrWhiteSpace(SaveProfile(guidUser, p).ErrorMessage))
                            {
                                result = EError.UnknownError;
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result = EError.UnknownError;
            }

            return result;
        }

        /// <summary>
        /// This method is used by the TLK filter dropdown search tool
        /// </summary>
        /// <param name="guidType">Agenda/PQ</param>
        /// <param name="search"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<CMiniData> SearchForRulesFilter(string guidToken, EGuidType guidType, string search)
        {
            try
            {
                // get user
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

                // Normalize function
                Func<string, string> Normalize =
                (s) =>
                {
                    // Normalize makes matching case-insensitive, drops spaces and folds the
                    // accented letters listed below onto a base letter. "Équipe Nord" lower-cases
                    // to "équipe nord", loses its space and becomes "equipenord", so a search for
                    // "equipe n" matches it. A null input is returned as null.
                    if (s != null)
                    {
                        s = s.ToLower();
                        s = s.Replace(" ", "");
                        s = s.Replace("é", "e");
                        s = s.Replace("è", "e");
                        s = s.Replace("ê", "e");
                        s = s.Replace("ë", "e");
                        s = s.Replace("ñ", "e");
                        s = s.Replace("à", "a");
                        s = s.Replace("â", "a");
                        s = s.Replace("ä", "a");
                        s = s.Replace("ã", "a");
                        s = s.Replace("á", "a");
                        s = s.Replace("ì", "i");
                        s = s.Replace("î", "i");
                        s = s.Replace("ï", "i");
                        s = s.Replace("í", "i");
                        s = s.Replace("ò", "o");
                        s = s.Replace("ô", "o");
                        s = s.Replace("ö", "o");
                        s = s.Replace("õ", "o");
                        s = s.Replace("ó", "o");
                        s = s.Replace("ù", "u");
                        s = s.Replace("û", "u");
                        s = s.Replace("ü", "u");
                        s = s.Replace("ú", "u");
                        s = s.Replace("ç", "c");
                        // '@' folds to 'a' as well, so a label containing "@" also matches a
                        // search that has an 'a' in that position.
                        s = s.Replace("@", "a");
                    }
                    return s;
                };

                // md list
                List<CMiniData> mds = new List<CMiniData>();

                // Only Directory and ContactsList fill the list. Any other guidType leaves it
                // empty, and an empty list is returned.
                switch (guidType)
                {
                    case EGuidType.Directory:
                        // Limited to directories the user is authorized for.
                        string[] guidsDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.Directory);

                        mds = (from d in CContext.Database.Queryable<CDirectory>()
                               where guidsDirectories.Contains(d.Guid)
                               select new CMiniData() { Guid = d.Guid, Label = d.Name, Type = EGuidType.Directory }).ToList();
                        break;
                    case EGuidType.ContactsList:
                        // Limited to contacts lists owned by the user.
                        mds = (from cl in CContext.Database.Queryable<CContactsList>()
                               where cl.OwnerGuid == guidUser
                               select new CMiniData() { Guid = cl.Guid, Label = cl.Name, Type = EGuidType.ContactsList }).ToList();
                        break;
                }

                // filter results
                if (!String.IsNullOrWhiteSpace(search))
                {
                    // Filtering happens in memory after all candidates are loaded. A label is
                    // removed when its normalised form does not contain the normalised search
                    // text. The search text is normalised again for every label.
                    mds.RemoveAll(md => !Normalize(md.Label).Contains(Normalize(search)));
                }

                return mds;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            // Null means the search failed. A search with no matches gives an empty list instead.
            return null;
        }

        /// <summary>
        /// Get alerter content to refresh alerter panel
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAlerterContent(string guidToken)
        {
            try
            {
                string ret = null;

                // get user from token
                string guidUserByToken = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

                // get page to get
                string alerterPage = CContext.Controllers.Parameters.GetValue(CTwsParameters.TWS_USER, CTwsParameters.VOR_ALERTERS_PAGE, guidUserByToken, CTwsParameters.VOR_ALERTERS_PAGE_DEFAULT);

                // get my application pages html content
                string html = CContext.ConfigPath + Path.DirectorySeparatorChar + @"VorAlerters" + Path.DirectorySeparatorChar + alerterPage;
                // Same steps as GetMyApplicationPages, but the name comes from VOR_ALERTERS_PAGE
                // under TWS_USER and is joined under the VorAlerters folder with the platform
                // separator. A value of alerts.html reads VorAlerters/alerts.html under
                // ConfigPath, and a missing file gives null.
                if (File.Exists(html))
                {
                    ret = File.ReadAllText(html, System.Text.Encoding.UTF8);
                }

                return ret;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Get user phones
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<CUserPhone> GetUserPhones(string guidToken)
        {
            try
            {
                // get user
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

                // Only phones whose UserGuid is the token's user are returned. Null means an
                // error.
                return CContext.Database.Queryable<CUserPhone>().Where(l => l.UserGuid == guidUser).ToList();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Save user phone
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="userPhone"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CUserPhone> SaveUserPhone(string guidToken, CUserPhone userPhone)
        {
            var result = new CResult<CUserPhone>();

            try
            {
                // get user
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

                // Overwriting UserGuid binds the phone to the caller, whatever the client sent.
                userPhone.UserGuid = guidUser;

                result = CContext.Database.Save<CUserPhone>(userPhone);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Delete user phone
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="guidUserPhone"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult DeleteUserPhone(string guidToken, string guidUserPhone)
        {
            var result = new CResult();

            try
            {
                // get user
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

                // get user phone
                CUserPhone userPhone = CContext.Database.Queryable<CUserPhone>().FirstOrDefault(l => l.Guid == guidUserPhone && l.UserGuid == guidUser);

                // The lookup matches both the phone guid and the caller's user guid. A phone
                // belonging to another user therefore reports "User phone not found" and is not
                // deleted.
                if (userPhone != null)
                {
                    result = CContext.Database.Delete<CUserPhone>(new string[] { guidUserPhone });
                }
                else
                {
                    result.ErrorMessage = "User phone not found";
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Get user presences
        /// </summary>
        /// <param name="guidUser"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CUserPresence[] GetUserPresences(string guidUser)
        {
            try
            {
                // Filtered by the user guid passed in, with no token check. Null means an error,
                // and an empty array means no presences.
                return CContext.Database.Queryable<CUserPresence>().Where(l => l.UserGuid == guidUser).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Save user presence
        /// </summary>
        /// <param name="userPresence"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CUserPresence> SaveUserPresence(CUserPresence userPresence)
        {
            var result = new CResult<CUserPresence>();

            try
            {
                // Saved exactly as received. Unlike SaveUserPhone, no user guid is stamped onto
                // the record here.
                result = CContext.Database.Save<CUserPresence>(userPresence);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Delete user presences
        /// </summary>
        /// <param name="guidsUserPresences"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult DeleteUserPresences(string[] guidsUserPresences)
        {
            var result = new CResult();

            try
            {
                // All guids go to the store in a single Delete call.
                result = CContext.Database.Delete<CUserPresence>(guidsUserPresences);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Store file
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult StoreFile(string guid, string filePath)
        {
            var result = new CResult();

            try
            {
                // Delegates to CContext.FilesStore. Only exceptions are converted here; an error
                // CResult from the store is returned as it is.
                result = CContext.FilesStore.Store(guid, filePath);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Get file
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<string> GetFile(string guid)
        {
            var result = new CResult<string>();

            try
            {
                // the file StoreFile put in the folder of the guid: its URL, as StoreFile gives it
                if (string.IsNullOrWhiteSpace(guid) || guid.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || guid.Contains(".."))
                {
                    result.ErrorMessage = "InvalidGuid";
                    return result;
                }

                // The check above keeps the guid to a single path segment, so values such as "a/b"
                // or ".." are refused before Path.Combine builds DataPath/S/guid.
                string folder = Path.Combine(CContext.DataPath, "S", guid);
                // When the folder holds several files, the one with the latest LastWriteTimeUtc is
                // chosen. A missing or empty folder gives null.
                FileInfo file = Directory.Exists(folder) ? new DirectoryInfo(folder).GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault() : null;

                if (file == null)
                {
                    result.ErrorMessage = "FileDoesNotExist";
                }
                else
                {
                    // DataURL is joined to "S" with no separator added, and the guid and file name
                    // follow after slashes. The file name is percent-escaped, so "my report.pdf"
                    // becomes "my%20report.pdf".
                    result.Result = (CContext.DataURL + "S").TrimEnd('/') + "/" + guid + "/" + Uri.EscapeDataString(file.Name);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// GetDevicePbxLink()
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CDevicePbxLink> GetDevicePbxLink(string guidToken)
        {
            // The checks below return early with a short code in ErrorMessage. Only a matching PBX
            // link fills Result.
            CResult<CDevicePbxLink> result = new CResult<CDevicePbxLink>();
            try
            {
                // An empty token sets ErrorMessage "EmptyToken" before result.Ok is tested for the
                // early return.
                if (string.IsNullOrEmpty(guidToken))
                    result.ErrorMessage= "EmptyToken";

                if (!result.Ok)
                    return result;

                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                if (user==null)
                {
                    // Internal1, Internal2 and Internal3 distinguish an unresolved user, a user
                    // without a usable first device, and a domain without PBX links.
                    result.ErrorMessage = "Internal1";
                    return result;
                }

                if (user.Devices == null || user.Devices.Count == 0 || user.Devices[0]==null)
                {
                    // Only the first device is considered, both here and for the credentials
                    // returned below.
                    result.ErrorMessage = "Internal2";
                    return result;
                }

                // test if many PBX link in pending
                // take the first
                List<CPbxLink> pbxLinks = CContext.Services.Admin(user.DomainGuid).TWS_GetPbxLinksByDomain(user.DomainGuid).ToList();
                
                // The links come from the admin service of the user's domain. When several exist,
                // the first one serves as the fallback below.
                if (pbxLinks == null || pbxLinks.Count < 1 || pbxLinks[0] == null)
                {
                    result.ErrorMessage = "Internal3";
                    return result;
                }

                // A first device without a PbxLinkGuid is given the domain's first link in memory
                // only. The contact is not saved here, so the same choice is made again on each
                // call.
                if (string.IsNullOrEmpty(user.Devices[0].PbxLinkGuid))
                    user.Devices[0].PbxLinkGuid = pbxLinks[0].Guid;

                // The first link whose Guid equals the device's PbxLinkGuid wins. Its address,
                // port, domain and guid are combined with the first device's number and password.
                foreach (CPbxLink pbxLink in pbxLinks)
                {
                    if (pbxLink != null && pbxLink.Guid==user.Devices[0].PbxLinkGuid)
                    {
                        result.Result = new CDevicePbxLink();
                        result.Result.Number = user.Devices[0].Number;
                        result.Result.Password = user.Devices[0].Pass;
                        result.Result.PbxIp = pbxLink.Ip;
                        result.Result.PbxPort = pbxLink.Port;
                        result.Result.PbxDomainGuid = pbxLink.DomainGuid;
                        result.Result.PbxGuid = pbxLink.Guid;
                        return result;
                    }
                }


            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            // If no link matches the device's PbxLinkGuid, the result has neither Result nor
            // ErrorMessage. Exceptions are logged without setting ErrorMessage either.
            return result;
        }
    }
}
