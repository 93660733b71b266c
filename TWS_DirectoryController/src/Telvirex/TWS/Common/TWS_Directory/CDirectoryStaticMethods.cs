using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using TWS_Database;
using TWS_Constants;
using Microsoft.Win32;

namespace Telvirex.TWS.Common.TWS_Directory
{
    public class CDirectoryStaticMethods
    {
        /// <summary>
        /// Convert a string to DTMF characters (ITU standard) for directory name sorting and search.
        /// The result is enclosed between two "&lt;0&gt;" markers.
        /// </summary>
        /// <param name="name">A string</param>
        /// <returns>The DTMF equivalent simulated with symbols.</returns>
        public static string StringToDTMFCase0(string name)
        {
            string dtmfstring;
            int dtmfcode = int.MinValue;

            // A null or empty name gives an empty key with no markers, not "<0><0>".
            if (string.IsNullOrEmpty(name))
                return string.Empty;

            // Markers go around the digits so a search for "<0>" plus a prefix only matches from
            // the start of a name. Example: "Bob" gives "<0>262<0>".
            dtmfstring = "<0>";
            // ToLower follows the current culture, so the mapping of uppercase letters can change
            // with the machine's locale.
            string tmpvalue = name.ToLower();

            foreach (char c in tmpvalue)
            {
                // Each input character gives exactly one digit, so the digit part has the same
                // length as the lowered name. Characters with no case here, including uppercase
                // forms that ToLower leaves unchanged, become 1, the keypad key with no letters.
                switch (c)
                {
                    case ' ': //Space
                    case '0':
                        dtmfcode = 0;
                        break;
                    case '2':
                    case 'a':
                    case 'b':
                    case 'c':
                    case 'à':
                    case 'â':
                    case 'ä':
                        dtmfcode = 2;
                        break;
                    case '3':
                    case 'd':
                    case 'e':
                    case 'f':
                    case 'è':
                    case 'é':
                    case 'ê':
                    case 'ë':
                        dtmfcode = 3;
                        break;
                    case '4':
                    case 'g':
                    case 'h':
                    case 'i':
                    case 'ì':
                    case 'î':
                    case 'ï':
                        dtmfcode = 4;
                        break;
                    case '5':
                    case 'j':
                    case 'k':
                    case 'l':
                        dtmfcode = 5;
                        break;
                    case '6':
                    case 'm':
                    case 'n':
                    case 'o':
                    // 'ñ' is listed here but not in Case1, where it falls through to 0.
                    case 'ñ':
                    case 'ò':
                    case 'ô':
                    case 'ö':
                        dtmfcode = 6;
                        break;
                    case '7':
                    case 'p':
                    case 'q':
                    case 'r':
                    case 's':
                        dtmfcode = 7;
                        break;
                    case '8':
                    case 't':
                    case 'u':
                    case 'v':
                    case 'ù':
                    case 'û':
                    case 'ü':
                        dtmfcode = 8;
                        break;
                    case '9':
                    case 'w':
                    case 'x':
                    case 'y':
                    case 'z':
                    case 'ÿ':
                        dtmfcode = 9;
                        break;
                    default: //Other characters are not significant.
                        dtmfcode = 1;
                        break;
                }
                dtmfstring += dtmfcode.ToString();
            }
            dtmfstring += "<0>";

            return dtmfstring;
        }

