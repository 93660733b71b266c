// Part of the POPC PBX stand-in (see Program.cs): the POPC port of the switch on loopback; one
// session (and thread) per connected link.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PbxPopc
{
    public class PbxServer
    {
        private readonly TcpListener m_Listener;
        private readonly CallModel m_Model;

        public PbxServer(int port, CallModel model)
        {
            m_Model = model;
            m_Listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            m_Listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "PbxPopc accept" }.Start();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                PbxSession session = new PbxSession(client, m_Model);
                new Thread(session.Run) { IsBackground = true, Name = "PbxPopc link" }.Start();
            }
        }
    }
}
