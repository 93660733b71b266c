/*
 * Turns generic call-control and media requests into SIP module commands: each public or interface
 * method fills a command object, serializes it with CTools.XmlSerialize and passes the string to
 * sendCommand. sendCommand posts it as a data-exchange event through the application's generic
 * event provider. The account values stored by SetSIPproperties are written into every command,
 * and userGuid is the source of every event, so they must be set before StartMonitor or any call
 * method runs. StartMonitor and ResetMonitor order the account set-up commands with fixed pauses.
 * Many members throw NotSupportedException or only log and return NoError, and an NoError result
 * means only that a command was handed to the event provider.
 */
using System;
using System.Linq;
using System.Threading;


using Telvirex.TWS.GenericClass;
using TWS_Database;
using Telvirex.TWS.MediaService;

using TWS_Constants;
using TWS_Logger;
using TWS_Database;
using PlugIn;


using CTools = TWS_Constants.CTools;

namespace Telvirex.TWS.Toolkit
{
    public partial class CDevice : CGenericDevice, IGenericDevice, IGenericMediaControlInterface
    {
        /// <summary>
        /// Written into the AccountId of every command sent, so the SIP module can tell which
        /// account the command is for.
        /// </summary>
        public string accountId;
        public string userName;
        public string password;
        public string proxy;
        /// <summary>
        /// Used by sendCommand as the source of every CGenericEvent, so commands sent before
        /// SetSIPproperties carry a null source.
        /// </summary>
        public string userGuid;
        /// <summary>
        /// Also copied into the base device guid by SetSIPproperties, so the same value serves as
        /// this device's identity.
        /// </summary>
        public string objectGuid;
        public string deviceNumber;
        /// <summary>
        /// Set to true only in StartMonitor's branch that skips Register.
        /// </summary>
        public bool isVideoDevice = false;

        public CDevice()
        {

        }

        /// <summary>
        /// Stores the values as given, with no checks. InitAccount, Register and all call commands
        /// read these fields when they run, so calling this again later changes the account used by
        /// every command sent after that.
        /// </summary>
        public void SetSIPproperties(string _accountId, string _userName, string _password, string _proxy, string _userGuid, string _objectGuid)
        {
            accountId = _accountId;
            userName = _userName;
            password = _password;
            proxy = _proxy;
            userGuid = _userGuid;
            objectGuid = _objectGuid;
            base.m_DeviceGuid = _objectGuid;
        }

        // Send a command to the SIP module
        void sendCommand(string strCommandSerialized)
        {
            // Every command path ends here. The serialized text is wrapped in a message for
            // DataProvider.QUEUE_DATA_EXCHANGE, and that message is wrapped in a Data_Exchange
            // event from userGuid for base.m_Device. The method returns nothing, so callers cannot
            // learn whether sending or processing worked.
            CGenericEvent anEvent = new CGenericEvent(EEventType.Data_Exchange,
                userGuid, String.Empty, base.m_Device, new CGenericMessageEvent(DataProvider.QUEUE_DATA_EXCHANGE, EString.eAllText, strCommandSerialized));

            base.m_genericApplication.m_genericEventProvider.sendGenericEvent(anEvent, true);
        }

        public void UnInitAccount()
        {
            // Carries only the account id. The SIP module is expected to find the account set up
            // by the earlier InitAccount.
            UnInitAccount anUnInitSIP = new UnInitAccount();
            anUnInitSIP.AccountId = accountId;
            string strCommandSerialized = CTools.XmlSerialize(anUnInitSIP);
            sendCommand(strCommandSerialized);
        }

        public void InitAccount()
        {
            // VideoOn is always true and CcoCount is always 1, whatever the value of
            // isVideoDevice. The credentials and proxy go from the fields into the command
            // unchanged.
            InitAccount anInitSIP = new InitAccount();
            anInitSIP.AccountId = accountId;
            anInitSIP.UserName = userName;
            anInitSIP.Password = password;
            anInitSIP.Proxy = proxy;
            anInitSIP.VideoOn = true;
            anInitSIP.CcoCount = 1;
            string strCommandSerialized = CTools.XmlSerialize(anInitSIP);
            sendCommand(strCommandSerialized);
        }

        public void Register()
        {
            // Carries only the account id. StartMonitor and ResetMonitor send it after
            // InitAccount.
            Register aSIPRegister = new Register();
            aSIPRegister.AccountId = accountId;
            string strCommandSerialized = CTools.XmlSerialize(aSIPRegister);
            sendCommand(strCommandSerialized);
        }

