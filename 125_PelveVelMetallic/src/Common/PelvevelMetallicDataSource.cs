using Selrifen.ManagedAPI;

namespace PelveVelMetallic.Common
{
    /// <summary>
    /// Where the jobs come from: the Metallic REST API, or the CSV job reports saved into a folder.
    /// </summary>
    public enum PelvevelMetallicDataSource
    {
        [StringValue("REST API")]
        RestApi = 0,
        [StringValue("Report Files")]
        ReportFiles = 1
    }
}
