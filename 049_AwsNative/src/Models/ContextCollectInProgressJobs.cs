/*
 * Two string-keyed dictionaries, one holding InProgressBackupJob values and one holding
 * RegionEndpoint values.
 */
using System.Collections.Generic;
using Amazon;
using Selrifen.ManagedAPI;

namespace AwsNative.Models;
	public class ContextCollectInProgressJobs
    {
        public Dictionary<string, InProgressBackupJob> JobKeyByInProgressBackupJob { get; set; }
        public Dictionary<string, RegionEndpoint> JobKeyByRegion { get; set; }
    }
