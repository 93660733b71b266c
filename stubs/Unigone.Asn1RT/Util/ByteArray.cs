// Stand-in for Unigone.Asn1RT.Util.ByteArray (not served): hexadecimal text of byte arrays, as its
// callers use it for CSTA cross reference identifiers and call identifiers.
using System;
using System.Text;

namespace Unigone.Asn1RT.Util
{
    public static class ByteArray
    {
        /// <summary>Hex digits of the bytes, the separator between bytes, at most maxBytes bytes
        /// (a negative maxBytes means all).</summary>
        public static string ByteArrayToHexString(byte[] data, string separator, int maxBytes)
        {
            if (data == null)
                return null;
            int count = maxBytes < 0 ? data.Length : Math.Min(maxBytes, data.Length);
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                if (i > 0 && !string.IsNullOrEmpty(separator))
                    text.Append(separator);
                text.Append(data[i].ToString("X2"));
            }
            return text.ToString();
        }

        /// <summary>Hex digits of all the bytes, no separator.</summary>
        public static string ByteArrayToHexString(byte[] data)
        {
            return ByteArrayToHexString(data, null, -1);
        }

        public static byte[] HexStringToByteArray(string text)
        {
            if (text == null)
                return null;
            StringBuilder digits = new StringBuilder();
            foreach (char c in text)
                if (Uri.IsHexDigit(c))
                    digits.Append(c);
            byte[] data = new byte[digits.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(digits.ToString(i * 2, 2), 16);
            return data;
        }
    }
}
