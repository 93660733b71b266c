using System.Collections.Generic;
using System.Threading;
using TWS_Logger;

namespace EmptyClass
{
    /// <summary>
    /// Takes the records the recorder finished, one after the other. The audio conversion itself
    /// is not in the repository: each record is logged with its duration.
    /// </summary>
    public class CConverter
    {
        private readonly Queue<CRDeviceRecord> _records = new Queue<CRDeviceRecord>();
        private readonly AutoResetEvent _recordQueued = new AutoResetEvent(false);
        private Thread _thread;

        /// <summary>Set while every record has been handled.</summary>
        public ManualResetEvent StopAllRecordEvt = new ManualResetEvent(true);

        public void Start()
        {
            if (_thread != null)
                return;
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        public void Enqueue(ref CRDevice device)
        {
            lock (_records)
            {
                _records.Enqueue(device.Record);
                StopAllRecordEvt.Reset();
            }
            _recordQueued.Set();
        }

        private void Run()
        {
            while (true)
            {
                _recordQueued.WaitOne();
                while (true)
                {
                    CRDeviceRecord record;
                    lock (_records)
                    {
                        if (_records.Count == 0)
                        {
                            StopAllRecordEvt.Set();
                            break;
                        }
                        record = _records.Dequeue();
                    }
                    CLogger.Info("Record {0} ({1} ms) finished", record.Guid, record.DurationMilliseconds);
                }
            }
        }
    }
}
