/*
 * Exposes telephony actions to a web service: holding, intercepting, making and reconnecting
 * calls, querying a device, and setting or clearing call forwards. Each action returns an int
 * status or a CForwardInfo. Every public method first sets up per-request context with
 * InitContext, or with InitContextByUserGuid when the token equals MAGIC_TOKEN, and may narrow it
 * with InitDeviceContext. Only after that does it read instance state such as defaultDevice,
 * Contact, currentToken, OutNumber and ActiveControl, so this order of calls must be kept.
 * Requests then go either straight to ActiveControl or, after SelectActiveMonitor, to
 * MakeCallMonitor. For forward and device queries, the SoftPhone media protocol combined with the
 * TAPI protocol picks the ActiveControl route.
 */
using System;
using System.Linq;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using TWS_Sockets;
using SelleNia;
using TWS_Factory;
using TWS_Constants;
using TWS_Interfaces;
using TWS_Logger;

namespace SytaTec
{
    public partial class SytaTec : IToolkitWebSvc
    {
        /// <summary>
        /// Puts the active call on the default device on hold. It returns Not_Connected when
        /// context setup fails and DefaultCallDevice_NotFound when defaultDevice is null or empty.
        /// Otherwise it returns the ActiveControl result cast to int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_HoldCallActiveByDefaultDevice(string tokenGuid)
        {
            CResult res   = InitContext(tokenGuid, true, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            // This check must follow InitContext, because defaultDevice is instance state read
            // only after the context for tokenGuid is in place.
            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(EError.DefaultCallDevice_NotFound);

            return (int)ActiveControl.HoldCallActive(defaultDevice);
        }


        ///////////////////////////////////////////////////////////////////////////
        // TWS_InterceptCall: Capter un appel 
        ///////////////////////////////////////////////////////////////////////////
        //
        // Parameters:
        // IN:          szDevice      - le numéro devant exécuter l'action (capture)
        //              szTo          - le numéro de l'attributaire de l'appel
        // Action :     TWS_Controleur intercepte l'appel sonnant sur le numéro "szTo" 
        //              pour l'attribuer au numéro "szDevice"
        //
        // OUT (return):le résultat de l'action "Interception d'appel"
        //                            0         ok
        //                            <0        résultats d'erreurs et diagnostics
        //
        ///////////////////////////////////////////////////////////////////////////

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_InterceptCall(string tokenGuid, string szDevice, string szTo)
        {
            // Has two routes. When currentToken is set, device context is rebuilt for szDevice and
            // the ringing call is picked up with InterceptCall. Otherwise, if szTo belongs to a
            // contact on another protocol or PBX link, context moves to that contact and the two
            // numbers are swapped. The call is then diverted, and the media layer saved before the
            // switch is asked to auto-answer it.
            int iOk;
            // Marks the cross-instance route. It stays false in the currentToken branch and when
            // no foreign contact matches, and at the end it selects DivertCallActive instead of
            // InterceptCall.
            bool logout = false;
            CResult res = InitContext(tokenGuid, true, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            // Save ActiveControl the wrong Media Layer for a beginning (UAC) instance
            IGenericMonitor waitingMediaLayer = this.ActiveControl;
            // Contacts owning szTo are looked up in the caller's domain before any
            // InitDeviceContext call runs. Only the first entry is used, and a null or empty array
            // keeps the local route.
            CContact[] lContacts = CContext.Controllers.Contacts.GetByPhoneNumber(szTo, Contact.DomainGuid, true);

            //infinity: to manage interception by destination in a same domain on THIS instance
            if (currentToken != null)
            {
                // Rebuilds the context for szDevice in the token's domain. A failure is turned
                // into an EError by parsing its message text, so the caller gets a specific code
                // instead of Not_Connected.
                CResult res1 = InitDeviceContext(currentToken.DomainGuid, szDevice, false, null);
                if (!res1.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res1.ErrorMessage));
            }
            else if (lContacts != null && lContacts.Length > 0 && lContacts[0] != null && !IsSamePbxProtocol(lContacts[0], Contact))
            {
                // To manage interception by destination on ANOTHER instance
                logout = true;

                // Rebuilds the context for the destination number with the matched contact. From
                // here on, ActiveControl serves that contact, while waitingMediaLayer still holds
                // the media layer captured before the switch.
                CResult res2 = InitDeviceContext(lContacts[0].DomainGuid, szTo, false, lContacts[0]);
                if (!res2.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res2.ErrorMessage));

                // Swaps the roles. For example, szDevice "2001" and szTo "3005" become szDevice
                // "3005" and szTo "2001". The checks below then validate the destination's phone,
                // and the final divert moves its call toward the requester.
                string tmp = szDevice;
                szDevice = szTo;
                szTo     = tmp;
                // When the destination contact has a token, it replaces tokenGuid, so the
                // authorization below checks the swapped szDevice against that contact's session.
                // With no token, the caller's tokenGuid is kept.
                CToken token = CContext.Controllers.Tokens.GetTokenByUser(lContacts[0].Guid);
                if (token != null)
                    tokenGuid = token.Guid;


            }

            // Runs after any swap, so on the cross-instance route it checks the destination
            // device, not the requester.
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return Convert.ToInt32(EError.TWS_05_bis_Device_is_not_connected);


            // For an authenticated token, check device protocol
            // in order to use a good Media Layer
            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(EError.TWS_05bis_Non_existent_device);

            // When an outgoing number is configured and differs from defaultDevice, interception
            // is refused with No_Default_Call_Device. An empty OutNumber, or one equal to
            // defaultDevice, lets the request through.
            if (!String.IsNullOrEmpty(this.OutNumber) &&
                this.OutNumber != this.defaultDevice)
            {
                return (int)EError.No_Default_Call_Device;
            }


            string szDstPhoneNumber = string.Empty;

            // The number is normalized here, unlike the make-call methods, which resolve numbers
            // with TWS_ResolveNumber.
            szDstPhoneNumber = NormalizeNumber(szTo);




            // The local route asks ActiveControl to intercept. The cross-instance route diverts
            // the destination's active call to the requester instead.
            if (!logout)
                iOk = (int)ActiveControl.InterceptCall(szDevice, szDstPhoneNumber);
            else
                
            {
                // The saved media layer is told to auto-answer the call coming from the normalized
                // number on szDevice before the divert is requested. If no media layer was saved,
                // the divert still runs.
                if (waitingMediaLayer != null)
                    waitingMediaLayer.AutoAnswerCallFrom(szDstPhoneNumber, szDevice);
                // The result is the divert status cast to int; the auto-answer call gives no
                // status.
                iOk = (int)ActiveControl.DivertCallActive(szDevice, szDstPhoneNumber);
            }
            return iOk;
        }

