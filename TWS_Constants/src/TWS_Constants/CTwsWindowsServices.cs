using System;
using System.Collections.Generic;

namespace TWS_Constants
{
    /// <summary>
    /// Names of the Windows services of the suite, as the service check finds them (service or
    /// display name; Conference is a prefix shared by several services).
    /// </summary>
    public static class CTwsWindowsServices
    {
        public const String Web = "TWS Web";
        public const String Toolkit = "TWS Toolkit";
        public const String Event = "TWS Event";
        public const String Database = "TWS Database";
        public const String Script = "TWS Script";
        public const String Flash = "TWS Flash";
        public const String Conference = "TWS Conference";
        public const String AppSharing = "TWS AppSharing";
        public const String Media = "TWS Media";
        public const String Atns = "TWS Atns";
        public const String Recorder = "TWS Recorder";
        public const String Telenor = "TWS Telenor";
        public const String Browser = "TWS Browser";

        /// <summary>CTI service of the PBXs linked in CSTA.</summary>
        public const String Csta = "TWS CSTA";
        /// <summary>CTI service of the PBXs linked in VTI-XML.</summary>
        public const String Vti = "TWS VTI";
        /// <summary>CTI service of the SIP PBXs and phones.</summary>
        public const String Sip = "TWS SIP";

        /// <summary>
        /// CTI services needed by PBX links of the given types, each named once.
        /// </summary>
        public static String[] GetByPbxType(EPbxType[] pbxTypes)
        {
            List<String> services = new List<String>();
            if (pbxTypes == null) return services.ToArray();

            foreach (EPbxType pbxType in pbxTypes)
            {
                String service = getService(pbxType);
                if (service != null && !services.Contains(service))
                {
                    services.Add(service);
                }
            }
            return services.ToArray();
        }

        private static String getService(EPbxType pbxType)
        {
            String name = pbxType.ToString().ToUpperInvariant();

            if (name == "PBX_UNKNOWN" || name == "UNKNOWN" || name == "PT_NONE" || name.EndsWith("_FAKE"))
            {
                return null;
            }
            if (name.Contains("VTI") || name.Contains("A5000") || name.Contains("WELRALIN") || name.Contains("CA2000"))
            {
                return Vti;
            }
            if (name.Contains("CSTA") || name.Contains("XMLED"))
            {
                return Csta;
            }
            if (name.Contains("SIP") || name.Contains("ASTERISK") || name.Contains("FREESWITCH") || name.Contains("FREEPBX")
                || name.Contains("3CX") || name.Contains("SNOM") || name.Contains("YEALINK") || name.Contains("OPENPBX")
                || name.Contains("IPDECT") || name == "PT_YLK")
            {
                return Sip;
            }
            return Csta;
        }
    }
}
