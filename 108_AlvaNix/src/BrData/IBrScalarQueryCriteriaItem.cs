/*
 * Declares one criterion: a fixed code, a settable value and negation flag, and values per
 * qualifier.
 */
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
public interface IBrScalarQueryCriteriaItem
{
bool HasQualifiedCriteriaValue(int nQualifier);
void SetCriteriaQualifiedValue(int nQualifier, string strValue);
bool Negated { get; set; }
TBrQueryCriteriaCode CriteriaCode { get; }
string CriteriaValue { get; set; }
}
}
