/*
 * Stores and looks up voice-mail messages as CDocument records that carry a CMediaFile describing
 * an existing audio file. It also builds the disk directory, new file name and URL for a user's
 * messages. The path and URL helpers find the user's contact, take its domain and pass it to
 * InitParameter. That sets the shared _domainGuid field, so the last domain resolved decides later
 * paths built by the same instance. Most methods first parse their guid argument with new Guid, so
 * a malformed value throws into the catch, which logs it instead of querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using TWS_Constants;
using TWS_Interfaces;
using TWS_Database;
using TWS_Factory;
using TWS_Logger;
using SelleNia;

using Telvirex.TWS.Tools;
using TWS_Localizing;

namespace TWS_MediaFileController
{
	public class CMailMsgDataManager
	{
		private string _appGuid;
		private string _domainGuid;
		/// <summary>
		/// Created on first read of Instance through the parameterless constructor, so its domain
		/// stays empty until InitParameter receives one.
		/// </summary>
		static private CMailMsgDataManager _instance;

		public static CMailMsgDataManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new CMailMsgDataManager();
				return _instance;
			}
		}


		/// <summary>
		/// The leading separator makes this a rooted fragment, for example
		/// "/TWS_MediaServer/TWS-MAL/Messages" on Unix. It is joined to CContext.DataPath by string
		/// concatenation rather than Path.Combine, which would discard DataPath when given a rooted
		/// second part.
		/// </summary>
		private string _directoryMsgMALData = Path.Combine(Path.DirectorySeparatorChar + "TWS_MediaServer", "TWS-MAL", "Messages");
		/// <summary>
		/// URL counterpart of the directory above; it is appended to CContext.DataURL with "/"
		/// separators.
		/// </summary>
		private string _urlDirectoryAnnMALData = @"/TWS_MediaServer/TWS-MAL/Messages";

		/// <summary>
		/// Defaults that InitParameter replaces with the domain's email configuration when one is
		/// found.
		/// </summary>
		private string _urlWebRootMAL = "http://[-ServerName-]";
		private string _urlWebDirectoryMAL = @"/tws/TWS_Data";


		/// <summary>
		/// CFactory.Init runs before any other setup. The domain starts empty, so the first
		/// InitParameter call with a real domain always loads the configuration.
		/// </summary>
		public CMailMsgDataManager()
		{
			CFactory.Init();
			_appGuid = CTwsApplicationsGuids.MAL;
			_domainGuid = String.Empty;
		}

		public CMailMsgDataManager(string domainGuid)
		{
			CFactory.Init();
			_appGuid = CTwsApplicationsGuids.MAL;
			InitParameter(domainGuid);
		}

		/// <summary>
		/// Reloads only for a non-empty domain different from the current one, so null, empty or
		/// repeated values keep the existing domain and web settings. If the configuration is null,
		/// _domainGuid still changes but the web fields keep their previous values.
		/// </summary>
		public void InitParameter(string domainGuid)
		{
			if (!String.IsNullOrEmpty(domainGuid) && domainGuid != _domainGuid)
			{

				_domainGuid = domainGuid;
				CEmailConfiguration emailConfiguration = CContext.Controllers.Admin.GetEmailConfigurationByApplicationShortName(CTwsApplicationsGuids.MAL, _domainGuid);

				if (emailConfiguration != null)
				{
					_urlWebRootMAL = emailConfiguration.WebRoot;
					_urlWebDirectoryMAL = emailConfiguration.WebDirectory;
				}
			}
		}

		/// <summary>
		/// Builds an audio media entry from a file that must already exist, links the owner's
		/// contact details when found, and saves the document. A missing file yields
		/// ERROR_DIR_NOT_EXIST, and exceptions are logged with their message placed in the result.
		/// </summary>
		public CResult<CDocument> AddMessage(string domainGuid, string userGuid, string filePath, string remoteContact, string contactGuid, string url, DateTime timeStart, DateTime timeEnd, long duration, EMailMessageState state)
		{
			CResult<CDocument> result = new CResult<CDocument>();
			try
			{
				FileInfo fileInfo = new FileInfo(filePath);
				if (fileInfo.Exists)
				{
					CMediaFile mediaItem = new CMediaFile();
					CDocument document = new CDocument();

					mediaItem.ApplicationGuid = CTwsApplicationsGuids.MAL;
					mediaItem.OwnerGuid = userGuid;
					mediaItem.Path = fileInfo.FullName;
					mediaItem.Directory = fileInfo.DirectoryName;
					mediaItem.MediaType = EMediaTWSType.AUDIO;
					mediaItem.Size = fileInfo.Length;
					// An empty url is derived from the user's domain and the file name. An empty
					// string comes back from the helper when the domain or directory cannot be
					// resolved.
					mediaItem.URL = string.IsNullOrEmpty(url) ? this.GetMessageURLPathName(CTwsApplicationsGuids.MAL, userGuid, fileInfo.Name) : url;
					mediaItem.DateStart = timeStart;
					mediaItem.DateEnd = timeEnd;
					mediaItem.Duration = duration;
					// State is stored as the enum name, which is the same form the state queries
					// below compare against.
					mediaItem.State = state.ToString();

					document.OwnerGuid = userGuid;
                    document.ActionType = EActionType.VOICE_MAIL;
					// The message time is the call's end time, not its start.
					document.CreateOn = timeEnd;
					document.ToPhone = remoteContact;

					//Recupèration du nom du contact
					CContact remoteContactobj = CContext.Controllers.Contacts.GetContactOrSearchByPhoneNumber(domainGuid, userGuid, contactGuid, remoteContact);
					if (remoteContactobj != null)
					{
						document.ToFirstName = remoteContactobj.Firstname;
						document.ToLastName = remoteContactobj.Lastname;
						document.ToGuid = remoteContactobj.PersonGuid;
					}

					// Give the access to the current user
					document.Acls = new List<string> { userGuid };
					document.MediaFile = mediaItem;

					// The media file guid is generated from the media item itself and assigned
					// before the single Save call.
					document.MediaFile.Guid = new CGuidGenerator().GenerateId(null, document.MediaFile).ToString();
					result = CContext.Database.Save<CDocument>(document);
				}
				else
					result.ErrorMessage = EError.ERROR_DIR_NOT_EXIST.ToString();
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public CResult DeleteMessage(string mailGuid)
		{
			CResult result = new CResult();
			try
			{
				Guid auxGuid = new Guid(mailGuid);
				// The parsed guid serves only as validation; the delete receives the original
				// string in a one-element list.
				result = CContext.Database.Delete<CDocument>(new List<string> { mailGuid });
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Delete all user's voice mail
		/// </summary>
		/// <param name="userGuid"></param>
		/// <returns></returns>
		public CResult DeleteUserMessage(string userGuid)
		{
			CResult result = new CResult();
			try
			{
				Guid auxGuid = new Guid(userGuid);
				// Collects every voice mail the user owns, whatever its state, including ones
				// marked DELETED, and removes them all in one Delete call.
				List<string> mailsGuids = CContext.Database.Queryable<CDocument>().Where(m => m.OwnerGuid == userGuid && m.ActionType == EActionType.VOICE_MAIL).Select(m => m.Guid).ToList();
				result = CContext.Database.Delete<CDocument>(mailsGuids);
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;

		}


		/// <summary>
		/// Loads the message through GetMailMessage, rewrites only its media file state, and saves
		/// the whole document. Any save error is copied into the returned result.
		/// </summary>
		public CResult ChangeMessageState(string mediaGuid, EMailMessageState state)
		{
			CResult result = new CResult();
			try
			{


				Guid auxGuid = new Guid(mediaGuid);


				CResult<CDocument> document = GetMailMessage(mediaGuid);

				if (document != null && document.Ok && document.Result.MediaFile != null)
				{
					//Changement de l'état
					document.Result.MediaFile.State = state.ToString();

					document = CContext.Database.Save<CDocument>(document.Result);


					if (document != null && !document.Ok)
						result.ErrorMessage = document.ErrorMessage;

				}
				else
					result.ErrorMessage = document.ErrorMessage;
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}


		/// <summary>
		/// Get List of User Message not deleted
		/// Get the user Messages
		/// </summary>
		/// <param name="userGuid"></param>
		/// <returns></returns>
		public CDocument[] GetUserMessages(string userGuid)
		{
			try
			{
				Guid auxGuid = new Guid(userGuid);

				// DELETED messages are excluded, so that state hides a message here without
				// removing it. Results are ordered newest first by DateStart.
				IEnumerable<CDocument> documents = CContext.Database.Queryable<CDocument>().Where(m => m.OwnerGuid == userGuid && m.ActionType == EActionType.VOICE_MAIL && m.MediaFile != null && m.MediaFile.State != EMailMessageState.DELETED.ToString()).OrderByDescending(m => m.MediaFile.DateStart);

				// Returns null, not an empty array, both when nothing matches and after an
				// exception.
				if (documents != null && documents.ToList().Count() > 0)
				{
					// The list is passed through Tools.ModifyFilePaths, and that output is what
					// gets returned.
					documents = Tools.ModifyFilePaths<CDocument>(documents.ToList());
					return documents.ToArray();
				}
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
			}
			return null;
		}


		public CResult<CDocument[]> GetAllUserMessagesByState(string userGuid, EMailMessageState state)
		{
			CResult<CDocument[]> result = new CResult<CDocument[]>();

			try
			{
				Guid auxGuid = new Guid(userGuid);

				// Matches one exact state name; unlike GetUserMessages, this method returns an
				// empty array when nothing matches.
				IEnumerable<CDocument> documents = CContext.Database.Queryable<CDocument>().Where(m => m.OwnerGuid == userGuid && m.ActionType == EActionType.VOICE_MAIL && m.MediaFile != null && m.MediaFile.State == state.ToString()).OrderByDescending(m => m.MediaFile.DateStart);

				if (documents != null && documents.ToList().Count() > 0)
				{
					documents = Tools.ModifyFilePaths<CDocument>(documents.ToList());
					result.Result = documents.ToArray();
				}
				else
					result.Result = new CDocument[] { };

			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}

			return result;
		}

		/// <summary>
		/// Returns the number of matches, 0 when there are none, and -1 when an exception is
		/// caught, so callers can tell an error apart from an empty mailbox.
		/// </summary>
		public int CountAllUserMessagesByState(string userGuid, EMailMessageState state)
		{
			int count = 0;

			try
			{

				Guid auxGuid = new Guid(userGuid);

				count = CContext.Database.Queryable<CDocument>().Where(m => m.OwnerGuid == userGuid && m.ActionType == EActionType.VOICE_MAIL && m.MediaFile != null && m.MediaFile.State == state.ToString()).ToList().Count;

			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				count = -1;
			}

			return count;
		}

		public CDocument GetLastMessage(string userGuid)
		{
			CDocument lastUserMessage = null;
			try
			{
				return lastUserMessage;

			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
			}

			return null;
		}

		/// <summary>
		/// Récupère un message à partir de son guid
		/// </summary>
		/// <param name="mailGuid"></param>
		/// <returns></returns>
		public CResult<CDocument> GetMailMessage(string mailGuid)
		{
			CResult<CDocument> result = new CResult<CDocument>();
			try
			{
				Guid auxGuid = new Guid(mailGuid);
				result.Result = CContext.Database.Queryable<CDocument>().FirstOrDefault(m => m.Guid == mailGuid && m.ActionType == EActionType.VOICE_MAIL);
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Génère le Path ou l'on doit écrire le message de la MAL.
		/// on le nomenclature est le suivante:
		/// /domain guid/user guid/guid_mail.wav
		/// </summary>
		/// <returns></returns>
		public CResult<string> GetNewMessageFileName(string userGuid)
		{
			CResult<string> result = new CResult<string>();
			string domainGuid = string.Empty;
			try
			{
				Guid auxGuid = new Guid(userGuid);

				if (domainGuid == String.Empty)
				{
					CContact contact = CContext.Database.Queryable<CContact>().First(obj => obj.Guid == userGuid);
					if (contact != null)
						domainGuid = contact.DomainGuid;
					else
						result.ErrorMessage = "Not Found#";
				}

				InitParameter(domainGuid);


				result.Result = GetMailDirectoryByUserGuid(userGuid);
				// An empty directory means resolution failed, so no file name is appended in that
				// case.
				if (!String.IsNullOrEmpty(result.Result))
					result.Result = result.Result + Path.DirectorySeparatorChar + Guid.NewGuid().ToString() + ".wav";
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		public string GetMailDirectoryByUserGuid(string userGuid)
		{
			string directory = string.Empty;
			string domainGuid = String.Empty;

			try
			{
				Guid auxGuid = new Guid(userGuid);

				if (domainGuid == String.Empty)
				{
					CContact contact = CContext.Database.Queryable<CContact>().First(obj => obj.Guid == userGuid);
					if (contact != null)
					{
						domainGuid = contact.DomainGuid;
					}
					else
						return String.Empty;
				}

				InitParameter(domainGuid);

				// Uses the _domainGuid field set by InitParameter. If the contact's domain is
				// empty, the domain from an earlier call is used instead.
				directory = CContext.DataPath + _directoryMsgMALData + Path.DirectorySeparatorChar + _domainGuid + Path.DirectorySeparatorChar + userGuid;

				DirectoryInfo dir = new DirectoryInfo(directory);

				// Creates the whole directory chain on first use. Any failure is caught and turned
				// into an empty string.
				if (directory != string.Empty && !dir.Exists)
					dir.Create();

			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				directory = string.Empty;
			}
			return directory;
		}

		/// <summary>
		/// Resolves the domain here and again inside GetMessageURLDirectoryByUserGuid, then joins
		/// the directory URL and file name with "/".
		/// </summary>
		public string GetMessageURLPathName(string appGuid, string userGuid, string msgFileName)
		{
			string path = string.Empty;
			string domainGuid = string.Empty;
			try
			{
				Guid auxGuid = new Guid(userGuid);

				if (domainGuid == String.Empty)
				{
					CContact contact = CContext.Database.Queryable<CContact>().First(obj => obj.Guid == userGuid);
					if (contact != null)
						domainGuid = contact.DomainGuid;
					else
						return string.Empty;
				}

				InitParameter(domainGuid);


				path = GetMessageURLDirectoryByUserGuid(appGuid, userGuid);
				if (path != string.Empty)
				{
					path = path + "/" + msgFileName;
				}

				return path;
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				return path;
			}
		}

		public string GetMessageURLDirectoryByUserGuid(string appGuid, string userGuid)
		{
			string path = string.Empty;
			string domainGuid = String.Empty;
			Guid auxGuid;
			try
			{
				auxGuid = new Guid(userGuid);

				if (domainGuid == String.Empty)
				{
					CContact contact = CContext.Database.Queryable<CContact>().First(obj => obj.Guid == userGuid);
					if (contact != null)
						domainGuid = contact.DomainGuid;
					else
						return string.Empty;
				}

				InitParameter(domainGuid);

				// Only the MAL application gets a URL. Any other appGuid gives an empty string,
				// which GetMessageURLPathName then returns unchanged.
				if (appGuid == CTwsApplicationsGuids.MAL)
					path = CContext.DataURL + _urlDirectoryAnnMALData + "/" + _domainGuid + "/" + userGuid;
			}
			catch (System.Exception ex)
			{
				CLogger.Error(ex);
				path = string.Empty;
			}
			return path;
		}
	}
}
