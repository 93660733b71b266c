/*
 * Bridges CSTA requests and events between SIP clients and PBXs. SIP-side requests are either
 * answered locally or turned into phase 1 or phase 2 ROS PDUs for the PBX. PBX-side PDUs are
 * mapped back and sent to the SIP client that asked. Two synchronized tables hold the shared
 * state: device contexts keyed by SIP URI, and PBX contexts keyed by PBX domain. A PBX context
 * issues invoke IDs linked to a SIP URI and keeps a cross-reference table, so replies are routed
 * by invoke ID and events by monitor cross-reference. A MonitorStart from the SIP side is expected
 * first, since it creates both contexts that every later request and PBX reply relies on.
 */
using System;
using System.Collections;

using Unigone.Asn1RT;
using Unigone.Asn1RT.Type;
using Unigone.Asn1RT.Util;

using CSTAp3XMLEd3.Ed3;
using CSTAp3XMLEd3.PDUS;

using CSTAp2V3.Remote_Operations_Generic_ROS_PDUs;

namespace SipCSTA
{
    /// <summary>
    /// Keeps no thread of its own: it reacts only to SendSipCSTAPDU calls for traffic from SIP and
    /// SendTWSCSTAPDU calls for traffic from the PBX, and sends every outgoing PDU and log line
    /// through the callback.
    /// </summary>
    public class SipCSTAProxy
    {
        /// <summary>
        /// Static, so one value is shared by every instance; each constructor call rebuilds it from
        /// the current configuration, and the last one built wins.
        /// </summary>
        private static GetCSTAFeaturesResponse getCSTAFeaturesResponse;

        /// <summary>
        /// Callback used for all output: PDUs to SIP clients, PDUs to the PBX, phone context
        /// lookups and logging.
        /// </summary>
        protected ISipCSTATWSProxy twsProxy;

        /// <summary>
        /// Maps a SIP URI string to its DeviceContext; filled only on MonitorStart and emptied only
        /// by RemoveSipURI.
        /// </summary>
        protected IDictionary deviceContextsBySipURI;
        /// <summary>
        /// Maps a PBX domain string to its PBXContext; entries are created lazily on the first
        /// MonitorStart for a device on that domain and are never removed here.
        /// </summary>
        protected IDictionary pbxContexts;

        /**
         * Constructor.
         * @param twsProxy TWS callback.
         */
        public SipCSTAProxy(ISipCSTATWSProxy twsProxy)
        {
            this.twsProxy = twsProxy;

            // Hashtable.Synchronized serializes each single call on the table; a lookup followed
            // by an Add is still two separate calls.
            this.deviceContextsBySipURI = Hashtable.Synchronized(new Hashtable());

            this.pbxContexts = Hashtable.Synchronized(new Hashtable());

            // Replaced again straight away inside setGetCSTAFeaturesResponse, so the value that
            // remains is the decoded one.
            getCSTAFeaturesResponse = new GetCSTAFeaturesResponse();

            // Defaults used when the matching appSettings key is absent; AppSettings returns null
            // for a missing key, which the checks below test for.
            string forwardDestinationDirectory = "1000";
            string callMethod = "sendonly";

            if (System.Configuration.ConfigurationSettings.AppSettings["FORWARD_DESTINATION_DIRECTORY"] != null)
            {
                forwardDestinationDirectory = System.Configuration.ConfigurationSettings.AppSettings["FORWARD_DESTINATION_DIRECTORY"];
            }

            if (System.Configuration.ConfigurationSettings.AppSettings["CALL_METHOD"] != null)
            {
                callMethod = System.Configuration.ConfigurationSettings.AppSettings["CALL_METHOD"];
            }

            // Builds the locally served GetCSTAFeatures answer once at construction; later
            // configuration changes are not picked up by this instance.
            setGetCSTAFeaturesResponse(forwardDestinationDirectory, callMethod);
        }

