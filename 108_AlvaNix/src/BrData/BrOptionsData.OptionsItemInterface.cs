using AlvaNix.BrGlobals;
using System;
using AlvaNix.Common;
using System.Collections.Generic;
using System.Linq;

namespace AlvaNix.BrData
{
    /// <summary>
    /// The rest of TBrOptionsItem: the limits set through IBrOptionsItemNew, read back, and the
    /// tagged forms of the setters. Choices, aliases, tags by index and the alphabet are kept by no
    /// option of this library, so those members are not supported.
    /// </summary>
    internal partial class TBrOptionsItem<TStoreValue>
    {
        public int CountChoices() { return mv_menuItems?.Count ?? 0; }

        public int CountTags() { return mv_taggedValues?.Count ?? 0; }

        public int FindChoiceIndex<TValue>(TValue varValue, bool bAlias = false) { throw new NotSupportedException(); }

        public int FindTagIndex<TTag>(TTag varTag) { throw new NotSupportedException(); }

        public TResult GetChoice<TResult>(int nChoiceIndex) { throw new NotSupportedException(); }

        public TResult GetDefaultValue<TResult>() { return ConvertValue<TResult>(mv_varDefaultValue); }

        public string GetAlphabet() { throw new NotSupportedException(); }

        public string GetDebugDump() { return mv_strName + "=" + GetOptionToString(); }

        public int GetMinValue() { return mv_minIntValue; }

        public int GetMaxValue() { return mv_maxIntValue; }

        public TBrOptionValue GetOptionChoiceValue(string strAlias) { throw new NotSupportedException(); }

        public string GetOptionChoiceAlias(TBrOptionValue nOptionValue) { throw new NotSupportedException(); }

        public TResult GetTag<TResult>(int nTagIndex) { throw new NotSupportedException(); }

        public int GetVarType() { return (int)Type.GetTypeCode(typeof(TStoreValue)); }

        public bool IsAlphabetOnly() { return false; }

        public bool IsBooleanOnly() { return typeof(TStoreValue) == typeof(bool); }

        public bool IsDateTimeOnly() { return typeof(TStoreValue) == typeof(DateTime); }

        bool IBrOptionsItem.IsEncrypted() { return IsEncrypted; }

        public bool IsIntegerOnly() { return mv_intOnly; }

        public bool IsMenuOnly() { return mv_menuItems != null; }

        public bool IsStringOnly() { return typeof(TStoreValue) == typeof(string); }

        public bool IsTagged() { return mv_taggedValues != null; }

        public bool Rollback()
        {
            mv_varValue = mv_varOldValue;
            return true;
        }

        public bool SetOptionChoice(TBrOptionValue nOptionValue) { return SetOptionValue(nOptionValue); }

        public bool SetOptionChoice<TTag>(TBrOptionValue nOptionValue, TTag varTag) { return SetOptionValue(nOptionValue, varTag); }

        /// <summary>
        /// Sets the value of one tag; on an untagged item it sets the value.
        /// </summary>
        public bool SetOptionValue<TTag, TValue>(TValue varValue, TTag varTag, bool throwException = true)
        {
            if (mv_taggedValues == null)
                return SetOptionValue(varValue, throwException);
            TStoreValue tv;
            if (!varValue.TryConvertValue(out tv))
            {
                if (throwException)
                    throw new Exception(string.Format("Cannot convert value of type {0} to type {1}, value is \"{2}\"",
                        varValue?.GetType().FullName, typeof(TStoreValue).FullName, varValue));
                return false;
            }
            mv_taggedValues[varTag.ToString()] = tv;
            return true;
        }

        public bool SetPersistentString(string varValue, string strTag, bool throwException = true)
        {
            return SetOptionValue(varValue, strTag, throwException);
        }
    }
}
