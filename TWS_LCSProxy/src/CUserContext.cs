/*
 * Looks up a device by number and domain, then the first contact with that number. It keeps them
 * only if the contact is authorised for the application whose short name matches a fixed value. A
 * missing device leaves both fields null, a missing contact keeps the device with a null user, and
 * a failed authorisation clears both. The application list is loaded once and shared by every
 * instance. CCSTAXmlEventArgs bundles a PDU buffer with its length, an id, a SIP URI and a call
 * id.
 */
using System;
using System.Linq;
using SelleNia;
using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;

namespace TWS_LCSProxy
{
    public class CCSTAXmlEventArgs : EventArgs
    {
        public int Id;
        public byte[] Pdu;
        /// <summary>
        /// Holds the length of the valid data, which is kept separate from the Pdu array.
        /// </summary>
        public int lgPdu;
        public string CallId;
        public string SipURI;

        public CCSTAXmlEventArgs(int id, byte[] Buff, int Lg, string _sipURI, string _callId)
            : base()
        {
            Id = id;
            Pdu = Buff;
            lgPdu = Lg;
            SipURI = _sipURI;
            CallId = _callId;
        }
    }

    public class CUserContext
    {
        public CContact user;
        public CDevice device;
        public bool currentForwardExternal;
        public bool forwardRequested;



        public TWS_Constants.EPbxType pbxType;
        public CUserContext(string _domainGuid, string _deviceNumber)
        {

       
           device = CContext.Controllers.Admin.GetDeviceByNumber(_deviceNumber, _domainGuid);
           if (device != null)
           {
             // Only the first matching contact is checked, so other contacts that share the number
             // are ignored.
             user = CContext.Controllers.Contacts.GetByPhoneNumber(device.Number, device.DomainGuid, true, null).FirstOrDefault();

             if(user != null)
             {
                    if(!isRccUser(user.Guid))
                    {
                        ClTrace.WriteLine("User {0} is not authorised to receive RCC featur", _deviceNumber);  
                     // Clearing the device as well means callers see neither a user nor a device.
                     user=null;
                     device = null;
                     return;
                    }
             }
                else
                {
                    ClTrace.WriteLine("LCS Proxy UserContext - user with number {0} not found or not configured for this device", _deviceNumber);                                      
                        // The device stays set here, so callers must check user on its own.
                        return;
                }

           }
           else
           {
               ClTrace.WriteLine("LCS Proxy UserContext - device with number {0} not found for this user", _deviceNumber);
           }

        }

        public void updateContext()
        {
            // The device must be non-null before this call, and the lookup must return a device,
            // or the dereferences here and below fail.
            device = CContext.Controllers.Admin.GetDeviceByNumber(device.Number, device.DomainGuid);
            user = CContext.Controllers.Contacts.GetByPhoneNumber(device.Number, device.DomainGuid, true, null).FirstOrDefault();

        }

        /// <summary>
        /// Loaded on the first check and never refreshed, so applications added later are not seen.
        /// </summary>
        private static CApplication[] applications;
        public bool isRccUser(string userGuid)
        { 
                bool isAuthorized = false;
                if (applications == null)
                {
                    applications = CContext.Controllers.Admin.GetAllApplications();
                }
                string[] authSomsGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userGuid, TWS_Constants.EGuidType.Application);

                    foreach (CApplication app in applications)
                    {
                        foreach (string appGuid in authSomsGuids)
                        {
                            if(app.Guid==appGuid)
                            {
                            if (app.ShortName == "xd37")
                            {
                                    isAuthorized = true;
                                    break;
                            }
                        }
                        }
                        // The inner break leaves only the inner loop, so this second check stops
                        // the outer scan.
                        if(isAuthorized)
                        break;
                    }

                return isAuthorized;
            
        }
            


    }
}
