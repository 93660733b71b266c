/*
 * Decides which call-control buttons a conversation view shows. A caller passes a CCallAction, a
 * conversation type and a conversation count to CheckDisplayButton, which stores them and raises
 * change notifications so bound buttons re-read their Display flags. Most flags mirror one
 * permission on the stored action and are false while no action is stored. Some also depend on the
 * monitored device's protocol or type, or on several conversations existing outside a conference.
 */
using GalaSoft.MvvmLight;
using TWS_Constants;

namespace ZenvoTec.ViewModels.Conversations
{
    using System.Reflection;

   
    using Telvirex.TWS.GenericClass;

    public class CCallButtonDisplay : ViewModelBase
    {
        #region Method
        public bool DisplayPickUpButton { get { return m_callAction != null && m_callAction.Answer; } }
        /// <summary>
        /// The webcam preference is checked first, so without a webcam this stays false even when
        /// the action allows answering with video.
        /// </summary>
        public bool DisplayPickUpWithVideoButton { get { if(!ViewModelLocator.Preferences.AVParameter.HaveWebCam)return false;  return m_callAction != null && m_callAction.AnswerWithVideo; } }
        public bool DisplayHangUpButton { get { return m_callAction != null && m_callAction.Release; } }
        public bool DisplayCallButton { get { return false; } }
        public bool DisplayAlternateButton { get { return m_callAction != null && m_callAction.Swaphold; } }
        public bool DisplayConferenceButton
        {
            get
            {
                // With two or more non-conference conversations on the ECONF protocol this button
                // is hidden, and DisplayConferencePopupButton takes its place. For example, count
                // 2 with CCO_CALL gives false here and true for the popup when Conference is
                // allowed.
                if(m_nbrConversation > 1 && m_ccoType != ECCoType.CCO_CONFERENCE && ViewModelLocator.Instance.Datas.myMonitoredDevice.Protocole == EProtocol.ePROT_RAW_AVAYA_ECONF)return false;
                return m_callAction != null && m_callAction.Conference;
            }
        }
        public bool DisplayConferencePopupButton
        {
            get
            {
                return m_callAction != null && m_nbrConversation > 1 && m_ccoType != ECCoType.CCO_CONFERENCE && ViewModelLocator.Instance.Datas.myMonitoredDevice.Protocole == EProtocol.ePROT_RAW_AVAYA_ECONF && m_callAction.Conference;
            }
        }
        public bool DisplayDivertButton { get { return false; } }
        public bool DisplayWaitingButton { get { return m_callAction != null && m_callAction.Hold; } }
        public bool DisplayTransferButton
        {
            get
            {
                // With several non-conference conversations, plain transfer is hidden and
                // DisplaySipTransferButton covers that case for VIP devices or the ECONF protocol.
                if(m_nbrConversation > 1 && m_ccoType != ECCoType.CCO_CONFERENCE)return false;
                return m_callAction != null && m_callAction.Transfer;
            }
        }
        public bool DisplaySipTransferButton
        {
            get
            {
                if(m_callAction != null && m_nbrConversation > 1 && m_ccoType != ECCoType.CCO_CONFERENCE) {
                    if(ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.eDEV_VIP || ViewModelLocator.Instance.Datas.myMonitoredDevice.Protocole == EProtocol.ePROT_RAW_AVAYA_ECONF) {
                        return m_callAction.Transfer;
                    }}
                return false;
            }
        }
        
        public bool DisplayResumeButton { get { return m_callAction != null && m_callAction.UnHold; } }
        public bool DisplayReconnectButton { get { return m_callAction != null && m_callAction.Recover; } }
        public bool DisplayAdvancedConferenceButton { get { return false; } }
        public bool DisplayDropConferenceButton { get { return m_callAction != null && m_callAction.DropConference; } }
        public bool DisplayHoldConferenceButton { get { return m_callAction != null && m_callAction.HoldConference; } }
        public bool DisplayUnholdConferenceButton { get { return m_callAction != null && m_callAction.UnholdConference; } }
        /// <summary>
        /// The DTMF keypad follows the Release permission, so it appears exactly when hang-up does.
        /// </summary>
        public bool DisplayDtmlButton { get { return m_callAction != null && m_callAction.Release; } }

        private CCallAction m_callAction;
        private int m_nbrConversation;
        private ECCoType m_ccoType;
        /// <summary>
        /// With the defaults, the count is 0, so every multi-conversation branch evaluates false.
        /// </summary>
        internal void CheckDisplayButton(Telvirex.TWS.GenericClass.CCallAction callAction, ECCoType eCCoType = ECCoType.CCO_CALL, int nbrConversation = 0)
        {
            m_callAction = callAction;
            m_ccoType = eCCoType;
            m_nbrConversation = nbrConversation;
            UpdateButtons();
        }

        public void UpdateButtons()
        {
            // A null action raises nothing, so bound views keep their previous values.
            if(m_callAction != null) {
                // Raises a notification for every public property found by reflection, including
                // inherited ones, so new Display properties are picked up automatically.
                foreach(PropertyInfo value in this.GetType().GetProperties()) {
                    RaisePropertyChanged(value.Name);
                }
            }
        }
        #endregion Method
    }

}
