/*
 * Stores user notifications in CContext.Database, reads them back per user, and pushes each new
 * one to its recipients as an event. A notification belongs to every user in its Acls list: reads
 * filter on that list, acknowledgement removes the user from it, and a record whose list becomes
 * empty is deleted. CreateNotificationFromDocument only builds the object, while SendNotification
 * saves it, merging it into an older record with the same NotifGuid, and then starts the pushes on
 * a background task. Read methods log a failure and return null, and write methods log it and put
 * the exception's message in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;
using Telvirex.TWS.GenericClass;

namespace TWS_NotificationsController
{
    /// <summary>
    /// Notifications of the users. A CNotification is kept once for all its recipients (Acls);
    /// NotifGuid names it for the clients, who acknowledge it under that name, and a later
    /// notification under the same NotifGuid replaces it (missed calls count, voice mails...).
    /// Each recipient is also told at once through the event server.
    /// </summary>
    public class CNotificationsController : INotificationsController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CNotificationsController()
        {
        }

        /// <summary>
        /// Notifications the user has not acknowledged, newest first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CNotification[] GetNotifications(string guidUser)
        {
            try
            {
                // The recipient filter runs in the database query; ToArray fetches the matches,
                // and the newest-first sort is then done in memory. A failure logs and returns
                // null rather than an empty array, so callers must tell the two apart.
                return CContext.Database.Queryable<CNotification>()
                                        .Where(n => n.Acls.Contains(guidUser))
                                        .ToArray()
                                        .OrderByDescending(n => n.CreatedAt)
                                        .ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The notifications as the client shows them: the newest one of each NotifGuid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CNotification[] GetNotificationViews(string guidUser)
        {
            CNotification[] notifications = GetNotifications(guidUser);
            if (notifications == null)
                return null;

            // Notifications without a NotifGuid are grouped by their own Guid, so each stands
            // alone. Example: A at 10:00, B at 10:02 and A at 10:05 give two views, A (10:05) then
            // B (10:02).
            return notifications.GroupBy(n => string.IsNullOrEmpty(n.NotifGuid) ? n.Guid : n.NotifGuid)
                                .Select(g => g.OrderByDescending(n => n.CreatedAt).First())
                                .OrderByDescending(n => n.CreatedAt)
                                .ToArray();
        }

        /// <summary>
        /// Documents the user may read that his notifications point at, newest first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDocument[] GetNewDocuments(string guidUser)
        {
            try
            {
                // A failed read has already been logged by GetNotifications and counts here as no
                // notifications, which gives an empty result rather than null.
                CNotification[] notifications = GetNotifications(guidUser) ?? new CNotification[0];
                string[] guidsDocuments = notifications.Where(n => !string.IsNullOrEmpty(n.RootDoc))
                                                       .Select(n => n.RootDoc)
                                                       .Distinct()
                                                       .ToArray();
                // With no root document to look for, an empty array is returned without querying
                // the database.
                if (guidsDocuments.Length == 0)
                    return new CDocument[0];

                // Only the guid match is done in the query; the read right is checked in memory
                // (owner, or listed in the document's Acls), so a document with null Acls is
                // returned to its owner only.
                return CContext.Database.Queryable<CDocument>()
                                        .Where(d => guidsDocuments.Contains(d.Guid))
                                        .ToArray()
                                        .Where(d => d.OwnerGuid == guidUser || (d.Acls != null && d.Acls.Contains(guidUser)))
                                        .OrderByDescending(d => d.CreateOn)
                                        .ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The user has seen these notifications (given by NotifGuid or Guid): he leaves their
        /// recipients, and a notification left without recipient is deleted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult AcknowledgeNotifications(string guidUser, string[] guidsNotifications)
        {
            CResult result = new CResult();
            try
            {
                // A null or empty list is a success that changes nothing, and AffectedDocuments
                // keeps its default.
                if (guidsNotifications == null || guidsNotifications.Length == 0)
                    return result;

                // A given id may match either the shared NotifGuid or the record's own Guid, and
                // only records that still list the user as a recipient are considered.
                CNotification[] notifications = CContext.Database.Queryable<CNotification>()
                                                                 .Where(n => n.Acls.Contains(guidUser))
                                                                 .ToArray()
                                                                 .Where(n => guidsNotifications.Contains(n.NotifGuid) || guidsNotifications.Contains(n.Guid))
                                                                 .ToArray();
                List<string> guidsToDelete = new List<string>();
                foreach (CNotification notification in notifications)
                {
                    notification.Acls.RemoveAll(g => g == guidUser);
                    if (notification.Acls.Count == 0)
                        guidsToDelete.Add(notification.Guid);
                    else
                        CContext.Database.Save<CNotification>(notification).ThrowIfError();
                }
                // Emptied records are deleted together after the loop; if a save throws first, the
                // earlier saves stay done and no record is deleted.
                if (guidsToDelete.Count > 0)
                    CContext.Database.Delete<CNotification>(guidsToDelete.ToArray()).ThrowIfError();

                // Counts every matched record, whether it was saved with fewer recipients or
                // deleted.
                result.AffectedDocuments = notifications.Length;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Notification of a new document (rootGuid: the document it follows up, else itself),
        /// for the readers of the document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CNotification CreateNotificationFromDocument(CDocument document, string rootGuid)
        {
            if (document == null)
                return null;

            // NotifGuid is the document's own Guid, so a later notification for the same document
            // replaces this one when sent. Acls is copied into a new list, so edits to the
            // notification's recipients leave the document's list alone. Nothing is saved here.
            return new CNotification()
            {
                NotifGuid = document.Guid,
                OwnerGuid = document.OwnerGuid,
                ToGuid = document.ToGuid,
                RootDoc = string.IsNullOrEmpty(rootGuid) ? document.Guid : rootGuid,
                ActionType = document.ActionType,
                Summary = string.IsNullOrEmpty(document.Subject) ? document.Text : document.Subject,
                CreatedAt = DateTime.Now,
                Acls = document.Acls == null ? new List<string>() : document.Acls.ToList()
            };
        }

        /// <summary>
        /// Keeps the notification for its recipients (Acls, and its owner with includeOwner),
        /// replacing the one of the same NotifGuid, and tells each recipient.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult SendNotification(CNotification notification, bool includeOwner = false)
        {
            CResult result = new CResult();
            try
            {
                if (notification == null)
                {
                    result.ErrorMessage = EError.WrongParameters.ToString();
                    return result;
                }

                // Empty guids are dropped; the owner is then added with includeOwner, and
                // otherwise removed even if the Acls list him. Example: Acls [u1, owner, ""]
                // without includeOwner gives [u1]. With no recipient left, nothing is saved or
                // pushed.
                List<string> recipients = notification.Acls == null ? new List<string>() : notification.Acls.Where(g => !string.IsNullOrEmpty(g)).ToList();
                if (includeOwner && !string.IsNullOrEmpty(notification.OwnerGuid))
                    recipients.Add(notification.OwnerGuid);
                else if (!includeOwner)
                    recipients.RemoveAll(g => g == notification.OwnerGuid);
                recipients = recipients.Distinct().ToList();

                if (recipients.Count == 0)
                {
                    result.ErrorMessage = "No recipient";
                    return result;
                }

                // Replacement happens only for a notification without its own Guid: it takes the
                // older record's Guid so that the save overwrites that record, and it keeps the
                // older recipients who had not acknowledged it. Example: older [u1, u2] and new
                // [u2, u3] give [u2, u3, u1]. The owner removal above is not applied to recipients
                // brought in this way.
                if (string.IsNullOrEmpty(notification.Guid) && !string.IsNullOrEmpty(notification.NotifGuid))
                {
                    string notifGuid = notification.NotifGuid;
                    CNotification existing = CContext.Database.Queryable<CNotification>().FirstOrDefault(n => n.NotifGuid == notifGuid);
                    if (existing != null)
                    {
                        notification.Guid = existing.Guid;
                        if (existing.Acls != null)
                            recipients = recipients.Union(existing.Acls).ToList();
                    }
                }
                if (notification.CreatedAt == DateTime.MinValue)
                    notification.CreatedAt = DateTime.Now;
                // The caller's notification object is changed: its Acls become the final recipient
                // list, which Push also reads.
                notification.Acls = recipients;

                CResult<CNotification> saved = CContext.Database.Save<CNotification>(notification);
                saved.ThrowIfError();
                result.WasNew = saved.WasNew;
                result.AffectedDocuments = saved.AffectedDocuments;

                CNotification sent = saved.Result ?? notification;
                // The pushes run on a background task, so the result is returned before any event
                // is sent, and a push failure never reaches it.
                Task.Factory.StartNew(() => Push(sent));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        private static void Push(CNotification notification)
        {
            // Each recipient gets a separate event; a failure for one is logged, and the loop goes
            // on with the next.
            foreach (string guidUser in notification.Acls)
            {
                try
                {
                    CGenericSocketClient.SendGenericEventAndClose(new CGenericEvent(guidUser, "", "", notification), "");
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }
    }
}
