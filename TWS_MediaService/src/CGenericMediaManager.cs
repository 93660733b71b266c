using System;
using System.Collections.Generic;
using System.Net;

using TWS_Sockets;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server
{
    /// <summary>
    /// Base of the media manager: the media rooms (channels) of every domain, the lists of media
    /// device numbers, and the event providers that send the rooms' events to the event server.
    /// </summary>
    public class CGenericMediaManager
    {
        /// <summary>SIP media monitors, one per domain, under "SIP:&lt;domain guid&gt;".</summary>
        protected CGenericMonitors _genericMonitors;

        /// <summary>Media rooms under "&lt;device guid&gt;:&lt;channel number&gt;", which is also the session id of the media service.</summary>
        protected Dictionary<string, CMediaRoom> _mediaDevices = new Dictionary<string, CMediaRoom>();

        /// <summary>Media device numbers per domain guid.</summary>
        protected Dictionary<string, List<string>> _mediaDevicesList = new Dictionary<string, List<string>>();

        /// <summary>Media device guids per domain guid followed by the application name.</summary>
        protected Dictionary<string, List<string>> _mediaDevicesIdList = new Dictionary<string, List<string>>();

        protected CGenericEventProvider _genericEventProvider;
        protected CGenericEventProvider _genericVMEventProvider;
        protected CGenericEventProvider _genericServerConferenceProvider;

        private readonly List<SocketClient> _socketClients = new List<SocketClient>();

        public CGenericMediaManager()
        {
        }

        /// <summary>
        /// Creates the event providers and connects each to the event server (127.0.0.1:9001), as
        /// the other servers do.
        /// </summary>
        protected void StartGeneric()
        {
            _genericEventProvider = StartEventProvider("4BCBA9C6-0004-ffff-ffff-ffffffffffff");
            _genericVMEventProvider = StartEventProvider("4BCBA9C6-0004-ffff-ffff-ffffffffffff");
            _genericServerConferenceProvider = StartEventProvider("4BCBA9C6-0004-ffff-ffff-ffffffffffff");
        }

        private CGenericEventProvider StartEventProvider(string nameToken)
        {
            CGenericEventProvider provider = new CGenericEventProvider(nameToken);
            SocketClient socketClient = new SocketClient(provider, DelimiterType.String, CDelimiter.STATICDELIMITER, 2048, 65535, 20 * 60 * 1000);
            socketClient.AddConnector("TWS_EventServices", new IPEndPoint(IPAddress.Parse("127.0.0.1"), 9001), EncryptType.None, CompressionType.None, null, 65000, 30000);
            socketClient.Start();
            _socketClients.Add(socketClient);
            return provider;
        }

        /// <summary>The media room of a session id, or null.</summary>
        public CMediaRoom GetMediaRoom(string id)
        {
            CMediaRoom room;
            return id != null && _mediaDevices.TryGetValue(id, out room) ? room : null;
        }

        /// <summary>The session ids and rooms of every domain.</summary>
        public IEnumerable<KeyValuePair<string, CMediaRoom>> MediaRooms
        {
            get { return _mediaDevices; }
        }

        /// <summary>The media device numbers of a domain (empty for an unknown domain).</summary>
        public string[] GetMediaDeviceNumbers(string domainGuid)
        {
            List<string> numbers;
            return domainGuid != null && _mediaDevicesList.TryGetValue(domainGuid, out numbers) ? numbers.ToArray() : new string[0];
        }
    }
}
