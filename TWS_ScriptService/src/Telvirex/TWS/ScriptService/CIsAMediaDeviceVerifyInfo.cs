/*
 * Holds the domain GUID, number and remote user for a media-device verification, each starting as
 * an empty string rather than null.
 */
namespace Telvirex.TWS.ScriptService
{
    public class CIsAMediaDeviceVerifyInfo
    {
        public CIsAMediaDeviceVerifyInfo()
        {
            this.domainGuid = string.Empty;
            this.number     = string.Empty;
            this.remoteUser = string.Empty;
        }

        public string domainGuid;
        public string number;
        public string remoteUser;
    } 
}
