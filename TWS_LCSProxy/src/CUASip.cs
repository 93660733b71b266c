/*
 * Runs the SIP side of a CSTA link over one TCP connection. A receive thread parses SIP messages
 * from the stream and keeps a dialog table shared with the other methods. The CSTA XML body of
 * accepted requests is passed on to a CSTAp3Xml handler through CSTAXmlEvent. Replies go out on
 * the stream stored in each dialog: a 200 OK carrying CSTA XML (SendResponse), an INFO or a BYE. A
 * second background thread, started by the constructor, sends a status INFO to each enabled dialog
 * once a minute. The constructor must run before Start, because the receive thread relies on the
 * parser and table it creates.
 */
#region Uses

using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections;
using System.Net.Sockets;
using Unigone.SipAPI.Sip;
using Unigone.SipAPI.Util;
using TWS_Database;
using System.Collections.Generic;
using Unigone.SipAPI.Sip.Header;
using Unigone.SipAPI.Sip.Address;
using Unigone.SipAPI.Sip.Message;
using Unigone.SipAPI.Sip.Parser;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Constants;
using TWS_Constants;
using SelleNia;
using System.Diagnostics;
#endregion

namespace TWS_LCSProxy
{
    #region CUASip class

    public class CUASip
    {

        #region Private members

        /// <summary>
        /// TCP connection set by Start; it is closed by ReceivePdu when its read loop ends.
        /// </summary>
        private myTcpClient			client;
		
		/// <summary>
		/// Thread created by Start to run ReceivePdu; it is a background thread, so it does not
		/// keep the process alive.
		/// </summary>
		public Thread				oThRead;
		
        /// <summary>
        /// Stream of client. ReceivePdu reads from it, and new dialogs store it as their reply
        /// channel.
        /// </summary>
        private NetworkStream       ns;
		
        /// <summary>
        /// One parser serves every read in ReceivePdu; messages are parsed one after another from
        /// ns.
        /// </summary>
        private SIPParser           	parser;
		
		/// <summary>
		/// Dialog table, locked on itself for adds, removes and iteration. OnSipRequest and
		/// SendInfo key it by Call-ID. OnSipRequest32, SendBye and the 480/504 handling in
		/// OnUASipEvent use the From URI. SendResponse tries the Call-ID first and falls back to
		/// the URI.
		/// </summary>
		private Hashtable 				SipDialogsByURI;
		
		private Hashtable 				SipDialogsByCallID;
		
		/// <summary>
		/// Monitor controller passed by reference into the constructor and handed on to CSTAp3Xml.
		/// </summary>
		private CCSTAMonitors 			CSTAController;
		
		/// <summary>
		/// Receives forwarded CSTA XML bodies through CSTAXmlEvent, which the constructor wires up.
		/// </summary>
		private CSTAp3Xml           	cstaXML;
		
        /// <summary>
        /// Endpoint of the connected client. Its address and port fill the Contact header of 200
        /// responses and the Via header of INFO and BYE requests.
        /// </summary>
        private IPEndPoint          	remoteIpEndPoint;
		
        /// <summary>
        /// Peer address passed to Start and written into log lines.
        /// </summary>
        private string              	remoteIP;
		
		/// <summary>
		/// Global switch read by SendSystemStatus. Each dialog also has its own flag, which a 480
		/// or 504 response clears.
		/// </summary>
		private bool					sendSystemStatus = false;
		
		public string domainGuid;

		/// <summary>
		/// Static, so every CUASip instance shares one lock. It serialises message handling in
		/// ReceivePdu with status INFOs from SendSystemStatus across all connections. Both take it
		/// with TryEnter and a timeout, and go on without it if the wait expires.
		/// </summary>
		private static Object g_Lock = new Object();
		private static Object g_LockResponse = new Object();

		/// <summary>
		/// Both tracers are built with the same TWS_TRACE_OK setting and registered as parser
		/// exception listeners.
		/// </summary>
		private CParserExceptionTrace	catchException;

		/// <summary>
		/// parserTrace also prints each outgoing message after it has been written to a stream.
		/// </summary>
		private CParserTrace			parserTrace;
        #endregion

        #region Public Events

        /// <summary>
        /// Raised by OnUASipEvent with the raw XML body, its length, the From URI and the Call-ID.
        /// </summary>
        public event CSTAXmlEventHandler CSTAXmlEvent;

