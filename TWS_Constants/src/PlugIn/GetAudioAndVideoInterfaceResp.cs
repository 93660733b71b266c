/*
 * Declares a ModuleCommand subclass that adds no fields or methods, so all its behavior comes from
 * the base class.
 */
using System.ServiceModel.Channels;

using WCR_TMCommand;
using WCR_TMServerWCFSchema;
using WCF_TMM_ENTERPRISE_TV.RedundancyConnectServiceRef;

using TWS_Constants;
using ConstantsDefinition;
using WCR_TMMServerWCFSchema;

namespace PlugIn
{
    public class GetAudioAndVideoInterfaceResp : ModuleCommand
    {
        /// <summary>
        /// Only constructor; it just runs the parameterless base constructor.
        /// </summary>
        public GetAudioAndVideoInterfaceResp()
            : base()
        {
        }
    }
}
