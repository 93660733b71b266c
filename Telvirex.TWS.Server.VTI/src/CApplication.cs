/*
 * Server application that hands the monitor to the generic base application, cast to its generic
 * monitor interface, and also keeps it as IMonitor in m_Monitor.
 */
using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Interfaces;
using TWS_Logger;

namespace Telvirex.TWS.Server
{
	public class CApplication : CGenericApplication
	{
		public IMonitor m_Monitor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CApplication(IMonitor monitor, IGenericEventProvider genericEventProvider)
			: base((IGenericMonitor)monitor, genericEventProvider)
		{
			RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj.pST9rbPzJboRv();
			m_Monitor = monitor;
		}
	}
}
