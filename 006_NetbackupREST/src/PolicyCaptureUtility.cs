/*
 * Serves host, policy, single-policy, retention-level, storage-unit and SLP lookups, each through
 * the same gate. When the capture returned by CaptureUtil.Get for the fixed name reports
 * PlayingBack for the tag, the result is deserialized from ReadPlayback(tag) and no request is
 * made. Otherwise the NetbackupRestService built over the shared RequestManager fetches it. If
 * Capturing(tag) is true, the serialized result is then written under that tag. The tag is the
 * only key, so each call site needs its own tag to keep recorded results apart.
 */
using System.Collections.Generic;
using System.Linq;
using Selrifen.Capture;
using Netbackup.Model;
using Netbackup.Service;

namespace NetbackupREST
{
    internal class PolicyCaptureUtility
    {
        private RequestManager _requestManager;
        private string _captureName;
        private NetbackupRestService _netbackupRestService;

        public PolicyCaptureUtility(RequestManager requestManager)
        {
            _requestManager = requestManager;
            // Every getter looks up the capture under this one name, so all six lookups share one
            // capture and differ only by tag.
            _captureName = "PoliciesCapture";
            _netbackupRestService = new NetbackupRestService(_requestManager, CollectionType.Policy, 0);
        }
        /// <summary>
        /// Playback paths never reach the service, so this call only bears on live requests.
        /// </summary>
        internal void SetApiVersionBasedOnServerVersion(string serverVersion)
        {
            _netbackupRestService.SetApiVersionBasedOnServerVersion(serverVersion);
        }

        public List<HostData> GetHostsWithCapture(string tag)
        {
            List<HostData> hosts = null;
            CaptureUtil capture = CaptureUtil.Get( _captureName );
            if( capture.PlayingBack( tag ) )
            {
                // ToList copies the deserialized list, and it throws if the playback deserializes
                // to null.
                hosts = capture.DataContractDeserializeObject<List<HostData>>(capture.ReadPlayback(tag)).ToList();
            }
            else
            {
                hosts = _netbackupRestService.GetHosts();
                if( capture.Capturing( tag ) )
                {
                    // The result is written only after a live fetch has returned, so a fetch that
                    // throws records nothing.
                    capture.WriteCapture(tag, capture.DataContractSerializeObject(hosts));
                }
            }
            return hosts;
        }

        public List<PolicyData> GetPolicies(string tag)
        {
            List<PolicyData> policies = new List<PolicyData>();


            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                // The empty list assigned above is replaced on both branches, so an empty result
                // comes from the data and not from that default.
                policies = CaptureUtil.Get(_captureName).DataContractDeserializeObject<List<PolicyData>>(CaptureUtil.Get(_captureName).ReadPlayback(tag)).ToList();
            }
            else
            {
                policies = _netbackupRestService.GetPolicies();
                if (CaptureUtil.Get( _captureName ).Capturing( tag ))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, CaptureUtil.Get(_captureName).DataContractSerializeObject(policies));
                }
            }
            return policies;
        }

        /// <summary>
        /// In playback, policyName is not used: the tag alone selects the recording. A tag reused
        /// for another policy name replays the first policy's data.
        /// </summary>
        public SinglePolicyData GetSinglePolicy(string tag, string policyName)
        {
            SinglePolicyData policy;
            CaptureUtil capture = CaptureUtil.Get(_captureName);
            if (capture.PlayingBack(tag))
            {
                policy = capture.DataContractDeserializeObject<SinglePolicyData>(capture.ReadPlayback(tag));
            }
            else
            {
                policy = _netbackupRestService.GetSinglePolicy(policyName);
                if (capture.Capturing(tag))
                {
                    capture.WriteCapture(tag, capture.DataContractSerializeObject(policy));
                }
            }
            return policy;
        }

        public List<RetentionLevelData> GetRetentionLevels(string tag)
        {
            List<RetentionLevelData> retentionLevels = new List<RetentionLevelData>();
            CaptureUtil captureUtil = CaptureUtil.Get(_captureName);

            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                // There is no ToList here, unlike the other list getters, so the deserialized list
                // is returned directly rather than copied.
                retentionLevels = captureUtil.DataContractDeserializeObject<List<RetentionLevelData>>(captureUtil.ReadPlayback(tag));
            }
            else
            {
                retentionLevels = _netbackupRestService.GetRetentionLevels();
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(retentionLevels));
                }
            }
            return retentionLevels;
        }

        public List<StorageUnitDefinition> GetStorageUnits(string tag)
        {
            List<StorageUnitDefinition> storageUnits = new List<StorageUnitDefinition>();
            CaptureUtil captureUtil = CaptureUtil.Get(_captureName);

            if (captureUtil.PlayingBack(tag))
            {
                storageUnits = captureUtil.DataContractDeserializeObject<List<StorageUnitDefinition>>(captureUtil.ReadPlayback(tag)).ToList();
            }
            else
            {
                // Live path: an exception from the service propagates and nothing is captured.
                storageUnits = _netbackupRestService.GetStorageUnits();
                if (captureUtil.Capturing(tag))
                {
                    captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(storageUnits));
                }
            }
            return storageUnits;
        }
        
        public List<SlpData> GetSlps(string tag)
        {
            List<SlpData> slPs = new List<SlpData>();
            CaptureUtil captureUtil = CaptureUtil.Get(_captureName);

            if (captureUtil.PlayingBack(tag))
            {
                slPs = captureUtil.DataContractDeserializeObject<List<SlpData>>(captureUtil.ReadPlayback(tag)).ToList();
            }
            else
            {
                slPs = _netbackupRestService.GetSlps();
                if (captureUtil.Capturing(tag))
                {
                    captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(slPs));
                }
            }
            return slPs;
        }
    }
}
