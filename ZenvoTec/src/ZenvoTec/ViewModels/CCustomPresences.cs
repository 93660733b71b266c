/*
 * Keeps the user's custom presences as an editable, sorted list and syncs changes with the web
 * service. The constructor copies each incoming CUserPresence into a CUserPresenceExt, sorts the
 * list and wires four relay commands. Create adds a blank entry in edit mode, and edit flags an
 * existing one. Save sends an entry to the server and swaps in the server's copy, while delete
 * asks the server to drop one presence by Guid. Only after a successful server result do save and
 * delete change the list and raise OnCustomPresencesChanged, with a null sender and null args.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using TWS_Database;
using TWS_Constants;
using GalaSoft.MvvmLight.Command;
using ZenvoTec.WebManager;
using ZenvoTec.Utils;


namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// CCustomPresences
    /// </summary>
    public class CCustomPresences : ViewModelBase
    {
        public event EventHandler<EventArgs> OnCustomPresencesChanged;

        private ObservableCollection<CUserPresenceExt> _customPresences;
        /// <summary>
        /// Gets or sets the custom presences.
        /// </summary>
        /// <value>
        /// The custom presences.
        /// </value>
        public ObservableCollection<CUserPresenceExt> CustomPresences
        {
            get
            {
                return _customPresences;
            }
            set
            {
                _customPresences = value;
                RaisePropertyChanged("CustomPresences");
            }
        }

        #region Comparer

        private class comparer : IComparer<CUserPresenceExt>
        {
            /// <summary>
            /// Higher priority sorts first: ONLINE (3), then BUSY (2), then ABSENT (1), then any
            /// other value (0). Equal priorities fall back to string.Compare on Message. For
            /// example, BUSY against ONLINE gives 2 &lt; 3 and returns 1, so BUSY goes after
            /// ONLINE.
            /// </summary>
            public int Compare(CUserPresenceExt x, CUserPresenceExt y)
            {
                int xValue = getPriority(x.Presence);
                int yValue = getPriority(y.Presence);

                if (xValue == yValue)
                {
                    return string.Compare(x.Message, y.Message);
                }
                else if (xValue < yValue)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            /// <summary>
            /// Any presence string not matched below, including null, keeps the value 0 and sorts
            /// last.
            /// </summary>
            private int getPriority(string presence)
            {
                int result = 0;
                switch (presence)
                {
                    case "ONLINE":
                        {
                            result = 3;
                            break;
                        }
                    case "BUSY":
                        {
                            result = 2;
                            break;
                        }
                    case "ABSENT":
                        {
                            result = 1;
                            break;
                        }
                }
                return result;
            }
        }

        #endregion Comparer
        /// <summary>
        /// Initializes a new instance of the <see cref="CCustomPresences"/> class.
        /// </summary>
        /// <param name="presences">The presences.</param>
        public CCustomPresences(IEnumerable<CUserPresence> presences)
        {
            _customPresences = new ObservableCollection<CUserPresenceExt>();
            foreach (CUserPresence item in presences)
            {
                _customPresences.Add(CTools.CopyObject<CUserPresenceExt, CUserPresence>(item));
            }

            // This sort uses the same comparer as onSavePresence, so the list has the same order
            // after construction and after each save.
            _customPresences.Sort(u => u, new comparer());

            Command_CreateNewPresence = new RelayCommand(onCreateNewPresence);
            Command_SavePresence = new RelayCommand<CUserPresenceExt>(onSavePresence);
            Command_DeletePresence = new RelayCommand<string>(onDeletePresence);
            Command_EditPresence = new RelayCommand<CUserPresenceExt>(onEditPresence);
        }

        #region presences

        /// <summary>
        /// Gets the command_ create new presence.
        /// </summary>
        public RelayCommand Command_CreateNewPresence { get; private set; }

        private void onCreateNewPresence()
        {
            // At most one unsaved entry (a blank or whitespace Guid) may exist, so a second create
            // while one is pending does nothing.
            if (_customPresences.Count(u => string.IsNullOrWhiteSpace(u.Guid)) == 0)
            {
                // The new row opens in edit mode with no Guid, which is the state that the
                // blank-Guid checks in create and save look for.
                _customPresences.Add(new CUserPresenceExt() { Presence = "ONLINE", Editing = true });
            }
        }

        /// <summary>
        /// Gets the command_ edit presence.
        /// </summary>
        public RelayCommand<CUserPresenceExt> Command_EditPresence { get; private set; }

        private void onEditPresence(CUserPresenceExt presence)
        {
            presence.Editing = true;
        }

        async private void onSavePresence(CUserPresenceExt presence)
        {
            // A blank message sends no request. An unsaved entry is dropped from the list, and a
            // saved entry stays with its Editing flag untouched.
            if (!string.IsNullOrWhiteSpace(presence.Message))
            {
                // The service takes the plain CUserPresence type, so the extended entry is copied
                // down before the call.
                CUserPresence currentPresence = CTools.CopyObject<CUserPresence, CUserPresenceExt>(presence);

                CResult<CUserPresence> result = await CWebServicesManager.Instance.User.TWS_SaveUserPresence(ViewModelLocator.Instance.Datas.Token.Guid, currentPresence);
                if (result != null && result.Ok)
                {
                    // The server copy replaces the local one so its assigned Guid is picked up; a
                    // failed or null result leaves the presence and its edits in the list.
                    _customPresences.Remove(presence);
                    CUserPresenceExt newPresence = CTools.CopyObject<CUserPresenceExt, CUserPresence>(result.Result);
                    _customPresences.Add(newPresence);

                    // The server copy was appended at the end, so the list is re-sorted to restore
                    // priority order.
                    _customPresences.Sort(u => u, new comparer());
                    // Bindings are notified of CustomPresences here even though the collection
                    // reference has not changed.
                    RaisePropertyChanged("CustomPresences");
                    if (OnCustomPresencesChanged != null)
                    {
                        OnCustomPresencesChanged(null, null);
                    }
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(presence.Guid))
                {
                    CustomPresences.Remove(presence);
                }
            }
        }

        /// <summary>
        /// Gets the command_ save presence.
        /// </summary>
        public RelayCommand<CUserPresenceExt> Command_SavePresence { get; private set; }

        async private void onDeletePresence(string guid)
        {
            // The delete service takes a collection, so the single Guid is wrapped in a one-item
            // list.
            ObservableCollection<string> presenceList = new ObservableCollection<string>();
            presenceList.Add(guid);
            CResult result = await CWebServicesManager.Instance.User.TWS_DeleteUserPresences(ViewModelLocator.Instance.Datas.Token.Guid, presenceList);

            if (result != null && result.Ok)
            {
                // SingleOrDefault throws if two entries share this Guid. If none matches, null
                // goes to Remove, which then finds nothing and removes nothing.
                var presenceToRemove = CustomPresences.SingleOrDefault(u => u.Guid == guid);
                CustomPresences.Remove(presenceToRemove);

                if (OnCustomPresencesChanged != null)
                {
                    OnCustomPresencesChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Gets the command_ delete presence.
        /// </summary>
        public RelayCommand<string> Command_DeletePresence { get; private set; }

        #endregion presences
    }
}
