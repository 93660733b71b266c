/*
 * Prunes stored call documents for every contact flagged as a user, keeping each user's newest
 * calls and deleting the rest in four passes. For each user it reads three per-contact limits,
 * then runs one age-based pass and three count-only passes over outgoing successful, incoming
 * successful and unsuccessful calls. Every pass orders that user's calls newest first and only
 * ever deletes documents with no child documents. Each pass queries the database again, so it
 * never sees rows an earlier pass removed.
 */
#region

using System;
using System.Linq;
using SelleNia;
using TWS_Database;
using TWS_Logger;

#endregion

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib {
	public class CClean_CallLog : CTask {
		public override string GetTime() {
			// Returns the "SUP_CALL_REMOVE" parameter, with "5" passed as its default.
			return CContext.Controllers.Parameters.GetValue("SUP_CALL_REMOVE", "5");
		}

		public override void Clean() {
			try {
				// The user Guids are fetched into an array before any deletion starts, so the loop
				// does not run over a live query.
				foreach (var c in CContext.Database.Queryable<CContact>().Where(c => c.IsUser)
					.Select(c => c.Guid).ToArray()) {
					// A failure for one user is logged here, and the loop goes on to the next
					// user.
					try {
						var numbersBefore = CContext.Controllers.Parameters.GetValue("CLE_EMPTY_CALL_NUMBERS_BEFORE", 30, c);
						var totalNumbersBeforeDelete = CContext.Controllers.Parameters.GetValue("CLE_EMPTY_CALL_TOTAL_NUMBERS_BEFORE_DELETE", 30, c);
						var totalNumbersBefore = CContext.Controllers.Parameters.GetValue("CLE_EMPTY_CALL_TOTAL_NUMBERS_BEFORE", 30, c);
						// Example: with all three limits at 30 and 50 childless calls, the 30
						// newest are kept whatever their age, and of the other 20 only those
						// created more than 30 days ago are deleted.
						var minDate = DateTime.Now.AddDays(-numbersBefore);
						var tm = DateTime.UtcNow;
						// The sort runs in the database, but the child-document filter and the
						// skip run in memory after the rows are loaded.
						var ids = CContext.Database.Queryable<CDocument>()
							.Where(
								d =>
									d.OwnerGuid == c &&
									d.ActionType == CDocumentViewAccessRightActionTypes.Call)
							.OrderByDescending(d => d.CreateOn).ToArray()
							.Where(d => d.ChildDocuments == null || d.ChildDocuments.Count == 0)
							.Skip(totalNumbersBefore)
							.Where(d => d.CreateOn < minDate).Select(d => d.Guid).ToArray();
						CContext.Database.Delete<CDocument>(ids, 10000);
						// tm is not reset, so each logged time counts from the start of this
						// user's first pass.
						CLogger.Info("Deleted calls: " + ids.Length.ToString() + " - Before: " + numbersBefore + ", OwnerGuid: " + c + ", Milliseconds: " + (DateTime.UtcNow - tm).TotalMilliseconds);

						// With no date cutoff, any childless successful outgoing call beyond the
						// newest totalNumbersBeforeDelete is deleted.
						ids = CContext.Database.Queryable<CDocument>()
							.Where(
								d =>
									d.OwnerGuid == c &&
									d.ActionType == CDocumentViewAccessRightActionTypes.Call &&
									d.Call.Success == 1 &&
									d.Call.IncomingCall == 0)
							.OrderByDescending(d => d.CreateOn).ToArray()
							.Where(d => d.ChildDocuments == null || d.ChildDocuments.Count == 0)
							.Skip(totalNumbersBeforeDelete).Select(d => d.Guid).ToArray();
						CContext.Database.Delete<CDocument>(ids, 10000);
						CLogger.Info("Deleted outgoing calls: " + ids.Length.ToString() + ", OwnerGuid: " + c + ", Milliseconds: " + (DateTime.UtcNow - tm).TotalMilliseconds);
						
						ids = CContext.Database.Queryable<CDocument>()
							.Where(
								d =>
									d.OwnerGuid == c &&
									d.ActionType == CDocumentViewAccessRightActionTypes.Call &&
									d.Call.Success == 1 &&
									d.Call.IncomingCall == 1)
							.OrderByDescending(d => d.CreateOn).ToArray()
							.Where(d => d.ChildDocuments == null || d.ChildDocuments.Count == 0)
							.Skip(totalNumbersBeforeDelete).Select(d => d.Guid).ToArray();
						CContext.Database.Delete<CDocument>(ids, 10000);
						CLogger.Info("Deleted incoming calls: " + ids.Length.ToString() + ", OwnerGuid: " + c + ", Milliseconds: " + (DateTime.UtcNow - tm).TotalMilliseconds);

						// Unsuccessful calls are counted together here, whichever direction they
						// went.
						ids = CContext.Database.Queryable<CDocument>()
							.Where(
								d =>
									d.OwnerGuid == c &&
									d.ActionType == CDocumentViewAccessRightActionTypes.Call &&
									d.Call.Success == 0)
							.OrderByDescending(d => d.CreateOn).ToArray()
							.Where(d => d.ChildDocuments == null || d.ChildDocuments.Count == 0)
							.Skip(totalNumbersBeforeDelete).Select(d => d.Guid).ToArray();
						CContext.Database.Delete<CDocument>(ids, 10000);
						CLogger.Info("Deleted no success calls: " + ids.Length.ToString() + ", OwnerGuid: " + c + ", Milliseconds: " + (DateTime.UtcNow - tm).TotalMilliseconds);
					}
					catch (Exception ex) {
						CLogger.Error(ex);
					}
				}
			}
			catch (Exception ex) {
				CLogger.Error(ex);
			}
		}

		public override bool LaunchOnStarted => false;
		public override bool IsRepeatable => false;
	}
}
