/*
 * Declares a class whose only member is a parameterless constructor with an empty body.
 */
using System.Runtime.CompilerServices;

namespace Telvirex.TWS.Server.CTI
{
    public class CUACSTASipProvider
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CUACSTASipProvider()
        {
        }

    }

}