        /// <summary>
        /// Convert a string to DTMF characters for directory case1.
        /// </summary>
        /// <param name="name">A string.</param>
        /// <returns>The corresponding DTMF string.</returns>
        public static string StringToDTMFCase1(string name)
        {
            string dtmfstring;
            int dtmfcode = int.MinValue;

            if (string.IsNullOrEmpty(name))
                return string.Empty;

            // The "<1>" markers tell this key apart from the Case0 key when both are stored in the
            // same string and searched by substring.
            dtmfstring = "<1>";
            string tmpvalue = name.ToLower();

            foreach (char c in tmpvalue)
            {
                // This table has a different layout from Case0. Digits and spaces fall through to
                // 0, '.' maps to 9, and letters group from 1 upward (a-c=1 … y,z=9). Example: "Bo
                // 1" gives "<1>1500<1>".
                switch (c)
                {
                    case 'a':
                    case 'b':
                    case 'c':
                    case 'à':
                    case 'â':
                    case 'ä':
                        dtmfcode = 1;
                        break;
                    case 'd':
                    case 'e':
                    case 'f':
                    case 'è':
                    case 'é':
                    case 'ê':
                    case 'ë':
                        dtmfcode = 2;
                        break;
                    case 'g':
                    case 'h':
                    case 'i':
                    case 'ì':
                    case 'î':
                    case 'ï':
                        dtmfcode = 3;
                        break;
                    case 'j':
                    case 'k':
                    case 'l':
                        dtmfcode = 4;
                        break;
                    case 'm':
                    case 'n':
                    case 'o':
                    case 'ò':
                    case 'ô':
                    case 'ö':
                        dtmfcode = 5;
                        break;
                    case 'p':
                    case 'q':
                    case 'r':
                        dtmfcode = 6;
                        break;
                    case 's':
                    case 't':
                    case 'u':
                    case 'ù':
                    case 'û':
                    case 'ü':
                        dtmfcode = 7;
                        break;
                    case 'v':
                    case 'w':
                    case 'x':
                        dtmfcode = 8;
                        break;
                    case '.':
                    case 'y':
                    case 'z':
                    case 'ÿ':
                        dtmfcode = 9;
                        break;
                    default: //Other characters are not significant.
                        dtmfcode = 0;
                        break;
                }
                dtmfstring += dtmfcode.ToString();
            }
            dtmfstring += "<1>";

            return dtmfstring;
        }

        /// <summary>
        /// Convert a string to DTMF characters.
        /// </summary>
        /// <param name="name">The string.</param>
        /// <returns>The corresponding DTMF string.</returns>
        public static string StringToDTMF(string name)
        {
            string dtmfstring;

            // A null or empty name gives an empty string, the same result both helpers would give.
            if (string.IsNullOrEmpty(name))
                return string.Empty;

            dtmfstring = string.Empty;

            // The Case0 key comes first, so sorting on the combined string orders entries by the
            // Case0 digits, and the Case1 half only breaks ties.
            dtmfstring = StringToDTMFCase0(name);
            dtmfstring += StringToDTMFCase1(name);

            // Cap the combined key at 100 characters. Both halves carry three-character markers,
            // so a long name loses its "<1>" half first. Example: a 20-character name gives 26 +
            // 26 = 52 characters and is kept whole, while a 50-character name gives 56 + 56 = 112
            // characters and is cut to 100.
            if (dtmfstring.Length > 100)
            {
                dtmfstring = dtmfstring.Remove(100, dtmfstring.Length - 100);
            }

            return dtmfstring;
        }

        internal class AcceptAllCertificatePolicy : System.Net.ICertificatePolicy
        {


            public AcceptAllCertificatePolicy()
            { }
            public bool CheckValidationResult(
                System.Net.ServicePoint sPoint,
                System.Security.Cryptography.X509Certificates.X509Certificate cert,
                System.Net.WebRequest wRequest, int certProb)
            {
                // Only a certificate problem code of zero is accepted, despite the class name. Any
                // nonzero code rejects the connection.
                return certProb == 0;
            }
        }
        /// <summary>
        /// Converts a red list string to a boolean variable. One of the values "1","true","yes","lr","rf"
        /// can be used as input value.
        /// </summary>
        /// <param name="value">The value to convert to boolean.</param>
        /// <returns>The boolean equivalent of the value parameter, false if not found.</returns>
        public static bool ConvertValueRedListToBool(string value)
        {
            bool boolean = false;

            // Matching ignores case through ToLower, so "TRUE" and "Yes" also count as true. Any
            // unlisted value gives false, never an error.
            switch (value.ToLower())
            {
                case "1":
                case "true":
                case "yes":
                case "lr":
                case "rf":
                    boolean = true;
                    break;
                default:
                    break;
            }

            return boolean;
        }

        /// <summary>
        /// Converts a red list value (1 or 0) to bool.
        /// </summary>
        /// <param name="value">The value to convert to boolean.</param>
        /// <returns>True or false.</returns>
        public static bool ConvertValueRedListToBool(int value)
        {
            bool boolean = false;

            // Only exactly 1 is true. 0, negatives and any other number are false.
            switch (value)
            {
                case 1:
                    boolean = true;
                    break;
                default:
                    break;
            }
            return boolean;
        }

