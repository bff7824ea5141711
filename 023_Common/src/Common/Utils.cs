using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Web.Script.Serialization;

namespace Common
{
    /// <summary>
    /// Shared helpers of the Common assembly.
    /// </summary>
    public static class Utils
    {
        private const string RemoteRegistryServiceName = "RemoteRegistry";

        public static T ParseJson<T>(string json)
        {
            return new JavaScriptSerializer().Deserialize<T>(json);
        }

        /// <summary>
        /// Host name with the DNS domain appended when the machine has one.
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
        /// Moves host (matched without regard to case) to the head of hosts; a host that is not in
        /// the list is not added.
        /// </summary>
        public static void MoveHostToFirst(ref List<string> hosts, string host)
        {
            int index = hosts.FindIndex(h => string.Equals(h, host, StringComparison.OrdinalIgnoreCase));
            if (index > 0)
            {
                string found = hosts[index];
                hosts.RemoveAt(index);
                hosts.Insert(0, found);
            }
        }

        /// <summary>
        /// Starts the local Remote Registry service when it is not running.
        /// </summary>
        public static void StartRemoteRegistryService()
        {
            using (var service = new ServiceController(RemoteRegistryServiceName))
            {
                if (service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }
    }
}
