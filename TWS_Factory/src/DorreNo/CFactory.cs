/*
 * Init stores an instance of this class in CContext.Factory, and each Build method then returns a
 * new controller of one fixed concrete type behind its interface.
 */
using TWS_Interfaces;
using SelleNia;

namespace DorreNo
{
	public class CFactory: IFactory 
	{
		public static void Init()	
        {	
			CContext.Factory = new CFactory();
		}
		/// <summary>
		/// Private, so Init is the only way this class gets an instance.
		/// </summary>
		private CFactory()
		{
		}
		public IDialingPlanController BuildDialingPlanController()
        {
            return new Telvirex.Controllers.CDialingPlanController();
		}
		public IContactsController BuildContactsController()
        {
            return new TWS_DirectoryController.CContactsController();
		}
		public ICtiController BuildCtiController()
        {
            return new TWS_CtiController.CCtiController();
		}
		public ISettingsController BuildSettingsController()
        {
            return new TWS_SettingsController.CSettingsController();
		}		
	}
}
