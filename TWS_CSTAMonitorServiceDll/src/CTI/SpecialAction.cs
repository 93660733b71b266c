/*
 * Three helpers each take over a monitored device's event callback and drive a short series of
 * telephony requests from it. CCallback dials a first number. On later state changes it either
 * consults and transfers to a second number or transfers in one step, while a background thread
 * waits up to 20 seconds and clears remaining legs if no completion is signalled. CDorreNo starts
 * monitoring on a background thread, dials once an event with a null array arrives, and stops
 * monitoring and removes the device from the shared list when the call ends. CSingleStepTransfer
 * consults a destination from an initiated call and joins the two legs once one is active and the
 * other held. Each class keeps a mode string that decides whether an event is acted on, and each
 * replaces the device's OnDeviceEvent, so the last helper constructed for a device receives its
 * events.
 */
#define TRACE

using System;


using System.Data;
using System.Data.SqlClient;

using System.Security.Principal;

using System.Threading;

using Telvirex.TWS.Server.TWS_CiscoWebDialer;

namespace Telvirex.TWS.Server.CTI
{
    #region CCallback
    /// <summary>
    /// Dials m_num1 from the device, then sends the resulting call on to m_num2. The owner must
    /// call Make2CallTransfer once to start; later steps run from Event while m_szMode is
    /// "MakeCall".
    /// </summary>
    public class CCallback
    {
        private GenericClass.CGenericDevice m_genericDevice;
        private string m_device;
        private string m_num1;
        private string m_num2;

        /// <summary>
        /// "MakeCall" while the sequence is in progress; reset to empty once a transfer request is
        /// issued, after which events are ignored.
        /// </summary>
        private string m_szMode;
        /// <summary>
        /// Set once the first call is placed, so a later pass that again sees no calls does not
        /// dial a second time.
        /// </summary>
        private bool m_b2Calls;
        /// <summary>
        /// Signalled when the sequence finishes or fails; WaitForTimeOut waits on it.
        /// </summary>
        private AutoResetEvent m_hEvent;
        private Thread m_hTimer;

        public CCallback(GenericClass.CGenericDevice genericDevice, string num1, string num2)
        {
            m_genericDevice = genericDevice;
            m_device = m_genericDevice.m_Device;
            m_num1 = num1; //line appellée
            m_num2 = num2; //num destination
            m_szMode = "";
            // Replaces any handler already on the device, so this object now receives all of its
            // events.
            m_genericDevice.OnDeviceEvent = new GenericClass.OnDeviceEventDelegate(Event);
            m_hEvent = new AutoResetEvent(false);
        }

        public void Event(GenericClass.CGenericCCo[] e)
        {
            Prironor.Trace.ClTrace.WriteLine("CCallback.Event");
            // Events are acted on only between the dial in Make2CallTransfer and the point where
            // the mode is reset.
            if (m_szMode == "MakeCall")
            {
                Make2CallTransfer();
            }
        }

