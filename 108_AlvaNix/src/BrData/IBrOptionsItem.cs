/*
 * Declares one option: its code, name and repository, current and default values, a dirty flag
 * with ClearDirty and Rollback, and kind checks for boolean, integer with min and max, date-time,
 * menu, string, alphabet and encrypted values. Menu options expose indexed choices with aliases.
 * Tagged options expose indexed tags, and the tag overloads read or set a value for one tag.
 */
using System;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
public interface IBrOptionsItem
{
IBrOptionsItem Copy();
void ClearDirty();
int CountChoices();
int CountTags();
/// <summary>
/// bAlias defaults to false.
/// </summary>
int FindChoiceIndex<TValue>(TValue varValue, bool bAlias = false);
TResult FindOptionValue<TTag, TResult>(TTag varTag);
int FindTagIndex<TTag>(TTag varTag);
TResult GetChoice<TResult>(int nChoiceIndex);
TResult GetDefaultValue<TResult>();
string GetAlphabet();
string GetDebugDump();
int GetMinValue();
int GetMaxValue();
TBrOptionValue GetOptionChoiceValue(string strAlias);
string GetOptionChoiceAlias(TBrOptionValue nOptionValue);
TBrOptionCode GetOptionCode();
string GetOptionName();
TBrOptionRepository GetOptionRepository();
TResult GetOptionValue<TResult>();
TResult GetTag<TResult>(int nTagIndex);
int GetVarType();
bool IsAlphabetOnly();
bool IsBooleanOnly();
bool IsDateTimeOnly();
bool IsDirty();
bool IsEncrypted();
bool IsIntegerOnly();
bool IsMenuOnly();
bool IsStringOnly();
bool IsTagged();
bool Rollback();
bool SetOptionChoice(TBrOptionValue nOptionValue);
bool SetOptionChoice<TTag>(TBrOptionValue nOptionValue, TTag varTag);
/// <summary>
/// Like the other setters, these return bool and take a throwException flag that defaults to true.
/// </summary>
bool SetOptionValue<TValue>(TValue varValue, bool throwException = true);
bool SetOptionValue<TTag, TValue>(TValue varValue, TTag varTag, bool throwException = true);
bool SetPersistentString(string varValue, bool throwException = true);
bool SetPersistentString(string varValue, string strTag, bool throwException = true);

    /// <summary>
    /// Reports the value's CLR type and a string form of the option.
    /// </summary>
    Type GetOptionValueType();
    string GetOptionToString();
}
}
