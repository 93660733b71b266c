/*
 * Maps version strings to ESystemVersion values and compares them with a given value.
 * GetTWSSystemVersion picks a value from the start of a dotless string, and both comparers first
 * trim the input and remove its dots, so "4.1.2" becomes "412" and maps to TWSv41. Null or
 * whitespace input makes either comparer return false without mapping.
 */
using System;

namespace TWS_Constants
{
    public class ESystemVersionComparer
    {
        public static Boolean IsMajorVersionEqual(ESystemVersion version, String versionToCompare)
        {
            Boolean blnIsEqual = false;

            if (!String.IsNullOrWhiteSpace(versionToCompare))
            {
                // Both enum values are divided by 1000 using integer division, so values in the
                // same thousand count as equal even when they differ below that.
                blnIsEqual = (((int)ESystemVersionComparer.GetTWSSystemVersion(versionToCompare.Trim().Replace(".",""))/1000) == ((int)version/1000));
            }

            return blnIsEqual;
        }

        public static Boolean IsMinorVersionEqual(ESystemVersion version, String versionToCompare)
        {
            Boolean blnIsEqual = false;

            if (!String.IsNullOrWhiteSpace(versionToCompare))
            {
                ESystemVersion versionToCompareValue = ESystemVersionComparer.GetTWSSystemVersion(versionToCompare.Trim().Replace(".",""));
                if (version == versionToCompareValue)
                {
                    blnIsEqual = true;
                }
            }

            return blnIsEqual;
        }

        public static ESystemVersion GetTWSSystemVersion(String version)
        {
            // Any string without a listed prefix, including an empty one, falls back to TWSv4.
            ESystemVersion retValue = ESystemVersion.TWSv4;

            if (version.IndexOf("40") == 0)
            {
                retValue = ESystemVersion.TWSv4;
            }
            else if (version.IndexOf("41") == 0)
            {
                retValue = ESystemVersion.TWSv41;
            }
            else if (version.IndexOf("42") == 0)
            {
                retValue = ESystemVersion.TWSv42;
            }
            else if (version.IndexOf("43") == 0)
            {
                retValue = ESystemVersion.TWSv43;
            }
            else if (version.IndexOf("50") == 0)
            {
                retValue = ESystemVersion.TWSv5;
            }
            
            return retValue;
        }
    }
}
