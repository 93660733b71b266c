namespace Telvirex.TWS.Server
{
	/// <summary>
	/// Provider interface.
	/// </summary>
	public interface IProvider : Telvirex.TWS.GenericClass.IGenericProvider
	{
		/// <summary>
		/// Server Grappe
		/// </summary>
		string m_szSiteGrappe {get;set;
		
		}
	}
}
