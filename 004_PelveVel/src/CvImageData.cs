/*
 * Represents one row of main.cvImageData, which combines client, host and group names with integer
 * counts and an integer expiration value. The row is filled by LINQ to SQL through the lowercase
 * column Names and Storage fields, or from a DbDataReader. The reader constructor matches columns
 * by property name and assigns them through the setters.
 */
using System.Data.Linq.Mapping;

namespace PelveVel
{
    [Table(Name = "main.cvImageData")]
    public class CvImageData
    {
        private long _byteCount;

        private string _clientFqnAme;

        private string _hostName;

        private int _expirationDate;

        private long _fileCount;

        private string _groupName;

        /// <summary>
        /// Each property receives the reader value without conversion, apart from reflection's
        /// widening of primitives. ByteCount and FileCount accept an Int32 or an Int64, while
        /// ExpirationDate accepts only an Int32. NULL columns are not skipped, so every column in
        /// the row must hold a value.
        /// </summary>
        public CvImageData(System.Data.Common.DbDataReader r)
        {
            foreach (System.Reflection.PropertyInfo item in GetType().GetProperties())
                item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
        }

        public CvImageData()
        {
        }

        /// <summary>
        /// A long holds byte totals above 2,147,483,647, which would overflow an int.
        /// </summary>
        [Column(Storage = "_byteCount", Name = "bytecount", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long ByteCount
        {
            get => _byteCount;
            set
            {
                if (_byteCount != value)
                {
                    _byteCount = value;
                }
            }
        }

        /// <summary>
        /// The column is named clientfqname, but the reader constructor looks for ClientFQName, the
        /// property name.
        /// </summary>
        [Column(Storage = "_clientFqnAme", Name = "clientfqname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientFQName
        {
            get => _clientFqnAme;
            set
            {
                if (!(_clientFqnAme == value))
                {
                    _clientFqnAme = value;
                }
            }
        }

        [Column(Storage = "_hostName", Name = "hostName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string HostName
        {
            get => _hostName;
            set
            {
                if (!(_hostName == value))
                {
                    _hostName = value;
                }
            }
        }

        /// <summary>
        /// The value stays a raw integer, and this class does not convert it to a date.
        /// </summary>
        [Column(Storage = "_expirationDate", Name = "expirationdate", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int ExpirationDate
        {
            get => _expirationDate;
            set
            {
                if (_expirationDate != value)
                {
                    _expirationDate = value;
                }
            }
        }

        /// <summary>
        /// FileCount uses the same integer DbType as ExpirationDate but is held as a long.
        /// </summary>
        [Column(Storage = "_fileCount", Name = "filecount", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long FileCount
        {
            get => _fileCount;
            set
            {
                if (_fileCount != value)
                {
                    _fileCount = value;
                }
            }
        }

        [Column(Storage = "_groupName", Name = "groupname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string GroupName
        {
            get => _groupName;
            set
            {
                if (!(_groupName == value))
                {
                    _groupName = value;
                }
            }
        }
    }
}
