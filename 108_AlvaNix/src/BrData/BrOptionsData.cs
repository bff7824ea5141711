/*
 * Holds a program's option settings. Each option is a typed item with a default, a current and a
 * previous value, optional per-tag values, an optional integer range and an encryption flag. The
 * collection indexes these items by position, by name and by option code. Items are created
 * through TBrOptionsData.AddOptionsItem, which returns the item so SetTagged, SetEncrypted and the
 * Set...Only calls can be chained to configure it. LoadStorageOptions fills values from two
 * registry keys and then from command-line switches, so later sources override earlier ones. Dirty
 * tracking compares each item's current value with the value saved by the last ClearDirty.
 */
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.Imports;
using log4net;
using log4net.Config;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;

namespace AlvaNix.BrData
{
    /// <summary>
    /// BrOptionsItem contains metadata for a database repository field.
    /// </summary>
    /// <typeparam name="TStoreValue"></typeparam>
    internal partial class TBrOptionsItem<TStoreValue> : TObject, IBrOptionsItemInternal, IBrOptionsItemNew
    {
        /// <summary>
        /// Which storage area the option belongs to; it is returned by GetOptionRepository and not
        /// otherwise read in this class.
        /// </summary>
        protected TBrOptionRepository mv_nRepository;
        protected TBrOptionCode mv_nOptionCode;
        protected string mv_strName;
        /// <summary>
        /// Fallback for tags that have no entry and for tag values that fail to convert; also the
        /// starting value of mv_varValue and mv_varOldValue.
        /// </summary>
        protected TStoreValue mv_varDefaultValue;
        /// <summary>
        /// mv_varOldValue is the baseline for IsDirty, and ClearDirty copies mv_varValue into it.
        /// </summary>
        protected TStoreValue mv_varValue, mv_varOldValue;
        /// <summary>
        /// Non-null exactly when the option is tagged: SetTagged creates or drops it, and the
        /// getters and SetOptionValue choose their tagged or untagged path by testing it for null.
        /// </summary>
        protected Dictionary<string, TStoreValue> mv_taggedValues;   // Handles a single level of tags.

        protected bool mv_intOnly;                    // TRUE if value stores as integer
        /// <summary>
        /// Checked by _checkValid only while mv_intOnly is true; the defaults span all of int, so
        /// no value is rejected until SetIntegerOnly narrows them.
        /// </summary>
        protected int mv_minIntValue = int.MinValue;  // Allowed Range Minimum
        protected int mv_maxIntValue = int.MaxValue;  // Allowed Range Maximum
        protected HashSet<TStoreValue> mv_menuItems;

        private TBrOptionsItem()
        {
            IsEncrypted = false;
        }

        /// <summary>
        /// BrOptionsItem cannot be publicly constructed.  Use BrOptionsData.AddOptionsItem.
        /// </summary>
        /// <param name="itemIndex"></param>
        private TBrOptionsItem(int itemIndex)
        {
            ItemIndex = itemIndex;
            IsEncrypted = false;
        }

        /// <summary>
        /// BrOptionsItem cannot be publicly constructed.  Use BrOptionsData.AddOptionsItem.
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <param name="nOptionRepository"></param>
        /// <param name="nOptionCode"></param>
        /// <param name="strOptionName"></param>
        /// <param name="varDefaultValue"></param>
        public TBrOptionsItem(int itemIndex, TBrOptionRepository nOptionRepository, TBrOptionCode nOptionCode, string strOptionName, TStoreValue varDefaultValue)
        {
            ItemIndex = itemIndex;
            mv_nRepository = nOptionRepository;
            mv_nOptionCode = nOptionCode;
            mv_strName = strOptionName;
            mv_varDefaultValue = varDefaultValue;
            // Current and old values both start at the default, so a new item reports not dirty
            // until a value changes.
            mv_varValue = varDefaultValue;
            mv_varOldValue = varDefaultValue;
            IsEncrypted = false;
        }

        /// <summary>
        /// Position of the item in the owning collection's list, set from the list count when
        /// created; Copy sets it to -1, the same value FindOptionIndex uses for not found.
        /// </summary>
        public int ItemIndex { get; set; }