        private void setGetCSTAFeaturesResponse(string forwardDestinationDirectory, string callMethod)
        {
            getCSTAFeaturesResponse = new GetCSTAFeaturesResponse();
            // The two values are pasted verbatim, with no separator, between the opening and
            // closing tags. With the defaults the element content is the text 1000sendonly. Any
            // markup placed in the configured values becomes part of the XML that is decoded.
            string xmlGetCSTAFeaturesResponse = "<GetCSTAFeaturesResponse xmlns=\"http://www.ecma-international.org/standards/ecma-323/csta/ed3\">" + forwardDestinationDirectory + callMethod + "</GetCSTAFeaturesResponse>";

            // The decoder fills the freshly created static object in place from the UTF-8 bytes of
            // the assembled XML.
            IDecoder decoder = CSTAp3XMLEd3.CSTAp3XMLEd3Factory.CreateDecoder();
            decoder.Decode(System.Text.Encoding.UTF8.GetBytes(xmlGetCSTAFeaturesResponse),
                           getCSTAFeaturesResponse);

        }

        /**
         * Get a TWSProxy.
         * @return TWSProxy.
         */
        public ISipCSTATWSProxy TWSProxy
        {
            // Replacing the callback takes effect for every later call, because each method reads
            // the field when it runs.
            get { return twsProxy; }
            set { twsProxy = value; }
        }

        /**
         * Remove a mapping for a given SIP URI.
         * @param sipURI Sip URI.
         */
        public void RemoveSipURI(string sipURI)
        {
            // A null URI is ignored without logging.
            if (sipURI != null){
                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                if (deviceContext != null){
                    // The SIP mapping is removed before the PBX side is updated, so the PBX domain
                    // must be read from the removed context rather than looked up again.
                    deviceContextsBySipURI.Remove(sipURI);
                    PBXContext pbxContext = (PBXContext)pbxContexts[deviceContext.PhoneContext.PBXDomain];
                    if (pbxContext != null){
                        // Passes both the URI and the device's cross-reference string, so the PBX
                        // context can drop its invoke-ID and cross-reference entries for this
                        // device.
                        pbxContext.RemoveSipURI(sipURI, deviceContext.GetCrossRefIDToString());
                    }else{
                        twsProxy.log(2, "PBXContext not found for PBX [" + deviceContext.PhoneContext.PBXDomain + "] and SIP URI [" + sipURI + "]");
                    }
                }else{
                    twsProxy.log(1, "DeviceContext not found with SIP URI [" + sipURI + "]");
                }
            }
        }

        /**
         * Send a CSTAp3XML PDU received from a stateful SIP application.
         * @param e SipCSTAEventArgs containing the CSTA PDU. 
         */
        public void SendSipCSTAPDU(SipCSTAEventArgs e)
        {
            // Both the request PDU and the SIP URI are required; without either, nothing is sent
            // and nothing is logged.
            if (e.RequestPDU == null){
                return;
            }
            if (e.SipURI == null){
                return;
            }
            //
            //Handle special cases localy.
            //
            //RequestSystemStatus...we answer locally with a requestSystemStatusResponse.
            if (e.RequestPDU.IsRequestSystemStatus()){

                // Answered without contacting the PBX, and the reported system status is always
                // disabled.
                TelServiceResponsePDU telServiceResponsePDU = new TelServiceResponsePDU();
                ((RequestSystemStatusResponse)(telServiceResponsePDU.RequestSystemStatusResponse)).SystemStatus = RequestSystemStatusResponse.systemStatus.disabled;
                twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(e.SipURI, e.SipCallID, telServiceResponsePDU));

                return;
                
            }
            
            //GetCSTAFeatures...we answer with getCSTAFeaturesResponse.
            if (e.RequestPDU.IsGetCSTAFeatures()){

                // Also answered locally, so a GetCSTAFeatures request needs no monitored device or
                // PBX context.
                TelServiceResponsePDU telServiceResponsePDU = new TelServiceResponsePDU();
                
                // A non-null features response from the callback takes precedence over the static
                // one built from configuration.
                if(twsProxy.GetCSTAFeaturesResponse() != null) {
                    ((GetCSTAFeaturesResponse)(telServiceResponsePDU.GetCSTAFeaturesResponse)).SetValue(twsProxy.GetCSTAFeaturesResponse());
                } else {
                    ((GetCSTAFeaturesResponse)(telServiceResponsePDU.GetCSTAFeaturesResponse)).SetValue(getCSTAFeaturesResponse);
                }
                
                twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(e.SipURI, e.SipCallID, telServiceResponsePDU));

                return;
                
            }

