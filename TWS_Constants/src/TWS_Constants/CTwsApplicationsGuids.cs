using System;
using System.Collections.Generic;
using System.Reflection;

namespace TWS_Constants
{
    /// <summary>
    /// Fixed guid of each application of the suite, one public static property per three-letter
    /// code. Get turns a short name ("TWS-CAL") into the guid, Parse turns a guid back into the
    /// short name; both find the codes by reflection, so the property names are the codes.
    /// </summary>
    public class CTwsApplicationsGuids
    {
        #region Properties

        static string _cal = "11111111-0001-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the client.</summary>
        public static string CAL
        {
            get { return _cal; }
            set { _cal = value; }
        }

        static string _alt = "11111111-0002-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the alert notification server.</summary>
        public static string ALT
        {
            get { return _alt; }
            set { _alt = value; }
        }

        static string _php = "11111111-0003-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the intranet.</summary>
        public static string PHP
        {
            get { return _php; }
            set { _php = value; }
        }

        static string _vip = "11111111-0004-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the VIPs.</summary>
        public static string VIP
        {
            get { return _vip; }
            set { _vip = value; }
        }

        static string _mal = "11111111-0005-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the alert service.</summary>
        public static string MAL
        {
            get { return _mal; }
            set { _mal = value; }
        }

        static string _rul = "11111111-0006-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the scheduler (rules).</summary>
        public static string RUL
        {
            get { return _rul; }
            set { _rul = value; }
        }

        static string _rec = "11111111-0007-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the recording server.</summary>
        public static string REC
        {
            get { return _rec; }
            set { _rec = value; }
        }

        static string _vis = "11111111-0008-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the Vis.</summary>
        public static string VIS
        {
            get { return _vis; }
            set { _vis = value; }
        }

        static string _sta = "11111111-0009-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the statistics.</summary>
        public static string STA
        {
            get { return _sta; }
            set { _sta = value; }
        }

        static string _ste = "11111111-000a-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the statistics extractor.</summary>
        public static string STE
        {
            get { return _ste; }
            set { _ste = value; }
        }

        static string _omk = "11111111-000b-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the OVIS module key.</summary>
        public static string OMK
        {
            get { return _omk; }
            set { _omk = value; }
        }

        static string _cnv = "11111111-000c-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the conference.</summary>
        public static string CNV
        {
            get { return _cnv; }
            set { _cnv = value; }
        }

        static string _cnf = "11111111-000d-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the announcement.</summary>
        public static string CNF
        {
            get { return _cnf; }
            set { _cnf = value; }
        }

        static string _tlk = "11111111-000e-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the talk.</summary>
        public static string TLK
        {
            get { return _tlk; }
            set { _tlk = value; }
        }

        static string _por = "11111111-000f-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the porter / received messages.</summary>
        public static string POR
        {
            get { return _por; }
            set { _por = value; }
        }

        static string _nvw = "11111111-0010-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the network view server.</summary>
        public static string NVW
        {
            get { return _nvw; }
            set { _nvw = value; }
        }

        static string _edy = "11111111-0011-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the event directory.</summary>
        public static string EDY
        {
            get { return _edy; }
            set { _edy = value; }
        }

        static string _rcc = "11111111-0012-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the call counter.</summary>
        public static string RCC
        {
            get { return _rcc; }
            set { _rcc = value; }
        }

        static string _srv = "11111111-0013-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the server.</summary>
        public static string SRV
        {
            get { return _srv; }
            set { _srv = value; }
        }

        static string _msr = "11111111-0014-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the directory cache service.</summary>
        public static string MSR
        {
            get { return _msr; }
            set { _msr = value; }
        }

        static string _smt = "11111111-0015-ffff-ffff-ffffffffffff";
        /// <summary>Guid of the SMDR.</summary>
        public static string SMT
        {
            get { return _smt; }
            set { _smt = value; }
        }

        #endregion

        #region Methods

        private const string ShortNamePrefix = "TWS-";

        private static IEnumerable<PropertyInfo> codes()
        {
            foreach (PropertyInfo prop in typeof(CTwsApplicationsGuids).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (prop.PropertyType == typeof(string) && prop.Name.Length == 3)
                {
                    yield return prop;
                }
            }
        }

        /// <summary>
        /// Guid of the application whose short name is applicationShortName ("TWS-CAL" or
        /// "TWS_CAL": the first four characters are not checked, the code is not case sensitive).
        /// Returns null for null, a length other than seven, or an unknown code.
        /// </summary>
        public static string Get(string applicationShortName)
        {
            string returnValue = null;

            if (applicationShortName != null && applicationShortName.Length == 7)
            {
                string propertyName = applicationShortName.Substring(4).ToUpper();
                PropertyInfo prop = typeof(CTwsApplicationsGuids).GetProperty(propertyName, BindingFlags.Public | BindingFlags.Static);
                if (prop != null && prop.PropertyType == typeof(string))
                {
                    returnValue = (string)prop.GetValue(null, null);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Short name ("TWS-CAL") of the application whose guid is applicationGuid (not case
        /// sensitive). Throws ArgumentException for a guid that names no application.
        /// </summary>
        public static string Parse(string applicationGuid)
        {
            if (!String.IsNullOrWhiteSpace(applicationGuid))
            {
                string guid = applicationGuid.Trim();
                foreach (PropertyInfo prop in codes())
                {
                    string value = (string)prop.GetValue(null, null);
                    if (String.Equals(value, guid, StringComparison.OrdinalIgnoreCase))
                    {
                        return ShortNamePrefix + prop.Name;
                    }
                }
            }

            throw new ArgumentException("Unknown application guid: " + applicationGuid, "applicationGuid");
        }

        /// <summary>
        /// Short names of the applications whose guids are given, in the same order; null for
        /// null. Throws ArgumentException as Parse(string) does.
        /// </summary>
        public static string[] Parse(string[] applicationGuids)
        {
            if (applicationGuids == null) return null;

            string[] result = new string[applicationGuids.Length];
            for (int i = 0; i < applicationGuids.Length; i++)
            {
                result[i] = Parse(applicationGuids[i]);
            }
            return result;
        }

        /// <summary>
        /// Guids of the applications a user runs on his own computer: the client, plus the
        /// click-to-call ones (intranet, talk, OVIS module key) when allClickToCallApps is true.
        /// </summary>
        public static string[] GetClientApplications(bool allClickToCallApps)
        {
            if (allClickToCallApps)
            {
                return new string[] { CAL, PHP, TLK, OMK };
            }
            return new string[] { CAL };
        }

        #endregion
    }
}
