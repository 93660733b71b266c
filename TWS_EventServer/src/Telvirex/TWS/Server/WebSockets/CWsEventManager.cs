using System;
using System.Collections.Generic;
using Telvirex.TWS.GenericClass;
using TWS_Logger;

namespace Telvirex.TWS.Server.WebSockets
{
    /// <summary>
    /// Hands the generic events the event server dispatches to the WebSocket clients of the
    /// event's user, as JSON text messages.
    /// </summary>
    public static class CWsEventManager
    {
        private static readonly List<CWsConnection> m_Connections = new List<CWsConnection>();
        private static readonly CGenericEventSerializer m_Serializer = new CGenericEventSerializer();

        internal static void Add(CWsConnection connection)
        {
            lock (m_Connections) m_Connections.Add(connection);
        }

        internal static void Remove(CWsConnection connection)
        {
            lock (m_Connections) m_Connections.Remove(connection);
        }

        /// <summary>
        /// Thread-pool callback; state is the CGenericEvent to send.
        /// </summary>
        public static void OnEventDelegateMethod(object state)
        {
            CGenericEvent genericEvent = state as CGenericEvent;
            if (genericEvent == null || string.IsNullOrEmpty(genericEvent.userGuid))
                return;

            List<CWsConnection> targets;
            lock (m_Connections)
            {
                targets = m_Connections.FindAll(c => c.UserGuid == genericEvent.userGuid);
            }
            if (targets.Count == 0)
                return;

            try
            {
                byte[] json = m_Serializer.serializeGenericEventToJSONBytesFromObject(genericEvent);
                foreach (CWsConnection connection in targets)
                {
                    try
                    {
                        connection.SendText(json);
                    }
                    catch (Exception ex)
                    {
                        CLogger.Info("WebSocket send failed: #0", ex.Message);
                        Remove(connection);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