        /// <summary>
        /// Reads the device's current calls and picks the next step from the call count, connection
        /// count and connection state. Example: one call with one connection in EInitiated on an
        /// eCisco PBX opens a consultation call to m_num2; when a later event shows connection 0
        /// EInService and connection 1 ESuspended with a user number, the two are transferred.
        /// Layouts not matched here do nothing and wait for the next event.
        /// </summary>
        public void Make2CallTransfer()
        {
            GenericClass.CGenericCCo[] ccos = m_genericDevice.genericCCos;
            if (ccos == null) return;
            // With no calls yet this is the start: dial, arm the 20-second watchdog thread and
            // mark the dial as done.
            if (ccos.Length == 0) //Aucun appel en cours
            {
                Prironor.Trace.ClTrace.WriteLine("CCallback.Make2CallTransfer Call client ccos.Length == 0 m_b2Calls:{0}", m_b2Calls);
                if (!m_b2Calls)
                {
                    m_genericDevice.MakeCall(m_num1);
                    m_szMode = "MakeCall";
                    m_hTimer = new Thread(WaitForTimeOut);
                    m_hTimer.IsBackground = true;
                    m_hTimer.Start();
                    m_b2Calls = true;
                }
                return;
            }
            switch (ccos.Length)
            {
                case 1:
                    {
                        Prironor.Trace.ClTrace.WriteLine("CCallback.Make2CallTransfer ccos.Length==1 Connections.Length:{0}", ccos[0].m_Connections.Length);
                        switch (ccos[0].m_Connections.Length)
                        {
                            case 1:
                                switch (ccos[0].m_Connections[0].m_currentState)
                                {
                                    // The first leg is being set up: the listed PBX types open a
                                    // consultation call to m_num2 and return with the mode
                                    // unchanged, so a later event finishes the transfer.
                                    case TWS_Constants.EConnectionState.EInitiated:
                                        switch (m_genericDevice.m_pbxType)
                                        {
                                            case TWS_Constants.EPbxType.eGeneric:
                                                m_genericDevice.ConsultationCall(ccos[0].m_Connections[0].m_connectionId, m_num2,false);
                                                return;
                                            case TWS_Constants.EPbxType.eSamoens:
                                                m_genericDevice.ConsultationCall(ccos[0].m_Connections[0].m_connectionId, m_num2,false);
                                                return;
                                            case TWS_Constants.EPbxType.eAvaya:
                                                m_genericDevice.ConsultationCall(ccos[0].m_Connections[0].m_connectionId, m_num2,false);
                                                return;
                                            case TWS_Constants.EPbxType.eUtip:
                                                m_genericDevice.ConsultationCall(ccos[0].m_Connections[0].m_connectionId, m_num2,false);
                                                return;
                                            case TWS_Constants.EPbxType.eCisco:
                                                m_genericDevice.ConsultationCall(ccos[0].m_Connections[0].m_connectionId, m_num2,false);
                                                return;
                                            // Any other PBX type gets a single-step transfer,
                                            // which ends the sequence here.
                                            default:
                                                m_genericDevice.SingleStepTransfer(ccos[0].m_Connections[0].m_connectionId, m_num2);
                                                break;
                                        }
                                        m_szMode = "";
                                        // Pauses one second before signalling, so WaitForTimeOut
                                        // wakes and detaches the handler only after this pause.
                                        Thread.Sleep(1000);
                                        m_hEvent.Set();
                                        break;
                                    // A failed first leg ends the sequence: the signal keeps the
                                    // watchdog from clearing calls, and the handler is then
                                    // detached.
                                    case TWS_Constants.EConnectionState.EFailed:
                                        m_hEvent.Set();
                                        break;
                                }
                                break;
                            case 2:
                                // Both connections must be present before their states are read.
                                if ((ccos[0].m_Connections[0] == null) || (ccos[0].m_Connections[1] == null)) return;

                                Prironor.Trace.ClTrace.WriteLine("CCallback.Make2CallTransfer ccos.Length==2 Connections[1].m_currentState:{0}", ccos[0].m_Connections[1].m_currentState);
                                // Transfers only when connection 0 is active and connection 1 is
                                // held with a non-empty raw user number; connection 0 is passed as
                                // the first id and connection 1 as the second.
                                if (ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EInService &&
                                    ccos[0].m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ESuspended &&
                                    ccos[0].m_Connections[1].m_Users != null &&
                                    ccos[0].m_Connections[1].m_Users.Length > 0 &&
                                    ccos[0].m_Connections[1].m_Users[0] != null &&
                                    ccos[0].m_Connections[1].m_Users[0].m_rawUserNumber != ""
                                )
                                {
                                    // Cisco devices get an extra 150 ms pause before the transfer
                                    // request.
                                    if (m_genericDevice.m_pbxType == TWS_Constants.EPbxType.eCisco)
                                        Thread.Sleep(150);
                                    m_genericDevice.TransferCall(ccos[0].m_Connections[0].m_connectionId, ccos[0].m_Connections[1].m_connectionId);
                                    m_szMode = "";
                                    Thread.Sleep(300);
                                    m_hEvent.Set();
                                }
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs on the background thread started with the first dial. If m_hEvent is not signalled
        /// within 20000 ms, it clears the legs the first call still has: one connection through
        /// ClearConnectionActive, two by clearing each id. Either way it then removes the event
        /// handler, which ends the sequence.
        /// </summary>
        public void WaitForTimeOut()
        {
            if (!m_hEvent.WaitOne(20000, false))
            {
                GenericClass.CGenericCCo[] ccos = m_genericDevice.genericCCos;
                if (ccos != null)
                {
                    if (ccos.Length > 0)
                    {
                        if (ccos[0].m_Connections != null)
                        {
                            if (ccos[0].m_Connections.Length == 1)
                            {
                                m_genericDevice.ClearConnectionActive();
                            }
                            else if (ccos[0].m_Connections.Length == 2)
                            {
                                m_genericDevice.ClearConnection(ccos[0].m_Connections[0].m_connectionId);
                                m_genericDevice.ClearConnection(ccos[0].m_Connections[1].m_connectionId);
                            }
                            Prironor.Trace.ClTrace.WriteLine("CCallback.WaitForStop TimeOut !!!");
                        }
                    }
                }
            }
            Prironor.Trace.ClTrace.WriteLine("CCallback.WaitForStop TimeOut !!!");
            m_genericDevice.OnDeviceEvent = null;
        }
    }
    #endregion

    /// <summary>
    /// Watches a device just long enough to place one call to m_szTo and see it end. The owner
    /// calls Start; in "Login" mode the handler waits for an event with a null array, dials on a
    /// new thread, and tears down once the call is gone.
    /// </summary>
    public class CDorreNo
    {
        private GenericClass.CGenericDevice m_genericDevice;
        /// <summary>
        /// Shared device list from which this device is removed, keyed by m_Device, on teardown.
        /// </summary>
        private GenericClass.IGenericDeviceList m_devices;
        private string m_device;
        private string m_szTo;

        private string m_szMode;

        private bool m_bMonitor;
        private AutoResetEvent m_hEvent;
        private Thread m_hTimer;

        public CDorreNo(GenericClass.IGenericDeviceList devices, GenericClass.CGenericDevice genericDevice, string szTo)
        {
            m_devices = devices;
            m_genericDevice = genericDevice;
            m_device = m_genericDevice.m_Device;
            m_szTo = szTo;
            // "Login" marks that the dial has not happened yet; MakeCall clears it.
            m_szMode = "Login";
            m_genericDevice.OnDeviceEvent = new GenericClass.OnDeviceEventDelegate(Event);
            m_hEvent = new AutoResetEvent(false);
        }

        public void Event(GenericClass.CGenericCCo[] e)
        {
            if (e != null) Prironor.Trace.ClTrace.WriteLine("CDorreNo.Event ({0})", e.Length);

            // A null event array while still in "Login" mode triggers the dial on its own
            // background thread, so the handler returns without waiting for MakeCall.
            if ((m_szMode == "Login")
             && (e == null))
            {
                m_hTimer = new Thread(MakeCall);
                m_hTimer.IsBackground = true;
                m_hTimer.Start();
                return;
            }

            GenericClass.CGenericCCo[] ccos = m_genericDevice.genericCCos;
            if (ccos == null) return;

            // No calls left means the call has ended. The handler is detached first so this object
            // gets no further events, then monitoring stops and the device is dropped from the
            // list.
            if (ccos.Length == 0)
            {
                m_genericDevice.OnDeviceEvent = null;
                m_genericDevice.StopMonitor();
                m_devices.Remove(m_genericDevice.m_Device);
                return;
            }

            // A call waiting for digits whose first connection is held is also treated as finished
            // and torn down the same way.
            if (ccos[0].m_ccoState == TWS_Constants.ECCoState.EWaitingForDigit)
            {
                if (ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ESuspended)
                {
                    m_genericDevice.OnDeviceEvent = null;
                    m_genericDevice.StopMonitor();
                    m_devices.Remove(m_genericDevice.m_Device);
                    return;
                }
            }
            // A call in the ENull state likewise ends the monitoring.
            if (ccos[0].m_ccoState == TWS_Constants.ECCoState.ENull)
            {
                m_genericDevice.OnDeviceEvent = null;
                m_genericDevice.StopMonitor();
                m_devices.Remove(m_genericDevice.m_Device);
                return;
            }
        }
        /// <summary>
        /// Clears the mode before dialing, so a later null event falls through to the call-state
        /// checks instead of dialing again.
        /// </summary>
        public void MakeCall()
        {
            m_szMode = string.Empty;
            m_genericDevice.MakeCall(m_szTo);
        }

        public void StartMonitor()
        {
            m_genericDevice.StartMonitor(true);
        }

        /// <summary>
        /// Starts monitoring on a background thread so the caller is not blocked; the events it
        /// produces drive the rest through Event.
        /// </summary>
        public void Start()
        {
            m_hTimer = new Thread(StartMonitor);
            m_hTimer.IsBackground = true;
            m_hTimer.Start();
        }
    }

    #region CSingleStepTransfer
    /// <summary>
    /// Sends the device's current call to m_num2 by consulting and then joining the legs. The owner
    /// calls MakeSingleStepTransfer first. Once the consultation call is open, m_szMode is
    /// "SingleStep" and each event re-runs it until the legs are joined or a leg fails, when the
    /// handler is removed.
    /// </summary>
    public class CSingleStepTransfer
    {
        private GenericClass.CGenericDevice m_genericDevice;
        private string m_device;
        private string m_num1;
        private string m_num2;

        private string m_szMode;
        private bool m_b2Calls;
        private AutoResetEvent m_hEvent;
        private Thread m_hTimer;

        /// <summary>
        /// Milliseconds slept before each TransferCall, read from the parameter store for the
        /// device's domain; 100 is passed along with the key.
        /// </summary>
        private Int32 m_DelayOnTransfer;

        public CSingleStepTransfer(GenericClass.CGenericDevice genericDevice, string num2)
        {
            m_genericDevice = genericDevice;
            m_device = m_genericDevice.m_Device;
            m_num2 = num2;
            m_szMode = "";
            m_genericDevice.OnDeviceEvent = new GenericClass.OnDeviceEventDelegate(Event);
            m_hEvent = new AutoResetEvent(false);
            m_DelayOnTransfer = SelleNia.CContext.Controllers.Parameters.GetValue<Int32>("Synergie.TWS.Server.DelayOnTransfer", 100, genericDevice.m_domainGuid, "Manual");
        }

        public void Event(GenericClass.CGenericCCo[] e)
        {
            Prironor.Trace.ClTrace.WriteLine("CSingleStepTransfer.Event {0}", m_szMode);
            // Events are ignored until MakeSingleStepTransfer has opened the consultation call,
            // and again after it finishes.
            if (m_szMode == "SingleStep")
            {
                MakeSingleStepTransfer();
            }
        }

        /// <summary>
        /// Chooses the step from the current calls. One call with one initiated connection opens
        /// the consultation. For one call with two connections, the active one is passed first and
        /// the held one second; for example, connection 0 held and connection 1 active gives
        /// TransferCall(id of 1, id of 0). An active leg beside a failed one, or a single failed
        /// connection, ends the sequence without a transfer.
        /// </summary>
        public void MakeSingleStepTransfer()
        {
            GenericClass.CGenericCCo[] ccos = m_genericDevice.genericCCos;
            if (ccos == null) return;
            if (ccos.Length == 1)
            {
                if (ccos[0].m_Connections.Length == 1)
                {
                    Prironor.Trace.ClTrace.WriteLine("CSingleStepTransfer.MakeSingleStepTransfer m_Connections[0].m_currentState:{0}",
                        ccos[0].m_Connections[0].m_currentState);
                    if (ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EInitiated)
                    {
                        m_genericDevice.ConsultationCall(ccos[0].m_Connections[0].m_connectionId, m_num2,false);
                        m_szMode = "SingleStep";
                        return;
                    }
                    if (ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EFailed)
                    {
                        m_szMode = "";
                        m_genericDevice.OnDeviceEvent = null;
                        return;
                    }
                }
                else
                    if (ccos[0].m_Connections.Length == 2)
                    {
                        Prironor.Trace.ClTrace.WriteLine("CSingleStepTransfer.MakeSingleStepTransfer Connections[0].m_currentState:{0} Connections[1].m_currentState:{1}",
                              ccos[0].m_Connections[0].m_currentState, ccos[0].m_Connections[1].m_currentState);
                        // A held leg is transferred only when its m_NextActionCall is empty; with
                        // == on strings, null does not match.
                        if (ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EInService &&
                             ccos[0].m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ESuspended &&
                             ccos[0].m_Connections[1].m_NextActionCall == string.Empty)
                        {
                            Thread.Sleep(m_DelayOnTransfer);
                            m_genericDevice.TransferCall(ccos[0].m_Connections[0].m_connectionId, ccos[0].m_Connections[1].m_connectionId);
                            m_szMode = "";
                            m_genericDevice.OnDeviceEvent = null;
                            return;
                        }
                        if (ccos[0].m_Connections[1].m_currentState == TWS_Constants.EConnectionState.EInService &&
                             ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ESuspended &&
                             ccos[0].m_Connections[0].m_NextActionCall == string.Empty)
                        {
                            Thread.Sleep(m_DelayOnTransfer);
                            m_genericDevice.TransferCall(ccos[0].m_Connections[1].m_connectionId, ccos[0].m_Connections[0].m_connectionId);
                            m_szMode = "";
                            m_genericDevice.OnDeviceEvent = null;
                            return;
                        }
                        // If one leg failed while the other stays active, the sequence stops
                        // without touching the active leg.
                        if (ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EInService
                            && ccos[0].m_Connections[1].m_currentState == TWS_Constants.EConnectionState.EFailed)
                        {
                            m_szMode = "";
                            m_genericDevice.OnDeviceEvent = null;
                            return;
                        }
                        if (ccos[0].m_Connections[1].m_currentState == TWS_Constants.EConnectionState.EInService
                            && ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EFailed)
                        {
                            m_szMode = "";
                            m_genericDevice.OnDeviceEvent = null;
                            return;
                        }
                    }
            }
            // The two legs can also arrive as two calls with one connection each. The active leg's
            // id is passed first and the held leg's second.
            if (ccos.Length == 2)
            {
                if ((ccos[0] != null)
                    && (ccos[0].m_Connections[0] != null)
                    && (ccos[1] != null)
                    && (ccos[1].m_Connections[0] != null))
                {
                    Prironor.Trace.ClTrace.WriteLine("CSingleStepTransfer.MakeSingleStepTransfer Connections[0].m_currentState:{0} Connections[1].m_currentState:{1}",
                           ccos[0].m_Connections[0].m_currentState, ccos[1].m_Connections[0].m_currentState);
                    if (ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EInService &&
                         ccos[1].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ESuspended &&
                         ccos[1].m_Connections[0].m_NextActionCall == string.Empty)
                    {
                        Thread.Sleep(m_DelayOnTransfer);
                        m_genericDevice.TransferCall(ccos[0].m_Connections[0].m_connectionId, ccos[1].m_Connections[0].m_connectionId);
                        m_szMode = "";
                        m_genericDevice.OnDeviceEvent = null;
                        return;
                    }
                    if (ccos[1].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EInService &&
                         ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ESuspended &&
                         ccos[0].m_Connections[0].m_NextActionCall == string.Empty)
                    {
                        Thread.Sleep(m_DelayOnTransfer);
                        m_genericDevice.TransferCall(ccos[1].m_Connections[0].m_connectionId, ccos[0].m_Connections[0].m_connectionId);
                        m_szMode = "";
                        m_genericDevice.OnDeviceEvent = null;
                        return;
                    }
                    if (ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EInService
                        && ccos[1].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EFailed)
                    {
                        m_szMode = "";
                        m_genericDevice.OnDeviceEvent = null;
                        return;
                    }
                    if (ccos[1].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EInService
                        && ccos[0].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.EFailed)
                    {
                        m_szMode = "";
                        m_genericDevice.OnDeviceEvent = null;
                        return;
                    }
                }
                else
                    Prironor.Trace.ClTrace.WriteLine("CSingleStepTransfer.MakeSingleStepTransfer Connections is null !!!");
            }
        }
    }
    #endregion
}
