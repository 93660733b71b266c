using System.Runtime.CompilerServices;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// Class CGenericCCoList.
	/// Container of the CGenericCCo objects
	/// </summary>
	public class CGenericCCoList : System.Collections.SortedList
	{
		#region methodes

        /// <summary>
        /// Adds the call keyed by its call id, keeping the first one stored for a duplicate id. A
        /// null id makes the SortedList indexer throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Add( CGenericCCo cco )
		{
			lock( this )
			{
				if( this[cco.m_ccoId] == null )
                    this.Add(cco.m_ccoId, cco);
			}

		}
		#endregion

	}
}