        /// <summary>
        /// Copy the metadata for an option.  Useful when duplicating an options collection for
        /// a tagged item.
        /// </summary>
        /// <returns></returns>
        public IBrOptionsItem Copy()
        {
            // MemberwiseClone copies every field, so the copy keeps the same repository, code,
            // name, values, range and flags; only the index and the tag dictionary are replaced.
            var result = this.MemberwiseClone() as TBrOptionsItem<TStoreValue>;
            result.ItemIndex = -1;

            result.mv_taggedValues = mv_taggedValues.Clone();


            return result;
        }

        public void ClearDirty()
        {
            // After this, IsDirty on an untagged option returns false until the value changes
            // again.
            mv_varOldValue = mv_varValue;
        }

        /// <summary>
        /// Returns default(TResult) for an untagged option. For a tagged one the tag's ToString()
        /// is the key, and a missing key falls back to the default value; e.g. with tags {"A": 5}
        /// and default 0, tag "B" gives 0.
        /// </summary>
        public TResult FindOptionValue<TTag, TResult>(TTag varTag)
        {
            TResult result = default(TResult);
            if (mv_taggedValues != null)
            {
                TStoreValue v;
                if (mv_taggedValues.TryGetValue(varTag.ToString(), out v))
                {
                    result = ConvertValue<TResult>(v);
                }
                else
                {
                    result = ConvertValue<TResult>(mv_varDefaultValue);
                }
            }
            return result;
        }

        public TBrOptionCode GetOptionCode()
        {
            return mv_nOptionCode;
        }

        public string GetOptionName()
        {
            return mv_strName;
        }
                
        public TBrOptionRepository GetOptionRepository()
        {
            return mv_nRepository;
        }


        /// <summary>
        /// Converts a stored value to the caller's type. Encrypted options only return a
        /// SecureString decrypted with the registry key, and a bad ciphertext format becomes an
        /// ArgumentException naming the option. Other values go through TryConvertValue, which on
        /// failure throws or, with throwError false, yields default(TResult).
        /// </summary>
        private TResult ConvertValue<TResult>(TStoreValue value, bool throwError=true)
        {
            TResult result = default(TResult);
            if (IsEncrypted)
            {
                // TResult must be SecureString or one of its base types or interfaces, or the
                // decrypted result could not be cast below.
                if (!typeof(TResult).IsAssignableFrom(typeof(SecureString)))
                {
                    throw new System.ArgumentException("Result must be type \"SecureString\" for encrypted data.");
                }

                SecureString ss = null;
                try
                {
                    ss = AlvaNix.Common.EncryptionAltaVex.Decrypt(value.ToString(), AlvaNix.BrGlobals.BrGlobalVariables.RegistryEncryptionKey);
                }
                catch (FormatException fe)
                {
                    throw new System.ArgumentException("Options: invalid format for encyrpted option: \"" + mv_strName + "\"\n", fe);
                }

                // The double cast through object lets the generic TResult receive the
                // SecureString, which the check above made valid.
                result = (TResult)(object)ss;
            }
            else if (!value.TryConvertValue(out result))
            {
                if (throwError)
                {
                    throw new System.Exception(string.Format("Cannot convert value of type {0} to type {1}, value is \"{2}\"",
                        value?.GetType().FullName, typeof(TResult).FullName, value?.ToString()));
                }
            }

            return result;
        }

        public TResult GetOptionValue<TResult>()
        {
            // Tagged options keep their values per tag, so reading one without a tag throws; the
            // tagged overload must be used instead.
            if (mv_taggedValues != null)
            {
                throw new System.Exception(System.String.Format("Option value \"{0}\" requires tag value.", mv_strName));
            }
            return ConvertValue<TResult>(mv_varValue);
        }

        public TResult GetOptionValue<TResult>(IBrOptionsItem varTag)
        {
            if (mv_taggedValues == null)
            {
                throw new System.Exception(System.String.Format("Option value \"{0}\" are NOT tagable.", mv_strName));
            }

            TStoreValue storeValue;
            // The key is the tag item's own current value read as a string; a tag with no entry
            // falls back to the default value.
            if (!mv_taggedValues.TryGetValue(varTag.GetOptionValue<string>(), out storeValue))
            {
                storeValue = mv_varDefaultValue;
            }

            return ConvertValue<TResult>(storeValue);
        }

        public bool IsDirty()
        {
            bool isDirty = false;
            // Untagged options compare the old and current value with object.Equals, so boxed
            // value types compare by value. Tagged options are dirty when any tag value differs
            // from mv_varOldValue.
            if (mv_taggedValues == null)
            {
                isDirty = !Equals(mv_varOldValue, mv_varValue);
            }
            else
            {
                foreach (var v in mv_taggedValues.Values)
                {
                    if (!Equals(mv_varOldValue, v))
                    {
                        isDirty = true;
                        break;
                    }
                }
            }
            return isDirty;
        }

