/*
 * A wrapper that pairs a list of PolicyData with its Meta object.
 */
using System.Collections.Generic;


namespace NetbackupREST
{
    public class GetPoliciesResponse
    {
        public List<PolicyData> Data { get; set; }
        public Meta Meta { get; set; }
    }
}
