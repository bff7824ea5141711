/*
 * Describes a SQL Server availability group with its resource, version, configuration flag and
 * organization.
 */
namespace PhoenixREST.Api.Dto
{
    public class SqlServerAvailabilityGroupDto
    {
        public string administrativeGroupName { get; set; }
        public bool configurationStatus { get; set; }
        public string organizationName { get; set; }
        public string resourceName { get; set; }
        public string resourceType { get; set; }
        /// <summary>
        /// An array, unlike the single serverName string on other types, so one group holds several
        /// server names.
        /// </summary>
        public string[] serverName { get; set; }
        public string sqlServerVersion { get; set; }
        public int agID { get; set; }
    }
}
