/*
 * Tracks pending callback requests for each person and turns them into make-call notifications.
 * The command takes a callback notification and keys it by the first user's person GUID. The
 * request either waits for a trigger event or starts a timer for the chosen number of minutes. The
 * trigger is the phone presence becoming ONLINE, or a supervision event in a state other than
 * ACTIVE and ON_CLOSED. When a request fires, the make-call notification opens at once. If the
 * desk is marked absent, it is queued instead until an AbsentOfDesk message with false arrives. A
 * new request for a person first clears that person's earlier timer and wait, so each person has
 * at most one pending request.
 */
using System;
using System.Collections.Generic;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using TWS_Constants;
using TWS_Database;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.Utils.Messengers;
using ZenvoTec.ViewModels.AlerterModels;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace ZenvoTec.ViewModels
{
    public class CCallBackManager : ViewModelBase
    {
        #region commands

        private RelayCommand< CCallBackNotification> _command_ActiveCallBack;
        public RelayCommand<CCallBackNotification> Command_ActiveCallBack
        {
            get
            {
                if (_command_ActiveCallBack == null)
                {
                    _command_ActiveCallBack = new RelayCommand<CCallBackNotification>(onActiveCallBack);
                }
                return _command_ActiveCallBack;
            }
        }
     

        #endregion commands

        /// <summary>
        /// People waiting for a presence or supervision trigger, keyed by PersonGuid. An entry is
        /// removed when its call notification is made.
        /// </summary>
        private Dictionary<string, CGenericUser> _waitingUser = new Dictionary<string, CGenericUser>();
        /// <summary>
        /// Running timers keyed by PersonGuid. An entry stays until a later request for the same
        /// person stops it and removes it.
        /// </summary>
        private Dictionary<string, MyDispatcherTimer> _waitingContact = new Dictionary<string, MyDispatcherTimer>();
        /// <summary>
        /// Display and number pairs held while the desk is absent. They are released in arrival
        /// order.
        /// </summary>
        private Queue<Tuple<string, string>> _waitingForPresent = new Queue<Tuple<string, string>>();

        public CCallBackManager()
        {
            // These are static events, so the subscriptions keep this instance reachable for as
            // long as CEventParser holds them.
            CEventParser.OnPresenceChangedEvent += CEventParser_OnPresenceChangedEvent;
            CEventParser.OnCallSupervisionEvent += CEventParser_OnCallSupervisionEvent;
            // The bool content says whether the desk is absent. Only false releases the queue.
            Messenger.Default.Register<NotificationMessage<bool>>(this, "AbsentOfDesk", OnAbsentOfDeskEvent);
        }

        private void CEventParser_OnCallSupervisionEvent(object sender, CallSupervisionEventArgs e)
        {
            // A supervision event is a trigger only when a contact is attached and the state is
            // neither ACTIVE nor ON_CLOSED.
            if (e.ConnectionState != EConnectionState.ACTIVE && e.ConnectionState != EConnectionState.ON_CLOSED &&
                e.SupervisedContact != null)
            {
                string personGuid = e.SupervisedContact.PersonGuid;
                makeCall(personGuid);
            }
        }


        private void CEventParser_OnPresenceChangedEvent(object sender, PresenceChangedEventArgs e)
        {
            string personGuid = e.PersonGuid;
            // Only a phone presence that changes to ONLINE triggers a call. Every other presence
            // type or status is ignored.
            if (e.Presence.Type == EPresenceType.PHONE)
            {
                if (e.Presence.StatusBusy == "ONLINE")
                {
                    makeCall(personGuid);
                }
            }

        }

        private void makeCall(string personGuid)
        {
            //si on avait une demande de call back
            if (_waitingUser.ContainsKey(personGuid))
            {
                CGenericUser user = _waitingUser[personGuid];
                string display = (user.Firstname + " " + user.Lastname).Trim();
                string number = user.m_publicUserNumber;

                makeCallNotificationMaker(display, number);
                _waitingUser.Remove(personGuid);
              
            }
        }
        

        private void onActiveCallBack(CCallBackNotification choice)
        {

            // Both earlier registrations are cleared first, so the Add calls below cannot throw on
            // a duplicate key.
            string personGuid = choice.Connection.m_Users[0].PersonGuid;
            if (_waitingContact.ContainsKey(personGuid))
            {
                _waitingContact[personGuid].Stop();
                _waitingContact.Remove(personGuid);
            }
            if (_waitingUser.ContainsKey(personGuid))
            {
                _waitingUser.Remove(personGuid);
            }

            // The "available soon" entry waits for an event. Any other entry starts a timer. For
            // example, Time 15 gives an interval of TimeSpan(0, 15, 0), which is 15 minutes.
            if (choice.CallBackChoice.isAvailable)
            {
                _waitingUser.Add(personGuid, choice.Connection.m_Users[0]);
            }
            else
            {
                var timer = new MyDispatcherTimer
                    {
                        Interval = new TimeSpan(0, choice.CallBackChoice.Time, 0),
                        UserData = choice
                    };
                timer.Tick += Timer_Tick;

                _waitingContact.Add(personGuid, timer);

                timer.Start();
            }

        }

        /// <summary>
        /// The timer is stopped first, so each request fires once. The user and number are read
        /// from the stored notification at the time it fires.
        /// </summary>
        void Timer_Tick(object sender, EventArgs e)
        {
            (sender as MyDispatcherTimer).Stop();

            var choice = (CCallBackNotification) (sender as MyDispatcherTimer).UserData;

            CGenericUser user = choice.Connection.m_Users[0];
            string display = (user.Firstname + " " + user.Lastname).Trim();
            string number = user.m_publicUserNumber;

            makeCallNotificationMaker(display, number);
        }

        private void makeCallNotificationMaker(string display, string number)
        {
            // Absence is checked when the request fires. Queued pairs wait until
            // OnAbsentOfDeskEvent receives false.
            if (ViewModelLocator.Instance.Datas.IsAbsentOfDesk)
            {
                _waitingForPresent.Enqueue(new Tuple<string, string>(display,number));
                return;
            }

            openNotificationMakeCall(display, number);
        }

        private static void openNotificationMakeCall(string display, string number)
        {
            // A new GUID makes each notification distinct. It is also passed as the message's
            // notification text.
            var notification = new CMakeCallNotification
                                      {
                                          Id = Guid.NewGuid().ToString(),
                                          NotificationType = ENotificationType.MAKECALL,
                                          Display = display,
                                          Number = number,
                                          OpeningTime = 10,
                                          Height = 120
                                      };
            // The message is delivered to recipients registered with the OpenNotificationWindow
            // token.
            Messenger.Default.Send(new NotificationMessage<INotification>(notification, notification.Id), "OpenNotificationWindow");
        }

        private void OnAbsentOfDeskEvent(NotificationMessage<bool> obj)
        {
            // A true message does nothing here, because queuing happens in
            // makeCallNotificationMaker. False opens every queued call in FIFO order until the
            // queue is empty.
            if (!obj.Content)
            {
                while (_waitingForPresent.Count != 0)
                {
                    var tuple = _waitingForPresent.Dequeue();
                    openNotificationMakeCall(tuple.Item1,tuple.Item2);
                }
            }
        }

        private void Datas_OnAbsentOfDeskEvent(object sender, AbsentOfDeskEventArgs e)
        {
        }
    }
}
