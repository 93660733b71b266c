/*
 * A sorted list of connections keyed by connection id. Adding an id that is already present is
 * ignored under a lock on the list. Indexing with a null id throws from SortedList.
 */
using TWS_Constants;
using System.Runtime.CompilerServices;
using System.Collections;

namespace Telvirex.TWS.GenericClass
{
	/// <summary>
	/// Class CGenericonnectionList.
	/// Container of the CGenericConnection objects
	/// </summary>
	public class CGenericonnectionList : System.Collections.SortedList
	{
		#region methodes


        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(CGenericConnection c )
		{
			lock(this)
			{
				if ( this [ c.m_connectionId ] == null )
					this.Add ( c.m_connectionId, c) ;
			}
		}

        /// <summary>
        /// Builds a new connection and adds it. The new object is returned even when an entry with
        /// the same id already exists and the new one was not stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericConnection Add(string szDomain,string userGuid, string szConnId)
		{
			CGenericConnection t_genericConnection = new CGenericConnection( szDomain, userGuid , szConnId)  ;
			this.Add ( t_genericConnection );
			return t_genericConnection  ;
		}
		#endregion

	}
}
