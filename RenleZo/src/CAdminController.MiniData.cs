using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        /// <summary>
        /// Gets the short data (Guid and label) of the records of one kind with the given Guids.
        /// A kind with no record class here, or no Guid at all, yields an empty array, and so does
        /// a failing query (the error is only logged).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMiniData[] GetMiniData(EGuidType type, string[] guids)
        {
            CMiniData[] miniData = new CMiniData[0];
            try
            {
                if (guids == null || guids.Length == 0)
                {
                    return miniData;
                }
                switch (type)
                {
                    case EGuidType.User:
                    case EGuidType.Contact:
                        miniData = FindMiniData<CContact>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.Group:
                        miniData = FindMiniData<CGroup>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.Application:
                        miniData = FindMiniData<CApplication>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.Directory:
                        miniData = FindMiniData<CDirectory>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.IntercomGroup:
                    case EGuidType.INTERCOM:
                        miniData = FindMiniData<CIntercomGroup>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.PhoneQueue:
                        miniData = FindMiniData<CPhoneQueue>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.Domain:
                        miniData = FindMiniData<CDomain>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.BotsGroup:
                        miniData = FindMiniData<CBotsGroup>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.CallbackGroup:
                        miniData = FindMiniData<CCallbackGroup>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.Company:
                        miniData = FindMiniData<CCompany>(x => guids.Contains(x.Guid)); break;
                    case EGuidType.ContactsList:
                        miniData = FindMiniData<CContactsList>(x => guids.Contains(x.Guid)); break;
                }
                foreach (CMiniData data in miniData)
                {
                    data.Type = type;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return miniData;
        }

        /// <summary>
        /// The admin user keeps its companies in a list.
        /// </summary>
        private CMiniData[] GetMiniData(EGuidType type, List<string> guids)
        {
            return GetMiniData(type, guids == null ? null : guids.ToArray());
        }

        /// <summary>
        /// Gets the short data of every record of the given kinds in a domain: for Domain the
        /// domain itself, for Company its company, for Application all applications.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMiniData[] GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain)
        {
            List<CMiniData> miniData = new List<CMiniData>();
            try
            {
                if (guidTypes == null)
                {
                    return miniData.ToArray();
                }
                foreach (EGuidType type in guidTypes.Distinct())
                {
                    CMiniData[] data = new CMiniData[0];
                    switch (type)
                    {
                        case EGuidType.User:
                            data = FindMiniData<CContact>(x => x.DomainGuid == guidDomain && x.IsUser); break;
                        case EGuidType.Contact:
                            data = FindMiniData<CContact>(x => x.DomainGuid == guidDomain); break;
                        case EGuidType.Group:
                            data = FindMiniData<CGroup>(x => x.DomainGuid == guidDomain); break;
                        case EGuidType.Application:
                            data = FindMiniData<CApplication>(x => true); break;
                        case EGuidType.Directory:
                            data = FindMiniData<CDirectory>(x => x.DomainGuid == guidDomain); break;
                        case EGuidType.IntercomGroup:
                        case EGuidType.INTERCOM:
                            data = FindMiniData<CIntercomGroup>(x => x.DomainGuid == guidDomain); break;
                        case EGuidType.PhoneQueue:
                            data = FindMiniData<CPhoneQueue>(x => x.DomainGuid == guidDomain); break;
                        case EGuidType.Domain:
                            data = FindMiniData<CDomain>(x => x.Guid == guidDomain); break;
                        case EGuidType.BotsGroup:
                            data = FindMiniData<CBotsGroup>(x => x.DomainGuid == guidDomain); break;
                        case EGuidType.CallbackGroup:
                            data = FindMiniData<CCallbackGroup>(x => x.DomainGuid == guidDomain); break;
                        case EGuidType.Company:
                            string guidCompany = CContext.Database.Queryable<CDomain>().Where(x => x.Guid == guidDomain).Select(x => x.CompanyGuid).FirstOrDefault();
                            data = FindMiniData<CCompany>(x => x.Guid == guidCompany); break;
                    }
                    foreach (CMiniData item in data)
                    {
                        item.Type = type;
                    }
                    miniData.AddRange(data);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return miniData.ToArray();
        }

        /// <summary>
        /// Gets who uses a device number in a domain: the users, phone queues, intercom groups,
        /// bots groups and callback groups that hold a device with this number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CMiniData[] GetDeviceUse(string deviceNumber, string guidDomain)
        {
            List<CMiniData> miniData = new List<CMiniData>();
            try
            {
                Action<CMiniData[], EGuidType> add = (data, type) =>
                {
                    foreach (CMiniData item in data)
                    {
                        item.Type = type;
                    }
                    miniData.AddRange(data);
                };
                add(FindMiniData<CContact>(c => c.IsUser && c.DomainGuid == guidDomain && c.Devices.Any(d => d.Number == deviceNumber)), EGuidType.User);
                add(FindMiniData<CPhoneQueue>(q => q.DomainGuid == guidDomain && q.Device.Number == deviceNumber), EGuidType.PhoneQueue);
                add(FindMiniData<CIntercomGroup>(i => i.DomainGuid == guidDomain && i.Devices.Any(d => d.Number == deviceNumber)), EGuidType.IntercomGroup);
                add(FindMiniData<CBotsGroup>(b => b.DomainGuid == guidDomain && b.Devices.Any(d => d.Number == deviceNumber)), EGuidType.BotsGroup);
                add(FindMiniData<CCallbackGroup>(c => c.DomainGuid == guidDomain && c.Devices.Any(d => d.Number == deviceNumber)), EGuidType.CallbackGroup);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return miniData.ToArray();
        }
    }
}
