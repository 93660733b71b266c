/*
 * Restores CTI monitoring for a domain's CSTA devices, switches PDU and raw PDU tracing and syslog
 * output, places outgoing calls, and exposes the IGenericMonitor call-control operations of
 * CMonitor. RestoreMonitoredDevice reads the domain's contacts through CContext controllers and
 * starts each qualifying device through the base class's WebStartCTIMonitorUserOneDevice. It paces
 * those starts on m_evtServiceCx and on the PBX type of the first provider. The per-device methods
 * share the Devices collection, keyed by the device string, and the trace methods share the
 * bPduTrace, bRawPduTrace and m_pduDeviceToTrace flags. Every explicit IGenericMonitor member here
 * forwards its arguments unchanged to the CGenericMonitor implementation.
 */
#pragma warning disable 1591
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using Telvirex.TWS.GenericClass;
using TWS_Logger;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using System.Threading;
using System.Runtime.InteropServices;



namespace Telvirex.TWS.Server.CTI
{
  public partial class CMonitor : CGenericMonitor, IMonitor, IGenericMonitor
  {
    /// <summary>
    /// The type initializer creates s_monitorsLock once, before first use of the type, so every
    /// CMonitor instance shares the same lock object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static CMonitor() {
      s_monitorsLock = new object();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RestoreMonitoredDevice()
    {
      // Any exception logs through CLogger and the trace, then ends the whole restore, so contacts
      // after the failing one are not processed.
      try
      {
        // Counts successful starts that still need pacing; it returns to zero after each wait
        // below, so it never exceeds one when the wait runs.
        int cntStartMonitor = 0;
        Prironor.Trace.ClTrace.WriteLine(ES7OdgVMKvqE0RYQqU.
                             JbuKGcBXbIi5LXfgiB.
                             ukaTQhdGD9(0x11712), m_domain.Name);
        CContact[] contacts = CContext.
                              Controllers.
                              Contacts.
                              GetByDomain(m_domain.Guid, true);
        // The PBX type comes from the first entry of genericProvider only, and the loop breaks at
        // once; with no providers it stays GenericSip, which never triggers the extra sleep below.
        EPbxType pbxType = EPbxType.GenericSip;
        foreach (var fakeName in genericProvider.Keys) {
          pbxType = (genericProvider[fakeName] as CProvider).m_pbxType;
          break;
        }
        // A contact goes on to its devices only if it is enabled, has a Devices list, and either
        // shouldStartThisUser returns true or it has a presence whose ApplicationGuid equals the
        // TWF enum name.
        foreach (CContact contact in contacts)
        {
          // The stop check runs once per contact, so a stop request does not interrupt the devices
          // of the contact already being processed.
          if (m_Status == EServerStatus.Stopping) return;
          if (contact.UserInfos.Enabled == false) continue;
          bool shouldStart = shouldStartThisUser(contact.Guid);
          // Skipping here when there are no presences and no start request avoids the presence
          // lookup below on a null list.
          if (contact.Presences == null && !shouldStart) continue;
          if (contact.Devices == null) continue;
          CPresenceInfo presence = null;
          if (contact.Presences != null) {
            // FirstOrDefault leaves presence null when no TWF presence exists, which the next
            // check treats like having no presences.
            presence = contact.Presences.Where(delegate(CPresenceInfo info)
                            {
                              return info.ApplicationGuid ==
                                     ECTIApplicationType.TWF.ToString();
                            }).FirstOrDefault();
          }
          if (presence == null && !shouldStart) continue;
          foreach (CDevice device in contact.Devices)
          {
            // Only CSTA devices are started; a device with no SipConfiguration passes, while one
            // whose configuration is not monitored by the server is skipped.
            if (device.Protocole != EProtocol.CSTA) continue;
            if (device.SipConfiguration != null &&
                !device.SipConfiguration.IsMonitoredByServer) continue;
            // Only a SUCCESS result counts; a failed start adds no pacing wait before the next
            // device.
            if (base.WebStartCTIMonitorUserOneDevice(contact,
                                                     device) ==
               EError.SUCCESS)
            {
              cntStartMonitor++;
            }
            if (cntStartMonitor >= 1)
            {
              // After each successful start the loop waits up to 2000 ms for m_evtServiceCx, then
              // carries on whether or not it was signalled. For example, three started devices on
              // an ALU PBX take up to 3 × (2000 + 1500) = 10500 ms.
              m_evtServiceCx.WaitOne(2000,false);
              cntStartMonitor--;
              // ALU and AmeriaCentos add a fixed 1500 ms after the wait, on top of the up to 2 s
              // already spent.
              if (pbxType == EPbxType.ALU ||
                  pbxType == EPbxType.AmeriaCentos)
                Thread.Sleep(1500);
            }
          } //fin for device
        }//fin for contact
        Prironor.Trace.ClTrace.WriteLine(ES7OdgVMKvqE0RYQqU.
                            JbuKGcBXbIi5LXfgiB.
                            ukaTQhdGD9(0x11770), m_domain.Name);
      }
      catch (Exception er)
      {
        TWS_Logger.CLogger.Error(er, true);
        Prironor.Trace.ClTrace.WriteLine(ES7OdgVMKvqE0RYQqU.
                            JbuKGcBXbIi5LXfgiB.
                            ukaTQhdGD9(0x1167A), er.Message);
      }
    } //fin restoredevice

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveMonitoredDevice() { string cs = m_SerFileName;}

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AutoStartAllDevices()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TWS_StartPduTrace()
    {
      // Turns on PDU tracing and clears m_pduDeviceToTrace, so no single device is set.
      bPduTrace = true; m_pduDeviceToTrace = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TWS_StartPduTrace(string device)
    {
      bPduTrace = true;
      // An empty string and null both leave m_pduDeviceToTrace null; null because the else branch
      // assigns it as is. Any other value, such as "1234", is stored as given.
      if (device!=null && device==string.Empty) m_pduDeviceToTrace = null;
      else m_pduDeviceToTrace = device;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TWS_StopPduTrace()
    {
      // Only clears bPduTrace; m_pduDeviceToTrace keeps its last value until the next start call
      // resets it.
      bPduTrace = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TWS_StartRawPduTrace()
    {
      // The raw PDU flag is separate from bPduTrace, so both kinds of tracing can be on at once or
      // switched independently.
      bRawPduTrace = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TWS_StopRawPduTrace()
    {
      bRawPduTrace = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartSysLog(string Ip)
    {
      // The caller supplies only the address; the second argument is a fixed trace string.
      Prironor.Trace.ClTrace.StartSysLog(Ip,
                           ES7OdgVMKvqE0RYQqU.
                           JbuKGcBXbIi5LXfgiB.
                           ukaTQhdGD9(0x117CA));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StopSysLog()
    {
      Prironor.Trace.ClTrace.StopSysLog();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool HasIntercom(string intercom, string szDevice)
    {
      // Returns false when the lookup gives no device, as well as when the device has no entry for
      // this intercom key.
      Device device = (Device)Devices[szDevice];
      if (device != null && device.m_Intercoms.ContainsKey(intercom)) return true;
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Device GetDevice(string szDevice)
    {
      // The result is the Devices entry cast to Device, so it is null whenever the lookup gives
      // null.
      return (Device)Devices[szDevice];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Make2CallTransfer(string device, string num1, string num2)
    {
      // Returns 0 once a CCallback has been built for the found device and its Make2CallTransfer
      // has run, and -1 when the device lookup gives null; each call uses a new CCallback holding
      // both numbers.
      Device dev = (Device)Devices[device];
      if (dev != null)
      {
        CCallback callback = new CCallback(dev, num1, num2);
        callback.Make2CallTransfer();
        return 0;
      }
      else
      {
        return -1;
      }
    }

    /// <summary>
    /// This and the following explicit members are reached only through an IGenericMonitor
    /// reference; each returns the base result unchanged, so any change in behaviour belongs in
    /// CGenericMonitor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError IGenericMonitor.AlternateCall(string szActiveCall, string szActiveDev,
                                       string szHeldCall, string szHeldDev)
    {
      return base.AlternateCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError IGenericMonitor.AlternateCallActive(string szDevice)
    {
      return base.AlternateCallActive(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.AcceptOfferingCall(string szCall, string szDevice)
    {
      return base.AcceptOfferingCall(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.AcceptOfferingCallWithForwardInfo(string szCall, string szDevice, string szForwardNumber, int delay)
    {
      return base.AcceptOfferingCallWithForwardInfo(szCall, szDevice, szForwardNumber, delay);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.AnswerCall(string szCall, string szDevice)
    {
      return base.AnswerCall(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.AnswerCallQueued(string szDevice)
    {
      return base.AnswerCallQueued(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.AutoAnswerCallFrom(string szDevice, string szFrom)
    {
      return base.AutoAnswerCallFrom(szDevice, szFrom);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ClearConnectionActive(string szDevice)
    {
      return base.ClearConnectionActive(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ClearConnection(string szCall, string szDevice)
    {
      return base.ClearConnection(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ConferenceClearConnection(string szCall, string szDevice, string szOtherDevice)
    {
      return base.ConferenceClearConnection(szCall, szDevice, szOtherDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ConferenceCall(string szActiveCall, string szActiveDev,
                                         string szHeldCall, string szHeldDev)
    {
      return base.ConferenceCall(szActiveCall, szActiveDev, szHeldCall, szHeldDev);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ConferenceCallActive(string szDevice)
    {
      return base.ConferenceCallActive(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ConsultationCall(string szCall, string szDevice, string szTo)
    {
      return base.ConsultationCall(szCall, szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ConsultationCallActive(string szDevice, string szTo)
    {
      return base.ConsultationCallActive(szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.DivertCall(string szCall, string szDevice, string szTo)
    {
      return base.DivertCall(szCall, szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.DivertCallActive(string szDevice, string szTo)
    {
      return base.DivertCallActive(szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.DivertCallQueued(string szDevice, string szTo)
    {
      return base.DivertCallQueued(szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.IntrudeConnectionActive(string szDevice)
    {
      return base.IntrudeConnectionActive(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.IntrudeConnection(string szCall, string szDevice)
    {
      return base.IntrudeConnection(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.HoldCall(string szCall, string szDevice)
    {
      return base.HoldCall(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.HoldCallActive(string szDevice)
    {
      return base.HoldCallActive(szDevice);
    }

    /// <summary>
    /// Voicemail dialing and the voicemail number lookup further down take only the device and
    /// leave the number to the base implementation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.MakeCallTovmNumber(string szDevice)
    {
      return base.MakeCallTovmNumber(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.MakeCall(string szDevice, string szTo)
    {
      return base.MakeCall(szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.MakeCallWithID(string szDevice, string szTo, string id)
    {
      return base.MakeCallWithID(szDevice, szTo, id);
    }

    /// <summary>
    /// Bis returns an EError while GetBisNumber returns the number as a string, both taken from the
    /// base class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.Bis(string szDevice)
    {
      return base.Bis(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    string  IGenericMonitor.GetBisNumber(string szDevice)
    {
      return base.GetBisNumber(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.InterceptCall(string szDevice, string szTo)
    {
      return base.InterceptCall(szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ReconnectCall(string szCall, string szDevice)
    {
      return base.ReconnectCall(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ReconnectCallActive(string szDevice)
    {
      return base.ReconnectCallActive(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.RetrieveCall(string szCall, string szDevice)
    {
      return base.RetrieveCall(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.RetrieveCallHeld(string szDevice)
    {
      return base.RetrieveCallHeld(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.RejectOfferingCall(string szCall, string szDevice)
    {
      return base.RejectOfferingCall(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.SingleStepTransfer(string szCall, string szDevice, string szTo)
    {
      return base.SingleStepTransfer(szCall, szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.SingleStepTransferActive(string szDevice, string szTo)
    {
      return base.SingleStepTransferActive(szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.TransferCall(string szCall, string szDevice, string szHeldCall, string szHeldDevice)
    {
      return base.TransferCall(szCall, szDevice, szHeldCall, szHeldDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.TransferCallActive(string szDevice)
    {
      return base.TransferCallActive(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ParkCall(string szCall, string szDevice, string szTo)
    {
      return base.ParkCall(szCall, szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ParkCallActive(string szDevice, string szTo)
    {
      return base.ParkCallActive(szDevice, szTo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.SendFacility(string szDevice, string prefix, string szArg)
    {
      return base.SendFacility(szDevice, prefix, szArg);
    }

    /// <summary>
    /// The agent state is passed as the plain int p, and QueryAgentState below returns an int as
    /// well; neither is converted here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.SetAgentState(string szDevice, string agentID, int p)
    {
      return base.SetAgentState(szDevice, agentID, p);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.AgentLogin(string szDevice, string agentDevice, string agentID, string agentGroup, string password)
    {
      return base.AgentLogin(szDevice, agentDevice, agentID, agentGroup, password);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.AgentLogout(string szDevice, string agentID,string password)
    {
      return base.AgentLogout(szDevice, agentID, password);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.SnapshotDevice(string szDevice)
    {
      return base.SnapshotDevice(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.DivertCallFromQueue(string szCall, string szDevice, string szTo)
    {
      return base.DivertCallFromQueue(szCall, szDevice, szTo);
    }

    /// <summary>
    /// The out Id comes straight from the base call, so it is set whenever the base call returns,
    /// whatever the error code.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.QueryDevice(string szDevice, short intFeature, out long Id)
    {
      return base.QueryDevice(szDevice, intFeature, out Id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Database.CForwardInfo  IGenericMonitor.QueryDeviceForwardInfo(string szDevice)
    {
      return base.QueryDeviceForwardInfo(szDevice);
    }

    /// <summary>
    /// Feature and forward type are passed as shorts without any range check here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.SetForward(string szDevice, short intFeature, short intForwardType, string szForwardNum, out long Id)
    {
      return base.SetForward(szDevice, intFeature, intForwardType, szForwardNum, out Id);
    }

    /// <summary>
    /// Both forward-info objects go to the base call, and its returned CForwardInfo is passed back
    /// unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Database.CForwardInfo  IGenericMonitor.SetAllForwards(string szDevice, CForwardInfo fwdToDelete, TWS_Database.CForwardInfo fwdToSet)
    {
      return base.SetAllForwards(szDevice, fwdToDelete, fwdToSet);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ForwardUpdate(string szDevice)
    {
      return base.ForwardUpdate(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.SetMessageLight(string szDevice, bool bState)
    {
      return base.SetMessageLight(szDevice, bState);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    int  IGenericMonitor.QueryAgentState(string szDevice)
    {
      return base.QueryAgentState(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    string  IGenericMonitor.GetDevicevmNumber(string szDevice)
    {
      return base.GetDevicevmNumber(szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void  IGenericMonitor.WebClientSendUdpMessage(string szDevice, string szSender, string szMessage,  string App)
    {
      base.WebClientSendUdpMessage(szDevice, szSender, szMessage, App);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ActionSendDTMFCallActive(string szDevice, string szDTMF)
    {
      return base.ActionSendDTMFCallActive(szDevice, szDTMF);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.CallbackConnection(string szCall, string szDevice)
    {
      return base.CallbackConnection(szCall, szDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.CallbackConnectionActive(string szDevice)
    {
      return base.CallbackConnectionActive(szDevice);
    }

    /// <summary>
    /// The StartMonitor, StartMonitorOnly, StartAdminMonitor, StopMonitor and ResetMonitor members
    /// take an IGenericDevice rather than a device string and forward it to the base class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.StartMonitor(IGenericDevice device)
    {
      return base.StartMonitor(device);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.StartMonitorOnly(IGenericDevice device)
    {
      return base.StartMonitorOnly(device);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.StartAdminMonitor(IGenericDevice genericDevice, string pbxLinkGuid)
    {
      return base.StartAdminMonitor(genericDevice, pbxLinkGuid);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.StopMonitor(IGenericDevice device)
    {
      return base.StopMonitor(device);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.ResetMonitor(IGenericDevice genericDevice)
    {
      return base.ResetMonitor(genericDevice);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.WebStartCTIMonitor(string szApp, string szDevice)
    {
      return base.WebStartCTIMonitor(szApp, szDevice);
    }

    /// <summary>
    /// Starts monitoring from a token Guid rather than a device name, again through the base class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    TWS_Constants.EError  IGenericMonitor.WebStartCTIMonitorByToken(string szApp, string tokenGuid)
    {
      return base.WebStartCTIMonitorByToken(szApp, tokenGuid);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override TWS_Constants.EError OpenMakeCall(string device, string szTo)
    {
      Prironor.Trace.ClTrace.WriteLine(ES7OdgVMKvqE0RYQqU.
                           JbuKGcBXbIi5LXfgiB.ukaTQhdGD9(0x117EC), device);
      // A null or empty target is rejected before any device lookup or creation happens.
      if (string.IsNullOrEmpty(szTo)) return TWS_Constants.EError.ERR_INVALIDNUMBER;
      // Targets longer than 20 characters are traced and rejected; a 20-character number passes, a
      // 21-character one returns ERR_INVALIDNUMBER.
      if (szTo.Length > 20)
      {
        Prironor.Trace.ClTrace.WriteLine(ES7OdgVMKvqE0RYQqU.
                            JbuKGcBXbIi5LXfgiB.ukaTQhdGD9(0x1182A), device);
        return TWS_Constants.EError.ERR_INVALIDNUMBER;
      }
      Device pDevice = (Device)Devices[device];
      // A device already in Devices dials directly; otherwise a device is created for the domain
      // as an AllStation device with a new CGenericApplication, and the dial path then depends on
      // its PBX type.
      if (pDevice != null)
      {
        pDevice.MakeCall(szTo);
      }
      else
      {
        CGenericApplication application = new CGenericApplication(this, m_genericEventProvider);
        pDevice = (Device)Devices.createDevice(device, m_domain, EServiceDeviceType.AllStation, ref application);
        // PBX types not listed in either group reach no dialing branch.
        switch (pDevice.m_pbxType) 
        {
          case EPbxType.Alcatel:
          case EPbxType.GenericSip:
          case EPbxType.AmeriaAsterisk:
          case EPbxType.ALU:
          case EPbxType.OracleSip:
              { pDevice.MakeCall(szTo); break; }
          case EPbxType.AmeriaCentos:
          case EPbxType.Asterisk:
          case EPbxType.Avaya:
          case EPbxType.Cisco :
              {
                // These PBX types dial through CDorreNo, which is given the device collection as
                // well as the device.
                CDorreNo dorreNo = new CDorreNo(Devices,pDevice,szTo);
                dorreNo.Start();
                break;
              }
        } //fin switch
      } // fin else
      // SUCCESS is returned once the number passes both checks, whichever branch ran.
      return TWS_Constants.EError.SUCCESS;
    } //fin make call 
  }
#pragma warning restore 1591
}
