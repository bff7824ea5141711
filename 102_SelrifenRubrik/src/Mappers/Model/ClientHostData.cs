using Selrifen.Rubrik.Api;
using System;

namespace Selrifen.Rubrik.Mappers.Model
{
    public class ClientHostData
    {
        //Use this class as a container for HostSummary & RbsHostSummary
        public HostSummary HostData { get; set; }
        public RbsHostSummary RbsHostData { get; set; }
        /// <summary>
        /// A null HostData or Hostname gives false. CompareTo is culture-sensitive and
        /// case-sensitive.
        /// </summary>
        public bool IsEqualToHost(string hostName) => HostData?.Hostname?.CompareTo(hostName) == 0;
    }

}
