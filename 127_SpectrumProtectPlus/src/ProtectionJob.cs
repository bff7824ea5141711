/*
 * Holds one protection job: a numeric id, name, description, status, policy id and name, a
 * sub-type, and several job-session fields.
 */
namespace SpectrumProtectPlus
{
    // IBM SpectrumProtect Plus Job Data structure
    public class ProtectionJob
    {
        public long id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string status { get; set; }
        public string policyId { get; set; }
        public string policyName { get; set; }
        public string subType { get; set; }
        /// <summary>
        /// All five job-session fields are plain strings, not collections.
        /// </summary>
        public string jobsessions { get; set; }
        public string activejobsessions { get; set; }
        public string pendingjobsessions { get; set; }
        public string historicaljobsessions { get; set; }
        public string livejobsessions { get; set; }
    }
}
