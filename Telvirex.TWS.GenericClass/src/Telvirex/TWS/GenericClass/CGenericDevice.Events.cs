/*
 * Builds event notices for one device and delivers them in two ways: as delimited ASCII text sent
 * by UDP to the web clients held in m_WebClients, or as CGenericEvent objects handed to the
 * generic event provider of m_genericApplication. The text builders join CConstants markers with
 * application, device and state values. The UDP senders call those builders once per client,
 * because the APP field carries each client's own m_App, and send through one UdpClient that is
 * closed in a finally block. The sendGeneric methods wrap a payload with a user GUID, an object
 * GUID and m_Device, and do nothing when the application or its provider is null. The supervision
 * path works out a state from the device's CCos and connections, publishes it to every intercom
 * group and can queue a presence update on the thread pool.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Data;
using System.Collections;
using System.Text;

using TWS_Constants;
using TWS_Logger;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Telvirex.TWS.GenericClass
{
	// Déclaration de la classe CGenericDevice
	public partial class CGenericDevice
	{	
		#region Method
		
		/// <summary>
		/// Returns the server-event text for one web client: its application, then a server-event
		/// block with the client's device and the error name as TYPE. Each of the six handled
		/// errors gives the same layout, and only the enum name differs. Any other EServerError
		/// value matches no case and returns the empty string set below.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
		// Déclaration de la méthode getXMLServerErrorEvent
		public string getXMLServerErrorEvent(EServerError Error, ref CGenericWebClient wc)
		{
			string xml = "";
			switch (Error)
			{
				case EServerError.STATE_OVERFLOW :
					xml = CConstants.EVT_BEGIN;  
					xml = xml + CConstants.APP + CConstants.EQUAL + wc.m_App + CConstants.EVT_END;  
					xml = xml + CConstants.EVT_SERVEREVENT_BEGIN;
					xml = xml + CConstants.DEVICE + CConstants.EQUAL + wc.m_Device + CConstants.EVT_END;  // Device
					// String concatenation calls the enum's ToString, so TYPE holds the member
					// name, for example STATE_OVERFLOW.
					xml = xml + CConstants.TYPE + CConstants.EQUAL + EServerError.STATE_OVERFLOW + CConstants.EVT_END;
					xml = xml + CConstants.START_EVT_END;
					xml = xml + CConstants.EVT_END;
					break;
				case EServerError.EPCI_OVERFLOW :
					xml = CConstants.EVT_BEGIN;  
					xml = xml + CConstants.APP + CConstants.EQUAL + wc.m_App + CConstants.EVT_END;  
					xml = xml + CConstants.EVT_SERVEREVENT_BEGIN;
					xml = xml + CConstants.DEVICE + CConstants.EQUAL + wc.m_Device + CConstants.EVT_END;  // Device
					xml = xml + CConstants.TYPE + CConstants.EQUAL + EServerError.EPCI_OVERFLOW + CConstants.EVT_END;
					xml = xml + CConstants.START_EVT_END;
					xml = xml + CConstants.EVT_END;
					break;
				case EServerError.NETWORK_DISCONNECTED :
					xml = CConstants.EVT_BEGIN;  
					xml = xml + CConstants.APP + CConstants.EQUAL + wc.m_App + CConstants.EVT_END;  
					xml = xml + CConstants.EVT_SERVEREVENT_BEGIN;
					xml = xml + CConstants.DEVICE + CConstants.EQUAL + wc.m_Device + CConstants.EVT_END;  // Device
					xml = xml + CConstants.TYPE + CConstants.EQUAL + EServerError.NETWORK_DISCONNECTED + CConstants.EVT_END;
					xml = xml + CConstants.START_EVT_END;
					xml = xml + CConstants.EVT_END;
					break;
				case EServerError.SERVER_TIMEOUT :
					xml = CConstants.EVT_BEGIN;  
					xml = xml + CConstants.APP + CConstants.EQUAL + wc.m_App + CConstants.EVT_END;  
					xml = xml + CConstants.EVT_SERVEREVENT_BEGIN;
					xml = xml + CConstants.DEVICE + CConstants.EQUAL + wc.m_Device + CConstants.EVT_END;  // Device
					xml = xml + CConstants.TYPE + CConstants.EQUAL + EServerError.SERVER_TIMEOUT + CConstants.EVT_END;
					xml = xml + CConstants.START_EVT_END;
					xml = xml + CConstants.EVT_END;
					break;
				case EServerError.UNKNOWN_ERROR :
					xml = CConstants.EVT_BEGIN;  
					xml = xml + CConstants.APP + CConstants.EQUAL + wc.m_App + CConstants.EVT_END;  
					xml = xml + CConstants.EVT_SERVEREVENT_BEGIN;
					xml = xml + CConstants.DEVICE + CConstants.EQUAL + wc.m_Device + CConstants.EVT_END;  // Device
					xml = xml + CConstants.TYPE + CConstants.EQUAL + EServerError.UNKNOWN_ERROR + CConstants.EVT_END;
					xml = xml + CConstants.START_EVT_END;
					xml = xml + CConstants.EVT_END;
					break;
				case EServerError.AGENT_CONNECTED :
					xml = CConstants.EVT_BEGIN;  
					xml = xml + CConstants.APP + CConstants.EQUAL + wc.m_App + CConstants.EVT_END;  
					xml = xml + CConstants.EVT_SERVEREVENT_BEGIN;
					xml = xml + CConstants.DEVICE + CConstants.EQUAL + wc.m_Device + CConstants.EVT_END;  // Device
					xml = xml + CConstants.TYPE + CConstants.EQUAL + EServerError.AGENT_CONNECTED + CConstants.EVT_END;
					xml = xml + CConstants.START_EVT_END;
					xml = xml + CConstants.EVT_END;
					break;
			}
			return xml;
		}
		
		/// <summary>
		/// Records the error as the device's last error and publishes it as a CGenericServerEvent
		/// through sendGenericEvent(object). Only NETWORK_DISCONNECTED is written to the info log.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
         	public void WebClientSendServerErrorEvent (EServerError Error)
		{
			UdpClient udpClient = new UdpClient();
            try
            {
                
					if(Error == EServerError.NETWORK_DISCONNECTED)
					{
						CLogger.Info("GenericDevice.WebClientSendServerErrorEvent(): Device {0} / Error : {1}", m_Device, Error);
				}
				// This runs before the publish, so m_LastError is updated even if sendGenericEvent
				// throws.
				m_LastError = Error;
				CGenericServerEvent genericEvent = new CGenericServerEvent(Error.ToString());	
				sendGenericEvent(genericEvent);
            }
            catch (Exception ex)
            {
            		// Failures are logged under this method's name and are not rethrown.
            		writeException(ex, MethodInfo.GetCurrentMethod().Name);
            }
            finally
            {
                udpClient.Close();
            }
		}

		
		/// <summary>
		/// Sends an instant-message event to each web client with a known address. App goes into
		/// SENDER, szSender into MESSAGE and szMessage into TEXT, while DEVICE and CALLER both
		/// carry m_Device.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
		 public void WebClientSendUdpMessage (string szSender, string szMessage, string App)
		 {
			UdpClient udpClient = new UdpClient();

            try
			{
				byte[] sendBytes;
				String udpMessage;
				// A null m_WebClients makes the foreach throw, which the outer catch logs, so
				// nothing is sent.
				foreach (DictionaryEntry Pair in (SortedList)m_WebClients)
				{
					CGenericWebClient webclient = (CGenericWebClient)Pair.Value;
					
					if(0== webclient.m_IP.Address)
					{
					// ne rien faire, on ne peut pas récupérer l'adresse IP source 	
					}
					else
					{
						udpMessage  =CConstants.EVT_BEGIN;
						udpMessage=udpMessage+ CConstants.APP+CConstants.EQUAL+webclient.m_App+CConstants.EVT_END;
                                                udpMessage=udpMessage+ CConstants.SENDER+CConstants.EQUAL+App+CConstants.EVT_END;
						udpMessage=udpMessage+ CConstants.TYPE+CConstants.EQUAL+CConstants.EVT_IM+CConstants.EVT_END;
						udpMessage=udpMessage+ CConstants.DEVICE+CConstants.EQUAL+m_Device+CConstants.EVT_END;
						udpMessage=udpMessage+ CConstants.CALLER+CConstants.EQUAL+m_Device+CConstants.EVT_END;
						udpMessage=udpMessage+ CConstants.MESSAGE+CConstants.EQUAL+szSender+CConstants.EVT_END;
						udpMessage=udpMessage+ CConstants.TEXT+CConstants.EQUAL+szMessage+CConstants.EVT_END;
						udpMessage=udpMessage+ CConstants.EVT_END;
						// ASCII encoding turns every non-ASCII character, such as an accented
						// letter in szMessage, into '?'.
						sendBytes = Encoding.ASCII.GetBytes(udpMessage);
						
						CLogger.Info("GenericDevice.WebClientSendUdpMessage: Device: {0} - WebClient {1} - Port {2}", m_Device, webclient.m_IP, webclient.m_Port);
						
						// This inner try keeps one failing client from stopping delivery to the
						// rest of the list.
						try
						{
							// The datagram goes to m_EP, while the log line above reports m_IP and
							// m_Port.
							udpClient.Send(sendBytes, sendBytes.Length, webclient.m_EP);
						}
						catch (Exception e)
						{ 
							writeException(e, "Method Send");	
						}
					}
					
				}					
			}
			catch (Exception e)
			{ 
				writeException(e, "Method Send");	
			}
			finally
			{
				udpClient.Close();
			}
         }
		 
		 
		 /// <summary>
		 /// Returns the agent-event text for one web client. Only the APP value depends on the
		 /// client. Domain, device, offered device (m_Device again) and the name of m_agentState
		 /// come from this device.
		 /// </summary>
		 [MethodImpl (MethodImplOptions.NoInlining)]
                
		 public string getXMLAgentEvent(ref CGenericWebClient wc)
		 {
			return 
					CConstants.EVT_BEGIN +
					CConstants.APP +
					CConstants.EQUAL +
					wc.m_App +
					CConstants.EVT_END +
					CConstants.DOMAIN +
					CConstants.EQUAL +
					m_domainName + 
					CConstants.EVT_END +
					CConstants.EVT_AGENTEVENT_BEGIN + 
					CConstants.DEVICE +
					CConstants.EQUAL +
					m_Device +  
					CConstants.EVT_END +
					CConstants.OFFERED_DEVICE +
					CConstants.EQUAL +
					m_Device +
					CConstants.EVT_END +
					CConstants.STATE +
					CConstants.EQUAL +    
					m_agentState.ToString() +
					CConstants.EVT_END +
					CConstants.EVT_END; 
		 }

			/// <summary>
			/// Pushes the current agent state to every web client that has a nonzero address.
			/// Unlike WebClientSendUdpMessage, it checks for a null client list first, so an absent
			/// list sends and logs nothing.
			/// </summary>
			[MethodImpl (MethodImplOptions.NoInlining)]
	
			public void WebClientSendAgentEvent()
			{
				UdpClient udpClient = new UdpClient();
				try
				{
					if(m_WebClients != null)
					{
						foreach (DictionaryEntry Pair in (SortedList)m_WebClients)
						{
							CGenericWebClient webclient = (CGenericWebClient)Pair.Value;
					
							if(0== webclient.m_IP.Address)
							{
								// ne rien faire, on ne peut pas récupérer l'adresse IP source 	
							}
							else
							{
								// The text is rebuilt for each client because APP differs from one
								// client to the next.
								string udpMessage = getXMLAgentEvent(ref webclient);
								byte[] sendBytes = Encoding.ASCII.GetBytes(udpMessage);
							
								CLogger.Info("GenericDevice.WebClientSendAgentEvent: Device: {0} - WebClient {1} - Port {2}", m_Device, webclient.m_IP, webclient.m_Port);
							
								try
								{
									udpClient.Send(sendBytes, sendBytes.Length, webclient.m_EP);
								}
								catch (Exception e)
								{ 
									// A failed send is logged and the loop moves on to the next
									// client.
									writeException(e, "GenericDevice.WebClientSendAgentEvent: Method SendTo");	
								}
							}
						}
					}					
				}
				catch (Exception e)
				{ 
					writeException(e, "GenericDevice.WebClientSendAgentEvent: Method SendTo");	
				}
				finally
				{
					udpClient.Close();
				}
			}
		 
		 /// <summary>
		 /// Returns null for a null connection. Otherwise it builds a supervision block in which
		 /// DEVICE and SUPERVISED_DEVICE are both connection.m_deviceNumber, with the first user's
		 /// display name and the connection's state name.
		 /// </summary>
		 [MethodImpl (MethodImplOptions.NoInlining)]
                
		 public string getXMLSupervisionEvent(ref CGenericConnectionSupervision connection, string App)
		 {
			String result = null;
			
			if(connection != null)
			{
				result	=CConstants.EVT_BEGIN;
				result=result+ CConstants.APP+CConstants.EQUAL+App+CConstants.EVT_END;
				result=result+ CConstants.EVT_SUPEREVENT_BEGIN;
				result=result+ CConstants.DEVICE+CConstants.EQUAL+connection.m_deviceNumber+CConstants.EVT_END;
				result=result+ CConstants.SUPERVISED_DEVICE+CConstants.EQUAL+connection.m_deviceNumber+CConstants.EVT_END;
				// The first entry of connection.m_Users must be non-null, or this line throws.
				result=result+ CConstants.SUPERVISED_USER+CConstants.EQUAL+connection.m_Users[0].m_UserDisplay +CConstants.EVT_END;
				result=result+ CConstants.STATE+CConstants.EQUAL+connection.m_currentState.ToString()+CConstants.EVT_END;
				result=result+ CConstants.EVT_END;
				// The removal runs on the finished text, so TELEPHONY_SPACE is stripped from every
				// field, including the application and the display name.
				result  =  result.Replace(CConstants.TELEPHONY_SPACE, CConstants.EMPTY_STRING);
			}
			return result;
						
		 }
		 
		 /// <summary>
		 /// Broadcasts a connection's supervision state to web clients. Unlike the other UDP
		 /// senders, it does not check for a zero IP address.
		 /// </summary>
		 [MethodImpl (MethodImplOptions.NoInlining)]
                
         	 public void WebClientSendSupervisionEvent(ref CGenericConnectionSupervision connection)
		 {
			UdpClient udpClient = new UdpClient();

            try
			{
				foreach (DictionaryEntry Pair in (SortedList)m_WebClients)
				{

					CGenericWebClient webclient = (CGenericWebClient)Pair.Value;
	
					// A client watching the supervised device itself is skipped, and a client with
					// an empty device always receives the event. With m_deviceNumber "2001", a
					// client on "2001" is skipped, while one on "2002" or "" gets the message. A
					// null connection throws here at the first client and ends in the outer catch.
					if((connection.m_deviceNumber !=webclient.m_Device)||(webclient.m_Device == CConstants.EMPTY_STRING))
					{
						string udpMessage =getXMLSupervisionEvent(ref connection, webclient.m_App);
						
						// On envoi au WSCC
						byte[] sendBytes = Encoding.ASCII.GetBytes(udpMessage);
						
						CLogger.Info("GenericDevice.WebClientSendSupervisionEvent: Device: {0} - WebClient {1} - Port {2}", connection.m_deviceNumber, webclient.m_IP, webclient.m_Port);
						
						try
						{
							udpClient.Send(sendBytes, sendBytes.Length, webclient.m_EP);
						}
						catch (Exception udpEx)
						{
							// A send failure for one client is logged, and the loop goes on with
							// the rest.
							CLogger.Error(udpEx, true);
						}
					}
					
									
				}
					
			}
			catch (Exception ex)
			{
				CLogger.Error(ex, true);
			}
			finally
			{
				udpClient.Close();
			}
         	}

		
		/// <summary>
		/// Publishes a payload under this device's user GUID, with the device GUID as the object
		/// GUID. Like every sendGeneric variant here, it is silently dropped when the application
		/// or its provider is null.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
		 public void sendGenericEvent(object objectEvent)
		 {
			 if (m_genericApplication != null && m_genericApplication.m_genericEventProvider != null)
			 {
				var genericEvent = new CGenericEvent(m_UserGuid, m_DeviceGuid, m_Device, objectEvent);
				m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
        		 }
		 }
		 
		/// <summary>
		/// Under lock(this), marks every connection with FORCE_SYNCHRONIZATION for the duration of
		/// the provider call, then sets each one to NONE. Whatever reason a connection held before,
		/// it ends with NONE. Nothing is sent when p_genericConnections is null. Other callers that
		/// lock this device wait while the provider runs.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
		 public void sendGenericEventWhenStarting(object objectEvent)
		 {
			 if (m_genericApplication != null && m_genericApplication.m_genericEventProvider != null)
			 {    
					lock(this)
					{
						if(p_genericConnections != null)
						{
							foreach(object o in p_genericConnections.Values)
							{
								CGenericConnection connection = (CGenericConnection)o;
								connection.m_eventReason = EEventReason.FORCE_SYNCHRONIZATION;	
							}
						
							var genericEvent = new CGenericEvent(m_UserGuid, m_DeviceGuid, m_Device, objectEvent);
							m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
						
							foreach(object o in p_genericConnections.Values)
							{
								CGenericConnection connection = (CGenericConnection)o;
								connection.m_eventReason = EEventReason.NONE;	
							}
						}
					}
			}
         }
		
		/// <summary>
		/// Same as the payload-only overload, but the caller chooses the object GUID. The
		/// supervision broadcast uses this to address each intercom group.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
		 public void sendGenericEvent(string objectGuid, object objectEvent)
		 {
			 if (m_genericApplication != null && m_genericApplication.m_genericEventProvider != null)
			 {
				var genericEvent = new CGenericEvent(m_UserGuid, objectGuid, m_Device, objectEvent);
				m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
        		 }
		 }
		 
		/// <summary>
		/// Both the user GUID and the object GUID come from the caller; only the device is taken
		/// from this instance.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
		 public void sendGenericEvent(string userGuid, string objectGuid, object objectEvent)
		 {
			 if (m_genericApplication != null && m_genericApplication.m_genericEventProvider != null)
			 {
				var genericEvent = new CGenericEvent(userGuid, objectGuid, m_Device, objectEvent);
				m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
        		 }
		 }
		
		/// <summary>
		/// Publishes whatever getQueuedCcos returns under queueGuid, with no check for null or an
		/// empty array.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
		 public void sendGenericQueueEvent()
		 {
			 if (m_genericApplication != null && m_genericApplication.m_genericEventProvider != null)
			 {
				CGenericQueuedCCo[] CCos = getQueuedCcos();
				var genericEvent = new CGenericEvent(m_UserGuid, queueGuid, m_Device, CCos);
				m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
        		 }
		 }
		 
		/// <summary>
		/// Publishes only the queued CCos tied to the given connection, and only when the array is
		/// non-empty and its first entry has m_QueueConnections.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                
		 public void sendGenericQueueCCoEvent(CGenericConnection connection)
		 {
			 if (m_genericApplication != null && m_genericApplication.m_genericEventProvider != null)
			 {
				CGenericQueuedCCo[] CCos = getQueuedCcos(connection);

				if(CCos != null && CCos.Length>0 && CCos[0].m_QueueConnections != null)
				{
					var genericEvent = new CGenericEvent(m_UserGuid, queueGuid, m_Device, CCos);
					m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
				}
			}
		 }

		 /// <summary>
		 /// Does nothing unless queueGuid is set. The conversation speakers are updated before the
		 /// CCo array is read for the event.
		 /// </summary>
		 [MethodImpl (MethodImplOptions.NoInlining)]
                
		 public void sendGenericQueueEvent(CGenericConnection connection)
		 {
		 	if(queueGuid != null)
			{
					updateQueueConversationSpeakers(connection);
					sendGenericQueueCCoEvent(connection);
			}
		 }
		 
		/// <summary>
		/// Addresses the payload to supervisorGuid rather than to the device GUID.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
                 
		 public void sendGenericSupervisionEvent(object objectEvent)
		 {
			
			 if (m_genericApplication != null && m_genericApplication.m_genericEventProvider != null)
			 {
				var genericEvent = new CGenericEvent(m_UserGuid, supervisorGuid, m_Device, objectEvent);
				m_genericApplication.m_genericEventProvider.sendGenericEvent(genericEvent, true);
        		 }
		 }
		 
		 /// <summary>
		 /// Builds one supervision snapshot from the connection and sends that same object to each
		 /// intercom group, with the group entry as the object GUID. A null m_intercomGroups sends
		 /// nothing.
		 /// </summary>
		 [MethodImpl (MethodImplOptions.NoInlining)]
                 
		 public void sendGenericSupervisionEvent(CGenericConnection connection)
		 {
		 	if(null != m_intercomGroups)
		    {
				CGenericConnectionSupervision supervision = new CGenericConnectionSupervision(ref connection);
				for(int i = 0 ; i < m_intercomGroups.Length ; i++)
				{
					sendGenericEvent(m_intercomGroups[i], supervision);
				}
			} 
		 }
		 
		 /// <summary>
		 /// Works out the supervision state from the number of CCos on the device: zero gives
		 /// UNAVAILABLE, one follows that CCo's state, and more follow the established or delivered
		 /// connections. The result goes to every intercom group and, when TelephonyPresenceEnabled
		 /// is set, to the presence database. Some branches return early and publish nothing.
		 /// </summary>
		 [MethodImpl (MethodImplOptions.NoInlining)]
                 
		 public void sendGenericSupervisionEvent(CGenericConnection connection, ECCoState state)
		 {
			CGenericConnectionSupervision supervision = null;


			try
			{
				supervision = new CGenericConnectionSupervision(ref connection);
			 
				if(null != m_intercomGroups)
				{
					// For a single CCo, NONE gives UNAVAILABLE and RINGING gives OFFERED. Any
					// other state gives ESTABLISHED, with the user replaced by the established
					// connection's party, or by an empty CGenericUser when there is none.
					if(p_genericCCos.Count ==1)
					{
						IEnumerator ccoEnum = p_genericCCos.Values.GetEnumerator();
						// Count is 1, so MoveNext is sure to land on an entry. If that value is
						// not a CGenericCCo, the 'as' cast gives null and the next line throws
						// into the catch.
						ccoEnum.MoveNext();
						CGenericCCo cco = ccoEnum.Current as CGenericCCo;
						if(cco.m_ccoState == ECCoState.NONE)
						{
							supervision.m_currentState = EConnectionState.UNAVAILABLE;
						}
						else if (cco.m_ccoState == ECCoState.RINGING)
						{
							supervision.m_currentState = EConnectionState.OFFERED;
						}
						else
						{
							CGenericConnection connec = getGenericEstablishedConnection();
							if(connec == null)
							{
								supervision.m_Users[0] = new CGenericUser();
							}
							else
							{
								// A missing first user yields an empty number rather than an
								// exception.
								string number = (connec.m_Users[0] == null ? "" : connec.m_Users[0].m_rawUserNumber);

								supervision.m_Users[0] = new CGenericUser(connec.m_domainGuid, connec.m_connectionDirection , number);
							}
							supervision.m_currentState = EConnectionState.ESTABLISHED;
						}
					}
					else if(p_genericCCos.Count >1)
					{
						// With several CCos and no established connection, the state is OFFERED
						// unless an outgoing delivered connection exists, in which case it is
						// ESTABLISHED.
						CGenericConnection connec = getGenericEstablishedConnection();
						if(connec == null)
						{
							CGenericConnection deliverOut = getGenericDeliveredOutConnection();
							if(deliverOut == null)
							{
								supervision.m_currentState = EConnectionState.OFFERED;	
							}
							else
							{
								supervision.m_currentState = EConnectionState.ESTABLISHED;		
							}
							
							CGenericConnection deliverIn = getGenericDeliveredInConnection(connection.m_connectionId);
							// If a delivered incoming connection matches this connection's id, the
							// method returns without broadcasting and without any presence update.
							if(deliverIn != null)
							{
								return;
							}
						}
						else
						{
							// The snapshot's state was copied from the connection by the
							// constructor. Unless it is UNAVAILABLE, the established party and
							// ESTABLISHED are used, except on a PBX other than
							// ALCATEL_INTERNET_ARCHITECTURE when the connection is an incoming
							// OFFERED one. In that case the copied state and user are kept.
							if(supervision.m_currentState != EConnectionState.UNAVAILABLE)
							{
								
								if((m_pbxType== EPbxType.ALCATEL_INTERNET_ARCHITECTURE) || (connection.m_currentState != EConnectionState.OFFERED) || (connection.m_connectionDirection != EConnectionDirection.INCOMING))
								{
									string number = (connec.m_Users[0] == null ? "" : connec.m_Users[0].m_rawUserNumber);

									supervision.m_Users[0] = new CGenericUser(connec.m_domainGuid, connec.m_connectionDirection, number);
									supervision.m_currentState = EConnectionState.ESTABLISHED;
								}
							}
							else
							{
								// An UNAVAILABLE connection while another is established is
								// re-published from a connection still on the device: a delivered
								// incoming one (except on ALCATEL_INTERNET_ARCHITECTURE) or the
								// established one. The nested call does the broadcasting, and this
								// call returns.
								CGenericConnection deliverIn = getGenericDeliveredInConnection("");
								if(deliverIn != null && m_pbxType!= EPbxType.ALCATEL_INTERNET_ARCHITECTURE)
								{
									sendGenericSupervisionEvent(deliverIn , ECCoState.IDLE);
								}
								else
								{
									sendGenericSupervisionEvent(connec , ECCoState.IDLE);
								}
								

								return;
							}
						}
					}
					else
					{
						// No CCos left on the device means UNAVAILABLE.
						supervision.m_currentState = EConnectionState.UNAVAILABLE;
					}
						
					for(int i = 0 ; i < m_intercomGroups.Length ; i++)
					{
						sendGenericEvent(m_intercomGroups[i], supervision);
					}
				}
				
				// This also runs when m_intercomGroups is null, and then the state is the one the
				// constructor copied from the connection.
				if(supervision != null && TelephonyPresenceEnabled)
				{
					// Summary carries the first user's public number, or the empty string when
					// there is no first user. Start is the local time.
					CPresenceInfo presenceInfo = new CPresenceInfo()
					{
						Type = EPresenceType.PORTABILITY,
						UserPresenceGuid = m_UserGuid,
						StatusBusy = supervision.m_currentState.ToString(),
						Summary = (supervision.m_Users != null && supervision.m_Users[0] != null ? supervision.m_Users[0].m_publicUserNumber : ""),
						Start = DateTime.Now
					};

					// The database request runs on a thread-pool thread, so the caller does not
					// wait for it. Exceptions raised inside the work item are outside this try
					// block.
					ThreadPool.QueueUserWorkItem(delegate(object presence)
					{
						CDatabaseRequest request = new CDatabaseRequest("SendPresence");
						request.addParameter("MyPresence", presence);
						request.send();
					}, presenceInfo);
				}
			}
			catch(Exception ex)
			{
				// Any failure while building or publishing is logged and swallowed, so callers
				// never see it.
				CLogger.Error(ex);
			}
		}
		#endregion
	}
}
