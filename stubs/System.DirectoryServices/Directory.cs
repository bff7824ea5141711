// Stand-in for System.DirectoryServices (a .NET Framework assembly; Mono's throws NotImplementedException for
// GlobalCatalog.FindOne and Domain.GetDomain): the members 097's GroupBLL calls to find users and groups and read a
// user's groups. The directory is the sign-in stand-in's account list (stubs/AdvApi32Logon), the file
// $SELRIFEN_LOGON_USERS names, read on each search: a line "DOMAIN\name:password:SID[:DOMAIN\group,...]" is a user
// (a member of the groups its fourth field names), one with no password a security group. An entry's DN is
// "CN=name,DC=DOMAIN"; it holds objectSid (binary), name, sAMAccountName, userPrincipalName (name@DOMAIN),
// objectCategory and objectClass (person/user or group/group), groupType (a global security group's), memberOf (its
// groups' DNs), distinguishedName and msDS-PrincipalName (DOMAIN\name). A search runs its LDAP filter (&, |, !,
// attribute=value with * and \XX escapes, the bitwise-and rule 1.2.840.113556.1.4.803) over the entries under its
// root: "" or a global catalog (GC://) the whole directory, LDAP://DC=DOMAIN a domain, LDAP://<DN> one entry.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace System.DirectoryServices
{
    public enum ReferralChasingOption { None = 0, Subordinate = 32, External = 64, All = 96 }

    public enum SortDirection { Ascending = 0, Descending = 1 }

    public class SortOption
    {
        public SortOption(string propertyName, SortDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        public string PropertyName { get; set; }
        public SortDirection Direction { get; set; }
    }

    public class DirectoryServicesCOMException : COMException
    {
        public DirectoryServicesCOMException(string message) : base(message) { }
    }

    /// <summary>A directory object: an entry of the account list, or a search root (the whole list or a domain).</summary>
    public class DirectoryEntry : IDisposable
    {
        public DirectoryEntry(string path) : this(path, null, null) { }

        public DirectoryEntry(string path, string username, string password)
        {
            Path = path ?? string.Empty;
        }

        public string Path { get; }

        /// <summary>The entry's attributes; none for a path that names no entry.</summary>
        public PropertyCollection Properties
        {
            get
            {
                var found = AccountDirectory.Entries().FirstOrDefault(e => string.Equals(e.Dn, Dn, StringComparison.OrdinalIgnoreCase));
                return new PropertyCollection(found == null ? new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase) : found.Attributes);
            }
        }

        /// <summary>The DN the path names ("LDAP://CN=x,DC=y" gives "CN=x,DC=y"); empty for the whole directory.</summary>
        internal string Dn
        {
            get
            {
                int scheme = Path.IndexOf("://", StringComparison.Ordinal);
                return scheme < 0 ? Path : Path.Substring(scheme + 3);
            }
        }

        public void Dispose() { }
    }

    public class PropertyCollection
    {
        private readonly IDictionary<string, object[]> _attributes;

        internal PropertyCollection(IDictionary<string, object[]> attributes) { _attributes = attributes; }

        public bool Contains(string propertyName) => _attributes.ContainsKey(propertyName);

        public PropertyValueCollection this[string propertyName] =>
            new PropertyValueCollection(_attributes.TryGetValue(propertyName, out object[] values) ? values : new object[0]);
    }

    public class PropertyValueCollection : CollectionBase
    {
        internal PropertyValueCollection(IEnumerable<object> values)
        {
            foreach (object value in values) InnerList.Add(value);
        }

        public object this[int index] => InnerList[index];
    }

    public class DirectorySearcher : IDisposable
    {
        public DirectoryEntry SearchRoot { get; set; }
        public string Filter { get; set; }
        public StringCollection PropertiesToLoad { get; } = new StringCollection();
        public bool CacheResults { get; set; }
        public ReferralChasingOption ReferralChasing { get; set; }
        public SortOption Sort { get; set; }

        /// <summary>The entries under the root that the filter matches, with the properties asked for (all when none).</summary>
        public SearchResultCollection FindAll()
        {
            string root = SearchRoot?.Dn ?? string.Empty;
            AccountDirectory.Node filter = AccountDirectory.Parse(string.IsNullOrEmpty(Filter) ? "(objectClass=*)" : Filter);
            IEnumerable<AccountDirectory.Entry> found = AccountDirectory.Entries()
                .Where(e => root.Length == 0 || string.Equals(e.Dn, root, StringComparison.OrdinalIgnoreCase)
                            || e.Dn.EndsWith("," + root, StringComparison.OrdinalIgnoreCase))
                .Where(filter.Matches);
            if (Sort?.PropertyName != null)
            {
                Func<AccountDirectory.Entry, string> key = e => e.Attributes.TryGetValue(Sort.PropertyName, out object[] v) ? v[0] as string : null;
                found = Sort.Direction == SortDirection.Ascending
                    ? found.OrderBy(key, StringComparer.OrdinalIgnoreCase) : found.OrderByDescending(key, StringComparer.OrdinalIgnoreCase);
            }
            return new SearchResultCollection(found.Select(e => new SearchResult(new ResultPropertyCollection(
                e.Attributes.Where(a => PropertiesToLoad.Count == 0 || PropertiesToLoad.Cast<string>().Any(p => string.Equals(p, a.Key, StringComparison.OrdinalIgnoreCase)))
                    .ToDictionary(a => a.Key, a => a.Value, StringComparer.OrdinalIgnoreCase)))).ToList());
        }

        public void Dispose() { }
    }

    public class SearchResultCollection : IEnumerable, IDisposable
    {
        private readonly List<SearchResult> _results;

        internal SearchResultCollection(List<SearchResult> results) { _results = results; }

        public int Count => _results.Count;

        public IEnumerator GetEnumerator() => _results.GetEnumerator();

        public void Dispose() { }
    }

    public class SearchResult
    {
        internal SearchResult(ResultPropertyCollection properties) { Properties = properties; }

        public ResultPropertyCollection Properties { get; }
    }

    public class ResultPropertyCollection
    {
        private readonly IDictionary<string, object[]> _attributes;

        internal ResultPropertyCollection(IDictionary<string, object[]> attributes) { _attributes = attributes; }

        public bool Contains(string propertyName) => _attributes.ContainsKey(propertyName);

        public ResultPropertyValueCollection this[string name] =>
            new ResultPropertyValueCollection(_attributes.TryGetValue(name, out object[] values) ? values : new object[0]);
    }

    public class ResultPropertyValueCollection : ReadOnlyCollectionBase
    {
        internal ResultPropertyValueCollection(IEnumerable<object> values)
        {
            foreach (object value in values) InnerList.Add(value);
        }

        public object this[int index] => InnerList[index];
    }

    /// <summary>The account list as directory entries, and the LDAP filters run over them.</summary>
    internal static class AccountDirectory
    {
        internal sealed class Entry
        {
            public string Dn;
            public Dictionary<string, object[]> Attributes = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);
        }

        internal static string DnOf(string account)
        {
            int slash = account.IndexOf('\\');
            return "CN=" + account.Substring(slash + 1) + ",DC=" + account.Substring(0, Math.Max(slash, 0));
        }

        internal static List<Entry> Entries()
        {
            string path = Environment.GetEnvironmentVariable("SELRIFEN_LOGON_USERS");
            var lines = (string.IsNullOrEmpty(path) || !File.Exists(path) ? new string[0] : File.ReadAllLines(path))
                .Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split(':')).Where(f => f.Length >= 3 && f[0].Contains('\\')).ToList();
            var entries = new List<Entry>();
            foreach (string[] fields in lines)
            {
                string account = fields[0], name = account.Substring(account.IndexOf('\\') + 1), domain = account.Substring(0, account.IndexOf('\\'));
                bool isGroup = fields[1].Length == 0;
                var sid = new SecurityIdentifier(fields[2].Trim());
                var binary = new byte[sid.BinaryLength];
                sid.GetBinaryForm(binary, 0);
                var entry = new Entry { Dn = DnOf(account) };
                entry.Attributes["objectSid"] = new object[] { binary };
                entry.Attributes["name"] = entry.Attributes["sAMAccountName"] = new object[] { name };
                entry.Attributes["userPrincipalName"] = new object[] { name + "@" + domain };
                entry.Attributes["objectCategory"] = new object[] { isGroup ? "group" : "person" };
                entry.Attributes["objectClass"] = isGroup ? new object[] { "top", "group" } : new object[] { "top", "person", "organizationalPerson", "user" };
                entry.Attributes["distinguishedName"] = new object[] { entry.Dn };
                entry.Attributes["msDS-PrincipalName"] = new object[] { account };
                if (isGroup)
                    entry.Attributes["groupType"] = new object[] { unchecked((int)0x80000002) };
                string[] groups = fields.Length > 3 ? fields[3].Split(',').Select(g => g.Trim()).Where(g => g.Length > 0).ToArray() : new string[0];
                if (groups.Length > 0)
                    entry.Attributes["memberOf"] = groups.Select(g => (object)DnOf(g)).ToArray();
                entries.Add(entry);
            }
            return entries;
        }

        /// <summary>A parsed LDAP filter.</summary>
        internal abstract class Node
        {
            public abstract bool Matches(Entry entry);
        }

        private sealed class All : Node
        {
            public List<Node> Parts = new List<Node>();
            public bool Any;
            public override bool Matches(Entry entry) => Any ? Parts.Any(p => p.Matches(entry)) : Parts.All(p => p.Matches(entry));
        }

        private sealed class Not : Node
        {
            public Node Part;
            public override bool Matches(Entry entry) => !Part.Matches(entry);
        }

        private sealed class Item : Node
        {
            public string Attribute, Rule, Value;

            public override bool Matches(Entry entry)
            {
                if (!entry.Attributes.TryGetValue(Attribute, out object[] values))
                    return false;
                if (Value == "*")
                    return true;
                if (Rule == "1.2.840.113556.1.4.803")
                {
                    uint mask = unchecked((uint)long.Parse(Value));
                    return values.Any(v => v is int i && (unchecked((uint)i) & mask) == mask);
                }
                byte[] raw = Unescape(Value);
                return values.Any(v => v is byte[] bytes ? Value.IndexOf('*') < 0 && bytes.SequenceEqual(raw) : Like((string)v, Encoding.UTF8.GetString(raw)));
            }

            private static bool Like(string value, string pattern)
            {
                string[] parts = pattern.Split('*');
                if (parts.Length == 1)
                    return string.Equals(value, pattern, StringComparison.OrdinalIgnoreCase);
                int at = 0;
                for (int i = 0; i < parts.Length; i++)
                {
                    int found = value.IndexOf(parts[i], at, StringComparison.OrdinalIgnoreCase);
                    if (found < 0 || (i == 0 && found != 0))
                        return false;
                    at = found + parts[i].Length;
                }
                return parts[parts.Length - 1].Length == 0 || value.EndsWith(parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>The value's bytes, \XX escapes decoded; '*' stays as it is.</summary>
            private static byte[] Unescape(string value)
            {
                var bytes = new List<byte>();
                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i] == '\\' && i + 2 < value.Length)
                    {
                        bytes.Add(Convert.ToByte(value.Substring(i + 1, 2), 16));
                        i += 2;
                    }
                    else
                        bytes.AddRange(Encoding.UTF8.GetBytes(value[i].ToString()));
                }
                return bytes.ToArray();
            }
        }

        internal static Node Parse(string filter)
        {
            int at = 0;
            Node node = ParseFilter(filter, ref at);
            if (at != filter.Length)
                throw new ArgumentException("The search filter is invalid: " + filter);
            return node;
        }

        private static Node ParseFilter(string filter, ref int at)
        {
            if (at >= filter.Length || filter[at] != '(')
                throw new ArgumentException("The search filter is invalid: " + filter);
            at++;
            Node node;
            if (filter[at] == '&' || filter[at] == '|')
            {
                var all = new All { Any = filter[at] == '|' };
                at++;
                while (at < filter.Length && filter[at] == '(')
                    all.Parts.Add(ParseFilter(filter, ref at));
                node = all;
            }
            else if (filter[at] == '!')
            {
                at++;
                node = new Not { Part = ParseFilter(filter, ref at) };
            }
            else
            {
                int end = filter.IndexOf(')', at), equals = filter.IndexOf('=', at);
                if (end < 0 || equals < 0 || equals > end)
                    throw new ArgumentException("The search filter is invalid: " + filter);
                string[] name = filter.Substring(at, equals - at).TrimEnd(':').Split(':');
                node = new Item { Attribute = name[0], Rule = name.Length > 1 ? name[1] : null, Value = filter.Substring(equals + 1, end - equals - 1) };
                at = end;
            }
            if (at >= filter.Length || filter[at] != ')')
                throw new ArgumentException("The search filter is invalid: " + filter);
            at++;
            return node;
        }
    }
}

