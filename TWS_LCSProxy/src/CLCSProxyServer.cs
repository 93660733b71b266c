using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Xml.Serialization;
using Unigone.SipAPI.Sip;
using Unigone.SipAPI.Sip.Message;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using SelleNia;
using Telvirex.TWS.GenericClass;
using TWS_Interfaces;

namespace TWS_LCSProxy
{
    public class CLCSProxyServer
    {
        /// <summary>
        /// TCP Listener chargé de recevoir les connexions TCP des appelants
        /// </summary>
        TcpListener _tcpListener = null;
        /// <summary>
        /// Thread d'attente des connexions TCP
        /// </summary>
        Thread _tAcceptTcp = null;
        /// <summary>
        /// Objet gérant les monitors GCM-Channel
        /// </summary>
        private CCSTAMonitors _cstaMon = null;
        /// <summary>
        /// Objet de gestion de la couche de transport SIP
        /// </summary>
        private CUASip _uasip = null;
        /// <summary>
        /// Domaine SIP utilisé par le LCS
        /// </summary>
        private string _domainGuid;
        /// <summary>
        /// Adresse IP de l'OCS central qui dialoguera avec le LCS
        /// </summary>
        private string _distantIpLCS;
        /// <summary>
        /// Port TCP de reception
        /// </summary>
        private int _localPort;
        /// <summary>
        /// Liste des connexions RCC autorisées pour le domaine
        /// </summary>
        CRccConnection[] _arrayRccConnectionLCS;

        /// <summary>
        /// Constructeur de StartLCS - Proxy permettant de traduire les messages CSTA PHASE 3 en SIP
        /// </summary>
        /// <param name="_cstaMonitors"></param>
        /// <param name="_domainGuid"></param>
        /// <param name="_distantIpLCS"></param>
        /// <param name="_localPort"></param>
        public CLCSProxyServer( ref CCSTAMonitors _cstaMonitors, string _domainGuid, string _distantIpLCS,  int _localPort)
        {
            ClTrace.WriteLine("<TCP CONNECTION FROM {0} SUR IP TABLE {1} SUR PORT {2}>", _domainGuid, _distantIpLCS, _localPort);
            _cstaMon = _cstaMonitors;
            this._domainGuid = _domainGuid;
            this._distantIpLCS = _distantIpLCS;
            this._localPort = _localPort;

            String myself = Dns.GetHostName();
            IPHostEntry ipHostEntry = Dns.Resolve(myself);

            // The allowed list is read once here, so RCC connections added or removed later are
            // only seen after a new instance is built.
            _arrayRccConnectionLCS = CContext.Controllers.Admin.GetRccConnectionsByDomain(this._domainGuid);

            // The listener binds on every interface; only the per-connection check against
            // _arrayRccConnectionLCS restricts who is served.
            _tcpListener = new TcpListener(IPAddress.Any, this._localPort);
        }

        public void Start()
        {
            ClTrace.WriteLine("Démarrage de l'engine LCS");

            // The listener must be started before the accept thread runs, otherwise AcceptSocket
            // throws.
            _tcpListener.Start();

            // _uasip must exist before the accept thread starts, because every accepted connection
            // is handed to it.
            _uasip = new CUASip(ref _cstaMon, _domainGuid);

            _tAcceptTcp = new Thread(AcceptTcpClientThread);
            // A background thread does not keep the process alive at shutdown.
            _tAcceptTcp.IsBackground = true;
            _tAcceptTcp.Start();
        }

        //
        // Tread qui attend les connexions des appelants
        //
        public void AcceptTcpClientThread()
        {
            myTcpClient tcpclient;

            ClTrace.WriteLine("<AcceptTcpClientThread Start>");

            while (true)
            {
                ClTrace.WriteLine("<AcceptTcpClientThread Autorise LCS>");
                // Blocks until a caller connects; the loop serves one connection at a time and has
                // no exit condition.
                Socket s = _tcpListener.AcceptSocket();

                // Vérifie si on autorise cet appelant
                bool allowed=false;
                foreach (CRccConnection rcclcs in _arrayRccConnectionLCS)
                {
                    // Exact string match on the remote address only, with the port ignored. An
                    // empty list means every connection is closed.
                    if (rcclcs.OcsIp == ((IPEndPoint)s.RemoteEndPoint).Address.ToString())
                    {
                        allowed = true;
                        break;
                    }
                }

                if (allowed)
                {
                    tcpclient = new myTcpClient(s);

                    ClTrace.WriteLine("<INITIALISATION CANAL TCP DU {0} AU {1}>", s.LocalEndPoint.ToString(), s.RemoteEndPoint.ToString());
                    // The remote endpoint text (address:port) identifies the channel inside the
                    // SIP layer.
                    _uasip.Start(ref tcpclient, s.RemoteEndPoint.ToString());
                }
                else
                {
                    // Rejected callers are closed at once and receive no SIP answer.
                    s.Close();
                }
            }
        } //~ AcceptTcpClientThread
    } //~ class CLCSProxyServer
} //~ namespace TWS_LCSProxy
