/*
 * Derives DES and AES keys and IVs from a user key string with SHA-1, then turns strings into
 * Base64 ciphertext and back. Both constructors run GenerateKey, which fills the four arrays that
 * every Crypt and Uncrypt call reads, so one user key always gives the same ciphertext for the
 * same text. Crypt methods let exceptions propagate, while Uncrypt methods log them and return
 * their input unchanged.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using TWS_Logger;

namespace TWS_SecurityController
{
    public class CCryptingManager
    {
        /// <summary>
        /// Hashed by GenerateKey when no key is passed or the passed key is null.
        /// </summary>
        private String _userKey = "<DEFAULT_USER_KEY>";
        private byte[] _secretKeyDes = new byte[8];
        private byte[] _secretIvDes = new byte[8];
        /// <summary>
        /// GenerateKey writes only the first 8 bytes of each AES array.
        /// </summary>
        private byte[] _secretKeyAes = new byte[32];
        private byte[] _secretIvAes = new byte[16];
        
        public CCryptingManager()
        {
            GenerateKey();
        }

        public CCryptingManager(String userKey)
        {
            // A null argument keeps the default key.
            if (userKey != null) _userKey = userKey;

            GenerateKey();
        }

        /// <summary>
        /// Hashes the user key's UTF-8 bytes; both keys take hash bytes 0 to 7 in order and both
        /// IVs take the same bytes reversed. Logs and returns false if hashing throws.
        /// </summary>
        private bool GenerateKey()
        {
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(_userKey);

                SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                byte[] hash = sha1.ComputeHash(bytes);

                for (int i = 0; i < 8; i++)
                {
                    _secretKeyDes[i] = hash[i];
                    _secretKeyAes[i] = hash[i];
                }

                // Example: i = 7 writes IV[0] = hash[7], and i = 0 writes IV[7] = hash[0].
                for (int i = 7; i >= 0; i--)
                {
                    _secretIvDes[7 - i] = hash[i];
                    _secretIvAes[7 - i] = hash[i];
                }

                return true;
            }
            catch (Exception e)
            {
                CLogger.Error(e);

                return false;
            }
        }

        /// <summary>
        /// With the default PKCS7 padding, a 5-byte text fills one 16-byte block, which is 24
        /// Base64 characters. A null text throws.
        /// </summary>
        public string CryptAes(string text)
        {
            AesManaged cryptAes = new AesManaged();
            ICryptoTransform decryptor = cryptAes.CreateEncryptor(_secretKeyAes, _secretIvAes);

            byte[] textBytes = Encoding.UTF8.GetBytes(text.ToCharArray());
            String crypted = String.Empty;

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write);

            cs.Write(textBytes, 0, textBytes.Length);
            // Writes the padded last block, which ms.ToArray() would otherwise lack.
            cs.FlushFinalBlock();

            crypted = Convert.ToBase64String(ms.ToArray());

            ms.Close();
            cs.Close();

            return crypted;
        }

        /// <summary>
        /// Same steps as CryptAes with DES's 8-byte block: a 5-byte text gives 8 bytes, which is 12
        /// Base64 characters.
        /// </summary>
        public string CryptDes(string text)
        {
            DESCryptoServiceProvider cryptDes = new DESCryptoServiceProvider();
            ICryptoTransform decryptor = cryptDes.CreateEncryptor(_secretKeyDes, _secretIvDes);

            byte[] textBytes = Encoding.UTF8.GetBytes(text);
            String crypted = String.Empty;

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write);

            cs.Write(textBytes, 0, textBytes.Length);
            cs.FlushFinalBlock();

            crypted = Convert.ToBase64String(ms.ToArray());

            ms.Close();
            cs.Close();

            return crypted;
        }

        public string UncryptAes(string text)
        {
            try
            {
                AesManaged cryptAes = new AesManaged();
                ICryptoTransform decryptor = cryptAes.CreateDecryptor(_secretKeyAes, _secretIvAes);

                // Null or empty input comes back as is, without decoding.
                if (string.IsNullOrEmpty(text)) return text;

                byte[] textBytes = Convert.FromBase64String(text);
                // The buffer matches the ciphertext length, so it is longer than the plaintext
                // once padding is removed, and its unused tail stays '\0'.
                byte[] textBytesD = new byte[textBytes.Length];

                MemoryStream ms = new MemoryStream(textBytes);
                CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);

                cs.Read(textBytesD, 0, textBytesD.Length);

                ms.Close();
                cs.Close();

                String result = Encoding.UTF8.GetString(textBytesD, 0, textBytesD.Length);
                String str = "";

                // Removes every '\0', dropping the unused tail along with any NUL that was in the
                // original text.
                foreach (char car in result)
                {
                    if (car != '\0') str += car;
                }

                return str;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // A Base64 or decryption error ends here, and the caller gets the input back.
                return text;
            }
        }

        /// <summary>
        /// Mirrors UncryptAes with the DES key and IV.
        /// </summary>
        public string UncryptDes(string text)
        {
            try
            {
                DESCryptoServiceProvider cryptDes = new DESCryptoServiceProvider();
                ICryptoTransform decryptor = cryptDes.CreateDecryptor(_secretKeyDes, _secretIvDes);

                if (string.IsNullOrEmpty(text)) return text;

                byte[] textBytes = Convert.FromBase64String(text);
                byte[] textBytesD = new byte[textBytes.Length];

                MemoryStream ms = new MemoryStream(textBytes);
                CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);

                cs.Read(textBytesD, 0, textBytesD.Length);

                ms.Close();
                cs.Close();

                String result = Encoding.UTF8.GetString(textBytesD);
                String str = "";

                foreach (char car in result)
                {
                    if (car != '\0') str += car;
                }

                return str;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return text;
            }
        }
    }
}
