// Stand-in for TWS_Dongle.CDongle, the wrapper over the licence dongle driver, which is not in the
// repository and is a device. It finds no dongle: Init fails, DetectDongle answers None at every index
// and no ident can be read.
namespace TWS_Dongle
{
    public class CDongle
    {
        public enum DgType
        {
            None,
            Hinfo
        }

        public bool Init()
        {
            return false;
        }

        public DgType DetectDongle(int index)
        {
            return DgType.None;
        }

        public byte[] GetIdent(int index)
        {
            return null;
        }
    }
}
