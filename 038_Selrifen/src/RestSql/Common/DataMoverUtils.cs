/*
 * Registers this host with the REST service named in the registry and supplies helpers around that
 * connection. Authenticate reads the encrypted secret and service URL from the install key,
 * derives an RSA key pair from host name and secret, and posts a signed registration whose reply
 * carries the access token. GetHttpClient then puts that token in a bearer header for later calls.
 * The directory helpers stand apart from the connection.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using Selrifen.RestSql.Common.Models;
using Common.Crypto;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Win32;
using Newtonsoft.Json;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Selrifen.RestSql.Common
{
	public static class DataMoverUtils
	{
		internal const string ROOT_KEY = @"SOFTWARE\DalneNo\";
		internal const string ROOT_KEY64 = @"SOFTWARE\Wow6432Node\DalneNo\";
		internal const string DCS_INSTALL = @"DCS\Install";
		internal const string RDC_SECRET = "RdcSecret";
		internal const string REST_URL = "RestUrl";
		internal const int HTTP_TIMEOUT_SECS = 60;

		/// <summary>
		/// Replaces the process-wide ServicePointManager protocol set with TLS 1.0, 1.1 and 1.2
		/// combined, before any member of this class runs.
		/// </summary>
		static DataMoverUtils()
		{
			System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
			System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11;
			System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
		}

		private static string GetSecretKeyFromRegistry()
		{
			// The stored value is ciphertext and is decrypted with AESEncryption; a missing
			// registry value reaches Decrypt as an empty string.
			return AESEncryption.Decrypt(GetDcsInstallKeyValueFromRegistry(RDC_SECRET), AESEncryption.RdcSecreyKey, false);
		}

		private static string GetDcsInstallKeyValueFromRegistry(string keyName)
		{
			try
			{
				return GetKeyValueFromRegistry(DCS_INSTALL, keyName);
			}
			catch (Exception ex)
			{
				throw new ApplicationException($"Could not get {keyName} key value from registry: {ex.Message}", ex);
			}
		}

		public static string Authenticate()
		{
			Uri uri = new Uri(GetBaseUri()?.ToString() + "api/v1/auth/register");
			using (var client = new HttpClient())
			{
				string secretKey = GetSecretKeyFromRegistry();

				string name = global::Common.Utils.GetFullyQualifiedLocalhostName();
				// The key pair depends only on host name and secret, so each registration from one
				// host presents the same public key, while the new GUID makes each signed string
				// differ.
				AsymmetricCipherKeyPair keyPair = LoadCertificate($"{name}-{secretKey}");
				var id = Guid.NewGuid().ToString();

				var raw = $"{id}-{secretKey}";

				// The server gets the SHA-256 hex hash of raw taken over UTF-8 and an RSA
				// signature of raw taken over UTF-16, so a verifier must use those same encodings.
				HttpContent body = new StringContent(JsonConvert.SerializeObject(
					new RegistrationRequest(id, name, raw.CalculateHash(), raw.CreateRSASignature(keyPair), keyPair.GetPublicKeyString())
				), Encoding.UTF8, "application/json");

				HttpResponseMessage response = client.PostAsync(uri, body).GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
				{
					throw new Exception($"error: {response.StatusCode}, {response.ReasonPhrase}");
				}

				var registrationResponse = JsonConvert.DeserializeObject<RegistrationResponse>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
				return registrationResponse?.AccessToken;
			}
		}

		public static HttpClient GetHttpClient(string accessToken)
		{
			// The caller owns the returned client; every request carries the bearer token and
			// gives up after 60 seconds.
			return new HttpClient
			{
				Timeout = TimeSpan.FromSeconds(HTTP_TIMEOUT_SECS),
				DefaultRequestHeaders = { Authorization = new AuthenticationHeaderValue("Bearer", accessToken) }
			};
		}

		public static string GetKeyValueFromRegistry(string key, string valueName)
		{
			var defaultRootKey = Registry.LocalMachine.OpenSubKey(ROOT_KEY + key);
			var registryRootKey = Registry.LocalMachine.OpenSubKey(ROOT_KEY64 + key);
			// The native path wins when both keys hold the value; when neither does, the result is
			// an empty string, not null.
			var value = defaultRootKey?.GetValue(valueName) ?? registryRootKey?.GetValue(valueName);
			return value != null ? value.ToString() : string.Empty;
		}

		public static Uri GetBaseUri()
		{
			string restUrl = GetKeyValueFromRegistry(DCS_INSTALL, REST_URL);
			// Callers append "api/..." to the URL, so it ends with exactly one slash.
			if (!Uri.TryCreate(string.IsNullOrEmpty(restUrl) ? restUrl : restUrl.TrimEnd('/') + "/", UriKind.Absolute, out var baseUri))
			{
				throw new ApplicationException("Wrong URL: " + restUrl);
			}

			return baseUri;
		}

		private static AsymmetricCipherKeyPair LoadCertificate(string secret)
		{
			byte[] seed = secret.CalculateHashBytes();
			// The generator is created without automatic seeding and fed only the hash, so the
			// same secret reproduces the same 2048-bit key pair.
			SecureRandom random = SecureRandom.GetInstance("SHA256PRNG", false);
			random.SetSeed(seed);
			RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();

			keyGenerator.Init(new KeyGenerationParameters(random, 2048));
			return keyGenerator.GenerateKeyPair();
		}

		public static string GetPublicKeyString(this AsymmetricCipherKeyPair keyPair)
		{
			using (var textWriter = new StringWriter())
			{
				var pemWriter = new Org.BouncyCastle.OpenSsl.PemWriter(textWriter);
				var privateKey = (RsaKeyParameters)keyPair.Public;
				pemWriter.WriteObject(privateKey);
				pemWriter.Writer.Flush();
				// Trailing newlines are dropped and CR removed, leaving LF-only PEM text.
				return textWriter.ToString().TrimEnd('\r', '\n').Replace("\r", string.Empty);
			}
		}

		/// <summary>
		/// Leaves the directory existing and empty: a missing one is created with its parents, an
		/// existing one loses all files and subdirectories.
		/// </summary>
		public static void CreateOrMakeEmpty(string directory)
		{
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}
			else
			{
				EmptyDirectory(directory);
			}
		}

		private static void EmptyDirectory(string directoryName)
		{
			DirectoryInfo directory = new DirectoryInfo(directoryName);
			foreach (var fileInfo in directory.GetFiles())
			{
				fileInfo.Delete();
			}
			foreach (var dirInfo in directory.GetDirectories())
			{
				dirInfo.Delete(true);
			}
		}
	}
}
