
/*
 * Declares a public class holding no state, with only an empty parameterless constructor.
 */
namespace Telvirex.TWS.GenericClass
{
    public class CGenericAuditEvent
    {
        //************************************************public CGenericAuditEvent()
        public CGenericAuditEvent()
        {

        }
    }
}
