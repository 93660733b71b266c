using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using TWS_Logger;

namespace TWS_Dongle
{
    /// <summary>
    /// Fingerprint of this computer, taken from the hardware (MAC) addresses of its network
    /// interfaces. Each address is given in two forms: the primary one as plain hexadecimal digits
    /// ("001122AABBCC"), the other with dashes ("00-11-22-AA-BB-CC").
    /// </summary>
    public static class CFingerPrint
    {
        private static string s_LastValue;

        /// <summary>
        /// The fingerprint of this computer (its first network address) in the primary or the other
        /// form; empty when it has none.
        /// </summary>
        public static string Value(bool primary)
        {
            return GetAllValues(0, primary);
        }

        /// <summary>
        /// The fingerprint made from the network address at the given index, in the primary or the
        /// other form; empty past the last address.
        /// </summary>
        public static string GetAllValues(int index, bool primary)
        {
            List<PhysicalAddress> _addresses = GetAddresses();
            if (index < 0 || index >= _addresses.Count)
            {
                return String.Empty;
            }

            string _hex = _addresses[index].ToString().ToUpper();
            if (primary)
            {
                return _hex;
            }

            List<string> _pairs = new List<string>();
            for (int _i = 0; _i + 1 < _hex.Length; _i += 2)
            {
                _pairs.Add(_hex.Substring(_i, 2));
            }
            return String.Join("-", _pairs);
        }

        /// <summary>
        /// Logs the fingerprint in use when it differs from the one seen before.
        /// </summary>
        public static void LogDongleChanges(string value)
        {
            if (value != s_LastValue)
            {
                CLogger.Info("Fingerprint in use: {0} (was {1})", value, s_LastValue ?? String.Empty);
                s_LastValue = value;
            }
        }

        private static List<PhysicalAddress> GetAddresses()
        {
            try
            {
                return NetworkInterface.GetAllNetworkInterfaces()
                    .Where(_ni => _ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(_ni => _ni.GetPhysicalAddress())
                    .Where(_pa => _pa != null && _pa.GetAddressBytes().Length > 0 && _pa.GetAddressBytes().Any(_b => _b != 0))
                    .ToList();
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return new List<PhysicalAddress>();
            }
        }
    }
}
