/*
 * Sets up a collector whose job, in-progress job and client dictionaries start empty and whose
 * latest completion date starts at the minimum value, in either constructor. The three-argument
 * constructor also prepares an HTTP client with Basic credentials and a JSON Accept header. It
 * then posts synchronously to the session endpoint and keeps the returned session id. Any failure
 * during that login is logged and rethrown as an ApplicationException.
 */
using System.Web.Script.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Selrifen.ManagedAPI;
using DbLinq.Factory;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace SpectrumProtectPlus
{
	partial class BackupDataCollector
	{
		private string _sessionId;
		private HttpClient _client;
		private JavaScriptSerializer _serializer;
		private Dictionary<string, BackupJob> _backupJobs;
		private DateTime _latestCompletionDate;
		private Dictionary<string, InProgressBackupJob> _inProgressBackupJobs;
		private Dictionary<string, Client> _clients;

		string defaultLevelName = "Unknown";

		public long StartTime { get; set; }

		public long EndTime { get; set; }

		public string Version { get; set; }

		/// <summary>
		/// Leaves _client and _sessionId null, so only the three-argument constructor produces a
		/// logged-in HTTP client.
		/// </summary>
		public BackupDataCollector()
		{
			_backupJobs = new Dictionary<string, BackupJob>();
			_latestCompletionDate = DateTime.MinValue.ToUniversalTime();
			_inProgressBackupJobs = new Dictionary<string, InProgressBackupJob>();
			_clients = new Dictionary<string, Client>();

			_serializer = new JavaScriptSerializer();
			// Raises the serializer's default length limit so large JSON responses can be
			// deserialized.
			_serializer.MaxJsonLength = Int32.MaxValue;
		}

		public BackupDataCollector(string serverName, string userName, string password)
		{
			_backupJobs = new Dictionary<string, BackupJob>();
			_latestCompletionDate = DateTime.MinValue.ToUniversalTime();
			_inProgressBackupJobs = new Dictionary<string, InProgressBackupJob>();
			_clients = new Dictionary<string, Client>();

			// ServicePointManager is static, so this protocol list applies to every connection in
			// the process, not just this client.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
				| SecurityProtocolType.Tls11
				| SecurityProtocolType.Tls12
				| SecurityProtocolType.Tls13;

			_client = new HttpClient();
			_client.BaseAddress = new Uri("https://" + serverName);
			_serializer = new JavaScriptSerializer();
			_serializer.MaxJsonLength = Int32.MaxValue;

			// Credentials are encoded as user:password in ASCII and then base64, and any non-ASCII
			// character becomes '?'.
			var byteArray = Encoding.ASCII.GetBytes(string.Format("{0}:{1}", userName, password));
			_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
			_client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

			try
			{
				using (var task = _client.PostAsync("/api/endeavour/session", null))
				{
					// Blocks until the POST completes, and any failure is caught by the handler
					// below.
					task.Wait();
					var response = task.Result;
					using (var jsonString = response.Content.ReadAsStringAsync())
					{
						jsonString.Wait();
						string sessionContent = jsonString.Result;

						if (response.IsSuccessStatusCode)
						{
							dynamic sessionInformation =
								_serializer.DeserializeObject(sessionContent);

							// A successful body without a sessionid key makes the dictionary
							// indexer throw, which the catch below converts.
							_sessionId = sessionInformation["sessionid"];
						}
						else if (!String.IsNullOrWhiteSpace(sessionContent))
						{
							Logger.LogInfo($"BackupDataCollector: Error in response: {sessionContent}.");
							Logger.LogDomError(sessionContent);
							dynamic errorContent = _serializer.DeserializeObject(sessionContent);
							// Error bodies take two shapes: a nested error object with type and
							// message, or flat id and description fields.
							if (errorContent.ContainsKey("error"))
							{
								throw new ApplicationException($"{errorContent["error"]["type"]}: {errorContent["error"]["message"]}");
							}
							else
							{
								throw new ApplicationException($"{errorContent["id"]}: {errorContent["description"]}");
							}
						}
						else
						{
							// An empty failure body falls back to the status code and reason, for
							// example "401: Unauthorized".
							throw new ApplicationException($"{(int)response.StatusCode}: {response.ReasonPhrase}");
						}
					}
				}
			}
			catch (Exception e)
			{
				Logger.LogDomError(string.Format("Failed to create connection {0}, Error: {1}", _client.BaseAddress, e.Message));
				// Only the message text is kept, so callers always see ApplicationException
				// whatever the original exception type.
				throw new ApplicationException(e.Message);
			}
		}
	}
}
