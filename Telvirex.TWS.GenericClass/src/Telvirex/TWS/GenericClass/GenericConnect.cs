/*
 * Defines two holder classes. One keeps a monitor and an event provider together; the other pairs
 * a device with a connection. Neither does anything beyond storing what its constructor is given.
 */
using TWS_Constants;
using System.Net.Sockets;
using TWS_Logger;
using System.Data.OleDb;
using TWS_Interfaces;
using SelleNia;
using TWS_Database;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using TWS_Sockets;
namespace Telvirex.TWS.GenericClass
{
    public class CGenericApplication
    {
        public IGenericMonitor m_genericMonitor;
        public IGenericEventProvider m_genericEventProvider;
        public CGenericApplication(IGenericMonitor genericMonitor, IGenericEventProvider genericEventProvider)
        {
            m_genericMonitor = genericMonitor;
            m_genericEventProvider = genericEventProvider;
        }
    }

    public class CGenerericDeviceConversationContext
    {
        public CGenericDevice m_genericDevice;
        public CGenericConnection m_genericConnexion;

        /// <summary>
        /// The ref parameters are only read. Each field keeps the object reference as it was at
        /// construction, so reassigning the caller's variables later leaves this context unchanged.
        /// </summary>
        public CGenerericDeviceConversationContext(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            m_genericDevice = genericDevice;
            m_genericConnexion = genericConnexion;
        }
    }
}
