/*
 * Declares read access to query criteria keyed by criteria code. A lookup can be narrowed by an
 * integer qualifier, shaped by a format string, or both. Presence and negation checks are
 * included, plus a callback-style presence check whose second callback defaults to null.
 */
using System;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
public interface IBrQueryCriteriaSet : IBrWritableData
{
string GetValue(TBrQueryCriteriaCode nCriteriaCode);
string GetValue(TBrQueryCriteriaCode nCriteriaCode, string strFormat);
string GetValue(TBrQueryCriteriaCode nCriteriaCode, int nQualifier);
string GetValue(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strFormat);
bool HasValue(TBrQueryCriteriaCode nCriteriaCode);
bool HasValue(TBrQueryCriteriaCode nCriteriaCode, int nQualifier);
void IfHasValue(TBrQueryCriteriaCode nCriteriaCode, Action<string> callBackIfTrue, Action callBackIfFalse = null);
bool IsNegated(TBrQueryCriteriaCode nCriteriaCode);
}
}
