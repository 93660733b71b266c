using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using SelleNia;

namespace EmptyClass
{
    /// <summary>
    /// The recorder devices by domain guid and device number: the devices of the users authorized
    /// for the recording application.
    /// </summary>
    public class CRDevices : Dictionary<string, Dictionary<string, CRDevice>>
    {
        /// <summary>Domains this service handles; empty means all.</summary>
        public static List<string> DomainsInstance = new List<string>();

        /// <summary>Guids of the users authorized for the recording application.</summary>
        public static List<string> AuthorizedUsersList = new List<string>();

        public bool StopThreadUpdateParam { get; set; }

        public bool ContainsDevice(string domainGuid, string deviceNumber)
        {
            return ContainsKey(domainGuid) && this[domainGuid].ContainsKey(deviceNumber);
        }

        /// <summary>
        /// Loads the devices of the users authorized for the recording application, with their
        /// recording rules. A failure is logged and leaves the known devices as they are.
        /// </summary>
        public void UpdateDevices()
        {
            try
            {
                string[] authorized = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(CTwsApplicationsGuids.REC, EGuidType.Service);
                AuthorizedUsersList = authorized != null ? authorized.ToList() : new List<string>();

                List<string> users = AuthorizedUsersList;
                foreach (CContact user in CContext.Database.Queryable<CContact>().Where(c => users.Contains(c.Guid)).ToList())
                {
                    if ((DomainsInstance != null && DomainsInstance.Count > 0 && !DomainsInstance.Contains(user.DomainGuid)) || user.Devices == null)
                        continue;

                    List<CRule> rules = CContext.Database.Queryable<CRule>().Where(r => r.UserGuid == user.Guid && r.ApplicationGuid == CTwsApplicationsGuids.REC).ToList();
                    foreach (CDevice device in user.Devices.Where(d => d != null && !string.IsNullOrEmpty(d.Number)))
                    {
                        if (!ContainsKey(user.DomainGuid))
                            Add(user.DomainGuid, new Dictionary<string, CRDevice>());
                        if (this[user.DomainGuid].ContainsKey(device.Number))
                            continue;

                        CRDevice recordDevice = new CRDevice();
                        recordDevice.Number = device.Number;
                        recordDevice.DomainGuid = user.DomainGuid;
                        recordDevice.User = user;
                        recordDevice.Device = device;
                        recordDevice.Enabled = true;
                        recordDevice.RecordMode = ERecordingMode.twsRecorder;
                        recordDevice.RecordType = rules.Count > 0 ? ERecordingType.LinkRecord : ERecordingType.NormalRecord;
                        recordDevice.RecordingRules = new CRecordingRules { UserGuid = user.Guid, Rules = rules };
                        this[user.DomainGuid].Add(device.Number, recordDevice);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
