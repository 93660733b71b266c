/*
 * Drops repeated presence notifications for the same contact, presence type and busy status that
 * arrive within 2.5 seconds of each other. The list stores these values as '|'-joined keys.
 * Authorized adds a key and returns true unless the key is already present, and a background
 * thread per key removes it after the window. Presences that are null or lack a contact GUID or
 * busy status always pass.
 */
using Telvirex.TWS.GenericClass;
using System.Collections.Generic;
using System.Threading;

namespace Telvirex.TWS.ScriptService
{
    public class DoublePresenceEvtsList : List<string>
    {
        private bool InternalContains(CGenericPresence c)
        {
            lock (this)
            {
                if (c != null && !string.IsNullOrEmpty(c.ContactGuid) && !string.IsNullOrEmpty(c.StatusBusy))
                {
                    return (Contains(c.ContactGuid + "|" + c.PresenceType + "|" + c.StatusBusy));
                }
            }
            return true;
        }

        public bool Authorized(CGenericPresence pres)
        {
            lock (this)
            {
                if (pres != null && !string.IsNullOrEmpty(pres.ContactGuid) && !string.IsNullOrEmpty(pres.StatusBusy))
                {
                    string key = pres.ContactGuid + "|" + pres.PresenceType + "|" + pres.StatusBusy;
                    if (Contains(key) == true)
                    {
                        return false;
                    }

                    // The key stays in the list until its own removal thread runs, so duplicates
                    // keep being rejected for the full 2.5 seconds after the first one.
                    Add(key);
                    Thread removeThread = new Thread(new ParameterizedThreadStart(RemoveOldId));
                    removeThread.IsBackground = true;
                    removeThread.Start(key);
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Removal takes the same lock as Authorized, so it waits for any check already in
        /// progress.
        /// </summary>
        public void RemoveOldId(object key)
        {
            Thread.Sleep(2500);
            lock (this)
            {
                Remove((string)key);
            }
        }
    }
}
