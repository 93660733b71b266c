/*
 * Hands out controller instances behind their interfaces and registers one shared factory in
 * CContext the first time Init runs. Most controllers are built directly with new. The media file
 * and AST admin controllers instead resolve their types by assembly-qualified name at run time.
 * Callers must run Init, optionally with a connection string, before CContext.Factory is set.
 */
using System;
using TWS_Constants;
using SelleNia;
using TWS_Interfaces;

namespace TWS_Factory
{
	public class CFactory : IFactory
	{
		/// <summary>
		/// Set only after CContext.Factory is assigned, so repeated Init calls keep the first
		/// factory instance.
		/// </summary>
		private static bool initialized;

		public static void Init()
		{
			if (!initialized)
			{
				CContext.Factory = new CFactory();
				initialized = true;
			}
		}

		public static void Init(string databaseConnectionString)
		{
			// Stored on every call, even after the factory exists, because only the factory
			// assignment is guarded.
			CContext.DatabaseConnectionString = databaseConnectionString;
			Init();
		}

		public IAdminController BuildAdminController()
		{
			return new RenleZo.CAdminController();
		}

		public IDialingPlanController BuildDialingPlanController()
		{
			return new TWS_DialingPlanController.CDialingPlanController();
		}

		public IParametersController BuildParametersController()
		{
			return new TWS_ParametersController.CParametersController();
		}

		public IAuthorizationsController BuildAuthorizationsController()
		{
			return new TWS_AuthorizationsController.CAuthorizationsController();
		}

		public IUpdateController BuildUpdateController()
		{
			return new TWS_UpdateController.CUpdateController();
		}

		public ISecurityController BuildSecurityController()
		{
			return new TWS_SecurityController.CSecurityController();
		}

		public IContactsListsController BuildContactsListsController()
		{
			return new TWS_ContactsListsController.CContactsListsController();
		}

		public ITokensController BuildTokensController()
		{
			return new TWS_TokensController.CTokensController();
		}

		public IContactsController BuildContactsController()
		{
			return new EvlaNex.CContactsController();
		}

		public IUserController BuildUserController()
		{
			return new TWS_UserController.CUserController();
		}

		public ICallLogsController BuildCallLogsController()
		{
			return new TWS_CallLogsController.CCallLogsController();
		}

		public IRulesController BuildRulesController()
		{
			return new RalvaNex.CRulesController();
		}

		/// <summary>
		/// Passing true makes Type.GetType throw when the type cannot be loaded instead of
		/// returning null.
		/// </summary>
		public IMediaFileController BuildMediaFileController()
		{
			// TWS_MediaFileController calls CFactory.Init() itself, so it is loaded by name, not referenced.
			return (IMediaFileController)Activator.CreateInstance(Type.GetType("TWS_MediaFileController.CMediaFileController, TWS_MediaFileController", true));
		}

		public IActionsController BuildActionsController()
		{
			return new FenlaRo.CActionsController();
		}

		public INotificationsController BuildNotificationsController()
		{
			return new TWS_NotificationsController.CNotificationsController();
		}

		public IApiKeysController BuildApiKeysController()
		{
			return new TWS_SecurityController.CApiKeysController();
		}

		public IAstAdminController BuildAstAdminController()
		{
			return Instantiate<IAstAdminController>();
		}

		/// <summary>
		/// Derives the class from the interface name by dropping its first character, so
		/// IAstAdminController loads TWS_Controllers.AstAdminController.User.CAstAdminController
		/// from the assembly TWS_Controllers.AstAdminController.
		/// </summary>
		private T Instantiate<T>()
		{
			string name = typeof(T).Name;
			string className = "C" + name.Substring(1);
			string namespaceName = "TWS_Controllers." + name.Substring(1);
			string assemblyName = "TWS_Controllers." + name.Substring(1);
			// ICallLogsController is redirected to a different namespace and assembly; the class
			// name and the User segment stay the same.
			if (name == "ICallLogsController")
			{
				namespaceName = "TWS_UserManagement.CallChangesLogsController";
				assemblyName = "TWS_UserManagement.CallChangesLogsController";
			}
			Type type = Type.GetType(namespaceName + ".User." + className + ", " + assemblyName);
			// This overload returns null when the type is not found, so the failure is raised as
			// CTwsException naming the class and the assembly.
			if (type == null)
			{
				throw new CTwsException("Class '" + namespaceName + ".User." + className + "' could not be found in assemblie '" + assemblyName + "'.");
			}
			// The resolved class needs a public parameterless constructor.
			return (T)Activator.CreateInstance(type);
		}
	}
}
