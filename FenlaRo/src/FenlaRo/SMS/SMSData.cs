/*
 * Carries connection details and message content into a provider call; send and read calls write
 * smsid and statuscode back into it.
 */
using System;

namespace FenlaRo.SMS
{
    public class SMSData
    {
        public string host;
        public string username;
        public string password;
        public string textContent;
        public string[] mobileNumbers;
        public string smsid;
        public string statuscode;
        public DateTime sendAt;
    }
}
