/*
 * Exposes telephony call control (dialling, answering, callbacks, clearing, conferencing,
 * consultation, diverting and holding) as service methods that return an integer status and
 * forward the real work to the monitor held in ActiveControl. Most methods that take a device run
 * the same gate in order: InitContext on the token, InitDeviceContext for the device in the
 * token's domain when currentToken is set, then IsUserAuthorizedForPhone and IsMyDevice, with the
 * first failing step choosing the returned code. The ByDefaultDevice variants skip device setup
 * and authorization and act on defaultDevice, failing only on a bad session or an empty default.
 * The init calls leave their results in shared instance fields such as ActiveControl, so the gate
 * must finish before ActiveControl is used. Divert and consultation targets pass through
 * TWS_ResolveNumber before they reach the monitor.
 */
using System.Linq;
using System.Runtime.CompilerServices;

using System.ServiceModel;

using TWS_Database;
using SytaTec;
using SelleNia;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.Toolkit;

namespace SytaTec
{
    public partial class SytaTec : IToolkitWebSvc
    {
        #region BIS

        /// <summary>
        /// Dials the number from TWS_GetBisNumber on szDevice. When OutNumber is set and differs
        /// from defaultDevice, the request is sent through TWS_MakeCallbackByDefaultDevice instead,
        /// with OutNumber as the device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_Bis(string tokenGuid, string szDevice)
        {
            // The session is checked first, so an invalid token returns ETWS_SESSION_INVALID
            // before any device state is touched.
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            // When currentToken is null, device-context setup is skipped, and the checks below and
            // the final call run against whatever ActiveControl already holds.
            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                // The failure text from InitDeviceContext is turned back into an error code by
                // EErrorParser, so the caller gets a specific code rather than a generic failure.
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            // Authorization and ownership failures both return ETWS_NOT_SIP_TLK_PROTOCOL, so a
            // caller cannot tell the two apart from the code.
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;


            string szBisNumber = TWS_GetBisNumber(tokenGuid, szDevice);
            // The callback path passes the raw value of ActiveControl.GetBisNumber(szDevice), not
            // szBisNumber. Anything TWS_GetBisNumber does to the number is therefore not applied
            // on this path.
            if (!string.IsNullOrEmpty(OutNumber) && OutNumber != defaultDevice)
            {
                return TWS_MakeCallbackByDefaultDevice(tokenGuid, OutNumber, ActiveControl.GetBisNumber(szDevice));
            }
            return (int)ActiveControl.MakeCall(szDevice, szBisNumber);
        }
        #endregion

        /// <summary>
        /// Dials the number from GetBisNumber on defaultDevice. Only the session and a non-empty
        /// default are checked. No device context is set up and no authorization is checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_BisByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)TWS_Constants.EError.ETWS_DEVICE_INVALID;

            // A null result becomes an empty string, so NormalizeNumber never receives null.
            string szBisNumber = ActiveControl.GetBisNumber(defaultDevice) ?? string.Empty;
            szBisNumber = NormalizeNumber(szBisNumber);
            return (int)ActiveControl.MakeCall(defaultDevice, szBisNumber);
        }

        #region AnswerCall

        /// <summary>
        /// Answers szCall on szDevice. When the active monitor is a SIP TLK monitor but the
        /// contact's protocol uses another monitor, the call id is first rebuilt from that other
        /// monitor's connection data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AnswerCall(string tokenGuid, string szCall, string szDevice)
        {
            if (!InitContext(tokenGuid, true, true).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, true);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            // The comparison uses the exact runtime type, so a subclass of CSipTLKMonitor does not
            // enter this branch.
            if (ActiveControl.GetType() == typeof(CSipTLKMonitor))
            {
                // Reads the first entry of Contact.Devices, so Contact must be set and hold at
                // least one device when this branch runs.
                IGenericMonitor genericMonitor = getGenericMonitor(Contact.Devices[0].Protocole, Contact.DomainGuid);
                // If the protocol monitor is itself a CSipTLKMonitor, nothing is rebuilt and the
                // caller's szCall is used as given.
                if (genericMonitor.GetType() != typeof(CSipTLKMonitor))
                {
                    CGenericConnection conn = null;
                    CGenericCCo[] ccos = genericMonitor.QueryGenericCCosByDevice(szDevice);
                    if (ccos != null && ccos.Length > 0)
                    {
                        // conn is reassigned for each CCo that has connections. A CCo with
                        // connections but no match on szDevice therefore resets it to null, and
                        // the search goes on until a match is found or the CCos run out.
                        foreach (CGenericCCo cco in ccos)
                        {
                            if (cco.m_Connections != null && cco.m_Connections.Length > 0)
                            {
                                conn = cco.m_Connections.Where(x => x.m_deviceNumber == szDevice).FirstOrDefault();
                            }
                            if (conn != null)
                            {
                                break;
                            }
                        }
                    }
                    // All of these must hold before the first user is read. If any fails, szCall
                    // keeps the caller's value.
                    if (conn != null && conn.m_Users != null && conn.m_Users.Length > 0 && conn.m_Users[0] != null)
                    {
                        // Builds the id as "+", the user's public number, "+", then the UTC tick
                        // count of the start time. Example: number "1001" with ticks
                        // 638000000000000000 gives "+1001+638000000000000000". ToUniversalTime
                        // keeps a local-time value from depending on the server's time zone.
                        szCall = "+" + conn.m_Users[0].m_publicUserNumber + "+" + conn.m_timeStart.ToUniversalTime().Ticks.ToString();
                    }
                }
            }
            return (int)ActiveControl.AnswerCall(szCall, szDevice);
        }

