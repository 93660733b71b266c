/*
 * Holds one polling client's state: its token id, the queue of events not yet handed to it, and
 * the auto-reset signal that wakes its waiting poll.
 */
using System;
using System.Collections.Generic;
using Telvirex.TWS.GenericClass;
using System.Threading;

namespace SytaTec
{
    public class CClient
    {
        public String eventTokenGuid;
        public Queue<CTLKGenericEvent> evtlist;
        public DateTime lastRequest;
        public AutoResetEvent evtEvent;

        public CClient(String idGuid)
        {
            eventTokenGuid = idGuid;
            evtlist = new Queue<CTLKGenericEvent>();
            evtEvent = new AutoResetEvent(false);
        }

    }
}