            //
            //MonitorStart.
            //
            //This special case might trigger the creation of a new DeviceContext.
            if (e.RequestPDU.IsMonitorStart()) {

                // Reads the monitored number from the MonitorStart request, assuming the monitor
                // object's choice is a device object; that number is the key for the configuration
                // lookup below.
                string telURI = ((DeviceID)(((MonitorObject)(((MonitorStart)(e.RequestPDU.MonitorStart)).MonitorObject)).Choice.DeviceObject)).Number;

                // Unconfigured numbers are logged and dropped; the SIP client receives no response
                // at all.
                TWSCSTAPhoneContext phoneContext = twsProxy.GetTWSCSTAPhoneContext(telURI);
                if (phoneContext == null){
                    twsProxy.log(2, "Failed to monitor [" + telURI + "] because it is not administrated in SipCSTA configuration file.");
                    return;
                }

                //If no dialing number was configured we do it now...
                if (phoneContext.DialingNumber == null){
                    // The dialing number is filled once on the shared phone context from the
                    // extension extracted from the number, so later MonitorStarts for it reuse
                    // that value.
                    phoneContext.DialingNumber = DeviceContext.ExtractExtensionFromTelURI(telURI);
                }

                // One DeviceContext per SIP URI. A repeated MonitorStart from the same URI reuses
                // the existing context and only refreshes its CallID, while the request is still
                // forwarded to the PBX again.
                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[e.SipURI];
                if (deviceContext == null){
                    deviceContext = new DeviceContext(this, telURI, phoneContext, e.SipURI);
                    deviceContextsBySipURI.Add(e.SipURI, deviceContext);
                }else{
                    twsProxy.log(0, "Currently monitoring [" + e.SipURI + "]");
                }
                deviceContext.CallID = e.SipCallID;

                // The CSTA phase of the first phone context seen for a domain is fixed into the
                // PBXContext created for it.
                PBXContext pbxContext = (PBXContext)pbxContexts[phoneContext.PBXDomain];
                if (pbxContext == null){
                    pbxContext = new PBXContext(phoneContext.PBXDomain, phoneContext.CSTAPhase);
                    pbxContexts.Add(phoneContext.PBXDomain, pbxContext);
                }

                // The invoke ID is tied to this SIP URI in the PBX context, which is how
                // SendTWSCSTAPDU later finds the requester through GetSipURI when the PBX reply
                // carries the same ID.
                long invokeID = pbxContext.GetNextInvokeID(e.SipURI);

                Asn1Type rosPDU = null;

                //Use the dialling number, not the IPPBX CTI dialing number.
                ((DeviceID)(((MonitorObject)(((MonitorStart)(e.RequestPDU.MonitorStart)).MonitorObject)).Choice.DeviceObject)).Number = phoneContext.DialingNumber;

                // Phase 1 uses the phase-1 mapper and ROS builder; any other phase value goes down
                // the phase-2 path. Both are built with the operation value 71 and the new invoke
                // ID.
                if (phoneContext.CSTAPhase == 1){
                    CSTAp1V3.CSTA_monitor_start.MonitorStartArgument monitorStartArgument = CSTAp1p3XMLMapper.MapCSTAp3XMLMonitorStart2CSTAp1(e.RequestPDU.MonitorStart);
                    rosPDU = CSTAp1p3XMLMapper.BuildROSp1Argument((byte)71, monitorStartArgument, invokeID);
                }else{
                    CSTAp2V3.CSTA_monitor_start.MonitorStartArgument monitorStartArgument = CSTAp2p3XMLMapper.MapCSTAp3XMLMonitorStart2CSTAp2(e.RequestPDU.MonitorStart);
                    rosPDU = CSTAp2p3XMLMapper.BuildROSp2Argument((byte)71, monitorStartArgument, invokeID);
                }
                //The DeviceContext object will be updated on the response of the MonitorStart command.
                twsProxy.SendTWSCSTAPDU(new TWSCSTAEventArgs(rosPDU, phoneContext));
                
                // No reply goes to SIP here; the client gets its MonitorStart response only when
                // the PBX result arrives in SendTWSCSTAPDU.
                return;
                
            }
            
            //
            //MonitorStop is answered locally with an empty MonitorStopResponse.
            //
            if (e.RequestPDU.IsMonitorStop()){

                // Not forwarded to the PBX, so the device and PBX contexts stay in place; within
                // this class only RemoveSipURI takes them down.
                TelServiceResponsePDU telServiceResponsePDU = new TelServiceResponsePDU();
                
                MonitorStopResponse monitorStopResponse = new MonitorStopResponse();
                ((MonitorStopResponse)(telServiceResponsePDU.MonitorStopResponse)).SetValue(monitorStopResponse);

                twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(e.SipURI, e.SipCallID, telServiceResponsePDU));

