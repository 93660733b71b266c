/*
 * Reads contacts from the personal mail databases on a Lotus Domino server and yields them as
 * CContact objects. Connect must run first: it opens the Notes session that the other methods use.
 * OpenDatabase then matches people in the server's names.nsf to stored users by email address and
 * keeps each matching user's opened mail database in privateMailDb. GetContacts walks the
 * ($Contact) view of each kept database. For each document it sets curDoc, which getFieldRawValue
 * reads from, and stamps the contact with its owner's Guid. Disconnect recycles the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MailLinks;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;

namespace EvlaNex
{
    /// <summary>
    /// Reads contacts through the Notes session, not through LDAP; the base class supplies
    /// _directory, filename and getCurrentContact.
    /// </summary>
    public class CContactsReaderLotusPrivate : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Created by Connect, used by OpenDatabase to open databases, and recycled by Disconnect.
        /// </summary>
        private lotus.domino.Session connector;
        /// <summary>
        /// Stays null until OpenDatabase finds a person whose mail database opens and whose address
        /// matches a stored user.
        /// </summary>
        private List<MailLink> privateMailDb;
        /// <summary>
        /// The document being read during enumeration; GetContacts replaces it before each contact
        /// is built.
        /// </summary>
        private lotus.domino.Document curDoc;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Connect()
        {
            try
            {
                // The directory keeps its password encrypted, so it is decrypted just before the
                // session is created.
                string password = CHelps.Uncrypt(_directory.Password, null);

                // The server is addressed as "host:port"; for example, Host "notes1" and Port
                // "63148" give "notes1:63148".
                connector = lotus.domino.NotesFactory.createSession(_directory.Host + ":" + _directory.Port,
                    _directory.Username, password);

                // On initialise les champs non blancs par les lecteurs
                if (_directory.Fields == null)
                    _directory.Fields = new CContact();
                // Fields and DirectoryInfos are created when missing, so that setting ExternalKey
                // cannot hit a null.
                if (_directory.Fields.DirectoryInfos == null)
                    _directory.Fields.DirectoryInfos = new CDirectoryInfos();
                // "Guid" is the field that getFieldRawValue answers with the Notes document's
                // universal ID.
                _directory.Fields.DirectoryInfos.ExternalKey = "Guid";

                CLogger.InfoLog(filename, "Connection openned");
            }
            catch (lotus.domino.NotesException e)
            {
                CLogger.ErrorLog(filename, e);
                // Connection failures are logged and then rethrown as a plain Exception carrying
                // the Notes message text, so the caller sees them.
                throw new Exception(e.text, e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getCn(string fieldMap)
        {
            // Entries are separated by ';'. A bare entry replaces the "cn" default, and a
            // "dir:field" entry applies only when dir equals the directory name, ignoring case.
            // For example, "Other:x;Corp:mail" with name "corp" skips "Other:x" and returns
            // "mail".
            string result = "cn";
            string[] tmps = fieldMap.Split(';');
            foreach (string t in tmps)
            {
                string[] tmp = t.Split(':');
                if (tmp.Length == 1)
                    result = tmp[0];
                if (tmp.Length == 2 && !string.IsNullOrEmpty(tmp[0]) &&
                    _directory.Name.ToLower() == tmp[0].ToLower())
                    result = tmp[1];

                // The loop stops at the first entry that yields something other than "cn", so
                // later entries cannot override it.
                if (result != "cn")
                    break;
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getLotusValue(string val, bool isSecondPass = false)
        {
            string lotusValue = val;
            // Takes the text between the first '[' and the first ']', so "x[FullName]y" gives
            // "FullName". Input without a usable pair is retried once as "cn", which has no
            // brackets, so the result is "cn".
            if (val.IndexOf('[') >= 0 && val.IndexOf(']') > 1)
                lotusValue = lotusValue.Substring(val.IndexOf('[') + 1, val.IndexOf(']') - val.IndexOf('[') - 1);
            else if (!isSecondPass)
                return getLotusValue("cn", true);

            return lotusValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OpenDatabase()
        {
            // Only users of this directory's domain that have emails are loaded, with just Guid,
            // Emails and UserInfos. ToArray runs the query once, so each person's lookup in the
            // loop searches memory.
            IQueryable<CContact> contacts =
                CContext.Database.Queryable<CContact>().Where(u => u.IsUser && u.Emails != null &&
                                                                   u.DomainGuid == _directory.DomainGuid)
                    .Select(u => new CContact()
                    {
                        Guid = u.Guid,
                        Emails = u.Emails,
                        UserInfos = u.UserInfos
                    });
            CContact[] contactList = contacts.ToArray();

            // Ouverture du root
            try
            {
                lotus.domino.DbDirectory dbDir = connector.getDbDirectory(null);
                string name = dbDir.getName();
                // The directory name falls back to a fixed path when the server reports none.
                if (name == null)
                    name = "mail/tst.nsf";
                lotus.domino.Database dbBook = connector.getDatabase(name, "names.nsf", false);
                if (dbBook != null && dbBook.isOpen())
                {
                    string serverName = dbBook.getFileName();

                    CLogger.InfoLog(filename, @"Server is: " + serverName);
                    dbBook.setDelayUpdates(true);
                    lotus.domino.View pv = dbBook.getView("People");
                    lotus.domino.ViewNavigator vn = pv.createViewNav();
                    lotus.domino.ViewEntry ve = vn.getFirstDocument();
                    // The domain's mail-file format decides which People-document item holds the
                    // mail file name; it is computed once, before the loop.
                    string mf_format = CToolsLotus.GetDomainMailFileFormat(_directory.DomainGuid, _directory.Name);
                    string mf_user_file = CToolsLotus.GetMailFileItemFromFormat(mf_format, false);
                    while (ve != null)
                    {
                        try
                        {
                            lotus.domino.Document doc = ve.getDocument();

                            string mail_file = doc.getItemValue(mf_user_file).ToString();
                            if (!string.IsNullOrEmpty(mail_file))
                            {
                                string newMailFile = CToolsLotus.GetLotusFileNameFormatted(mail_file,
                                    mf_format,
                                    mf_user_file);
                                CLogger.InfoLog(filename, @"Mail Old " + mail_file + @" New " + newMailFile);
                                lotus.domino.Database db = connector.getDatabase(name, newMailFile, false);
                                CLogger.InfoLog(filename, @"Server name: " + newMailFile + @" Opened.");
                                string currentInternetAddress = doc.getItemValue("InternetAddress").ToString().Trim(new[] {'[', ']'});
                                if (!string.IsNullOrEmpty(currentInternetAddress))
                                {
                                    currentInternetAddress = currentInternetAddress.Replace("smtp:", "");
                                    currentInternetAddress = currentInternetAddress.Replace("SMTP:", "");
                                    CContact ctTws =
                                        contactList.FirstOrDefault(u => u.Emails.Count(v =>
                                                                            v.Value == currentInternetAddress.ToLower()) >
                                                                        0);
                                    if (ctTws != null)
                                    {
                                        if (db != null && db.isOpen())
                                        {
                                            CLogger.InfoLog(filename, @"Share: " + ctTws.UserInfos.Username + " => " +
                                                                      currentInternetAddress);

                                            // The list is created on the first match only, so it
                                            // stays null when nobody matches.
                                            if (privateMailDb == null)
                                                privateMailDb = new List<MailLink>();
                                            // Each link pairs the open mail database with the
                                            // stored user who owns it; GetContacts uses both.
                                            MailLink link = new MailLink();
                                            link.Mail = db;
                                            link.SetContact(ctTws);
                                            privateMailDb.Add(link);
                                        }
                                        else
                                            CLogger.WarnLog(filename, @"NoShare: " + currentInternetAddress);
                                    }
                                    else
                                        CLogger.WarnLog(filename,
                                            @"Can not found contact TWS for: " + currentInternetAddress + " Ignore");
                                }
                                else
                                    CLogger.WarnLog(filename, @"InternetAddress she be !NULL for: " + mail_file);
                            }
                            else
                                CLogger.WarnLog(filename, @"Contact MailFile is null.");
                        }
                        catch (lotus.domino.NotesException e)
                        {
                            // Errors for one person are logged and skipped. The finally block
                            // still advances the navigator, so a bad document does not stop the
                            // walk.
                            CLogger.ErrorLog(filename, e);
                        }
                        catch (Exception ex)
                        {
                            CLogger.ErrorLog(filename, ex);
                        }
                        finally
                        {
                            ve = vn.getNextDocument();
                        }
                    }
                }
                else
                    CLogger.WarnLog(filename, @"No names.nsf for Lotus Domino server");
            }
            catch (Exception e)
            {
                // Failures outside the per-person loop are logged and swallowed, and privateMailDb
                // keeps whatever links were already added.
                CLogger.ErrorLog(filename, e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<CContact> GetContacts()
            //Iterateur pour enumerer chaque entree
        {
            // The body is an iterator, so nothing runs until the caller enumerates. It yields
            // nothing if OpenDatabase found no match or did not run.
            if (privateMailDb == null)
                yield break;

            foreach (MailLink ldDomain in privateMailDb)
            {
                CLogger.InfoLog(filename, @"Reading: " + ldDomain.GetContact().UserInfos.Username);
                lotus.domino.View v = ldDomain.Mail.getView("($Contact)");
                lotus.domino.ViewNavigator vn = v.createViewNav();
                lotus.domino.ViewEntry ve = vn.getFirstDocument();
                int i = 0;
                while (ve != null)
                {

                    // curDoc must be set before getCurrentContact so that field reads come from
                    // this document. Because yield is lazy, curDoc moves on only when the caller
                    // asks for the next contact.
                    curDoc = ve.getDocument();
                    CContact contact = this.getCurrentContact(null);
                    if (contact.DirectoryInfos == null)
                        contact.DirectoryInfos = new CDirectoryInfos();
                    // Each contact is tied to the owner of the mailbox it came from, not to its
                    // own identity.
                    contact.DirectoryInfos.OwnerGuid = ldDomain.GetContact().Guid;
                    i++;
                    yield return contact;

                    ve = vn.getNextDocument();
                }
                // The count is logged only after the caller has enumerated the whole view.
                CLogger.InfoLog(filename, @"Read: " + i + " contacts for " + ldDomain.GetContact().UserInfos.Username);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentTwsContact)
        {
            // "Guid" maps to the document's universal ID. Any other name reads that item and trims
            // the brackets from the vector text, so "[Smith]" gives "Smith". A null vector gives
            // an empty string.
            string ret = string.Empty;
            switch (fieldName)
            {
                case "Guid":
                    ret = curDoc.getUniversalID();
                    break;
                default:
                {
                    //Get the value
                    java.util.Vector v = curDoc.getItemValue(fieldName);
                    if (v != null)
                    {
                        ret = v.toString();
                        ret = ret.Trim(new[] {'[', ']'});
                    }
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Releases the Notes session; it relies on Connect having created connector.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
            //Deconnecte le lecteur de la source de contacts
            connector.recycle();
        }

        /// <summary>
        /// Hides the base Template with a fresh, empty CDirectory on every get.
        /// </summary>
        public new CDirectory Template
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return new CDirectory();
            }
        }
    }
}