        /// <summary>
        /// If option is integer only, a converted value must
        ///  fall within the min/max integer range.
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="varValue"></param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        public bool SetOptionValue<TValue>(TValue varValue, bool throwException = true)
        {
            var result = false;
            // Tagged options take a single string of name=value pairs and add or replace one entry
            // per pair; the result stays false on this path.
            if (mv_taggedValues != null)
            {
                // Unweave "key1=val1,key2=val2,key3=val3"
                var pairs = varValue.ToString()
                           .Split(new char[] { ',' })
                           .Select(s => new
                           {
                               Name = s.BeforeFirst("="),
                               Value = s.AfterFirst("=")
                           });

                foreach (var pair in pairs)
                {
                    var tagValue = mv_varDefaultValue;
                    // A pair whose value does not convert stores the default value; e.g. with int
                    // values, "a=1,b=x" stores a=1 and b=default. No range check is made here.
                    if (!pair.Value.TryConvertValue(out tagValue))
                    {
                        tagValue = mv_varDefaultValue;
                    }
                    mv_taggedValues[pair.Name] = tagValue;  // Adds or updates tag/value.
                }
            }
            else if (varValue != null && typeof(TStoreValue).IsAssignableFrom(varValue.GetType()))
            {
                // A value already of the stored type is assigned directly and is not passed to
                // _checkValid; only converted values below are range-checked.
                mv_varValue = (TStoreValue)(object)varValue;
                result = true;
            }
            else
            {
                TStoreValue convertedValue = default(TStoreValue);
                // Values of other types, such as strings from the registry or command line, are
                // converted first. An out-of-range result is rejected by _checkValid, which throws
                // when throwException is true and otherwise leaves the value unchanged and returns
                // false.
                if (varValue.TryConvertValue(out convertedValue))
                { 
                    if(_checkValid(convertedValue, throwException))
                    {
                        mv_varValue = convertedValue;
                        result = true;
                    }
                }
                else if (throwException)
                {
                    throw new Exception(string.Format("Cannot convert value of type {0} to type {1}, value is \"{2}\"",
                       varValue?.GetType().FullName, typeof(TStoreValue).FullName, varValue?.ToString()));
                }
            }

            return result;
        }


        /// <summary>
        /// Non-generic version of SetOptionValue for use by agents.
        /// </summary>
        /// <param name="varValue"></param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        public bool SetPersistentString(string varValue, bool throwException = true)
        {
            // The string goes through the same parsing, conversion and range check as
            // SetOptionValue.
            return SetOptionValue(varValue, throwException);
        }

        public Type GetOptionValueType()
        {
            return typeof(TStoreValue);
        }

        public string GetOptionToString()
        {
            // Returns the current untagged value as text, or null when it is null; tagged values
            // are not included.
            return mv_varValue?.ToString();
        }

        public IBrOptionsItemNew SetBooleanOnly()
        {
            // Each Set...Only call checks that the declared type matches, throwing
            // InvalidCastException otherwise, and returns the item so calls can be chained.
            if (!typeof(bool).IsAssignableFrom(typeof(TStoreValue)))
                throw new InvalidCastException();
            return this;
        }

        public IBrOptionsItemNew SetDateTimeOnly()
        {
            if (!typeof(DateTime).IsAssignableFrom(typeof(TStoreValue)))
                throw new InvalidCastException();
            return this;
        }

        public IBrOptionsItemNew SetEncrypted()
        {
            // Only sets the flag; stored values are then decrypted on every read by ConvertValue,
            // which requires a SecureString result.
            IsEncrypted = true;
            return this;
        }

        public IBrOptionsItemNew SetIntegerOnly(int minVal, int maxVal)
        {
            if (!typeof(int).IsAssignableFrom(typeof(TStoreValue)))
                throw new InvalidCastException();
            // Once enabled, the range applies to later converted assignments, and the current
            // values are checked at once, so an existing out-of-range value throws here; e.g. an
            // untagged current value of 0 with SetIntegerOnly(1, 10) throws.
            mv_intOnly = true;
            mv_minIntValue = minVal;
            mv_maxIntValue = maxVal;
            if (mv_taggedValues == null)
            {
                _checkValid(mv_varValue, true);
            }
            else
            {
                // Finds the first tag value outside the range; the cast to int is valid because
                // the declared type was checked above. If one is found, _checkValid throws with
                // its details.
                var s = mv_taggedValues.Values.Cast<object>().FirstOrDefault(val => (int)val < mv_minIntValue || mv_maxIntValue < (int)val);
                if (s != null)
                {
                    _checkValid(s, true);
                }
            }
            return this;
        }

