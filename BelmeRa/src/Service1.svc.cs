using System.Windows.Forms;
using TWS_Logger;
using TWS_Constants;
using TWS_Interfaces;
using TWS_Factory;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using System.ServiceModel.Web;
using System.IdentityModel;
using System.ServiceModel;


namespace BelmeRa
{
    /// <summary>
    /// Empty body: every IUserService member must already be implemented publicly by the BelmeRa
    /// base class.
    /// </summary>
    public class BelmeRa_Auth : BelmeRa, IUserService
    {
    }
}
