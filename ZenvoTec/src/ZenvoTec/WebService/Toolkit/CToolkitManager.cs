/*
 * Builds a toolkit web service client over a basic HTTP binding, using an address made from
 * CDataUtils host and port, and publishes the manager through a static field.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using TWS_Constants;
using ZenvoTec.Utils;
using ZenvoTec.WebService.Toolkit;

namespace ZenvoTec.WebService.Toolkit
{
    #region CToolkitManager
    /// <summary>
    /// Singleton pour faciliter l'utilisation du webservice
    /// </summary>
    public class CToolkitManager
    {
        /// <summary>
        /// Assigned at the end of the constructor, so it stays null until a manager is built and
        /// then holds the latest one.
        /// </summary>
        public static CToolkitManager Instance;
        private TWS_ToolkitService.ToolkitWebSvcClient _toolkitWebWS;

        public CToolkitManager()
        {
            Binding myBinding = HttpBinding.CreateBasicHttpBinding();
            var endpoint = new EndpointAddress(new System.Uri("http://" + CDataUtils.Host
                                                  + ":" + CDataUtils.Port + "/tws/SytaTec/SytaTec.svc"));
            ToolkitWebWS = new TWS_ToolkitService.ToolkitWebSvcClient(myBinding, endpoint);
            Instance = this;
        }

        public TWS_ToolkitService.ToolkitWebSvcClient ToolkitWebWS
        {
            get { return _toolkitWebWS; }
            set { _toolkitWebWS = value; }
        }
    }
    #endregion
}
