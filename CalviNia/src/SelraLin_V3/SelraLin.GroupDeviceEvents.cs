/*
 * Declares, on a SOAP HTTP client class, the events a caller subscribes to for group, group
 * membership, device and device type operations. Each event has its own delegate type named for
 * its operation, so a handler must match that operation's signature. Because the class is partial,
 * these members join the rest of the same client class.
 */
namespace CalviNia.SelraLin_V3 {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Field-like events stay null until a handler is added, so code that raises one must check
        /// for null first or it will throw.
        /// </summary>
        public event TWS_CreateGroupCompletedEventHandler TWS_CreateGroupCompleted;
        public event TWS_GetGroupCompletedEventHandler TWS_GetGroupCompleted;
        public event TWS_GetGroupsByDomainCompletedEventHandler TWS_GetGroupsByDomainCompleted;
        public event TWS_UpdateGroupCompletedEventHandler TWS_UpdateGroupCompleted;
        public event TWS_DeleteGroupCompletedEventHandler TWS_DeleteGroupCompleted;
        public event TWS_DeleteGroupsCompletedEventHandler TWS_DeleteGroupsCompleted;
        /// <summary>
        /// These two events cover membership lookups in both directions, from a group to its users
        /// and from a user to their groups.
        /// </summary>
        public event TWS_GetUsersGuidsByGroupCompletedEventHandler TWS_GetUsersGuidsByGroupCompleted;
        public event TWS_GetGroupsGuidsByUserCompletedEventHandler TWS_GetGroupsGuidsByUserCompleted;
        public event TWS_AddUsersToGroupCompletedEventHandler TWS_AddUsersToGroupCompleted;
        public event TWS_RemoveUsersFromGroupCompletedEventHandler TWS_RemoveUsersFromGroupCompleted;
        /// <summary>
        /// Device events follow, with single and batch variants kept apart so each gets its own
        /// handler.
        /// </summary>
        public event TWS_CreateDeviceCompletedEventHandler TWS_CreateDeviceCompleted;
        public event TWS_CreateOrUpdateMultipleDevicesCompletedEventHandler TWS_CreateOrUpdateMultipleDevicesCompleted;
        public event TWS_UpdateDeviceCompletedEventHandler TWS_UpdateDeviceCompleted;
        public event TWS_GetDeviceCompletedEventHandler TWS_GetDeviceCompleted;
        public event TWS_GetDevicesByDomainCompletedEventHandler TWS_GetDevicesByDomainCompleted;
        public event TWS_GetDeviceByNumberCompletedEventHandler TWS_GetDeviceByNumberCompleted;
        public event TWS_GetDeviceNumbersAutoCompleteCompletedEventHandler TWS_GetDeviceNumbersAutoCompleteCompleted;
        public event TWS_GetDevicesByIntercomGroupCompletedEventHandler TWS_GetDevicesByIntercomGroupCompleted;
        public event TWS_DeleteDeviceCompletedEventHandler TWS_DeleteDeviceCompleted;
        public event TWS_DeleteDevicesCompletedEventHandler TWS_DeleteDevicesCompleted;
        /// <summary>
        /// Device type events use the same create, update, get and delete pattern as the group
        /// events above.
        /// </summary>
        public event TWS_CreateDeviceTypeCompletedEventHandler TWS_CreateDeviceTypeCompleted;
        public event TWS_UpdateDeviceTypeCompletedEventHandler TWS_UpdateDeviceTypeCompleted;
        public event TWS_GetDeviceTypeCompletedEventHandler TWS_GetDeviceTypeCompleted;
        public event TWS_GetAllDeviceTypesCompletedEventHandler TWS_GetAllDeviceTypesCompleted;
        public event TWS_DeleteDeviceTypeCompletedEventHandler TWS_DeleteDeviceTypeCompleted;
    }
}
