using System.Runtime.CompilerServices;
using TWS_Interfaces;

namespace TWS_CallLogsController
{
    /// <summary>
    /// Call logs controller built by the factory and held by the context. The call logs are
    /// written by the call objects themselves (CGenericConnection) and no caller uses a member of
    /// this controller, so it has none.
    /// </summary>
    public class CCallLogsController : ICallLogsController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CCallLogsController()
        {
        }
    }
}
