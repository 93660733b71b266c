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
        /// Kinds of record that get a bound group (SaveBoundGroup).
        /// </summary>
        private static readonly EGuidType[] BoundGroupTypes = { EGuidType.Directory, EGuidType.PhoneQueue, EGuidType.INTERCOM };

        /// <summary>
        /// Gets the groups of a domain. The groups bound to directories, phone queues and intercom
        /// groups are left out: they follow their records and are not managed as groups (the
        /// installer adds the default groups only to a domain that has none). Null is returned
        /// only when the query throws; a domain with no groups yields an empty array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGroup[] GetGroupsByDomain(string guidDomain)
        {
            CGroup[] groups = null;
            try
            {
                groups = CContext.Database.Queryable<CGroup>().Where(g => g.DomainGuid == guidDomain && !BoundGroupTypes.Contains(g.WhatType)).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return groups;
        }

        /// <summary>
        /// Saves a group of a domain and signals the change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CGroup> SaveGroup(CGroup group)
        {
            CResult<CGroup> ret = new CResult<CGroup>();
            try
            {
                if (String.IsNullOrEmpty(group.DomainGuid))
                {
                    throw new CTwsException("Managing domain must be specified.");
                }
                if (String.IsNullOrEmpty(group.Name))
                {
                    throw new CTwsException("Name must be specified.");
                }
                if (group.UsersGuids == null)
                {
                    group.UsersGuids = new List<string>();
                }
                ret = CContext.Database.Save(group);
                if (ret.Result != null)
                {
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Groups, ret.Result.Guid, true);
                }
            }
            catch (Exception ex)
            {
                ret.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// Saves the group bound to a record (directory, phone queue, intercom group...). The
        /// bound group has the record's Guid, name and domain, and the record's kind as WhatType,
        /// so it follows the record on every save. Its members are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CResult SaveBoundGroup(string guid, EGuidType whatType, string name, string guidDomain)
        {
            CResult ret = new CResult();
            try
            {
                CGroup group = CContext.Database.Queryable<CGroup>().FirstOrDefault(g => g.Guid == guid);
                if (group == null)
                {
                    group = new CGroup() { Guid = guid };
                }
                group.WhatType = whatType;
                group.Name = name;
                group.DomainGuid = guidDomain;
                ret = SaveGroup(group);
            }
            catch (Exception ex)
            {
                ret.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// Deletes the groups bound to the given records of one kind, with what DeleteGroups
        /// removes along with them. Records without a bound group are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CResult DeleteBoundGroups(string[] guids, EGuidType whatType)
        {
            CResult ret = new CResult(true);
            try
            {
                if (guids == null || guids.Length == 0)
                {
                    return ret;
                }
                string[] guidsGroups = CContext.Database.Queryable<CGroup>()
                    .Where(g => guids.Contains(g.Guid) && g.WhatType == whatType)
                    .Select(g => g.Guid).ToArray();
                if (guidsGroups.Length > 0)
                {
                    ret = DeleteGroups(guidsGroups);
                }
            }
            catch (Exception ex)
            {
                ret.Ok = false;
                ret.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return ret;
        }
    }
}
