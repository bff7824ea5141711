/*
 * Declares writable report text in plain and quoted forms, with a settable report text index and
 * shared report id.
 */
namespace AlvaNix.BrData
{
public interface IBrReportOutputTextData : IBrWritableData
{
string GetQuotedText();
int GetReportTextIndex();
int GetSharedReportId();
string GetText();
void SetReportTextIndex(int nReportTextIndex);
void SetSharedReportId(int nSharedReportId);
void SetText(string strText);
}
}
