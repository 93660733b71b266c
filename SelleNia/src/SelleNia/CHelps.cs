/*
 * Static helpers for format checks, server-name lookup, red-list checks, text encryption, MD5
 * hashing and gzip packing. GetServerNameCached puts GetServerName behind the ASP.NET session when
 * one exists and otherwise behind the process-wide MemoryCache. The red-list check reads the
 * connection's first user and then its matching contacts. Crypt and Uncrypt create a new
 * CCryptingManager for each call, so no key state is kept between calls. Zip and Unzip are
 * inverses that carry UTF-8 text as Base64 gzip data.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web;
using TWS_Database;

using TWS_Logger;
using System.Text;
using System.IO.Compression;

namespace SelleNia
{
    // --------------------------------------------------
    // Helping methods
    // --------------------------------------------------
    public class CHelps
    {
        // --------------------------------------------------
        // Returns is text is a guid
        // --------------------------------------------------
        public static bool IsGuid(string guid)
        {
            // Checks only the 8-4-4-4-12 grouping with optional braces, and letters must be
            // uppercase; a null argument makes Regex.IsMatch throw.
            return Regex.IsMatch(guid, @"^\{?[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}\}?$");
        }

        // ------------------------------------------------------------------
        // True if the text is a md5
        // ------------------------------------------------------------------
        public static bool IsMd5(string text)
        {
            // Accepts exactly 32 lowercase hex characters, which is the form Md5Hash produces.
            return Regex.IsMatch(text, "^[a-f0-9]{32}$");
        }

        // --------------------------------------------------
        // Gets server name from cache
        // --------------------------------------------------
        public static string GetServerNameCached()
        {
            // Within a web request the name is kept per session, so each new session resolves it
            // again once.
            if (HttpContext.Current != null && HttpContext.Current.Session != null)
            {
                if (HttpContext.Current.Session["ServerName"] != null)
                {
                    return HttpContext.Current.Session["ServerName"] as string;

                }
                else
                {
                    string server = GetServerName();

                    HttpContext.Current.Session["ServerName"] = server;

                    return server;
                }
            }
            else
            {
                // With no session, such as on background threads, the process-wide cache holds the
                // name for an absolute 10 hours from the first lookup.
                if (MemoryCache.Default.Contains("ServerName"))
                {
                    return MemoryCache.Default["ServerName"] as string;
                }
                else
                {
                    string server = GetServerName();
                    MemoryCache.Default.Add("ServerName", server, new DateTimeOffset(DateTime.Now.AddHours(10)));

                    return server;
                }
            }
        }

        // --------------------------------------------------
        // Gets server name
        // --------------------------------------------------
        public static string GetServerName(bool isForLocalUse = false)
        {
            try
            {
                // The configured name takes priority unless isForLocalUse is set, which always
                // asks the machine itself and never adds the domain.
                bool isDomain = CContext.Controllers.Parameters.GetValue<bool>("SeverName_LocalHost_IsDomain", false);
                string server = CContext.Controllers.Parameters.GetValue("SeverName_LocalHost", "");

                if (!string.IsNullOrWhiteSpace(server) && !isForLocalUse)
                {
                    return server;
                }

                IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
                if (isDomain && !isForLocalUse)
                {
                    // With the domain flag set, host "web1" in domain "corp.local" gives
                    // "web1.corp.local".
                    return properties.HostName + "." + properties.DomainName;
                }
                else
                {
                    return properties.HostName;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Any failure, including reading the parameters, falls back to the machine name so
                // callers still get a value.
                return System.Environment.MachineName;
            }
        }

        /// <summary>
        /// Returns true when the connection's first user is red-listed, or else when a contact
        /// found for the caller's number has a phone marked red-listed with that same number.
        /// </summary>
        public static bool IsCallerorUserInRedList(Telvirex.TWS.GenericClass.CGenericConnection conn)
        {
            bool isInList = false;
            if (conn != null)
            {
                if (conn.m_Users != null && conn.m_Users.Length > 0 && conn.m_Users[0] != null)
                {
                    // Only the first user entry is consulted; later entries are ignored.
                    isInList = conn.m_Users[0].m_IsRedList;
                }

                if (!isInList)
                {
                    // The contacts lookup runs only when the user flag did not already decide the
                    // result.
                    var list = CContext.Controllers.Contacts.GetByPhoneNumber(conn.m_deviceNumber, conn.m_domainGuid, false, conn.m_userGuid);

                    if (list != null)
                    {
                        // Search the correct contact that contain a contact info with the phone number of the call
                        isInList = list.Any(x =>
                        {

                            bool contactInList = false;

                            if (x.Phones != null)
                            {
                                foreach (CContactInfo contactInfo in x.Phones)
                                {
                                    // RedList is compared as the exact string "true", and '+' is
                                    // trimmed from both ends, so "+33123" matches a device number
                                    // of "33123".
                                    if(contactInfo.RedList == "true" && contactInfo.RawValue.Trim(new char[] {'+'}) == conn.m_deviceNumber)
                                    {

                                        contactInList = contactInfo.RedList == "true";
                                        if(contactInList)
                                        {
                                            CLogger.Info("IsCallerorUserInRedList(deviceNumber: {0})", new object[] { conn.m_deviceNumber, conn.m_userGuid, (string.IsNullOrEmpty(x.Firstname)?"":x.Firstname), (string.IsNullOrEmpty(x.Lastname)? "" : x.Lastname) });
                                            break;
                                        }
                                    }
                                }
                            }

                            return contactInList;
                        });
                    }
                }

            }

            // The final result is logged whether it came from the user flag or from a contact.
            CLogger.Info("IsCallerorUserInRedList", new object[] { isInList });

            return isInList;
        }
        // ------------------------------------------------------------------
        // Crypts text using the given key
        // ------------------------------------------------------------------
        public static string Crypt(string text, string key = null)
        {
            // A null key is passed through to CCryptingManager as is.
            CCryptingManager cm = new CCryptingManager(key);

            return cm.CryptAes(text);
        }

        // ------------------------------------------------------------------
        // Uncrypts text using the given key
        // ------------------------------------------------------------------
        public static string Uncrypt(string text, string key = null)
        {
            CCryptingManager cm = new CCryptingManager(key);

            string uncryptedText = cm.UncryptAes(text);

            // Fallback if uncrypting fails
            if (text == uncryptedText)
            {
                uncryptedText = cm.UncryptDes(text);
            }

            return uncryptedText;
        }

        // ------------------------------------------------------------------
        // Converts a string to MD5
        // ------------------------------------------------------------------
        public static string Md5Hash(string text)
        {
            // The text is encoded as UTF-8, so non-ASCII text hashes differently than it would as
            // ASCII.
            byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(text);
            byte[] hashedBytes = new MD5CryptoServiceProvider().ComputeHash(textBytes);

            StringBuilder sb = new StringBuilder();

            foreach (byte b in hashedBytes)
            {
                // Each byte becomes two hex digits, so the result is always 32 characters long.
                sb.Append(b.ToString("x2").ToLower());
            }

            return sb.ToString();
        }

        /**
Method to compress a string
*/
        public static string Zip(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);

            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The gzip stream must be disposed before mso.ToArray so its final block and
                // footer are written into mso.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {                         
                    msi.CopyTo(gs);
                }

                // Base64 makes the compressed bytes safe to store or send as text.
                return Convert.ToBase64String(mso.ToArray());
            }
        }

        /**
        Method to decompress a string
        */
        public static string Unzip(string zippedStr)
        {
            // Input that is not valid Base64 throws here, before any decompression starts.
            using(var msi = new MemoryStream(Convert.FromBase64String(zippedStr)))
            using(var mso = new MemoryStream())
            {
                using(var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }

                // Decoding as UTF-8 mirrors Zip, so Unzip(Zip(s)) gives back s.
                return Encoding.UTF8.GetString(mso.ToArray());
            }
        }

    }
}
