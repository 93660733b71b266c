/*
 * Thirteen user import type values, implicitly numbered 0 to 12, with A800 last at 12.
 */
namespace TWS_Constants
{
    public enum EUserImportType
    {
        LDAP,
        NEXSPAN,
        ASCOTEL,
        ERICSSON,

        A5000_INT,

        AD,

        CISCO,
        MDE,
        UC500,

        MXONECMG,
        ODBC,
        MXONEMP,

        A800
    }
}
