/*
 * Turns a string into Base64 AES ciphertext and back, with the key and IV both derived from a
 * password through Rfc2898DeriveBytes. Encrypt and Decrypt repeat the same derivation steps in the
 * same order, which is what lets one reverse the other. The salt is built from the password's own
 * UTF-8 bytes, so a given input and password always give the same output.
 */
using System;
namespace ZenvoTec.Security
{
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public static class EncryptionUtility
    {
        public static string Encrypt(string input, string password)
        {
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
            // Rfc2898DeriveBytes rejects salts shorter than eight bytes, so a short password is
            // padded with zero bytes; "abc" gives three bytes plus five zeros.
            if (passwordBytes.Length < 8)
                Array.Resize(ref passwordBytes, 8);
            string results = string.Empty;

            using (AesManaged symetricKey = new AesManaged())
            {
                // The password string is the derivation secret, and its padded bytes are the salt.
                Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes(password, passwordBytes);
                // The first legal size entries for AES give a 128-bit block and a 256-bit key.
                symetricKey.BlockSize = symetricKey.LegalBlockSizes[0].MaxSize;
                symetricKey.KeySize = symetricKey.LegalKeySizes[0].MaxSize;

                // The key takes the first 32 derived bytes and the IV the next 16. Swapping these
                // two lines would change both values and break decryption of existing data.
                symetricKey.Key = derivedBytes.GetBytes(symetricKey.KeySize / 8);
                symetricKey.IV = derivedBytes.GetBytes(symetricKey.BlockSize / 8);
                using (ICryptoTransform encryptor = symetricKey.CreateEncryptor())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                        {
                            cs.Write(inputBytes, 0, inputBytes.Length);
                            cs.Flush();
                            // Close writes the final padded block into the memory stream, so ms is
                            // read only after it. An empty input still yields one 16-byte block,
                            // which is 24 Base64 characters.
                            cs.Close();

                            byte[] cipherBytes = ms.ToArray();
                            results = Convert.ToBase64String(cipherBytes);                             
                        }
                    }
                }
            }

            return results;
        }

        public static string Decrypt(string input, string password)
        {
            // Input that is not valid Base64 throws FormatException here; this method catches no
            // exceptions.
            byte[] encryptBytes = Convert.FromBase64String(input);
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
            if (passwordBytes.Length < 8)
                Array.Resize(ref passwordBytes, 8);
            string result = string.Empty;

            using (AesManaged symetricKey = new AesManaged())
            {
                Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes(password, passwordBytes);
                // These steps mirror Encrypt exactly, so the same password produces the same
                // 32-byte key and 16-byte IV.
                symetricKey.BlockSize = symetricKey.LegalBlockSizes[0].MaxSize;
                symetricKey.KeySize = symetricKey.LegalKeySizes[0].MaxSize;

                symetricKey.Key = derivedBytes.GetBytes(symetricKey.KeySize / 8);
                symetricKey.IV = derivedBytes.GetBytes(symetricKey.BlockSize / 8);
                using (ICryptoTransform decryptor = symetricKey.CreateDecryptor())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write);
                        cs.Write(encryptBytes, 0, encryptBytes.Length);
                        cs.Flush();
                        // With a wrong password or altered data, the padding check on close
                        // usually throws CryptographicException rather than returning garbage.
                        cs.Close();

                        byte[] decryptBytes = ms.ToArray();
                        // The bytes are read back as UTF-8, matching the encoding Encrypt used on
                        // its input.
                        result = Encoding.UTF8.GetString(decryptBytes, 0, decryptBytes.Length);                        
                    }
                }
            }
            return result;
        }
    }
}
