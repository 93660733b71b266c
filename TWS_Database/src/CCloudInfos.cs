/*
 * Plain holder for a cloud offer type, a container Guid and cloud and TWS server names. It has no
 * storage or serialization attributes, and each property only reads and writes its backing field.
 */
namespace TWS_Database
{
    #region CCloudInfos

    public class CCloudInfos
    {
        #region Private Members

        private string _offerType;
        private string _containerGuid;
        private string _serverCloud;
        private string _serverTWS;

        #endregion
        #region Public Properties

        public string OfferType { get { return _offerType; } set { _offerType = value; } }
        public string ContainerGuid { get { return _containerGuid; } set { _containerGuid = value; } }
        public string ServerCloud { get { return _serverCloud; } set { _serverCloud = value; } }
        public string ServerTWS { get { return _serverTWS; } set { _serverTWS = value; } }

        #endregion 
    }

    #endregion
    
}
