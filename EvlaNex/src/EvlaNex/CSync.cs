/*
 * Holds a first-in, first-out queue of CContactsSync items and a settable thread reference.
 */
using System.Collections.Generic;
using System.Threading;


using Independentsoft.Exchange;
using System.Security.Cryptography.X509Certificates;

namespace EvlaNex
{
    public class CSync
    {
        private Queue<CContactsSync> _syncs;
        private Thread _syncThread;

        /// <summary>
        /// Returns the queue made in the constructor, so callers enqueue and dequeue on it
        /// directly; SyncThread stays null until set.
        /// </summary>
        public Queue<CContactsSync> Syncs { get { return _syncs; } }
        public Thread SyncThread { get { return _syncThread; } set { _syncThread = value; } }

        public CSync()
        {
            _syncs = new Queue<CContactsSync>();
        }

    }
}
