using System;
using System.Runtime.Serialization;
using TWS_Constants;
using MongoDB.Bson.Serialization.Attributes;

namespace TWS_Database
{
    #region CCloudRole

    /// <summary>
    /// Role made of boolean permissions. And and Or find every bool property by reflection, so any
    /// new bool property is treated as a permission.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.technique)]
    public class CCloudRole
    {
        #region public Members

        [DataMember]
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public ERoleType Type { get; set; }
        [DataMember]
        public Int32 Hierarchy { get; set; }
        [DataMember]
        public bool CanLogIn { get; set; }
        [DataMember]
        public bool CanManageCloudUsers { get; set; }
        [DataMember]
        public bool CanManageTwsUsers { get; set; }
        [DataMember]
        public bool CanCreateDeleteTwsUsers { get; set; }
        [DataMember]
        public bool CanManageRoles { get; set; }
        [DataMember]
        public bool CanManagePbxLinks { get; set; }
        [DataMember]
        public bool CanManageDirectories { get; set; }
        [DataMember]
        public bool CanManagePaymentInfos { get; set; }
        [DataMember]
        public bool CanManageCompanies { get; set; }
        [DataMember]
        public bool CanManagePhoneQueues { get; set; }
        [DataMember]
        public bool CanManageDashboard { get; set; }
        [DataMember]
        public bool CanManageApiKeys { get; set; }
        [DataMember]
        public bool CanManageSdaRanges { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Create a role by combining the permissions of this role and the offer role
        /// </summary>
        /// <param name="offerRole">The offer role</param>
        /// <returns>The new cloud user role</returns>
        public CCloudRole And(CCloudRole offerRole)
        {
            // Type is reset to None and Hierarchy is taken from this role, never from offerRole.
            CCloudRole Result = new CCloudRole();
            Result.Type = ERoleType.None;
            Result.Hierarchy = this.Hierarchy;

            // Includes every public bool property, so a non-permission bool added later would also
            // be combined. A null offerRole throws when its values are read.
            foreach (System.Reflection.PropertyInfo p in typeof(CCloudRole).GetProperties())
            {
                //We search only for permissions
                if (p.PropertyType == typeof(Boolean))
                {
                    bool valCloudUserRole = (bool)p.GetValue(this, null);
                    bool valOffer = (bool)p.GetValue(offerRole, null);

                    //We combine the permissions, if one is false, the result will be false
                    bool finalVal = (valCloudUserRole == false ? false : valOffer);

                    p.SetValue(Result, finalVal, null);
                }
            }

            return Result;
        }

        /// <summary>
        /// Create a role by combining the permissions of this role and the offer role
        /// </summary>
        /// <param name="offerRole">The offer role</param>
        /// <returns>The new cloud user role</returns>
        public CCloudRole Or(CCloudRole offerRole)
        {
            // Same as And, except each permission is true if either role grants it.
            CCloudRole Result = new CCloudRole();
            Result.Type = ERoleType.None;
            Result.Hierarchy = this.Hierarchy;

            foreach (System.Reflection.PropertyInfo p in typeof(CCloudRole).GetProperties())
            {
                //We search only for permissions
                if (p.PropertyType == typeof(Boolean))
                {
                    bool valCloudUserRole = (bool)p.GetValue(this, null);
                    bool valOffer = (bool)p.GetValue(offerRole, null);

                    //We combine the permissions, if one is true, the result will be true
                    bool finalVal = (valCloudUserRole == true ? true : valOffer);

                    p.SetValue(Result, finalVal, null);
                }
            }

            return Result;
        }

        #endregion

    }

    #endregion
}
