/*
 * Declares a custom report with an id, SQL text, scalar query criteria, an attribute map, report
 * sets, a time zone and a dirty flag.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrCustomReportItem : IUnknown
{
    void ClearDirty();
    bool IsDirty();
    IBrCustomReportAttributeData Attributes { get; }
    IBrScalarQueryCriteriaData Criteria { get; set; }
    int CustomReportId { get; set; }
    IBcTimeZone GetReportTimeZone();
    string SQL { get; set; }
    IBrReportSets ReportSets { get; }
}
}
