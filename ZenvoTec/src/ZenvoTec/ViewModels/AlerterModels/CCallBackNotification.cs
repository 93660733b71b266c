/*
 * A callback notification built from a connection. The connection's first user supplies both the
 * display name and the set of callback options. CallBackChoices builds a new list on every read.
 * It offers the presence-based option only when that user is a known person in
 * ViewModelLocator.People and either their phone presence shows busy or their supervision state is
 * ONLINE. The constructor assigns Connection before it reads CallBackChoices, because the getter
 * dereferences it.
 */
using System.Collections.Generic;
using System.Linq;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using TWS_Constants;
using TWS_Localizing.Languages;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace ZenvoTec.ViewModels.AlerterModels
{
    public class CCallBackNotification : CNotification
    {
        public CGenericConnection Connection { get; set; }
        private CCallBackChoice _callBackChoice;

        public List<CCallBackChoice> CallBackChoices
        {
            get
            {
                // m_Users must contain at least one user, or this indexing throws.
                bool canCallBack_byPresence = Connection.m_Users[0].IsUser &&
                                              ViewModelLocator.People.Any(
                                                  u => u.PersonGuid == Connection.m_Users[0].PersonGuid);
                bool canCallBack_byBusyStatus = false;
                var statusPhoneBusy =
                    Connection.m_Users[0].Presences.FirstOrDefault(u => u.Type == EPresenceType.PHONE);
                if (statusPhoneBusy != null)
                {
                    // Any phone status other than ONLINE and OFFLINE counts as busy. If there is
                    // no phone presence at all, the flag stays false.
                    if (statusPhoneBusy.StatusBusy != "ONLINE" && statusPhoneBusy.StatusBusy != "OFFLINE")
                    {
                        canCallBack_byBusyStatus = true;
                    }
                }
                bool canCallBack_bySupervision = false;
                CContactExt c = ViewModelLocator.People.FirstOrDefault(u => u.PersonGuid == Connection.m_Users[0].PersonGuid);
                if (c != null)
                {
                    canCallBack_bySupervision = c.SupervisionState == ESUPERVISION_STATES.ONLINE;
                }
                // Example: a known user whose phone is ONLINE and whose supervision state is not
                // ONLINE gives true && (false || false), which is false. The list then starts at
                // "5 minutes".
                return CCallBackChoice.GetChoices(canCallBack_byPresence && (canCallBack_byBusyStatus || canCallBack_bySupervision ));
            }
        }

        public string Display
        {
            get
            {
                // Trim removes the joining space when one name part is empty. When both parts are
                // empty or whitespace, the public number is shown instead.
                string str = (Connection.m_Users[0].Firstname + " " + Connection.m_Users[0].Lastname).Trim();

                if (string.IsNullOrWhiteSpace(str))
                {
                    str = Connection.m_Users[0].m_publicUserNumber;
                }
                return str;
            }
        }

        public CCallBackChoice CallBackChoice
        {
            get { return _callBackChoice; }
            set
            {
                _callBackChoice = value;
                RaisePropertyChanged("CallBackChoice");

            }
        }

        public CCallBackNotification(CGenericConnection connection)
        {
            NotificationType = ENotificationType.CALLBACK;
            Connection = connection;
            // Every read builds new choice objects. The object stored here belongs to this one
            // list and is not reference-equal to any entry from a later read.
            CallBackChoice = CallBackChoices[0];
        }
    }
}
