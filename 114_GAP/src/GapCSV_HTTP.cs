/*
 * Downloads a delimited file over HTTP(S) into a temporary file and parses it into backup records
 * using the header and row logic inherited from GapFileUtils. Extract and TestConnection both go
 * through ExistHttpAsync, which validates the properties, builds an HttpClient with optional
 * credentials and checks the response status; only Extract copies the body to disk and reads it
 * back with ReadDataFile. The temp file path is kept in _fileToWriteTo from the download until
 * DeleteTempFile, so one instance should run one extraction at a time. Async work is waited on
 * synchronously, so failures arrive as AggregateException and are flattened into one message.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Gap.Dto;
using Gap.ProductManager.Utils;
using GAP;

namespace Gap
{
    public class GapCSV_HTTP : GapFileUtils, IGapPlugin
    {
        public GapServerProperties Properties { get; set; }
        public List<BackupDataGapDto> DataLoaded { get; set; }
        public string ProductDescription { get; set; }

        /// <summary>
        /// Path of the temp file created by the latest ExistHttpAsync call; DeleteTempFile removes
        /// it after parsing.
        /// </summary>
        private string _fileToWriteTo;

        public GapCSV_HTTP(GapServerProperties properties, string productDescription)
        {
            Properties = properties;
            // FilePath is overwritten with FileURL so that validation and download, which read
            // FilePath, work on the URL; the caller's properties object is changed as well.
            Properties.FilePath = properties.FileURL;
            ProductDescription = productDescription;
            // The separator's description text must be exactly one character, because char.Parse
            // throws FormatException otherwise and construction fails.
            Separator = char.Parse(properties.Separator.GetDescription());
        }

        public void Extract()
        {
            Logger.LogDomInfo($"Extracting data from {ProductDescription}... ");
            Logger.LogDomInfo($"File path: {Properties.FilePath}");

            try
            {
                var fileTask = ExistHttpAsync();
                // Wait blocks until the download finishes; an exception inside the task surfaces
                // here wrapped in an AggregateException, which the catch below unwraps.
                fileTask.Wait();
                var file = fileTask.Result;

                // ReadDataFile may rewind the stream after reading the first line, which works
                // because the reader is over a seekable local file.
                DataLoaded = ReadDataFile(file, Properties);
                // The reader is closed before deletion so no open handle keeps the file; these two
                // lines run only when parsing succeeds.
                file.Dispose();
                DeleteTempFile();
            }
            catch (Exception ex)
            {
                // An AggregateException from Wait is turned into the messages of its nested
                // exceptions; any other exception gives just its own message.
                var errorMessage = $"{ProductDescription}: Failed extracting data. {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";
                Logger.LogError(errorMessage);
                throw new CollectBackupException(errorMessage);
            }
        }

        public void TestConnection()
        {
            Logger.LogDomInfo($"Testing connection {ProductDescription}... ");

            try
            {
                // Passing true makes ExistHttpAsync check access and status only, without copying
                // the body or opening a reader.
                ExistHttpAsync(true).Wait();
            }
            catch (Exception ex)
            {
                var errorMessage = $"{ProductDescription}: Failed to open connection. {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";
                Logger.LogError(errorMessage);
                throw new TestConnectionException(errorMessage);
            }
        }

        public bool ValidateServerProperties(ref string error, bool isTestConn)
        {
            // Checks run in order and the first failure wins: a user name without a password, then
            // a missing path, then a path that is not well formed as written.
            if (!string.IsNullOrEmpty(Properties.UserName) && string.IsNullOrEmpty(Properties.Password))
            {
                error = string.Format("You must provide the {0}.", "password");
                return false;
            }

            if (string.IsNullOrEmpty(Properties.FilePath))
            {
                error = string.Format("You must provide the {0}.", "file path");
                return false;
            }

            // new Uri throws UriFormatException for a relative or invalid string instead of
            // returning false, so that case leaves as an exception that reaches Extract or
            // TestConnection through the task.
            var uriResult = new Uri(Properties.FilePath);
            if (!uriResult.IsWellFormedOriginalString())
            {
                error = string.Format("File path is not well formed.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validate if URI exist
        /// </summary>
        /// <returns>Stream of content</returns>
        private async Task<StreamReader> ExistHttpAsync(bool testConn = false)
        {
            Logger.LogDomInfo($"Accessing {ProductDescription}");

            var error = "";
            if (ValidateServerProperties(ref error, testConn))
            {
                // Adds TLS 1.2 to the process-wide ServicePointManager protocols without removing
                // the others already enabled.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                HttpClient httpClient;

                // With a user name, credentials go out two ways: a Negotiate entry in a
                // CredentialCache for the handler, and a preset Basic Authorization header on
                // every request.
                if (!string.IsNullOrEmpty(Properties.UserName) || !string.IsNullOrEmpty(Properties.UserName))
                {
                    // Basic credentials are user:password in ASCII then Base64; e.g. user "a" and
                    // password "b" give "a:b", encoded as "YTpi".
                    var auth = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{Properties.UserName}:{Properties.Password}"));

                    var credentialCache = new CredentialCache();
                    credentialCache.Add(new Uri(Properties.FilePath), "Negotiate", new NetworkCredential(Properties.UserName, Properties.Password));

                    httpClient = new HttpClient(new HttpClientHandler()
                    {
                        Credentials = credentialCache,
                        PreAuthenticate = true
                    });
                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", auth);
                }
                else
                {
                    httpClient = new HttpClient();
                }

                // TryParseAdd adds the browser-style User-Agent without throwing if the value
                // fails to parse.
                httpClient.DefaultRequestHeaders.UserAgent.TryParseAdd("Mozilla/5.0 (Windows NT 6.1; WOW64; rv:25.0) Gecko/20100101 Firefox/25.0");

                try
                {
                    // GetTempFileName creates an empty file on disk at once, also in test mode
                    // where nothing is written to it.
                    _fileToWriteTo = System.IO.Path.GetTempFileName();

                    // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                    // to disk rather than buffered in memory first.
                    using (HttpResponseMessage response = await httpClient.GetAsync(Properties.FilePath, HttpCompletionOption.ResponseHeadersRead))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            // A non-success status throws here and is reworded by the general
                            // catch below with ProductDescription in front.
                            throw new Exception($"Error accesing the http file. Status code {response.StatusCode}");
                        }

                        if (!testConn)
                        {
                            using (Stream streamToReadFrom = await response.Content.ReadAsStreamAsync())
                            {
                                using (Stream streamToWriteTo = File.Open(_fileToWriteTo, FileMode.Create))
                                {
                                    await streamToReadFrom.CopyToAsync(streamToWriteTo);
                                }
                            }
                        }
                    }

                    StreamReader file = null;

                    if (!testConn)
                    {
                        // The reader is opened on the temp file only after the write stream is
                        // closed, so it sees the complete content.
                        file = new StreamReader(_fileToWriteTo);
                    }

                    // In test mode file is null; Task.FromResult wraps an already known value, so
                    // this await completes at once.
                    return await Task.FromResult(file);
                }
                catch (WebException ex)
                {
                    // A 404 carried by the WebException gets its own message; other web errors
                    // share a generic one.
                    if (ex.Response is HttpWebResponse && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound)
                    {
                        error = $"File does not exist. {ex.Message}";
                        Logger.LogError(error);
                        throw new Exception(error);
                    }
                    else
                    {
                        error = $"Error in Http response. {ex.Message}";
                        Logger.LogError(error);
                        throw new Exception(error);
                    }
                }
                catch (Exception ex)
                {
                    error = $"{ProductDescription}: Failed accesing file. {ex.Message}";
                    Logger.LogError(error);
                    throw new Exception(error);
                }
            }
            else
            {
                // Validation failures are logged and thrown here, outside the try above, so they
                // keep this message without the ProductDescription prefix.
                var errorMessage = $"Server properties: {error}";
                Logger.LogError(errorMessage);
                throw new Exception(errorMessage);
            }
        }

        private void DeleteTempFile()
        {
            // Deletion failures, such as a locked file, are logged as warnings and not thrown, so
            // a parsed extraction is not reported as failed.
            if (!string.IsNullOrEmpty(_fileToWriteTo) && File.Exists(_fileToWriteTo))
            {
                try
                {
                    System.IO.File.Delete(_fileToWriteTo);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"Error deleting temp file. {ex.Message}");
                }
            }
        }

        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var sb = new StringBuilder();

            // Flatten collapses nested AggregateExceptions, then each inner exception's
            // InnerException chain is walked so every nonempty message is on its own line; e.g.
            // Exception "A" with inner Exception "B" yields "A" and "B" on two lines.
            foreach (var exx in aggEx.Flatten().InnerExceptions)
            {
                var ex = exx;
                do
                {
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        sb.AppendLine(ex.Message);
                    }
                    ex = ex.InnerException;
                }
                while (ex != null);
            }

            return sb.ToString();
        }
    }
}
