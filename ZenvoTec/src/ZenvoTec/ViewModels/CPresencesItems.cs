/*
 * Builds and maintains the presence menu as a list of CMenuItem entries: the standard Online, Busy
 * and Absent states, each followed by the user's custom presence messages for that state, then
 * Offline and an optional divider plus disconnect entry. The constructor fills the list and
 * rebuilds it when the language changes or the custom presences change. Every entry's command goes
 * to onChangePresenceTWS, which stores the new presence on MyContact, sends it to the web service
 * and rebuilds the list so the selected mark follows it. GeneratePresenceItems must run on the UI
 * thread and reposts itself through the dispatcher when it is called from elsewhere.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using ZenvoTec.WebManager;
using TWS_Constants;
using TWS_Database;
using ZenvoTec.Utils;
using System.Collections.Generic;
using TWS_Logger;
using Catel;
using TWS_Localizing;
using TWS_Localizing.Languages;

namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// Item for Toggle Presence button
    /// </summary>
    public partial class CPresencesItems : ObservableCollection<CMenuItem>
    {
        public CPresencesItems()
        {
            try
            {
                // Runs inside the same try as the two subscriptions, so an exception while
                // building skips both subscriptions and is only logged.
                GeneratePresenceItems();

                // A null source subscribes to a static event. The weak listener does not keep this
                // collection alive. A rebuild is needed because every item text is read from
                // Language when the item is created.
                WeakEventListener<CPresencesItems, LangHelper, EventArgs>.SubscribeToWeakGenericEvent(this, null, "OnChangedLanguage", (sender, e) =>
                {
                    GeneratePresenceItems();
                });

                // Custom presences are the user's own messages attached to a status, so adding,
                // editing or deleting one changes the menu and may change the current presence.
                WeakEventListener<CPresencesItems, CCustomPresences, EventArgs>.SubscribeToWeakGenericEvent(this, ViewModelLocator.Instance.Datas.CustomPresences, "OnCustomPresencesChanged", CustomPresences_OnCustomPresencesChanged);

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// After the rebuild, re-applies the user's current custom presence so the server receives
        /// the edited message, or falls back to the plain status when that message no longer
        /// exists. If no custom guid is set, nothing is sent.
        /// </summary>
        public void CustomPresences_OnCustomPresencesChanged(object sender, EventArgs e)
        {
            GeneratePresenceItems();

            String guid = ViewModelLocator.MyContact.PresenceTWS.UserPresenceGuid;

            if (!String.IsNullOrWhiteSpace(guid))
            {
                // SingleOrDefault throws if two rebuilt items share the same guid. That exception
                // is not caught here.
                CMenuItem item = this.SingleOrDefault(u => u.CustomGuid == guid);

                if (item != null)
                {
                    // The command path calls GeneratePresenceItems again, so the list is rebuilt a
                    // second time after the presence is stored.
                    onChangePresenceTWS(item);
                }
                else
                {
                    // Goes through the string overload, which only handles ONLINE, BUSY and
                    // ABSENT. For example, "OFFLINE" matches no branch, and nothing is sent.
                    onChangePresenceTWS(ViewModelLocator.MyContact.PresenceTWS.StatusBusy);
                }
            }
        }

        #region Private methods

        #region Items

        /// <summary>
        /// ItemOnline
        /// </summary>
        private CMenuItem itemOnLine
        {
            // Each read builds a new item, so a rebuild never reuses the previous instances or
            // their IsSelected state. Parameter is the status string sent to the server and
            // matched against the current presence.
            get
            {
                CMenuItem item = new CMenuItem()
                {
                    Text = Language.Presence_Online,
                    Image = "PresenceOnLine",
                    Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                    Parameter = "ONLINE",
                    ChangeIcon = false
                };

                return item;
            }
        }

        /// <summary>
        /// ItemBusy
        /// </summary>
        private CMenuItem itemBusy
        {
            get
            {
                CMenuItem item = new CMenuItem()
                {
                    Text = Language.Presence_Busy,
                    Image = "PresenceBusy",
                    Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                    Parameter = "BUSY",
                    ChangeIcon = false
                };

                return item;
            }
        }

        /// <summary>
        /// ItemAbsent
        /// </summary>
        private CMenuItem itemAbsent
        {
            get
            {
                CMenuItem item = new CMenuItem()
                {
                    Text = Language.Presence_Absent,
                    Image = "PresenceAbsent",
                    Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                    Parameter = "ABSENT",
                    ChangeIcon = false
                };

                return item;
            }
        }

        /// <summary>
        /// ItemVoiceMail
        /// </summary>
        private CMenuItem itemVoiceMail
        {
            get
            {
                CMenuItem item = new CMenuItem()
                {
                    Text = Language.Presence_VoiceMail,
                    Image = "PresenceVoice",
                    Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                    Parameter = "VOICEMAIL",
                    ChangeIcon = false
                };

                return item;
            }
        }

        /// <summary>
        /// ItemOff
        /// </summary>
        private CMenuItem itemOffLine
        {
            get
            {
                CMenuItem item = new CMenuItem()
                {
                    Text = Language.Presence_Offline,
                    Image = "PresenceOffLine",
                    Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                    Parameter = "OFFLINE",
                    ChangeIcon = false
                };

                return item;
            }
        }

        /// <summary>
        /// Has no image. Its "DISCONNECT" parameter is intercepted in onChangePresenceTWS to
        /// restart the application instead of setting a presence.
        /// </summary>
        private CMenuItem itemDisconnect
        {
            get
            {
                CMenuItem item = new CMenuItem()
                {
                    Text = Language.Presence_Disconnected,
                    Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),                    
                    Parameter = "DISCONNECT",
                    ChangeIcon = false
                };

                return item;
            }
        }

        /// <summary>
        /// Generate presences menu items
        /// </summary>
        public void GeneratePresenceItems()
        {
            //Prevent running in BackgroundWorker
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                // Read before Clear so the current status can be matched against the rebuilt items
                // below.
                var currentPresence = ViewModelLocator.MyContact.PresenceTWS;

                this.Clear();

                // The groups must be added in this order, because getPresencesByStatus looks at
                // this.Count and this.Last() to decide on a leading divider. Example: with two
                // Busy messages and no others, the list becomes Online, divider, Busy, msg1, msg2,
                // divider, Absent, Offline.
                this.AddRange(getPresencesByStatus(itemOnLine, "ONLINE", "PresenceOnLine"));
                this.AddRange(getPresencesByStatus(itemBusy, "BUSY", "PresenceBusy"));
                this.AddRange(getPresencesByStatus(itemAbsent, "ABSENT", "PresenceAbsent"));

                #region OFFLINE
                // Offline never gets custom messages, so it is added on its own.
                this.Add(itemOffLine);
                #endregion

                //Display disconnect item only for software or autoLogin
                if (CSettings.AutoConnectInfos != null)
                {
                    // Only the first entry of the uppercased, pipe-separated list is checked. For
                    // example, "windows|form" becomes ["WINDOWS","FORM"], which counts as Windows
                    // authentication.
                    var tabAuthMethods = CSettings.AutoConnectInfos.AuthMethods.ToUpper().Split('|');
                    var isWindowsAuth = tabAuthMethods[0] == "WINDOWSSECURITY" || tabAuthMethods[0] == "WINDOWS";

                    if (CUtils.CanRestart() && CSettings.PlatformOS == EPlatformOS.WINDOWS)
                    {
                        // This reduces to: not Windows authentication, or the auto-connect info is
                        // not a user. Together with the outer checks, the entry appears only where
                        // a restart is possible on Windows.
                        if (!isWindowsAuth || (isWindowsAuth && !CSettings.AutoConnectInfos.IsUser))
                        {
                            this.Add(new CMenuItem() { IsDivider = true });
                            this.Add(itemDisconnect);
                        }
                    }
                }

                // A custom message match takes priority, because custom items share their
                // Parameter with the standard item of the same status.
                var currentitem = this.FirstOrDefault(u => !String.IsNullOrWhiteSpace(currentPresence.UserPresenceGuid)
                            && u.CustomGuid == currentPresence.UserPresenceGuid);


                if (currentitem == null)
                {
                    // The fallback ignores custom items and dividers (null Parameter), so the
                    // standard entry for the status is chosen.
                    currentitem = this.FirstOrDefault(u => u.Parameter != null && u.Parameter.ToString() == currentPresence.StatusBusy && !u.Custom);
                }


                if (currentitem != null)
                {
                    // Only ever set to true. Previous selections disappeared with Clear, because
                    // every item is new.
                    currentitem.IsSelected = true;
                }
            }
            else
            {
                //Call this method in UI thread  
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    // BeginInvoke is asynchronous, so the caller returns before the list is
                    // rebuilt.
                    GeneratePresenceItems();
                });
            }
        }

        private ObservableCollection<CMenuItem> getPresencesByStatus(CMenuItem presenceItem, String statusBusy, String image)
        {
            ObservableCollection<CMenuItem> presences = new ObservableCollection<CMenuItem>();

            // Keeps the custom presences whose Presence equals the status string, for example
            // "BUSY". This is the same value that CUserPresenceExt writes when a status is picked
            // for a message.
            CUserPresenceExt[] CustomPresences = ViewModelLocator.Instance.Datas.CustomPresences.CustomPresences.Where(u => u.Presence == statusBusy).ToArray();

            ObservableCollection<CMenuItem> lstPresences = getCustomPresencesItems(CustomPresences, image, statusBusy);

            // When no messages apply, or messages are not authorised, the group is just the
            // standard item with no dividers.
            if (lstPresences.Count > 0)
            {
                // Skips the leading divider at the very top of the list and after a group that
                // already ended with a divider, so two dividers never stack.
                if (this.Count > 0 && !this.Last().IsDivider)
                {
                    presences.Add(new CMenuItem() { IsDivider = true });
                }
                
                presences.Add(presenceItem);
                presences.AddRange(lstPresences);
                // A closing divider separates this group's messages from the next status.
                presences.Add(new CMenuItem() { IsDivider = true });
            }
            else
            {
                presences.Add(presenceItem);
            }

            return presences;
        }



        /// <summary>
        /// Retrieve Custom messages.
        /// </summary>
        private ObservableCollection<CMenuItem> getCustomPresencesItems(CUserPresenceExt[] presence, String image, String parameter)
        {
            ObservableCollection<CMenuItem> lstCustomPresences = new ObservableCollection<CMenuItem>();

            // Without this authorisation the list stays empty, so no custom messages appear in the
            // menu.
            if (ViewModelLocator.Authorisation.IsAuthorizeCustomMessagePresences)
            {
                //Join personal presence message and other presence item
                foreach (CUserPresenceExt userPresence in presence)
                {
                    var itemMenuCustom = createItem(userPresence, image, parameter);

                    if (itemMenuCustom != null)
                    {
                        lstCustomPresences.Add(itemMenuCustom);
                    }
                }
            }

            return lstCustomPresences.ToObservableCollection<CMenuItem>();
        }

        private CMenuItem createItem(CUserPresenceExt userPresence, String image, String parameter)
        {
            try
            {
                // Blank messages produce no entry, and the caller drops the null.
                if (String.IsNullOrWhiteSpace(userPresence.Message))
                {
                    return null;
                }
                else
                {
                    // Long messages are cut to their first 25 characters for display. For a
                    // 40-character message, Text holds characters 0–24 while CompleteText keeps
                    // all 40 and is what gets sent as the summary.
                    String mssg = userPresence.Message.Length > 25 ? userPresence.Message.Substring(0, 25) : userPresence.Message;

                    // Parameter is the status string, so selecting a custom entry sets the same
                    // status as its standard item, plus the message and its guid.
                    CMenuItem item = new CMenuItem()
                    {
                        Text = mssg,
                        CompleteText = userPresence.Message,
                        Image = image,
                        Action = new RelayCommand<CMenuItem>(onChangePresenceTWS),
                        Parameter = parameter,
                        Custom = true,
                        CustomGuid = userPresence.Guid,
                        ChangeIcon = false
                    };

                    return item;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        #endregion


        /// <summary>
        /// Event for change presence TWS
        /// </summary>
        /// <param name="statusBusy">Presence status</param>
        private void onChangePresenceTWS(String statusBusy)
        {
            // Maps a bare status string to a fresh standard item. Any other value, including
            // "OFFLINE", does nothing.
            if (statusBusy == "ONLINE")
            {
                onChangePresenceTWS(itemOnLine);
            }
            else if (statusBusy == "BUSY")
            {
                onChangePresenceTWS(itemBusy);
            }
            else if (statusBusy == "ABSENT")
            {
                onChangePresenceTWS(itemAbsent);
            }
        }

        private void onChangePresenceTWS(CMenuItem content)
        {
            // Disconnect restarts the application and skips the web calls, but the list is still
            // rebuilt below.
            if (content.Parameter.ToString() == "DISCONNECT")
            {
                CUtils.Restart(true);
            }
            else if (ViewModelLocator.Instance.Datas.Token != null && !String.IsNullOrEmpty(content.Parameter.ToString()))
            {
                CPresenceInfo presenceInfo = new CPresenceInfo
                {
                    Type = EPresenceType.TWS,
                    StatusBusy = content.Parameter.ToString()
                };

                // A standard item sends an empty summary and guid, so switching from a custom
                // message to a plain status clears the previous message.
                if (content.Custom == true)
                {
                    presenceInfo.Summary = content.CompleteText;
                    presenceInfo.UserPresenceGuid = content.CustomGuid;
                }
                else
                {
                    presenceInfo.Summary = String.Empty;
                    presenceInfo.UserPresenceGuid = String.Empty;
                }

                // Stored locally before the rebuild at the end, so GeneratePresenceItems marks the
                // newly chosen item.
                ViewModelLocator.MyContact.PresenceTWS = presenceInfo;

                CWebServicesManager.Instance.User.TWS_SetUserPresence(ViewModelLocator.Instance.Datas.Token.Guid, presenceInfo);

                if (ViewModelLocator.Instance.Datas.UserProfile.CollaborationGuids != null && ViewModelLocator.Instance.Datas.UserProfile.CollaborationGuids.Count > 0)
                {
                    // The status string is parsed case-insensitively into ETWSState. For example,
                    // "BUSY" matches a member named Busy in any case. Enum.Parse throws if no
                    // member matches.
                    CWebServicesManager.Instance.SocialCollaboration.Client.TWS_SetSocialPresenceAsync(ViewModelLocator.Instance.Datas.Token.Guid, (ETWSState)Enum.Parse(typeof(ETWSState), presenceInfo.StatusBusy, true), presenceInfo.Summary);
                }
            }

            GeneratePresenceItems();
        }

        //Callback on change of user presence
        private void onUserPresenceChanged()
        {
            //Generate Collection
            GeneratePresenceItems();
        }

        #endregion
    }
}
