/*
 * Declares an enumerable, copyable set of option items that can be looked up by name, by option
 * code or by index, and read as typed values. Items are also exposed as a read-only dictionary
 * keyed by option code, and dirtiness can be checked per code.
 */
using System.Collections.Generic;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
public interface IBrOptionsData : IEnumerable<IBrOptionsItem>, IBrWritableData
{
IBrOptionsData Copy();
string GetMappedWebPath(string strReportPath);
int CountOptions();
IBrOptionsItem FindOption(string strOptionName);
TResult FindOptionValue<TResult>(TBrOptionCode optionsCode);
TResult FindOptionValue<TTag, TResult>(TBrOptionCode optionsCode, TTag tag);
TBrOptionRepository GetOptionRepository(int nOptionIndex);
TValue GetOptionValue<TValue>(TBrOptionCode optionsCode);
bool OptionIsDirty(TBrOptionCode optionsCode);
IReadOnlyDictionary<TBrOptionCode, IBrOptionsItem> OptionItems { get; }
/// <summary>
/// Each setter returns bool and takes a throwException flag that defaults to true.
/// </summary>
bool SetOptionValue<TValue>(TBrOptionCode optionsCode, TValue value, bool throwException = true);
bool SetPersistentString(int nOptionIndex, string strValue, bool throwException = true);
bool SetPersistentString(int nOptionIndex, string strValue, string strTag, bool throwException = true);
}
}