        /// <summary>
        /// Returns true only when both contacts are non-null, each has a non-null first device, and
        /// those two devices share both Protocole and PbxLinkGuid. Any missing piece gives false,
        /// which the intercept methods treat as a destination on another instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsSamePbxProtocol(CContact contact, CContact otherContact)
        {
            // Starts false, so every early-missing case falls through to a false result without
            // further checks.
            bool same = false;
            if (contact != null &&
                contact.Devices[0] != null &&
                otherContact != null &&
                otherContact.Devices[0] != null)
            {
                CDevice device = contact.Devices[0];
                CDevice otherDevice = otherContact.Devices[0];
                same = (device.Protocole == otherDevice.Protocole) &&
                      (device.PbxLinkGuid == otherDevice.PbxLinkGuid);
            }
            return same;
        }


        /// <summary>
        /// Does the same as TWS_InterceptCall but always uses defaultDevice as the requester. It
        /// has no currentToken branch and no authorization, device-ownership or OutNumber checks,
        /// so a foreign destination alone decides between intercept and divert.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo)
        {
            bool logout = false;
            CResult res0 = InitContext(tokenGuid, true, false);
            if (! res0.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            // Save ActiveControl the wrong Media Layer for a beginning (UAC) instance
            IGenericMonitor waitingMediaLayer = this.ActiveControl;

            CContact[] lContacts = CContext.Controllers.Contacts.GetByPhoneNumber(szTo, Contact.DomainGuid, true);
            // Uses the same foreign-destination test as TWS_InterceptCall, based on the first
            // contact matching szTo and the current Contact.
            if (lContacts != null && lContacts.Length > 0 && lContacts[0] != null && !IsSamePbxProtocol(lContacts[0], Contact))
            {
                logout = true;
                // Captures defaultDevice before InitDeviceContext switches context. After the
                // switch, szTo takes the caller's original default device, while the calls below
                // read defaultDevice again from the switched context.
                string tmp = defaultDevice;
                CResult res1 = InitDeviceContext(lContacts[0].DomainGuid, szTo, false, lContacts[0]);
                if (!res1.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res1.ErrorMessage));
                szTo   = tmp;

            }


            string szDstPhoneNumber = string.Empty;

            // On the local route this normalizes the original destination. On the divert route it
            // normalizes the captured default device, which then serves as the divert target.
            szDstPhoneNumber = NormalizeNumber(szTo);

            // The local route intercepts onto defaultDevice. The divert route first has the saved
            // media layer auto-answer, then diverts the active call.
            if (!logout)
                return (int)ActiveControl.InterceptCall(defaultDevice , szDstPhoneNumber);
            else
            {
                if (waitingMediaLayer != null)
                    waitingMediaLayer.AutoAnswerCallFrom(szDstPhoneNumber, defaultDevice);
                return (int)ActiveControl.DivertCallActive(defaultDevice, szDstPhoneNumber);
            }
        }

