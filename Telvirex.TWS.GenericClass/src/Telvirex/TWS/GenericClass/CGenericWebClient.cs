using System;
using System.Collections;
using System.Net;

using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// A client application that gets the events of a device by UDP: application name, device,
    /// address and port, and the kind of client (the alert type it registered with).
    /// </summary>
    [Serializable]
    public class CGenericWebClient
    {
        public string m_App;
        public string m_Device;
        public IPAddress m_IP;
        public int m_Port;
        public EClientType m_ClientType;
        /// <summary>Where the device's events are sent.</summary>
        public IPEndPoint m_EP;
        /// <summary>Where the voice order events are sent.</summary>
        public IPEndPoint m_EPVoice;

        /// <summary>
        /// An address that does not parse leaves m_IP at 0.0.0.0, which the senders skip.
        /// </summary>
        public CGenericWebClient(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
        {
            m_App = szApp;
            m_Device = szDevice;
            m_Port = iPort;
            m_ClientType = (EClientType)iAlertType;
            IPAddress ip;
            m_IP = IPAddress.TryParse(szIpClient ?? string.Empty, out ip) ? ip : IPAddress.Any;
            m_EP = new IPEndPoint(m_IP, iPort);
            m_EPVoice = m_EP;
        }

        /// <summary>Key of the client in a CGenericWebClientList.</summary>
        public static string GetKey(string szApp, string szIpClient, int iPort)
        {
            return szApp + "|" + szIpClient + "|" + iPort;
        }
    }

    /// <summary>
    /// Web clients of one device, keyed by application, address and port.
    /// </summary>
    [Serializable]
    public class CGenericWebClientList : SortedList
    {
        /// <summary>Adds the client, or replaces the one with the same application, address and port.</summary>
        public void Add(CGenericWebClient webClient)
        {
            lock (SyncRoot)
            {
                this[CGenericWebClient.GetKey(webClient.m_App, webClient.m_IP.ToString(), webClient.m_Port)] = webClient;
            }
        }

        public void Delete(string szApp, string szIpClient, int iPort)
        {
            IPAddress ip;
            string address = IPAddress.TryParse(szIpClient ?? string.Empty, out ip) ? ip.ToString() : IPAddress.Any.ToString();
            lock (SyncRoot)
            {
                Remove(CGenericWebClient.GetKey(szApp, address, iPort));
            }
        }
    }

    /// <summary>
    /// Supervisor web clients of a monitor.
    /// </summary>
    [Serializable]
    public class CWebSupervisorClientList : SortedList
    {
    }
}
