/*
 * Runs the server's periodic clean-up jobs. CClean_Stats runs on a cron schedule read from the
 * parameters. It deletes call history older than a configured number of days, one user contact at
 * a time. CClean_Token runs repeatedly and deletes tokens that have no user once they are more
 * than three minutes past delivery. CPollingManager.Start launches these tasks alongside others.
 * CPollingManagerSvc is an obsolete minute-by-minute loop that deletes documents tied to processed
 * media files once a configured number of hours has passed since the media ended.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.IO;
using System.Threading;

using TWS_Interfaces;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;

using Telvirex.TWS.Server;
using SelleNia;
using TWS_Database;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
	/// <summary>
	/// Scheduled task that is not repeatable and is not launched at start-up.
	/// </summary>
	public class CClean_Stats : CTask
	{
		public override String GetTime()
		{
			// The schedule comes from CRON_CLEAN_STATS, and CRONS.JOUR_SEMAINE_MOIS_ANNEE is used
			// when that parameter is unset.
			return CContext.Controllers.Parameters.GetValue(TWS_Constants.Parameter.CRON_CLEAN_STATS, CRONS.JOUR_SEMAINE_MOIS_ANNEE);
		}


		public override bool IsRepeatable
		{
			get
			{
				return false;
			}
		}

		public override void Clean()
		{
			try
			{
				// Nombre de jours avant d'effacer les statistiques 
				var leJourCourrant = DateTime.Now;
				// Retention in days, defaulting to 1095. With 1095, a row started 1096 days before
				// now is deleted and one started 1094 days before is kept.
				var lenombreDeJourAvantEffacementStats = CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.Parameter.NOMBRE_JOURS_Historique, 1095);

				// Only contacts flagged IsUser are handled, and their guids are loaded into an
				// array before any deletion starts.
				var lesContactsServiceTres = (from l in CContext.Database.Queryable<CContact>() where l.IsUser select l.Guid).ToArray();

				foreach (var leServiceTres in lesContactsServiceTres)
				{
					// Calcul de la date précédente
					var laDateprec = leJourCourrant.AddDays(-lenombreDeJourAvantEffacementStats);

					// Each user has its own try, so a failure for one user is logged and the
					// remaining users are still cleaned.
					try
					{
						var lesStatistiquesASupprimer = (
							from l in CContext.Database.Queryable<CCallHistory>()
							where l.TimeStart < laDateprec && l.UserGuid == leServiceTres
							select l.Guid).ToArray();

						var resultat = CContext.Database.Delete<CCallHistory>(lesStatistiquesASupprimer, 10000);

						CLogger.Info("{0} statistiques supprimées (Plus vieilles que {1} jours) pour le service {2}", lesStatistiquesASupprimer.Length, lenombreDeJourAvantEffacementStats, leServiceTres);
					}
					catch (Exception ex)
					{
						CLogger.Error(ex);
					}
				}
				return;

			}
			catch (Exception exc)
			{
				CLogger.Error(exc);
			}
		}

		public override Boolean LaunchOnStarted
		{
			get
			{
				return false;
			}
		}
	}

	public class CClean_Token : CTask
	{
		/// <summary>
		/// The lock is static, so all instances share it and overlapping runs of this repeatable
		/// task never scan and delete tokens at the same time.
		/// </summary>
		private static Object mylock = new Object();

		public override bool IsRepeatable
		{
			get
			{
				return true;
			}
		}

		public override void Clean()
		{
			lock (mylock)
			{
				try
				{
					// Only tokens with a null UserGuid are candidates. A token delivered at 10:00
					// is removed by the first run after 10:03.
					foreach (var leToken in (from l in CContext.Database.Queryable<CToken>() where l.UserGuid == null select l))
					{
						if (leToken.DeliveryTime.AddMinutes(3) < DateTime.Now)
						{
							var resultat = CContext.Database.Delete(leToken);

							// A failed delete is logged as a warning and the loop carries on with
							// the next token.
							if (resultat.Ok)
							{
								CLogger.Info("Suppression du token : {0}", leToken.Guid);
							}
							else
							{
								CLogger.Warn("Suppression du token : {0} echoue. {1}", leToken.Guid, resultat.ErrorMessage);
							}
						}
					}
					return;

				}
				catch (Exception exc)
				{
					CLogger.Error(exc);
				}
			}
		}

		public override String GetTime()
		{
			// Returns no cron expression, unlike CClean_Stats.
			return null;
		}


		public override Boolean LaunchOnStarted
		{
			get
			{
				return false;
			}
		}
	}

	public class CPollingManager : MarshalByRefObject
	{
		public CPollingManager()
		{

			CContext.Controllers.Parameters.GetValue(TWS_Constants.Parameter.VIDEOS_DIRECTORY, CRONS.JOUR_SEMAINE_MOIS_ANNEE);
			CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.Parameter.DOCUMENT_DAY_PERIOD, 30);
			CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.Parameter.DOCUMENT_DAY_PERIOD, 30);
			CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.Parameter.DOCUMENT_DAY_PERIOD, 30);
			CContext.Controllers.Parameters.GetValue(TWS_Constants.Parameter.CRON_CLEAN_STATS, CRONS.JOUR_SEMAINE_MOIS_ANNEE);
			CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.Parameter.NOMBRE_JOURS_Historique, 1095);
		}

		public void Start()
		{
			// CHECK_SERVICES defaults to true, so the service check runs unless the parameter is
			// explicitly false.
			if (CContext.Controllers.Parameters.GetValue<bool>(TWS_Constants.Parameter.CHECK_SERVICES, true))
			{
				CTask.Start<CCheck_Services>();
			}

			// These four tasks are started on every call, in this order.
			CTask.Start<CClean_CallLog>();
			CTask.Start<CClean_Stats>();
			CTask.Start<CClean_Token>();
			CTask.Start<CClean_Mail>();
		}
	}

	/// <summary>
	/// Marked Obsolete, so any use produces a compiler warning. Its fields are static and shared by
	/// every instance.
	/// </summary>
	[Obsolete]
	public class CPollingManagerSvc : MarshalByRefObject
	{
		/// <summary>
		/// True keeps the loop in Start running, and Stop sets it back to false.
		/// </summary>
		static bool StopPolling = false;

		/// <summary>
		/// Read from the TWSPollingTask_ToLog app setting in Start, defaulting to true.
		/// </summary>
		static bool Informations = true;

		public CPollingManagerSvc()
		{

		}


		/// <summary>
		/// Guids of the domains to clean. Start appends to this list without clearing it.
		/// </summary>
		static List<String> DocumentToClean = new List<string>();

		/// <summary>
		/// Démarre les pollings.
		/// </summary>
		public void Start()
		{
			try
			{
				// The app setting supplies a suffix for the parameter key, and that parameter
				// holds comma-separated domain names. For example, the setting X reads the key
				// ending in Domain.X, and the value "A,B" collects the guids of domains named
				// exactly A and B. Names are not trimmed, so "A, B" would look for " B".
				var configuredCleanDomainNames = ConfigurationManager.AppSettings["TWS_CleaningController.PollingTask.Domains"];

				if (configuredCleanDomainNames != null)
				{
					var cleanDomainNames = CContext.Controllers.Parameters.GetValue("TWS_CleaningController.PollingTask.Documents.Domain." + configuredCleanDomainNames, string.Empty);

					if (!string.IsNullOrEmpty(cleanDomainNames) && cleanDomainNames.Length > 0)
					{
						var splittedDomainNames = cleanDomainNames.Split(',');
						var domains = CContext.Database.Queryable<CDomain>().ToArray();

						for (var i = 0; domains != null && splittedDomainNames != null && domains.Length > 0 && splittedDomainNames.Length > 0 && i < domains.Length; i++)
						{
							if (splittedDomainNames.Contains(domains[i].Name)) DocumentToClean.Add(domains[i].Guid);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A failure here is only traced, and polling still starts.
				ClTrace.WriteLine("[ TWS_CleaningManager ] Erreur au chargement des domaines à nétoyer : {0}", ex.Message);
			}

			try
			{
				StopPolling = true;
				ClTrace.WriteLine("TWS_CleaningController ENTER Start()");

				try
				{
					var skeystoke = ConfigurationManager.AppSettings["TWSPollingTask_ToLog"];
					// A missing or empty setting gives true. Text that is not a boolean throws,
					// and the catch below also falls back to true.
					Informations = (String.IsNullOrEmpty(skeystoke) ? true : Convert.ToBoolean(skeystoke));
				}
				catch
				{
					Informations = true;
				}

				ClTrace.WriteLine("[TWSPollingManagerSvc] : Informations = {0}", Informations);

				checkmediafiles();

				while (StopPolling)
				{
					// The wait comes before each pass, so the first clean-up runs 60 seconds after
					// Start. Start blocks its caller until the flag is cleared.
					Thread.Sleep(60000);

					var leJourCourrant = DateTime.Now;

					CleanEverythingAfter180Minutes();

					CleanDocumentsFromMFinAfterDayPeriod(leJourCourrant);
					CleanDocumentsFromMFOutAfterDayPeriod(leJourCourrant);

					// Nettoyage des documents liés à un média
					CleanDocumentsAfterDayPeriod();

					CleanMessagesAfterDayPeriod();
				}

			}
			catch (Exception exc)
			{
				CLogger.Error(exc, true);
			}
		}

		private static void checkmediafiles()
		{
			CContext.Controllers.Parameters.GetValue(TWS_Constants.Parameter.CRON_CLEAN_STATS, CRONS.JOUR_SEMAINE_MOIS_ANNEE);
			CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.Parameter.NOMBRE_JOURS_Historique, 1095);
		}

		public void Stop()
		{
			try
			{
				ClTrace.WriteLine("TWS_CleaningController ENTER Stop()");

				// Clearing the flag ends the loop once the current sleep and pass have finished.
				StopPolling = false;
				Thread.CurrentThread.Interrupt();

			}
			catch (Exception exc)
			{
				CLogger.Error(exc, true);
			}
		}

		/// <summary>
		/// Suppression des documents liés à un média terminé depuis plus de X heures.
		/// </summary>
		private void CleanDocumentsAfterDayPeriod()
		{
			try
			{
				var now = DateTime.Now;
				var lesDocumentsASuppr = new List<string>();
				// The default of 17520 hours equals 730 days. A document becomes eligible when its
				// media's DateEnd plus this many hours is earlier than now.
				var lNombreDOunrs = CContext.Controllers.Parameters.GetValue<int>("TWS_CleaningController.PollingTask.Documents.NbHours", 17520);

				ClTrace.WriteLine("[ TWS_CleaningController.CPollingManagerSvc1 ] Polling");

				// Only documents whose media file state equals the text of
				// EMailMessageState.Processed are selected.
				var result = (from l in CContext.Database.Queryable<CDocument>() where l.MediaFile != null && l.MediaFile.State == EMailMessageState.Processed.ToString() select l);

				if (result != null && result.Count() > 0)
				{
					foreach (var doc in result.ToArray())
					{
						try
						{
							#region Document lié à un media

							// DateTime.MinValue is the fallback end date when no media file is
							// attached.
							var dtend = ((doc.MediaFile != null)) ? doc.MediaFile.DateEnd : DateTime.MinValue;

							var DStravail = dtend.AddHours(lNombreDOunrs);

							if (now > DStravail)
							{
								var filename = (doc.MediaFile != null) ? doc.MediaFile.Path : "";
								var dir = (doc.MediaFile != null) ? doc.MediaFile.Directory : "";

								// The file is removed only when both the directory and the file
								// exist. The document is queued for deletion either way.
								if (Directory.Exists(dir) && File.Exists(filename))
								{
									File.Delete(filename);
								}

								lesDocumentsASuppr.Add(doc.Guid);
							}
							#endregion
						}
						catch (Exception exc)
						{
							// An error on one document is logged and the loop moves on to the
							// rest.
							CLogger.Error(exc);
						}
					}
				}

				if (lesDocumentsASuppr.Count > 0)
				{
					// All expired documents are deleted in a single call after the loop. The trace
					// reports the count together with either success or the error message.
					var resultat = CContext.Database.Delete<CDocument>(lesDocumentsASuppr, 10000);
					ClTrace.WriteLine("{0} Documents ont été traités en mode poll. {1}", lesDocumentsASuppr.Count, (resultat.Ok) ? "Suppression réussi." : resultat.ErrorMessage);
				}

				ClTrace.WriteLine("[ TWS_CleaningController.CPollingManagerSvc ] Polling done");
			}
			catch (Exception exc)
			{
				CLogger.Error(exc, true);
			}
		}

		private void CleanDocumentsFromMFinAfterDayPeriod(DateTime date)
		{

		}

		private void CleanDocumentsFromMFOutAfterDayPeriod(DateTime date)
		{
		}

		private void CleanMessagesAfterDayPeriod()
		{
		}

		private void CleanEverythingAfter180Minutes()
		{
		}
	}
}
