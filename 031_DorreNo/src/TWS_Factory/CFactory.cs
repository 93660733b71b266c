using System;
using TWS_Constants;
using SelleNia;
using TWS_Interfaces;

namespace TWS_Factory
{
	public class CFactory : IFactory
	{
		private static bool initialized;

		public static void Init()
		{
			// Only the first call installs the factory; later calls keep the existing one.
			if (!initialized)
			{
				CContext.Factory = new CFactory();
				initialized = true;
			}
		}

		public static void Init(string databaseConnectionString)
		{
			// Set before Init on every call, so a later call replaces the connection string even
			// though the factory stays the same.
			CContext.DatabaseConnectionString = databaseConnectionString;
			Init();
		}

		public IAdminController BuildAdminController()
		{
			return new RenleZo.CAdminController();
		}

		public IDialingPlanController BuildDialingPlanController()
		{
			return Instantiate<IDialingPlanController>();
		}

		public IParametersController BuildParametersController()
		{
			return new TWS_ParametersController.CParametersController();
		}

		public IAuthorizationsController BuildAuthorizationsController()
		{
			return Instantiate<IAuthorizationsController>();
		}

		public IUpdateController BuildUpdateController()
		{
			return new TWS_UpdateController.CUpdateController();
		}

		public ISecurityController BuildSecurityController()
		{
			return Instantiate<ISecurityController>();
		}

		public IContactsListsController BuildContactsListsController()
		{
			return Instantiate<IContactsListsController>();
		}

		public ITokensController BuildTokensController()
		{
			return Instantiate<ITokensController>();
		}

		public IContactsController BuildContactsController()
		{
			return Instantiate<IContactsController>();
		}

		public IUserController BuildUserController()
		{
			return Instantiate<IUserController>();
		}

		public ICallLogsController BuildCallLogsController()
		{
			return Instantiate<ICallLogsController>();
		}

		public IRulesController BuildRulesController()
		{
			return Instantiate<IRulesController>();
		}

		public IMediaFileController BuildMediaFileController()
		{
			return Instantiate<IMediaFileController>();
		}

		public IActionsController BuildActionsController()
		{
			return Instantiate<IActionsController>();
		}

		public INotificationsController BuildNotificationsController()
		{
			return Instantiate<INotificationsController>();
		}

		public IApiKeysController BuildApiKeysController()
		{
			return Instantiate<IApiKeysController>();
		}

		public IAstAdminController BuildAstAdminController()
		{
			return Instantiate<IAstAdminController>();
		}

		private T Instantiate<T>()
		{
			string name = typeof(T).Name;
			// Strips the leading "I" of the interface name and prefixes "C", e.g. IUserController
			// becomes CUserController.
			string className = "C" + name.Substring(1);
			string className2 = "TWS_Controllers." + name.Substring(1);
			string className3 = "TWS_Controllers." + name.Substring(1);
			if (name == "ICallLogsController")
			{
				// Call log controllers live in a different library, so both the namespace and the
				// assembly name are replaced.
				className2 = "TWS_UserManagement.CallChangesLogsController";
				className3 = "TWS_UserManagement.CallChangesLogsController";
			}
			// Assembly-qualified name "Namespace.User.Class, Assembly", e.g.
			// "TWS_Controllers.UserController.User.CUserController,
			// TWS_Controllers.UserController"; the namespace and assembly name always match.
			Type type = Type.GetType(className2 + ".User." + className + ", " + className3);
			if (type == null)
			{
				// Type.GetType returns null when the assembly or type cannot be loaded, so a
				// missing library surfaces here and not as a null controller.
				throw new CTwsException("Class '" + className2 + ".User." + className + "' could not be found in assemblie '" + className3 + "'.");
			}
			// Needs a public parameterless constructor; every call builds a new, unshared
			// instance.
			return (T)Activator.CreateInstance(type);
		}
	}
}
