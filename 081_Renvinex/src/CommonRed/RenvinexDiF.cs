using System;
using System.Net;
using Common;
using Renvinex.RenvinexOdataService;

namespace Renvinex.CommonRed
{
    /// <summary>
    /// Makes the plugin's service clients: the OData client of a data center for a user and secret key.
    /// </summary>
    public sealed class RenvinexDiF
    {
        public static RenvinexDiF Instance { get; } = new RenvinexDiF();

        private RenvinexDiF() { }

        /// <summary>
        /// The client of the OData service at dataCenterUrl, answering the service's basic authentication challenge
        /// with the user name and secret key; without a logger, the plugin's log is used.
        /// </summary>
        public RenvinexApiClient GetOdataClient(string dataCenterUrl, string userName, string secretKey, ILogger logger)
        {
            (logger ?? JunkLoggerWrapper.Instance).LogAction("Renvinex", dataCenterUrl);
            return new RenvinexApiClient(new Uri(dataCenterUrl))
            {
                Credentials = new NetworkCredential(userName, secretKey)
            };
        }
    }
}
