using System.Reflection.Emit;

using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using TWS_Interfaces;

namespace RalvaNex
{
#region Rules controller
	public partial class CRulesController : IRulesController
	{
	}
	#endregion Rules controller
}
