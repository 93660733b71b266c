// Stand-in for Alchemy.Classes.UserContext of the Alchemy WebSockets library, which is not served.
// Only the member the code reads is here; nothing serves WebSockets through it.
using System.Net;

namespace Alchemy.Classes
{
    /// <summary>
    /// The context of one WebSocket client: its remote address.
    /// </summary>
    public class UserContext
    {
        public EndPoint ClientAddress { get; set; }
    }
}
