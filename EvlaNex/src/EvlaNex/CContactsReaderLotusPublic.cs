/*
 * Inherits all of its behaviour from CContactsReaderLdap and adds no members.
 */
namespace EvlaNex
{
    public class CContactsReaderLotusPublic : CContactsReaderLdap
    {
    }
}
