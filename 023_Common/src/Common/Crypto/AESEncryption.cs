namespace Common.Crypto
{
	using System;
	using System.IO;
	using System.Text;
	using System.Security.Cryptography;

	public static class AESEncryption
	{
		private const string const_AES = "AES";
		private const string const_AES_V2 = "AES-V2";
		private const string const_Prefix = ".";



		public static string RdcSecreyKey = "SECRET_KEY_PLACEHOLDER";

		/// <summary>
		/// Encrypt a string with a password; the result holds a prefix, the salt with the cipher text in Base64 and a suffix.
		/// </summary>
		/// <param name="what">string to encode</param>
		/// <param name="pass">password for encoding</param>
		/// <param name="isSHA256">true = AES(SHA256) when false = AES</param>
		/// <returns></returns>
		public static string Encrypt(string what, string pass, bool isSHA256 = true)
		{
			if (string.IsNullOrEmpty(what)) return what;

			var prefix = isSHA256 ? const_AES_V2 : const_AES;
			var suffix = const_Prefix;

			byte[] bpwd = Encoding.UTF8.GetBytes(pass);

			// Random salt
			byte[] salt = new byte[8];
			RandomNumberGenerator rnd = RandomNumberGenerator.Create();
			rnd.GetBytes(salt);

			byte[] data;
			if (isSHA256)
			{
				using (var AES = new AesCryptoServiceProvider())
				{
					GetKeyIV(bpwd, salt, true, out byte[] rgbKey, out byte[] rgbIV);

					AES.BlockSize = 128;
					AES.KeySize = 256;
					AES.Padding = PaddingMode.Zeros;
					AES.Mode = CipherMode.CFB;

					// encryptor
					ICryptoTransform encryptor = AES.CreateEncryptor(rgbKey, rgbIV);

					using (var ms = new MemoryStream())
					{
						using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
						using (var sw = new StreamWriter(cs))
						{
							sw.Write(what);
						}
						data = ms.ToArray();
					}
				}
			}
			else
			{
				byte[] source = Encoding.UTF8.GetBytes(what);
				int shift = source.Length + 1;
				Array.Resize(ref source, (shift + 16) / 16 * 16);
				source[shift - 1] = (byte)0;
				int rand = source.Length - shift;
				if(rand > 0)
				{
					byte[] buf = new byte[rand];
					rnd.GetBytes(buf);
					Buffer.BlockCopy(buf, 0, source, shift, rand);
				}
				var cipher = GetCipher(bpwd, salt);
				var transform = cipher.CreateEncryptor();
				data = transform.TransformFinalBlock(source, 0, source.Length);
			}

			Array.Resize(ref salt, 8 + data.Length);
			Array.Copy(data, 0, salt, 8, data.Length);

			StringBuilder strbld = new StringBuilder();
			strbld.Append(prefix);
			strbld.Append(Convert.ToBase64String(salt));
			strbld.Append(suffix);

			return strbld.ToString();
		}

		/// <summary>
		/// Decrypt a string encoded by Encrypt
		/// </summary>
		/// <param name="what">chars to be decrypted</param>
		/// <param name="pass">descryption password</param>
		/// <param name="allowNonPrefixedDecryption">allow decryption of a phrase without the AES prefix.</param>
		/// <returns></returns>
		public static string Decrypt(string what, string pass, bool allowNonPrefixedDecryption = true)
		{
			if (string.IsNullOrEmpty(what)) return what;
			var aesPrefix = const_AES;
			var aes256Prefix = const_AES_V2;
			var suffix = const_Prefix;

			if (!allowNonPrefixedDecryption && !what.StartsWith(aesPrefix))
				return what;

			if (string.IsNullOrEmpty(pass))
				return string.Empty;

			bool isSHA256 = what.StartsWith(aes256Prefix);

			// Cut off the prefix and suffix if any
			if (what.StartsWith(aesPrefix))
			{
				var prefixLng = isSHA256 ? aes256Prefix.Length : aesPrefix.Length;
				var encLng = what.Length - prefixLng;
				if (what.EndsWith(suffix)) encLng--;
				what = what.Substring(prefixLng, encLng);
			}

			byte[] bin = Convert.FromBase64String(what);
			byte[] bpwd = Encoding.UTF8.GetBytes(pass);

			// Get salt
			byte[] salt = new byte[8];
			Array.Copy(bin, salt, 8);

			// Get crypted
			int blng = bin.Length - 8;
			byte[] crypted = new byte[blng];
			Array.Copy(bin, 8, crypted, 0, blng);

			string result;
			if (isSHA256)
			{
				using (var AES = new AesCryptoServiceProvider())
				{
					GetKeyIV(bpwd, salt, true, out byte[] rgbKey, out byte[] rgbIV);
					AES.KeySize = 256;
					AES.BlockSize = 128;
					AES.Padding = PaddingMode.Zeros;
					AES.Mode = CipherMode.CFB;
					ICryptoTransform decryptor = AES.CreateDecryptor(rgbKey, rgbIV);
					using (MemoryStream ms = new MemoryStream(crypted))
					using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
					using (StreamReader sr = new StreamReader(cs))
					{
						result = sr.ReadToEnd();
					}
				}
			}
			else
			{
				var cipher = GetCipher(bpwd, salt);
				var transform = cipher.CreateDecryptor();
				byte[] temp = transform.TransformFinalBlock(crypted, 0, blng);
				result = Encoding.UTF8.GetString(temp);
			}
			// Cut off the rest of the plain text if any

			int pos = result.IndexOf('\0');
			if (pos == -1) return result;
			return result.Remove(pos);
		}

		// AES encoded template
		private static RijndaelManaged GetCipher(byte[] password, byte[] salt)
		{
			GetKeyIV(password, salt, false, out byte[] rgbKey, out byte[] rgbIV);

			RijndaelManaged cipher = new RijndaelManaged()
			{
				Mode = CipherMode.CFB,
				Padding = PaddingMode.Zeros,
				KeySize = 128,
				BlockSize = 128,
				Key = rgbKey,
				IV = rgbIV
			};
			return cipher;
		}

		/// <summary>
		/// Generates an encryption key and IV from a password and salt using SHA256 or MD5
		/// </summary>
		/// <param name="password">Original password</param>
		/// <param name="salt">Salt</param>
		/// <param name="isSHA256">true: SHA256, false: MD5</param>
		/// <param name="key">HASH(password|salt)</param>
		/// <param name="iv">SHA256: first 128 bits of HASH(key|password|salt), MD5: HASH(key|password|salt)</param>
		private static void GetKeyIV(byte[] password, byte[] salt, bool isSHA256, out byte[] key, out byte[] iv)
		{
			byte[] key1 = new byte[password.Length + salt.Length];

			Buffer.BlockCopy(password, 0, key1, 0, password.Length);
			Buffer.BlockCopy(salt, 0, key1, password.Length, salt.Length);

			if (isSHA256)
			{
				using (var hmacSHA256 = new SHA256CryptoServiceProvider())
				{
					key = hmacSHA256.ComputeHash(key1);

					byte[] key2 = new byte[key.Length + key1.Length];
					Buffer.BlockCopy(key, 0, key2, 0, key.Length);
					Buffer.BlockCopy(key1, 0, key2, key.Length, key1.Length);

					iv = new byte[16];
					Array.Copy(hmacSHA256.ComputeHash(key2), 0, iv, 0, 16);
				}
			}
			else
			{
				MD5 md5 = MD5.Create();
				key = md5.ComputeHash(key1);
				byte[] key2 = new byte[key.Length + key1.Length];
				Buffer.BlockCopy(key, 0, key2, 0, key.Length);
				Buffer.BlockCopy(key1, 0, key2, key.Length, key1.Length);
				iv = md5.ComputeHash(key2);
				md5.Clear();
				md5 = null;
			}
		}
	}
}