        ///////////////////////////////////////////////////////////////////////////
        // TWS_MakeCall : Emettre un appel
        ///////////////////////////////////////////////////////////////////////////
        //
        // Parameters:
        // IN:          szDevice      - le numéro devant exécuter l'action (l'appelant)
        //              szTo          - le numéro à atteindre (l'appelé)
        // Action :     TWS_Monitor     implante l'action de la part de l'appelant "szDevice" vers l'appelé "szTo"
        //
        // OUT (return):le résultat de l'action "Emettre un appel"
        //                            0         ok
        //                            <0        résultats d'erreurs et diagnostics
        //
        ///////////////////////////////////////////////////////////////////////////

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCall(string tokenGuid, string szDevice ,string szTo)
        {

            // Places a call to szTo. It dials from defaultDevice when defaultDevice differs from
            // the lookup string at index 1312 and the token is not limited. Otherwise it dials
            // from szDevice. Both routes prefer a consultation call when a connected call of type
            // BLEU or MAINTENANCE is already active.
            CResult res = InitContext(tokenGuid, true, true);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);
            // When a token is current, the device context is rebuilt for szDevice. A failure
            // returns the code parsed from its message.
            if (currentToken != null)
            {
                CResult res1 = InitDeviceContext(currentToken.DomainGuid, szDevice, true, null);
                if (!res1.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res1.ErrorMessage));
            }

            // Authorization and device ownership are checked on szDevice even when the call will
            // finally be placed from defaultDevice.
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return Convert.ToInt32(EError.TWS_05_bis_Device_is_not_connected);


            // For an authenticated token, check device protocol
            // in order to use a good Media Layer
            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(EError.TWS_05bis_Non_existent_device);

