/*
 * Pairs an event queue for one domain and device with a flag that records whether a thread
 * draining it has been started.
 */
using System.Collections;

namespace Telvirex.TWS.ScriptService
{
	public class RecordQueue
	{
		/// <summary>
		/// Both constructors wrap the queue with Queue.Synchronized, so each single operation is
		/// locked, but a sequence of operations such as checking Count and then dequeuing is not
		/// atomic.
		/// </summary>
		public System.Collections.Queue EventQueues;
		public bool DequeueEventThreadStarted;		
		public string DomainGuid;
		public string DeviceNumber;

		public RecordQueue()
		{
			EventQueues				= new System.Collections.Queue();
			EventQueues				= System.Collections.Queue.Synchronized(EventQueues);
			DequeueEventThreadStarted = false;
			DomainGuid				= string.Empty;
			DeviceNumber			= string.Empty;
		}

		public RecordQueue(string domainGuid, string deviceNumber)
		{
			EventQueues					= new System.Collections.Queue();
			EventQueues					= System.Collections.Queue.Synchronized(EventQueues);
			DequeueEventThreadStarted	= false;
			DomainGuid					= domainGuid;
			DeviceNumber				= deviceNumber;
		}
	}
}
