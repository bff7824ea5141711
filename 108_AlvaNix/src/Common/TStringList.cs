/*
 * A growable list of strings, optionally paired with objects, that hands storage to an
 * IStringListStorage chosen from its Sorted, CanStoreObjects and Duplicates settings. _getStorage
 * rebuilds the storage whenever the current one no longer meets those settings and carries the
 * existing strings over, so a changed setting takes effect on the next call. Text added through
 * Add, AddStrings or CommaText is split at CR, LF and CRLF into one entry per line. The contents
 * can be read back as a list, a line-separated string, a file or a TextReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace AlvaNix.Common
{
    /// <summary>
    /// Storage for unsorted, object-free lists that accept duplicates. It keeps only strings and
    /// discards the related value passed to Add.
    /// </summary>
    public class TStringList_StringsOnly : IStringListStorage
    {
        TStringList _owner;
        List<String> _strings;

        /// <summary>
        /// When it replaces earlier storage, it takes that storage's strings in order and raises
        /// the capacity to at least the requested value. A capacity of zero or less means default
        /// List capacity.
        /// </summary>
        public TStringList_StringsOnly(TStringList owner, int capacity, IStringListStorage prevStorage)
        {
            _owner = owner;
            if (prevStorage != null)
            {
                _strings = prevStorage.ToList();
                if (_strings.Capacity < capacity)
                {
                    _strings.Capacity = capacity;
                }
            }
            else if (capacity <= 0)
            {
                _strings = new List<String>();
            }
            else
            {
                _strings = new List<String>(capacity);
            }
            // The check runs after the strings are loaded, and the exception stops this storage
            // from serving an owner with other settings.
            if (!MeetsRequirements(_owner))
            {
                throw new System.Exception("String list container does not support owner.");
            }
        }

        /// <summary>
        /// _getStorage calls this on every access, so turning on Sorted or CanStoreObjects, or
        /// moving Duplicates off Accept, makes the next access replace this storage.
        /// </summary>
        public bool MeetsRequirements(TStringList owner)
        {
            return !owner.Sorted
                && !owner.CanStoreObjects
                && owner.Duplicates.IsOneOf(DuplicatesSettings.Accept);
        }

        #region IEnumerable<string> Members

        public IEnumerator<string> GetEnumerator()
        {
            return _strings.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _strings.GetEnumerator();
        }

        #endregion

        #region IStringListStorage implementation

        /// <summary>
        /// relatedValue is dropped, because this storage has no object list.
        /// </summary>
        public void Add(string value, object relatedValue)
        {
            _strings.Add(value);
        }

        public void Clear()
        {
            _strings.Clear();
        }

        public int Count
        {
            get
            {
                return _strings.Count;
            }
        }

        public int IndexOf(string value)
        {
            // Linear search by exact string equality; returns -1 when the value is absent.
            return _strings.IndexOf(value);
        }

        public string GetString(int idx)
        {
            return _strings[idx];
        }

        public IEnumerable<Object> GetObjects()
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// Storage that keeps an object list in parallel with the strings: index i in one list matches
    /// index i in the other, and Add and Clear keep that true by always changing both lists.
    /// </summary>
    public class TStringList_StringsWithObjects : IStringListStorage
    {
        TStringList _owner;
        List<String> _strings;
        List<Object> _objects;

        public TStringList_StringsWithObjects(TStringList owner, int capacity, IStringListStorage prevStorage)
        {
            _owner = owner;
            if (prevStorage != null)
            {
                _strings = prevStorage.ToList();
                // Strings carried over from earlier storage get null objects, because the earlier
                // storage's objects are not taken.
                _objects = _strings.Select(item => (object)null).ToList();
                if (_strings.Capacity < capacity)
                {
                    _strings.Capacity = capacity;
                }
                if (_objects.Capacity < capacity)
                {
                    _objects.Capacity = capacity;
                }
            }
            else if (capacity <= 0)
            {
                _strings = new List<String>();
                _objects = new List<Object>();
            }
            else
            {
                _strings = new List<String>(capacity);
                _objects = new List<Object>(capacity);
            }
        }

        /// <summary>
        /// Unlike the strings-only storage, it accepts the owner whether or not CanStoreObjects is
        /// set, so switching objects off later keeps this storage and its objects.
        /// </summary>
        public bool MeetsRequirements(TStringList owner)
        {
            return !owner.Sorted
                && owner.Duplicates.IsOneOf(DuplicatesSettings.Accept);
        }

        #region IEnumerable<string> Members

        public IEnumerator<string> GetEnumerator()
        {
            return _strings.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _strings.GetEnumerator();
        }

        #endregion

        #region IStringListStorage implementation

        public void Add(string value, object relatedValue)
        {
            _strings.Add(value);
            _objects.Add(relatedValue);
        }

        public void Clear()
        {
            _strings.Clear();
            _objects.Clear();
        }

        public int Count
        {
            get
            {
                return _strings.Count;
            }
        }

        public int IndexOf(string value)
        {
            return _strings.IndexOf(value);
        }

        public string GetString(int idx)
        {
            return _strings[idx];
        }

        public IEnumerable<Object> GetObjects()
        {
            // Returns the live list; TStringList.Objects makes a new list from it with ToList.
            return _objects;
        }

        #endregion
    }

    /// <summary>
    /// Holds one storage object at a time. The constructors set the defaults to unsorted, no
    /// objects and duplicates accepted, and no storage exists until the first call to _getStorage.
    /// </summary>
    public class TStringList : TObject, IStringList, IDisposable
    {
        /// <summary>
        /// Its characters, CR and LF, mark text that Add must split into several lines.
        /// </summary>
        const string c_eol = "\r\n";

        /// <summary>
        /// Initial capacity passed to each new storage; stays zero unless a capacity constructor
        /// sets it.
        /// </summary>
        int _capacity;
        IStringListStorage _storage;
        const char _commaSeparator = ',';

        /// <summary>
        /// Rebuilds when no storage exists yet or the current one rejects the owner's settings, and
        /// passes the old storage in so its strings carry over. Three combinations are handled:
        /// objects, unsorted, with Accept; no objects, sorted, with Accept or Ignore; and no
        /// objects, unsorted, with Accept.
        /// </summary>
        IStringListStorage _getStorage()
        {
            if (_storage == null || !_storage.MeetsRequirements(this))
            {
                IStringListStorage storageNew = null;
                if (CanStoreObjects)
                {
                    if (Sorted)
                    {
                        switch (this.Duplicates)
                        {
                            default:
                                throw new NotImplementedException();
                        }
                    }
                    else
                    {
                        switch (this.Duplicates)
                        {
                            case DuplicatesSettings.Accept:
                                storageNew = new TStringList_StringsWithObjects(this, _capacity, _storage);
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    if (Sorted)
                    {
                        switch (this.Duplicates)
                        {
                            case DuplicatesSettings.Accept:
                            case DuplicatesSettings.Ignore:
                                storageNew = new TStringList_StringsWithObjects(this, _capacity, _storage);
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                    }
                    else
                    {
                        switch (this.Duplicates)
                        {
                            case DuplicatesSettings.Accept:
                                storageNew = new TStringList_StringsOnly(this, _capacity, _storage);
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                    }
                }
                _storage = storageNew;
            }
            return _storage;
        }

        public TStringList()
        {
            this.Duplicates = DuplicatesSettings.Accept;
            this.Sorted = false;
            this.CanStoreObjects = false;
        }

        public TStringList(int capacity)
            : this()
        {
            _capacity = capacity;
        }

        /// <summary>
        /// The capacity is the number of arguments, but an argument containing line breaks adds
        /// more than one line.
        /// </summary>
        public TStringList(params string[] strings)
            : this(strings.Length)
        {
            this.AddStrings(strings);
        }

        public DuplicatesSettings Duplicates { get; set; }
        public bool Sorted { get; set; }
        public bool CanStoreObjects { get; set; }

        public void Dispose()
        {
            _storage = _storage.DisposeObject();
        }

        #region IEnumerable<string> Members

        public IEnumerator<string> GetEnumerator()
        {
            // GetEnumerator returns nothing when the storage has never been created. The indexer
            // does not make this check.
            if (_storage != null)
            {
                return _storage.GetEnumerator();
            }
            else
            {
                return Enumerable.Empty<String>().GetEnumerator();
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public string this[int index]
        {
            // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the
            // underlying list.
            get { return _storage.GetString(index); }
        }

        /// <summary>
        /// Returns the index the first new line will occupy, which is Count before the call. With
        /// no arguments nothing is added, and that index is still returned.
        /// </summary>
        public int Add(params string[] values)
        {
            int idx = _getStorage().Count;
            if (values.Length > 0)
            {
                // Optimization for single line case.
                if (values.Length == 1
                    && values[0].IndexOfAny(c_eol.ToArray()) < 0)
                {
                    // _storage is already set, because _getStorage ran at the top of the method.
                    _storage.Add(values[0], null);
                }
                else
                {
                    this.AddStrings(values);
                }
            }
            return idx;
        }

        /// <summary>
        /// Returns the Count before the call, which is the index of the first added line. A
        /// trailing line break adds an empty last entry, and an empty string adds one empty entry.
        /// </summary>
        public int AddStrings(IEnumerable<string> strings)
        {
            int idx = _getStorage().Count;
            // CRLF is replaced before lone CR; in the other order each CRLF would become two line
            // breaks and add an empty entry. Example: "a\r\nb\rc" yields "a", "b" and "c".
            var stringsSplit = strings
                .SelectMany(s => s
                    .Replace(c_eol, "\n")
                    .Replace("\r", "\n")
                    .Split('\n'));
            foreach (var s in stringsSplit)
            {
                _storage.Add(s, null);
            }
            return idx;
        }

        public int AddObject(string value, object relatedValue)
        {
            // Turns CanStoreObjects on before storage is fetched, so a strings-only storage is
            // replaced by one with objects, and its existing strings get null objects.
            CanStoreObjects = true;
            int idx = _getStorage().Count;
            _storage.Add(value, relatedValue);
            return idx;
        }

        public string CommaText
        {
            get { return _getStorage().ToSerializedString(_commaSeparator.ToString()); }
            // Blank input clears the list. Otherwise the setter appends: it splits on commas,
            // drops empty pieces, then trims each piece. Example: " a, ,b" adds "a", "" and "b",
            // because " " survives the split and trims to empty.
            set
            {
                if (String.IsNullOrWhiteSpace(value))
                {
                    _getStorage().Clear();
                    return;
                }

                string[] strings = value.Split(new char[] {_commaSeparator}, StringSplitOptions.RemoveEmptyEntries);
                IEnumerable<string> stringsTrim = strings.Select(s => { return s.Trim(); });

                this.AddStrings(stringsTrim);
            }
        }

        /// <summary>
        /// Every line, including the last, ends with a line break from AppendLine; an empty list
        /// gives an empty string.
        /// </summary>
        public override string ToString()
        {
            return _getStorage()
                .Aggregate(new StringBuilder(String.Empty), (sb, s) => sb.AppendLine(s))
                .ToString();
        }

        /// <summary>
        /// Reads a new list built from the current strings, so later additions to this list are not
        /// seen by the reader. The bytes come from TStringListStreamReader.
        /// </summary>
        public TextReader GetTextReader()
        {
            return new StreamReader(new TStringListStreamReader(_getStorage().ToList()));
        }

        public void Clear()
        {
            _getStorage().Clear();
        }

        /// <summary>
        /// Creates storage on first use, like the other members; a new list reports 0.
        /// </summary>
        public int Count
        {
            get
            {
                return _getStorage().Count;
            }
        }

        /// <summary>
        /// Same lookup as IndexOf; returns -1 when the value is absent.
        /// </summary>
        public int Find(string value)
        {
            return _getStorage().IndexOf(value);
        }

        public int IndexOf(string value)
        {
            return _getStorage().IndexOf(value);
        }

        /// <summary>
        /// Each read builds a new list, so the result is a snapshot that does not follow later
        /// changes.
        /// </summary>
        public IReadOnlyList<string> Strings
        {
            get
            {
                return _getStorage().ToList();
            }
        }

        /// <summary>
        /// Each read also builds a new list from the storage's objects.
        /// </summary>
        public IReadOnlyList<Object> Objects
        {
            get
            {
                return _getStorage().GetObjects().ToList();
            }
        }

        /// <summary>
        /// Overwrites any existing file because append is false, and writes each string as one line
        /// using the StreamWriter's default UTF-8 encoding.
        /// </summary>
        public void SaveToFile(String fileName)
        {
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                foreach (String str in _getStorage())
                {
                    sw.WriteLine(str);
                }
            }
        }
    }
}