        private bool _checkValid(object value, bool throwException)
        {
            var result = true;
            if (mv_intOnly)
            {
                // The unboxing cast needs a boxed int, which SetIntegerOnly's type check assures;
                // e.g. with range 1 to 10, 10 passes and 11 fails.
                int iv = (int)value;
                result = mv_minIntValue <= iv && iv <= mv_maxIntValue;
                if (throwException && !result)
                {
                    throw new Exception(string.Format("Interger value of {0} is outside allowable range {1} to {2} for field {3}.", iv, mv_minIntValue, mv_maxIntValue, mv_strName));
                }
            }
            return result;
        }

        public IBrOptionsItemNew SetMenuOnly<TEnum>(params TEnum[] values)
        {
            // Throws unless TEnum is the stored type itself and is either an enum or string.
            if (typeof(TEnum) != typeof(TStoreValue) || !typeof(TEnum).IsEnum && !typeof(TEnum).IsString())
                throw new InvalidCastException();

            // The cast through object is valid because TEnum equals TStoreValue; the set drops
            // duplicate choices.
            var ll  = values.Select(v => (TStoreValue)(object)v).ToList();
            mv_menuItems = new HashSet<TStoreValue>(ll);

            return this;
        }

        public IBrOptionsItemNew SetStringOnly()
        {
            if (!typeof(string).IsAssignableFrom(typeof(TStoreValue)))
                throw new InvalidCastException();
            return this;
        }

        public IBrOptionsItemNew SetTagged(bool bTagged)
        {
            // Turning tagging on starts with no tags, so every tag reads the default value until
            // set; turning it off discards all tag values.
            if (bTagged)
            { 
                
                mv_taggedValues = new Dictionary<string, TStoreValue>();
            }
            else
            {
                mv_taggedValues = null;
            }

            return this;
        }

        public bool IsEncrypted { get; private set; }
    }

    /// <summary>
    /// Keeps three views of the same items: a list in creation order for index access, and
    /// dictionaries by name and by option code. AddOptionsItem adds each item to all three.
    /// </summary>
    public class TBrOptionsData : TBrWritableArrayData, IBrOptionsData
    {
        List<IBrOptionsItem> _options = new List<IBrOptionsItem>();
        Dictionary<string, IBrOptionsItem> _optionsByName = new Dictionary<string, IBrOptionsItem>();
        Dictionary<TBrOptionCode, IBrOptionsItem> _optionsByOptionCode = new Dictionary<TBrOptionCode, IBrOptionsItem>();

        public TBrOptionsData()
            : base()
        {
            // OptionItems is a read-only view over the by-code dictionary, so it reflects items
            // added later.
            OptionItems = new ReadOnlyDictionaryWrapper<TBrOptionCode, IBrOptionsItem, IBrOptionsItem>(_optionsByOptionCode);
        }

        public IBrOptionsItemNew AddOptionsItem<TValue>(TBrOptionRepository nOptionRepository, TBrOptionCode nOptionCode, string strOptionName, TValue varDefaultValue)
        {
            // The index is the list count before adding, so it equals the item's position in
            // _options; e.g. the third item added gets 2.
            var newItemindex = _options.Count;
            TBrOptionsItem<TValue> obi = new TBrOptionsItem<TValue>(newItemindex, nOptionRepository, nOptionCode, strOptionName, varDefaultValue);
            AddOptionsItem(obi);
            return obi;
        }

        public void AddOptionsItem(IBrOptionsItem optionsItem)
        {
            // A duplicate name or option code makes Dictionary.Add throw ArgumentException.
            _options.Add(optionsItem);
            _optionsByName.Add(optionsItem.GetOptionName(), optionsItem);
            _optionsByOptionCode.Add(optionsItem.GetOptionCode(), optionsItem);
        }

