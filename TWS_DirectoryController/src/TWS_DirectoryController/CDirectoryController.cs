/*
 * Pulls contacts from external directories, saves them through CContactsManager and reloads the
 * search cache, reporting progress as CSynchroMessage events. Each public synchronisation call
 * starts a background thread, which raises BeginConnexion, fetches and saves, raises Error with
 * the exception text on failure, and finishes with EndConnexion. The PBX path reads the PBX type
 * and IP from shared context settings; for the A5000 type it loads internal and external entries
 * through two LDAP connectors on port 389 and concatenates them. A static semaphore lets only one
 * PBX synchronisation run at a time across all instances, while the OUTLOOK path has no such gate.
 * The directoriesGuid map filled in the constructor stamps each fetched directory and selects what
 * EraseContactsByDirectory removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvirex.TWS.Common.TWS_Directory;
using ZenvoTec.Managers;
using ZenvoTec.Datas;
using TWS_Constants;
using System.Threading;
using System.Collections;

namespace TWS_DirectoryController
{
    public class CDirectoryController
    {
        #region constructor

        /// <summary>
        /// Each instance builds its own map. The A5000 key is the enum name, which the getA5000
        /// methods look up as the literal "A5000".
        /// </summary>
        public CDirectoryController()
        {
            directoriesGuid.Add("OUTLOOK", "9BCADECF-7725-4110-ABE1-FB1870ECC2CA");
            directoriesGuid.Add(EPbxType.A5000.ToString(), "816965E4-CF1D-4EA9-B0CA-22F90563B692");
        }

        #endregion

        #region properties

        public delegate void OnSynchronise(CSynchroMessage message);
        public delegate void OnSynchroniseOutlook(CSynchroMessage message);
        public event OnSynchronise OnSynchroniseEvent;
        public event OnSynchroniseOutlook OnSynchroniseOutlookEvent;
        private Dictionary<string, string> directoriesGuid = new Dictionary<string, string>();
        #endregion

        #region private

        /// <summary>
        /// Internal entries take their phone from telephoneNumber. getA5000ExtContacts differs only
        /// in its search base and in reading phoneNumber instead.
        /// </summary>
        private CContact[] getA5000IntContacts(string ip)
        {
            CDirectoryConnector directoryConnector = new CDirectoryConnector();
            directoryConnector.ConnectionString = "ou=people,ou=local,o=WELRALIN,dc=DOMAIN,dc=com";
            directoryConnector.Host = ip;
            directoryConnector.User = "cn=Manager,dc=DOMAIN,dc=com";
            directoryConnector.Password = "secret";
            directoryConnector.Port = 389;

            directoryConnector.ContactField = new CContactsField();
            directoryConnector.ContactField.Guid = "cleUid";
            directoryConnector.ContactField.ContactLastName = "sn";
            directoryConnector.ContactField.ContactFirstName = "givenname";
            directoryConnector.ContactField.Company = "hierarchySV";
            directoryConnector.ContactField.ProfessionalPhone = "telephoneNumber";
            directoryConnector.ContactField.Mail1 = "mail";

            CDirectoryA5000 a5000Directory = new CDirectoryA5000();
            // The directory returned by InitialiseDirectory is stamped with the A5000 guid. Its
            // serialized form is then deserialized into the plugin that queries the server with
            // that directory.
            CDirectory directory = a5000Directory.InitialiseDirectory(directoryConnector);
            directory.Guid = directoriesGuid["A5000"];
            CDirectoryGeneric plugin = CDirectoryGeneric.Deserializer<CDirectoryA5000>(directory.DirectorySerialized);
            // May return null; th_synchroniseDirectories skips a null array.
            CContact[] contacts = plugin.GetContactsFromExternalDataBaseV2(directory);

            return contacts;
        }

        private CContact[] getA5000ExtContacts(string ip)
        {
            CDirectoryConnector directoryConnector = new CDirectoryConnector();
            directoryConnector.ConnectionString = "ou=contact,ou=local,o=WELRALIN,dc=DOMAIN,dc=com";
            directoryConnector.Host = ip;
            directoryConnector.User = "cn=Manager,dc=DOMAIN,dc=com";
            directoryConnector.Password = "secret";
            directoryConnector.Port = 389;

            directoryConnector.ContactField = new CContactsField();
            directoryConnector.ContactField.Guid = "cleUid";
            directoryConnector.ContactField.ContactLastName = "sn";
            directoryConnector.ContactField.ContactFirstName = "givenname";
            directoryConnector.ContactField.Company = "hierarchySV";
            directoryConnector.ContactField.ProfessionalPhone = "phoneNumber";
            directoryConnector.ContactField.Mail1 = "mail";

            CDirectoryA5000 a5000Directory = new CDirectoryA5000();

            CDirectory directory = a5000Directory.InitialiseDirectory(directoryConnector);
            directory.Guid = directoriesGuid["A5000"];
            

            CDirectoryGeneric plugin = CDirectoryGeneric.Deserializer<CDirectoryA5000>(directory.DirectorySerialized);
            CContact[] contacts = plugin.GetContactsFromExternalDataBaseV2(directory);


            return contacts;
        }

        /// <summary>
        /// Uses a bare CDirectory carrying only the OUTLOOK guid, with no connector settings.
        /// </summary>
        private CContact[] GetOutlookContacts()
        {
            CDirectoryOutlook directoryOutlook = new CDirectoryOutlook();
            CDirectory directory = new CDirectory();
            directory.Guid = directoriesGuid["OUTLOOK"];
            return directoryOutlook.GetContactsFromExternalDataBaseV2(directory);
        }
        #endregion

        #region public

        /// <summary>
        /// IsBackground lets the process exit without waiting for an unfinished synchronisation.
        /// </summary>
        public void SynchroniseOutlook()
        {
            new Thread(new ThreadStart(th_synchroniseOutlook)) { IsBackground = true }.Start();
        }

        public void th_synchroniseOutlook()
        {
            try
            {
                sendOutlookEvent(EDirectoryUpdateStatus.BeginConnexion);

                CContact[] contactsOutlook = GetOutlookContacts();
                CContactsManager.Save(contactsOutlook.ToArray());
            }
            catch (Exception ex)
            {
                sendOutlookEventError(ex.Message);
            }
            finally
            {
                // Runs in finally, so the cache is reloaded even after a failed save, and always
                // before EndConnexion tells listeners the work is over.
                CSearchEngine.LoadContactsInCache();
                sendOutlookEvent(EDirectoryUpdateStatus.EndConnexion);
            }
        }

        /// <summary>
        /// Raised on the worker thread; when no handler is subscribed, nothing is sent.
        /// </summary>
        private void sendOutlookEvent(EDirectoryUpdateStatus eDirectoryUpdateStatus)
        {
            if (this.OnSynchroniseOutlookEvent != null)
            {
                CSynchroMessage message = new CSynchroMessage();
                message.Status = eDirectoryUpdateStatus;
                this.OnSynchroniseOutlookEvent(message);
            }
        }

        private void sendOutlookEventError(string message)
        {
            if (this.OnSynchroniseOutlookEvent != null)
            {
                CSynchroMessage _message = new CSynchroMessage();
                _message.Status = TWS_Constants.EDirectoryUpdateStatus.Error;
                _message.Message = message;
                this.OnSynchroniseOutlookEvent(_message);
            }
        }

        /// <summary>
        /// Static, so it serialises PBX synchronisations across every controller instance. With an
        /// initial and maximum count of 1 it acts as a lock that any thread may release.
        /// </summary>
        private static Semaphore semaPbxDirectory = new Semaphore(1, 1);
        public void SynchroniseDirectories()
        {
            new Thread(new ThreadStart(th_synchroniseDirectories)) { IsBackground = true }.Start();
        }

        private void th_synchroniseDirectories()
        {
            try
            {
                // Held until the finally block, so a second SynchroniseDirectories call blocks
                // here until the first one finishes.
                semaPbxDirectory.WaitOne();
                sendEvent(EDirectoryUpdateStatus.BeginConnexion);

                List<CContact> contacts = new List<CContact>();
                // Any PBX type other than A5000 leaves the list empty, so an empty array is saved.
                switch (DorreNo.CContext.Controllers.Settings.PbxType)
                    {
                        case EPbxType.A5000:
                            CContact[] contactsInternals = getA5000IntContacts(DorreNo.CContext.Controllers.Settings.PbxIp);
                            if (contactsInternals != null)
                                contacts.AddRange(contactsInternals);

                            CContact[] contactsExternals = getA5000ExtContacts(DorreNo.CContext.Controllers.Settings.PbxIp);
                            if (contactsExternals != null)
                                contacts.AddRange(contactsExternals);

                            break;
                        default :
                            break;
                    }
                   
                    CContactsManager.Save(contacts.ToArray());

                // Reached only on success; unlike the OUTLOOK path, a failure here skips the cache
                // reload.
                CSearchEngine.LoadContactsInCache();
                
            }
            catch (Exception ex)
            {
                sendEventError(ex.Message);
            }
            finally
            {
                // Sent after any Error message, so listeners see BeginConnexion, an optional
                // Error, then EndConnexion.
                sendEvent(EDirectoryUpdateStatus.EndConnexion);
                semaPbxDirectory.Release();
            }
        }

        private void sendEvent(EDirectoryUpdateStatus eDirectoryUpdateStatus)
        {
            if (this.OnSynchroniseEvent != null)
            {
                CSynchroMessage message = new CSynchroMessage();
                message.Status = eDirectoryUpdateStatus;
                this.OnSynchroniseEvent(message);
            }
        }

        private void sendEventError(string message)
        {
            if (this.OnSynchroniseEvent != null)
            {
                CSynchroMessage _message = new CSynchroMessage();
                _message.Status = TWS_Constants.EDirectoryUpdateStatus.Error;
                _message.Message = message;
                this.OnSynchroniseEvent(_message);
            }
        }

        /// <summary>
        /// Erases contacts of every mapped source except OUTLOOK; with the constructor's two
        /// entries, that leaves only the A5000 guid.
        /// </summary>
        public void EraseContactsByDirectory()
        {
            IEnumerable<string> guidsNotOutlook = directoriesGuid.Where(c => c.Key != "OUTLOOK").Select(c => c.Value);
            CContactsManager.EraseByDirectoryGuid(guidsNotOutlook.ToArray());
        }

        #endregion
    }
}
