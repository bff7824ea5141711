/*
 * Declares a writable grid of rows and typed columns, with a report date range and flags for
 * title, date-only output, auto totals and truncation.
 */
using System.Collections.Generic;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrFlexData : IBrWritableData
{
int CountRows();
int CountColumns();
IReadOnlyList<TFlexColumn> GetColumns();
IBcDateRange ReportDateRange { get; }
bool DoShowTitle { get; }
bool EmitDateOnly { get; }
bool WasAutoTotalRequested { get; }
bool WasTruncated { get; }
}
}
