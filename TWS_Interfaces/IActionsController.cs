using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Mails and SMS sent on behalf of the users.
    /// </summary>
    public interface IActionsController
    {
        EError SendEmail(string userGuid, string emailFrom, string contactNameFrom, string emailTo, string contactNameTo, string subject, string text, string fileAttachmentPath = "");
        EError SendEmailForNoAnswerCall(string userGuid, string remotePersonGuid, string remoteInfoDisplay, string remoteNumber, DateTime dateStart);
    }
}
