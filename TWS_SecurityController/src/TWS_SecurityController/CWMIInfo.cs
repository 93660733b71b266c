/*
 * Builds a 16-character identifier from the WMI Win32_BIOS record and caches it in a static field,
 * so the query runs only on the first call. The value is passed through
 * LicenseManager.EncryptValue, then uppercased and cut to its first 16 characters.
 */
#region << Using >>

using System;
using System.Management;
using System.Runtime.CompilerServices;
using DongleLicensing;

#endregion

namespace TWS_SecurityController
{
    public class CWMIInfo
    {
        #region Cashe
        static string m_objSerial;
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSerialInfo()
        {
            if (m_objSerial == null)
            {
                var searcher = new ManagementObjectSearcher("SELECT * FROM WIN32_BIOS");
                
                var results = searcher.Get();

                foreach (ManagementObject obj in results)
                {
                    var data = obj.Properties.GetEnumerator();

                    while (data.MoveNext())
                    {
                        // Each pass overwrites the field, so only the value of the last property
                        // of the last returned object is kept.
                        m_objSerial = data.Current.Value.ToString();
                    }
                }
                // Substring requires the encrypted text to have at least 16 characters.
                m_objSerial = LicenseManager.EncryptValue(m_objSerial).ToUpper().Substring(0, 16);
            }

            return m_objSerial;
        }


        #region CPU Code
        static string sr = "SELECT * FROM Win32_Processor";
        #endregion

    }
}