            // Chooses the dialing device. A default device other than the lookup entry, on an
            // unlimited token, makes the call go from defaultDevice; otherwise szDevice is used.
            if (defaultDevice != MessageStrings.Lookup.mPugBwbcaU(1312) &&
                !IsTokenLimited)
            {
                // An OutNumber that differs from defaultDevice turns the request into a callback
                // linking OutNumber and szTo.
                if (!String.IsNullOrEmpty(this.OutNumber) &&
                    this.OutNumber != this.defaultDevice)
                {
                    return TWS_MakeCallbackByDefaultDevice(tokenGuid, this.OutNumber, szTo);
                }


                // The destination is resolved in the context of the token before dialing.
                string szDstPhoneNumber = TWS_ResolveNumber(tokenGuid, szTo);

                // With no active CCo on the device, a plain call is placed.
                CGenericCCo actualCCo = ActiveControl.GetActiveCCo(this.defaultDevice);
                if (actualCCo == null)
                    return (int)ActiveControl.MakeCall(this.defaultDevice, szDstPhoneNumber);

                // A BLEU or MAINTENANCE CCo in CONNECTED state leads to a consultation call, which
                // keeps the current call. Any other type or state falls through to a plain
                // MakeCall.
                if (actualCCo.m_ccoType == ECCoType.BLEU || actualCCo.m_ccoType == ECCoType.MAINTENANCE)
                {
                    if (actualCCo.m_ccoState == ECCoState.CONNECTED)
                        return (int)ActiveControl.ConsultationCallActive(this.defaultDevice,
                                                                             szDstPhoneNumber);
                }

                return (int)ActiveControl.MakeCall(this.defaultDevice, szDstPhoneNumber);

            }
            else
            {


                // This is the same flow as above, but for szDevice. It adds one exception inside
                // the connected case.
                string szDstPhoneNumber = TWS_ResolveNumber(tokenGuid, szTo);
                CGenericCCo actualCCo = ActiveControl.GetActiveCCo(szDevice);
                if (actualCCo == null)
                    return (int)ActiveControl.MakeCall(szDevice, szDstPhoneNumber);

                if (actualCCo.m_ccoType == ECCoType.BLEU || actualCCo.m_ccoType == ECCoType.MAINTENANCE)
                {
                    if (actualCCo.m_ccoState == ECCoState.CONNECTED)
                    {
                        // If the first connection of the active CCo is an outgoing call on HOLD, a
                        // fresh call is placed instead of a consultation. Only m_Connections[0] is
                        // examined.
                        if (actualCCo.m_Connections[0].m_currentState == EConnectionState.HOLD &&
                            actualCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.OUTGOING)
                            return (int)ActiveControl.MakeCall(szDevice, szDstPhoneNumber);

                        return (int)ActiveControl.ConsultationCallActive(szDevice, szDstPhoneNumber);
                    }
                }

                return (int)ActiveControl.MakeCall(szDevice, szDstPhoneNumber);
            }

        }
        /// <summary>
        /// Places a call from the default device. Before doing so it may refuse an external number
        /// while the user's presence is busy. After that check it follows the default-device
        /// dialing rules of TWS_MakeCall, including the OutNumber callback and the held-outgoing
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCallByDefaultDevice(string tokenGuid, string szTo)
        {
            CResult res = InitContext(tokenGuid, true, true);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);


            // Ici, l'appel ne transite pas par le dns13 (code closedialling)
            // => on bloque les #OUT <numéro externe>
            if (!String.IsNullOrEmpty(tokenGuid) && !String.IsNullOrEmpty(szTo))
            {
                // gestion des externes et interne via le plan de numérotation
                int internalLength = 7;
                // The internal-number length starts at 7 and is replaced by the domain dialing
                // plan's InternalLength only when Contact and its plan both exist.
                CDialingPlan dialplan = null;
                if (Contact != null)
                {
                    dialplan = CContext.Controllers.DialingPlan.GetByDomain(Contact.DomainGuid, true);
                    if (dialplan != null)
                    {
                        internalLength = dialplan.InternalLength;
                    }
                }
                // Numbers longer than internalLength count as external and are checked. With the
                // default of 7, "0123456789" (10 characters) is checked, while "2001" and
                // "1234567" are not.
                if (szTo.Length > internalLength)
                {
                    // Reads the user bound to the token and that user's current presence entries.
                    // The filter applies only when the presence result is Ok and non-empty.
                    CContact user = CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);
                    CResult<CPresenceInfo[]> res1 = CContext.Controllers.Contacts.GetContactActualPresence(user.Guid);
                    if (res1 != null && res1.Ok && res1.Result != null && res1.Result.Length > 0)
                    {
                        // The busy filter is opt-in per user through
                        // DOM_INAPPROPRIATE_BUSY_FILTERING, which defaults to false.
                        if (CContext.Controllers.Parameters.GetValue(CTWSParameters.DOM_INAPPROPRIATE_BUSY_FILTERING, false, user.Guid, "ToolkitWebSvc") && !String.IsNullOrEmpty(szTo))
                        {
                            // Takes the first presence entry whose St is STATUS_CONTACT_WORKING
                            // and whose Tc is 1. With no such entry, the call goes ahead.
                            CPresenceInfo pI = res1.Result.FirstOrDefault(x => x.St == RaldaNo.STATUS_CONTACT_WORKING && x.Tc == 1);
                            if (pI != null)
                            {
                                // Only CONTACT_OCCUPIED blocks the call. Any other StatusBusy
                                // value lets it through.
                                if (pI.StatusBusy == RaldaNo.CONTACT_OCCUPIED)
                                {
                                    // Before refusing the call, sends a generic notification event
                                    // to the user's mobile token, naming the token and the
                                    // destination.
                                    CGenericMessageEvent cgme = new CGenericMessageEvent("Notification", "ToolkitWebSvc", "Busy status message issue for " + tokenGuid + " to " + szTo + MessageStrings.Lookup.mPugBwbcaU(3290));
                                    CGenericEvent ev = new CGenericEvent(user.Guid, CContext.Controllers.Tokens.MOBILE_TOKEN, string.Empty, cgme);
                                    EventProvider.sendGenericEvent(ev, false);

                                    return Convert.ToInt32(EError.OutboundCall_Not_Authorized_with_Busy_Status);
                                }
                            }
                        }
                    }
                }
            }

            // This runs after the busy filter, so a blocked external number is refused even when a
            // callback through OutNumber would apply.
            if (!String.IsNullOrEmpty(this.OutNumber) &&
                this.OutNumber != this.defaultDevice)
            {
                return TWS_MakeCallbackByDefaultDevice(tokenGuid, this.OutNumber, szTo);
            }

            // The destination is resolved once, and that value is used by every dialing branch
            // below.
            string szDstPhoneNumber = TWS_ResolveNumber(tokenGuid, szTo);
            CGenericCCo actualCCo = ActiveControl.GetActiveCCo(this.defaultDevice);
            if (actualCCo == null)
                return (int)ActiveControl.MakeCall(this.defaultDevice, szDstPhoneNumber);

            if (actualCCo.m_ccoType == ECCoType.BLEU || actualCCo.m_ccoType == ECCoType.MAINTENANCE)
            {
                if (actualCCo.m_ccoState == ECCoState.CONNECTED)
                {
                    // A held outgoing first connection gets a fresh call. Any other connected BLEU
                    // or MAINTENANCE CCo gets a consultation call.
                    if (actualCCo.m_Connections[0].m_currentState == EConnectionState.HOLD &&
                        actualCCo.m_Connections[0].m_connectionDirection == EConnectionDirection.OUTGOING)
                    {
                        return (int)ActiveControl.MakeCall(this.defaultDevice, szDstPhoneNumber);
                    }


                     return (int)ActiveControl.ConsultationCallActive(this.defaultDevice, szDstPhoneNumber);
                }
            }

            // Reached when the active CCo is of another type, or is BLEU or MAINTENANCE but not
            // CONNECTED.
            return (int)ActiveControl.MakeCall(this.defaultDevice, szDstPhoneNumber);
        }


        /// <summary>
        /// Resolves both numbers and, only when defaultDevice has no active CCo, asks
        /// Make2CallTransfer to link them through defaultDevice. Its result is returned unchanged,
        /// without an int cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2)
        {
            CResult res = InitContext(tokenGuid, true, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            // Both numbers are resolved through the overload that takes defaultDevice as its first
            // argument.
            string szDstPhoneNumber1 = TWS_ResolveNumber(this.defaultDevice, szNum1);
            string szDstPhoneNumber2 = TWS_ResolveNumber(this.defaultDevice, szNum2);

            CGenericCCo actualCCo = ActiveControl.GetActiveCCo(this.defaultDevice);
            if (actualCCo == null)
                return ActiveControl.Make2CallTransfer (this.defaultDevice,
                                                            szDstPhoneNumber1,
                                                            szDstPhoneNumber2);
            // -1 : pour le client, NE PAS BLOQUER
            return -1;
        }
        /// <summary>
        /// Queries the default device with flag f. It returns a transaction id on success and
        /// otherwise the status from the monitor. With the SoftPhone media protocol over TAPI, it
        /// returns No_Error at once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_QueryDevice(string tokenGuid, string userGuid, short f)
        {
            int iOk = -1;


            // The magic token skips token checks and builds context from userGuid. Its result is
            // not tested, unlike the InitContext path.
            if (tokenGuid == CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                CResult res = InitContext(tokenGuid, false, false);
                if (! res.Ok)
                    return Convert.ToInt32(EError.Not_Connected);
            }

            // Soft phone activation is managed only on server side (not client)
            if (this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                return Convert.ToInt32(EError.No_Error);
            }
            // Picks the monitor used below as MakeCallMonitor.
            SelectActiveMonitor();

            long m_QueryDeviceTransactionId;
            // A positive result means a request is pending, so the method waits for its response
            // event by transaction id. A final 0 is replaced by the id itself. For example, 1 with
            // id 42 followed by a wait result of 0 returns 42, while a wait result of -3 returns
            // -3.
            iOk = (int)MakeCallMonitor.QueryDevice( defaultDevice , f,out  m_QueryDeviceTransactionId)  ;
                                                          
            if (iOk > 0)
            {
                iOk = (int)MakeCallMonitor.waitResponseEvent(m_QueryDeviceTransactionId);
            }

            if (iOk == 0)
            {
                iOk = (int)m_QueryDeviceTransactionId;
            }
            return iOk;
        }

        /// <summary>
        /// Returns the forward settings of the default device, flagging IsSoftPhone according to
        /// the route used. It returns null when context setup fails or when no MakeCallMonitor is
        /// selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CForwardInfo TWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid)
        {
            CForwardInfo iOk = null;

            if (tokenGuid == CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                CResult res = InitContext(tokenGuid, false, false);
                if (! res.Ok)
                    return null; // Resetting a blank forward
            }


            // Soft phone activation is managed only on server side (not client)
            if (this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                // The SoftPhone and TAPI combination reads forwards through ActiveControl and
                // marks the result as soft phone.
                iOk = ActiveControl.QueryDeviceForwardInfo(defaultDevice);
                if (iOk != null)
                    iOk.IsSoftPhone = true;
                return iOk;
            }
            SelectActiveMonitor();
            // The monitor route marks the result as not soft phone. A null monitor returns null,
            // like a failed context.
            if (MakeCallMonitor != null)
            {
                iOk = MakeCallMonitor.QueryDeviceForwardInfo(defaultDevice);
                if (iOk != null)
                    iOk.IsSoftPhone = false;
                return iOk;
            }
            // Code retour pris en compte par le client
            return null; // Resetting a blank forward

        }


        /// <summary>
        /// Returns forward settings for a device. It reads defaultDevice when that differs from the
        /// lookup entry at 1312 and the token is unlimited, and reads szDevice otherwise. Every
        /// failure, including device-context setup, gives null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CForwardInfo TWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice)
        {
            CForwardInfo iOk = null;
            CResult res = InitContext(tokenGuid, false, false);
            if (! res.Ok)
                return null; // Resetting a blank forward
            // A device-context failure returns null instead of a parsed error code, since the
            // return type is CForwardInfo.
            if (currentToken != null)
            {
                CResult res1 = InitDeviceContext(currentToken.DomainGuid, szDevice, false, null);
                if (!res1.Ok)
                    return null;
            }

            // Soft phone activation is managed only on server side (not client)
            if (this.Contact != null && 
                this.mediaProtocol == EMediaProtocol.SoftPhone 
                && Protocol == EProtocol.TAPI)
            {
                // Chooses between defaultDevice and szDevice with the same rule used on the
                // monitor route below.
                if (this.defaultDevice != MessageStrings.Lookup.mPugBwbcaU(1312) && !IsTokenLimited)
                    iOk = ActiveControl.QueryDeviceForwardInfo(this.defaultDevice);
                else
                    iOk = ActiveControl.QueryDeviceForwardInfo(szDevice);

                if (iOk != null)
                    iOk.IsSoftPhone = true;
                return iOk;
            }
            // The monitor route is taken when there is no Contact or the protocols are not
            // SoftPhone over TAPI.
            SelectActiveMonitor();
            if (this.defaultDevice != MessageStrings.Lookup.mPugBwbcaU(1312) && !IsTokenLimited)
                iOk = MakeCallMonitor.QueryDeviceForwardInfo(this.defaultDevice);
            else
                iOk = MakeCallMonitor.QueryDeviceForwardInfo(szDevice);
            if (iOk != null)
                iOk.IsSoftPhone = false;
            return iOk;
        }


        /// <summary>
        /// Sets a forward of type intType from the default device to szTo. The destination is
        /// resolved against userGuid, and an empty result returns Call_forward_destination_unknown
        /// before any device is touched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType)
        {
            if (tokenGuid == CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                CResult res = InitContext(tokenGuid, false, false);
                if (! res.Ok)
                    return Convert.ToInt32(EError.Not_Connected);
            }
            // Resolution runs before the protocol choice, so both routes receive the same resolved
            // number.
            string szDstPhoneNumber = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, szTo);
            if (String.IsNullOrEmpty(szDstPhoneNumber))
            {
                return (int)EError.Call_forward_destination_unknown;
            }

            long m_SetAbsoluteForwardTransactionId;
            // Soft phone activation is managed only on server side (not client)
            if (this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                // The transaction id from SetForward is not read. The int result alone is
                // returned.
                return (int)ActiveControl.SetForward( defaultDevice, 2 , intType , szDstPhoneNumber , out m_SetAbsoluteForwardTransactionId  );
            }

            SelectActiveMonitor();

            return (int)MakeCallMonitor.SetForward(defaultDevice, 2, intType, szDstPhoneNumber, out m_SetAbsoluteForwardTransactionId);
        }

        /// <summary>
        /// Sets a forward from a device. It resolves szTo against the current Contact when there is
        /// one and with the single-argument resolver otherwise. It then uses the same device-choice
        /// rule as TWS_QueryDeviceForwardInfoByDevice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType)
        {
            CResult res = InitContext(tokenGuid, false, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            if (currentToken != null)
            {
                CResult res1 = InitDeviceContext(currentToken.DomainGuid, szDevice, false, null);
                if (!res1.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res1.ErrorMessage));
            }

            if (Contact != null)
                szTo = TWS_ResolveNumberByUserGuid(tokenGuid, Contact.Guid, szTo);
            else
                szTo = TWS_ResolveNumber(szTo);
            // Both resolvers may give an empty string. That case is reported as an unknown
            // destination.
            if (String.IsNullOrEmpty(szTo))
            {
                return (int)EError.Call_forward_destination_unknown;
            }

            int result;
            // The soft phone route additionally requires a Contact. It always uses defaultDevice,
            // never szDevice.
            if (Contact != null && this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                long m_transactionId;
                result = (int)ActiveControl.SetForward(defaultDevice, 2,  intType, szTo, out m_transactionId);
                return result;
            }

            SelectActiveMonitor();
            // On the monitor route, defaultDevice is used when it differs from the lookup entry
            // and the token is unlimited; otherwise szDevice is used.
            if (this.defaultDevice != MessageStrings.Lookup.mPugBwbcaU(1312) && !IsTokenLimited)
            {
                long m_transactionId;
                result = (int)MakeCallMonitor.SetForward(defaultDevice, 2, intType, szTo, out m_transactionId);
            }
            else
            {
                long m_transactionId;
                result = (int)MakeCallMonitor.SetForward(szDevice, 2, intType, szTo, out m_transactionId);
            }

            return result;
        }

        /// <summary>
        /// Sends SetForward for intType on the default device with an empty destination, where
        /// TWS_SetForwardOn sends the resolved number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SetForwardOff(string tokenGuid, string userGuid, short intType)
        {
            if (tokenGuid == CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                CResult res = InitContext(tokenGuid, false, false);
                if (! res.Ok)
                    return Convert.ToInt32(EError.Not_Connected);
            }

            long m_transactionId;

            // Soft phone activation is managed only on server side (not client)
            if (this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                // The soft phone route goes through ActiveControl without SelectActiveMonitor.
                return (int)ActiveControl.SetForward(defaultDevice, 2, intType, String.Empty, out m_transactionId);
            }

            SelectActiveMonitor();
            return (int)MakeCallMonitor.SetForward(defaultDevice, 2, intType, string.Empty , out m_transactionId);
        }

        /// <summary>
        /// Does the same as TWS_SetForwardOnByDevice but passes an empty destination and needs no
        /// number resolution.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType)
        {
            CResult res = InitContext(tokenGuid, false, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            if (currentToken != null)
            {
                CResult res1 = InitDeviceContext(currentToken.DomainGuid, szDevice, false, null);
                if (!res1.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res1.ErrorMessage));
            }
            int result;
            long m_transactionId;
            // The soft phone route requires a Contact and always targets defaultDevice.
            if (Contact != null && this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                result = (int)ActiveControl.SetForward(defaultDevice, 2, intType, string.Empty, out m_transactionId);
                return result;
            }

            SelectActiveMonitor();
            // Uses the same default-versus-szDevice rule as the other by-device methods.
            if (this.defaultDevice != MessageStrings.Lookup.mPugBwbcaU(1312) && !IsTokenLimited)
            {
                result = (int)MakeCallMonitor.SetForward(defaultDevice, 2, intType, string.Empty, out m_transactionId);
            }
            else
            {
                result = (int)MakeCallMonitor.SetForward(szDevice, 2, intType, string.Empty, out m_transactionId);
            }

            return result;
        }

        /// <summary>
        /// Applies fwdToDelete and fwdToSet in one call and returns the CForwardInfo from the media
        /// layer. It returns null when token context setup fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CForwardInfo TWS_SetAllForwards(string tokenGuid, string userGuid, CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {

            if (tokenGuid == CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                CResult res = InitContext(tokenGuid, false, false);
                if (! res.Ok)
                {
                    return null;
                }
            }

            // Each non-empty destination among the nine immediate, no-answer and busy fields is
            // resolved in place, which changes the caller's fwdToSet object. Empty fields are left
            // as they are, and fwdToDelete is passed on untouched.
            if (fwdToSet != null)
            {
                if (!String.IsNullOrEmpty(fwdToSet.Imm))
                    fwdToSet.Imm = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.Imm);
                if (!String.IsNullOrEmpty(fwdToSet.ImmInt))
                    fwdToSet.ImmInt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.ImmInt);
                if (!String.IsNullOrEmpty(fwdToSet.ImmExt))
                    fwdToSet.ImmExt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.ImmExt);
                if (!String.IsNullOrEmpty(fwdToSet.NoAns))
                    fwdToSet.NoAns = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.NoAns);
                if (!String.IsNullOrEmpty(fwdToSet.NoAnsInt))
                    fwdToSet.NoAnsInt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.NoAnsInt);
                if (!String.IsNullOrEmpty(fwdToSet.NoAnsExt))
                    fwdToSet.NoAnsExt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.NoAnsExt);
                if (!String.IsNullOrEmpty(fwdToSet.Busy))
                    fwdToSet.Busy = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.Busy);
                if (!String.IsNullOrEmpty(fwdToSet.BusyInt))
                    fwdToSet.BusyInt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.BusyInt);
                if (!String.IsNullOrEmpty(fwdToSet.BusyExt))
                    fwdToSet.BusyExt = TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, fwdToSet.BusyExt);
            }


            // Soft phone activation is managed only on server side (not client)
            if (this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                // The soft phone route skips SelectActiveMonitor and uses ActiveControl directly.
                return ActiveControl.SetAllForwards(defaultDevice, fwdToDelete, fwdToSet);
            }

            SelectActiveMonitor();
            return MakeCallMonitor.SetAllForwards(defaultDevice, fwdToDelete, fwdToSet);
        }

        /// <summary>
        /// Refreshes forwards only for the SoftPhone and TAPI combination, after
        /// SelectMonitor(false). Every other protocol returns 0 without contacting a media layer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ForwardUpdate(string tokenGuid, string userGuid)
        {
            if (tokenGuid == CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                CResult res = InitContext(tokenGuid, true, false);
                if (! res.Ok)
                    return Convert.ToInt32(EError.Not_Connected);
            }

            // Soft phone activation is managed only on server side (not client)
            if (this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                SelectMonitor(false);
                return (int)ActiveControl.ForwardUpdate(this.defaultDevice);
            }

            return 0;
        }

        /// <summary>
        /// Sets the message light on the default device to bState through the selected monitor. The
        /// SoftPhone and TAPI combination returns 0 without any action.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SetMessageLight(string tokenGuid,  string userGuid,  bool bState)
        {

            if (tokenGuid == CContext.Controllers.Tokens.MAGIC_TOKEN)
            {
                InitContextByUserGuid(userGuid);
            }
            else
            {
                CResult res = InitContext(tokenGuid, false, false);
                if (! res.Ok)
                    return Convert.ToInt32(EError.Not_Connected);
            }

            // Soft phone activation is managed only on server side (not client)
            if (this.mediaProtocol == EMediaProtocol.SoftPhone && Protocol == EProtocol.TAPI)
            {
                return 0;
            }

            SelectActiveMonitor();
            int result = (int)MakeCallMonitor.SetMessageLight(defaultDevice, bState);
            return (int)result;
        }

        ///////////////////////////////////////////////////////////////////////////
        // TWS_SnapshotDevice : Faire un status d'état d'une ligne
        ///////////////////////////////////////////////////////////////////////////
        //
        // Parameters:
        // IN:          szDevice      - le numéro devant exécuter l'action (stats sur la ligne du device)
        //
        // OUT (return):le résultat de l'action "Status Device"
        //                            0         ok
        //                            <0        résultats d'erreurs et diagnostics
        //
        ///////////////////////////////////////////////////////////////////////////
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SnapshotDevice(string tokenGuid, string szDevice)
        {
            // Checks only token context and device ownership before the snapshot. There is no
            // device-context rebuild and no authorization check.
            CResult res = InitContext(tokenGuid, true, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(EError.TWS_05bis_Non_existent_device);

            return (int)ActiveControl.SnapshotDevice(szDevice);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice)
        {
            // Reconnects szCall on szDevice. Before that it runs the same steps as
            // TWS_InterceptCall's local route: rebuild device context when a token is current,
            // authorize the phone for the token, then confirm ownership.
            CResult res = InitContext(tokenGuid, true, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            if (currentToken != null)
            {
                CResult res1 = InitDeviceContext(currentToken.DomainGuid, szDevice, false, null);
                if (!res1.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res1.ErrorMessage));

            }

            // Each check has its own error code, so a caller can tell an unauthorized phone
            // (Device_is_not_connected) from an unknown device (Non_existent_device).
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return Convert.ToInt32(EError.TWS_05_bis_Device_is_not_connected);


            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(EError.TWS_05bis_Non_existent_device);


            return (int)this.ActiveControl.ReconnectCall(szCall, szDevice);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ReconnectCallActive(string tokenGuid, string szDevice)
        {
            // Reconnects the active call on szDevice, with the same context, authorization and
            // ownership checks as TWS_ReconnectCall.
            CResult res = InitContext(tokenGuid, true, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            if (currentToken != null)
            {
                CResult res1 = InitDeviceContext(currentToken.DomainGuid, szDevice, false, null);
                if (!res1.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(res1.ErrorMessage));
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
                return Convert.ToInt32(EError.TWS_05_bis_Device_is_not_connected);

            if (!IsMyDevice(szDevice))
                return Convert.ToInt32(EError.TWS_05bis_Non_existent_device);


            return (int)this.ActiveControl.ReconnectCallActive(szDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ReconnectCallActiveByDefaultDevice(string tokenGuid)
        {
            // Reconnects the active call on the default device. It returns
            // DefaultCallDevice_NotFound when none is set, and skips the authorization and
            // ownership checks used for an explicit device.
            CResult res = InitContext(tokenGuid, true, false);
            if (! res.Ok)
                return Convert.ToInt32(EError.Not_Connected);

            if (String.IsNullOrEmpty(defaultDevice))
                return Convert.ToInt32(EError.DefaultCallDevice_NotFound);

            return (int)this.ActiveControl.ReconnectCallActive(defaultDevice);
        }
    }



}
