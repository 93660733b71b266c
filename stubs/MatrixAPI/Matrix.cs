// Stand-in for the native Matrix dongle API (MXAPI.Matrix, a wrapper over the dongle vendor's driver
// library), which is not in the repository and is a device. It finds no dongle: the count is 0 and
// reading a serial number answers an error (a negative value).
namespace MXAPI
{
    public static class Matrix
    {
        public static short Init_MatrixAPI()
        {
            return 0;
        }

        public static short Release_MatrixAPI()
        {
            return 0;
        }

        public static short Dongle_Count(short DNG_Port)
        {
            return 0;
        }

        public static int Dongle_ReadSerNr(int UserCode, short DNG_Nr, short DNG_Port)
        {
            return -1;
        }
    }
}
