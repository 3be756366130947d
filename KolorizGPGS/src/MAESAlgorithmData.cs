/*
 * Encrypts and decrypts strings with Rijndael, deriving both the key and the IV from a password,
 * and carries the ciphertext as Base64. The two methods must stay symmetric. Both encode text as
 * UTF-16 through Encoding.Unicode, and both use as salt the ASCII digits of the password's length.
 */
using UnityEngine;

using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class MAESAlgorithmData : MonoBehaviour
{
	public static string AESEncrypt256(string pw, string inputText)
	{
		RijndaelManaged RijndaelCipher = new RijndaelManaged();

		byte[] PlainText = System.Text.Encoding.Unicode.GetBytes(inputText);
		// For example, an 8-character password gives the one-byte salt "8", so passwords of equal
		// length share a salt.
		byte[] Salt = System.Text.Encoding.ASCII.GetBytes(pw.Length.ToString());

		PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(pw, Salt);
		// The first 32 derived bytes become the 256-bit key and the next 16 become the IV. The
		// decryptor must request them in this same order.
		ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

		MemoryStream memoryStream = new MemoryStream();
		CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);

		cryptoStream.Write(PlainText, 0, PlainText.Length);
		// FlushFinalBlock writes the padded last block, so ToArray is only complete after it.
		cryptoStream.FlushFinalBlock();
		byte[] CipherBytes = memoryStream.ToArray();
		memoryStream.Close();
		cryptoStream.Close();

		return Convert.ToBase64String(CipherBytes);
	}

	public static string AESDecrypt256(string pw, string inputText)
	{
		RijndaelManaged RijndaelCipher = new RijndaelManaged();

		byte[] EncryptedData = Convert.FromBase64String(inputText);
		byte[] Salt = System.Text.Encoding.ASCII.GetBytes(pw.Length.ToString());

		PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(pw, Salt);
		ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

		MemoryStream memoryStream = new MemoryStream(EncryptedData);
		CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read);

		// Padded ciphertext is at least as long as the plaintext, so its length is enough for the
		// buffer. DecryptedCount trims the unused tail in the return.
		byte[] PlainText = new byte[EncryptedData.Length];
		int DecryptedCount = cryptoStream.Read(PlainText, 0, PlainText.Length);

		memoryStream.Close();
		cryptoStream.Close();

		return System.Text.Encoding.Unicode.GetString(PlainText, 0, DecryptedCount);
	}
}
