/*
 * View models that list the local top-level windows a user can share and run a sharing session.
 * CApplicationsSharing is one row per window: its handle, title, a selection flag and an IsUpdated
 * mark used during refresh. CApplicationsSharingManager keeps Windows in step with
 * HookManager.EnumMainWindows every five seconds and skips windows whose title starts with the
 * application's own name. Its commands start or stop sharing and toggle remote control, sending
 * XML-serialized plugin messages through the event plugin. ConferenceRoom must be set before the
 * commands run, and the public constructor also replaces the singleton Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels.Conferences;

namespace AlriMex.Conferences
{
    public class CApplicationsSharing : ViewModelBase
    {
        private IntPtr _hwnd;
        private bool _selected;
        private string _name;

        public IntPtr Hwnd
        {
            get
            {
                return _hwnd;
            }
            set
            {
                _hwnd = value;
                RaisePropertyChanged("Hwnd");
            }
        }
      
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                RaisePropertyChanged("Selected");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
        /// <summary>
        /// A plain flag without change notification; refresh clears it on every row, then sets it
        /// on rows still present, and removes the rest.
        /// </summary>
        public bool IsUpdated { get; set; }
    }

    public class CApplicationsSharingManager : ViewModelBase
    {
        private static object syncInstance = new object();
        /// <summary>
        /// Read and written under syncInstance, except in DestroyInstance, which clears it
        /// directly.
        /// </summary>
        private static volatile CApplicationsSharingManager _instance;
        private DispatcherTimer m_refreshTimer;
        private CConferenceRoomExt _conferenceRoom;

        /// <summary>
        /// Building the manager here runs the constructor, which sets Instance again through the
        /// setter; Monitor locks are reentrant, so the same thread does not deadlock.
        /// </summary>
        public static CApplicationsSharingManager Instance
        {
            get
            {
                lock (syncInstance)
                {
                    if (_instance == null)
                        _instance = new CApplicationsSharingManager();
                    return _instance;
                }
            }

            private set
            {
                lock (syncInstance)
                {
                    _instance = value;
                }
            }
        }

        private ObservableCollection<CApplicationsSharing> _windows;

        public CConferenceRoomExt ConferenceRoom
        {
            get
            {
                return _conferenceRoom;
            }
            set
            {
                _conferenceRoom = value;
            }
        }

        /// <summary>
        /// Created on first read, so refresh and the commands never see a null collection.
        /// </summary>
        public ObservableCollection<CApplicationsSharing> Windows
        {
            get
            {
                if (_windows == null)
                {
                    _windows = new ObservableCollection<CApplicationsSharing>();
                }
                return _windows;
            }
            set
            {
                _windows = value;
                RaisePropertyChanged("Windows");
            }
        }

        /// <summary>
        /// Each construction makes this the singleton and starts its own timer on the current
        /// thread's dispatcher. The list is filled at once and then again every 5 seconds.
        /// </summary>
        public CApplicationsSharingManager()
        {
            Instance = this;
            Command_StartApplicationSharing = new RelayCommand(onStartApplicationSharing);
            Command_StopApplicationSharing = new RelayCommand(onStopApplicationSharing);
            Command_AllowRemoteControl = new RelayCommand<bool>(onAllowRemoteControl);

            m_refreshTimer = new DispatcherTimer();
            m_refreshTimer.Interval = new TimeSpan(0, 0, 5);
            m_refreshTimer.Tick += new EventHandler(m_refreshTimer_Tick);
            m_refreshTimer.Start();
            refresh();
        }

        ~CApplicationsSharingManager()
        {
           
        }

        void m_refreshTimer_Tick(object sender, EventArgs e)
        {
            refresh();
        }

        /// <summary>
        /// Updates Windows in place instead of replacing it, so bound views keep their rows and
        /// Selected flags. If two rows share a handle, SingleOrDefault throws; the rest of that
        /// pass is then skipped and the error is logged.
        /// </summary>
        private void refresh()
        {
            try
            {
                Windows.ForEach(u => u.IsUpdated = false);

                foreach (var win in WinHelpers.HookManager.EnumMainWindows())
                {
                    // Excludes this application's own windows from the shareable list.
                    if (win.Value.StartsWith(ZenvoTec.Utils.COptions.Instance.ApplicationName))
                        continue;

                    // Rows are matched by handle, and the title is refreshed because a window's
                    // title can change between passes.
                    var existing = Windows.SingleOrDefault(u => u.Hwnd == win.Key);
                    if (existing == null)
                    {
                        Windows.Add(new CApplicationsSharing()
                        {
                            Hwnd = win.Key,
                            Name = win.Value,
                            IsUpdated = true
                        });
                    }
                    else
                    {
                        existing.Name = win.Value;
                        existing.IsUpdated = true;
                    }
                }

                // Removes every row that the enumeration above did not mark in this pass.
                Windows.ForEach(delegate(CApplicationsSharing u)
                {
                    if (!u.IsUpdated)
                    {
                        Windows.Remove(u);
                    }
                });

                // Sorted by title, so the list order follows names, not discovery order.
                Windows.Sort(u => u.Name);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        public RelayCommand Command_StartApplicationSharing { get; private set; }
        public RelayCommand Command_StopApplicationSharing { get; private set; }

        public RelayCommand<bool> Command_AllowRemoteControl { get; private set; }

        private void onStartApplicationSharing()
        {
            // Does nothing while sharing is already started.
            if (((Telvirex.TWS.GenericClass.CConferenceRoom)ConferenceRoom).ApplicationSharing.IsStart == false)
            {
                // The primary display's size, DisplayInfos[0], is what is announced and sent as
                // the screen size.
                ConferenceRoom.Connection.StartApplicationSharing(ConferenceRoom.Myself, ZenvoTec.Utils.CSettings.DisplayInfos[0].ScreenWidth, ZenvoTec.Utils.CSettings.DisplayInfos[0].ScreenHeight);
                
                PlugIn.StartAppSharingSender StartApplicationSharingSender = new PlugIn.StartAppSharingSender();
                StartApplicationSharingSender.AccountId = "1";

                // Only the first selected window is named; with none selected, WindowName is left
                // unset.
                var selectedWindows = Windows.Where(u => u.Selected).ToArray();
                if (selectedWindows != null && selectedWindows.Count() != 0)
                {
                    StartApplicationSharingSender.WindowName = selectedWindows[0].Name;
                }
                
                // Router and local endpoints come from the conference room's sharing state.
                StartApplicationSharingSender.SendToAddr = ((Telvirex.TWS.GenericClass.CConferenceRoom)ConferenceRoom).ApplicationSharing.RouterAddr;
                StartApplicationSharingSender.SendToPort = ((Telvirex.TWS.GenericClass.CConferenceRoom)ConferenceRoom).ApplicationSharing.RouterPort;
                StartApplicationSharingSender.LocalAddr = ((Telvirex.TWS.GenericClass.CConferenceRoom)ConferenceRoom).ApplicationSharing.LocalAddr;
                StartApplicationSharingSender.LocalPort = ((Telvirex.TWS.GenericClass.CConferenceRoom)ConferenceRoom).ApplicationSharing.LocalPort;
                StartApplicationSharingSender.ScreenWidth = ZenvoTec.Utils.CSettings.DisplayInfos[0].ScreenWidth;
                StartApplicationSharingSender.ScreenHeight = ZenvoTec.Utils.CSettings.DisplayInfos[0].ScreenHeight;

                string xml = TWS_Constants.CTools.XmlSerialize(StartApplicationSharingSender);
                ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(xml);
            }
        }

        private void onStopApplicationSharing()
        {
            try
            {
                // The sharer stops its connection and sends a sender-stop message; anyone else,
                // including when ConferenceRoom is null, sends a receiver-stop message.
                if (ConferenceRoom != null && ConferenceRoom.IamApplicationSharer)
                {
                    ConferenceRoom.Connection.StopApplicationSharing();
                    PlugIn.StopAppSharingSender StopApplicationSharingSender = new PlugIn.StopAppSharingSender();
                    StopApplicationSharingSender.AccountId = "1";
                    string xml = TWS_Constants.CTools.XmlSerialize(StopApplicationSharingSender);
                    ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(xml);
                }
                else
                {
                    PlugIn.StopAppSharingReceiver StopAppSharingReceiver = new PlugIn.StopAppSharingReceiver();
                    StopAppSharingReceiver.AccountId = "1";
                    string xml = TWS_Constants.CTools.XmlSerialize(StopAppSharingReceiver);
                    ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(xml);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }
        
        /// <summary>
        /// Not wrapped in a try, so a null ConferenceRoom or Connection throws out to the command's
        /// caller.
        /// </summary>
        private void onAllowRemoteControl(bool allow)
        {            
            if (allow == true)
                ConferenceRoom.Connection.EnableRemoteControl();
            else
                ConferenceRoom.Connection.DisableRemoteControl();
        }

        /// <summary>
        /// Stops the refresh timer and clears the singleton, so the next read of Instance builds a
        /// new manager with a new timer. Removing a newly created handler works because delegates
        /// for the same method and target compare equal.
        /// </summary>
        internal void DestroyInstance()
        {
            if (m_refreshTimer != null)
            {
                m_refreshTimer.Stop();
                m_refreshTimer.Tick -= new EventHandler(m_refreshTimer_Tick);
            }
            _instance = null;
        }
    }
}
