/*
 * Provides string hashing and RSA signing and verification helpers. Hashing encodes text as UTF-8
 * and uses SHA-256 when no algorithm is given. Signing and verification encode text as UTF-16 by
 * default, hash with SHA-256, pad with PKCS#1 v1.5 and exchange signatures as Base64. A signature
 * from either CreateRSASignature overload therefore verifies with the string CheckRSASignature
 * overload when both sides use the same encoding and hash.
 */
using System;
using System.Linq;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Security;

namespace Selrifen.RestSql.Common
{
    public static class SecurityExtensions
    {
        /// <summary>
        /// Turns each hash byte into two lowercase hex characters, so the 32 bytes of SHA-256
        /// become a 64-character string. If no hash algorithm was created, the method returns null.
        /// </summary>
        public static string CalculateHash(this string value, HashAlgorithmName? hashAlgorithm = null)
        {
            byte[]? hashBytes = CalculateHashBytes(value, hashAlgorithm);

            // Return the hex string representation of the computed hash
            return hashBytes == null
                ? null
                : string.Concat(hashBytes.Select(b => $"{b:x2}")).ToLowerInvariant();
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the text; the algorithm name's string form, such as "SHA256",
        /// is what HashAlgorithm.Create looks up.
        /// </summary>
        public static byte[] CalculateHashBytes(this string value, HashAlgorithmName? hashAlgorithm = null)
        {
            // Convert the string to a byte array
            byte[] key = Encoding.UTF8.GetBytes(value);

            using HashAlgorithm? hash = HashAlgorithm.Create((hashAlgorithm ?? HashAlgorithmName.SHA256).ToString());

            // When HashAlgorithm.Create returns null for an unrecognised name, this yields null
            // instead of throwing.
            return hash switch
            {
                not null => hash.ComputeHash(key),
                _ => null
            };
        }

        /// <summary>
        /// Maps the enum to a HashAlgorithmName; any value not listed here falls back to SHA1.
        /// </summary>
        public static HashAlgorithmName GetHashAlgorithm(HashAlgorithmType hashFynctionType)
        {
            return hashFynctionType switch
            {
                HashAlgorithmType.Md5 => HashAlgorithmName.MD5,
                HashAlgorithmType.Sha1 => HashAlgorithmName.SHA1,
                HashAlgorithmType.Sha256 => HashAlgorithmName.SHA256,
                HashAlgorithmType.Sha384 => HashAlgorithmName.SHA384,
                HashAlgorithmType.Sha512 => HashAlgorithmName.SHA512,
                var _ => HashAlgorithmName.SHA1
            };
        }

        public static bool CheckRSASignature(
            this string signature,
            string original,
            string publicKeyString,
            HashAlgorithmName? hashAlgorithm = null,
            Encoding? originalEncoding = null)
        {
            // The encoding must match the one used when signing, because the same text gives
            // different bytes under UTF-16 and UTF-8 and verification would then fail.
            originalEncoding ??= Encoding.Unicode;

            byte[] originalBytes = originalEncoding.GetBytes(original);
            // Convert.FromBase64String throws FormatException when the signature is not valid
            // Base64.
            byte[] signatureBytes = Convert.FromBase64String(signature);
            return CheckRSASignature(signatureBytes, originalBytes, publicKeyString, hashAlgorithm, originalEncoding);
        }

        public static bool CheckRSASignature(
            this byte[] signatureBytes,
            byte[] originalBytes,
            string publicKeyString,
            HashAlgorithmName? hashAlgorithm = null,
            Encoding? originalEncoding = null)
        {
            hashAlgorithm ??= HashAlgorithmName.SHA256;
            originalEncoding ??= Encoding.Unicode;

            using RSA rsa = RSA.Create();
            // The key text must be PEM; ImportFromPem throws if it contains no supported key.
            rsa.ImportFromPem(publicKeyString);

            // Verifies with PKCS#1 v1.5 padding and SHA-256 by default, matching the
            // CreateRSASignature defaults.
            return rsa.VerifyData(originalBytes, signatureBytes, hashAlgorithm.Value, RSASignaturePadding.Pkcs1);
        }

        public static string CreateRSASignature(
            this string original,
            X509Certificate2 cert,
            HashAlgorithmName? hashAlgorithm = null,
            Encoding? originalEncoding = null)
        {
            hashAlgorithm ??= HashAlgorithmName.SHA256;
            originalEncoding ??= Encoding.Unicode;

            // Signs with the certificate's own RSA private key, so the certificate must include
            // one.
            var privateKeyRSA = cert.GetRSAPrivateKey();

            byte[] originalBytes = originalEncoding.GetBytes(original);

            byte[] signature = privateKeyRSA.SignData(originalBytes, hashAlgorithm.Value, RSASignaturePadding.Pkcs1);

            // This Base64 text is the form that the string CheckRSASignature overload decodes.
            return Convert.ToBase64String(signature);
        }

        public static string CreateRSASignature(
            this string original,
            Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair keyPair,
            HashAlgorithmName? hashAlgorithm = null,
            Encoding? originalEncoding = null)
        {
            hashAlgorithm ??= HashAlgorithmName.SHA256;
            originalEncoding ??= Encoding.Unicode;

            // The key pair's private part must be an RSA CRT private key, or the cast below throws
            // InvalidCastException.
            byte[] originalBytes = originalEncoding.GetBytes(original);

            using RSA rsa = DotNetUtilities.ToRSA((Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters)keyPair.Private);

            byte[] signature = rsa.SignData(originalBytes, hashAlgorithm.Value, RSASignaturePadding.Pkcs1);

            // The output is Base64, so it verifies with the string CheckRSASignature overload
            // using the matching public key.
            return Convert.ToBase64String(signature);
        }
    }
}
