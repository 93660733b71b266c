using System;



namespace MailingStatistics
{
	/// <summary>
	/// Klasse zum Aufbewahren der Statistikzahlen
	/// </summary>
	internal class MailingStatistics
	{
		private System.DateTime startTime;

		private System.DateTime endTime;

		//---------------------- Anfang: Getter/ Setter ------------------------

#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public System.DateTime GetStartTime() { return startTime; }

#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public void SetStartTime(System.DateTime value) { startTime = value; }

#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public System.DateTime GetEndTime() { return endTime; }

#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public void SetEndTime(System.DateTime value) { endTime = value; }

		//---------------------- Ende: Getter/ Setter ------------------------
	}
}
