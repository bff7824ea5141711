/*
 * Identifies a saved report by its string id and display name.
 */
namespace Selrifen.WebApi.Dto
{
    public class SavedReportResponse
    {
        public string? ReportId { get; set; }
        public string? Name { get; set; }
    }
}
