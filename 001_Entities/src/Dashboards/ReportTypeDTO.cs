/*
 * Groups saved reports under a report type. Each type carries its id, name, storage flag and a
 * list of saved report ids and names that starts empty.
 */
using System.Collections.Generic;

namespace Entities.Dashboards
{
    public class ReportTypeDTO
    {
        public int ReportDerivedTypeId  { get; set; }
        public string ReportName { get; set; }
        public List<SavedReportDTO> SavedReports { get; set; } = new List<SavedReportDTO>();
        public bool IsStorageReport { get; set; }
    }
    public class SavedReportDTO
    {
        public int SavedReportId { get; set; }
        public string SavedReportName { get; set; }
    }
}
