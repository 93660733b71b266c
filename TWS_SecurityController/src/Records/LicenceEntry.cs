/*
 * Holds a licence label paired with an integer ordering value.
 */
namespace Records
{
    internal class LicenceEntry
    {
        public string Label;
        public int Order;
    }
}
