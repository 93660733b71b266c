namespace ValnoVia
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="ValnoVia.ISocialCollaborationWebSvc")]
    public interface ISocialCollaborationWebSvc
    {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ConnectToSocialNetwork", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ConnectToSocialNetworkResponse")]
        System.IAsyncResult BeginSELDAREX_ConnectToSocialNetwork(string guidToken, string infoGuid, TWS_Constants.ETWSState state, string status, System.AsyncCallback callback, object asyncState);

        bool EndSELDAREX_ConnectToSocialNetwork(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DisconnectFromSocialNetwork", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DisconnectFromSocialNetworkResponse")]
        System.IAsyncResult BeginSELDAREX_DisconnectFromSocialNetwork(string guidToken, string infoGuid, System.AsyncCallback callback, object asyncState);

        void EndSELDAREX_DisconnectFromSocialNetwork(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_StartSocialChat", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_StartSocialChatResponse")]
        System.IAsyncResult BeginSELDAREX_StartSocialChat(string guidToken, string roomId, string rtmpUrl, string email, System.AsyncCallback callback, object asyncState);

        void EndSELDAREX_StartSocialChat(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SetSocialPresence", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SetSocialPresenceResponse")]
        System.IAsyncResult BeginSELDAREX_SetSocialPresence(string guidToken, TWS_Constants.ETWSState state, string status, System.AsyncCallback callback, object asyncState);

        void EndSELDAREX_SetSocialPresence(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSms", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsResponse")]
        System.IAsyncResult BeginSELDAREX_SendSms(string guidToken, string guidContact, string documentGuid, string phoneNbr, string subject, string message, TWS_Constants.EActionPublicStatus publicStatus, System.AsyncCallback callback, object asyncState);

        TWS_Database.CResult<TWS_Database.CDocument> EndSELDAREX_SendSms(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ReceiveSmsEagle", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ReceiveSmsEagleResponse")]
        System.IAsyncResult BeginSELDAREX_ReceiveSmsEagle(string apikey, string sender, string timestamp, string msgid, string text, System.AsyncCallback callback, object asyncState);

        void EndSELDAREX_ReceiveSmsEagle(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsTest", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SendSmsTestResponse")]
        System.IAsyncResult BeginSELDAREX_SendSmsTest(string phoneNbr, string subject, string message, System.AsyncCallback callback, object asyncState);

        int EndSELDAREX_SendSmsTest(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetMyDocuments", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetMyDocumentsResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyDocuments(string userGuid, string ownerGuid, int page, int lenght, string search, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<TWS_Database.CDocument> EndSELDAREX_GetMyDocuments(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsWithAcls", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsWithAclsResponse")]
        System.IAsyncResult BeginGetMyDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<TWS_Database.CDocument> EndGetMyDocumentsWithAcls(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsByTypeWithAcls", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/GetMyDocumentsByTypeWithAclsResponse")]
        System.IAsyncResult BeginGetMyDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, TWS_Constants.EActionType search, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<TWS_Database.CDocument> EndGetMyDocumentsByTypeWithAcls(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsWithAcls", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsWithAclsResponse")]
        System.IAsyncResult BeginGetPersonDocumentsWithAcls(string userGuid, string personGuid, int page, int lenght, string search, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<TWS_Database.CDocument> EndGetPersonDocumentsWithAcls(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsByTypeWithAcls", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/GetPersonDocumentsByTypeWithAclsResponse")]
        System.IAsyncResult BeginGetPersonDocumentsByTypeWithAcls(string userGuid, string personGuid, int page, int lenght, TWS_Constants.EActionType search, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<TWS_Database.CDocument> EndGetPersonDocumentsByTypeWithAcls(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ImportDocument", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_ImportDocumentResponse")]
        System.IAsyncResult BeginSELDAREX_ImportDocument(TWS_Database.CDocument document, System.AsyncCallback callback, object asyncState);

        TWS_Database.CDocument EndSELDAREX_ImportDocument(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateDocument", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateDocumentResponse")]
        System.IAsyncResult BeginSELDAREX_CreateDocument(string tokenGuid, string rootGuid, string subject, string text, System.AsyncCallback callback, object asyncState);

        TWS_Database.CDocument EndSELDAREX_CreateDocument(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateNewDocument", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_CreateNewDocumentResponse")]
        System.IAsyncResult BeginSELDAREX_CreateNewDocument(string userGuid, string personGuid, string rootGuid, TWS_Constants.EActionType type, string subject, string text, System.Collections.ObjectModel.ObservableCollection<string> Acls, System.AsyncCallback callback, object asyncState);

        TWS_Database.CDocument EndSELDAREX_CreateNewDocument(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteCallLog", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteCallLogResponse")]
        System.IAsyncResult BeginSELDAREX_DeleteCallLog(string userGuid, TWS_Constants.ECallLogType type, System.AsyncCallback callback, object asyncState);

        System.Collections.ObjectModel.ObservableCollection<string> EndSELDAREX_DeleteCallLog(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteDocument", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteDocumentResponse")]
        System.IAsyncResult BeginSELDAREX_DeleteDocument(string userGuid, string documentGuid, System.AsyncCallback callback, object asyncState);

        string EndSELDAREX_DeleteDocument(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteChildDocument", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_DeleteChildDocumentResponse")]
        System.IAsyncResult BeginSELDAREX_DeleteChildDocument(string userGuid, string documentGuid, string childDocumentGuid, System.AsyncCallback callback, object asyncState);

        string EndSELDAREX_DeleteChildDocument(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetDocument", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetDocumentResponse")]
        System.IAsyncResult BeginSELDAREX_GetDocument(string userGuid, string documentGuid, System.AsyncCallback callback, object asyncState);

        TWS_Database.CDocument EndSELDAREX_GetDocument(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetCurrentConversationIdByPersonGuids", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_GetCurrentConversationIdByPersonGuidsResponse")]
        System.IAsyncResult BeginSELDAREX_GetCurrentConversationIdByPersonGuids(System.Collections.ObjectModel.ObservableCollection<string> personGuids, System.AsyncCallback callback, object asyncState);

        string EndSELDAREX_GetCurrentConversationIdByPersonGuids(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SaveDocument", ReplyAction = "http://tempuri.org/ISocialCollaborationWebSvc/SELDAREX_SaveDocumentResponse")]
        System.IAsyncResult BeginSELDAREX_SaveDocument(TWS_Database.CDocument doc, System.AsyncCallback callback, object asyncState);

        TWS_Database.CResult<TWS_Database.CDocument> EndSELDAREX_SaveDocument(System.IAsyncResult result);
    }
}
#pragma warning restore 1591