        /// <summary>
        /// Answers a queued call on szDevice. Only the device is passed, so ActiveControl picks
        /// which call to answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AnswerCallQueued(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true, true).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, true);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.AnswerCallQueued(szDevice);
        }

        /// <summary>
        /// Default-device form of TWS_AnswerCallQueued. Like the other default variants, it has no
        /// device setup and no authorization step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AnswerCallQueuedByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true, true).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)TWS_Constants.EError.ETWS_DEVICE_INVALID;

            return (int)ActiveControl.AnswerCallQueued(defaultDevice);
        }

        /// <summary>
        /// Tells the monitor to auto-answer calls from szFrom on szDevice. szFrom is forwarded
        /// unchanged and does not go through TWS_ResolveNumber, unlike divert and consultation
        /// targets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, true);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.AutoAnswerCallFrom(szDevice, szFrom);
        }

        /// <summary>
        /// Default-device form of TWS_AutoAnswerCallFrom. szFrom is passed through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)TWS_Constants.EError.ETWS_DEVICE_INVALID;

            return (int)ActiveControl.AutoAnswerCallFrom(defaultDevice, szFrom);
        }

        #endregion

        #region Call

        /// <summary>
        /// Requests a callback on the given call for szDevice after the standard gate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_CallbackConnection(string tokenGuid, string szCall, string szDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.CallbackConnection(szCall, szDevice);
        }

        /// <summary>
        /// Same gate as TWS_CallbackConnection, but without a call id. The monitor chooses the call
        /// for the device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_CallbackConnectionActive(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.CallbackConnectionActive(szDevice);
        }

        /// <summary>
        /// Clears the given call on szDevice. Only szDevice goes through setup and the checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ClearConnection(string tokenGuid, string szCall, string szDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.ClearConnection(szCall, szDevice);
        }

        /// <summary>
        /// Only szDevice is set up and checked. szOtherDevice and szCall are forwarded to the
        /// monitor exactly as received.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConferenceClearConnection(string tokenGuid, string szCall, string szDevice, string szOtherDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.ConferenceClearConnection(szCall, szDevice, szOtherDevice);
        }

        /// <summary>
        /// Clears the device's current call without a call id. The monitor decides which call that
        /// is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ClearConnectionActive(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.ClearConnectionActive(szDevice);
        }

        /// <summary>
        /// Same body as TWS_ClearConnectionActiveByDefaultDevice. Both forward to
        /// ClearConnectionActive on defaultDevice, so a change to one should be mirrored in the
        /// other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ClearActiveCallByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)TWS_Constants.EError.ETWS_DEVICE_INVALID;

            return (int)ActiveControl.ClearConnectionActive(defaultDevice);
        }

        /// <summary>
        /// Identical to TWS_ClearActiveCallByDefaultDevice: session check, non-empty default, then
        /// ClearConnectionActive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ClearConnectionActiveByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)TWS_Constants.EError.ETWS_DEVICE_INVALID;

            return (int)ActiveControl.ClearConnectionActive(defaultDevice);
        }

        #endregion

        #region Conference

        /// <summary>
        /// Joins an active call and a held call. Only szActiveDev goes through context setup,
        /// authorization and ownership. szHeldCall and szHeldDev are forwarded without checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szActiveDev, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szActiveDev, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            // This method returns -1 for a device the user does not own, where the other methods
            // return ETWS_NOT_SIP_TLK_PROTOCOL.
            if (!IsMyDevice(szActiveDev))
                return -1;

            return (int)ActiveControl.ConferenceCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
        }

        /// <summary>
        /// Conferences the device's calls without call ids. The monitor selects them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConferenceCallActive(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.ConferenceCallActive(szDevice);
        }

        /// <summary>
        /// Default-device form of TWS_ConferenceCallActive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConferenceCallActiveByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)TWS_Constants.EError.ETWS_DEVICE_INVALID;

            return (int)ActiveControl.ConferenceCallActive(defaultDevice);
        }

        #endregion

        #region Consultation

        /// <summary>
        /// Starts a consultation call from szCall on szDevice to szTo. Both init calls pass true as
        /// their last flag here, as the answer methods do.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true, true).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, true);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            // The target is resolved only after every check has passed, so a rejected request
            // never resolves szTo. Resolution is relative to szDevice.
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)ActiveControl.ConsultationCall(szCall, szDevice, szTo);
        }

        /// <summary>
        /// Same gate and resolution as TWS_ConsultationCall, but without a call id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true, true).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, true);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)ActiveControl.ConsultationCallActive(szDevice, szTo);
        }

        /// <summary>
        /// Resolves szTo against defaultDevice, then consults from it. No device setup or
        /// authorization is done.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo)
        {
            if (!InitContext(tokenGuid, true, true).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)TWS_Constants.EError.ETWS_DEVICE_INVALID;

            szTo = TWS_ResolveNumber(defaultDevice, szTo);
            return (int)ActiveControl.ConsultationCallActive(defaultDevice, szTo);
        }

        #endregion

        #region Divert

        /// <summary>
        /// Diverts szCall from szDevice to szTo. The device string is normalized only after the
        /// ownership check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            // IsMyDevice saw the caller's raw string, while TWS_ResolveNumber and DivertCall
            // receive the normalized form. Normalization must stay before resolution so the target
            // is resolved against the normalized device.
            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)ActiveControl.DivertCall(szCall, szDevice, szTo);
        }

        /// <summary>
        /// Diverts a call waiting in the queue identified by szDevice to szTo. It first sets the
        /// target device to auto-answer calls from the queue, then issues the divert through the
        /// queue's monitor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            IGenericMonitor monitor = null;

            // The first InitContext flag is false here, unlike the other methods. No currentToken
            // guard follows, so the queue's device context is always initialized.
            if (!InitContext(tokenGuid, false, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            // This overload treats szDevice as a queue number (EGuidType.QUEUE_NUM) rather than a
            // device in the token's domain.
            CResult res = InitDeviceContext(szDevice, TWS_Constants.EGuidType.QUEUE_NUM);
            if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            // Without a monitor for the queue the method returns -1. There is no IsMyDevice check
            // in this method.
            if (ActiveControl == null)
            {
                return -1;
            }

            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);
            // A set OutNumber that differs from defaultDevice overrides the resolved target.
            // Example: OutNumber "300" and defaultDevice "200" send the call to "300" whatever
            // szTo was. OutNumber "200" keeps the resolved szTo.
            if (!string.IsNullOrEmpty(OutNumber) && OutNumber != defaultDevice)
                szTo = OutNumber;
            // The queue's monitor is saved because setting up the target's context below replaces
            // ActiveControl.
            monitor = ActiveControl;
            ActiveControl = null;
            // ActiveControl and IsContextInitialized are cleared before the target's context is
            // built. On success ActiveControl holds the target's monitor, which the auto-answer
            // call then uses.
            IsContextInitialized = false;
            // The domain comes from Contact when it exists, otherwise from PendingUserGuid.
            if (InitDeviceContext(Contact != null ? Contact.DomainGuid : PendingUserGuid, szTo, false).Ok)
            {
                // Sets the target to auto-answer calls coming from the queue number before the
                // divert is sent. If the target setup failed, this step is skipped and the divert
                // still goes ahead.
                ActiveControl.AutoAnswerCallFrom(szTo, szDevice);
            }
            // The queue's monitor must be restored before the divert, so that DivertCallFromQueue
            // runs on the queue rather than on the target.
            ActiveControl = monitor;
            return (int)ActiveControl.DivertCallFromQueue(szCall, szDevice, szTo);
        }

        /// <summary>
        /// Diverts the device's current call to szTo. It uses the same normalization order as
        /// TWS_DivertCall: the checks run on the raw device, and resolution uses the normalized
        /// device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCallActive(string tokenGuid, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)ActiveControl.DivertCallActive(szDevice, szTo);
        }

        /// <summary>
        /// Diverts a queued call on szDevice to szTo after the standard gate, using the same
        /// normalize-then-resolve order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)ActiveControl.DivertCallQueued(szDevice, szTo);
        }

        /// <summary>
        /// Resolves szTo against defaultDevice as stored. Unlike the device-taking divert methods,
        /// the device is not normalized here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (string.IsNullOrEmpty(defaultDevice))
                return (int)TWS_Constants.EError.ETWS_DEVICE_INVALID;

            szTo = TWS_ResolveNumber(defaultDevice, szTo);
            return (int)ActiveControl.DivertCallQueued(defaultDevice, szTo);
        }

        /// <summary>
        /// Runs the same steps as TWS_DivertCall and forwards to the same DivertCall on the
        /// monitor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            szDevice = NormalizeNumber(szDevice);
            szTo = TWS_ResolveNumber(szDevice, szTo);
            return (int)ActiveControl.DivertCall(szCall, szDevice, szTo);
        }
        #endregion

        /// <summary>
        /// Puts szCall on hold for szDevice after the standard gate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_HoldCall(string tokenGuid, string szCall, string szDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.HoldCall(szCall, szDevice);
        }

        /// <summary>
        /// Holds the device's current call. No call id is given, so the monitor picks the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TWS_HoldCallActive(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok)
                return (int)TWS_Constants.EError.ETWS_SESSION_INVALID;

            if (currentToken != null)
            {
                CResult res = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
                if (!res.Ok) return (int)TWS_Constants.EErrorParser.Parse(res.ErrorMessage);
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            if (!IsMyDevice(szDevice))
                return (int)TWS_Constants.EError.ETWS_NOT_SIP_TLK_PROTOCOL;

            return (int)ActiveControl.HoldCallActive(szDevice);
        }
    }
}
