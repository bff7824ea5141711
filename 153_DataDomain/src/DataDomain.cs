/*
 * Declares two plain property holders with no logic: one groups a client's counts and names, the
 * other holds three replication strings.
 */
using System;

namespace DataDomain
{
    internal class DataDomainFileData
    {
        public string ClientName { get; set; }
        /// <summary>
        /// Counters are Int64, so each reads zero until it is set.
        /// </summary>
        public Int64 Bytes { get; set; }

        public Int64 g_comp { get; set; }

        public Int64 l_comp { get; set; }

        public Int64 meta_data { get; set; }

        public Int64 FileCount { get; set; }

        public string MtreeName { get; set; }

    }

    internal class ReplicationConfigData

    {
        public string CTX { get; set; }
        public string Source { get; set; }
        public string Destination { get; set; }
    }
}
