/*
 * Subclasses CDocument without adding any members or behavior.
 */
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    public class CGenericDocument : CDocument
    {
    }
}
