/*
 * A view model for one queued call. It shows the caller, the last user the call was redirected to,
 * how many ticks it has waited, and a colour chosen from that count. A one-second DispatcherTimer,
 * built on the UI dispatcher in the constructor, increments Time, and Time raises change notices
 * for itself and Color. Cleanup stops the timer. Setting GenericQueuedCCo re-notifies Contact,
 * which is rebuilt from it on each read. The intercept command hands the queued connection to the
 * CTI divert command.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using TWS_Constants;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using System.Windows.Threading;
using Telvirex.TWS.GenericClass;
using System.Linq;
using ZenvoTec.Utils;
using TWS_Database;
using TWS_Localizing.Languages;
using ZenvoTec.ViewModels.Preferences;

namespace ZenvoTec.ViewModels
{
    public class CQueue : ViewModelBase
    {
        DispatcherTimer dispatcherTimer;
        private CGenericQueuedCCo _genericQueuedCCo;
        /// <summary>
        /// Starts at 1, not 0, and goes up by one on each timer tick. Color matches this exact
        /// value.
        /// </summary>
        private int _time = 1;

        private CContactExt _contact;

        private CGenericUser _lastRedirectedContact;

        private string _color;

        private bool _isDisplayCustomInfo;

        public bool IsDisplayCustomInfo
        {
            get
            {
                return _isDisplayCustomInfo;
            }
            set
            {
                _isDisplayCustomInfo = value;
                RaisePropertyChanged("IsDisplayCustomInfo");
            }
        }

        public CGenericQueuedCCo GenericQueuedCCo
        {
            get
            {
                return _genericQueuedCCo;
            }
            set
            {
                _genericQueuedCCo = value;
                RaisePropertyChanged("GenericQueuedCCo");
                // Contact has no setter and is derived from GenericQueuedCCo, so bindings must be
                // told here to re-read it.
                RaisePropertyChanged("Contact");
            }
        }

        public CContactExt Contact
        {
            get
            {
                if (GenericQueuedCCo != null)
                {
                    if (GenericQueuedCCo.m_QueueConnections.m_Users != null)
                    {
                        // Rebuilds _contact from the queue's user on every read. If that user is
                        // null, the previous _contact is returned unchanged.
                        _contact = CTools.CopyRecursive<CContactExt, CContact>(GenericQueuedCCo.m_QueueConnections.m_Users);
                        // If the copy has no Guid and shows the Unknown text, the queue user's raw
                        // display text replaces it.
                        if (_contact != null && string.IsNullOrEmpty(_contact.Guid) && _contact.DisplayNameExt == Language.Unknown)
                        {
                            _contact.DisplayNameExt = GenericQueuedCCo.m_QueueConnections.m_Users.m_UserInfoDisplay;
                        }
                    }
                    return _contact;
                }
                else
                {
                    // With no queued item, a new contact marked incomplete is returned on each
                    // read.
                    _contact = new CContactExt()
                    {
                        IsContactCompleted = false
                    };
                    return _contact;
                }
            }
        }

        public CGenericUser LastRedirectedContact
        {
            get
            {
                if ((GenericQueuedCCo != null) && (GenericQueuedCCo.m_QueueConnections.genericLastRedirectedUser != null))
                {

                    _lastRedirectedContact = GenericQueuedCCo.m_QueueConnections.genericLastRedirectedUser;
                    // A numeric display text that matches a phone queue's device number is
                    // overwritten on the redirected-user object itself with that queue's name.
                    // Later reads then fail IsNumber and skip the lookup.
                    if (CUtils.IsNumber(_lastRedirectedContact.m_UserInfoDisplay))
                    {
                        CPhoneQueueExt _phonequeue = ViewModelLocator.Instance.Datas.PhoneQueues.FirstOrDefault(u => u.Device.Number == _lastRedirectedContact.m_UserInfoDisplay);
                        if (_phonequeue != null)
                        {
                            _lastRedirectedContact.m_UserInfoDisplay = _phonequeue.Name;
                        }
                    }
                }
                // Without a queued item or redirected user, this returns whatever was stored by an
                // earlier read, which starts as null.
                return _lastRedirectedContact;
            }
        }

        public int Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
                RaisePropertyChanged("Time");
                RaisePropertyChanged("Color");
            }
        }

        public string Color
        {
            get
            {
                // Only an entry whose Time equals the count exactly changes _color, and between
                // entries the last match is kept. With entries at 1 and 30, ticks 2 to 29 keep the
                // colour set at 1.
                CPhoneQueueColor yo = ViewModelLocator.Preferences.ColorTimeQueues.FirstOrDefault(u => u.Time == Time);
                if ((yo != null) && (yo.Color != _color))
                {
                    _color = yo.Color;
                }
                return _color;
            }
        }

        public RelayCommand Command_Intercept { get; private set; }

        public CQueue()
        {
            // The timer is created inside BeginInvoke so that it belongs to the UI dispatcher, and
            // Time++ then runs on the UI thread.
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                this.dispatcherTimer = new DispatcherTimer();
                this.dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                this.dispatcherTimer.Tick += (sender, e) =>
                {
                    Time++;
                };
                this.dispatcherTimer.Start();
            });
            Command_Intercept = new RelayCommand(onIntercept);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Stopping is queued on the same dispatcher that queued the timer's creation.
                this.dispatcherTimer.Stop();
            });
        }

        private void onIntercept()
        {
            // Reads GenericQueuedCCo.m_QueueConnections, so a queued item must be set before the
            // command runs.
            ViewModelLocator.Instance.Datas.CTI.Command_DivertCallFromQueue.Execute(GenericQueuedCCo.m_QueueConnections);
        }
    }
}
