/*
 * Keeps the HTTP client, JSON serializer and server name, user name and password fields for this
 * partial class, and turns a server's error text into an exception.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;

namespace SpectrumProtectPlus
{
    partial class OccupancyDataCollector
    {
        private HttpClient _client;
        private JavaScriptSerializer _serializer;

        private string _serverName;
        private string _userName;
        private string _password;

        /// <summary>
        /// Parses resultText as JSON and always throws an ApplicationException built from it; it
        /// never returns normally.
        /// </summary>
        private void ThrowException(string resultText)
        {
            dynamic result = _serializer.DeserializeObject(resultText);
            // A body with an "error" object gives "type: message"; any other body is read for
            // top-level "id" and "description" instead.
            if (result.ContainsKey("error"))
            {
                throw new ApplicationException(string.Format("{0}: {1}", result["error"]["type"], result["error"]["message"]));
            }
            else
            {
                throw new ApplicationException(string.Format("{0}: {1}", result["id"], result["description"]));
            }
        }
    }
}