        public void UnRegister()
        {
        }

        public EError AddVideoOnCall(string szCall)
        {
            // szCall is copied into Cid without a null check. The result is NoError once the
            // command is handed off.
            AddVideoOnCall anAddVideoOn = new AddVideoOnCall();
            anAddVideoOn.AccountId = accountId;
            anAddVideoOn.Cid = szCall;
            string strCommandSerialized = CTools.XmlSerialize(anAddVideoOn);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        public EError StopVideoOnCall(string szCall)
        {
            // Mirrors AddVideoOnCall with the stop command. It uses the same account and call id
            // fields and also has no check on szCall.
            StopVideoOnCall anStopVideoOn = new StopVideoOnCall();
            anStopVideoOn.AccountId = accountId;
            anStopVideoOn.Cid = szCall;
            string strCommandSerialized = CTools.XmlSerialize(anStopVideoOn);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        public void StartPlay(string connectionId, string audioFileName, bool stopByRecvDTMF)
        {
        }

        public void StopPlay(string connectionId)
        {
        }

        public void StartRecord(string connectionId, string audioFileName)
        {
        }

        public void StopRecord(string connectionId)
        {
        }

        // Called for all events from the SIP Module
        public void onMessageEvent(ModuleCommandResp mess)
        {
            string szCommand = mess.Command;
            if (szCommand == "CallIncomingVideo")
            {
            }
        }

        /// <summary>
        /// The caller's thread is blocked for 500 ms between InitAccount and the next step.
        /// sendCommand does not wait for a reply, so the pause spaces the two commands apart. With
        /// allwaysSend true, a Register follows. With allwaysSend false, no Register is sent and
        /// the device is flagged as a video device.
        /// </summary>
        public override void StartMonitor(bool allwaysSend)
        {
            InitAccount();
            Thread.Sleep(500);
            if (allwaysSend)
            {
                Register();
                Prironor.Trace.ClTrace.WriteLine(MDebugPrefix, m_Device);
            }
            else
            {
                // The account was still initialized above, but nothing registers it in this mode.
                isVideoDevice = true;
                Prironor.Trace.ClTrace.WriteLine(MDebugPrefix + "- not Allways sending to SIP Module - VisioConference mode", m_Device);
            }

            // Set in both branches right after the commands are handed off. It does not wait for
            // any confirmation from the SIP module.
            base.m_isSIPDeviceInitiated = true;
        }

        public int GetLocalMediaInfo()
        {
            throw new NotSupportedException();
        }

        public EError CreateConference(string conferenceId, bool isPrivateConference = false)
        {
            return EError.NoError;
        }

        public EError DropConference(string conferenceId)
        {
            return EError.NoError;
        }

        public EError JoinConferenceCall(string conferenceId, string szCall)
        {
            return EError.NoError;
        }

        public EError LeaveConference(string conferenceId, string callId, int clear0OrRestore1)
        {
            return EError.NoError;
        }

        public int MuteChannel(string conferenceId, bool mute)
        {
            throw new NotSupportedException();
        }

        public int MuteMicrophone(string conferenceId, bool mute)
        {
            throw new NotSupportedException();
        }

        public int MuteSpeaker(string conferenceId, bool mute)
        {
            throw new NotSupportedException();
        }

        public int MuteChannelReceiver(string callId, bool mute)
        {
            return 0;
        }

        public int Open(string ipmName, string voiceName, int defaultPort)
        {
            throw new NotSupportedException();
        }

        public int Open(string name, int defaultPort)
        {
            throw new NotSupportedException();
        }

        public int Open()
        {
            throw new NotSupportedException();
        }

        public int PauseMedia()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// type is not used. The call only forwards to StartPlay and always reports NoError.
        /// </summary>
        public EError PlayMedia(string szCall, string audioFileName, int type, bool stopByRecvDTMF)
        {
            StartPlay(szCall, audioFileName, stopByRecvDTMF);
            return EError.NoError;
        }

        /// <summary>
        /// type is not used here either. The result is NoError whatever StartRecord does.
        /// </summary>
        public EError Record(string szCall, string audioFileName, int type)
        {
            StartRecord(szCall, audioFileName);
            return EError.NoError;
        }

        public void SetMediaControlEventHandler(OnMediaEventHandler eventHandler)
        {
            throw new NotSupportedException();
        }

        public int Shutdown()
        {
            throw new NotSupportedException();
        }

        public int StartMedia(string _distantNetwork, int _distantRTPTsapId, int _distantRTCPTsapId, int _distantcodecType, int _distantcodecSubType, int _distantframesLength)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Forwards to StopPlay and always reports NoError.
        /// </summary>
        public EError StopCurrentPlay(string szCall)
        {
            StopPlay(szCall);
            return EError.NoError;
        }

        public EError StopCurrentRecord(string szCall)
        {
            StopRecord(szCall);
            return EError.NoError;
        }

        public EError StopGetDigits(string szCall)
        {
            throw new NotSupportedException();
        }

        public int StopMedia()
        {
            throw new NotSupportedException();
        }

        public int WaitForDTMFAsync(int term)
        {
            throw new NotSupportedException();
        }

        public void SetVideoBW(int bw)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Members declared as IGenericDevice.X can be reached only through an IGenericDevice
        /// reference. An unqualified call to X inside this class does not reach them.
        /// </summary>
        EError IGenericDevice.AcceptOfferingCall(string szCall)
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.AcceptOfferingCallWithForwardInfo(string szCall, string szForwardNumber, int delay)
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.ActionSendDTMFCallActive(string szDTMF)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only the active call is checked: null or empty returns (EError)(-3) before anything is
        /// sent. szHeldCall is passed through even when null.
        /// </summary>
        EError IGenericDevice.AlternateCall(string szActiveCall, string szHeldCall)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szActiveCall, szHeldCall);
            if (string.IsNullOrEmpty(szActiveCall)) return (EError)(-3);

            // Func is on the Active callID
            // And we Hold the 2nd (not forced ? focus on calls between SIP clients that have the ability to handle multiple calls)
            AlternateCall anAlternateEvent = new AlternateCall();
            // Both ids go into one AlternateCall command, so the SIP module receives the pair
            // together and not as separate hold and retrieve commands.
            anAlternateEvent.AccountId = accountId;
            anAlternateEvent.CallIdEstablished = szActiveCall;
            anAlternateEvent.CallIdHeld = szHeldCall;
            string strCommandSerialized = CTools.XmlSerialize(anAlternateEvent);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        // Functions called corresponding to a Button
        // The user have set which call is the "activeCall" - Button function

        // WSIntf : Func defined for the Focus Call (so the Active one)
        // Held the Active and put it as Held
        // On the other side, put the other in Active because here proposed by any API
        // So watchout to only push any Function on calls allowed
        // To clear a call:
        //      The actionClearConnection should be done on the Idle Held call only (if none to clear, do nothing)
        EError IGenericDevice.AlternateCallActive()
        {
            // The command carries only the account id and no call ids, so which calls are swapped
            // is left to the SIP module.
            Prironor.Trace.ClTrace.WriteLine("", m_Device);
            // Active is here the Focus Call. Mean that the CurrentCall is the active element to hold (must be in Held)
            AlternateCallActive anAlternateEvent = new AlternateCallActive();
            anAlternateEvent.AccountId = accountId;
            string strCommandSerialized = CTools.XmlSerialize(anAlternateEvent);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so both null and "" return (EError)(-3) without sending anything.
        /// </summary>
        public override EError AnswerCall(string szCall)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall);
            if (string.IsNullOrEmpty(szCall)) return (EError)(-3);   // InvalidParameterError

            AnswerCall anAnswerCall = new AnswerCall();
            anAnswerCall.AccountId = accountId;
            anAnswerCall.Cid = szCall;
            anAnswerCall.EnabledVideo = false;      // It seems that if it is false, when telephoning a "isVideoDevice", it autoenable it as it has the "isVideo" flag, so weird
            string strCommandSerialized = CTools.XmlSerialize(anAnswerCall);
            sendCommand(strCommandSerialized);


            return EError.NoError;
        }

