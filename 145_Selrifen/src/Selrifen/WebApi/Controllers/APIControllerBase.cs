using AppServerReference;
using Microsoft.AspNetCore.Mvc;
using Selrifen.WebApi.Services;

namespace Selrifen.WebApi.Controllers
{
    /// <summary>
    /// Base of the /api controllers: the product user's SID the request carries, and a new application
    /// server client per call.
    /// </summary>
    public abstract class APIControllerBase : ControllerBase
    {
        /// <summary>Request header carrying the SID of the product user the call is made for.</summary>
        public const string ProductUserSIDHeader = "ProductUserSID";

        protected string? ProductUserSIDValue => Request.Headers[ProductUserSIDHeader].FirstOrDefault();

        /// <summary>A new client, closed when the request ends (the server serves a limited number of sessions at a time).</summary>
        protected ServerClient CreateAppServerClient()
        {
            var client = AppServerClient.Create(ServerClient.EndpointConfiguration.NetTcpBinding_Server);
            HttpContext.Response.RegisterForDispose(client);
            return client;
        }

        protected void LogWarning(string source, string message) =>
            Serilog.Log.Warning("{Source}: {Message}", source, message);
    }
}
