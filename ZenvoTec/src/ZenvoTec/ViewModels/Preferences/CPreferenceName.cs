/*
 * Holds the string keys under which user preference parameters are stored and looked up, grouped
 * by prefix into general, queue, file id, mail, audio/video, contact and alerter settings. The
 * constant's value, not its name, is what gets matched against stored parameter names. Changing a
 * value therefore points every user of the constant at a different stored parameter, while
 * renaming the constant does not.
 */
using GalaSoft.MvvmLight;
using BelmeRa;
using System.Windows;
using ZenvoTec.LanguageServiceReference;
using TWS_Logger;
using TWS_Constants;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls;
using ZenvoTec.ViewModels;
using TWS_Database;
using ZenvoTec.WebManager;
using Newtonsoft.Json;

namespace ZenvoTec.ViewModels.Preferences
{
    public class CPreferenceName
    {
        public const string Categrory_AuthorizedAction = "AuthorizedAction";

        // name of parameter inactivity
        public const string General_Inactivity = "Inactivity";

        // name of parameter display call queue
        public const string Queue_DisplayCallQueues = "DisplayCallQueues";

        // name of parameter display external call queue
        public const string Queue_DisplayExternalCallQueues = "DisplayExternalCallQueues";

        // name of parameter display customs infos
        public const string Queue_DisplayCustomInfo = "DisplayCustomsInfosQueues";

        public const string CallingQueueFileId = "CallingQueueFileId";

        public const string IncomingCallFileId = "IncomingCallFileId";

        public const string AddMessageInChatFileId = "AddMessageInChatFileId";

        public const string Mail_PreEstablishedAnnouncement = "PreEstablishedAnnouncement";

        public const string Mail_ActiveAnnouncement = "ActiveAnnouncement";

        public const string Mail_SimpleAnnouncement = "SimpleAnnouncement";

        public const string AV_IsVoipCallVideo = "IsVoipCallVideo";

        public const string AV_VolSpeaker = "VolSpeaker";

        public const string AV_VolMicrophone = "VolMicrophone";

        public const string AV_VolHeadSet = "VolHeadSet";

        public const string AV_SelectedSpeakers = "SelectedSpeakers";

        public const string AV_SelectedMicrophones = "SelectedMicrophones";

        public const string AV_SelectedHeadset = "SelectedHeadset";

        public const string AV_SelectedWebcam = "SelectedWebcam";

        public const string AV_VideoFormatRatio = "VideoFormatRatio";

        public const string Contact_DisplayOfflineContactsInSeparateList = "DisplayOfflineContactsInSeparateList";

        public const string Contact_SortContactsInList = "SortContactsInList";

        public const string Contact_SortContactsLists = "SortContactsLists";

        public const string Contact_IsLastNameFirst = "IsLastNameFirst";

        public const string Contact_DisplayItsOwnContact = "DisplayItsOwnContact";

        public const string Contact_EnabledDoubleClick = "EnabledDoubleClick";

        /// <summary>
        /// The stored name is "HotKeysCall", not "HotKeys", so code must use the constant rather
        /// than the shortened form.
        /// </summary>
        public const string Contact_HotKeys = "HotKeysCall";

        /// <summary>
        /// The stored spelling is "AuthorizeHotKeysExe", which differs from the constant's name.
        /// </summary>
        public const string Contact_AutorizeHotKeyExe = "AuthorizeHotKeysExe";

        public const string Contact_HotKeyExe = "HotKeyExe";

        public const string Contact_SaveChatAutomaticaly = "SaveChatAutomaticaly";

        public const string Contact_SaveChatNever = "SaveChatNever";

        public const string Alerter_ForwardNumber = "AlerterForwardNumber";
    }
}
