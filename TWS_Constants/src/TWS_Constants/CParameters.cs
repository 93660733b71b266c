using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of the server task parameters read through the parameters controller.
    /// </summary>
    public static class CParameters
    {
        /// <summary>When the mail cleaning task runs (schedule text).</summary>
        public const String SERVER_TASK_CLEAN_MAIL_TIME = "SERVER_TASK_CLEAN_MAIL_TIME";

        /// <summary>Mails older than this number of days are removed (int).</summary>
        public const String SERVER_TASK_CLEAN_MAIL_OLDER_THAN_X = "SERVER_TASK_CLEAN_MAIL_OLDER_THAN_X";

        /// <summary>Number of most recent mails kept whatever their age (int).</summary>
        public const String SERVER_TASK_CLEAN_MAIL_NUMBER_TO_KEEP = "SERVER_TASK_CLEAN_MAIL_NUMBER_TO_KEEP";

        /// <summary>Mails already sent are removed at once (bool).</summary>
        public const String SERVER_TASK_CLEAN_MAIL_SENT_IMMEDIATELLY = "SERVER_TASK_CLEAN_MAIL_SENT_IMMEDIATELLY";
    }
}
