/*
 * Builds and keeps the speaker list of a call connection and raises the completed event when the
 * name service is on. Queue and call-log work is handed to the application's monitor queues rather
 * than done inline. It also sends voice-order XML over UDP to the registered web clients. It
 * declares the full set of virtual call-control operations, which in this base class do nothing or
 * report ERR_CM_NOT_SUPPORTED, so each PBX-specific subclass overrides only what its switch
 * supports. The speaker code reads and writes the connection's m_speakers list, its redirect
 * fields and its save flag, so the order of its steps matters.
 */
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;
using System;
using System.Collections;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {

        /// <summary>
        /// Fills genericConnexion.m_speakers with the source, forwarded and redirected contacts,
        /// then sends an event to every entry of genericCCos. It also appends a state speaker when
        /// the state changed, and saves the connection on its first speaker. It does nothing for a
        /// null connection, when the name service is disabled, or when hasSpearkerToUpdate reports
        /// nothing pending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void updateConversationSpeakers(CGenericConnection genericConnexion)
        {

            if (genericConnexion == null)
                return;
            
            if (isNameServiceEnable == false) // Name Service pas activé, on s'occupe pas des speakers
                return;

            CLogger.Info("===========================", new object[] { });
            CLogger.Info("updateConversationSpeakers {0}, {1}", genericConnexion.m_deviceNumber, genericConnexion.hasSpearkerToUpdate());
            CLogger.Info("===========================", new object[] { });

            if (genericConnexion.hasSpearkerToUpdate() == false)
                return;
           
            // A connection whose user guid and queue guid are the same non-empty string is the
            // queue itself. Its speakers are left to updateQueueConversationSpeakers, so it
            // returns here before touching the list.
            if((genericConnexion.m_queueGuid != null) && (genericConnexion.m_queueGuid != string.Empty) && (genericConnexion.m_userGuid != null) && (genericConnexion.m_userGuid != string.Empty) && (genericConnexion.m_userGuid == genericConnexion.m_queueGuid))
                return;

            // Correction pour empêcher dans certains cas le thread de faire des modifications sur les connexions avant qu'elle soient encore sauvegardées
            isNameServiceAsync = false;

            // The whole speaker-building block needs a non-empty user guid. Without one, only the
            // state-change step and the save at the end can still run.
            if ((genericConnexion.m_userGuid != null) && (genericConnexion.m_userGuid != string.Empty))
            {
                // Copied into a local because the monitor's queue method takes the device by ref,
                // and `this` cannot be passed by ref in a class.
                CGenericDevice genericDevice = this;

                if (isNameServiceEnable == true)
                {
                    if (isNameServiceAsync == true)
                    {
                        // The connection is queued on the monitor for later processing instead of
                        // having its speakers built inline.
                        m_genericApplication.m_genericMonitor.addConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
                    }
                    else
                    {
                        if (genericConnexion.m_Users[0].m_publicUserNumber == "000411")
                            CLogger.Info("", new object[] { });

                        // Called before any speaker is read from the connection, so the reads
                        // below see whatever it updates.
                        CGenericConnection.updateSpeakerInfo(genericConnexion);

                        // La source (pour les appels interne)
                        if (genericConnexion.getGenericSpeaker(0) != null)
                        {
                            // A null result from getSpeakerFromContact is skipped. The list
                            // therefore gets no null entries from this block, and the order of
                            // appends is source, then forwarded, then redirected.
                            var s = CGenericConnection.getSpeakerFromContact(genericConnexion.getGenericSpeaker(0), genericConnexion);
                            if (s != null)
                                genericConnexion.m_speakers.Add(s);
                        }

                        // Gestion du renvoi instantané (redirigé puis transféré ensuite) sur cudatel / cisco / avaya
                        if (genericConnexion.genericForwardedUser != null)
                        {
                            // The forwarded contact is tagged ESpeakerCause_Forward so receivers
                            // can tell it apart from the source speaker.
                            var s = CGenericConnection.getSpeakerFromContact(genericConnexion.genericForwardedUser, genericConnexion);
                            if (s != null)
                            {
                                s.Cause = TWS_Constants.ESpeakerCause.ESpeakerCause_Forward;
                                genericConnexion.m_speakers.Add(s);
                            }
                        }

                        // Gestion du renvoi instantané (redirigé puis transféré ensuite) sur cudatel / cisco / avaya
                        if (genericConnexion.genericLastRedirectedUser != null)
                        {
                            // Si le redirigé et de transféré sont les mêmes, on met pas le redirigé (sur cudatel)
                            if ((genericConnexion.genericForwardedUser != null) && (genericConnexion.genericLastRedirectedUser != null) && (genericConnexion.genericForwardedUser == genericConnexion.genericLastRedirectedUser))
                            {
                                // When forward and redirect point to the same contact, only the
                                // forward speaker is kept. The redirect field is cleared on the
                                // connection itself, so the duplicate does not come back on the
                                // next update. Example: forwarded = A and redirected = A gives one
                                // Forward speaker for A, and genericLastRedirectedUser becomes
                                // null.
                                genericConnexion.genericLastRedirectedUser = null;
                            }
                            else
                            {
                                //Else => On ajoute le redirigé
                                var s = CGenericConnection.getSpeakerFromContact(genericConnexion.genericLastRedirectedUser, genericConnexion);
                                if (s != null)
                                {
                                    // A redirect that differs from the forward gets its own
                                    // speaker tagged ESpeakerCause_Redirection, after the forward
                                    // entry.
                                    s.Cause = TWS_Constants.ESpeakerCause.ESpeakerCause_Redirection;
                                    genericConnexion.m_speakers.Add(s);
                                }
                            }
                        }

                        // Si des speakers son trouvé, on envoi sur WSB
                        if (genericConnexion.m_speakers.Count >= 1)
                        {
                            // The reason stays Complete after sending in this branch. The
                            // no-speaker branch below resets it to Normal instead.
                            genericConnexion.m_eventReason = TWS_Constants.EEventReason.EEventReason_Complete;
                            // A snapshot of genericCCos is taken once. An empty array means no
                            // event is sent, although the speakers have already been added.
                            CGenericCCo[] cCos = genericCCos;
                            if (cCos.Length != 0)
                            {
                                sendGenericEvent(cCos);
                            }
                        }
                        else // Send no speaker for incoming call
                        {
                            // With no speakers found, only incoming calls still get a Complete
                            // event, so their receivers learn that no caller was identified.
                            // Outgoing calls with an empty list send nothing.
                            if (genericConnexion.m_connectionDirection == TWS_Constants.EConnectionDirection.EConnectionDirection_IN)
                            {
                                genericConnexion.m_eventReason = TWS_Constants.EEventReason.EEventReason_Complete;
                                CGenericCCo[] cCos = genericCCos;
                                if (cCos.Length != 0)
                                {
                                    sendGenericEvent(cCos);
                                }
                                // The reason goes back to Normal right after sending, so later
                                // events on this connection are not marked Complete.
                                genericConnexion.m_eventReason = TWS_Constants.EEventReason.EEventReason_Normal;
                            }
                        }
                    }
                }
            }

            // This step runs whether or not the name-service block above added speakers. It fires
            // when the state has changed since the last update, and always for the one PBX type
            // named here.
            if (genericConnexion.m_currentState != genericConnexion.m_lastState || m_pbxType == TWS_Constants.EPbxType.EPbxType_AsteriskSipPresence)
            {
                var s = CGenericConnection.getSpeakerFromContact(genericConnexion.getGenericSpeaker(0), genericConnexion);
                if (s != null)
                {
                    // Appends only when the list is empty or the new speaker differs from the last
                    // entry in Cause or PersonGuid. Example: the last entry is (Forward, P1) and
                    // the new one is (Forward, P1), so it is skipped. If the new one is (None,
                    // P1), the Cause differs and it is appended.
                    if ((genericConnexion.m_speakers.Count == 0) || (((genericConnexion.m_speakers[genericConnexion.m_speakers.Count - 1].Cause != s.Cause) || (genericConnexion.m_speakers[genericConnexion.m_speakers.Count - 1].PersonGuid != s.PersonGuid))))
                    {
                        genericConnexion.m_speakers.Add(s);
                    }
                }
            }


            // Saves only when the first speaker exists and the connection is not already flagged
            // saved. This is the point the earlier synchronous setting waits for before other
            // threads change the connection.
            if ((genericConnexion.m_speakers.Count >= 1) && (genericConnexion.m_speakers[0] != null) && genericConnexion.m_IsSaved == false)
                CGenericConnection.save(genericConnexion, false);
        }

        /// <summary>
        /// Queues a queue connection on the monitor for speaker processing. Unlike
        /// updateConversationSpeakers, it does not look at the name-service flag. It does nothing
        /// for a null connection, when no speaker update is pending, or when the queue guid is
        /// empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void updateQueueConversationSpeakers(CGenericConnection genericConnexion)
        {
            if (genericConnexion == null)
                return;

            if (genericConnexion.hasSpearkerToUpdate() == false)
                return;

            if ((genericConnexion.m_queueGuid != null) && (genericConnexion.m_queueGuid != string.Empty)) // Si c'est une queue, on met à jour les speakers de la queue
            {
                // Local copy so the device can be passed by ref to the monitor.
                CGenericDevice genericDevice = this;

                m_genericApplication.m_genericMonitor.addQueueConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
            }
        }

        /// <summary>
        /// Hands the connection to the monitor's call-log queue only when the name service is
        /// enabled and the user guid is non-empty. The connection must not be null, because its
        /// field is read before any other check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void updateConverssationCallLog(CGenericConnection genericConnexion)
        {
            if (genericConnexion.m_userGuid != null && isNameServiceEnable == true && genericConnexion.m_userGuid != string.Empty)
            {
                m_genericApplication.m_genericMonitor.addConversationInCallLogQueue(genericConnexion);
            }
        }

        #region WEB CLIENTS

        /// <summary>
        /// Sends the voice-order XML to each registered web client whose type is one of the four
        /// listed. One UdpClient serves every send and is closed in finally, even when the loop
        /// stops early.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WebClientSendVoiceOrderEvent()
        {
            UdpClient udpClient = new UdpClient();
            try
            {
                // m_WebClients is enumerated as DictionaryEntry values. Changing it from another
                // thread during the loop would make the enumerator throw, and the outer catch
                // would then end the loop.
                foreach (DictionaryEntry de in m_WebClients)
                {
                    // Each entry's value must be a CGenericWebClient. Any other value makes the
                    // cast throw, and the outer catch then stops delivery to the remaining
                    // clients.
                    CGenericWebClient cli = (CGenericWebClient)de.Value;
                    if (! cli.m_IP.Address.Equals(0L))
                    {
                        CLogger.Info("WebClientQueueForResultManager> Dev {0}, SendVoiceOrderEvent, AP:{1}, Port:{2}, IP:{0}", m_Device, cli.m_IP, cli.m_Port);
                        // Only these four client types get the voice-order event. Clients of any
                        // other type are passed over without a message.
                        if (cli.m_ClientType == TWS_Constants.EClientType.EClientType_IMS
                            || cli.m_ClientType == TWS_Constants.EClientType.EClientType_Web
                            || cli.m_ClientType == TWS_Constants.EClientType.EClientType_Sip
                            || cli.m_ClientType == TWS_Constants.EClientType.EClientType_SipMonitorDTMF)
                        {
                            // The XML is built per client from its application name, because
                            // different client applications can receive different content.
                            string strXML = getXMLVoiceOrderEvent(cli.m_App);
                            if (cli.m_EPVoice != null)
                            {
                                // Get the Address of the Client and Port For the Message transfer
                                byte[] SendMessage = Encoding.ASCII.GetBytes(strXML);
                                // The inner try limits a send failure to that one client: it is
                                // logged and the loop moves on. An error outside it, such as
                                // GetBytes throwing on a null XML string, reaches the outer catch
                                // and ends the loop.
                                try
                                {

                                    udpClient.Send(SendMessage, SendMessage.Length, cli.m_EPVoice);

                                }
                                catch (Exception eInsertPlayVoices)
                                {
                                    writeException(eInsertPlayVoices, "Error sending message to Web Client");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "WebClientSendVoiceOrderEvent> Exception!");

            }
            finally
            {
                udpClient.Close();
            }
        }

        /// <summary>
        /// DTMF counterpart of WebClientSendVoiceOrderEvent. It does not filter by client type, and
        /// it checks m_EPVoice before building the XML, so a client without a voice endpoint costs
        /// no XML build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WebClientSendVoiceOrderDTMFEvent()
        {
            UdpClient udpClient = new UdpClient();
            try
            {
                foreach (DictionaryEntry de in m_WebClients)
                {
                    CGenericWebClient cli = (CGenericWebClient)de.Value;
                    if (!cli.m_IP.Address.Equals(0L) && cli.m_EPVoice != null)
                    {

                        // The base getXMLVoiceOrderDTMFEvent returns null, and
                        // Encoding.ASCII.GetBytes throws on null. In this base class the outer
                        // catch then ends the loop, so a subclass must override the builder for
                        // anything to be sent.
                        string strXML = getXMLVoiceOrderDTMFEvent(cli.m_App);
                        byte[] SendMessage = Encoding.ASCII.GetBytes(strXML);
                        CLogger.Info("WebClientQueueForResultManager> WebClientSendVoiceOrderDtmfEvent: Dev {0}, SendVoiceOrderEvent, IP:{1}, Port:{2}", m_Device, cli.m_EPVoice.Address, cli.m_EPVoice.Port);

                        // A failed send is logged for that client only, and the remaining clients
                        // are still tried.
                        try
                        {
                            udpClient.Send(SendMessage, SendMessage.Length, cli.m_EPVoice);
                        }
                        catch (Exception eInsertPlayVoices)
                        {
                            writeException(eInsertPlayVoices, "Error sending message to Web Client");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                writeException(ex, "Error sending message to Web Client");
            }
            finally
            {
                udpClient.Close();
            }
        }
        /// <summary>
        /// Hook returning the voice-order XML for a client application. The base returns null, so
        /// the sender above sends nothing until a subclass supplies the XML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getXMLVoiceOrderEvent(string App)
        {
            return null;
        }
        /// <summary>
        /// DTMF counterpart of getXMLVoiceOrderEvent, with the same null default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getXMLVoiceOrderDTMFEvent(string App)
        {
            return null;
        }

        #endregion

        #region callControls

        /// <summary>
        /// The monitor lifecycle hooks (start, start-only, VoIP start, stop, provider change and
        /// reset) are empty here. Calling them on a device whose subclass does not override them
        /// has no effect and reports nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void StartMonitor(bool allwaysSend)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void StartMonitorOnly(bool allwaysSend)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void StartVoipMonitor(bool allwaysSend)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void StopMonitor()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ChangeProviderMonitor()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ResetMonitor()
        {
        }

        /// <summary>
        /// Every call-control operation from here on returns ERR_CM_NOT_SUPPORTED in the base
        /// class, unless a comment below says otherwise. Callers can test for that code to know the
        /// device's PBX subclass did not implement the action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AlternateCall(string szActiveCall, string szHeldCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AlternateCallActive()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError RejectOfferingCall(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AcceptOfferingCall(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        /// <summary>
        /// Like the other answer variants, the forward number and delay are ignored unless a
        /// subclass overrides this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AcceptOfferingCallWithForwardInfo(string szCall, string szForwardNumber, int delay)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AnswerCall(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AnswerCall(string szCall, bool enablevideo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AnswerCallQueued()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AutoAnswerCallFrom(string szFrom)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ClearConnectionActive()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ClearConnection(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ConferenceClearConnection(string szCall, string szOtherDevice)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ConferenceCall(string szActiveCall, string szHeldCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ConferenceCallActive()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        /// <summary>
        /// isTransfer defaults to false, so existing callers that pass two arguments keep plain
        /// consultation behaviour in any override.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ConsultationCall(string szCall, string szTo, bool isTransfer = false)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ConsultationCallActive(string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError DivertCall(string szCall, string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError DivertCallFromQueue(string szCall, string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError DivertCallActive(string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError DivertCallQueued(string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError IntrudeConnectionActive()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError IntrudeConnection(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError HoldCall(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError HoldCallActive()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError MakeCallTovmNumber()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError MakeCall(string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError MakeCall2ForConference(string szTo, bool enableMerge)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError MakeCallVideo(string szTo, int type, string ipAddress, string id)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError MakeCallWithID(string szTo, string id)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError MakeCall2WithIDForConference(string szTo, string id, bool enableMerge)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError OpenMakeCall(string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError Bis()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError InterceptCall(string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ReconnectCall(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ReconnectCallActive()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError RetrieveCall(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError RetrieveCallHeld()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError SingleStepTransfer(string szCall, string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError SingleStepTransferActive(string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError TransferCall(string szCall, string szHeldCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError TransferCallActive()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ParkCall(string szCall, string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ParkCallActive(string szTo)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError SendFacility(string prefix, string szArg)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError SetAgentState(string agetnID, int p)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AgentLogin(string agentDevice, string agentID, string agentGroup, string password)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError AgentLogout(string agentID, string password)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError SnapshotDevice()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        /// <summary>
        /// The ref Id is left unchanged by the base, so a caller sees the value it passed in along
        /// with ERR_CM_NOT_SUPPORTED.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError QueryDevice(short intFeature, ref long Id)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError SetForward(short intFeature, short intForwardType, string szForwardNum, ref long Id)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        /// <summary>
        /// Returns null rather than an error code. Callers must check for null to detect that
        /// setting forwards is unsupported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CForwardInfo SetAllForwards(CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError SetMessageLight(bool bState)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        /// <summary>
        /// Returns -1 as the not-supported marker, because this method yields an int state rather
        /// than an EError.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int QueryAgentState()
        {
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ActionSendDTMFCallActive(string szDTMF)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError CallbackConnection(string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError CallbackConnectionActive()
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError JoinConferenceCall(string conferenceId, string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError ConferenceAnswerCall(string conferenceId, string szCall)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        /// <summary>
        /// The base gives a single default device set instead of an error. Callers always receive a
        /// non-empty array, even from devices with no device-set support.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CGenericDeviceSet[] getMyDeviceSetList()
        {
            return new CGenericDeviceSet[] { new CGenericDeviceSet("000000", "Default", TWS_Constants.EPbxType.EPbxType_Avaya, TWS_Constants.EProtocol.EProtocol_UDP, string.Empty, true, "") };
        }

        /// <summary>
        /// Selecting a device set by id or by name is not supported in the base, even though
        /// getMyDeviceSetList returns one entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError setMyActiveDeviceSet(string szId)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TWS_Constants.EError setMyActiveDeviceSetByName(string szName)
        {
            return TWS_Constants.EError.ERR_CM_NOT_SUPPORTED;
        }

        /// <summary>
        /// Empty periodic hook that subclasses can override. The base does nothing when it is
        /// called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void WatchDogCall()
        { }

        /// <summary>
        /// Empty hook for creating a call from a calling number. It has no effect unless a subclass
        /// overrides it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void createFakeCall(string calling)
        { }
        #endregion
    }
}
