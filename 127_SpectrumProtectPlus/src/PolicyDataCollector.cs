/*
 * Opens an authenticated session against a server's REST API when constructed with credentials. It
 * builds an HttpClient with a Basic authorization header and a JSON Accept header, posts to the
 * session endpoint synchronously, and keeps the returned session id. A failed login surfaces as an
 * ApplicationException built from the error body.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace SpectrumProtectPlus {
	partial class PolicyDataCollector {
		/// <summary>
		/// Stays null until a login succeeds; the parameterless constructor never sets it.
		/// </summary>
		string _sessionId = null;
		HttpClient _client = null;
		/// <summary>
		/// GetClients returns this same instance, so callers share and can change it.
		/// </summary>
		Dictionary<string, Selrifen.ManagedAPI.Client> _clients = new Dictionary<string, Selrifen.ManagedAPI.Client>();
		JavaScriptSerializer _serializer = null;

        public Dictionary<string, Selrifen.ManagedAPI.Client> GetClients()
        {
            return _clients;
        }
		public PolicyDataCollector() {
			_serializer = new JavaScriptSerializer();
			// Lifts the default JSON length cap so large responses can be deserialized.
			_serializer.MaxJsonLength = System.Int32.MaxValue;
		}

		public PolicyDataCollector(string serverName, string userName, string password) {
			// This changes the allowed TLS versions for every connection in the process, not just
			// this client.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

			_client = new HttpClient();
			_client.BaseAddress = new Uri("https://" + serverName);
			_serializer = new JavaScriptSerializer();
			_serializer.MaxJsonLength = Int32.MaxValue;
			// The credentials become the Basic header value; for example, user "a" with password
			// "b" gives "a:b", which encodes to "YTpi".
			var byteArray = Encoding.ASCII.GetBytes(String.Format("{0}:{1}", userName, password));
			_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
			_client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			// Blocks on the task with Wait, so the constructor returns only after the session
			// request finishes.
			using(var tskSession = _client.PostAsync("/api/endeavour/session", null)) {
				tskSession.Wait();
				using(var readTskSession = tskSession.Result.Content.ReadAsStringAsync()) {
					readTskSession.Wait();
					string sessionResponse = readTskSession.Result;
					// The body is read before the status check so it can be parsed either way; on
					// success it must hold a "sessionid" key.
					if(tskSession.Result.IsSuccessStatusCode) {
						dynamic sessionResult = _serializer.DeserializeObject(sessionResponse);
						_sessionId = sessionResult["sessionid"];
					} else if (!String.IsNullOrWhiteSpace(sessionResponse)) {
						dynamic dynSessionResult = _serializer.DeserializeObject(sessionResponse);
						if(dynSessionResult.ContainsKey("error")){
							throw new ApplicationException(String.Format("{0}: {1}", dynSessionResult["error"]["type"], dynSessionResult["error"]["message"]));
						} else {
							throw new ApplicationException(String.Format("{0}: {1}", dynSessionResult["id"], dynSessionResult["description"]));
						}
					} else {
						// An empty error body falls back to the response's string form.
						throw new ApplicationException(tskSession.Result.ToString());
					}
				}
			}
		}
    }
}