        #endregion

        #region Default Constructor

        /// <summary>
        /// Builds the parser and tracers, then sets up the CSTA handler and the dialog table and
        /// starts the status thread. CSTAController is always null on a new instance, so the
        /// guarded block runs once per object.
        /// </summary>
        public CUASip(ref CCSTAMonitors _cstaControl, string _domainGuid)
        {
			bool _trace = false;

			Prironor.Trace.ClTrace.WriteLine(LogMessages.KL_LOG_225.GetMessage() );


			
			domainGuid 		= _domainGuid;
			
            parser = new SIPParser();
			
			// Tracing stays off unless the TWS_TRACE_OK parameter is true.
			_trace = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(gblConst.TWS_TRACE_OK, false);
            catchException = new CParserExceptionTrace(_trace);
            
			parserTrace = new CParserTrace(_trace);

            parser.setExceptionListener(catchException);
            parser.setExceptionListener(parserTrace);
            
            if (CSTAController == null)
            {
				
                CSTAController = _cstaControl;

                cstaXML = new CSTAp3Xml(CSTAController, this);

                cstaXML.Init();

                this.CSTAXmlEvent += cstaXML.OnCSTAp3XmlEvent;
				
                // The table must exist before the status thread starts, because SendSystemStatus
                // locks on it at once.
                SipDialogsByURI  = new Hashtable();
				
				// The flag is raised only after the thread has started. On the first pass the
				// table is still empty, so nothing is sent either way.
				sendSystemStatus = false;
				Thread myThrd = new Thread(new ThreadStart(this.SendSystemStatus));
				// Background thread, so the endless status loop does not keep the process alive.
				myThrd.IsBackground = true;
                myThrd.Start();
                
				sendSystemStatus = true;
				
            }
			
        }

      
        #endregion

        #region Private member
	
		/// <summary>
		/// Binds this agent to an accepted connection and starts ReceivePdu on a background thread.
		/// All fields are set before the thread starts, because ReceivePdu captures ns on entry.
		/// </summary>
		public void Start(ref myTcpClient tcpClient, string _remoteIP) 
        {
			Prironor.Trace.ClTrace.WriteLine(LogMessages.KL_LOG_226.GetMessage(), remoteIP );
			
            lock(this)
            {
            client = tcpClient;
            ns = tcpClient.GetStream();
            remoteIpEndPoint = client.getIpEndPoint();
			remoteIP = _remoteIP;
            oThRead = new Thread(new ThreadStart(this.ReceivePdu));
            oThRead.IsBackground = true;
            oThRead.Start();
            }

        }
	

        /// <summary>
        /// Reads messages until the connection fails. A socket, IO or index error ends the loop and
        /// closes the stream and client. Any other exception is logged, and the next message is
        /// read.
        /// </summary>
        public void ReceivePdu()
        {
            SIPMessage       sipMessage;
            NetworkStream    _networkStream = ns;

            Prironor.Trace.ClTrace.WriteLine(LogMessages.KL_LOG_227.GetMessage(), remoteIP );
			Prironor.Trace.ClTraceEvt.WriteEvt(LogMessages.KL_LOG_227.GetMessage(), EventLogEntryType.Warning, remoteIP );
			
			_networkStream = ns;

            while(true)
            {
                try
                {
                    // Blocks until a full SIP message has been parsed from the stream.
                    sipMessage = parser.parse(_networkStream); 
					
					// Waits up to 2.5 seconds for the shared lock. If the lock is not obtained,
					// the message is still handled, and lockTaken decides whether to release it
					// afterwards.
					bool lockTaken = Monitor.TryEnter(g_Lock,2500);
					if (sipMessage is SIPRequest)
						Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3045.GetMessage(), (sipMessage as SIPRequest).getMethod(), ((AddressParametersHeader)sipMessage.getFrom()).getAddress().getURI(), lockTaken);
					else
						Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3046.GetMessage(), (sipMessage as SIPResponse).getStatusCode(), ((AddressParametersHeader)sipMessage.getFrom()).getAddress().getURI(), lockTaken);
						
                    // The event args carry SendResponse as a delegate, plus the stream the message
                    // came from.
                    CUASipEventArgs e = new CUASipEventArgs(sipMessage, new SendResponseDelegate(this.SendResponse), _networkStream);
                    
					OnUASipEvent(e);
					
					if (lockTaken)
						Monitor.Exit(g_Lock);
					
                }
                catch(SocketException e)
                {
					Prironor.Trace.ClTrace.WriteLine(e.Message);
					Prironor.Trace.ClTraceEvt.WriteEvt(LogMessages.KL_LOG_228.GetMessage(), EventLogEntryType.Error, e.Message , e.Source , e.StackTrace);
                    break;
                }
                catch(IOException ioE)
                {
					Prironor.Trace.ClTrace.WriteLine(ioE.Message);
					Prironor.Trace.ClTraceEvt.WriteEvt(LogMessages.KL_LOG_229.GetMessage(), EventLogEntryType.Error, ioE.Message , ioE.Source , ioE.StackTrace);
                    break;
                }
				catch(IndexOutOfRangeException e)
                {
					Prironor.Trace.ClTrace.WriteLine(e.Message);
					Prironor.Trace.ClTraceEvt.WriteEvt(LogMessages.KL_LOG_230.GetMessage(), EventLogEntryType.Error, e.Message , e.Source , e.StackTrace);
                    break;
				}
                catch(Exception e)
                {
					Prironor.Trace.ClTraceEvt.WriteEvt(LogMessages.KL_LOG_231.GetMessage(), EventLogEntryType.Error, e.Message , e.Source , e.StackTrace);
                    Prironor.Trace.ClTrace.WriteLine(e.Message);
                }
            }

