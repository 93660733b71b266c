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
        Dictionary<String, CUserEvent> listUserEvent;

        public void ConnectToEventService(String ip)
        {
            Prironor.Trace.ClTrace.WriteLine("Entering CEvent.ConnectToEventService");

            _genericRecvEventProvider = new CGenericSocketClient("", OnEventReceived, true, true, TWS_Constants.ESocketServerType.RECV_EVENT_SERVER, null, 0);

            serializer_telvirex = new CGenericEventSerializer();
            listUserEvent = new Dictionary<string, CUserEvent>();
        }

        private void OnEventReceived(object c)
        {
            lock (this)
            {
                try
                {
                    CGenericEvent genericEvt1 = null;

                    if (c is String)
                        genericEvt1 = serializer_telvirex.deserializeXmlToGenericEvent((String)c);
                    else if (c is CGenericEvent)
                        genericEvt1 = ((CGenericEvent)c);

                    String userGuid1;

                    if (genericEvt1 == null || genericEvt1.objectName == null)
                        return;

                    userGuid1 = genericEvt1.userGuid;
                    CUserEvent user;
                    lock (listUserEvent)
                    {
                        listUserEvent.TryGetValue(userGuid1, out user);
                    }
                    if (user != null)
                    {

                        if (genericEvt1.genericCallEvent != null)
                        {
                            CGenericCCo[] genericCCos = genericEvt1.genericCallEvent;

                            CTLKCallEvent callEvt = new CTLKCallEvent();

                            callEvt.objectGuid = genericEvt1.objectGuid;
                            callEvt.objectName = genericEvt1.objectName;
                            callEvt.userGuid = genericEvt1.userGuid;
                            callEvt.eventType = genericEvt1.eventType;

                            callEvt.genericCCOs = genericCCos;

                            user.AddEvent(callEvt);

                            if (user.canRemove)
                                lock (listUserEvent)
                                {
                                    listUserEvent.Remove(userGuid1);
                                }
                        }
                        else if (genericEvt1.genericCallSupervisionEvent != null)
                        {
                            CGenericConnectionSupervision supEvt1 =
                                genericEvt1.genericCallSupervisionEvent;

                            CTLKConnectionSupervisionEvent callSupEvt = new CTLKConnectionSupervisionEvent();
                            callSupEvt.objectGuid = genericEvt1.objectGuid;
                            callSupEvt.objectName = genericEvt1.objectName;
                            callSupEvt.userGuid = genericEvt1.userGuid;
                            callSupEvt.eventType = genericEvt1.eventType;

                            callSupEvt.genericConnectionSupervision = supEvt1;

                            user.AddEvent(callSupEvt);

                            if (user.canRemove)
                                lock (listUserEvent)
                                {
                                    listUserEvent.Remove(userGuid1);
                                }
                        }
                        else if (genericEvt1.genericPresenceEvent != null)
                        {
                            CGenericPresence[] presenceEvt = genericEvt1.genericPresenceEvent;
                            CTLKPresenceEvent callPres = new CTLKPresenceEvent();
                            callPres.objectGuid = genericEvt1.objectGuid;
                            callPres.objectName = genericEvt1.objectName;
                            callPres.userGuid = genericEvt1.userGuid;
                            callPres.eventType = genericEvt1.eventType;

                            callPres.genericPresences = presenceEvt;

                            user.AddEvent(callPres);
                            if (user.canRemove)
                                lock (listUserEvent)
                                {
                                    listUserEvent.Remove(userGuid1);
                                }
                        }
                    }
                }
                catch (Exception e)
                {
                    TWS_Logger.CLogger.Error(e);
                }
            }
        }

        public String Connect(string userGuid)
        {
            lock (listUserEvent)
            {
                if (!listUserEvent.ContainsKey(userGuid))
                    listUserEvent.Add(userGuid, new CUserEvent(userGuid));
            }

            return Guid.NewGuid().ToString() + "+" + userGuid;
        }

        public int Disconnect(string idEventGuid)
        {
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
                        user.clientList[idGuid].evtEvent.Set();
                    }

                    user.RemoveClient(idGuid);

                    if (user.clientList.Count == 0)
                    {
                        listUserEvent.Remove(userGuid);
                    }
                }
            }
            return 0;
        }

        public CTLKGenericEvent GetEvent(string idEventGuid)
        {
            CTLKGenericEvent evt1 = null;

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
                    client = user.AddClient(idGuid);
                    waitForEvent = client.evtlist.Count == 0;
                    if (!waitForEvent)
                    {
                        evt1 = client.evtlist.Dequeue();
                    }
                }

                if (waitForEvent)
                {
                    //Waiting for event
                    if (client.evtEvent.WaitOne(30000,true)) 
                    {
                        lock (this)
                        {
                            if (client.evtlist.Count > 0)
                            {
                                evt1 = client.evtlist.Dequeue();
                            }
                        }
                    }
                }

                lock (this)
                {
                    if (client.evtlist.Count == 0)
                    {
                        user.RemoveClient(client.eventTokenGuid);
                    }
                }
            }

            return evt1;
        }
    }
}
