using System.Collections.Generic;

namespace NetbackupREST
{
    public class HostData
    {
        public string HostName { get; set; }
        /// <summary>
        /// 这个是NetBackup主机的主版本号。  例子: 10.0.0.1
        /// </summary>
        public string NbuVersion { get; set; }// should be some numbers like 10.0.0.1
        public string NbuReleaseVersion { get; set; }
        public string OsVersion { get; set; }

        /// <summary>
        /// 这个是NetBackup master主机的主机名。
        /// </summary>
        public string MasterServer { get; set; }
        /// <summary>
        /// 这个是主机的NetBackup类型, @"master" or @"media"
        /// </summary>
        public string NbuHostType { get; set; }
    }

    public class GetHostsResponse
    {
        /// <summary>
        /// The list of hosts, as handed back by the service and written to or read from a capture.
        /// </summary>
        public List<HostData> Hosts { get; set; }
    }
}
