using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace JalveVo
{
	/// <summary>
	/// Manages collecting data from JalveVo appliances.
	/// </summary>
	partial class BackupDataCollector
	{
		HttpClient _client;
		JavaScriptSerializer _serializer;

		Dictionary<string, BackupJob> _backupJobs;
		DateTime _latestCompletionDate;

		/// <summary>
		/// Start time of the job step.
		/// </summary>
		public long StartTime { get; set; }

		/// <summary>
		/// End time of the job step.
		/// </summary>
		public long EndTime { get; set; }

		/// <summary>
		/// The current version of the data collector.
		/// </summary>
		public string Version { get; set; }

		Dictionary<string, Client> _clients;
		string incLevelName;
		string contLevelName;

		/// <summary>
		/// Initializes a new instance of the <see cref="BackupDataCollector"/> class.
		/// </summary>
		public BackupDataCollector()
		{
			_backupJobs = new Dictionary<string, BackupJob> ();
			// Starts at the earliest possible date so any real completion date compares as later.
			_latestCompletionDate = DateTime.MinValue.ToUniversalTime ();
			_clients = new Dictionary<string, Client> ();
			incLevelName = "incremental";
			contLevelName = "continuous";

			_serializer = new JavaScriptSerializer ();
			// Lifts the serializer's default length cap so large JSON responses can be
			// deserialized.
			_serializer.MaxJsonLength = int.MaxValue;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BackupDataCollector"/> class.
		/// </summary>
		/// <param name="serverName">
		/// The name of the server / appliance to connect to.
		/// </param>
		/// <param name="userName">
		/// The user name to use when connecting to the server / appliance.
		/// </param>
		/// <param name="password">
		/// The password to use when connecting to the server / appliance.
		/// </param>
		/// <param name="apiUrl">
		/// The base address of the JalveVo API.
		/// </param>
		public BackupDataCollector(string serverName, string userName, string password, string apiUrl)
		{
			_backupJobs = new Dictionary<string, BackupJob> ();
			_latestCompletionDate = DateTime.MinValue.ToUniversalTime ();
			_clients = new Dictionary<string, Client> ();
			incLevelName = "incremental";
			contLevelName = "continuous";

			// Sets the protocol process-wide, affecting every other connection made through
			// ServicePointManager, and must run before the first request.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			_client = new HttpClient ();
			_client.BaseAddress = new Uri (apiUrl);

			_serializer = new JavaScriptSerializer ();
			_serializer.MaxJsonLength = int.MaxValue;

			// Create a credential from the user name and password, and add that to the Authorization
			// header.
			byte[] credentials = Encoding.ASCII.GetBytes (string.Format ("{0}:{1}", userName, password));
			_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue ("Basic", Convert.ToBase64String (credentials));
			_client.DefaultRequestHeaders.Accept.Add (new MediaTypeWithQualityHeaderValue ("application/json"));

			// Test that our credentials work by asking for the list of appliances, without doing
			// anything with the result.
			string appliances = "/api/v1/appliances";
			using (Task<HttpResponseMessage> responseTask = _client.GetAsync (appliances))
			{
				// The constructor cannot be async, so it blocks until the credential check
				// completes; a failed sign-in surfaces as an exception from construction.
				responseTask.Wait ();
				using (Task<string> readTask = responseTask.Result.Content.ReadAsStringAsync ())
				{
					readTask.Wait ();
					string result = readTask.Result;
					if (responseTask.Result.IsSuccessStatusCode)
					{
						return;
					}
					else if (!string.IsNullOrWhiteSpace (result))
					{
						dynamic tmp = _serializer.DeserializeObject (result);
						if (tmp.ContainsKey ("error"))
						{
							// A JSON error object carries its details under "error"; the thrown
							// text joins its "type" and "message" fields as "type: message".
							throw new ApplicationException (string.Format ("{0}: {1}", tmp ["error"] ["type"], tmp ["error"] ["message"]));
						}
						// Without an "error" key the body is expected to hold a top-level
						// "Message" field, which becomes the exception text.
						throw new ApplicationException (tmp ["Message"]);
					}
					// Reached when the failed response has an empty or whitespace body, so the
					// response's own string form is the only detail to report.
					throw new ApplicationException (responseTask.Result.ToString ());
				}
			}
		}

		/// <summary>
		/// Collects customer data and converts it to import objects.
		/// </summary>
		/// <param name="customers">
		/// The JSON customer data to convert.
		/// </param>
		/// <param name="result">
		/// Recieves the converted customer data.
		/// </param>
		void CollectCustomers(dynamic customers, ref List<Customer> result)
		{
			foreach (dynamic customer in customers)
			{
				// Convert.ToInt32 throws when "Id" is missing or not numeric, which stops the rest
				// of the list from being converted.
				Customer newCustomer = new Customer
				{
					Id = Convert.ToInt32 (customer ["Id"]),
					Name = customer ["Name"]
				};
				result.Add (newCustomer);
			}
		}
	}
}