        public IBrOptionsData Copy()
        {
            // MemberwiseClone is followed by fresh collections so that adding items to the copy
            // does not change the original's list; the new list still holds the same item objects.
            var result = this.MemberwiseClone() as TBrOptionsData;
            result._options = _options.ToList();
            result._optionsByName = _optionsByName.Clone();
            result._optionsByOptionCode = _optionsByOptionCode.Clone();

            return result;
        }

        public string GetMappedWebPath(string strReportPath)
        {
            // Trailing separators are stripped from both sides before the case-insensitive
            // compare, so "C:\Reports\" matches a record path of "c:\reports".
            var workFolder = strReportPath.TrimEnd(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
            var webmap = FindOptionValue<table_zwebpathmap>(TBrOptionCode.WebMap);
            var count = webmap.Records.Count;
            var found = false;

            for (var i = 0; i < count; i++)
            {
                var record = webmap.Records[i];
                if (string.Compare(record.filepath.TrimEnd(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }),
                                   workFolder, true) == 0)
                {
                    // The first matching record wins, and its trimmed weburl replaces the folder.
                    workFolder = record.weburl.Trim();
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // Without a match the folder becomes a file: URL built from its UNC name passed
                // through DosPathToUnixPath.
                workFolder = "file:" + TBrFileUtils.DosPathToUnixPath(TBrFileUtils.GetUNCname(workFolder));
            }

            // Trailing slashes are removed in both cases, so the result never ends in '/'.
            workFolder = workFolder.TrimEnd('/');
            return workFolder;

        }

        public int CountOptions()
        {
            return _options.Count;
        }

        public int FindOptionIndex(string strOptionName)
        {
            // -1 means no option has that name; the lookup is exact, using the dictionary's
            // default case-sensitive comparer.
            var result = -1;
            IBrOptionsItem item;
            if (_optionsByName.TryGetValue(strOptionName, out item))
            {
                result = ((IBrOptionsItemInternal)item).ItemIndex;
            }
            return result;
        }

        public IBrOptionsItem FindOption(string strOptionName)
        {
            IBrOptionsItem item;
            if (!_optionsByName.TryGetValue(strOptionName, out item))
            {
                item = null;
            }

            return item;
        }

        public TResult FindOptionValue<TResult>(TBrOptionCode optionsCode)
        {
            // The indexer throws KeyNotFoundException when no item has this code; the same holds
            // for every lookup by code below.
            return _optionsByOptionCode[optionsCode].GetOptionValue<TResult>();
        }

        public TResult FindOptionValue<TTag, TResult>(TBrOptionCode optionsCode, TTag tag)
        {
            return _optionsByOptionCode[optionsCode].FindOptionValue<TTag, TResult>(tag);
        }

        public IBrOptionsItem GetOptionItem(TBrOptionCode optionsCode)
        {
            return _optionsByOptionCode[optionsCode];
        }

        public IBrOptionsItem GetOptionItem(int nOptionIndex)
        {
            // The index must be from 0 to CountOptions() - 1, or the list throws
            // ArgumentOutOfRangeException.
            return _options[nOptionIndex];
        }

        public string GetOptionName(int nOptionIndex)
        {
            return GetOptionItem(nOptionIndex).GetOptionName();
        }

        public TBrOptionRepository GetOptionRepository(int nOptionIndex)
        {
            return GetOptionItem(nOptionIndex).GetOptionRepository();
        }

        public TValue GetOptionValue<TValue>(TBrOptionCode optionsCode)
        {
            return _optionsByOptionCode[optionsCode].GetOptionValue<TValue>();
        }

        public bool OptionIsDirty(int nOptionIndex)
        {
            return GetOptionItem(nOptionIndex).IsDirty();
        }

        public bool OptionIsDirty(TBrOptionCode optionsCode)
        {
            return GetOptionItem(optionsCode).IsDirty();
        }

        public bool OptionIsTagged(int nOptionIndex)
        {
            return GetOptionItem(nOptionIndex).IsTagged();
        }

        public IReadOnlyDictionary<TBrOptionCode, IBrOptionsItem> OptionItems { get; private set; }

        public void LoadStorageOptions(params string[] args)
        {
            // Reads the 32-bit registry view of the local machine hive. Install values load first,
            // then Options values, then command-line switches, so a later source overrides an
            // earlier one for the same option.
            RegistryKey currentMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

            string registryPath = @"SOFTWARE\DalneNo\DCS";
            CopyFromWinRegistry(currentMachine, Path.Combine(registryPath, "Install"));
            CopyFromWinRegistry(currentMachine, Path.Combine(registryPath, "Options"));

            CopyFromCommandLine(args);
        }

        private void CopyFromCommandLine(params string[] args)
        {
            List<string> unrecognized = new List<string>();

            IBrOptionsItem item;
            foreach (var arg in args)
            {
                var normalizedArg = arg;
                // All help spellings become "-?", which is then looked up as an option named "?"
                // and reported in that form if there is none.
                if (new[] { "/?", "-?", "-h", "--help" }.Contains(normalizedArg))
                    normalizedArg = "-?";
                if (arg.StartsWith("-") || arg.StartsWith("/"))
                {
                    // The leading '-' or '/' is dropped. A colon splits name from value only at
                    // position 2 or later, so "-Port:80" gives name "Port" and value "80",
                    // "-Port:" gives an empty value, and "-a:5" is looked up whole as "a:5".
                    var term = normalizedArg.Substring(1);
                    string value = null;
                    var nExpectedDelimiter = term.IndexOf(":");
                    if (nExpectedDelimiter > 1)
                    {
                        value = (nExpectedDelimiter + 1 < term.Length ? term.Substring(nExpectedDelimiter + 1) : string.Empty);
                        term = term.Substring(0, nExpectedDelimiter);
                    }

                    if (_optionsByName.TryGetValue(term, out item))
                    {
                        // The result is not checked here, and a conversion failure throws. A
                        // switch without a value leaves the option as it is.
                        if (value != null)
                            item.SetOptionValue(value);
                    }
                    else
                    {
                        // Unknown switches are kept in their help-normalized form, with their
                        // prefix and any value.
                        unrecognized.Add(normalizedArg);
                    }
                    continue;
                }

                // Arguments not starting with '-' or '/' are also reported as unrecognized.
                unrecognized.Add(normalizedArg);
            }

            // The Unrecognized option must be registered, or the indexer throws; it receives the
            // list even when the list is empty.
            _optionsByOptionCode[TBrOptionCode.Unrecognized].SetOptionValue(unrecognized);
        }

        private void CopyFromWinRegistry(RegistryKey rootKey, string nodeName)
        {
            // OpenSubKey returns null when the key does not exist, and then nothing is loaded.
            var key = rootKey.OpenSubKey(nodeName,false);
            if (key == null)
                return;
            foreach (string valueName in key.GetValueNames())
            {
                IBrOptionsItem item;
                // Registry value names must match option names exactly; values with no matching
                // option are ignored, and a conversion failure throws.
                if (_optionsByName.TryGetValue(valueName, out item))
                {
                    item.SetOptionValue(key.GetValue(valueName));
                }
            }
        }

        public IEnumerator<IBrOptionsItem> GetEnumerator()
        {
            // Enumerates in dictionary order, which is not guaranteed to follow ItemIndex order.
            return _optionsByName.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _optionsByName.Values.GetEnumerator();
        }

        public bool SetOptionValue<TValue>(int nOptionIndex, TValue value, bool throwException = true )
        {
            return GetOptionItem(nOptionIndex).SetOptionValue(value, throwException);
        }

        public bool SetOptionValue<TTag, TValue>(int nOptionIndex, TValue value, TTag tag, bool throwException = true)
        {
            return GetOptionItem(nOptionIndex).SetOptionValue(value, tag, throwException);
        }

        public bool SetOptionValue<TValue>(TBrOptionCode optionsCode, TValue value, bool throwException=true)
        {
            return GetOptionItem(optionsCode).SetOptionValue(value, throwException);
        }

        public bool SetPersistentString(int nOptionIndex, string strValue, bool throwException = true)
        {
            return GetOptionItem(nOptionIndex).SetPersistentString(strValue,throwException);
        }

        public bool SetPersistentString(int nOptionIndex, string strValue, string strTag, bool throwException = true)
        {
            return GetOptionItem(nOptionIndex).SetPersistentString(strValue, strTag, throwException);
        }

        public override void ClearDirty()
        {
            // Each item's own ClearDirty makes its current value the new baseline.
            foreach (var o in _optionsByOptionCode.Values)
            {
                o.ClearDirty();
            }
        }

        public override bool IsDirty()
        {
            bool isDirty = false;
            foreach (var o in _optionsByOptionCode.Values)
            {
                // Stops at the first dirty item.
                if (o.IsDirty())
                {
                    isDirty = true;
                    break;
                }
            }
            return isDirty;
        }
    }
}
