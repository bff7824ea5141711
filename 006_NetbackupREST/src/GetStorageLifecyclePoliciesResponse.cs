/*
 * A wrapper that pairs a list of SlpData entries with their Meta object.
 */
using System.Collections.Generic;


namespace NetbackupREST
{
    public class GetStorageLifecyclePoliciesResponse
    {
        public List<SlpData> Data { get; set; }
        public Meta Meta { get; set; }
    }
}
