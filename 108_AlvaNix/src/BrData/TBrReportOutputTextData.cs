/*
 * Report output text item built on the writable data base, with accessors for its text, a quoted
 * form, a report text index and a shared report id. Every one of these members throws
 * NotImplementedException when called.
 */
using System;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
    public class TBrReportOutputTextData : TBrWritableData, IBrReportOutputTextData
    {
        public string GetQuotedText()                               { throw new NotImplementedException(); }
        public int GetReportTextIndex()                             { throw new NotImplementedException(); }
        public int GetSharedReportId()                              { throw new NotImplementedException(); }
        public string GetText()                                     { throw new NotImplementedException(); }
        public void SetReportTextIndex(int nReportTextIndex)        { throw new NotImplementedException(); }
        public void SetSharedReportId(int nSharedReportId)          { throw new NotImplementedException(); }
        public void SetText(string strText)                         { throw new NotImplementedException(); }
    }
}