        /// <summary>
        /// Validates and logs only: a non-empty szCall returns NoError with no command sent, and
        /// conferenceId is not used.
        /// </summary>
        public EError ConferenceAnswerCall(string conferenceId, string szCall)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall);
            if (string.IsNullOrEmpty(szCall)) return (EError)(-3);   // InvalidParameterError

            return EError.NoError;
        }

        /// <summary>
        /// No call id is sent. The queued call to answer is chosen by the SIP module, and video is
        /// requested off as in AnswerCall.
        /// </summary>
        public override EError AnswerCallQueued()
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device);

            AnswerCallQueued anAnswerCallQueued = new AnswerCallQueued();
            anAnswerCallQueued.AccountId = accountId;
            anAnswerCallQueued.EnabledVideo = false;
            string strCommandSerialized = CTools.XmlSerialize(anAnswerCallQueued);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        EError IGenericDevice.AutoAnswerCallFrom(string szFrom)
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.Bis()
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.CallbackConnection(string szCall)
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.CallbackConnectionActive()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only null is rejected here, unlike AnswerCall. For example, ClearConnection("") sends a
        /// ClearCall whose Cid is empty, while AnswerCall("") returns (EError)(-3).
        /// </summary>
        public override EError ClearConnection(string szCall)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall);
            if (szCall == null) return (EError)(-3);

            // This call should be idle (Held) at this point to free the cid

            ClearCall aClearCallInfo = new ClearCall();
            aClearCallInfo.AccountId = accountId;
            aClearCallInfo.Cid = szCall;
            string strCommandSerialized = CTools.XmlSerialize(aClearCallInfo);
            sendCommand(strCommandSerialized);


            return EError.NoError;
        }

        // Terminate the current Active call
        EError IGenericDevice.ClearConnectionActive()
        {
            // Like the other Active variants, it sends only the account id, so the SIP module
            // picks the current call to terminate.
            Prironor.Trace.ClTrace.WriteLine("", m_Device);

            ClearConnectionActive aClearCall = new ClearConnectionActive();
            aClearCall.AccountId = accountId;
            string strCommandSerialized = CTools.XmlSerialize(aClearCall);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        EError IGenericDevice.ConferenceCall(string szActiveCall, string szHeldCall)
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.ConferenceCallActive()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// szCall and isTransfer are not used. The request goes to ConsultationCallActive, which
        /// ends in a plain MakeCall to szTo with video disabled.
        /// </summary>
        public override EError ConsultationCall(string szCall, string szTo, bool isTransfer = false)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo);

            return ConsultationCallActive(szTo);
        }

        // Same as MakeCall but the active call will be placed in held (before making the call)
        public override EError ConsultationCallActive(string szTo)
        {
            // Delegates straight to MakeCall, so no hold command is sent from here before dialing.
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo);

            // Normally, the Called Number should be the only value if on the same switch
            return MakeCall(szTo);
        }

        EError IGenericDevice.DivertCall(string szCall, string szTo)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall, szTo);
            // Only null szCall is rejected. szTo is copied into the command without a check.
            if (szCall == null) return (EError)(-3);   // InvalidParameterError

            DivertCall anDivertCallEvent = new DivertCall();
            anDivertCallEvent.AccountId = accountId;
            anDivertCallEvent.Cid = szCall;
            anDivertCallEvent.szTo = szTo;
            string strCommandSerialized = CTools.XmlSerialize(anDivertCallEvent);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        EError IGenericDevice.DivertCallActive(string szTo)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo);
            DivertCallActive anDivertCallEvent = new DivertCallActive();
            anDivertCallEvent.AccountId = accountId;
            anDivertCallEvent.szTo = szTo;
            string strCommandSerialized = CTools.XmlSerialize(anDivertCallEvent);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        EError IGenericDevice.DivertCallFromQueue(string szCall, string szTo)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall, szTo);

            // IGenericDevice.DivertCall is an explicit implementation and cannot be called by
            // simple name. This call therefore resolves to a DivertCall reachable on the class or
            // its base, not the one just above.
            return DivertCall(szCall, szTo);
        }

        EError IGenericDevice.DivertCallQueued(string szTo)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo);

            // The same name-lookup rule applies: this reaches a DivertCallActive on the class or
            // its base, not the explicit IGenericDevice.DivertCallActive in this class.
            return DivertCallActive(szTo);
        }

        public override EError HoldCall(string szCall)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall);
            // Only null is rejected, so an empty id still produces a HoldCall command.
            if (szCall == null) return (EError)(-3);   // InvalidParameterError

            HoldCall aHoldCall = new HoldCall();
            aHoldCall.AccountId = accountId;
            aHoldCall.Cid = szCall;
            string strCommandSerialized = CTools.XmlSerialize(aHoldCall);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        EError IGenericDevice.HoldCallActive()
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device);

            // Sends no call id. The SIP module applies the hold to its current active call.
            HoldCallActive aHoldCall = new HoldCallActive();
            aHoldCall.AccountId = accountId;
            string strCommandSerialized = CTools.XmlSerialize(aHoldCall);
            sendCommand(strCommandSerialized);


            return EError.NoError;
        }

        EError IGenericDevice.InterceptCall(string szTo)
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.IntrudeConnection(string szCall)
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.IntrudeConnectionActive()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// type selects the path. For 0 or 1, MakeCallWithID(szTo, id) runs. For 2, a direct call
        /// to szTo at ipAddress goes out with video on. For 3, MakeCallWithID runs with video on.
        /// Any other value returns (EError)(-5) and sends nothing. ipAddress is used only when type
        /// is 2.
        /// </summary>
        public override EError MakeCallVideo(string szTo, int type, string ipAddress, string id)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo, ipAddress, id);

            if ((type == 0) || (type == 1))
            {
                // With two arguments, C# picks the two-parameter override over the overload that
                // needs a default argument. The override then forwards with enableVideo false, so
                // types 0 and 1 place a call without video.
                return MakeCallWithID(szTo, id);
            }
            else if (type == 2)
            {
                MakeCallDirect aMakeCallDirect = new MakeCallDirect();
                aMakeCallDirect.AccountId = accountId;
                aMakeCallDirect.Number = szTo;
                // ipAddress becomes the Domain of the command, so the number is dialed at that
                // address and not through the account's proxy.
                aMakeCallDirect.Domain = ipAddress;
                aMakeCallDirect.EnabledVideo = true;
                string strCommandSerialized = CTools.XmlSerialize(aMakeCallDirect);
                sendCommand(strCommandSerialized);
                return EError.NoError;
            }
            else if (type == 3)
            {
                // Calls the three-parameter overload directly with enableVideo true.
                return MakeCallWithID(szTo, id, true);
            }
            else
            {
                return (EError)(-5);
            }
        }

        public override EError MakeCall(string szTo)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo);

            MakeCall aMakeCall = new MakeCall();
            aMakeCall.AccountId = accountId;
            aMakeCall.Number = szTo;
            // Video is always off on this path, including calls reached through ConsultationCall
            // and ConsultationCallActive.
            aMakeCall.EnabledVideo = false;
            string strCommandSerialized = CTools.XmlSerialize(aMakeCall);
            sendCommand(strCommandSerialized);


            return EError.NoError;
        }

        /// <summary>
        /// Logs its arguments and returns NoError without sending any command.
        /// </summary>
        public override EError MakeCall2ForConference(string szTo, bool enableMerge)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo, enableMerge);

            return EError.NoError;
        }

        /// <summary>
        /// id appears only in the trace. The MakeCall command carries just the account, the number
        /// and the video flag, so two calls that differ only in id produce the same command.
        /// </summary>
        public EError MakeCallWithID(string szTo, string id, bool enableVideo = false)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo, id);

            MakeCall aMakeCall = new MakeCall();
            aMakeCall.AccountId = accountId;
            aMakeCall.Number = szTo;
            aMakeCall.EnabledVideo = enableVideo;
            string strCommandSerialized = CTools.XmlSerialize(aMakeCall);
            sendCommand(strCommandSerialized); 

            return EError.NoError;
        }

        /// <summary>
        /// Logs its arguments and returns NoError without sending any command.
        /// </summary>
        public EError MakeCall2WithIDForConference(string szTo, string id, bool enableVideo = false, bool enableMerge = false)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo, id, enableVideo, enableMerge);
            return EError.NoError;
        }

        /// <summary>
        /// Forwards with enableVideo false. MakeCallVideo types 0 and 1 land here.
        /// </summary>
        public override EError MakeCallWithID(string szTo, string id)
        {
            return MakeCallWithID(szTo, id, false);
        }

        /// <summary>
        /// Passing four arguments picks the public four-parameter overload, with video forced off
        /// and enableMerge passed through.
        /// </summary>
        public override EError MakeCall2WithIDForConference(string szTo, string id, bool enableMerge = false)
        {
            return MakeCall2WithIDForConference(szTo, id, false, enableMerge);
        }

        EError IGenericDevice.MakeCallTovmNumber()
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.OpenMakeCall(string szTo)
        {
            throw new NotSupportedException();
        }

        int IGenericDevice.QueryAgentState()
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.QueryDevice(short intFeature, ref long Id)
        {
            throw new NotSupportedException();
        }

        EError IGenericDevice.ReconnectCall(string szCall)
        {
            // Unlike HoldCall and RetrieveCall, there is no null check, and szCall is sent as the
            // held call id.
            Prironor.Trace.ClTrace.WriteLine("", szCall, m_Device);

            ReconnectCall aReconnectCall = new ReconnectCall();
            aReconnectCall.AccountId = accountId;
            aReconnectCall.CallIdHeld = szCall;
            string strCommandSerialized = CTools.XmlSerialize(aReconnectCall);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        public override EError ReconnectCallActive()
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device);

            // Carries only the account id, leaving the choice of held call to the SIP module.
            ReconnectCallActive aReconnectCall = new ReconnectCallActive();
            aReconnectCall.AccountId = accountId;
            string strCommandSerialized = CTools.XmlSerialize(aReconnectCall);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        EError IGenericDevice.RejectOfferingCall(string szCall)
        {
            // A rejection is sent as an ordinary ClearCall, so it follows ClearConnection's rule
            // that only null is refused.
            return ClearConnection(szCall);
        }

        // Retrieve is the opposite of the HoldCall - used for the VideoPhone mode (where we transfer the Inbound held video call to the agent phone in a voice consult)
        // Then the callUUID was held on the X-Switch when telephoning the agent and we should "RetrieveCall" to it back
        public override EError RetrieveCall(string szCall)
        {
            // Only null is rejected before the RetrieveCall command is sent for szCall.
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall);
            if (szCall == null) return (EError)(-3);   // InvalidParameterError

            RetrieveCall aRetrieveCall = new RetrieveCall();
            aRetrieveCall.AccountId = accountId;
            aRetrieveCall.Cid = szCall;
            string strCommandSerialized = CTools.XmlSerialize(aRetrieveCall);
            sendCommand(strCommandSerialized);
            return EError.NoError;
        }

        EError IGenericDevice.RetrieveCallHeld()
        {
            throw new NotSupportedException();
        }

        // Used to police a call to another device
        // The current Held call is transfer to the another destination number
        EError IGenericDevice.SingleStepTransfer(string szCall, string szTo)
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall, szTo);
            // Only null szCall is rejected. szTo is passed as given into the command's szto field.
            if (szCall == null) return (EError)(-3);   // InvalidParameterError

            SingleStepTrans aSingleStepTrans = new SingleStepTrans();
            aSingleStepTrans.AccountId = accountId;
            aSingleStepTrans.cid = szCall;
            aSingleStepTrans.szto = szTo;
            string strCommandSerialized = CTools.XmlSerialize(aSingleStepTrans);
            sendCommand(strCommandSerialized);
            return EError.NoError;
        }

        // Police a call to another number - Focus on the active call
        // The current call is transfer to the another destination number
        EError IGenericDevice.SingleStepTransferActive(string szTo)
        {
            // No call id is included. The SIP module transfers its current call to szTo.
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szTo);

            SingleStepTransActive aSingleStepTranCall = new SingleStepTransActive();
            aSingleStepTranCall.AccountId = accountId;
            aSingleStepTranCall.szto = szTo;
            string strCommandSerialized = CTools.XmlSerialize(aSingleStepTranCall);
            sendCommand(strCommandSerialized);
            return EError.NoError;
        }

        EError IGenericDevice.SnapshotDevice()
        {
            throw new NotSupportedException();
        }

        public override EError TransferCall(string szCall, string szHeldCall)
        {
            // Neither id is checked. A null szCall or szHeldCall is serialized into the
            // ConsultXFer command as is.
            Prironor.Trace.ClTrace.WriteLine("", m_Device, szCall, szHeldCall);

            ConsultXFer anXFerCall = new ConsultXFer();
            anXFerCall.AccountId = accountId;
            anXFerCall.CallIdEstablished = szCall;
            anXFerCall.CallIdHeld = szHeldCall;
            string strCommandSerialized = CTools.XmlSerialize(anXFerCall);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }


        public override EError TransferCallActive()
        {
            Prironor.Trace.ClTrace.WriteLine("", m_Device);

            // Sends only the account id. The SIP module is left to pair the established and held
            // calls for the transfer.
            ConsultXFerCallActive anXFercall= new ConsultXFerCallActive();
            anXFercall.AccountId = accountId;
            string strCommandSerialized = CTools.XmlSerialize(anXFercall);
            sendCommand(strCommandSerialized);

            return EError.NoError;
        }

        /// <summary>
        /// Blocks the caller for 2.5 seconds in total while it tears the account down and sets it
        /// up again. Unlike StartMonitor, it always ends with Register, even in video mode. It also
        /// leaves isVideoDevice and m_isSIPDeviceInitiated unchanged.
        /// </summary>
        public override void ResetMonitor()
        {
            UnRegister();
            Thread.Sleep(1000);
            UnInitAccount();
            Thread.Sleep(1000);
            InitAccount();
            Thread.Sleep(500);
            Register();
        }
    }
}
