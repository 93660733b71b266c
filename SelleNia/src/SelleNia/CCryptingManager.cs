/*
 * Encrypts and decrypts strings with AES or DES, turning text into UTF-8 bytes and ciphertext into
 * Base64. Both constructors set the key string, either the fixed default or a non-null user key,
 * and then derive every key and IV array from its SHA-1 hash in InitializeKeys. A string can
 * therefore only be decrypted by an instance built from the same key string. The Crypt methods
 * throw on failure, while the Uncrypt methods log any exception and return their input unchanged.
 */
using Microsoft.VisualBasic;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace SelleNia
{
    public class CCryptingManager
    {
        private string key;
        /// <summary>
        /// The array sizes match the algorithms: an 8-byte DES key and IV, a 32-byte AES key and a
        /// 16-byte AES IV.
        /// </summary>
        private byte[] desKey;
        private byte[] desIv;
        private byte[] aesKey;
        private byte[] aesIv;

        public CCryptingManager()
        {
            key = Strings.StrDup(20, '=');
            desKey = new byte[8];
            desIv = new byte[8];
            aesKey = new byte[32];
            aesIv = new byte[16];
            InitializeKeys();
        }

        public CCryptingManager(string userKey)
        {
            key = Strings.StrDup(20, '=');
            desKey = new byte[8];
            desIv = new byte[8];
            aesKey = new byte[32];
            aesIv = new byte[16];

            // With a null userKey the default key is kept, so new CCryptingManager(null) behaves
            // like the parameterless constructor.
            if (userKey != null)
            {
                key = userKey;
            }

            InitializeKeys();
        }

        /// <summary>
        /// Hashes the UTF-8 key with SHA-1 (20 bytes) and fills the start of the key and IV arrays
        /// from hash bytes 0 to 7. Any failure is logged and reported as false rather than thrown.
        /// </summary>
        private bool InitializeKeys()
        {
            try
            {
                byte[] keys = Encoding.UTF8.GetBytes(key);
                SHA1CryptoServiceProvider sHA1Crypto = new SHA1CryptoServiceProvider();
                byte[] sha1Bytes = sHA1Crypto.ComputeHash(keys);

                // Both keys receive the same eight hash bytes, so the DES and AES keys share their
                // first eight bytes.
                for (int i = 0; i <= 7; i++)
                {
                    desKey[i] = sha1Bytes[i];
                    aesKey[i] = sha1Bytes[i];
                }
                // The IVs get those bytes in reverse order: i = 7 writes sha1Bytes[7] to IV index
                // 0, and i = 0 writes sha1Bytes[0] to IV index 7.
                for (int i = 7; i >= 0; i += -1)
                {
                    desIv[7 - i] = sha1Bytes[i];
                    aesIv[7 - i] = sha1Bytes[i];
                }

                return true;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Uses AesManaged's default mode and padding with the derived key and IV; a null text
        /// throws at ToCharArray.
        /// </summary>
        public string CryptAes(string text)
        {
            AesManaged aes = new AesManaged();

            ICryptoTransform transform = aes.CreateEncryptor(aesKey, aesIv);

            byte[] plainByte = Encoding.UTF8.GetBytes(text.ToCharArray());
            string cryptText = string.Empty;

            MemoryStream memStrem = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memStrem, transform, CryptoStreamMode.Write);

            cryptoStream.Write(plainByte, 0, plainByte.Length);
            // FlushFinalBlock writes the last padded block, so reading the MemoryStream before
            // this call would leave that block out.
            cryptoStream.FlushFinalBlock();

            cryptText = Convert.ToBase64String(memStrem.ToArray());

            memStrem.Close();
            cryptoStream.Close();

            return cryptText;
        }

        /// <summary>
        /// Same steps as CryptAes but with DES, so the ciphertext is a multiple of 8 bytes before
        /// Base64; for example, 3 bytes of text become 8.
        /// </summary>
        public string CryptDes(string text)
        {
            DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();

            ICryptoTransform transform = desCrypto.CreateEncryptor(desKey, desIv);

            byte[] plainByte = Encoding.UTF8.GetBytes(text);
            string cryptText = string.Empty;

            MemoryStream memStrem = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memStrem, transform, CryptoStreamMode.Write);

            cryptoStream.Write(plainByte, 0, plainByte.Length);
            cryptoStream.FlushFinalBlock();

            cryptText = Convert.ToBase64String(memStrem.ToArray());

            memStrem.Close();
            cryptoStream.Close();

            return cryptText;
        }

        /// <summary>
        /// Null or empty input is returned as is before any Base64 decoding. Any failure, such as
        /// invalid Base64 or a wrong key, is logged and the original text is returned, so the
        /// result may still be ciphertext.
        /// </summary>
        public string UncryptAes(string text)
        {
            try
            {
                AesManaged aes = new AesManaged();
                ICryptoTransform transform = aes.CreateDecryptor(aesKey, aesIv);

                if (String.IsNullOrEmpty(text)) return text;
                byte[] cryptByte = Convert.FromBase64String(text);

                // The buffer is sized to the ciphertext, which is never shorter than the padded
                // plaintext. For example, 5 bytes of text encrypt to 16 bytes, so 11 buffer bytes
                // stay zero.
                byte[] plainByte = new byte[cryptByte.Length];

                MemoryStream memStream = new MemoryStream(cryptByte);
                CryptoStream cryptStream = new CryptoStream(memStream, transform, CryptoStreamMode.Read);

                cryptStream.Read(plainByte, 0, plainByte.Length);

                memStream.Close();
                cryptStream.Close();

                string output = Encoding.UTF8.GetString(plainByte, 0, plainByte.Length);

                string res = "";
                // Drops the NUL characters produced by those unused zero bytes; any NUL that was
                // in the original text is removed as well.
                foreach (char c in output)
                {
                    if (c != '\0')
                        res += c;
                }
                return res;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return text;
            }
        }

        /// <summary>
        /// Works like UncryptAes but with DES, keeping the same rules for empty input, NUL trimming
        /// and returning the input on failure.
        /// </summary>
        public string UncryptDes(string text)
        {
            try
            {
                DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
                ICryptoTransform transform = desCrypto.CreateDecryptor(desKey, desIv);

                if (String.IsNullOrEmpty(text)) return text;
                byte[] cryptByte = Convert.FromBase64String(text);

                byte[] plainByte = new byte[cryptByte.Length];

                MemoryStream memStream = new MemoryStream(cryptByte);
                CryptoStream cryptStream = new CryptoStream(memStream, transform, CryptoStreamMode.Read);

                cryptStream.Read(plainByte, 0, plainByte.Length);

                memStream.Close();
                cryptStream.Close();

                string output = Encoding.UTF8.GetString(plainByte);

                string res = "";
                foreach (char c in output)
                {
                    if (c != '\0')
                        res += c;
                }
                return res;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return text;
            }
        }
    }
}