        /// <summary>
        /// Convert boolean to string 1 for true and 0 for false.
        /// </summary>
        /// <param name="bl">A boolean.</param>
        /// <returns>Returns 1 for true and 0 for false.</returns>
        public static string ConvertBoolToStringRedList(bool bl)
        {
            // The inverse of ConvertValueRedListToBool: "1" and "0" round-trip through the string
            // overload.
            if (bl)
                return "1";
            else
                return "0";
        }

        /// <summary>
        /// Merges two arrays of CContacts.
        /// </summary>
        /// <param name="csSource">Source list of CContacts.</param>
        /// <param name="csDest">Destination list of CContacts.</param>
        public static void CopyContacts(
            Telvirex.TWS.Common.ZenvoTec.Datas.CContact[] csSource,
            ref IList<Telvirex.TWS.Common.ZenvoTec.Datas.CContact> csDest)
        {
            // Copy the source list elements into the destination list.
            foreach (Telvirex.TWS.Common.ZenvoTec.Datas.CContact c in csSource)
            {
                // Duplicates are judged by Guid alone, so a source contact whose Guid is already
                // in csDest is skipped even if its other fields differ. Duplicates inside csSource
                // are also dropped, because each added contact is seen by later checks. Each check
                // scans the whole list, so the merge takes quadratic time.
                if (!IsExistsContacts(c, csDest))
                    csDest.Add(c);
            }
        }


        /// <summary>
        /// Checks if a contact already exists in the list of contacts.
        /// </summary>
        /// <param name="contact">The contact to check.</param>
        /// <param name="contacts">List of contacts.</param>
        /// <returns>True if the contact already exists, false if not.</returns>
        public static bool IsExistsContacts(
            Telvirex.TWS.Common.ZenvoTec.Datas.CContact contact,
            IList<Telvirex.TWS.Common.ZenvoTec.Datas.CContact> contacts)
        {
            // Check if the contact is already present in the destination list.
            string STguid = contact.Guid;
            foreach (Telvirex.TWS.Common.ZenvoTec.Datas.CContact c in contacts)
            {
                // Compares Guid strings with ordinal, case-sensitive equality, so the same
                // identifier in different letter case counts as a different contact.
                if (c.Guid == STguid)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Merges two guids.
        /// </summary>
        /// <param name="guidSource">The source guid.</param>
        /// <param name="guidDest">The destination guid.</param>
        public static void MergeGuid(Guid[] guidSource, ref List<Guid> guidDest)
        {
            foreach (Guid c in guidSource)
            {
                // Each guid is checked against the list as it grows, so repeats within guidSource
                // are added once and the first-seen order is kept.
                MergeGuid(c, ref guidDest);
            }

        }

        /// <summary>
        /// Merges a guid into a list of guids.
        /// </summary>
        /// <param name="guidSource">The source guid.</param>
        /// <param name="guidDest">The destination list of guids.</param>
        public static void MergeGuid(Guid guidSource, ref List<Guid> guidDest)
        {
            // List.Contains is a linear scan, so merging large lists costs quadratic time.
            if (!guidDest.Contains(guidSource))
                guidDest.Add(guidSource);
        }


        /// <summary>
        /// Converts a string to Md5Hash.
        /// </summary>
        /// <param name="input">The input string.</param>
        public static string getMd5Hash(string input)
        {
            System.Security.Cryptography.MD5 md5Hasher = System.Security.Cryptography.MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" pads each byte to two digits, so 16 hash bytes always give 32 characters.
                // Example: byte 0x0A becomes "0a", which ToUpper turns into "0A".
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString().ToUpper();
        }


        /// <summary>
        /// Verifies that a string's hash value matches a provided hash string.
        /// </summary>
        /// <param name="input">The string to verify.</param>
        /// <param name="hash">The hash code of the input string.</param>
        /// <returns>True if the string's computed hash matches hash passed in.</returns>
        public static bool verifyMd5Hash(string input, string hash)
        {
            string hashOfInput = getMd5Hash(input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // The comparison ignores case, so lowercase stored hashes match the uppercase output
            // of getMd5Hash.
            if (comparer.Compare(hashOfInput, hash) == 0)
                return true;
            else
                return false;
        }

    }



}
