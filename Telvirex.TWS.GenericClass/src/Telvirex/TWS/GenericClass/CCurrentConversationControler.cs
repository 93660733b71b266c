/*
 * Returns a current conversation id for given person GUIDs by forwarding them to
 * CContext.Database.
 */
using SelleNia;
using TWS_Sockets;
using TWS_Logger;
using TWS_Interfaces;

namespace Telvirex.TWS.GenericClass
{
    class CCurrentConversationControler
    {
        public static string GetCurrentConversationIdByPersonGuids(string[] personGuids)
        {
            // Input passes through unchecked, so null or empty arrays reach the database as given.
            return CContext.Database.GetCurrentConversationIdByPersonGuids(personGuids);
        }
    }
}
