/*
 * Relays events from a receive-event socket to clients that poll for them with long-held requests.
 * ConnectToEventService must run first, since it creates the serializer and the per-user table
 * that every other method uses. Connect registers a user and returns a token of the form
 * clientGuid+userGuid. GetEvent uses that token to register the client and wait for one event,
 * while OnEventReceived converts each incoming event and fans it out to all clients of its user.
 * Disconnect wakes a waiting poll and releases the client.
 */
using System;
using System.Collections.Generic;
using Telvirex.TWS.GenericClass;
using System.Net.Sockets;

namespace SytaTec
{
    public class CEvent
    {
        public CGenericSocketClient _genericRecvEventProvider;
        CGenericEventSerializer serializer_telvirex;
        /// <summary>
        /// Maps a user id to the CUserEvent holding that user's clients; guarded by locking on
        /// itself.
        /// </summary>
        Dictionary<String, CUserEvent> listUserEvent;

        public void ConnectToEventService(String ip)
        {
            Prironor.Trace.ClTrace.WriteLine("Entering CEvent.ConnectToEventService");

            _genericRecvEventProvider = new CGenericSocketClient("", OnEventReceived, true, true, TWS_Constants.ESocketServerType.RECV_EVENT_SERVER, null, 0);

            serializer_telvirex = new CGenericEventSerializer();
            listUserEvent = new Dictionary<string, CUserEvent>();
        }

