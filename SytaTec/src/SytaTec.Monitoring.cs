/*
 * Handles device monitoring and call control for the toolkit web service: starting and stopping
 * monitors, registering virtual SIP devices, querying active connections and calls, choosing and
 * running a "next action" on a call, and reading a stored phone number. Many public methods check
 * a request in a fixed order. InitContext validates the token, InitDeviceContext checks the device
 * against currentToken.DomainGuid when a token is present, and IsUserAuthorizedForPhone and
 * IsMyDevice confirm access; only then does ActiveControl get the request. A failed check returns
 * early with null, false, an empty string, -1 or an EError converted to int, depending on the
 * method. Session state such as currentToken, defaultDevice, IsTokenLimited, Contact and
 * mediaProtocol is read here but never assigned by these methods.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Security.Cryptography;
using System.Runtime.Caching;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using TWS_Sockets;
using TWS_Factory;
using TWS_Interfaces;
using Telvirex.TWS.GenericClass;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;


namespace SytaTec
{
    public partial class SytaTec : IToolkitWebSvc
    {
        #region MONITOR IMPLEMENTATION

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericEvent TWs_WaitForGenricEvent()
        {
            // Builds a fixed event whose message and reason both say websocket is not supported.
            // No token is checked and nothing is awaited, so every caller gets the same answer at
            // once.
            CGenericEvent ge = new CGenericEvent();
            CGenericServerEvent gse = new CGenericServerEvent();
            gse.message = "Toolkit isn't support websocket For GenericEvent";
            gse.reason = "Toolkit isn't support websocket For GenericEvent";

            ge.genericServerEvent = gse;

            return ge;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericConnection TWS_QueryConnection(string tokenGuid, string szDevice, string szCall)
        {
            // TWS_AcceptOfferingCall is the only method in this region that passes true as the
            // third InitContext argument. The others pass false or use the two-argument form.
            if (!InitContext(tokenGuid, true, false).Ok) return null;

            IsMyDevice(szDevice);
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericConnection TWS_QueryConnectionActiveFromAllDomain(string szDevice)
        {
            // Takes no token and runs no context, domain or authorization check. Any caller gets
            // the active connection for any device name directly from ActiveControl.
            return ActiveControl.GetActiveConnection(szDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericConnection[] TWS_QueryConnectionsByDevice(string tokenGuid, string szDevice)
        {
            InitContext(tokenGuid, true, false);
            IsMyDevice(szDevice);
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericCCo[] TWS_QueryCCosByDevice(string tokenGuid, string szDevice)
        {
            // Provide support token and domain + active acl token
            if (!InitContext(tokenGuid, true, false).Ok) return null;

            // The device-context check needs currentToken.DomainGuid, so it is skipped when no
            // current token is set. In that case only the authorization and ownership checks below
            // guard the device.
            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return null;

            // Every IsUserAuthorizedForPhone call in this region passes false as its last
            // argument. A rejection here returns the same null as the other checks, so callers
            // cannot tell which check failed.
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return null;


            if (!IsMyDevice(szDevice)) return null;

            // Null from this method can come from a rejected check or from ActiveControl itself;
            // the caller cannot tell the two apart.
            return ActiveControl.QueryGenericCCosByDevice(szDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericCCo[] TWS_QueryCCosByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true, false).Ok) return null;

            // Uses the session's defaultDevice instead of a device from the caller. Only the token
            // check and this non-empty test guard it; no domain, authorization or ownership check
            // runs.
            if (string.IsNullOrEmpty(defaultDevice)) return null;

            return ActiveControl.QueryGenericCCosByDevice(defaultDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericConnection TWS_GetActiveConnection(string tokenGuid, string szDevice)
        {
            // Provide support token and domain + active acl token
            if (!InitContext(tokenGuid, true, false).Ok) return null;

            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return null;

            // Same check sequence as TWS_QueryCCosByDevice, with the device's active connection as
            // the result instead of its call list.
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return null;

            if (!IsMyDevice(szDevice)) return null;

            return ActiveControl.GetActiveConnection(szDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericCCo TWS_GetActiveCCo(string tokenGuid, string szDevice)
        {
            // Provide support token and domain + active acl token
            if (!InitContext(tokenGuid, true, false).Ok) return null;

            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return null;

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return null;

            if (!IsMyDevice(szDevice)) return null;

            return ActiveControl.GetActiveCCo(szDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_GetDevicevmNumber(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true, false).Ok) return string.Empty;

            if (currentToken != null)
            {
                // A device-context failure returns null, while the other failures return
                // string.Empty, so callers should treat both as meaning there is no number.
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return null;
            }

            if (!IsMyDevice(szDevice)) return string.Empty;

            return ActiveControl.GetDevicevmNumber(szDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_SetNextActionCall(string tokenGuid, string szCall, string szDevice, string szAction)
        {
            // Provide support token and domain + active acl token
            if (!InitContext(tokenGuid, true, false).Ok) return false;

            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return false;

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return false;

            if (!IsMyDevice(szDevice)) return false;

            // Only the ActiveControl call is inside the try, and any exception from it becomes
            // false. True means SetNextActionCall finished without throwing, nothing more.
            try
            {
                ActiveControl.SetNextActionCall(szCall, szDevice, szAction);
            }
            catch
            {
                return false;
            }

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_SetNextActionCallActive(string tokenGuid, string szDevice, string szAction)
        {
            // Provide support token and domain + active acl token
            if (!InitContext(tokenGuid, true, false).Ok) return false;

            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return false;

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return false;

            if (!IsMyDevice(szDevice)) return false;

            try
            {
                // TWS_ExecNextActionCallActive later dispatches on
                // ActiveControl.GetNextActionCallActive for the same device.
                ActiveControl.SetNextActionCallActive(szDevice, szAction);
            }
            catch
            {
                return false;
            }

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_ExecNextActionCall(string tokenGuid, string szCall, string szDevice, string szTo)
        {
            // Provide support token and domain + active acl token
            if (!InitContext(tokenGuid, true, false).Ok) return false;

            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return false;

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return false;

            if (!IsMyDevice(szDevice)) return false;

            try
            {
                // Dispatches on the action string from GetNextActionCall. "divert", "consult" and
                // "transfer" map to TWS_DivertCall, TWS_ConsultationCall and TWS_SingleStepTrans
                // with the same token, call, device and target. Matching is exact and
                // case-sensitive, so for example "Divert" or an empty string falls to default and
                // the method still returns true.
                switch (ActiveControl.GetNextActionCall(szCall, szDevice))
                {
                    // Any value returned by the called TWS_ method is discarded. Only an exception
                    // it lets through changes the outcome to false.
                    case "divert": TWS_DivertCall(tokenGuid, szCall, szDevice, szTo); break;
                    case "consult": TWS_ConsultationCall(tokenGuid, szCall, szDevice, szTo); break;
                    case "transfer": TWS_SingleStepTrans(tokenGuid, szCall, szDevice, szTo); break;
                    default:
                        {
                            break;
                        }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_ExecNextActionCallActive(string tokenGuid, string szDevice, string szTo)
        {
            if (!InitContext(tokenGuid, true, false).Ok) return false;

            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return false;

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return false;

            if (IsMyDevice(szDevice) == false)
                return false;

            try
            {
                // Same dispatch as TWS_ExecNextActionCall, but the call id is the m_connectionId
                // of the device's active connection, fetched again inside each case. If
                // GetActiveConnection returns null, the dereference throws and the catch reports
                // false.
                switch (ActiveControl.GetNextActionCallActive(szDevice))
                {
                    case "divert": TWS_DivertCall(tokenGuid, ActiveControl.GetActiveConnection(szDevice).m_connectionId, szDevice, szTo); break;
                    case "consult": TWS_ConsultationCall(tokenGuid, ActiveControl.GetActiveConnection(szDevice).m_connectionId, szDevice, szTo); break;
                    case "transfer": TWS_SingleStepTrans(tokenGuid, ActiveControl.GetActiveConnection(szDevice).m_connectionId, szDevice, szTo); break;
                    default: { break; }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp)
        {
            if (!InitContext(tokenGuid, true, false).Ok) return false;

            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return false;

            // This method does not call IsMyDevice; the token, device-context and authorization
            // checks are the only guards before the UDP message is sent.
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return false;

            try
            {
                ActiveControl.WebClientSendUdpMessage(szDevice, szSender, szMessage, szApp);
            }

            catch
            {
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice)
        {
            // eError starts as NoErrors and is overwritten by whichever start path runs. A caught
            // exception replaces it with PbInTransactionNbstalled, and the enum goes back to the
            // client as its integer value.
            EError eError = EError.NoErrors;

            if (!InitContext(tokenGuid, true).Ok)
                return Convert.ToInt32(EError.ClientNotFound);

            if (currentToken != null)
            {
                CResult result = InitDeviceContext(currentToken.DomainGuid, szDevice);

                // InitDeviceContext reports failure as text, and EErrorParser.Parse maps that
                // message back to an EError so the client still receives a numeric code.
                if (!result.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(result.ErrorMessage));
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return Convert.ToInt32(EError.InvalidArguments);

            // The null-to-defaultDevice substitution happens after the device-context and
            // authorization checks, so those checks receive the null value. Only IsMyDevice and
            // the monitor start use the default.
            if (szDevice == null) szDevice = defaultDevice;
            if (IsMyDevice(szDevice) == false)
                return Convert.ToInt32(EError.InvalidArguments);

            try
            {
                // The VoIP branch runs when mediaProtocol is SIP, or for a "CTI" request when
                // defaultDevice equals "1970000" or the token is limited. For example, with
                // mediaProtocol not SIP, szApp "CTI" and IsTokenLimited true, this branch runs.
                // The same request with IsTokenLimited false and a default device of "2001" goes
                // to the else branch instead.
                if (mediaProtocol == EMediaProtocol.SIP || (szApp == "CTI" && (defaultDevice == "1970000" || IsTokenLimited == true)))
                {
                    string addr = GetClientIpAddress();

                    if (addr == "0.0.0.0")
                    {

                        // If the host name does not resolve or the address list is empty, this
                        // line throws and the outer catch returns PbInTransactionNbstalled. The
                        // inner try below covers only the repeated lookup.
                        IPAddress localip = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0];
                        if (Dns.GetHostEntry(Dns.GetHostName()).AddressList.Length > 1)
                        {
                            string hostname = Dns.GetHostName();
                            try
                            {
                                localip = Dns.GetHostEntry(hostname).AddressList[0];
                            }
                            catch (Exception)
                            { }
                        }
                        addr = localip.ToString();

                    }
                    // DeviceIp wins even when the client IP was a real address.
                    if (DeviceIp != null && DeviceIp != string.Empty)
                        addr = DeviceIp;

                    // "CTI" and "Desktop Client" are passed whatever szApp was, together with
                    // ServicePort and 20. The returned EError becomes the method's result.
                    eError = ActiveControl.WebStartVoipMonitor("CTI", szDevice, addr, ServicePort, "Desktop Client", 20);


                    // This condition is the negation of the second half of the branch test above.
                    // So the message goes out only when the branch ran because mediaProtocol is
                    // SIP and not through the "CTI" rule, and only when Contact is set. It tells
                    // the contact the address and port chosen above.
                    if (Contact != null && (szApp != "CTI" || (defaultDevice != "1970000" && IsTokenLimited == false)))
                        ActiveControl.SendMessageEvent(Contact.Guid, "CTI => WebSocket used mode SIP !!", "SIP Mode Activated", "Switch to Virtual Telephone Mode, LocalIP=" + addr + " LocalPort=" + ServicePort);

                }
                else
                {
                    if (szApp == "CTI")
                    {
                        if (defaultDevice == "1970000" || IsTokenLimited == true)
                        {
                            eError = ActiveControl.WebStartCTIMonitor(szApp, szDevice);
                        }
                        else
                        {
                            eError = ActiveControl.WebStartCTIMonitorByToken(tokenGuid, szApp);
                        }
                    }
                    else
                    {
                        // Any app other than "CTI" starts its monitor by token, with no device
                        // passed on.
                        eError = ActiveControl.WebStartCTIMonitorByToken(tokenGuid, szApp);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from the start paths, including the DNS lookups, ends up as this
                // code rather than reaching the client.
                eError = EError.PbInTransactionNbstalled;
            }

            return Convert.ToInt32(eError);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int WebStartCTIMonitorByToken(string tokenGuid, string szApp)
        {
            EError eError = EError.NoErrors;

            // No device is supplied, so only the token is checked before starting the monitor by
            // token. Device context, authorization and ownership checks do not run.
            if (!InitContext(tokenGuid, true).Ok)
                return Convert.ToInt32(EError.ClientNotFound);


            try
            {
                eError = ActiveControl.WebStartCTIMonitorByToken(tokenGuid, szApp);
            }
            catch (Exception)
            {
                eError = EError.PbInTransactionNbstalled;
            }

            return Convert.ToInt32(eError);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice)
        {
            if (!InitContext(tokenGuid, true).Ok) return Convert.ToInt32(EError.ClientNotFound);

            if (currentToken != null)
            {
                CResult result = InitDeviceContext(currentToken.DomainGuid, szDevice);

                if (!result.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(result.ErrorMessage));
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return Convert.ToInt32(EError.InvalidArguments);

            if (IsMyDevice(szDevice) == false)
                return Convert.ToInt32(EError.InvalidArguments);

            EError eError;

            try
            {
                // Chooses the stop call with the same test the start path uses: a "CTI" request
                // with defaultDevice "1970000" or a limited token stops by device, and everything
                // else stops by token. No VoIP stop call is made here, whatever path started the
                // monitor.
                if (szApp == "CTI")
                {
                    if (defaultDevice == "1970000" || IsTokenLimited == true)
                    {
                        eError = ActiveControl.WebStopCTIMonitor(szApp, szDevice);
                    }
                    else
                    {
                        eError = ActiveControl.WebStopCTIMonitorByToken(tokenGuid, szApp);
                    }
                }
                else
                {
                    eError = ActiveControl.WebStopCTIMonitorByToken(tokenGuid, szApp);
                }
            }
            catch
            {
                eError = EError.PbInTransactionNbstalled;
            }

            return Convert.ToInt32(eError);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TWS_StopMonitor(string tokenGuid, string szDevice)
        {
            EError eError = EError.NoErrors;

            if (!InitContext(tokenGuid, true).Ok) return false;

            if (currentToken != null)
                if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return false;

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return false;

            // There is no try here, so an exception from StopMonitor reaches the caller. Only
            // NoErrors becomes true; every other EError becomes false.
            if (IsMyDevice(szDevice) == true)
            {
                eError = ActiveControl.StopMonitor(szDevice);
            }
            else
                return false;

            if (eError == EError.NoErrors)
                return true;

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_WebResetDeviceMonitor(string tokenGuid, string szDevice)
        {
            // Runs no device-context check and always resets the "CTI" monitor by token. szDevice
            // only feeds the authorization and ownership checks.
            if (!InitContext(tokenGuid, true).Ok) return Convert.ToInt32(EError.ClientNotFound);

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return Convert.ToInt32(EError.InvalidArguments);


            if (IsMyDevice(szDevice) == false)
                return Convert.ToInt32(EError.InvalidArguments);

            return Convert.ToInt32(ActiveControl.WebResetCTIMonitorByToken(tokenGuid, "CTI"));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice)
        {
            EError eError = EError.NoErrors;

            if (!InitContext(tokenGuid, true).Ok)
                return Convert.ToInt32(EError.ClientNotFound);

            if (currentToken != null)
            {
                CResult result = InitDeviceContext(currentToken.DomainGuid, szDevice);

                if (!result.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(result.ErrorMessage));
            }

            // Unlike the monitor start, registration runs no IsUserAuthorizedForPhone check. A
            // null device is replaced by defaultDevice before the ownership test.
            if (szDevice == null) szDevice = defaultDevice;
            if (IsMyDevice(szDevice) == false)
                return Convert.ToInt32(EError.InvalidArguments);

            try
            {
                eError = ActiveControl.WebRegisterVirtualSip(szApp, szDevice);
            }
            catch (Exception)
            {
                eError = EError.PbInTransactionNbstalled;
            }

            return Convert.ToInt32(eError);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice)
        {
            EError eError = EError.NoErrors;

            if (!InitContext(tokenGuid, true).Ok)
                return Convert.ToInt32(EError.ClientNotFound);

            if (currentToken != null)
            {
                CResult result = InitDeviceContext(currentToken.DomainGuid, szDevice);

                if (!result.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(result.ErrorMessage));
            }

            // Uses the same checks as registration, so with the same session state a device
            // accepted for register is also accepted here.
            if (szDevice == null) szDevice = defaultDevice;
            if (IsMyDevice(szDevice) == false)
                return Convert.ToInt32(EError.InvalidArguments);

            try
            {
                eError = ActiveControl.WebUnRegisterVirtualSip(szApp, szDevice);
            }
            catch (Exception)
            {
                eError = EError.PbInTransactionNbstalled;
            }

            return Convert.ToInt32(eError);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF)
        {
            if (!InitContext(tokenGuid, true).Ok) return Convert.ToInt32(EError.ClientNotFound);

            if (currentToken != null)
            {
                CResult result = InitDeviceContext(currentToken.DomainGuid, szDevice);

                if (!result.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(result.ErrorMessage));
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return Convert.ToInt32(EError.InvalidArguments);

            if (IsMyDevice(szDevice) == false)
                return Convert.ToInt32(EError.InvalidArguments);


            // The EError is cast directly to int, which gives the same value Convert.ToInt32
            // would. There is no try, so exceptions reach the caller.
            return (int)ActiveControl.ActionSendDTMFCallActive(szDevice, szDTMF);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice)
        {
            // This method passes true as InitContext's third argument and as the extra
            // InitDeviceContext argument. Both flags are forwarded as they are.
            if (!InitContext(tokenGuid, true, true).Ok) return Convert.ToInt32(EError.ClientNotFound);

            if (currentToken != null)
            {
                CResult result = InitDeviceContext(currentToken.DomainGuid, szDevice, true);

                if (!result.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(result.ErrorMessage));
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return Convert.ToInt32(EError.InvalidArguments);

            if (IsMyDevice(szDevice) == false)
                return Convert.ToInt32(EError.InvalidArguments);

            return (int)ActiveControl.AcceptOfferingCall(szCall, szDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            // Only the active device is checked. There is no device-context step, and szHeldDev is
            // passed on without any check.
            if (!InitContext(tokenGuid, true).Ok) return Convert.ToInt32(EError.ClientNotFound);

            if (!IsUserAuthorizedForPhone(tokenGuid, szActiveDev, false)) return Convert.ToInt32(EError.InvalidArguments);

            // An ownership failure here returns -1, not the InvalidArguments code the other
            // methods use.
            if (IsMyDevice(szActiveDev) == false)
                return -1;

            return (int)ActiveControl.AlternateCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_AlternateCallActive(string tokenGuid, string szDevice)
        {
            if (!InitContext(tokenGuid, true).Ok) return Convert.ToInt32(EError.ClientNotFound);

            if (currentToken != null)
            {
                CResult result = InitDeviceContext(currentToken.DomainGuid, szDevice);

                if (!result.Ok)
                    return Convert.ToInt32(EErrorParser.Parse(result.ErrorMessage));
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return Convert.ToInt32(EError.InvalidArguments);

            if (IsMyDevice(szDevice) == false)
                return Convert.ToInt32(EError.InvalidArguments);

            return (int)ActiveControl.AlternateCallActive(szDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_AlternateCallActiveByDefaultDevice(string tokenGuid)
        {
            if (!InitContext(tokenGuid, true).Ok) return Convert.ToInt32(EError.ClientNotFound);

            // With no default device the result is UnknownYourTapi. Otherwise the default device's
            // active call is alternated after the token check alone.
            if (string.IsNullOrEmpty(defaultDevice)) return Convert.ToInt32(EError.UnknownYourTapi);

            return (int)ActiveControl.AlternateCallActive(defaultDevice);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_GetBisNumber(string tokenGuid, string szDevice)
        {
            string szRet = string.Empty;

            try
            {
                // InitContext gets false as its second argument here, unlike the other methods in
                // this region. The whole body is inside the try, so any failure is logged and
                // returns an empty string.
                if (!InitContext(tokenGuid, false).Ok) return szRet;

                if (currentToken != null)
                    if (!InitDeviceContext(currentToken.DomainGuid, szDevice).Ok) return szRet;

                if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false)) return szRet;
                if (!IsMyDevice(szDevice)) return szRet;

                // Confirms the current Contact exists in the database before reading documents. A
                // lookup that throws is caught below and yields an empty string.
                if (CContext.Database.Queryable<CContact>().First(c => c.Guid == Contact.Guid) != null)
                {
                    // The ACL array holds exactly two entries, the contact's own Guid and its
                    // DomainGuid, and is passed to the document query.
                    List<string> Acls = new List<string>();

                    Acls.Add(Contact.Guid);
                    Acls.Add(Contact.DomainGuid);

                    // Requests documents of type Phone with the arguments 1, EActionType.AskFor
                    // and false. Only the first document is used, and its ToPhone becomes the
                    // result; a null or empty list leaves the empty string.
                    List<CDocument> List = CContext.Database.GetMyDocumentsByTypeWithAcls(Contact.Guid, Contact.PersonGuid, Acls.ToArray(), (int)EDocumentType.Phone, 1, EActionType.AskFor, false);

                    if (List != null && List.Count > 0 && List[0] != null)
                        szRet = List[0].ToPhone;

                    return szRet;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is traced, and the caller still receives the empty
                // string.
                ClTrace.WriteLine("Exception during TWS_GetBisNumber = {0}", ex.Message);
            }

            return szRet;
        }
        #endregion
    }
}
