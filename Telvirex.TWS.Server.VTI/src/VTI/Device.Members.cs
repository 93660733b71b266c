using System;
using System.Collections;
using System.Net.Sockets;
using System.Text;
using Telvirex.TWS.GenericClass;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// Constructors and helpers of the VTI device that its other parts call.
    /// </summary>
    public partial class Device : CGenericDevice, IDevice
    {
        /// <summary>
        /// A device for a number of the domain (operator, intercom, queue), created by the
        /// device list.
        /// </summary>
        public Device(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
            : base(szDevice, domain, deviceType, ref genericApplication)
        {
            m_voiceOrders = new VoiceOrdersArgument();
            m_pdu = new ROS();
        }

        /// <summary>
        /// A device of a user, created by the device list.
        /// </summary>
        public Device(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
            : base(user, device, domain, ref genericApplication)
        {
            m_voiceOrders = new VoiceOrdersArgument();
            m_pdu = new ROS();
        }

        /// <summary>
        /// Password sent with the service connection request: the device's admin password, empty
        /// when none is set.
        /// </summary>
        public string getMyPassword()
        {
            if (m_CDevice != null && m_CDevice.AdminPassword != null)
                return m_CDevice.AdminPassword;
            return string.Empty;
        }

        /// <summary>
        /// Tells the web clients of this device that a connection changed; a null connection
        /// tells them that no connection is left.
        /// </summary>
        public void WebClientSendConnectionEvent(CGenericConnection connection)
        {
            UdpClient udpClient = new UdpClient();
            try
            {
                foreach (DictionaryEntry Pair in (SortedList)m_WebClients)
                {
                    CGenericWebClient webclient = (CGenericWebClient)Pair.Value;
                    string udpMessage = "<ConnectionEvent application=\"" + webclient.m_App + "\" number=\"" + m_Device + "\""
                        + (connection != null ? " connectionId=\"" + connection.m_connectionId + "\" state=\"" + connection.m_currentState + "\"" : "")
                        + "/>";
                    byte[] sendBytes = Encoding.ASCII.GetBytes(udpMessage);
                    try
                    {
                        udpClient.Send(sendBytes, sendBytes.Length, webclient.m_EP);
                    }
                    catch (Exception udpEx)
                    {
                        CLogger.Error(udpEx, true);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }
    }
}
