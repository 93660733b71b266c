/*
 * Deletes a set of domains together with everything that belongs to them, for the admin
 * controller. The preparation region first looks up the guids of each dependent kind by its domain
 * guid, all before any delete runs. The deletion region then removes those dependents, one kind
 * per call, and deletes the domains themselves last. An update signal for the domains follows. Any
 * exception stops the sequence, is logged and is returned in the result's error message.
 */
using System;
using System.Linq;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using System.Linq.Expressions;
using System.Windows.Forms;
using TWS_Interfaces;

namespace RenleZo
{
	public partial class CAdminController : IAdminController
	{
		/// <summary>
		/// Удалить указанные домены с подчиненными
		/// </summary>
		/// <param name="guidsDomains">список guid доменов которые нужно удалить</param>
		/// <returns>Результат удаления доменов</returns>
		public CResult DeleteDomains(string[] guidsDomains)
		{
			// Starts as an empty result so that an exception thrown before the domain delete still
			// has an object to carry its message.
			CResult resDelete = new CResult();

			try
			{
				#region Подготовка

				//Контакты
				string[] guidsContacts = CContext.Database.Queryable<CContact>()
					.Where(c => guidsDomains.Contains(c.DomainGuid) && c.IsUser)
					.Select(c => c.Guid)
					.ToArray();

				//Справочники и их сущности
				string[] guidsDirectories = CContext.Database.Queryable<CDirectory>()
					.Where(dir => guidsDomains.Contains(dir.DomainGuid)).Select(dir => dir.Guid).ToArray();

				//Очереди дозвона
				string[] guidsPhoneQueues = CContext.Database.Queryable<CPhoneQueue>()
					.Where(pq => guidsDomains.Contains(pq.DomainGuid)).Select(pq => pq.Guid).ToArray();

				//Группы
				string[] guidsGroups = CContext.Database.Queryable<CGroup>()
					.Where(g => guidsDomains.Contains(g.DomainGuid)).Select(g => g.Guid).ToArray();

				//Группы ботов
				string[] guidsBotsGroups = CContext.Database.Queryable<CBotsGroup>()
					.Where(b => guidsDomains.Contains(b.DomainGuid)).Select(b => b.Guid).ToArray();

				//Группы директорного набора
				string[] guidsIntercomGroups = CContext.Database.Queryable<CIntercomGroup>()
					.Where(ic => guidsDomains.Contains(ic.DomainGuid)).Select(ic => ic.Guid).ToArray();

				//Группы обратного дозвона
				string[] guidsCallbackGroups = CContext.Database.Queryable<CCallbackGroup>()
					.Where(cg => guidsDomains.Contains(cg.DomainGuid)).Select(cg => cg.Guid).ToArray();

				//Скрипты
				string[] guidsScripts = CContext.Database.Queryable<CScript>()
					.Where(script => guidsDomains.Contains(script.DomainGuid)).Select(script => script.Guid).ToArray();

				//план набора
				string[] guidsDialingPlan = CContext.Database.Queryable<CDialingPlan>()
					.Where(dp => guidsDomains.Contains(dp.DomainGuid)).Select(dp => dp.Guid).ToArray();

				//Линки
				string[] guidsPbxLinks = CContext.Database.Queryable<CPbxLink>()
					.Where(link => guidsDomains.Contains(link.DomainGuid)).Select(link => link.Guid).ToArray();

				//DirectoryServerA5000
				string[] guidsDSA5 = CContext.Database.Queryable<CDirectoryServerA5000>()
					.Where(ds => guidsDomains.Contains(ds.DomainGuid)).Select(ds => ds.Guid).ToArray();

				//DirectoryServerIntelligate
				string[] guidsDSI = CContext.Database.Queryable<CDirectoryServerIntelligate>()
					.Where(ds => guidsDomains.Contains(ds.DomainGuid)).Select(ds => ds.Guid).ToArray();

				//EmailConfiguration
				string[] guidsEmails = CContext.Database.Queryable<CEmailConfiguration>()
					.Where(ds => guidsDomains.Contains(ds.DomainGuid)).Select(ds => ds.Guid).ToArray();

				//RccConnection
				string[] guidsRCC = CContext.Database.Queryable<CRccConnection>()
					.Where(ds => guidsDomains.Contains(ds.DomainGuid)).Select(ds => ds.Guid).ToArray();

				//TargetedParameters
				string[] guidsTPs = CContext.Database.Queryable<CTargetedParameter>()
					.Where(tp => guidsDomains.Contains(tp.GuidWho)).Select(tp => tp.Guid).ToArray();


				//Авторизации
				string[] guidsAuthorization = CContext.Database.Queryable<CAuthorization>()
					.Where(auth => guidsDomains.Contains(auth.GuidWhatDomainGuid) || guidsDomains.Contains(auth.GuidWhoDomainGuid))
					.Select(auth => auth.Guid).ToArray();

				#endregion

				#region Удаление

				// Each helper gets the guid array collected above, which may be empty when a
				// domain has none of that kind.
				DeletePhoneQueues(guidsPhoneQueues);

				DeleteGroups(guidsGroups);

				DeleteBotsGroups(guidsBotsGroups);

				DeleteIntercomGroups(guidsIntercomGroups);

				DeleteCallbackGroups(guidsCallbackGroups);

				DeleteScripts(guidsScripts);

				DeletePbxLinks(guidsPbxLinks);

				DeleteDirectoryServersA5000(guidsDSA5);

				DeleteDirectoryServersIntelligate(guidsDSI);

				DeleteEmailConfigurations(guidsEmails);

				DeleteRccConnections(guidsRCC);

				// Directories are removed after the directory servers, email configurations and
				// RCC connections collected in the same pass.
				DeleteDirectories(guidsDirectories);

				// Only contacts with IsUser set were collected, so other contacts in these domains
				// are not passed here.
				CContext.Controllers.Contacts.Delete(guidsContacts, true);

				CContext.Controllers.DialingPlan.Delete(guidsDialingPlan);

				// These are the targeted parameters whose GuidWho is a domain guid itself, not
				// those of the domain's members.
				CContext.Controllers.Parameters.DeleteTargetedParameters(guidsTPs);

				// Covers authorizations where either the "what" side or the "who" side lies in one
				// of the deleted domains.
				CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorization);

				// The domain rows go last, after their dependents, and the result of this call
				// replaces the empty result.
				resDelete = CContext.Database.Delete<CDomain>(guidsDomains, 10000);

				#endregion

				// Reached only when no step threw, so listeners are told about the domains after
				// the whole sequence succeeded.
				CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Domain, guidsDomains);
			}
			catch (Exception exc)
			{
				// If the exception came after the domain delete, the message is added to that
				// delete's result rather than to the empty one.
				resDelete.ErrorMessage = exc.Message;
				CLogger.Error(exc);
			}

			// Callers tell failure from success by the error message, since exceptions never leave
			// this method.
			return resDelete;
		}
	}
}
