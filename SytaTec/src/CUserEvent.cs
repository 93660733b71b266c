/*
 * Tracks the clients polling on behalf of one user and fans each incoming event out to them.
 * AddClient creates or returns the client for a token and stamps the access time; RemoveClient
 * deletes a client only when more than 60 seconds have passed since AddClient was last called for
 * any client of this user. Each method works under a lock on clientList.
 */
using System;
using System.Collections.Generic;
using Telvirex.TWS.GenericClass;

namespace SytaTec
{
    public class CUserEvent
    {
        public String userGuid;
        public int clientLength;
        public Dictionary<String, CClient> clientList;

        /// <summary>
        /// When true, CEvent drops this user's entry after delivering an event.
        /// </summary>
        public bool canRemove;


        /// <summary>
        /// Both are per user, not per client, so a poll by any client resets the removal clock.
        /// </summary>
        private DateTime last, lastClientAccess; 

        public CUserEvent(String _userGuid)
        {
            clientList = new Dictionary<string, CClient>();
            canRemove = false;
        }

        public CClient AddClient(string eventTokenGuid)
        {
            CClient cl = null;
            lock (clientList)
            {
                last = lastClientAccess = DateTime.Now;

                if (!clientList.ContainsKey(eventTokenGuid))
                {
                    cl = new CClient(eventTokenGuid);
                    clientList.Add(eventTokenGuid, cl);
                }
                else
                {
                    cl = clientList[eventTokenGuid];
                }
            }
            return cl;
        }

        public void RemoveClient(String eventTokenGuid)
        {
            lock (clientList)
            {
                if (clientList.ContainsKey(eventTokenGuid))
                {
                    last = DateTime.Now;
                    // With the last AddClient at t=0, a RemoveClient at t=45 keeps the client and
                    // one at t=61 removes it.
                    if ((last - lastClientAccess).TotalSeconds > 60)
                    {
                        clientList.Remove(eventTokenGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when at least one client got the event, otherwise -1 and the event is
        /// discarded.
        /// </summary>
        public int AddEvent(CTLKGenericEvent evt)
        {
            int result = -1; //aucun enregistrement trouvé
            lock (clientList)
            {
                if (clientList.Count > 0)
                {
                    foreach (CClient c in clientList.Values)
                    {
                        c.evtlist.Enqueue(evt);
                        // Each enqueue sets the client's signal, releasing a GetEvent waiting on
                        // it.
                        c.evtEvent.Set();
                    }
                    result = 0; //enregistrement trouvé

                }
                else
                {
                    last = DateTime.Now;
                    TimeSpan ts = last - lastClientAccess;
                }
            }
            return result;
        }

    }
}
