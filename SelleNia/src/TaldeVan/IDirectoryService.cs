using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

using TWS_Constants;
using TWS_Database;

namespace TaldeVan
{
    [ServiceContract(ConfigurationName = "TaldeVan.IDirectoryService")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IDirectoryService
    {
        #region -- SYNC --

        [ServiceKnownType(typeof(CResult<CSyncResult>))]
        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_SyncDirectory", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_SyncDirectoryResponse")]
        CResult TWS_SyncDirectory(string guidDirectory);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_SyncDirectory", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_SyncDirectoryResponse")]
        Task<CResult> TWS_SyncDirectoryAsync(string guidDirectory);

        [ServiceKnownType(typeof(CResult<CSyncResult>))]
        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_SyncDirectoryByUser", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_SyncDirectoryByUserResponse")]
        CResult TWS_SyncDirectoryByUser(CCollaborationInfos collaborationInfos);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_SyncDirectoryByUser", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_SyncDirectoryByUserResponse")]
        Task<CResult> TWS_SyncDirectoryByUserAsync(CCollaborationInfos collaborationInfos);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_GetSyncsResults", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_GetSyncsResultsResponse")]
        CSyncResult[] TWS_GetSyncsResults();

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_GetSyncsResults", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_GetSyncsResultsResponse")]
        Task<CSyncResult[]> TWS_GetSyncsResultsAsync();

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_GetSyncsByUserResults", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_GetSyncsByUserResultsResponse")]
        CSyncResult[] TWS_GetSyncsByUserResults(CCollaborationInfos collaborationInfos);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_GetSyncsByUserResults", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_GetSyncsByUserResultsResponse")]
        Task<CSyncResult[]> TWS_GetSyncsByUserResultsAsync(CCollaborationInfos collaborationInfos);

        #endregion -- SYNC --

        #region -- IMPORT --

        [ServiceKnownType(typeof(CResult<CSyncResult>))]
        [ServiceKnownType(typeof(CContactOutlook))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(EServerType))]
        [ServiceKnownType(typeof(EDirectoryUpdateStatus))]
        [ServiceKnownType(typeof(CCollaborationInfos))]
        [ServiceKnownType(typeof(CResult))]
        [ServiceKnownType(typeof(CSyncResult))]
        [ServiceKnownType(typeof(CContactOutlook[]))]
        [ServiceKnownType(typeof(CSyncResult[]))]
        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_ImportContacts", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_ImportContactsResponse")]
        CResult TWS_ImportContacts(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_ImportContacts", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_ImportContactsResponse")]
        Task<CResult> TWS_ImportContactsAsync(string guidDirectory, string guidUser, object[] contacts, bool isFirstCall, bool isLastCall);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_ImportContactsOutlook", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_ImportContactsOutlookResponse")]
        [ServiceKnownType(typeof(CResult<CSyncResult>))]
        CResult TWS_ImportContactsOutlook(string guidUser, CContactOutlook[] contacts, bool isFirstCall, bool isLastCall);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_ImportContactsOutlook", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_ImportContactsOutlookResponse")]
        Task<CResult> TWS_ImportContactsOutlookAsync(string guidUser, CContactOutlook[] contacts, bool isFirstCall, bool isLastCall);

        #endregion -- IMPORT --

        #region -- INDEX --

        [ServiceKnownType(typeof(CResult<CSyncResult>))]
        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_IndexDirectory", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_IndexDirectoryResponse")]
        CResult TWS_IndexDirectory(string guidDirectory);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_IndexDirectory", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_IndexDirectoryResponse")]
        Task<CResult> TWS_IndexDirectoryAsync(string guidDirectory);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_IndexContact", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_IndexContactResponse")]
        [ServiceKnownType(typeof(CResult<CSyncResult>))]
        CResult TWS_IndexContact(string guidContact);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_IndexContact", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_IndexContactResponse")]
        Task<CResult> TWS_IndexContactAsync(string guidContact);

        #endregion -- INDEX --

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_GetLastSyncCollaboration", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_GetLastSyncCollaborationResponse")]
        CResult<CSyncResult> TWS_GetLastSyncCollaboration(CCollaborationInfos collaborationInfos);

        [OperationContract(Action = "http://tempuri.org/IDirectoryService/TWS_GetLastSyncCollaboration", ReplyAction = "http://tempuri.org/IDirectoryService/TWS_GetLastSyncCollaborationResponse")]
        Task<CResult<CSyncResult>> TWS_GetLastSyncCollaborationAsync(CCollaborationInfos collaborationInfos);
    }
}
