/*
 * Holds the call fields handed to a RUL script as strings, all starting empty. It also keeps a
 * static list, shared by every instance, for spotting repeated entries with the same domain,
 * device and first user. IsThisContainingInStaticList checks that list under a lock and, depending
 * on its flag, either records this instance or clears the matching entries.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvirex.TWS.ScriptService
{
    public class CRULScriptParameters
    {
        public string scriptParmId;
        public string scriptParmCnId;
        public string scriptParmCallLogId;
        public string scriptParmDevice;
        public string scriptParmState;
        public string scriptParmCnDir;
        public string scriptParmUser1;
        public string scriptParmUser1Guid;
        public string scriptParmUser2;
        public string scriptParmUser2Guid;
        public string scriptParmUserGuid;
        public string scriptParmDomainGuid;

        /// <summary>
        /// Created by the first constructor call and shared by all instances; entries are matched
        /// on domain GUID, device and first user number only.
        /// </summary>
        private static List<CRULScriptParameters> m_de_dup_ccoState_list = null;

        public CRULScriptParameters()
        {
            scriptParmId = string.Empty;
            scriptParmCnId = string.Empty;
            scriptParmCallLogId = string.Empty;
            scriptParmDevice = string.Empty;
            scriptParmState = string.Empty;
            scriptParmCnDir = string.Empty;
            scriptParmUser1 = string.Empty;
            scriptParmUser1Guid = string.Empty;
            scriptParmUser2 = string.Empty;
            scriptParmUser2Guid = string.Empty;
            scriptParmUserGuid = string.Empty;
            scriptParmDomainGuid = string.Empty;

            if (m_de_dup_ccoState_list == null)
            {
                m_de_dup_ccoState_list = new List<CRULScriptParameters>();
            }
        }

        /// <summary>
        /// Used to avoid that a double gen-ccoState event is triggered.
        /// </summary>
        public bool IsThisContainingInStaticList(bool isTobeAdded)
        {
            // Returns whether a match existed before the call. Example: a call with true on an
            // unseen key returns false and adds this; a repeat with true returns true and adds
            // nothing; a call with false on a present key returns true and removes every match, so
            // the next call with true counts as new.
            bool isThisPresent = false;

            lock (m_de_dup_ccoState_list)
            {
                if (m_de_dup_ccoState_list != null)
                {
                    isThisPresent = m_de_dup_ccoState_list.Any(c => ((c.scriptParmDomainGuid == this.scriptParmDomainGuid) && (c.scriptParmDevice == this.scriptParmDevice) && (c.scriptParmUser1 == this.scriptParmUser1)));
                }

                if (isThisPresent == false && isTobeAdded == true)
                {
                    m_de_dup_ccoState_list.Add(this);
                }

                if (isThisPresent == true && isTobeAdded == false)
                {
                    // Drops every entry whose domain GUID, device and first user number match.
                    m_de_dup_ccoState_list.RemoveAll(c => ((c.scriptParmDomainGuid == this.scriptParmDomainGuid) && (c.scriptParmDevice == this.scriptParmDevice) && (c.scriptParmUser1 == this.scriptParmUser1)));
                }
            }

            return isThisPresent;
        }
    }
}
