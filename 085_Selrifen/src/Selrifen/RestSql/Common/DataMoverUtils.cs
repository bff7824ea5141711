/*
 * Helpers for a client that talks to a central REST service: they read install settings from the
 * local machine registry, sign in, and move files to and from the server. Authenticate decrypts a
 * registry secret with AESEncryption and derives an RSA key pair from the host's fully qualified
 * name plus that secret. It then signs a fresh GUID payload and posts it to the register endpoint
 * to get a bearer token. BuildTusClient, GetHttpClient and DownalodPackage each call Authenticate
 * and attach the token, and UploadFile, GetFileList, DeleteFile and DeleteTusFile work through the
 * clients they return. Async calls are run synchronously with
 * Task.Run(...).GetAwaiter().GetResult(), and BaseUri and QueryFolder are read from the registry
 * once, when the class is first used.
 */
using BirdMessenger;
using BirdMessenger.Collections;
using Common.Crypto;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using System.Net;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Text.Json.Serialization;
using RegistrationRequest = Selrifen.RestSql.Common.Models.RegistrationRequest;
using RegistrationResponse = Selrifen.RestSql.Common.Models.RegistrationResponse;
using Selrifen.RestSql.Common.Models;
using FileListResponse = Selrifen.RestSql.Common.Models.FileListResponse;
using HashAlgorithmName = System.Security.Cryptography.HashAlgorithmName;

namespace Selrifen.RestSql.Common
{
    public static class DataMoverUtils
    {
        /// <summary>
        /// Built from the registry Location value when the class initializes. If that value is
        /// empty, Path.Combine yields the relative path "RDC_Temp\queries".
        /// </summary>
        public static readonly string QueryFolder = Path.Combine(GetDataCollectionFolderPath(), "RDC_Temp", "queries");

        //request filename
        public const string FileNameMetadata = "fileName";
        /// <summary>
        /// Metadata key for the target folder, set by UploadFile next to the file name.
        /// </summary>
        public const string DestinationFolder = "destinationFolder";
        public const string RdcInstallationId = "installationid";
        public const string SqlRequestFilePrefix = "sql_request_";
        public const string SqlRequestFileExt = ".txt";
        //response filename
        public const string SqlResponseFilePrefix = "sql_response_";
        public const string SqlResponseFileExt = ".txt";
        /// <summary>
        /// Both registry roots are searched by GetKeyValueFromRegistry and SetKeyValueFromRegistry:
        /// the plain path first, then the Wow6432Node path.
        /// </summary>
        internal const string ROOT_KEY = @"SOFTWARE\DalneNo\";
        internal const string ROOT_KEY64 = @"SOFTWARE\Wow6432Node\DalneNo\";
        internal const string INTALLER_SERVICE_OPTIONS = @"InstallerService\Options";
        internal const string DCS_INSTALL = @"DCS\Install";
        internal const string RDC_SECRET = @"RdcSecret";
        internal const string RDC_CERT = @"RdcCertificate";
        internal const string REST_URL = @"RestUrl";
        internal const string LOCATION = @"Location";

        /// <summary>
        /// Case-insensitive property matching, used by GetFileList to read the file list response.
        /// </summary>
        private static readonly JsonSerializerOptions JSOptions =
            new()
            {
                PropertyNameCaseInsensitive = true
            };

        /// <summary>
        /// Read once from the registry by GetBaseUri. If the configured URL is not absolute, the
        /// exception escapes the static initializer, and every later use of the class fails with a
        /// TypeInitializationException.
        /// </summary>
        public static readonly Uri BaseUri = GetBaseUri();
        internal const string CENTRAL_DCS_URL = "CentralDCSUrl";
        public const string BeupdateSnapshotPrefix = "beupdate-";
        public const string EmptyQueryResult = "___SQl query result is empty___";
        public const string ErrorQueryResult = "___Error: ";
        /// <summary>
        /// Relative path. It relies on BaseUri ending in "/".
        /// </summary>
        public const string FileListMethodUrl = "api/v1/files/list";