namespace System.DirectoryServices.ActiveDirectory
{
    public enum DirectoryContextType { Domain = 0, Forest = 1, DirectoryServer = 2, ConfigurationSet = 3, ApplicationPartition = 4 }

    public class DirectoryContext
    {
        public DirectoryContext(DirectoryContextType contextType) : this(contextType, null, null, null) { }

        public DirectoryContext(DirectoryContextType contextType, string name, string username, string password)
        {
            ContextType = contextType;
            Name = name;
        }

        public DirectoryContextType ContextType { get; }
        public string Name { get; }
    }

    public class ActiveDirectoryObjectNotFoundException : Exception
    {
        public ActiveDirectoryObjectNotFoundException(string message) : base(message) { }
    }

    public class ActiveDirectoryServerDownException : Exception
    {
        public ActiveDirectoryServerDownException(string message) : base(message) { }
    }

    /// <summary>The forest's global catalog: it holds every domain's entries.</summary>
    public class GlobalCatalog
    {
        public static GlobalCatalog FindOne(DirectoryContext context) => new GlobalCatalog();

        public DirectorySearcher GetDirectorySearcher() => new DirectorySearcher { SearchRoot = new DirectoryEntry("GC://") };
    }

    /// <summary>A domain: one that an account of the list is in.</summary>
    public class Domain
    {
        private readonly string _name;

        private Domain(string name) { _name = name; }

        public static Domain GetDomain(DirectoryContext context)
        {
            string name = AccountDirectory.Entries().Select(e => e.Dn.Substring(e.Dn.IndexOf(",DC=", StringComparison.Ordinal) + 4))
                .FirstOrDefault(d => string.Equals(d, context.Name, StringComparison.OrdinalIgnoreCase));
            if (name == null)
                throw new ActiveDirectoryObjectNotFoundException("The specified domain does not exist or cannot be contacted: " + context.Name);
            return new Domain(name);
        }

        public DirectoryEntry GetDirectoryEntry() => new DirectoryEntry("LDAP://DC=" + _name);
    }
}
