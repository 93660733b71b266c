using System;
using System.Collections.Generic;

using SelleNia;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// A named request to the data layer with its parameters, run by send(). "SendPresence"
    /// stores the telephony presence given as "MyPresence" (a CPresenceInfo) for its user.
    /// </summary>
    public class CDatabaseRequest
    {
        private readonly string m_name;
        private readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();

        public CDatabaseRequest(string name)
        {
            m_name = name;
        }

        public void addParameter(string name, object value)
        {
            m_parameters[name] = value;
        }

        public void send()
        {
            if (m_name == "SendPresence")
            {
                CPresenceInfo presence = m_parameters.ContainsKey("MyPresence") ? m_parameters["MyPresence"] as CPresenceInfo : null;
                if (presence != null)
                {
                    CContext.Controllers.Contacts.SetPresence(presence.UserPresenceGuid, presence, true);
                }
            }
        }
    }
}