            // Reached only through a break, since the loop itself never ends.
            _networkStream.Close();
            client.Close();
			
			Prironor.Trace.ClTrace.WriteLine(LogMessages.KL_LOG_232.GetMessage(), remoteIP );
			Prironor.Trace.ClTraceEvt.WriteEvt(LogMessages.KL_LOG_232.GetMessage(), EventLogEntryType.Warning, remoteIP );
        }

        #endregion

        #region Public member

        /// <summary>
        /// Routes one parsed message. Requests go through OnSipRequest, whose result decides
        /// whether the body is forwarded. Responses are checked only for status 480 or 504. Errors
        /// are logged and swallowed, so the receive loop keeps going.
        /// </summary>
        protected void OnUASipEvent(CUASipEventArgs e)
        {
			bool trace = false;
			try
			{
				string sipURI = ((AddressParametersHeader)e.sipMessage.getFrom()).getAddress().getURI().ToString();
			
				Prironor.Trace.ClTrace.WriteLine(LogMessages.KL_3033.GetMessage(),sipURI);
				
				if (e.sipMessage is SIPRequest)
				{
					trace = OnSipRequest((SIPRequest)e.sipMessage, e.networkStream);
				}
				else if(e.sipMessage is SIPResponse)
				{
					SIPResponse sipResponse = (e.sipMessage as SIPResponse);
					// A 480 or 504 turns off the periodic status INFO. The dialog whose key equals
					// the response's From URI has its sendSystemStatus cleared, so
					// SendSystemStatus skips it.
					if (sipResponse.getStatusCode() == 480 || sipResponse.getStatusCode() == 504)
					{
						Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3034.GetMessage(), sipResponse.getStatusCode(), ((AddressParametersHeader)((SIPMessage)sipResponse).getFrom()).getAddress().getURI().ToString());
						if (SipDialogsByURI.Contains(((AddressParametersHeader)((SIPMessage)sipResponse).getFrom()).getAddress().getURI().ToString()))
						{
							Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3035.GetMessage(), sipResponse.getStatusCode(), ((AddressParametersHeader)((SIPMessage)sipResponse).getFrom()).getAddress().getURI().ToString());
							CSipDialog _sipDialog = (CSipDialog)SipDialogsByURI[((AddressParametersHeader)((SIPMessage)sipResponse).getFrom()).getAddress().getURI().ToString()];
							_sipDialog.sendSystemStatus = false;
						}
					}
				}
				
				// Only a request that OnSipRequest accepted, and that has a body, is passed on;
				// responses never set trace.
				if (trace && e.sipMessage.hasContent())
				{
					byte[] xmlCSTA = e.sipMessage.getRawContent();

					if (CSTAXmlEvent != null)
					{
						// The handler gets offset 0 and the full body length.
						CCSTAXmlEventArgs _args = new CCSTAXmlEventArgs(0, xmlCSTA, xmlCSTA.Length, ((AddressParametersHeader)e.sipMessage.getFrom()).getAddress().getURI().ToString(), e.sipMessage.getCallId().getCallId());
						CSTAXmlEvent(_args);
					}
				}
			}
			catch(Exception ex)
			{
				Prironor.Trace.ClTraceEvt.WriteEvt("CSIP.OnUASipEvent(#) :" + ex.Message +"::"+ ex.StackTrace, EventLogEntryType.Error);
				Prironor.Trace.ClTrace.WriteLine("CSIP.OnUASipEvent(#) :" + ex.Message);
			}
        }

        /// <summary>
        /// Event received when an request is received
        /// </summary>
        public bool OnSipRequest(SIPRequest sipRequest, NetworkStream _networkStream)
        {
			// Dialogs here are keyed by Call-ID. It returns true only for a first INVITE or for an
			// ACK on a known Call-ID. Any method other than BYE, INVITE, INFO and ACK returns
			// false.
			bool trace = false;
			string sipURI = ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString();
			string cID = sipRequest.getCallId().getCallId();
			
            // A BYE for a known Call-ID removes the dialog and is answered with 200. A BYE for an
            // unknown Call-ID gets no reply.
            if (sipRequest.getMethod() == "BYE")
            {
				if (SipDialogsByURI.Contains(((SIPMessage)sipRequest).getCallId().getCallId()))
				{
					lock (SipDialogsByURI)
						SipDialogsByURI.Remove(((SIPMessage)sipRequest).getCallId().getCallId());
						
					SIPResponse sipResponse = sipRequest.createResponse(200);
					SendResponseError(sipResponse, _networkStream);
					
					trace = false;
				}
			}
            else if (sipRequest.getMethod() == "INVITE")
            {
				Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3037.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString(), ((SIPMessage)sipRequest).getCallId().getCallId() );
				
				// Only the first INVITE for a Call-ID opens a dialog; a repeated one is logged,
				// and its body is not forwarded.
				if (!SipDialogsByURI.Contains(((SIPMessage)sipRequest).getCallId().getCallId()))
                {
					Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3041.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString(), ((SIPMessage)sipRequest).getCallId().getCallId() );
					
					lock (SipDialogsByURI)
					{
						CSipDialog _sipDialog = new CSipDialog(((SIPMessage)sipRequest).getCallId().getCallId());
						_sipDialog.sipRequest = sipRequest;
						// The dialog keeps the stream the INVITE arrived on; SendResponse,
						// SendInfo and SendBye write to it.
						_sipDialog.ns = _networkStream;

						SipDialogsByURI.Add(((SIPMessage)sipRequest).getCallId().getCallId(), _sipDialog);
					}
					trace = true;
				}
                else
                {
                    Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3038.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString() );
                }
                
            }
            else if (sipRequest.getMethod() == "INFO")
            {
				trace = false;
            }
            else if (sipRequest.getMethod() == "ACK")
            {
                
                // An ACK without a dialog gets 481. Otherwise the ACK replaces the stored request,
                // so later 200s and INFOs are built from the ACK's headers.
                if (!SipDialogsByURI.Contains(((SIPMessage)sipRequest).getCallId().getCallId()))
                {
                    Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3040.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString() );
					SIPResponse sipResponse = sipRequest.createResponse(481);
					SendResponseError(sipResponse, _networkStream);
					trace = false;
                }
                else
                {
					CSipDialog _sipDialog = (CSipDialog) SipDialogsByURI[((SIPMessage)sipRequest).getCallId().getCallId()];
                    _sipDialog.sipRequest = sipRequest;
                    trace = true;
                }
            }
            return trace;
        }
		
		/// <summary>
		/// Variant keyed by From URI instead of Call-ID, so there is one dialog per calling party.
		/// Each request first moves an existing dialog for that URI onto the stream it arrived on.
		/// </summary>
		public bool OnSipRequest32(SIPRequest sipRequest, NetworkStream _networkStream)
        {
			bool trace = false;
			string sipURI = ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString();
			
			string cID = sipRequest.getCallId().getCallId();
			
			if (SipDialogsByURI.ContainsKey(sipURI))
			{
				CSipDialog _sipDialog = (CSipDialog) SipDialogsByURI[sipURI];
				_sipDialog.ns = _networkStream;
			}
			
            // Unlike OnSipRequest, a BYE here sends no 200 and returns true, so its body is
            // forwarded.
            if (sipRequest.getMethod() == "BYE")
            {
				if (SipDialogsByURI.Contains(((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString()))
				{
					lock (SipDialogsByURI)
						SipDialogsByURI.Remove(((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString());
				}
				trace = true;
				
			}
            else if (sipRequest.getMethod() == "INVITE")
            {
				Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3037.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString());
				if (!SipDialogsByURI.Contains(((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString()))
                {
                    Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3041.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString());
					lock (SipDialogsByURI)
					{
						
						CSipDialog _sipDialog = new CSipDialog(((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString());
						_sipDialog.sipRequest = sipRequest;
						_sipDialog.ns = _networkStream;

						SipDialogsByURI.Add(((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString(), _sipDialog);
					}
					trace = true;
				}
                else
                {
                    Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3038.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString() );
					// A known URI sending an INVITE with a new Call-ID replaces the dialog's
					// request and stream and returns true. The same Call-ID returns false.
					// Example: the dialog holds Call-ID a1 and an INVITE arrives with b2, so b2 is
					// stored and forwarded.
					CSipDialog _sipDialog = (CSipDialog) SipDialogsByURI[((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString()];
					SIPRequest _sipRequest = _sipDialog.sipRequest;
					if(_sipRequest.getCallId().getCallId() != sipRequest.getCallId().getCallId())
					{
						Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3042.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString() );
						_sipDialog.sipRequest = sipRequest;
						_sipDialog.ns = _networkStream;
						trace = true;
					}
                }
                
            }
            else if (sipRequest.getMethod() == "INFO")
            {
				trace = false;
            }
            else if (sipRequest.getMethod() == "ACK")
            {
                
                if (!SipDialogsByURI.Contains(((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString()))
                {
                    Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3040.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString() );
					SIPResponse sipResponse = sipRequest.createResponse(481);
					SendResponseError(sipResponse, _networkStream);
					trace = false;
                }
                else
                {
					CSipDialog _sipDialog = (CSipDialog) SipDialogsByURI[((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString()];
                    SIPRequest _sipRequest = _sipDialog.sipRequest;
					// An ACK must match the Call-ID of the stored request; a mismatch gets 481,
					// the same as an unknown URI.
					if(_sipRequest.getCallId().getCallId() != sipRequest.getCallId().getCallId())
					{
						Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3042.GetMessage(), ((AddressParametersHeader)sipRequest.getFrom()).getAddress().getURI().ToString() );
						SIPResponse sipResponse = sipRequest.createResponse(481);
						SendResponseError(sipResponse, _networkStream);
						trace = false;
					}
					else
					{
						_sipDialog.sipRequest = sipRequest;
						trace = true;
					}
                }
            }
            return trace;
        }

        /// <summary>
        /// Send request pdu.
        /// </summary>
        public void SendSIPRequest(SIPRequest sipRequest, NetworkStream ns)
        {
            // Writes the encoded request only when a stream is given and can be written; otherwise
            // nothing is sent or logged. Write errors are logged, not rethrown.
            try
            {
                byte[] utfBytes = sipRequest.encodeAsBytes();

                if (ns != null)
                    if (ns.CanWrite)
                    {
                        ns.Write(utfBytes, 0, utfBytes.Length);
                        parserTrace.printSipMessage(System.Text.Encoding.UTF8.GetString(utfBytes), "SIP response");
                    }
                    
            }
            catch (Exception e)
            {
				Prironor.Trace.ClTraceEvt.WriteEvt("CSIP.SendSIPRequest(#) :" + e.Message +"::"+ e.Source +"::"+ e.StackTrace, EventLogEntryType.Error);
                Prironor.Trace.ClTrace.WriteLine("CSIP.SendSIPRequest(#) :" + e.Message);
            }

        }


		/// <summary>
		/// Sends a ready-made response on the stream given, not a dialog's stream. Here it carries
		/// the 200 to BYE and the 481 to unmatched ACKs.
		/// </summary>
		public void SendResponseError(SIPResponse sipResponse, NetworkStream ns)
        {
            try
            {
				Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3044.GetMessage(),((AddressParametersHeader)sipResponse.getFrom()).getAddress().getURI().ToString());
				byte[] utfBytes = sipResponse.encodeAsBytes();

                if (ns != null)
                    if (ns.CanWrite)
                    {
                        ns.Write(utfBytes, 0, utfBytes.Length);
                        parserTrace.printSipMessage(System.Text.Encoding.UTF8.GetString(utfBytes), "SIP response");
                    }
                    
            }
            catch (Exception e)
            {
				Prironor.Trace.ClTraceEvt.WriteEvt("CSIP.SendResponseErro(#) :" + e.Message +"::"+ e.Source +"::"+ e.StackTrace, EventLogEntryType.Error);
                Prironor.Trace.ClTrace.WriteLine("CSIP.SendResponseErro(#) :" + e.Message);
            }

        }
		
		/// <summary>
		/// Answers a dialog's stored request with a 200 OK carrying xmlCSTA. It is the
		/// SendResponseDelegate put into each CUASipEventArgs.
		/// </summary>
		public void SendResponse(string sipURI, string callId, string xmlCSTA)
		{
			try
			{
				Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3032.GetMessage(), sipURI );
				
				HeaderFactory headerFactory = new HeaderFactory();
				
				CSipDialog _sipDialog;
				// The Call-ID lookup comes first, then the URI. If neither key exists, _sipDialog
				// is null, the resulting NullReferenceException is caught and logged, and nothing
				// is sent.
				if (!string.IsNullOrWhiteSpace(callId) && SipDialogsByURI.Contains(callId))
					_sipDialog = (CSipDialog)SipDialogsByURI[callId];
				else
					_sipDialog = (CSipDialog)SipDialogsByURI[sipURI];
				
				SIPRequest	sipRequest = _sipDialog.sipRequest;
				
				SIPResponse	okResponse = sipRequest.createResponse(200);
				SIPResponse	tryingResponse;
				
				// The 100 response gets the same Contact and is encoded, but only the 200 is
				// written.
				tryingResponse = sipRequest.createResponse(100);
				
				To to = okResponse.getTo();

				// A To tag is added only when the stored request's To has none.
				if (string.IsNullOrWhiteSpace(to.getTag()))
				{
					// give the terminating party a tag.

					to.setTag(Utils.generateTag());
				}

				okResponse.addHeader(headerFactory.createContentDispositionHeader("render"));
				okResponse.addHeader("Require: com.nortelnetworks.sippingredirect");
				
				// Contact points at the client's address and port with transport=tcp, and uses the
				// same address as maddr. Its user part is the getName() value of the stored
				// request's From header.
				SipAddress contact = new SipAddress();
				SipURI _sipURI = new SipURI();
				_sipURI.setHost(remoteIpEndPoint.Address.ToString());
				_sipURI.setPort(remoteIpEndPoint.Port);
				_sipURI.setUriParm("transport", "tcp");
				string name = ((SIPHeader)sipRequest.getFrom()).getName() ;
				_sipURI.setUser(name);
				_sipURI.setMAddr(remoteIpEndPoint.Address.ToString());
				contact.setURI(_sipURI);
				
				okResponse.addHeader(headerFactory.createContactHeader(contact));
				tryingResponse.addHeader(headerFactory.createContactHeader(contact));
				
				ContentType contentTypeHeader = headerFactory.createContentTypeHeader("application", "csta+xml");
				
				okResponse.setContent(xmlCSTA, contentTypeHeader);

			    byte[] utfBytes = okResponse.encodeAsBytes();
				tryingResponse.encodeAsBytes();
				
				// A dialog without a stream is skipped silently; a stream that cannot be written
				// is logged.
				if (_sipDialog.ns != null)
				{
					if (_sipDialog.ns.CanWrite)
                    {
                        _sipDialog.ns.Write(utfBytes, 0, utfBytes.Length);
                        parserTrace.printSipMessage(System.Text.Encoding.UTF8.GetString(utfBytes), "SIP response");
                    }
                    else
                    {
                        Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3048.GetMessage(),sipRequest.getRequestURI().ToString());
                    }
				}
			}
			catch (Exception e)
			{
				Prironor.Trace.ClTraceEvt.WriteEvt("CSIP.SendResponse(#) :" + e.Message +"::"+ e.Source +"::"+ e.StackTrace, EventLogEntryType.Error);
                Prironor.Trace.ClTrace.WriteLine("CSIP.SendResponse(#) :" + e.Message);
			}
		}

		/// <summary>
		/// Builds an INFO inside the dialog stored under callID, carrying xmlCSTA. For a missing
		/// key the Hashtable indexer returns null, so nothing is sent. sipURI is used only in log
		/// lines.
		/// </summary>
		public void SendInfo(string sipURI, string callID, string xmlCSTA)
		{
			try
			{
				Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3031.GetMessage(), sipURI );
				HeaderFactory headerFactory = new HeaderFactory();
				
				if( SipDialogsByURI[callID] != null)
				{
					CSipDialog _sipDialog = (CSipDialog) SipDialogsByURI[callID];
					
					SIPRequest	sipRequest = _sipDialog.sipRequest;
					
					SIPRequest infoRequest = new SIPRequest();
					infoRequest.setMethod(Request.INFO);
					
					// From and To are swapped from the stored request because this request goes
					// the other way; the request URI is the original caller's address.
					To to = new To(sipRequest.getFrom());
					
					From from = new From(sipRequest.getTo());

					infoRequest.setRequestURI(((AddressParametersHeader)to).getAddress().getURI());
					infoRequest.setFrom(from);
					infoRequest.setTo(to);
					infoRequest.setCallId(sipRequest.getCallId());
					// Each outgoing INFO or BYE uses the dialog's cseqResponse and then increments
					// it. Example: with cseqResponse 5, this INFO carries CSeq 5 INFO, and the
					// next request gets 6.
					int cse = _sipDialog.cseqResponse;
					CSeq infoCSeq = headerFactory.createCSeqHeader(cse, Request.INFO);
					infoRequest.setCSeq(infoCSeq);
					_sipDialog.cseqResponse = cse + 1;

					MaxForwards maxForwards = headerFactory.createMaxForwardsHeader(70);
					infoRequest.setMaxForwards(maxForwards);

					ArrayList list = new ArrayList();
					// Via uses the remote endpoint's address and port with a fresh branch id.
					Via via = headerFactory.createViaHeader(remoteIpEndPoint.Address.ToString(), remoteIpEndPoint.Port, "TCP", Utils.generateBranchId());
					list.Add(via);
					infoRequest.setVia(list);

					ArrayList product = new ArrayList();
					product.Add("TWS-CTIProxy-1.0");
					UserAgent userAgentHeader = headerFactory.createUserAgentHeader(product);
					infoRequest.addHeader(userAgentHeader);
					infoRequest.addHeader(headerFactory.createContentDispositionHeader("render"));
					infoRequest.addHeader(headerFactory.createMaxForwardsHeader(69));
					ContentType contentTypeHeader = headerFactory.createContentTypeHeader("application", "csta+xml");

					// The body is prefixed with an XML declaration before it is set as content.
					xmlCSTA = "<?xml?>" + xmlCSTA;
					
					infoRequest.setContent(xmlCSTA, contentTypeHeader);
					byte[] utfBytes = infoRequest.encodeAsBytes();

					if (_sipDialog.ns != null)
                    {
                        if (_sipDialog.ns.CanWrite)
                        {
                            _sipDialog.ns.Write(utfBytes, 0, utfBytes.Length);
                            parserTrace.printSipMessage(System.Text.Encoding.UTF8.GetString(utfBytes), "SIP response");
                        }
                        else
                        {
                            Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3048.GetMessage(),sipRequest.getRequestURI().ToString());
                        }
                    }
				}
			}
			catch (Exception e)
			{
				Prironor.Trace.ClTraceEvt.WriteEvt("CSIP.SendInfo(#) :" + e.Message +"::"+ e.Source +"::"+ e.StackTrace, EventLogEntryType.Error);
                Prironor.Trace.ClTrace.WriteLine("CSIP.SendInfo(#) :" + e.Message);
			}
			// Logged whether or not the INFO was sent.
			Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3043.GetMessage(), sipURI );
		}

		/// <summary>
		/// Builds a BYE the same way as SendInfo, but with no body and looked up only by sipURI. It
		/// does not remove the dialog from the table.
		/// </summary>
		public void SendBye(string sipURI)
		{
			try
			{
				Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3031.GetMessage(), sipURI );
				HeaderFactory headerFactory = new HeaderFactory();
				if (SipDialogsByURI[sipURI] != null)
				{
					CSipDialog _sipDialog = (CSipDialog) SipDialogsByURI[sipURI];
					
					SIPRequest	sipRequest = _sipDialog.sipRequest;
					
					SIPRequest infoRequest = new SIPRequest();
					infoRequest.setMethod(Request.BYE);
					
					To to = new To(sipRequest.getFrom());
					
					From from = new From(sipRequest.getTo());

					infoRequest.setRequestURI(((AddressParametersHeader)to).getAddress().getURI());
					infoRequest.setFrom(from);
					infoRequest.setTo(to);
					infoRequest.setCallId(sipRequest.getCallId());
					int cse = _sipDialog.cseqResponse;
					CSeq infoCSeq = headerFactory.createCSeqHeader(cse, Request.BYE);
					infoRequest.setCSeq(infoCSeq);
					_sipDialog.cseqResponse = cse + 1;

					MaxForwards maxForwards = headerFactory.createMaxForwardsHeader(70);
					infoRequest.setMaxForwards(maxForwards);

					ArrayList list = new ArrayList();
					Via via = headerFactory.createViaHeader(remoteIpEndPoint.Address.ToString(), remoteIpEndPoint.Port, "TCP", Utils.generateBranchId());
					list.Add(via);
					infoRequest.setVia(list);

					ArrayList product = new ArrayList();
					product.Add("TWS-CTIProxy-1.0");
					UserAgent userAgentHeader = headerFactory.createUserAgentHeader(product);
					infoRequest.addHeader(userAgentHeader);
					infoRequest.addHeader(headerFactory.createContentDispositionHeader("render"));
					infoRequest.addHeader(headerFactory.createMaxForwardsHeader(69));

					byte[] utfBytes = infoRequest.encodeAsBytes();

					if (_sipDialog.ns != null)
                    {
                        if (_sipDialog.ns.CanWrite)
                        {
                            _sipDialog.ns.Write(utfBytes, 0, utfBytes.Length);
                            parserTrace.printSipMessage(System.Text.Encoding.UTF8.GetString(utfBytes), "SIP response");
                        }
                        else
                        {
                            Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3048.GetMessage(),sipRequest.getRequestURI().ToString());
                        }
                    }
				}
			}
			catch (Exception e)
			{
				Prironor.Trace.ClTraceEvt.WriteEvt("CSIP.SendBye(#) :" + e.Message +"::"+ e.Source +"::"+ e.StackTrace, EventLogEntryType.Error);
                Prironor.Trace.ClTrace.WriteLine("CSIP.SendBye(#) :" + e.Message);
			}
			Prironor.Trace.ClTrace.WriteLine(TLiteral.KL_3043.GetMessage(), sipURI );
		}
		/// <summary>
		/// Periodically sends the system status to all open dialogs.
		/// </summary>
		public void SendSystemStatus()
		{
			// The body is built once: the XSI prefix constant followed by a KPSystemStatus element
			// with Online set to true.
			string xmlCSTA = KPGlobalConstants.CSTAp3XMLns_XSI + "<KPSystemStatus xmlns=\"" + KPGlobalConstants.CSTAp3XMLns + "\"><Online>true</Online></KPSystemStatus>";
			while (true)
			{
				// The table lock is held for the whole pass. This blocks adds and removes on the
				// receive threads and keeps the enumeration from failing on a changed table. The
				// 100 ms pause after each key falls inside it, so with 10 dialogs the lock is held
				// for at least a second.
				lock (SipDialogsByURI)
				{	
					foreach(string sipURI in SipDialogsByURI.Keys)
					{
						if (sendSystemStatus)
						{
							try
							{
								if ((SipDialogsByURI[sipURI] as CSipDialog).sendSystemStatus)
								{
									bool ml = Monitor.TryEnter(g_Lock,500);
									// The table key is passed as both URI and Call-ID. SendInfo
									// looks it up as a Call-ID, so it finds the dialog under
									// whichever key it was stored.
									SendInfo(sipURI, sipURI, xmlCSTA);							
									if(ml)
										Monitor.Exit(g_Lock);
								}
							}
							catch(Exception e)
							{
								Prironor.Trace.ClTrace.WriteLine("CSIP.SendSystemStatus: " + e.Message);
							}
						}
						Thread.Sleep(100);
					}
				}			
				// One minute between passes.
				Thread.Sleep(60000);
			}
		}
	#endregion

    }
    #endregion
}
