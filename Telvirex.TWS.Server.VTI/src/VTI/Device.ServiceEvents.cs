/*
 * Handles the monitoring events a Device receives and turns them into generic events, web client
 * notifications and updates to its own fields. Each public handler takes the device lock, writes a
 * trace line, and catches and logs its own exceptions so that a failing event does not escape to
 * the caller. onServiceCx and onServiceLib set or read m_LastError, so the connect status and the
 * web client error state depend on the order these events arrive in. The private helpers keep the
 * per-call tables p_genericCCos and p_genericConnections in step with TelCom status values, with
 * connections keyed by connection number plus CCo id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PopcV3.MODULEPOPC;
using Unigone.Asn1RT.Type;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server;
using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;
using TWS_Database;
using TWS_Interfaces;
using SelleNia;
using System.Linq;

namespace Telvirex.TWS.Server.VTI
{
    /*#####################DEVICE#############################*/
    public partial class Device : CGenericDevice, IDevice
    {
        /// <summary>
        /// Stores the incoming voice order and sends one generic event for it, chosen by its
        /// operation type: an RTP event for a command, a DTMF-to-play event, or a DTMF event. Any
        /// other operation type is stored but sends nothing.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        public void onVoiceOrder(VoiceOrdersArgument voiceOrder)
        {
            // The lock on the device serialises this handler with the other event handlers, which
            // also lock this instance and change the same device fields.
            lock (this)
            {
                ClTrace.WriteLine("[EVENT] : OnVoiceOrder", m_Device);

                try
                {

                    if (voiceOrder.OperationType != null)
                    {
                        // If m_voiceOrders has not been set up, the order is dropped silently and
                        // no event is sent.
                        if (m_voiceOrders != null)
                        {

                            m_voiceOrders.SetValue(voiceOrder);
                            m_lastEvent = 7;

                            OperationType operationType = voiceOrder.operationType();

                            if (operationType.IsVOCommand())
                            {
                                // The RTP event is built from the device's m_vo/m_distant fields
                                // rather than from voiceOrder, so those fields must already hold
                                // this order's values by the time this runs.
                                CGenericRTPEvent rtpEvent = new CGenericRTPEvent();
                                rtpEvent.setFromVTIVoiceOrder(this.m_voCommand, this.m_distantNetwork, this.m_distantRTPTsapId, this.m_distantRTCPTsapId, this.m_distantcodageType, this.m_distantcodageSubType, this.m_distantframesNumber, this.m_rtpPayloadType);
                                sendGenericEvent(rtpEvent);
                                // The web client receives its own voice order notification only
                                // for commands, not for the DTMF cases below.
                                WebClientSendVoiceOrderEvent();
                            }
                            else if (operationType.IsVODTMFtoPlay())
                            {
                                CGenericDTMFToPlay dtmfEvent = new CGenericDTMFToPlay();
                                dtmfEvent.dtmfEvent = this.m_voDTMFToPlay;
                                dtmfEvent.success = true;
                                sendGenericEvent(dtmfEvent);

                            }
                            else if (operationType.IsVOEventDTMF())
                            {
                                CGenericDTMFEvent dtmfEvent = new CGenericDTMFEvent();
                                dtmfEvent.dtmfEvent = this.m_voDTMFEvent;
                                dtmfEvent.success = true;
                                sendGenericEvent(dtmfEvent);
                            }

                            
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Logging the exception here keeps a malformed voice order from reaching the
                    // caller's event dispatch.
                    writeException(ex, "onVoiceOrder");
                }


            }


        }

        /// <summary>
        /// Processes a service connect. It refreshes the voicemail number and monitored set from
        /// the supplementary data, clears the contact's Init flag once monitoring has started, and
        /// always sends a heartbeat event to the web client, even when an earlier step failed
        /// inside the outer try.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        public void onServiceCx(ServiceCxArgument serviceCx)
        {
            ClTrace.WriteLine("[EVENT] : onServiceCx", m_Device, DateTime.Now.ToString(), m_LastError);

            lock (this)
            {
                ClTrace.WriteLine("[EVENT] Device service is not LIBRARY_APPLICATION for Device [{0}] time: [{1}]", m_Device, DateTime.Now.ToString());

                try
                {
                    // When supplementary data is present, m_vmNumber is reset to null first, so a
                    // connect without a voicemail number clears any value left from an earlier
                    // connect. Without supplementary data the earlier value is kept.
                    if (serviceCx.HasSupplementaryDatas())
                    {
                        this.m_vmNumber = null;
                        if (serviceCx.supplementaryDatas().VmNumber != null)
                        {
                            if (serviceCx.supplementaryDatas().vmNumber().IsInternalNumber())
                            {
                                // An internal number holds its bytes directly, while an external
                                // number holds them in its digits field. Both are turned into the
                                // same string form.
                                byte[] vmNumBin = (byte[])serviceCx.supplementaryDatas().vmNumber().internalNumber().ByteArrayValue;


                                string vmNum;
                                ToolsBox.ByteToString(out vmNum, ref vmNumBin);
                                this.m_vmNumber = vmNum;

                            }
                            else if (serviceCx.supplementaryDatas().vmNumber().IsExternalNumber())
                            {
                                byte[] vmNumBin = (byte[])serviceCx.supplementaryDatas().vmNumber().externalNumber().digits().ByteArrayValue;

                                string vmNum;
                                ToolsBox.ByteToString(out vmNum, ref vmNumBin);
                                this.m_vmNumber = vmNum;

                            }


                        }

                        if (serviceCx.supplementaryDatas().HasMonitoringData())
                        {
                            // With the SIP display layout flag set, the monitored set is moved up
                            // by 100 and its text becomes the device type name. For example, a
                            // monitored set of 5 becomes 105 and m_DeviceTypeName becomes "105".
                            m_monitorSet = serviceCx.supplementaryDatas().monitoringData().monitoredSet().IntValue;
                            if ((m_genericApplication.m_genericMonitor as CMonitor).m_sipDisplayLayout)
                            {
                                m_monitorSet += 100;
                            }
                            m_DeviceTypeName = m_monitorSet.ToString();
                        }


                    }
               
                    // The contact lookup only runs when m_LastError has already been set to
                    // something other than UNKNOW.
                    if (m_LastError != EServerError.UNKNOW)
                    {
                        // This inner try keeps a database failure from skipping the heartbeat
                        // event sent after it.
                        try
                        {
                            CContact contact = null;
                            var contactQuery = CContext.Database.Queryable<CContact>();
                            var linqContactQuery = contactQuery.Where(x => x.Guid == this.m_UserGuid);

                            // Contacts are matched on the device user's guid, and only the first
                            // match is used. When no contact is found, the step is skipped.
                            contact = linqContactQuery.FirstOrDefault();

                            if (contact != null && contact.UserInfos.Init == true)
                            {
                                ClTrace.WriteLine("[EVENT] : onServiceCx  Device {0} Monitoring started : {1}",m_Device ,contact.UserInfos.Init);
                                // The Init flag is cleared in memory on the loaded contact, so the
                                // trace above is written only the first time monitoring is seen as
                                // started.
                                contact.UserInfos.Init = false;
                            }

                         }
                        catch (Exception ex)
                        {
                            writeException(ex, " -> Monitored Contact ");
                        }
                    }

                    // The heartbeat is sent after the contact step, whatever happened in the
                    // supplementary-data handling.
                    WebClientSendServerErrorEvent(EServerError.WEBSERVICE_HEARTBEAT);
                }
                catch (Exception ex)
                {
                    writeException(ex, "onServiceCx");
                }
            }

        }

        /// <summary>
        /// Maps the service release status to a web client error event and, in most branches, to a
        /// new m_LastError value, which onServiceCx later reads.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        public void onServiceLib(ServiceLibArgument serviceLib)
        {
            lock (this)
            {

                ClTrace.WriteLine("[EVENT] : onServiceLib - device:{0} status:{1}", m_Device, serviceLib.serviceLibStatus().IntValue);

                try
                {

                    // The monitoring-stop case sends RESOURCE_FREED and leaves m_LastError as it
                    // was.
                    if (serviceLib.serviceLibStatus().IntValue == (int)ServiceLibStatus.MonitoringStop)
                    {
                        // the client should disconnect
                        WebClientSendServerErrorEvent(EServerError.RESOURCE_FREED);
                    }
                    else if (serviceLib.serviceLibStatus().IntValue == (int)ServiceLibStatus.LoginError)
                    {
                        // On a login error, the web client is told WEBSERVICE_ERROR while
                        // m_LastError is set to a different value, REQUEST_BUILD_ERROR.
                        ClTrace.WriteLine("[EVENT] : onServiceLib - device:{0} status:{1}", m_Device, ((int)ServiceLibStatus.LoginError).ToString());
                        WebClientSendServerErrorEvent(EServerError.WEBSERVICE_ERROR);
                        m_LastError = EServerError.REQUEST_BUILD_ERROR;

                    }
                    else if (serviceLib.serviceLibStatus().IntValue == (int)ServiceLibStatus.UnknownDomainID && m_DeviceType == EServiceDeviceType.APPLICATION)
                    {
                        // UnknownDomainID is handled here only for APPLICATION devices. For any
                        // other device type this status falls through to the final else branch.
                        ClTrace.WriteLine("[EVENT] : onServiceLib - device:{0} status:{1}", m_Device, serviceLib.serviceLibStatus().IntValue);

                        // An APPLICATION device whose SIP configuration is monitored by the server
                        // gets no error event or error state from UnknownDomainID. A missing
                        // device or missing SIP configuration counts as not monitored.
                        if (m_DeviceType == EServiceDeviceType.APPLICATION && (m_CDevice == null || m_CDevice.SipConfiguration == null || !m_CDevice.SipConfiguration.IsMonitoredByServer))
                        {
                            WebClientSendServerErrorEvent(EServerError.WEBSERVICE_ERROR);
                            m_LastError = EServerError.WEBSERVICE_ERROR;
                        }

                    }
                    else {
                        // Every other status is treated as a service error. Subscribers to
                        // OnDeviceEvent are then invoked with a null argument.
                        WebClientSendServerErrorEvent(EServerError.WEBSERVICE_ERROR);
                        m_LastError = EServerError.WEBSERVICE_ERROR;
                        if (OnDeviceEvent != null)
                        {
                            OnDeviceEvent(null);
                        }
                    }

                }
                catch (Exception ex)
                {
                    writeException(ex, "onServiceLib");
                }
            }
        }

        /// <summary>
        /// Applies a server facility update. It refreshes the voicemail count and may notify the
        /// user, sends a forward event, and updates the agent state. Only the first facility in the
        /// list is read.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        public void onServerArgument(ServerArgument server)
        {
            ClTrace.WriteLine("[EVENT] : onServerArgument - device:{0} now: {1}", m_Device, DateTime.Now.ToString());
            lock (this)
            {
                ClTrace.WriteLine("[EVENT] : onServerArgument - device:{0} now: {1}", m_Device, DateTime.Now.ToString());

                try
                {


                    if (server.ServerFacilityList != null)
                    {

                        ServerFacility facility = server.serverFacilityList().Get(0);
                        if (facility.Facility != null)
                        {
                            // MAJ VM
                            if (facility.facility().MWIInfo != null)
                            {
                                if (facility.Facility.MWIInfo.ControllingUserNr != null)
                                {
                                    // The voicemail branch only runs when the message count
                                    // differs from the stored one, so repeated reports of the same
                                    // count neither log nor notify.
                                    if (this.m_vmNumberOfMessage != facility.facility().mWIInfo().numberOfMessages().IntValue)
                                    {
                                        this.m_vmNumberOfMessage = facility.facility().mWIInfo().numberOfMessages().IntValue;
                                        string log = "[EVENT] : MWIInfo voice_message number arrival : ";
                                        log += " " + m_vmNumberOfMessage + "  message(s) ";

                                        // While m_VMTWSFIRST is set, the new count is stored but
                                        // no notification is sent.
                                        if (!this.m_VMTWSFIRST)
                                        {
                                            CNotification notification = new CNotification();
                                            notification.Acls = new List<string>();
                                            notification.Acls.Add(m_UserGuid);
                                            notification.ActionType = EActionType.SIP_VOICEMAIL;
                                            notification.CreatedAt = DateTime.Now;
                                            // The notification guid is built only from the user
                                            // guid, so every voicemail notification for one user
                                            // has the same id.
                                            notification.NotifGuid = "_VoiceMail_" + m_UserGuid;
                                            notification.OwnerGuid = m_UserGuid;
                                            notification.Parameter = "";
                                            // A count of exactly one uses the fixed voicemail
                                            // summary text. Any other count, including zero, uses
                                            // the number itself, so 3 messages gives the summary
                                            // "3".
                                            if (m_vmNumberOfMessage == 1)
                                            {
                                                notification.Summary = CTWSValue.CLIENT_OVERVIEW_VOICEMAIL;
                                            }
                                            else
                                            {
                                                notification.Summary = this.m_vmNumberOfMessage.ToString();
                                            }

                                            CContext.Controllers.Notifications.SendNotification(notification, true);

                                        }

                                    }

                                }
                            }
                            // MAJ Forward
                            if (facility.facility().ForwardInfo != null)
                            {
                                // The forward event always reports immediate forwarding as
                                // activated. The content of ForwardInfo is not read, only whether
                                // it is present.
                                CGenericForwardEvent forward = new CGenericForwardEvent();
                                forward.ForwardInfo = new CForwardInfo();
                                forward.ForwardInfo.Imm = "immediateActivated";
                                sendGenericEvent(forward);
                            }
                            
                            if (facility.facility().GroupInfo != null)
                            {
                                // MAJ Agent State 
                                m_agentState = facility.facility().groupInfo().groupStatus().IntValue;
                                // The agent event is sent after m_agentState is stored, so the web
                                // client sees the new group status.
                                WebClientSendAgentEvent();
                            }

                        }

                    }

                }

                catch (Exception ex)
                {
                    writeException(ex, "onServerArgument");
                }
            }

        }

        /// <summary>
        /// Turns the TelCom status into a CCo state. Setmute counts as OUTGOING, dialling and
        /// inter-digit timeout count as ALERTING, and any status not listed returns IDLE, the same
        /// as stopped.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        TWS_Constants.ECCoState getCCoState(ref TelComArgument telCom)
        {
            TWS_Constants.ECCoState ccoState = TWS_Constants.ECCoState.IDLE;

            switch (telCom.telComStatus().IntValue)
            {
                case (int)CcStatus.incoming:
                ccoState = TWS_Constants.ECCoState.INCOMMING; break;
                case (int)CcStatus.outgoing:
                case (int)CcStatus.setmute:
                ccoState = TWS_Constants.ECCoState.OUTGOING; break;
                case (int)CcStatus.dialling:
                case (int)CcStatus.interdigitTmo:
                ccoState = TWS_Constants.ECCoState.ALERTING; break;
                case (int)CcStatus.stopped:
                ccoState = TWS_Constants.ECCoState.IDLE; break;
                case (int)CcStatus.active:
                case (int)CcStatus.PRIconnected:
                ccoState = TWS_Constants.ECCoState.CONNECTED; break;
            }
            return ccoState;
        }

        /// <summary>
        /// Turns the TelCom type into a CCo type. Incoming, outgoing and conference are mapped, and
        /// any other value returns UNKNOW.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        TWS_Constants.ECCoType getCCoType(ref TelComArgument telCom)
        {
            TWS_Constants.ECCoType ccoType = TWS_Constants.ECCoType.UNKNOW;

            switch (telCom.telComType().IntValue)
            {
                case (int)TelComType.incoming:
                    ccoType = TWS_Constants.ECCoType.INCOMMING; break;
                case (int)TelComType.outgoing:
                    ccoType = TWS_Constants.ECCoType.OUTGOING; break;
                case (int)TelComType.conference:
                    ccoType = TWS_Constants.ECCoType.CONFERENCE; break;
            }
            return ccoType;
        }

        /// <summary>
        /// Copies the CCo reference and the mapped state and type onto cco while holding cco's
        /// lock, so a reader that also locks cco sees all three fields from the same update.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        void updateCCo(ref TelComArgument telCom, ref CGenericCCo cco)
        {
            lock (cco)
            {
                cco.m_ccoId = telCom.refCCO().PrintableValue;
                cco.m_ccoState = getCCoState(ref telCom);
                cco.m_ccoType = getCCoType(ref telCom);
            }
        }

        /// <summary>
        /// Rebuilds cco.m_Connections from the table entries keyed by the connection number plus
        /// the CCo id. For CCo id "42", the keys are "Connection142" and "Connection242". When no
        /// connection is counted, the CCo is removed from p_genericCCos.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        void updateCCoConnections(ref CGenericCCo cco)
        {
            lock (cco)
            {
                int nbConnection = 0;
                CGenericConnection[] connection = new CGenericConnection[2];
                // The first connection is read without checking that the key exists and is counted
                // only when its state is not IDLE.
                connection[0] = (CGenericConnection)p_genericConnections[EConnectionNumber.Connection1.ToString() + cco.m_ccoId];
                if (connection[0] != null)
                {
                    if (connection[0].m_currentState != EConnectionState.IDLE)
                    {
                        nbConnection++;
                    }
                }

                // The second connection is counted whenever it exists and is not null, whatever
                // its state.
                if (p_genericConnections.ContainsKey(EConnectionNumber.Connection2.ToString() + cco.m_ccoId))
                {
                    connection[1] = (CGenericConnection)p_genericConnections[EConnectionNumber.Connection2.ToString() + cco.m_ccoId];
                    if (connection[1] != null)
                    {
                        nbConnection++;
                    }
                }

                cco.m_Connections = new CGenericConnection[nbConnection];

                int j = 0;
                // The loop copies connections using the same rules as the counting above: index 0
                // must not be IDLE, and index 1 only needs to be non-null. The array is sized by
                // the count, so the two must stay in step.
                for (int i = 0; i < connection.Length && j < nbConnection; i++)
                {
                    if (connection[i] != null && (i == 1 || connection[i].m_currentState != EConnectionState.IDLE))
                    {
                        cco.m_Connections[j++] = connection[i];
                    }
                }

                // A CCo whose only connection is idle, or which has no connections at all, is
                // dropped from the CCo table, although cco itself is still returned through the
                // ref parameter.
                if (nbConnection == 0)
                {
                    p_genericCCos.Remove(cco.m_ccoId);
                }
            }
        }

        /// <summary>
        /// Returns the connection stored under connectionId, or null when there is none, so callers
        /// must check for null.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        CGenericConnection getConnection(string connectionId)
        {

            CGenericConnection gc = null;
            if (p_genericConnections.ContainsKey(connectionId))
            {
                gc = (CGenericConnection)p_genericConnections[connectionId];
            }
            return gc;
        }

        /// <summary>
        /// Gets or creates the connection for connectionId and then always updates it from com and
        /// com2. A new entry copies the device, domain and monitored set values that the device
        /// holds at the moment of creation.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        CGenericConnection updateConnection(string connectionId, Com com, Com com2)
        {
            CGenericConnection gc = null;
            if (!p_genericConnections.ContainsKey(connectionId))
            {
                gc = new CGenericConnection(m_domainGuid, m_UserGuid, connectionId);
                gc.m_connectionId = connectionId;
                gc.m_deviceNumber = m_Device;
                gc.m_domainGuid = m_domainGuid;
                gc.m_domainName = m_domainName;
                gc.m_monitorSet = m_monitorSet;
                // The entry is added to the table before updateConnectionInfo runs, so later
                // lookups find it even if that update throws.
                p_genericConnections.Add(connectionId, gc);
            }
            else
            {
                gc = (CGenericConnection)p_genericConnections[connectionId];
            }

            updateConnectionInfo(com, com2, ref gc, false);

            return gc;
        }


        /// <summary>
        /// Works like the three-argument overload but only creates a connection when canCreate is
        /// true. Otherwise it returns null for an unknown id.
        /// </summary>
        [MethodImpl(
        MethodImplOptions.NoInlining)]
        CGenericConnection updateConnection(string connectionId, Com com, Com com2, bool canCreate)
        {
            CGenericConnection gc = null;
            if (!p_genericConnections.ContainsKey(connectionId))
            {
                // A newly created connection is returned without calling updateConnectionInfo.
                // Only an entry that already existed is updated from com and com2 here.
                if (canCreate)
                {
                    gc = new CGenericConnection(m_domainGuid, m_UserGuid, connectionId);
                    gc.m_connectionId = connectionId;
                    gc.m_deviceNumber = m_Device;
                    gc.m_domainGuid = m_domainGuid;
                    gc.m_domainName = m_domainName;
                    gc.m_monitorSet = m_monitorSet;
                    p_genericConnections.Add(connectionId, gc);
                }
            }
            else
            {
                gc = (CGenericConnection)p_genericConnections[connectionId];
                updateConnectionInfo(com, com2, ref gc, false);
                // mise à jour de la connexion

            }

          

            // The result is null when the id is unknown and canCreate is false, so callers must
            // check for null.
            return gc;
        }

    }

 
}
