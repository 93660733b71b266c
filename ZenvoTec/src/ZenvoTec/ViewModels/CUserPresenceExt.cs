/*
 * Extends CUserPresence with an editing flag and a three-entry status menu (Online, Busy, Absent)
 * used when choosing the status of a custom presence message. Picking an entry writes its
 * Parameter string into the inherited Presence property. CPresencesItems later groups messages by
 * that same string.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using TWS_Localizing;
using TWS_Localizing.Languages;
using ZenvoTec.Utils;
using ZenvoTec.WebManager;

namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// ViewModel of UserPresence DBase specific
    /// </summary>
    public class CUserPresenceExt : CUserPresence
    {
        private bool _editing = false;

        private ObservableCollection<CMenuItem> _presences;

        /// <summary>
        /// `new` hides the base member, so code holding a CUserPresence reference sees the base
        /// Editing, not this one.
        /// </summary>
        public new Boolean Editing
        {
            get
            {
                return _editing;
            }
            set
            {
                _editing = value;
                RaisePropertyChanged("Editing");
            }
        }

        public new ObservableCollection<CMenuItem> Presences
        {
            get
            {
                // Created on first access, so the constructor can fill it through the getter even
                // though the field starts null.
                if (_presences == null)
                {
                    _presences = new ObservableCollection<CMenuItem>();
                }

                return _presences;
            }
            set
            {
                _presences = value;
                RaisePropertyChanged("Presences");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CUserPresenceExt()
        {
            this.Presences.Clear();

            // The texts are read from Language once, at construction.
            CMenuItem itemOnLine = new CMenuItem()
            {
                Text = Language.Presence_Online,
                Image = "PresenceOnLine",
                Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                Parameter = "ONLINE"
            };

            CMenuItem itemBusy = new CMenuItem()
            {
                Text = Language.Presence_Busy,
                Image = "PresenceBusy",
                Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                Parameter = "BUSY"
            };

            CMenuItem itemAbsent = new CMenuItem()
            {
                Text = Language.Presence_Absent,
                Image = "PresenceAbsent",
                Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                Parameter = "ABSENT"
            };

            this.Presences.Add(itemOnLine);
            this.Presences.Add(itemBusy);
            this.Presences.Add(itemAbsent);

        }

        /// <summary>
        /// Event for change presence TWS
        /// </summary>
        /// <param name="item">Selected presence item</param>
        private void onChangePresenceTWS(CMenuItem item)
        {
            // Stores "ONLINE", "BUSY" or "ABSENT", the values that getPresencesByStatus compares
            // against u.Presence.
            this.Presence = item.Parameter.ToString();
        }
        
    }
}
