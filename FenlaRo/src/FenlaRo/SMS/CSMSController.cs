/*
 * Base for SMS providers: each takes one SMSData carrying credentials and message fields and
 * returns a CResult.
 */
using TWS_Database;



namespace FenlaRo.SMS
{
    public abstract class CSMSController
    {
        public abstract CResult SendSMS(SMSData sdata);
        public abstract CResult ReadSMS(SMSData sdata);
        public abstract CResult<SMSData[]> GetUnreadSMS(SMSData sdata);
    }
}
