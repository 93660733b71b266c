/*
 * Turns a string into Base64 AES ciphertext and back using only a password. Both methods derive
 * the same key and IV from that password, so Decrypt reverses Encrypt only with the identical
 * password and the exact Base64 text Encrypt returned.
 */
namespace Encryption
{
	using System;
	using System.Security.Cryptography;
	using System.Text;
	using System.IO;

	public static class EncryptionUtility
	{
		public static string Encrypt( string input, string password)
		{
			byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(input);

			byte[] keyBytes = Encoding.UTF8.GetBytes(password);
			// Rfc2898DeriveBytes rejects salts shorter than 8 bytes, so short passwords are padded
			// with zero bytes; for example, "abc" gives 3 bytes plus 5 zeros.
			if (keyBytes.Length < 8)
				Array.Resize(ref keyBytes, 8);
			string encryptedString = String.Empty;
			using (AesManaged aes = new AesManaged())
			{
				Rfc2898DeriveBytes k = new Rfc2898DeriveBytes(password, keyBytes);
				// For AesManaged these select a 128-bit block and a 256-bit key.
				aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
				aes.KeySize = aes.LegalKeySizes[0].MaxSize;
				// Key and IV are read in turn from one derivation stream (32 bytes, then 16), so
				// Decrypt must read them in the same order.
				aes.Key = k.GetBytes(aes.KeySize / 8);
				aes.IV = k.GetBytes(aes.BlockSize / 8);
				using (ICryptoTransform ict = aes.CreateEncryptor())
				{
					using (MemoryStream ms = new MemoryStream())
					{
						using (CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write))
						{
							cs.Write(plainTextBytes, 0, plainTextBytes.Length);
							cs.Flush();
							// Close writes the final padded block, so ToArray must come after it.
							cs.Close();
							byte[] encryptedBytes = ms.ToArray();
							encryptedString = Convert.ToBase64String(encryptedBytes);
						}
					}
				}
			}
			return encryptedString;
		}

		public static string Decrypt(string input, string password)
		{
			// Throws FormatException when input is not valid Base64.
			byte[] encryptedBytes = Convert.FromBase64String(input);

			byte[] keyBytes = Encoding.UTF8.GetBytes(password);
			if (keyBytes.Length < 8)
				Array.Resize(ref keyBytes, 8);
			string decryptedString = String.Empty;
			using (AesManaged aes = new AesManaged())
			{
				Rfc2898DeriveBytes k = new Rfc2898DeriveBytes(password, keyBytes);
				aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
				aes.KeySize = aes.LegalKeySizes[0].MaxSize;
				aes.Key = k.GetBytes(aes.KeySize / 8);
				aes.IV = k.GetBytes(aes.BlockSize / 8);

				using (ICryptoTransform ict = aes.CreateDecryptor())
				{
					using (MemoryStream ms = new MemoryStream())
					{
						// A wrong password usually surfaces at Close as a CryptographicException
						// from the padding check.
						CryptoStream cs = new CryptoStream(ms, ict, CryptoStreamMode.Write);
						cs.Write(encryptedBytes, 0, encryptedBytes.Length);
						cs.Flush();
						cs.Close();
						byte[] decryptedBytes = ms.ToArray();
						decryptedString = Encoding.UTF8.GetString(decryptedBytes, 0, decryptedBytes.Length);
					}
				}
			}
			return decryptedString;
		}    
	}
}
