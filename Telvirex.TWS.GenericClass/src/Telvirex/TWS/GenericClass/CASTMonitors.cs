/*
 * Declares six monitor registry types that add nothing to CGenericMonitors. Each constructor runs
 * the base constructor, so whichever one is built first sets up the shared static monitor table,
 * and later instances of any of these types reuse that same table.
 */
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.ServiceModel;

using SelleNia;

using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using TWS_Interfaces;



namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Has no members of its own, so all behaviour, including the shared static registry, comes
    /// from CGenericMonitors.
    /// </summary>
    public class  CASTMonitors : CGenericMonitors
    {
        public CASTMonitors()
        {
            
        }

    };

    public class CSIPMonitors : CGenericMonitors
    {
        public CSIPMonitors()
        {
           
        }

    };

    public class CCSTAMonitors : CGenericMonitors
    {
        public CCSTAMonitors()
        {
           
        }

    };
    public class CVTIXMLMonitors : CGenericMonitors
    {
        public CVTIXMLMonitors()
        {
           
        }

    };
    public class CATPC3Monitors : CGenericMonitors
    {
        public CATPC3Monitors()
        {
        }
    };

    public class CMITAIMonitors : CGenericMonitors
    {
        public CMITAIMonitors()
        {
        }
    };
}