        /// <summary>
        /// The input is either serialized XML or an already built CGenericEvent; any other type
        /// leaves genericEvent null and is ignored. Holding lock(this) keeps enqueuing from
        /// overlapping GetEvent's dequeuing.
        /// </summary>
        private void OnEventReceived(object c)
        {
            lock (this)
            {
                try
                {
                    CGenericEvent genericEvent = null;

                    if (c is String)
                        genericEvent = serializer_telvirex.deserializeXmlToGenericEvent((String)c);
                    else if (c is CGenericEvent)
                        genericEvent = ((CGenericEvent)c);

                    String eventUserGuid;

                    // Events that failed to deserialize or have no object name are dropped.
                    if (genericEvent == null || genericEvent.objectName == null)
                        return;

                    eventUserGuid = genericEvent.userGuid;
                    CUserEvent user;
                    lock (listUserEvent)
                    {
                        listUserEvent.TryGetValue(eventUserGuid, out user);
                    }
                    // Events for a user that Connect never registered are dropped.
                    if (user != null)
                    {

                        // Only the first non-null payload is used, checked in the order call,
                        // connection supervision, presence.
                        if (genericEvent.genericCallEvent != null)
                        {
                            CGenericCCo[] genericCCos = genericEvent.genericCallEvent;

                            CTLKCallEvent callEvt = new CTLKCallEvent();

                            callEvt.objectGuid = genericEvent.objectGuid;
                            callEvt.objectName = genericEvent.objectName;
                            callEvt.userGuid = genericEvent.userGuid;
                            callEvt.eventType = genericEvent.eventType;

                            callEvt.genericCCOs = genericCCos;

                            // Enqueues the same event object for each client already registered
                            // for this user; a token that has not polled yet receives nothing.
                            user.AddEvent(callEvt);

                            if (user.canRemove)
                                lock (listUserEvent)
                                {
                                    listUserEvent.Remove(eventUserGuid);
                                }
                        }
                        else if (genericEvent.genericCallSupervisionEvent != null)
                        {
                            CGenericConnectionSupervision supervision =
                                genericEvent.genericCallSupervisionEvent;

                            CTLKConnectionSupervisionEvent callSupEvt = new CTLKConnectionSupervisionEvent();
                            callSupEvt.objectGuid = genericEvent.objectGuid;
                            callSupEvt.objectName = genericEvent.objectName;
                            callSupEvt.userGuid = genericEvent.userGuid;
                            callSupEvt.eventType = genericEvent.eventType;

                            callSupEvt.genericConnectionSupervision = supervision;

                            user.AddEvent(callSupEvt);

                            if (user.canRemove)
                                lock (listUserEvent)
                                {
                                    listUserEvent.Remove(eventUserGuid);
                                }
                        }
                        else if (genericEvent.genericPresenceEvent != null)
                        {
                            CGenericPresence[] presenceEvt = genericEvent.genericPresenceEvent;
                            CTLKPresenceEvent callPres = new CTLKPresenceEvent();
                            callPres.objectGuid = genericEvent.objectGuid;
                            callPres.objectName = genericEvent.objectName;
                            callPres.userGuid = genericEvent.userGuid;
                            callPres.eventType = genericEvent.eventType;

                            callPres.genericPresences = presenceEvt;

                            user.AddEvent(callPres);
                            if (user.canRemove)
                                lock (listUserEvent)
                                {
                                    listUserEvent.Remove(eventUserGuid);
                                }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and not rethrown to the socket callback.
                    TWS_Logger.CLogger.Error(e);
                }
            }
        }

        /// <summary>
        /// Connecting the same user twice keeps the existing entry and its clients.
        /// </summary>
        public String Connect(string userGuid)
        {
            lock (listUserEvent)
            {
                if (!listUserEvent.ContainsKey(userGuid))
                    listUserEvent.Add(userGuid, new CUserEvent(userGuid));
            }

            // For user "u1" this yields "<new guid>+u1"; the GUID text contains no '+', so
            // Disconnect and GetEvent can split it back.
            return Guid.NewGuid().ToString() + "+" + userGuid;
        }

        public int Disconnect(string idEventGuid)
        {
            // Index 0 is the client id and index 1 the user id; any text after a second '+' is
            // ignored.
            String[] idGuidList = idEventGuid.Split("+".ToCharArray());

            if (idGuidList.Length < 2)
                return -1;
            String idGuid = idGuidList[0];
            String userGuid = idGuidList[1];
            
            lock (listUserEvent)
            {
                if(listUserEvent.ContainsKey(userGuid))
                {
                    CUserEvent user = listUserEvent[userGuid];
                    if (user.clientList.ContainsKey(idGuid))
                    {
                        // Wakes a GetEvent blocked on this client so it returns before its 30
                        // second timeout.
                        user.clientList[idGuid].evtEvent.Set();
                    }

                    // The client may stay listed, because RemoveClient only deletes after 60
                    // seconds without a poll; the user entry goes only once no clients remain.
                    user.RemoveClient(idGuid);

                    if (user.clientList.Count == 0)
                    {
                        listUserEvent.Remove(userGuid);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns one event, or null if the token is malformed, the user is not connected, or
        /// nothing arrives within 30 seconds.
        /// </summary>
        public CTLKGenericEvent GetEvent(string idEventGuid)
        {
            CTLKGenericEvent nextEvent = null;

            String[] idGuidList = idEventGuid.Split("+".ToCharArray());

            if (idGuidList.Length < 2)
                return null;
            String idGuid = idGuidList[0];
            String userGuid = idGuidList[1];

            CUserEvent user;
            lock (listUserEvent)
            {
                listUserEvent.TryGetValue(userGuid, out user);
            }
            if (user != null)
            {
                CClient client;
                bool waitForEvent;
                lock (this)
                {
                    // The first poll for a token creates its client and queue, and each poll
                    // refreshes the user's access time.
                    client = user.AddClient(idGuid);
                    waitForEvent = client.evtlist.Count == 0;
                    if (!waitForEvent)
                    {
                        nextEvent = client.evtlist.Dequeue();
                    }
                }

                // The wait happens outside the lock so OnEventReceived can enqueue meanwhile;
                // WaitOne returns false after 30000 ms.
                if (waitForEvent)
                {
                    //Waiting for event
                    if (client.evtEvent.WaitOne(30000,true)) 
                    {
                        lock (this)
                        {
                            // The signal can also come from Disconnect, so the queue is rechecked
                            // and null returned when it is empty.
                            if (client.evtlist.Count > 0)
                            {
                                nextEvent = client.evtlist.Dequeue();
                            }
                        }
                    }
                }

                lock (this)
                {
                    // Removal of an emptied client succeeds only if over 60 seconds have passed
                    // since any client of this user last polled.
                    if (client.evtlist.Count == 0)
                    {
                        user.RemoveClient(client.eventTokenGuid);
                    }
                }
            }

            return nextEvent;
        }
    }
}
