/*
 * Holds one row of the main.cvClientsAndTargets table as five non-nullable text columns. The row
 * can be filled in two ways. LINQ to SQL uses each Column attribute's Name and writes the Storage
 * field directly, so it bypasses the setters. The DbDataReader constructor instead looks columns
 * up by property name and assigns them through the setters.
 */
using System.Data.Linq.Mapping;

namespace PelveVel
{
    [Table(Name = "main.cvClientsAndTargets")]
    public class CvClientsAndTargets
    {
        private string _clientFqnAme;
        private string _hostName;
        private string _description;
        private string _targetName;
        private string _targetNameV2;

        /// <summary>
        /// Copies the matching reader column into each public property. The current row therefore
        /// needs a column named after every property. A DBNull value cannot be assigned to a string
        /// property, so SetValue throws on any NULL column.
        /// </summary>
        public CvClientsAndTargets(System.Data.Common.DbDataReader r)
        {
            foreach (System.Reflection.PropertyInfo item in GetType().GetProperties())
                item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
        }

        /// <summary>
        /// LINQ to SQL and object initializers build instances through this constructor.
        /// </summary>
        public CvClientsAndTargets()
        {
        }

        /// <summary>
        /// The column is named clientfqname, which differs from the property name. The reader
        /// constructor therefore needs a column called ClientFQName.
        /// </summary>
        [Column(Storage = "_clientFqnAme", Name = "clientfqname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientFQName
        {
            get => _clientFqnAme;
            set
            {
                // The comparison only skips writing an equal value. Nothing is notified in either
                // case.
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

        [Column(Storage = "_description", Name = "description", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Description
        {
            get => _description;
            set
            {
                if (!(_description == value))
                {
                    _description = value;
                }
            }
        }

        [Column(Storage = "_targetName", Name = "targetname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string TargetName
        {
            get => _targetName;
            set
            {
                if (!(_targetName == value))
                {
                    _targetName = value;
                }
            }
        }

        [Column(Storage = "_targetNameV2", Name = "targetnameV2", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string TargetNameV2
        {
            get => _targetNameV2;
            set
            {
                if (!(_targetNameV2 == value))
                {
                    _targetNameV2 = value;
                }
            }
        }
    }
}
