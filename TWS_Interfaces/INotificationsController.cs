using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Notifications of the users, built from their documents.
    /// </summary>
    public interface INotificationsController
    {
        CNotification[] GetNotifications(string guidUser);
        CNotification[] GetNotificationViews(string guidUser);
        CDocument[] GetNewDocuments(string guidUser);
        CResult AcknowledgeNotifications(string guidUser, string[] guidsNotifications);
        CNotification CreateNotificationFromDocument(CDocument document, string rootGuid);
        CResult SendNotification(CNotification notification, bool includeOwner = false);
    }
}
