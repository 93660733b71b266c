/*
 * Routes contact searches and directory synchronisation requests to their back ends, and reports
 * results to whichever views were registered through SetViewer. A non-empty search runs the local
 * autocomplete lookup and the web service search as two parallel tasks and waits for both. It then
 * merges the local contacts first and the converted web results after them. Synchronisation
 * creates a fresh CDirectoryController per request and subscribes one handler to its event; the
 * handler forwards each status message to the directories view. Views may be unset, and every view
 * call checks for null first, so work requested before SetViewer still runs but notifies no one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Interfaces;
using TWS_Interfaces.Types;
using ZenvoTec.Datas;
using ZenvoTec.Managers;
using ZenvoTec.Utils;
using Prironor.Trace;
using System.Threading.Tasks;
using TWS_Constants;
using TWS_Database;

namespace TWS_DirectoryController
{
    public class CContactsController : IContactsController
    {
        /// <summary>
        /// Receives search results; while it is null, searches still run but nothing is reported.
        /// </summary>
        private IContactsView _contactsView;
        /// <summary>
        /// Receives synchronisation progress forwarded from the directory controller events.
        /// </summary>
        private IDirectoriesView _directoriesView;

        #region IContactsController Members

        public void SetViewer(IContactsView view)
        {
            _contactsView = view;
        }

        public void SetViewer(IDirectoriesView view)
        {
            _directoriesView = view;
        }

        /// <summary>
        /// A null or empty value skips both searches and leaves contactsWS null, so the view
        /// receives OnSearch(null).
        /// </summary>
        public void SearchContacts(string value)
        {
            try
            {
                List<CContact> contactsResult = new List<CContact>();

                Task task1 = null;
                CSearchResult contactsWS = null;
                if (!string.IsNullOrEmpty(value))
                {
                    // local
                    List<CContact> contactsLocal = new List<CContact>();
                    contactsWS = new CSearchResult();
                    // contactsLocal is captured by the lambda and passed by ref, so the new list
                    // that onLocalSearch assigns is the one AddRange reads after WaitAll.
                    task1 = Task.Factory.StartNew(() => onLocalSearch(value, ref contactsLocal));

                    // web
                    Task<CSearchResult> task2 = Task.Factory.StartNew<CSearchResult>(() =>
                    {
                        try
                        {
                            // Assigning inside the return also stores the result in contactsWS,
                            // which the merge and count checks read after WaitAll; if the call
                            // throws, contactsWS keeps the empty CSearchResult created above.
                            return contactsWS = CDataUtils.SearchWS(value.ToString());
                        }
                        catch (Exception exWS)
                        {
                            ClTrace.WriteLine("CContactsController - SearchContacts - WS ERROR : " + exWS.Message);
                            return null;
                        }
                    });

                    // add results
                    Task.WaitAll(task1, task2);
                    contactsResult.AddRange(contactsLocal);
                    if (contactsWS != null && contactsWS.Results != null && contactsWS.Results.Length > 0)
                    {
                        // Web results are converted from the V4 contact form to the V3 form before
                        // they join the local list.
                        var resultsV3 = ZenvoTec.Utils.CUtils.ConvertContactsFromV4ToV3(contactsWS.Results);
                        contactsResult.AddRange(resultsV3);
                    }
                }

                
                // sync controller
                if (_contactsView != null)
                {
                    // A count with no result rows means the web service reported only how many
                    // matches exist. The merged list is then replaced by one placeholder contact
                    // carrying that count: for example, Count 250 with Results null yields a
                    // single CContact with ResultCount 250, and any local hits are dropped.
                    if (contactsWS != null && contactsWS.Count > 0 && contactsWS.Results == null)
                    {
                        contactsResult.Clear();
                        CContact contact = new CContact();
                        contact.ResultCount = contactsWS.Count;
                        contactsResult.Add(contact);
                    }
                    if (contactsResult.Count > 0) _contactsView.OnSearch(contactsResult.ToArray());
                    else _contactsView.OnSearch((CContact[])null);
                }
            }
            catch (Exception ex)
            {
                // A failure in the local task surfaces from WaitAll and is only traced, so the view
                // gets no OnSearch call at all.
                ClTrace.WriteLine("CContactsController - SearchContacts - ERROR : " + ex.Message);
            }
        }

        /// <summary>
        /// When the engine returns null, contactsLocal keeps the empty list the caller passed in.
        /// </summary>
        private static void onLocalSearch(string value, ref List<CContact> contactsLocal)
        {
            CContact[] contacts = CSearchEngine.Instance.GetContactsAutoComplete2(value.ToString(), false, false);
            if (contacts != null)
                contactsLocal = new List<CContact>(contacts);
        }

        public void SearchContactsByNumber(string value)
        {
            if (_contactsView != null)
                _contactsView.OnSearch((CContact[])null);
        }

        /// <summary>
        /// Returns at once, because the controller runs the work on a background thread; its
        /// events, and so the view callbacks, fire on that thread.
        /// </summary>
        public void SynchroniseDirectory()
        {
            CDirectoryController controller = new CDirectoryController();
            controller.OnSynchroniseEvent += new CDirectoryController.OnSynchronise(manager_OnSynchroniseEvent);

            controller.SynchroniseDirectories();
        }

        void manager_OnSynchroniseEvent(CSynchroMessage synchroMessage)
        {
            if (_directoriesView != null)
                _directoriesView.SynchronisingMessage(synchroMessage);
        }

        public void SynchroniseOutlook()
        {
            CDirectoryController controller = new CDirectoryController();
            controller.OnSynchroniseOutlookEvent += new CDirectoryController.OnSynchroniseOutlook(manager_OnSynchroniseOutlookEvent);

            controller.SynchroniseOutlook();
        }

        void manager_OnSynchroniseOutlookEvent(CSynchroMessage message)
        {
            if (_directoriesView != null)
                _directoriesView.SynchronisingOutlookMessage(message);
        }
        #endregion

        #region IContactsController Members

        /// <summary>
        /// Initialises the shared search engine singleton that onLocalSearch queries.
        /// </summary>
        public void Init()
        {
            CSearchEngine.Instance.Init();
        }
        #endregion
    }
}
