/*
 * Gives a report its identity of id, name and type code; BaseReport inherits all three.
 */
using Common;
using Common.Enums;

namespace Entities.Reports
{
    public class ReportView
    {
        [FieldName("report_id")]
        public int Id {get;set;}

        [FieldName("reportname")]
        public string Name { get; set; }

        [FieldName("reporttype")]
        public EReportTypeCode ReportType {get; set; }
    }
}
