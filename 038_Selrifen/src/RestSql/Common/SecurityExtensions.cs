/*
 * Provides string extensions for hashing and RSA signing used during registration. Hashing encodes
 * text as UTF-8 while signing defaults to UTF-16, and both default to SHA-256.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace Selrifen.RestSql.Common
{
	public static class SecurityExtensions
	{
		public static string CalculateHash(this string value, HashAlgorithmName? hashAlgorithm = null)
		{
			var hash = CalculateHashBytes(value, hashAlgorithm);
			// Each byte becomes two lowercase hex digits, so SHA-256 gives 64 characters; null
			// when no algorithm could be created.
			return hash == null ? default : string.Concat(hash.Select(b => $"{b:x2}")).ToLowerInvariant();
		}

		public static byte[] CalculateHashBytes(this string value, HashAlgorithmName? hashAlgorithm = null)
		{
			var valueBytes = Encoding.UTF8.GetBytes(value);
			hashAlgorithm ??= HashAlgorithmName.SHA256;
			using var algorithm = HashAlgorithm.Create(hashAlgorithm.Value.ToString());
			return algorithm?.ComputeHash(valueBytes);
		}

		public static string CreateRSASignature(this string original, AsymmetricCipherKeyPair keyPair, HashAlgorithmName? hashAlgorithm = null, Encoding originalEncoding = null)
		{
			hashAlgorithm ??= HashAlgorithmName.SHA256;
			originalEncoding ??= Encoding.Unicode;

			byte[] originalBytes = originalEncoding.GetBytes(original);
			// The cast requires a BouncyCastle CRT private key and throws otherwise; signing uses
			// PKCS#1 v1.5 padding and returns Base64.
			using var rsa = DotNetUtilities.ToRSA((RsaPrivateCrtKeyParameters)keyPair.Private);
			var bytes = rsa.SignData(originalBytes, hashAlgorithm.Value, RSASignaturePadding.Pkcs1);
			return Convert.ToBase64String(bytes);
		}
	}
}
