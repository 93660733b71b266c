/*
 * Sends SMS through the generated ecoSms web service client and copies its first status entry back
 * into SMSData; reading messages is not supported here.
 */
using System;
using TWS_Database;

namespace FenlaRo.SMS
{
    public class CEcoSMS: CSMSController
    {
        public override CResult<SMSData[]> GetUnreadSMS(SMSData sdata)
        {
            // Callers must not use this provider for polling: it throws every time.
            throw new NotSupportedException();
        }
        
        public override CResult ReadSMS(SMSData sdata)
        {
            throw new NotSupportedException();
        }

        public override CResult SendSMS(SMSData sdata)
        {
            var result = new CResult();

            // A null sdata yields a CResult with no error message set.
            if (sdata != null)
            {
                ecoSms ecosms = new ecoSms();
                smsSendRequestType request = new smsSendRequestType();

                // The account password is sent as the request code, and every mobile number goes
                // in one request.
                request.code = sdata.password;
                request.sms = sdata.textContent;
                request.mobile = sdata.mobileNumbers;

                var resp = ecosms.smsSend(request);
                // Only the first status entry is checked; any code other than "W0" becomes the
                // error message and leaves sdata unchanged.
                if (resp.smsStatus[0].status.code != "W0")
                {
                    result.ErrorMessage = "EcoSMS Error code " + resp.smsStatus[0].status.code;
                }
                else
                {
                    sdata.smsid = resp.smsStatus[0].sms_id.ToString();
                    sdata.statuscode = resp.smsStatus[0].status.code;
                }

                
            }
            return result;
        }
    }

    
}
