using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZalriLia.Authentication
{
    /// <summary>
    /// Client-side string encryption: AES over a key and IV taken from the SHA-1 hash of the key
    /// string (SKey.__KEY__DEFAULT__ when none is given), text out as Base64.
    /// </summary>
    public class CCryptage
    {
        private readonly byte[] _aesKey = new byte[32];
        private readonly byte[] _aesIv = new byte[16];

        public CCryptage() : this(SKey.__KEY__DEFAULT__)
        {
        }

        public CCryptage(string key)
        {
            byte[] sha1Bytes;
            using (SHA1 sha1 = SHA1.Create())
            {
                sha1Bytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(key ?? SKey.__KEY__DEFAULT__));
            }

            for (int i = 0; i <= 7; i++)
            {
                _aesKey[i] = sha1Bytes[i];
                _aesIv[7 - i] = sha1Bytes[i];
            }
        }

        /// <summary>
        /// Encrypts the text; the result is Base64.
        /// </summary>
        public string EncrypterChaine(string text)
        {
            if (text == null) return null;

            using (AesManaged aes = new AesManaged())
            using (ICryptoTransform transform = aes.CreateEncryptor(_aesKey, _aesIv))
            using (MemoryStream memStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memStream, transform, CryptoStreamMode.Write))
                {
                    byte[] plainBytes = Encoding.UTF8.GetBytes(text);
                    cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                    cryptoStream.FlushFinalBlock();
                }
                return Convert.ToBase64String(memStream.ToArray());
            }
        }

        /// <summary>
        /// Decrypts text written by EncrypterChaine; text that is not such a cipher comes back
        /// unchanged.
        /// </summary>
        public string DecrypterChaineOuPas(string text)
        {
            if (String.IsNullOrEmpty(text)) return text;

            try
            {
                byte[] cryptBytes = Convert.FromBase64String(text);
                using (AesManaged aes = new AesManaged())
                using (ICryptoTransform transform = aes.CreateDecryptor(_aesKey, _aesIv))
                using (MemoryStream memStream = new MemoryStream(cryptBytes))
                using (CryptoStream cryptoStream = new CryptoStream(memStream, transform, CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(cryptoStream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return text;
            }
        }
    }
}
