/*
 * Holds a single GUID-formatted string constant for shared use elsewhere.
 */
namespace TWS_Constants
{
    public class ESMSConstant
    {
        public const string UNKNOWN_OWNER_GUID = "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B";
    }
}
