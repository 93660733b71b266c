using System.Windows.Forms;
using SELDAREX_Logger;
using SELDAREX_Constants;
using SELDAREX_Interfaces;
using SELDAREX_Factory;
using SELDAREX_Database;
using SELDAREX_GenericClass;
using SELDAREX_GenericServicesClass;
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
