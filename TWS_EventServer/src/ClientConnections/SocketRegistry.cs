/*
 * Tracks socket connections by group name, with a reverse map from connection id to group and a
 * list of ids flagged as WebSocket. Connections come in through the constructors or AddConnection,
 * which record the group through SetConnectionGroup. RemoveConnection uses the reverse map to find
 * the group, clears the id from all three structures, then sweeps every group list. SendToGroup
 * and BroadcastEvent snapshot each group's list under a lock on that list and send the message,
 * choosing the payload format by the connection's local port and returning a text report. Each
 * group list serves as its own lock, while the two maps are concurrent dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

using TWS_Logger;
using TWS_Sockets;
using TWS_Sockets;
using Telvirex.TWS.Server.TWS_EventServer;


namespace ClientConnections
{
    class SocketRegistry
    {
        /// <summary>
        /// Group name to its connections; every read or write of a list locks on that list
        /// instance, and groups stay in the map even after their lists empty.
        /// </summary>
        private ConcurrentDictionary<string, List<ISocketConnection>> connectionsByGroup;
        /// <summary>
        /// Holds one entry per id, the group it was last assigned to, so an id added to two groups
        /// maps only to the second.
        /// </summary>
        private ConcurrentDictionary<long, string> groupByConnectionId;
        /// <summary>
        /// Ids registered with the WebSocket flag; SendToGroup gives these connections only a fixed
        /// set of event types.
        /// </summary>
        private List<long> webSocketConnectionIds;

        public SocketRegistry()
        {
            connectionsByGroup = new ConcurrentDictionary<string, List<ISocketConnection>>();
            
            groupByConnectionId = new ConcurrentDictionary<long, string>();
            webSocketConnectionIds = new List<long>();
        }

        /// <summary>
        /// groupByConnectionId is created before SetConnectionGroup runs, because that method reads
        /// and writes it.
        /// </summary>
        public SocketRegistry(string groupName, ISocketConnection connection, bool isWebSocket = false)
        {
            connectionsByGroup = new ConcurrentDictionary<string, List<ISocketConnection>>();
            List<ISocketConnection> connections = new List<ISocketConnection>();
            connections.Add(connection);
            connectionsByGroup.TryAdd(groupName, connections);

            groupByConnectionId = new ConcurrentDictionary<long, string>();
            webSocketConnectionIds = new List<long>();

            SetConnectionGroup(connection.ConnectionId, groupName);

            if (isWebSocket && !webSocketConnectionIds.Contains(connection.ConnectionId))
            {
                webSocketConnectionIds.Add(connection.ConnectionId);
            }
        }

        /// <summary>
        /// The caller's list is stored as the group list itself, so later changes the caller makes
        /// to it show up here; no id is flagged as WebSocket.
        /// </summary>
        public SocketRegistry(string groupName, List<ISocketConnection> connections)
        {
            connectionsByGroup = new ConcurrentDictionary<string, List<ISocketConnection>>();
            connectionsByGroup.TryAdd(groupName, connections);

            webSocketConnectionIds = new List<long>();
            groupByConnectionId = new ConcurrentDictionary<long, string>();
            for (int i = 0; i < connections.Count; i++)
            {
                SetConnectionGroup(connections[i].ConnectionId, groupName);
            }
        }
        /// <summary>
        /// Bu Server için Toplam Event Bağlantı Sayısı
        /// </summary>
        public int GetConnectionCount()
        {
            // Counts distinct ids in the reverse map, not list entries: id 5 placed in groups A
            // and B counts as 1.
            return groupByConnectionId.Count;
        }
        /// <summary>
        /// Websocket client lar buraya gelip kayıt yapabilirler.
        /// </summary>
        /// <param name="groupName">Server-SocketDispatcher</param>
        /// <param name="connection">Server-SocketDispatcher Connection</param>
        /// <param name="isWebSocket">True ise WebSocket Bağlantısıdır, False base socket bağlantısı</param>
        public bool AddConnection(string groupName, ISocketConnection connection, bool isWebSocket = false)
        {
            // Stays true for a new connection in an existing group; becomes false when the list
            // already holds an equal connection, or when TryAdd loses to another thread that
            // created the group first, in which case this connection is not stored.
            bool added = true;

            if (connectionsByGroup.ContainsKey(groupName))
            {
                lock (connectionsByGroup[groupName])
                {
                    if (!connectionsByGroup[groupName].Contains(connection))
                    {
                        connectionsByGroup[groupName].Add(connection);
                    }
                    else
                    {
                        added = false;
                    }
                }
            }
            else
            {
                List<ISocketConnection> connections = new List<ISocketConnection>();
                connections.Add(connection);
                added = connectionsByGroup.TryAdd(groupName, connections);
            }

            if (added)
            {
                // Re-adding an id under another group overwrites its reverse entry, so
                // RemoveConnection will look up the newer group.
                SetConnectionGroup(connection.ConnectionId, groupName);
                if (isWebSocket && !webSocketConnectionIds.Contains(connection.ConnectionId))
                {
                    webSocketConnectionIds.Add(connection.ConnectionId);
                }
            }

            return added;
        }

        public void RemoveConnection(ISocketConnection connection)
        {
            if (connection == null)
                return;
            string groupName;
            // An id that was never added, or was already removed, returns here without touching
            // any list.
            if (!groupByConnectionId.TryGetValue(connection.ConnectionId, out groupName))
                return;
            List<ISocketConnection> matches;
            lock (connectionsByGroup[groupName])
            {
                // Matches by id rather than by instance, so a different object carrying the same
                // id is removed as well.
                matches = connectionsByGroup[groupName].FindAll(item => item.ConnectionId == connection.ConnectionId);
            }
            CLogger.Info(ResourceStrings.StringTable.AFphvT1ikI(14592), groupName, connection.ConnectionId, matches.Count());
            if (matches.Count > 0)
            {
                foreach (ISocketConnection match in matches)
                {
                    lock (connectionsByGroup[groupName])
                    {
                        connectionsByGroup[groupName].Remove(match);
                    }
                    // Only the first match finds these entries; later matches skip both branches
                    // because the id is already gone.
                    if (groupByConnectionId.ContainsKey(connection.ConnectionId))
                    {
                        string removedGroup = string.Empty;
                        groupByConnectionId.TryRemove(connection.ConnectionId, out removedGroup);
                        CLogger.Info(ResourceStrings.StringTable.AFphvT1ikI(14672), groupName, connection.ConnectionId);
                    }
                    if (webSocketConnectionIds.Contains(connection.ConnectionId))
                    {
                        CLogger.Info(ResourceStrings.StringTable.AFphvT1ikI(14748), groupName, connection.ConnectionId);
                        webSocketConnectionIds.Remove(connection.ConnectionId);
                    }
                }
            }
            // Clears the id from groups other than the one in the reverse map: an id added to A
            // then B maps only to B, and this pass removes it from A.
            foreach (List<ISocketConnection> groupConnections in connectionsByGroup.Values)
            {
                lock (groupConnections)
                {
                    groupConnections.RemoveAll(item => item.ConnectionId == connection.ConnectionId);
                }
            }
        }

        /// <summary>
        /// True only for ids added with isWebSocket set; plain sockets return false even while
        /// connected.
        /// </summary>
        public bool IsSubscribed(long connectionId)
        {
            return webSocketConnectionIds.Contains(connectionId);
        }

        /// <summary>
        /// groupName must already exist, since the indexer throws KeyNotFoundException otherwise; a
        /// targetConnectionId of -1 selects every connection in the group.
        /// </summary>
        public string SendToGroup(string groupName, CEventMessage message, bool webSocketOnly = false, long targetConnectionId = -1)
        {
            string report = string.Empty;
            List<ISocketConnection> connections;
            lock (connectionsByGroup[groupName])
            {
                // Sends from a copy so that BeginSend runs outside the lock and concurrent adds or
                // removes cannot disturb the loop.
                connections = new List<ISocketConnection>(connectionsByGroup[groupName]);
            }
            for (int i = 0; i < connections.Count; i++)
            {
                bool send = false;
                ISocketConnection connection = connections[i];

                if(targetConnectionId == -1 || connection.ConnectionId == targetConnectionId)
                {
                    // WebSocket connections get only the three listed event types whatever
                    // webSocketOnly says; other connections get every event unless webSocketOnly
                    // is true.
                    if (webSocketConnectionIds.Contains(connection.ConnectionId))
                    {
                        if (message.EventType == ResourceStrings.StringTable.AFphvT1ikI(10330) || message.EventType == ResourceStrings.StringTable.AFphvT1ikI(5392) || message.EventType == ResourceStrings.StringTable.AFphvT1ikI(14830))
                        {
                            report += ResourceStrings.StringTable.AFphvT1ikI(14868);
                            send = true;
                        }
                    }
                    else if (!webSocketOnly)
                    {
                        report += ResourceStrings.StringTable.AFphvT1ikI(14942);
                        send = true;
                    }
                }
                
                if (send)
                {
                    // Connections accepted on the JSON listener port get the JSON bytes; the rest
                    // get EventMessageObject, which must hold a byte array for the cast to
                    // succeed.
                    byte[] payload = ProtoBuf_Datagram_Selection(connection) ? message.EventMessageJSONBytes : (byte[])message.EventMessageObject;
                    connection.BeginSend(payload);
                }

                // Appended for every connection in the snapshot, including those that were not
                // sent anything.
                report += ResourceStrings.StringTable.AFphvT1ikI(14998) + connection.ConnectionId + ResourceStrings.StringTable.AFphvT1ikI(6542);
            }
            return report;
        }

        public string BroadcastEvent(CEventMessage message, bool webSocketOnly = false)
        {
            string report = string.Empty;
            if (connectionsByGroup != null)
            {
                // Sends to every group in turn with no target id, so each connection in each group
                // is considered; an empty group adds only its wrapper text to the report.
                foreach (string groupName in connectionsByGroup.Keys)
                {
                    string groupReport = SendToGroup(groupName, message, webSocketOnly);
                    report += ResourceStrings.StringTable.AFphvT1ikI(15020) + groupName + ResourceStrings.StringTable.AFphvT1ikI(15044) + groupReport + ResourceStrings.StringTable.AFphvT1ikI(15078);
                }
            }
            return report;
        }

        public string[] GetRemoteAddresses(string groupName)
        {
            List<string> addresses = new List<string>();

            if (connectionsByGroup.ContainsKey(groupName))
            {
                List<ISocketConnection> connections;
                lock (connectionsByGroup[groupName])
                {
                    // Snapshot under the lock, as in SendToGroup, so reading endpoints happens
                    // outside it.
                    connections = new List<ISocketConnection>(connectionsByGroup[groupName]);
                }

                for (int i = 0; i < connections.Count; i++)
                {
                    ISocketConnection connection = connections[i];
                    // Each connection needs a RemoteEndPoint; addresses come out in the order of
                    // the group list, and duplicates are kept.
                    addresses.Add(connection.RemoteEndPoint.Address.ToString());
                }
            }
            return addresses.ToArray();
        }

        private void SetConnectionGroup(long connectionId, string groupName)
        {
            // Updates an id that is already known, otherwise adds it, so each id keeps one group.
            if (groupByConnectionId.ContainsKey(connectionId))
            {
                groupByConnectionId[connectionId] = groupName;
                return;
            }

            groupByConnectionId.TryAdd(connectionId, groupName);
        }

        internal string[] GetGroupNames()
        {
            string[] groupNames = new string[connectionsByGroup.Keys.Count];
            // Copies the group names present at this moment into a fresh array, in the
            // dictionary's enumeration order.
            connectionsByGroup.Keys.CopyTo(groupNames, 0);
            return groupNames;
        }

        private bool ProtoBuf_Datagram_Selection(ISocketConnection connection)
        {
            // A null connection or one without a local endpoint gets the object payload rather
            // than JSON.
            if (connection == null || connection.LocalEndPoint == null)
                return false;
            return connection.LocalEndPoint.Port == CEventAppPorts.TcpListenerPortJSON;
        }
    }
}
