/*
 * Holds three 16-bit values, kept in declaration order for interop marshaling.
 */
using System.Runtime.InteropServices;
namespace MXAPI
{
    [StructLayout(LayoutKind.Sequential)]
    public struct DNGINFO
    {
        public short PortNumber;

        public short PortAddress;

        public short DNG_Cnt;
    }
}
