/*
 * Holds a start and an end time behind plain getters and setters; nothing here checks that the end
 * falls after the start.
 */
using System;

namespace SyncWindows
{
	internal class SyncWindow
	{
		private DateTime _startTime;
		private DateTime _endTime;

		public DateTime GetStartTime()
		{
			return _startTime;
		}

		public void SetStartTime(DateTime startTime)
		{
			_startTime = startTime;
		}

		public DateTime GetEndTime()
		{
			return _endTime;
		}

		public void SetEndTime(DateTime endTime)
		{
			_endTime = endTime;
		}
	}
}
