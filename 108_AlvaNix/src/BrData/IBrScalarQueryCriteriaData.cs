/*
 * Extends the read-only criteria set with edits: add, replace, delete and clear. Each edit can be
 * scoped by an integer qualifier and carries a negation flag that defaults to false. List criteria
 * grow and shrink one value at a time through AppendListCriteria and DetachListCriteria, and
 * HasListCriteria tests membership. Whole sets can be copied out, copied in from another set,
 * counted and enumerated as items.
 */
using System;
using System.Collections.Generic;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
public interface IBrScalarQueryCriteriaData : IBrQueryCriteriaSet
{
void AddCriteria(TBrQueryCriteriaCode nCriteriaCode, string strValue, bool bNegated = false);
void AddCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strValue, bool bNegated = false);
void AppendListCriteria(TBrQueryCriteriaCode nCriteriaCode, string strValue, bool bNegated = false);
void AppendListCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strValue, bool bNegated = false);
void ClearCriteria();
int CountCriteria();
IBrScalarQueryCriteriaData Copy();
void CopyCriteria(IBrScalarQueryCriteriaData qc);
void DeleteCriteria(TBrQueryCriteriaCode nCriteriaCode);
void DeleteCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier);
void DetachListCriteria(TBrQueryCriteriaCode nCriteriaCode, string strValue);
/// <summary>
/// FindItem looks up by code alone; it has no qualifier overload.
/// </summary>
IBrScalarQueryCriteriaItem FindItem(TBrQueryCriteriaCode nCriteriaCode);
IEnumerable<IBrScalarQueryCriteriaItem> GetCriterias();
bool HasListCriteria(TBrQueryCriteriaCode nCriteriaCode, string strItem);
bool HasListCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strItem);
/// <summary>
/// Fills criteria from a date span, a range type and a local-time flag; the time zone is optional
/// and defaults to null.
/// </summary>
void ReadDatesIntoCriteria(DateTime fromDate, DateTime toDate, TDateRangeType dateRangeType, bool isLocalTime, IBcTimeZone timeZone = null);
void ReplaceCriteria(TBrQueryCriteriaCode nCriteriaCode, string strValue, bool bNegated = false);
void ReplaceCriteria(TBrQueryCriteriaCode nCriteriaCode, int nQualifier, string strValue, bool bNegated = false);
}
}
