/*
 * Downloads a delimited data file over HTTP(S) and turns it into a dictionary of client records
 * keyed by string. TestConnection and CollectCmdbClients both go through ExistHttpAsync, which
 * validates the properties, builds an HttpClient (with credentials when a user name is given) and
 * requests the URL. In test mode only the response status is checked. Otherwise the body is copied
 * to a temp file, and a reader over that file is parsed by ReadDataFile and MapCmdbClientCsvDtos.
 * The _fileToWriteTo field links the download to DeleteTempFile, and each public entry point
 * rewraps failures in its own exception type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using System.Text;
using System.Threading.Tasks;
using Cmdb;
using Cmdb.Utils;
using System.Data;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Constants = Cmdb.Helpers.Constants;
using Cmdb.Helpers;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;

namespace Gap
{
    public class CmdbCsvHttpHandler : CmdbFileBaseUtils
    {
        private String _fileToWriteTo;
        public CmdbServerProperties Properties { get; set; }
        public String ProductDescription { get; set; }

        public CmdbCsvHttpHandler(CmdbServerProperties properties, String productDescription)
		{
			this.Properties = properties;
			this.ProductDescription = productDescription;
			// The separator's description text is parsed as one character; Char.Parse throws
			// unless that text is exactly one character long.
			Separator = Char.Parse(properties.Separator.GetDescription());
			InitZonesCollections();
		}

		public void TestConnection()
		{
			Logger.LogDomInfo($"Testing connection {ProductDescription}... ");
			try
			{
				// Wait blocks until the request finishes, and faults from the async method arrive
				// wrapped in an AggregateException, which the catch unpacks into a readable
				// message.
				ExistHttpAsync(true).Wait();
			}
			catch (Exception ex)
			{
				var error = $"{ProductDescription}: Failed to open connection. {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";
				Selrifen.ManagedAPI.Logger.LogError(error);
				throw new Selrifen.ManagedAPI.TestConnectionException(error);
			}
		}


		public bool ValidateServerProperties(ref string error)
		{
			// A user name without a password is rejected, but a password alone passes; an empty
			// user name leads to an anonymous client in ExistHttpAsync.
			if (!String.IsNullOrEmpty(Properties.UserName) && String.IsNullOrEmpty(Properties.Password))
			{ error = $"You must provide the {"password"}."; return false; }

			if(String.IsNullOrEmpty(Properties.FileURL))
			{ error = $"You must provide the {"file URL"}."; return false; }

			// The Uri constructor throws for a string it cannot parse as an absolute URI, and that
			// exception leaves the method instead of setting error.
			Uri URI = new Uri(Properties.FileURL);
			if (!URI.IsWellFormedOriginalString())
			{ error = $"File URL is not well formed."; return false; }

			return true;
		}

		public IDictionary<String, Selrifen.ManagedAPI.CmdbClient> CollectCmdbClients()
		{
			Logger.LogDomInfo($"Extracting data from {ProductDescription}... ");
			Logger.LogDomInfo($"File path: {Properties.FileURL}");
			

            IDictionary<String, Selrifen.ManagedAPI.CmdbClient> result = new Dictionary<string, Selrifen.ManagedAPI.CmdbClient>();
			try
			{

				// The whole body is written to a temp file before parsing starts; the returned
				// reader reads from that file, not from the network.
				Task<StreamReader> streamReader = ExistHttpAsync(false);
				streamReader.Wait();

				StreamReader fileReader = streamReader.Result;
				List<Cmdb.Dto.CmdbClientCsvDto> cmdbClientCsvDtoList = ReadDataFile(fileReader, Properties);
				result = MapCmdbClientCsvDtos(cmdbClientCsvDtoList);


				// The reader is disposed before DeleteTempFile because an open handle makes
				// File.Delete fail, which would only be logged as a warning and leave the file
				// behind.
				fileReader.Dispose();
				DeleteTempFile();
			}
			catch (Exception ex)
			{
				var error = $"{ProductDescription}: Failed extracting data. {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";
				Logger.LogError(error);
				throw new Selrifen.ManagedAPI.CollectBackupException(error);
			}
			return result;
		}


		/// <summary>
		/// With testConn true the reader returned is null and no body is read; with false the body
		/// is saved to _fileToWriteTo and a reader over it is returned.
		/// </summary>
		private async Task<StreamReader> ExistHttpAsync(bool testConn)
		{
			Logger.LogDomInfo($"Accessing {ProductDescription}");

			string error = "";
			if (ValidateServerProperties(ref error))
			{
				// Tls12 is OR-ed into the process-wide setting, so protocols already enabled stay
				// on and the change applies to later connections throughout the process.
				System.Net.ServicePointManager.SecurityProtocol |=
	SecurityProtocolType.Tls12;

                HttpClient client;
				if (!String.IsNullOrEmpty(Properties.UserName) || !String.IsNullOrEmpty(Properties.UserName))
				{
					// Credentials go out two ways: a Basic header on every request, and a
					// Negotiate entry in the credential cache for servers that challenge with that
					// scheme.
					string authInfo = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{Properties.UserName}:{Properties.Password}"));

					CredentialCache cache = new CredentialCache();
					cache.Add(new Uri(Properties.FileURL), "Negotiate", new System.Net.NetworkCredential(Properties.UserName, Properties.Password));
					client = new HttpClient(new HttpClientHandler { Credentials = cache, PreAuthenticate = true });
					client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authInfo);
				}
                else
                {
					client = new HttpClient();
				}

				client.DefaultRequestHeaders.UserAgent.TryParseAdd("Mozilla/5.0 (Windows NT 6.1; WOW64; rv:25.0) Gecko/20100101 Firefox/25.0");
				
				try
				{
					// GetTempFileName creates an empty file on disk even in test mode; the path is
					// kept in the field so DeleteTempFile can remove it.
					_fileToWriteTo = System.IO.Path.GetTempFileName();

					// ResponseHeadersRead returns once the headers arrive, so the status is
					// checked first and the body is then streamed to disk without being buffered
					// in memory.
					using (HttpResponseMessage response = await client.GetAsync(Properties.FileURL, HttpCompletionOption.ResponseHeadersRead))
					{
						if (!response.IsSuccessStatusCode)
						{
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
						

					StreamReader strReader = null;
					if (!testConn) { strReader = new StreamReader(_fileToWriteTo); }

                    return await Task.FromResult(strReader);

				}
				catch (WebException ex1)
				{
					if (((HttpWebResponse)ex1.Response).StatusCode == HttpStatusCode.NotFound)
					{
						error = $"File does not exist. {ex1.Message}";
					}
					else
					{
						error = $"Error in Http response. {ex1.Message}";
					}
					Logger.LogError(error);
					throw new Exception(error);
				}
				catch (Exception ex2)
				{
					// This also catches the non-success status exception thrown above; only the
					// message is kept, not the original exception as an inner one.
					error = $"{ProductDescription}: Failed accesing file. {ex2.Message}";
					Logger.LogError(error);
					throw new Exception(error);
				}
			}
			else
			{
				// Validation failures are raised here, so both callers report missing URL or
				// password through their own exception types.
				error = $"Server properties: {error}";
				Logger.LogError(error);
				throw new Exception(error);
			}
			
		}


		private void DeleteTempFile()
		{
				// The field is empty when no request got as far as creating a temp file, and then
				// nothing is deleted.
				if (!String.IsNullOrEmpty(_fileToWriteTo))
				{
					try
					{
						File.Delete(_fileToWriteTo);
					}
					catch (Exception ex1) { Logger.LogDomWarn($"Error deleting temp file. {ex1.Message}"); }
				}
		}


		/// <summary>
		/// Flatten merges nested aggregates, then each exception's InnerException chain is walked
		/// with one line per non-empty message; an aggregate holding "A" whose inner is "B" gives
		/// "A" and "B" on separate lines.
		/// </summary>
		private string GetAggregateExceptionMessage(AggregateException aggEx)
		{
			StringBuilder sb = new StringBuilder();
			foreach (var ex in aggEx.Flatten().InnerExceptions)
			{
				var innerEx = ex;
				do
				{
					if (!string.IsNullOrEmpty(innerEx.Message))
					{
						sb.AppendLine(innerEx.Message);
					}
					innerEx = innerEx.InnerException;
				} while (innerEx != null);
			}

			return sb.ToString();
		}

	}
}
