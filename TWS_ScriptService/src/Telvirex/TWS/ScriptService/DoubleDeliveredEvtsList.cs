/*
 * Suppresses duplicate delivery of answered incoming connections by remembering each accepted one
 * for ten seconds. The single shared instance is a dictionary keyed by device number, call log id
 * and destination public number, joined with '|'. Authorized records a new key and returns true,
 * and returns false for a key seen within the window. It also returns false for null connections
 * and for connections that are not answered incoming calls with a call log id and a user GUID.
 * Each accepted key gets its own background thread that deletes it once the window ends.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using System.Threading;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;

namespace Telvirex.TWS.ScriptService
{
    public class DoubleDeliveredEvtsList : Dictionary<string, CGenericConnection>
    {
        private static int instacount = 0;
        private static DoubleDeliveredEvtsList _instance;
        /// <summary>
        /// Created on first access; instacount counts how many times that creation has happened.
        /// </summary>
        public static DoubleDeliveredEvtsList Instance
        {
            get
            {
                if (_instance == null)
                {
                    instacount++;
                    _instance = new DoubleDeliveredEvtsList();
                }
                return DoubleDeliveredEvtsList._instance;
            }
        }

        /// <summary>
        /// Takes the first user's public number with leading and trailing semicolons trimmed, so
        /// ';0123;' becomes '0123'. It returns an empty string when there is no such user or
        /// number, which still forms a usable key ending in '|'.
        /// </summary>
        private string GetDestPublicNumbers(CGenericConnection conn)
        {
            string destPublicNumber = string.Empty;
            if (
                conn.m_Users != null
                && conn.m_Users.Length > 0
                && conn.m_Users[0] != null
                && string.IsNullOrEmpty(conn.m_Users[0].m_publicUserNumber) == false
            )
            {
                destPublicNumber = conn.m_Users[0].m_publicUserNumber;
                destPublicNumber = destPublicNumber.Trim(";".ToCharArray());
            }

            return destPublicNumber;
        }

        /// <summary>
        /// Returns true for null or for connections that miss any of the four conditions, which
        /// makes Authorized reject them as if already seen. Only qualifying connections are looked
        /// up by their key.
        /// </summary>
        private bool InternalContain(CGenericConnection conn)
        {
            if (conn != null)
            {
                ClTrace.WriteLine(
                    " conn.m_currentState {0} conn.m_callLogId {1} conn.m_connectionDirection {2} conn.m_userGuid {3}",
                    conn.m_currentState,
                    conn.m_callLogId,
                    conn.m_connectionDirection,
                    conn.m_userGuid
                );
                if (
                    conn.m_currentState == EConnectionState.Answered
                    && string.IsNullOrEmpty(conn.m_callLogId) == false
                    && conn.m_connectionDirection == EConnectionDirection.Incoming
                    && string.IsNullOrEmpty(conn.m_userGuid) == false
                )
                {
                    string destPublicNumber = GetDestPublicNumbers(conn);
                    ClTrace.WriteLine("Ispublic for conn.m_deviceNumber: {0} conn.m_callLogId: {1} destPublicNumber: {2}", conn.m_deviceNumber, conn.m_callLogId, destPublicNumber);
                    return (this.ContainsKey(conn.m_deviceNumber + "|" + conn.m_callLogId + "|" + destPublicNumber));
                }
                else
                {
                    ClTrace.WriteLine("Connection state not answered or call log id Empty or connection direction not incoming or user Guid empty");
                }

            }
            else
            {
                ClTrace.WriteLine("CGenericConnection is null");
            }

            return true;
        }

        /// <summary>
        /// For device 201, call log id L1 and public number 0123, the key is '201|L1|0123'. The
        /// first call stores it and returns true; a second call within ten seconds finds it and
        /// returns false. The check and the insert happen under one lock on the instance.
        /// </summary>
        public bool Authorized(CGenericConnection conn)
        {
            lock (this)
            {
                if (InternalContain(conn) == false)
                {
                    if (conn != null)
                    {
                        string destPublicNumber = GetDestPublicNumbers(conn);
                        string key = conn.m_deviceNumber + "|" + conn.m_callLogId + "|" + destPublicNumber;
                        ClTrace.WriteLine("Add to double connection generation  {0}", key);
                        if (this.ContainsKey(key) == true)
                        {
                            this[key] = conn;
                        }
                        else
                        {
                            this.Add(key, conn);
                        }

                        // One thread per accepted key; it sleeps outside the lock, so other
                        // Authorized calls are not held up during the wait.
                        Thread removeThread = new Thread(new ParameterizedThreadStart(RemoveOldId));
                        removeThread.IsBackground = true;
                        removeThread.Start(conn.m_deviceNumber + "|" + conn.m_callLogId + "|" + destPublicNumber);
                        return true;
                    }
                    else
                    {
                        ClTrace.WriteLine("CGenericConnection is null");
                    }
                }
            }
            ClTrace.WriteLine("Gettin Double connection But Not In That case");

            return false;
        }

        /// <summary>
        /// Sleeps ten seconds, then removes the key under the same lock that Authorized uses;
        /// removing a key that is already gone has no effect.
        /// </summary>
        public void RemoveOldId(object id)
        {
            Thread.Sleep(10000);
            lock (this)
            {
                this.Remove((string)id);
            }
        }
    }
}
