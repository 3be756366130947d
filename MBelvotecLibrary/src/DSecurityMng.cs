/*
 * Keeps a key and IV, set once through Initialize, and uses them for AES in CBC mode with PKCS7
 * padding to turn strings into Base64 ciphertext and back. Both values must be exactly 16
 * characters. Encrypt and Decrypt throw until Initialize has stored them. Each call builds its own
 * cipher from the shared key and IV, so equal plaintexts always give equal ciphertexts.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace MBelvotecLibrary
{
	/// <summary>
	/// 암/복호화 매니져
	/// </summary>
	public abstract class DSecurityMng<T> : HSingleton<T> where T : UnityEngine.MonoBehaviour  {
		protected DSecurityMng()
		{
		}

		[UnityEngine.HideInInspector]
		private byte[]	bySecretKey = null;
		[UnityEngine.HideInInspector]
		private byte[]	byIVKey = null;

		/// <summary>
		/// The key is set before the IV. SetSecretKey either returns true or throws, so a bad key
		/// stops the call before the IV is touched.
		/// </summary>
		public void Initialize(string sSecretKey, string sIVKey)	{
			if (false == SetSecretKey(sSecretKey))
				return;

			SetIV(sIVKey);
		}
		
		/// <summary>
		/// 키 값 설정
		/// - 키는 16byte 값만 셋팅 가능하다.
		/// </summary>
		private bool SetSecretKey(string _sSecretKey)	{
			StringBuilder	sbLog = null;
			// Length counts characters, and ASCII encoding turns each one into one byte, so 16
			// characters give a 16-byte array. A null argument fails here with
			// NullReferenceException.
			if (_sSecretKey.Length != 16)
			{
				sbLog = new StringBuilder("The size of the key value is not valid. [");
				sbLog.Append(_sSecretKey.Length).Append(" / 16]");
				throw (new Exception(sbLog.ToString()));
			}

			//셋팅된 키 값으로 키 생성
			bySecretKey = Encoding.ASCII.GetBytes(_sSecretKey);
			return (true);
		}

		/// <summary>
		/// 초기화 벡터 셋팅
		/// </summary>
		private bool SetIV(string _sIVKey)	{
			StringBuilder	sbLog = null;
			if (_sIVKey.Length != 16) {
				sbLog = new StringBuilder("The size of the IVkey value is not valid. [");
				sbLog.Append(_sIVKey.Length).Append(" / 16]");
				throw (new Exception(sbLog.ToString()));
			}

			byIVKey = Encoding.ASCII.GetBytes(_sIVKey);
			return (true);
		}

		/// <summary>
		/// [AES256 : BlockSize(128), KeySize(256), CBC 형태 Crypt]
		/// - sEncryptString 스트링 값을 암호화하여 받는다.
		/// </summary>
		/// <returns>Encrypt String</returns>
		public string Encrypt(string sEncryptString)	{
			// Both null and empty input are rejected with ArgumentNullException, so an empty
			// string cannot be encrypted.
			StringBuilder	sbLog = null;
			//paramete 매개변수 체크
			if (true == string.IsNullOrEmpty(sEncryptString))
			{
				sbLog = new StringBuilder("The string which needs to be encrypted can not be null. [ string => ");
				sbLog.Append( sEncryptString ).Append( " ]");
				throw new ArgumentNullException( sbLog.ToString() );
			}

			if (null == bySecretKey ||
                null == byIVKey) {
				throw new NullReferenceException("The Secret key value is null. Please the Initialize.");
            }

			//AES256 , CBC 로 암호화
			RijndaelManaged rijndaelCipher = new RijndaelManaged();
			rijndaelCipher.KeySize = 256;
			rijndaelCipher.BlockSize = 128;
			rijndaelCipher.Mode = CipherMode.CBC;
			rijndaelCipher.Padding = PaddingMode.PKCS7;
			rijndaelCipher.Key = bySecretKey;
			rijndaelCipher.IV = byIVKey;
			
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndaelCipher.CreateEncryptor(), CryptoStreamMode.Write);
			StreamWriter streamWriter = new StreamWriter(cryptoStream);
			streamWriter.Write(sEncryptString);		//write
			// The writer is flushed before FlushFinalBlock so its buffered characters, UTF-8 by
			// default, reach the cipher. FlushFinalBlock then pads and emits the last block. For
			// example, five ASCII characters become 5 bytes, padded with 11 bytes to one 16-byte
			// block, which Base64 encodes as 24 characters.
			streamWriter.Flush();
			cryptoStream.FlushFinalBlock();
			streamWriter.Flush();
			// GetBuffer can return more bytes than were written, so only the first Length bytes
			// are encoded.
			string sReturn = Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);

			return (sReturn);
		}
		
		/// <summary>
		/// [AES256 : BlockSize(128), KeySize(256), CBC 형태 Decrpt]
		/// - 암호화가 되어있는 스트링 값을 복호화하여 받는다.
		/// </summary>
		/// <returns>Decrypt String</returns>
		public string Decrypt(string sDecryptString) {
			StringBuilder	sbLog = null;
			//paramete 매개변수 체크
			if (true == string.IsNullOrEmpty(sDecryptString)) {
				sbLog = new StringBuilder("The string which needs to be encrypted can not be null. [ string => ");
				sbLog.Append(sDecryptString).Append(" ]");
				throw new ArgumentNullException(sbLog.ToString());
			}

			if (null == bySecretKey ||
				null == byIVKey) {
				throw new NullReferenceException("The Secret key value is null. Please the Initialize.");
			}

			//AES256 , CBC 로 복호화
			RijndaelManaged rijndaelCipher = new RijndaelManaged();
			rijndaelCipher.KeySize		= 256;
			rijndaelCipher.BlockSize	= 128;
			rijndaelCipher.Mode			= CipherMode.CBC;
			rijndaelCipher.Padding		= PaddingMode.PKCS7;
			rijndaelCipher.Key			= bySecretKey;
			rijndaelCipher.IV			= byIVKey;

			// Input that is not valid Base64 throws FormatException here. A wrong key or damaged
			// ciphertext can raise CryptographicException while the padding is checked during
			// reading.
			MemoryStream memoryStream	= new MemoryStream(Convert.FromBase64String(sDecryptString));
			CryptoStream cryptoStream	= new CryptoStream(memoryStream, rijndaelCipher.CreateDecryptor(), CryptoStreamMode.Read);
			StreamReader streamReader	= new StreamReader(cryptoStream);
			
			return (streamReader.ReadToEnd());
		}
	}
}