                return;
            
            }

            //
            //OOOkay, this is a CSTA request we might actually need to bother on the TWS.
            //
            
            //MonitorStart usually precedes any other CSTA commands so a DeviceContext should already be established by now...  
            DeviceContext deviceContext2 = (DeviceContext)deviceContextsBySipURI[e.SipURI];
            // A request from a URI without a context is answered with an invalidObjectType error,
            // using the request's own call ID because there is no stored one.
            if (deviceContext2 != null){
            
                //We might not be the same call on the stack for this reference ID...
                deviceContext2.CallID = e.SipCallID;

                // The PBX domain comes from the device's phone context, the same key that
                // MonitorStart used to create the PBXContext.
                PBXContext pbxContext = (PBXContext)pbxContexts[deviceContext2.PhoneContext.PBXDomain];
                if(pbxContext != null){

                    // Each forwarded request takes a fresh invoke ID, so the PBX context can route
                    // each PBX reply back to this URI even when several requests are pending.
                    long invokeID = pbxContext.GetNextInvokeID(e.SipURI);

                    Asn1Type rosPDU = null;
            
                    // Translation is delegated to the DeviceContext, which returns null when it
                    // cannot map the request to the PBX's phase.
                    if(deviceContext2.PhoneContext.CSTAPhase == 1){
                        rosPDU = deviceContext2.MapCSTAp3XMLService2CSTAp1(e.RequestPDU, invokeID);
                    }else{
                        rosPDU = deviceContext2.MapCSTAp3XMLService2CSTAp2(e.RequestPDU, invokeID);
                    }

                    if (rosPDU != null){
                        twsProxy.SendTWSCSTAPDU(new TWSCSTAEventArgs(rosPDU, deviceContext2.PhoneContext));
                    }else{
                        // An untranslatable request is logged and answered with a
                        // privilegeViolationOnSpecifiedDevice error; nothing is sent to the PBX.
                        twsProxy.log(2, "Found no way to translate [" + e.RequestPDU + "] returning CSTA error code.");
                        //We don't find any way to translate this...just return an error code.
                        CSTAErrorCode cstaErrorCode = new CSTAErrorCode();
                        ((UniversalFailure)(cstaErrorCode.UniversalFailure)).Choice.Operation = UniversalFailure.operation.privilegeViolationOnSpecifiedDevice;
                        // Uses the CallID stored on the context, which was just set to this
                        // request's call ID.
                        twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(e.SipURI, deviceContext2.CallID, cstaErrorCode));
                    }
                
                }else{
                    // Only logged: the SIP client receives no reply in this case.
                    twsProxy.log(2, "PBXContext not found for PBX [" + deviceContext2.PhoneContext.PBXDomain + "] and SIP URI [" + e.SipURI + "]");
                }
            
            }else{

                twsProxy.log(1, "Not monitored [" + e.SipURI + "]");
                
                CSTAErrorCode cstaErrorCode = new CSTAErrorCode();
                ((UniversalFailure)(cstaErrorCode.UniversalFailure)).Choice.Operation = UniversalFailure.operation.invalidObjectType;
                twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(e.SipURI, e.SipCallID, cstaErrorCode));

            }
        }

        /**
         * Send a CSTA ROS PDU received from the PBX.
         * @param e TWSCSTAEventArgs object being proxied.
         */
        public void SendTWSCSTAPDU(TWSCSTAEventArgs e)
        {
            // PDUs without a ROS payload are ignored without logging.
            if(e.ROSPDU == null){
                return;
            }
            
            // PBX contexts exist only after a MonitorStart for that domain, so PDUs from a domain
            // never monitored here are logged and dropped.
            PBXContext pbxContext = (PBXContext)pbxContexts[e.PhoneContext.PBXDomain];
            if(pbxContext == null){
                twsProxy.log(2, "PBXContext not found for PBX [" + e.PhoneContext.PBXDomain + "]");
                return;
            }

            //Lookup the context for our monitored objects...
            if (e.PhoneContext.CSTAPhase == 1) {

                // The cast assumes the phase recorded on the phone context matches the ROS type
                // actually received; a mismatch throws InvalidCastException.
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS rosPDU = (CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS)e.ROSPDU;
                // A reject is routed back through its invoke ID and always reported to SIP as
                // privilegeViolationOnSpecifiedDevice, whatever the reject reason.
                if (rosPDU.IsReject()){
                    //Reject PDUs.
                    string sipURI = pbxContext.GetSipURI(((CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(((CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.Reject)(rosPDU.Reject)).InvokeId)).Present);
                    if (sipURI != null){
                        DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                        // The device may have been removed by RemoveSipURI while the request was
                        // pending; the reply is then dropped without logging.
                        if (deviceContext == null){ return; }
                        CSTAErrorCode cstaErrorCode = new CSTAErrorCode();
                        ((UniversalFailure)(cstaErrorCode.UniversalFailure)).Choice.Operation = UniversalFailure.operation.privilegeViolationOnSpecifiedDevice;
                        twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaErrorCode));
                    }else{
                        twsProxy.log(1, "Reject Received [" + e.ROSPDU + "], but no context for InvokeID =" + ((CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(((CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.Reject)(rosPDU.Reject)).InvokeId)).Present + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                    }
                }else if (rosPDU.IsReturnError()){
                    //Return Error Pdus.
                    if (rosPDU.ReturnError.HasParameter()){
                        //We might not understand the error code...
                        string sipURI = pbxContext.GetSipURI(((CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(rosPDU.ReturnError.InvokeId)).Present);
                        if (sipURI != null){
                            DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                            if (deviceContext == null){ return; }
                            CSTAErrorCode cstaErrorCode = CSTAp1p3XMLMapper.MapCSTAp1UniversalFailure2CSTAp3XML((CSTAp1V3.CSTA_error_definition.UniversalFailure)(rosPDU.ReturnError.Parameter));

                            twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaErrorCode));
                        }else{
                            twsProxy.log(1, "ReturnError Received [" + e.ROSPDU + "], but no context for InvokeID =" + ((CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(rosPDU.ReturnError.InvokeId)).Present + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                        }
                    }
                }else if (rosPDU.IsReturnResult()){
                    //Return Result Pdus.
                    
                    string sipURI = pbxContext.GetSipURI(((CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(rosPDU.ReturnResult.InvokeId)).Present);
                    // The invoke ID lookup gives the URI of the requester; results whose ID is
                    // unknown are logged below.
                    if (sipURI != null){

                        // Results with no result body are dropped without logging.
                        if(rosPDU.ReturnResult.HasResult() && rosPDU.ReturnResult.Result.Result != null) {
                            
                            if(rosPDU.ReturnResult.Result.Result is CSTAp1V3.CSTA_monitor_start.MonitorStartResult){

                                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                                if (deviceContext != null){

                                    CSTAp1V3.CSTA_monitor_start.MonitorStartResult monitorStartResponse = (CSTAp1V3.CSTA_monitor_start.MonitorStartResult)rosPDU.ReturnResult.Result.Result;
                                    // The cross-reference assigned by the PBX is stored on the
                                    // device so that later event reports can be matched to it.
                                    deviceContext.CrossRefID = monitorStartResponse.CrossRefIdentifier;
                                    
                                    //VERY IMPORTANT : We use GetDeviceContextsByCrossRefID[...] because the sequence of events might be : a signaling event with crossRefID
                                    //arrives BEFORE the MonitorStart response PDU...
                                    if (pbxContext.GetDeviceContextsByCrossRefID().Contains(deviceContext.GetCrossRefIDToString())){
                                        // Overwriting the existing entry makes the cross-reference
                                        // point to the device that owns this MonitorStart result.
                                        pbxContext.GetDeviceContextsByCrossRefID()[deviceContext.GetCrossRefIDToString()] = deviceContext;
                                        twsProxy.log(0, "Updated crossRefID on [" + pbxContext.PbxDomain + "]");
                                    }else{
                                        // Hashtable.Add would throw on a duplicate key, which is
                                        // why the Contains check picks the indexer in that case.
                                        pbxContext.GetDeviceContextsByCrossRefID().Add(deviceContext.GetCrossRefIDToString(), deviceContext);
                                    }

                                    // The SIP client gets its MonitorStart response only after the
                                    // cross-reference table is updated, so events it triggers can
                                    // be routed at once.
                                    Asn1Type cstaPDU = CSTAp1p3XMLMapper.MapCSTAp1MonitorStartResult2CSTAp3XML(monitorStartResponse);
                                    twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaPDU));
                                    
                                }else{
                                    twsProxy.log(2, "DeviceContext not found for PBX [" + e.PhoneContext.PBXDomain + "]");
                                }
                                
                            }
                            else if ( rosPDU.ReturnResult.Result.Result is CSTAp1V3.CSTA_monitor_stop.MonitorStopResult ) {
                                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                                if (deviceContext == null){ return; }

                                Asn1Type cstaPDU = CSTAp1p3XMLMapper.MapCSTAp1MonitorStopResult2CSTAp3XML((CSTAp1V3.CSTA_monitor_stop.MonitorStopResult)rosPDU.ReturnResult.Result.Result);
                                twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaPDU));
                            }
                            else{

                                // Results other than MonitorStart and MonitorStop go to the
                                // DeviceContext mapper; a null from it means the result is
                                // unrecognised and is only logged.
                                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                                if (deviceContext != null){
                                    
                                    Asn1Type cstaPDU = deviceContext.MapCSTAp1ReturnResult2CSTAp3XML(rosPDU.ReturnResult.Result.Result);
                                    if (cstaPDU != null){
                                        twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaPDU));
                                    }else{
                                        twsProxy.log(2, "Received unexpected TWSCSTAEventArgs [" + e.ROSPDU + "] on PBX [" + e.PhoneContext.PBXDomain + "]");
                                    }
                                }else{
                                    twsProxy.log(1, "DeviceContext not found for PBX [" + e.PhoneContext.PBXDomain + "]");
                                }
                                
                            }
                        }
                    }else{
                        twsProxy.log(1, "ReturnResult Received [" + e.ROSPDU + "], but no context for InvokeID =" + ((CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(rosPDU.ReturnResult.InvokeId)).Present + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                    }
                    
                }else if ((rosPDU.IsInvoke()) &&  (rosPDU.Invoke.Argument is CSTAp1V3.CSTA_event_report_definitions.CSTAEventReportArgument)){
                    //Various events...
                    CSTAp1V3.CSTA_event_report_definitions.CSTAEventReportArgument eventReportArgument = (CSTAp1V3.CSTA_event_report_definitions.CSTAEventReportArgument)rosPDU.Invoke.Argument;
                    // Events carry no invoke ID, so they are routed by cross-reference: the
                    // identifier bytes are turned into a hex string and looked up in the table
                    // filled on MonitorStart results.
                    string crossRefID = ByteArray.ByteArrayToHexString(eventReportArgument.CrossRefIdentifier);
                    DeviceContext deviceContext = (DeviceContext)pbxContext.GetDeviceContextsByCrossRefID()[crossRefID];
                    if (deviceContext != null){
                        //We might not understand this event, the specified crossRefID related to a not understood feature
                        //for instance...
                        Asn1Type cstaPDU = deviceContext.MapCSTAp1EventReportArgument2CSTAp3XML(eventReportArgument);
                        // A null from the mapper means the event could not be translated; it is
                        // logged and nothing is sent.
                        if (cstaPDU != null){
                            // Event forwards include the phone context, unlike the replies above,
                            // and go to the URI and call ID stored on the device context.
                            twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(deviceContext.SipURI, deviceContext.CallID, cstaPDU, deviceContext.PhoneContext));
                        }else{
                            twsProxy.log(2, "Unexpected CSTAp3XMLEvent for CrossRefID=" + eventReportArgument + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                        }
                    }else{
                        // Events whose cross-reference is not in the table are logged and dropped;
                        // an Invoke that is not an event report matches no branch and is ignored.
                        twsProxy.log(1, "Unrequested crossRefID = " + crossRefID + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                    }
                }
            }
            else {
                
                // Mirrors the phase-1 handling, using the phase-2 ROS types and mappers, and adds
                // cases for SendDTMFTones and SetFeature results.
                CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS rosPDU = (CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS)e.ROSPDU;
                if (rosPDU.IsReject()){
                    //Reject PDUs.
                    string sipURI = pbxContext.GetSipURI(((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.Reject)(rosPDU.Reject)).InvokeId)).Present);
                    if (sipURI != null){
                        DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                        // As in phase 1, a reply for a device removed since the request was sent
                        // is dropped without logging.
                        if (deviceContext == null){ return; }
                        CSTAErrorCode cstaErrorCode = new CSTAErrorCode();
                        ((UniversalFailure)(cstaErrorCode.UniversalFailure)).Choice.Operation = UniversalFailure.operation.privilegeViolationOnSpecifiedDevice;
                        twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaErrorCode));
                    }else{
                        twsProxy.log(1, "Reject Received [" + e.ROSPDU + "], but no context for InvokeID =" + ((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.Reject)(rosPDU.Reject)).InvokeId)).Present + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                    }
                }else if (rosPDU.IsReturnError()){
                    //Return Error Pdus.
                    if (rosPDU.ReturnError.HasParameter()){
                        //We might not understand the error code...
                        string sipURI = pbxContext.GetSipURI(((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(rosPDU.ReturnError.InvokeId)).Present);
                        if (sipURI != null){
                            DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                            if (deviceContext == null){ return; }
                            // The parameter is cast to a phase-2 UniversalFailure; the mapper
                            // decides which CSTA error reaches the SIP client.
                            CSTAErrorCode cstaErrorCode = CSTAp2p3XMLMapper.MapCSTAp2UniversalFailure2CSTAp3XML((CSTAp2V3.CSTA_error_definition.UniversalFailure)(rosPDU.ReturnError.Parameter));

                            twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaErrorCode));
                        }else{
                            twsProxy.log(1, "ReturnError Received [" + e.ROSPDU + "], but no context for InvokeID =" + ((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(rosPDU.ReturnError.InvokeId)).Present + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                        }
                    }
                }else if (rosPDU.IsReturnResult()){
                    //Return Result Pdus.
                    string sipURI = pbxContext.GetSipURI(((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(rosPDU.ReturnResult.InvokeId)).Present);
                    if (sipURI != null){

                        if(rosPDU.ReturnResult.HasResult() && rosPDU.ReturnResult.Result.Result != null) {
                            
                            if(rosPDU.ReturnResult.Result.Result is CSTAp2V3.CSTA_monitor_start.MonitorStartResult){

                                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                                if (deviceContext != null){

                                    CSTAp2V3.CSTA_monitor_start.MonitorStartResult monitorStartResponse = (CSTAp2V3.CSTA_monitor_start.MonitorStartResult)rosPDU.ReturnResult.Result.Result;
                                    // Stores the cross-reference so that later phase-2 event
                                    // reports can be matched to this device.
                                    deviceContext.CrossRefID = monitorStartResponse.CrossRefIdentifier;

                                    //VERY IMPORTANT : We use GetDeviceContextsByCrossRefID[...] because the sequence of events might be : a signaling event with crossRefID
                                    //arrives BEFORE the MonitorStart response PDU...
                                    if (pbxContext.GetDeviceContextsByCrossRefID().Contains(deviceContext.GetCrossRefIDToString())){
                                        pbxContext.GetDeviceContextsByCrossRefID()[deviceContext.GetCrossRefIDToString()] = deviceContext;
                                        twsProxy.log(0, "Updated crossRefID on [" + pbxContext.PbxDomain + "]");
                                    }else{
                                        pbxContext.GetDeviceContextsByCrossRefID().Add(deviceContext.GetCrossRefIDToString(), deviceContext);
                                    }

                                    Asn1Type cstaPDU = CSTAp2p3XMLMapper.MapCSTAp2MonitorStartResult2CSTAp3XML(monitorStartResponse);
                                    twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaPDU));
                                    
                                }else{
                                    twsProxy.log(2, "DeviceContext not found for PBX [" + e.PhoneContext.PBXDomain + "]");
                                }
                                
                            }
                            else if ( rosPDU.ReturnResult.Result.Result is CSTAp2V3.CSTA_monitor_stop.MonitorStopResult ) {
                                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                                if (deviceContext == null){ return; }

                                Asn1Type cstaPDU = CSTAp2p3XMLMapper.MapCSTAp2MonitorStopResult2CSTAp3XML((CSTAp2V3.CSTA_monitor_stop.MonitorStopResult)rosPDU.ReturnResult.Result.Result);
                                twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaPDU));
                            }
                            else if ( rosPDU.ReturnResult.Result.Result is CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesResult ) {
                                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                                if (deviceContext == null){ return; }

                                Asn1Type cstaPDU = CSTAp2p3XMLMapper.MapCSTAp2SendDTMFTonesResult2CSTAp3XML((CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesResult)rosPDU.ReturnResult.Result.Result);
                                twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaPDU));
                            }
                            else{

                                // A SetFeatureResult matches none of the branches above, so it
                                // also reaches this generic mapping, and any mapped PDU is sent
                                // before the block below runs.
                                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                                if (deviceContext != null){
                                    
                                    Asn1Type cstaPDU = deviceContext.MapCSTAp2ReturnResult2CSTAp3XML(rosPDU.ReturnResult.Result.Result);
                                    if (cstaPDU != null){
                                        twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(sipURI, deviceContext.CallID, cstaPDU));
                                    }else{
                                        twsProxy.log(2, "Received unexpected TWSCSTAEventArgs [" + e.ROSPDU + "] on PBX [" + e.PhoneContext.PBXDomain + "]");
                                    }
                                }else{
                                    twsProxy.log(1, "DeviceContext not found for PBX [" + e.PhoneContext.PBXDomain + "]");
                                }
                                
                            }
                            // CSTA-set_feature.SetFeatureResult
                            if(rosPDU.ReturnResult.Result.Result is CSTAp2V3.CSTA_set_feature.SetFeatureResult){
                                // Runs after the if/else chain above, so for a SetFeatureResult
                                // the client may receive two PDUs: the generic mapping result and
                                // this ForwardingEvent.
                                DeviceContext deviceContext = (DeviceContext)deviceContextsBySipURI[sipURI];
                                if (deviceContext == null){ return; }

                                // Builds the event from the device context alone, as forwardImmInt
                                // with status false, whatever feature the PBX actually set.
                                EventPDU eventPDU = new EventPDU();
                                ((ForwardingEvent)(eventPDU.ForwardingEvent)).MonitorCrossRefID = ByteArray.ByteArrayToHexString(deviceContext.CrossRefID);
                                ((DeviceID)(((SubjectDeviceID)(((ForwardingEvent)(eventPDU.ForwardingEvent)).Device)).Choice.DeviceIdentifier)).Number = deviceContext.TelURI;
                                ((ForwardingEvent)(eventPDU.ForwardingEvent)).ForwardingType = ForwardingEvent.forwardingType.forwardImmInt;
                                ((ForwardingEvent)(eventPDU.ForwardingEvent)).ForwardStatus = false;

                                // We send Forwarding Divert Off
                                twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(deviceContext.SipURI, deviceContext.CallID, eventPDU, deviceContext.PhoneContext));
                                // Returning here only ends the method early; nothing else follows
                                // in this branch.
                                return;
                            }
                        }
                    }else{
                        twsProxy.log(1, "ReturnResult Received [" + e.ROSPDU + "], but no context for InvokeID =" + ((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)(rosPDU.ReturnResult.InvokeId)).Present + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                    }
                }else if ((rosPDU.IsInvoke()) &&  (rosPDU.Invoke.Argument is CSTAp2V3.CSTA_event_report_definitions.CSTAEventReportArgument)){
                    //Various events...
                    CSTAp2V3.CSTA_event_report_definitions.CSTAEventReportArgument eventReportArgument = (CSTAp2V3.CSTA_event_report_definitions.CSTAEventReportArgument)rosPDU.Invoke.Argument;
                    // The same hex form is used for the lookup key as in phase 1.
                    string crossRefID = ByteArray.ByteArrayToHexString(eventReportArgument.CrossRefIdentifier);
                    DeviceContext deviceContext = (DeviceContext)pbxContext.GetDeviceContextsByCrossRefID()[crossRefID];
                    if (deviceContext != null){
                        //We might not understand this event, the specified crossRefID related to a not understood feature
                        //for instance...
                        Asn1Type cstaPDU = deviceContext.MapCSTAp2EventReportArgument2CSTAp3XML(eventReportArgument);
                        if (cstaPDU != null){
                            // Event forwards carry the device's phone context, as in the phase-1
                            // branch.
                            twsProxy.SendSipCSTAPDU(new SipCSTAEventArgs(deviceContext.SipURI, deviceContext.CallID, cstaPDU, deviceContext.PhoneContext));
                        }else{
                            twsProxy.log(2, "Unexpected CSTAp3XMLEvent for CrossRefID=" + eventReportArgument + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                        }
                    }else{
                        // Unknown cross-references are logged and dropped; non-event Invokes are
                        // ignored.
                        twsProxy.log(1, "Unrequested crossRefID = " + crossRefID + " on PBX [" + e.PhoneContext.PBXDomain + "]");
                    }
                }
            }
        }
    }
}