        /// <summary>
        /// Forwards unchanged to AESEncryption.Decrypt.
        /// </summary>
        public static string Decrypt(string what, string pass, bool allowNonPrefixedDecryption)
        {
            return AESEncryption.Decrypt(what, pass, allowNonPrefixedDecryption);
        }

        /// <summary>
        /// Authenticates on every call. The token is fixed into the client's default Authorization
        /// header when the client is built and is not refreshed afterwards.
        /// </summary>
        public static ITusClient BuildTusClient()
        {
            var accessToken = Authenticate(BaseUri);
            var tusClient = TusBuild
                .DefaultTusClientBuild(new Uri($"{BaseUri}api/v1/files/tus"))
                .Configure((options, httpClientBuilder) =>
                {
                    httpClientBuilder.ConfigureHttpClient(httpClient =>
                    {
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    });

                    options.GetChunkUploadSize = (client, context) => 1024;//1024 bytes (1 KB) - default chunk uploads size

                    // Matches the key that UploadFile uses for the file name in its metadata.
                    options.FileNameMetadataName = FileNameMetadata;
                })
                .Build();
            return tusClient;
        }

        /// <summary>
        /// Returns null when the source file does not exist. Otherwise it creates the upload on the
        /// server, streams the whole file, and returns the upload URL.
        /// </summary>
        public static Uri UploadFile(ITusClient tusClient, string sourceFilePath, string destinationFolder = "")
        {
            // Check if the source file exists
            if (File.Exists(sourceFilePath))
            {
                // Get the file name from the source file path
                string fileName = Path.GetFileName(sourceFilePath);

                // Get the file information
                var fileInfo = new FileInfo(sourceFilePath);

                // Create the metadata with the original file name
                var metadata = new MetadataCollection
                {
                    [FileNameMetadata] = fileName,
                    [DestinationFolder] = destinationFolder
                };

                // Create an instance of the TusRequestOption to configure the request
                var requestOption = new TusRequestOption();

                // Upload needs the URL returned by Create, so the two calls must run in this
                // order.
                try
                {
                    // Make a synchronous call to the tusClient.Create method using Task.Run and wait for the result
                    var fileUrl = Task.Run(() => tusClient.Create(fileInfo, metadata, requestOption)).GetAwaiter().GetResult();

                    #region using streaming
                    //upload whole file with streaming
                    var uploadOpt = new TusRequestOption()
                    {
                        UploadWithStreaming = true,
                    };

                    if (Task.Run(() => tusClient.Upload(fileUrl, fileInfo, null, uploadOpt)).GetAwaiter().GetResult())
                    {
                        return fileUrl;
                    }
                    #endregion

                    // This throw is caught by the catch just below and wrapped again. A failed
                    // upload therefore surfaces as "File x upload internal error: File x upload
                    // error", with the first exception as the inner exception.
                    throw new ApplicationException($"File {fileName} upload error");
                }
                catch (Exception ex)
                {
                    throw new ApplicationException($"File {fileName} upload internal error: {ex.Message}", ex);
                }
                finally
                {
                    // The source file is deleted whatever the outcome, including a failed upload:
                    // the caller uploads a copy made for it and keeps its own file.
                    try
                    {
                        //remove the file
                        File.Delete(sourceFilePath);
                    }
                    catch { }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the flag reported by the tus client. Any exception is rethrown as an
        /// ApplicationException that names the URL.
        /// </summary>
        public static bool DeleteTusFile(ITusClient tusClient, Uri fileUrl)
        {
            try
            {
                var resFlag = Task.Run(() => tusClient.DeleteFile(fileUrl)).GetAwaiter().GetResult();
                return resFlag;
            }
            catch (Exception ex)
            {
                throw new ApplicationException($"File {fileUrl} delete internal error: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Obtains a bearer token from the register endpoint. If the stored secret is not prefixed
        /// with "AES", Decrypt returns it unchanged because allowNonPrefixedDecryption is false. A
        /// missing registry value gives an empty secret.
        /// </summary>
        public static string Authenticate(Uri uri)
        {
            var authUri = new Uri($"{uri}api/v1/auth/register");
            using var httpClient = new HttpClient();
            var secret = AESEncryption.Decrypt(
                    GetKeyValueFromRegistry(
                        DataMoverUtils.DCS_INSTALL,
                        DataMoverUtils.RDC_SECRET),
                   AESEncryption.RdcSecreyKey, allowNonPrefixedDecryption: false);
            string localhostFQDN = GetFullyQualifiedLocalhostName();

            // The key pair is derived from "fqdn-secret", so repeated calls on the same host with
            // the same secret produce the same public key.
            var keyPair = LoadCertificate(localhostFQDN + '-' + secret);
            // A new GUID each call. The hash and signature cover payload + "-" + secret, while the
            // request carries the payload, host name, hash, signature and public key in PEM form.
            var payload = Guid.NewGuid().ToString();
            var compoundPayload = payload + '-' + secret;
            var payloadHash = compoundPayload.CalculateHash(HashAlgorithmName.SHA256);
            var payloadSignature = compoundPayload.CreateRSASignature(keyPair);
            var keyString = keyPair.GetPublicKeyString();

            // Create the data to send in the request body
            var requestData = new RegistrationRequest(payload, localhostFQDN, payloadHash, payloadSignature, keyString);
            // Null properties are left out of the JSON body.
            var options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                PropertyNameCaseInsensitive = true,
            };
            string registrationRequestJson = JsonSerializer.Serialize(requestData, options);

            // Create the content to send in the request
            var content = new StringContent(registrationRequestJson, System.Text.Encoding.UTF8, "application/json");

            var responseContent = "";
            // GetResult rethrows the original exception, not an AggregateException. A non-success
            // status therefore reaches the caller as the plain Exception built here.
            Task.Run(async () =>
            {
                // Make a POST this request to the register endpoint
                var response = await httpClient.PostAsync(authUri, content);

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception($"error: {response.StatusCode}, {response.ReasonPhrase}");
                }

                responseContent = await response.Content.ReadAsStringAsync();
            }).GetAwaiter().GetResult();

            var registrationResponse = JsonSerializer.Deserialize<RegistrationResponse>(responseContent, options);
            // The null-conditional means a JSON body of "null" gives a null token instead of
            // throwing.
            return registrationResponse?.AccessToken;
        }

        /// <summary>
        /// Returns a new authenticated client on each call, which the caller owns and must dispose.
        /// It sends Connection: close and times out after 5 minutes.
        /// </summary>
        public static HttpClient GetHttpClient()
        {
            var accessToken = Authenticate(BaseUri);

            var httpClient = new HttpClient
            {
                DefaultRequestHeaders =
                {
                    Authorization = new AuthenticationHeaderValue("Bearer", accessToken),
                    ConnectionClose = true
                },
                Timeout = TimeSpan.FromMinutes(5)
            };
            return httpClient;
        }

        /// <summary>
        /// Sends GET to BaseUri + FileListMethodUrl and returns the Files collection of the
        /// response.
        /// </summary>
        public static IReadOnlyCollection<FileInformation> GetFileList(HttpClient httpClient)
        {
            var response =
                Task.Run(() => httpClient.GetStringAsync(new Uri($"{BaseUri}{FileListMethodUrl}"))).GetAwaiter()
                    .GetResult();
            return JsonSerializer.Deserialize<FileListResponse>(response, JSOptions).Files;
        }

        /// <summary>
        /// Only exceptions from sending the request reach the caller. The response status is not
        /// checked.
        /// </summary>
        public static void DeleteFile(HttpClient httpClient, string fileId)
        {
            Task.Run(() => httpClient.DeleteAsync(new Uri($"{BaseUri}api/v1/files/{fileId}"))).GetAwaiter()
                .GetResult();
        }

        /// <summary>
        /// Does nothing when folderPath is empty or missing. Otherwise it signs in, fetches the
        /// package list, and saves each entry whose Id equals packageId into the folder. The client
        /// uses a 1-hour timeout.
        /// </summary>
        public static void DownalodPackage(int packageId, string folderPath)
        {
            if (!string.IsNullOrEmpty(folderPath) && new DirectoryInfo(folderPath).Exists)
            {
                var directory = new DirectoryInfo(folderPath);

                Console.WriteLine("Get package list");

                using var webClient = new HttpClient();

                webClient.Timeout = new TimeSpan(1, 0, 0);

                var accessToken = Authenticate(BaseUri);

                webClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

                var response =
                    Task.Run(() => webClient.GetStringAsync(new Uri($"{BaseUri}api/v1/files/packages")))
                    .GetAwaiter()
                    .GetResult();
                Console.WriteLine("Packages list is: " + response);

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                };

                var packages = JsonSerializer.Deserialize<PackageListResponse>(response, options);

                if (packages?.Packages != null)
                {
                    foreach (var pac in packages.Packages
                                                    .Where(p => p.Id == packageId)
                                                    .ToArray())
                    {
                        Console.WriteLine($"Package {pac.Id} downloading...");
                        Task.Run(async () =>
                        {
                            using var response = await webClient.GetAsync(new Uri($"{BaseUri}api/v1/files/packages/{pac.Id}"));
                            // Only responses whose Content-Disposition type is "attachment" are
                            // saved. Any other response ends this package quietly.
                            if (!string.Equals(response?.Content?.Headers?.ContentDisposition?.DispositionType, "attachment", StringComparison.OrdinalIgnoreCase))
                            {
                                return; //file not found
                            }

                            using var stream = await response.Content.ReadAsStreamAsync();
                            // The server's file name has its quotes trimmed and its directory
                            // parts removed. An empty name, ".", or ".." falls back to the package
                            // id.
                            var fileName = Path.GetFileName(response?.Content?.Headers?.ContentDisposition?.FileName?.Trim('"'));
                            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
                            {
                                fileName = pac.Id.ToString();
                            }

                            var filePath = Path.GetFullPath(Path.Combine(directory.FullName, fileName));
                            // The resolved path must sit directly in the target folder. For
                            // example, "pkg.zip" in C:\out resolves to C:\out\pkg.zip and is kept,
                            // while any other result is replaced by the package id as the name.
                            if (!string.Equals(
                                    Path.TrimEndingDirectorySeparator(Path.GetDirectoryName(filePath) ?? string.Empty),
                                    Path.TrimEndingDirectorySeparator(directory.FullName),
                                    StringComparison.OrdinalIgnoreCase))
                            {
                                filePath = Path.Combine(directory.FullName, pac.Id.ToString());
                            }

                            // FileMode.Create overwrites a file that already exists with the same
                            // name.
                            using (var outputFileStream = new FileStream(filePath, FileMode.Create))
                            {
                                await stream.CopyToAsync(outputFileStream);
                            }

                            Console.WriteLine($"Package {pac.Id} saved at {filePath}");
                        }).GetAwaiter().GetResult();
                    }
                }
            }
        }

        /// <summary>
        /// Reads from HKEY_LOCAL_MACHINE, trying the plain root first and then the Wow6432Node
        /// root. A missing key or value gives an empty string, and non-string values come back as
        /// their ToString text.
        /// </summary>
        public static string GetKeyValueFromRegistry(string key, string valueName)
        {
            var regKey = Registry.LocalMachine.OpenSubKey(string.Concat(ROOT_KEY, key));
            var wowregkey = Registry.LocalMachine.OpenSubKey(string.Concat(ROOT_KEY64, key));
            var val = (regKey?.GetValue(valueName)) ?? wowregkey?.GetValue(valueName);
            return val?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Writes only to the first key that already exists, preferring the plain root. Keys are
        /// never created, and any exception gives false.
        /// </summary>
        public static bool SetKeyValueFromRegistry(string key, string valueName, string value)
        {
            try
            {
                var regKey = Registry.LocalMachine.OpenSubKey(ROOT_KEY + key, true);
                var wowregkey = Registry.LocalMachine.OpenSubKey(ROOT_KEY64 + key, true);

                if (regKey != null)
                {
                    regKey.SetValue(valueName, value);
                    return true;
                }
                else if (wowregkey != null)
                {
                    wowregkey.SetValue(valueName, value);
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        public static Uri GetBaseUri()
        {
            string url = "https://localhost:7127";
            try
            {
                url = GetKeyValueFromRegistry(INTALLER_SERVICE_OPTIONS, CENTRAL_DCS_URL);

                if (string.IsNullOrEmpty(url))
                {
                    url = GetKeyValueFromRegistry(DCS_INSTALL, REST_URL);
                }
            }
            catch { }

            // The URL is normalised to end with exactly one slash because callers build paths as
            // $"{BaseUri}api/...".
            url = !string.IsNullOrEmpty(url)
                ? url.TrimEnd('/') + "/"
                : "https://localhost:7127/";

            if (!Uri.TryCreate(url, UriKind.Absolute, out var validUri))
            {
                throw new ApplicationException("Wrong URL: " + url);
            }

            return validUri;
        }

        /// <summary>
        /// Joins the host name and domain, so "pc01" and "corp.local" give "pc01.corp.local". With
        /// no domain it returns the bare host name, and it falls back to the machine name if the
        /// query fails.
        /// </summary>
        public static string GetFullyQualifiedLocalhostName()
        {
            try
            {
                var ipProperties = IPGlobalProperties.GetIPGlobalProperties();
                return string.IsNullOrWhiteSpace(ipProperties.DomainName) ? ipProperties.HostName : $"{ipProperties.HostName}.{ipProperties.DomainName}";
            }
            catch (NetworkInformationException)
            {
                return Environment.MachineName;
            }
        }

        /// <summary>
        /// Generates a key pair rather than reading one. The SHA-256 hash of the input seeds a
        /// SHA256PRNG created without auto-seeding, so equal input strings yield the same 2048-bit
        /// RSA pair.
        /// </summary>
        public static AsymmetricCipherKeyPair LoadCertificate(string secret)
        {
            // Calculate SHA-256 hash of the input string
            var hashBytes = secret.CalculateHashBytes(HashAlgorithmName.SHA256);

            // Initialize a secure random number generator with the hash bytes as the seed
            var secureRandom = SecureRandom.GetInstance("SHA256PRNG", false);
            // Seeding has to happen before Init and GenerateKeyPair draw from the generator.
            secureRandom.SetSeed(hashBytes);

            // Generate an RSA key pair using the secure random number generator and 2048-bit key size
            var keyPairGenerator = new RsaKeyPairGenerator();
            keyPairGenerator.Init(new KeyGenerationParameters(secureRandom, 2048));
            AsymmetricCipherKeyPair keyPair = keyPairGenerator.GenerateKeyPair();

            return keyPair;
        }

        /// <summary>
        /// Writes the public key as PEM, then strips every "\r" and the trailing line break. The
        /// result has "\n"-separated lines and no final newline.
        /// </summary>
        public static string GetPublicKeyString(this AsymmetricCipherKeyPair keyPair)
        {
            using var sw = new StringWriter();
            var pw = new PemWriter(sw);
            var publicKey = (RsaKeyParameters)keyPair.Public;
            pw.WriteObject(publicKey);

            // flush and get the generated public key string
            pw.Writer.Flush();
            var keyString = sw.ToString();
            return keyString
                .TrimEnd('\r', '\n')
                .Replace("\r", string.Empty);
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        public static void CreateDirectoryIfNotExists(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
        /// <summary>
        /// Empty when the Location value is missing from the registry.
        /// </summary>
        public static string GetDataCollectionFolderPath()
        {
            return GetKeyValueFromRegistry(DCS_INSTALL, LOCATION);
        }
        /// <summary>
        /// Deletes the directory's files, then its subfolders recursively, and leaves the directory
        /// itself. The first failing delete throws and stops the loop partway.
        /// </summary>
        private static void EmptyDirectory(string directoryName)
        {
            var di = new DirectoryInfo(directoryName);
            var files = di.GetFiles();
            foreach (var file in files)
            {
                file.Delete();
            }

            var dirs = di.GetDirectories();
            foreach (var dir in dirs)
            {
                dir.Delete(true);
            }
        }
    }
}
