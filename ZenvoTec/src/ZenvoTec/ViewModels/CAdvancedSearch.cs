using System;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using System.Linq;
using System.Collections.ObjectModel;
using TWS_Database;
using ZenvoTec.WebManager;
using ZenvoTec.Utils;
using System.ComponentModel;
using TWS_Constants;
using Catel;
using System.Windows;
using System.Threading;

namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// This class contains all elements and events for <c>advanced</c> search
    /// </summary>
    public class CAdvancedSearch : ViewModelBase
    {

        /// <summary>
        /// This event is raised when using Advanced Search and we are selecting or unselecting
        /// a directory in the current search (and not from Login). When of them is selected, this
        /// event is raised, and we don't reload directories. It allows us to refresh search results
        /// by using directories checked.
        /// </summary>
        public event System.EventHandler<System.EventArgs> OnAdvancedSearchEvent;

        /// <summary>
        /// Activating or disabling advanced search
        /// </summary>
        private bool _isActivated = false;
        public bool IsActivated
        {
            get
            {
                return _isActivated;
            }
            set
            {
                _isActivated = value;

                // The preference is written on every set, including the one made from the
                // constructor with the value just read back.
                ZenvoTec.ViewModels.Preferences.CPreferencesManager.SavePreference("UseAdvancedSearch"
                                           , this._isActivated.ToString());

                this.RaisePropertyChanged("IsActivated");

            }
        }


        /// <summary>
        /// Used for setting all directories to unchecked, and adding to the search
        /// the entire phone book.
        /// </summary>

        private bool _allDirectoriesChecked = true;

        public bool AllDirectoriesChecked
        {
            get
            {
                return _allDirectoriesChecked;
            }
            set
            {
                _allDirectoriesChecked = value;

                // Setting true clears every individual selection, so "all" and a specific
                // selection never coexist.
                if (_allDirectoriesChecked == true)
                {
                    // Listeners are notified before the checkboxes are cleared, and only when this
                    // property is set to true.
                    if (OnAdvancedSearchEvent != null)
                        OnAdvancedSearchEvent(null, null);

                    // The list is copied before clearing so the collection is not enumerated while
                    // each change re-enters directoryExt_PropertyChanged.
                    Directories.Where(u => u.IsChecked).ToObservableCollection().ForEach(u => u.IsChecked = false);


                    if (DasTelefonbuch is object)
                    {
                        if (DasTelefonbuch.IsChecked == true)
                        {
                            DasTelefonbuch.IsChecked = false;
                        }

                    }
                }
                else
                {
                    // Setting false is refused when nothing is checked: with no directory and no
                    // phone book selected the flag falls back to true.
                    Boolean toDo = false;

                    if (DasTelefonbuch is object)
                    {
                        if (DasTelefonbuch.IsChecked == true)
                        {
                            toDo = true;

                        }
                    }

                    foreach (var unused in Directories)
                    {
                        if (unused.IsChecked)
                        {
                            toDo = true;
                        }
                    }
                    if (toDo == false)
                    {
                        _allDirectoriesChecked = true;
                    }


                }

                // The change notification is posted later through the dispatcher, so a refused
                // false or a value changed during the handler's re-entry is re-read by bindings
                // after the current set finishes.
                Thread myNewThread = new Thread(new ThreadStart(onThread));
                myNewThread.Start();

            }
        }

       

        /// <summary>
        /// This is the special phone book containing all persons and/or companies which are not linked to
        /// any other directory.
        /// </summary>
        private CDirectoryExt2 _dasTelefonbuch;

        public CDirectoryExt2 DasTelefonbuch
        {
            get { return _dasTelefonbuch; }
            set
            {
                _dasTelefonbuch = value;
                RaisePropertyChanged("DasTelefonbuch");
                RaisePropertyChanged("DisplayDasTelefonBuch");

            }
        }

        /// <summary>
        /// Control whether or not to display that special phone book. It displays it only when 
        /// the current user has access to it.
        /// </summary>
        public bool DisplayDasTelefonBuch
        {
            get
            {
                // Only a directory of type PHONEBOOK sets this field, so it stays null when the
                // user's list has none.
                if (_dasTelefonbuch is null)
                    return false;

                return true;
            }
        }

        private void onThread()
        {
            // BeginInvoke queues the notification on the UI thread; raising it directly from this
            // worker thread would touch bound controls off the UI thread.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                this.RaisePropertyChanged<bool>(() => this.AllDirectoriesChecked);
            });


        }


        /// <summary>
        /// Directories of current user. Only these directories are meant to be used by advanced search.
        /// </summary>
        private ObservableCollection<CDirectoryExt2> _directories;
        public ObservableCollection<CDirectoryExt2> Directories
        {
            get
            {
                if (_directories is null)
                {
                    _directories =
                       new ObservableCollection<CDirectoryExt2>();

                }

                return _directories;
            }
            set
            {
                _directories = value;
                RaisePropertyChanged("Directories");
            }
        }

        /// <summary>
        /// whether or not to use Advanced Search in asynchronous task.
        /// </summary>
        public bool UseAdvancedSearch
        {
            get
            {
                // Advanced search applies exactly when a specific selection exists, which is when
                // the flag is false.
                if (AllDirectoriesChecked)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Since the collection could usually be empty, getting all guids of directories
        /// is done by using this method.
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<string> GetDirectoriesGuids()
        {
            if (Directories is object)
            {
                // Only checked directories are returned; the result is empty, not null, when none
                // are checked, since the getter never returns null.
                var guids = Directories.Where(u => u.IsChecked).Select(v => v.Guid).ToObservableCollection();

                if (DasTelefonbuch is object)
                {
                    if (DasTelefonbuch.IsChecked == true)
                    {
                        guids.Add(DasTelefonbuch.Guid);

                    }
                }


                return guids;

            }
            else
            {

                return null;
            }


        }

        /// <summary>
        /// Creating a new instance of current class.
        /// We simply retrieve current directories of current user.
        /// </summary>

        public CAdvancedSearch()
        {
            // The load is async void and not awaited, so Directories and DasTelefonbuch are filled
            // in after construction and its failures are not observed here.
            getMyDirectories();

            IsActivated = ZenvoTec.ViewModels.Preferences.CPreferencesManager.GetParameter<bool>("UseAdvancedSearch");

        }

        /// <summary>
        /// Retrieving All current user's directories and converting it to local format for this class.
        /// </summary>
        private async void getMyDirectories()
        {
            var directories = new ObservableCollection<CDirectoryExt2>();

            var TWS_GetMyDirectories = await CWebServicesManager.Instance.User
                .TWS_GetMyDirectories(ViewModelLocator.Instance.Datas.Token.Guid);

            foreach (CDirectory directory in TWS_GetMyDirectories)
            {
                var directoryExt = directory.CopyObject<CDirectoryExt2, CDirectory>();

                // A weak subscription keeps each directory from holding this view model alive.
                WeakEventListener<CAdvancedSearch, CDirectoryExt2>.SubscribeToWeakPropertyChangedEvent(this, directoryExt,
                    new PropertyChangedEventHandler(this.directoryExt_PropertyChanged), "PropertyChanged");

                // The phone book is kept apart from Directories; if several have this type, the
                // last one wins.
                if (directoryExt.ServerType == EDirectoryServerType.PHONEBOOK)
                {
                    DasTelefonbuch = directoryExt;
                }
                else
                {
                    directories.Add(directoryExt);
                }

            }
            // Replacing the whole collection raises one Directories change instead of one per
            // added item.
            Directories = directories.OrderBy(u => u.DisplayName).ToObservableCollection();

        }

        /// <summary>
        /// This is raised when a directory checkbox has been changed (unchecked or checked). It allows us to 
        /// check whether or not we have any directories selected. If not, we set the flag AllDirectoriesChecked to true.
        ///
        /// We also raise an event OnAdvancedSearchEvent, in order to change directory command in growler panel
        /// of current global search results.
        ///
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void directoryExt_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                var directory = sender as CDirectoryExt2;

                // Checking any directory leaves "all" mode, and the phone book is exclusive with
                // the other directories: checking one unchecks the others' side.
                if (directory.IsChecked == true)
                {
                    if (OnAdvancedSearchEvent != null)
                        OnAdvancedSearchEvent(null, null);
                    AllDirectoriesChecked = false;

                    if (directory.ServerType == EDirectoryServerType.PHONEBOOK)
                    {
                        if (directory.IsChecked)
                        {
                            AllDirectoriesChecked = false;
                            // Each uncheck here re-enters this handler through the else-branches
                            // below.
                            Directories.ForEach(u => u.IsChecked = false);
                        }

                    }
                    else
                    {
                        if (DasTelefonbuch is object)
                        {
                            if (DasTelefonbuch.IsChecked == true) {
                                DasTelefonbuch.IsChecked = false;
                            }
                        }
                    }

                }
                else if(Directories.Where(u => u.IsChecked).ToObservableCollection().Count() == 0)
                {

                    // A checked phone book alone still counts as a selection, so "all" is not
                    // restored then.
                    if (DasTelefonbuch is null || DasTelefonbuch.IsChecked == false)
                    {
                        AllDirectoriesChecked = true;

                    }

                }
                else
                {
                    // Another directory is still checked, so only listeners need to refresh.
                    if (OnAdvancedSearchEvent != null)
                        OnAdvancedSearchEvent(null, null);
                }
            }
        }
    }
}
