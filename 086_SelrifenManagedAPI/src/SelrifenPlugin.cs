/*
 * Holds the settings a plugin run works with: the server and its resolved address, the date
 * window, the repository, time zone settings and a logger.
 */
using System;
using System.Linq;
using System.Net;
using Microsoft.Win32;

namespace Selrifen.ManagedAPI
{
    public class SelrifenPlugin
    {
        private string serverIpAddress;
        public string Server { get; set; }
        /// <summary>
        /// Resolves Server through DNS on first read and caches the first address. If the lookup
        /// returns no address, Server itself is returned and the lookup is repeated on the next
        /// read. A failed lookup throws from the getter.
        /// </summary>
        public virtual string ServerIpAddress {
            get
            {
                if (string.IsNullOrEmpty(serverIpAddress))
                {
                    //get the ip address from server
                    foreach (var addrs in Dns.GetHostAddresses(Server))
                    {
                        serverIpAddress = addrs.ToString();
                        break;//just need the first one
                    }
                }
                return serverIpAddress ?? Server;
            }
        }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public Repository Repository { get; set; }
        /// <summary>
        /// The attribute describes the property as Time Zone, with GMT as its default.
        /// </summary>
        [PluginPropertyAttribute(Description = "Time Zone", Default = "GMT")]
        public virtual TimeZoneInfo TimeZone { get; set; }
        public int StandardBias { get; set; }
        public string TimeZoneDotNetName { get; set; }
        public virtual LoggerWrapper _Logger { get; } = new LoggerWrapper();
    }
}
