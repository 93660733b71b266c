/*
 * Holds a table of twenty GUID strings in static fields, each exposed through a public static
 * read-write property, and maps a seven-character application name to one of them by reflection.
 * Get drops the first four characters, upper-cases the three that remain and looks up the property
 * with that name. Adding an entry therefore only needs a new public property whose name is three
 * upper-case characters. Because the fields are static and settable, a value assigned through any
 * property is seen by every later Get call in the process.
 */
using System;
using System.Reflection;

namespace CalviNia
{
    public class CTwsApplicationsGuids
    {
        #region Properties

        /// <summary>
        /// Each backing field starts with a fixed GUID string, and the property pair below only
        /// reads and writes it without validation, so any string can replace it.
        /// </summary>
        static string _cal = "11111111-0001-ffff-ffff-ffffffffffff";
        public static string CAL
        {
            get { return _cal; }
            set { _cal = value; }
        }

        static string _alt = "11111111-0002-ffff-ffff-ffffffffffff";
        public static string ALT
        {
            get { return _alt; }
            set { _alt = value; }
        }

        static string _php = "11111111-0003-ffff-ffff-ffffffffffff";
        public static string PHP
        {
            get { return _php; }
            set { _php = value; }
        }

        static string _vip = "11111111-0004-ffff-ffff-ffffffffffff";
        public static string VIP
        {
            get { return _vip; }
            set { _vip = value; }
        }

        static string _mal = "11111111-0005-ffff-ffff-ffffffffffff";
        public static string MAL
        {
            get { return _mal; }
            set { _mal = value; }
        }

        static string _rul = "11111111-0006-ffff-ffff-ffffffffffff";
        public static string RUL
        {
            get { return _rul; }
            set { _rul = value; }
        }

        static string _rec = "11111111-0007-ffff-ffff-ffffffffffff";
        public static string REC
        {
            get { return _rec; }
            set { _rec = value; }
        }

        static string _vis = "11111111-0008-ffff-ffff-ffffffffffff";
        public static string VIS
        {
            get { return _vis; }
            set { _vis = value; }
        }

        static string _sta = "11111111-0009-ffff-ffff-ffffffffffff";
        public static string STA
        {
            get { return _sta; }
            set { _sta = value; }
        }

        static string _ste = "11111111-000a-ffff-ffff-ffffffffffff";
        public static string STE
        {
            get { return _ste; }
            set { _ste = value; }
        }

        static string _omk = "11111111-000b-ffff-ffff-ffffffffffff";
        public static string OMK
        {
            get { return _omk; }
            set { _omk = value; }
        }

        static string _cnv = "11111111-000c-ffff-ffff-ffffffffffff";
        public static string CNV
        {
            get { return _cnv; }
            set { _cnv = value; }
        }

        static string _cnf = "11111111-000d-ffff-ffff-ffffffffffff";
        public static string CNF
        {
            get { return _cnf; }
            set { _cnf = value; }
        }

        static string _tlk = "11111111-000e-ffff-ffff-ffffffffffff";
        public static string TLK
        {
            get { return _tlk; }
            set { _tlk = value; }
        }

        static string _por = "11111111-000f-ffff-ffff-ffffffffffff";
        public static string POR
        {
            get { return _por; }
            set { _por = value; }
        }

        static string _nvw = "11111111-0010-ffff-ffff-ffffffffffff";
        public static string NVW
        {
            get { return _nvw; }
            set { _nvw = value; }
        }

        static string _edy = "11111111-0011-ffff-ffff-ffffffffffff";
        public static string EDY
        {
            get { return _edy; }
            set { _edy = value; }
        }

        static string _rcc = "11111111-0012-ffff-ffff-ffffffffffff";
        public static string RCC
        {
            get { return _rcc; }
            set { _rcc = value; }
        }

        static string _srv = "11111111-0013-ffff-ffff-ffffffffffff";
        public static string SRV
        {
            get { return _srv; }
            set { _srv = value; }
        }

        static string _msr = "11111111-0014-ffff-ffff-ffffffffffff";
        public static string MSR
        {
            get { return _msr; }
            set { _msr = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the name is null, is not exactly seven characters long, or matches no
        /// property.
        /// </summary>
        public static string Get(string applicationShortName)
        {
            string returnValue = null;

            // Only the length is checked and the first four characters are ignored, so "TWS_CAL"
            // and "XXXXcal" resolve to the same entry.
            if (applicationShortName != null && applicationShortName.Length == 7) //TWS_CAL
            {
                // Substring(4) of a seven-character string leaves three characters; for example,
                // "tws_vip" gives "vip", which is upper-cased to "VIP".
                string propertyName = applicationShortName.Substring(4).ToUpper();

                // GetProperty with only a name is case-sensitive and matches public properties, so
                // the ToUpper call above is what lets lower-case input reach these upper-case
                // property names.
                PropertyInfo prop = typeof(CTwsApplicationsGuids).GetProperty(propertyName);
                if (prop != null)
                {
                    // The properties are static, so no target instance is passed, and no index
                    // arguments are needed.
                    returnValue = prop.GetValue(null, null).ToString();
                }

            }

            return returnValue;
        }
        #endregion
    }
}
