/*
 * Represents a client record: a fully qualified name, host name, description and a Guid. It is
 * mapped to a clients table through LINQ to SQL attributes or built from the current row of a
 * DbDataReader by reflection. Unlike the CvClientTags and CvBackupJobMediaInfoHistory
 * constructors, this reader constructor does no NULL test and assigns every column value as
 * returned.
 */
using System;
using System.Linq.Expressions;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Net.Http.Headers;
using System.Reflection;


namespace PelveVel
{
    [Table(Name = "main.cvClients")]
    public class CvClients {
        /// <summary>
        /// Backing fields named by the Storage settings, which LINQ to SQL writes directly when it
        /// loads rows.
        /// </summary>
        private string _clientFqnAme;
        private string _hostName;
        private string _description;
        private Guid _vmUuid;

        /// <summary>
        /// Every mapped column must be present, non-NULL and already of the property's type,
        /// because GetValue's result goes straight to SetValue. A DBNull cannot be assigned to a
        /// string or Guid property, and a missing column makes GetOrdinal throw.
        /// </summary>
        public CvClients(DbDataReader r)
        {
            foreach (PropertyInfo item in GetType().GetProperties())
            {
                item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
            }
        }

        /// <summary>
        /// Empty instance for code or a mapper that fills the properties itself.
        /// </summary>
        public CvClients() { }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientFqnAme", Name="clientfqname", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientFQName {
            get {
                return this._clientFqnAme;
            }
            set {
                if ((this._clientFqnAme != value))
                {
                    this._clientFqnAme = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(AutoSync=AutoSync.Never, Name="hostName", DbType="text", Storage="_hostName", CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string HostName
        {
            get
            {
                return this._hostName;
            }
            set
            {
                if ((this._hostName != value))
                {
                    this._hostName = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value))
                {
                    this._description = value;
                }
            }
        }
        
        /// <summary>
        /// Guid is a value type, so an instance made with the parameterless constructor holds
        /// Guid.Empty here until it is set.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmUuid", Name="vmUuid", AutoSync=AutoSync.Never, DbType="text", CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Guid VmUuid
        {
            get
            {
                return this._vmUuid;
            }
            set
            {
                if ((this._vmUuid != value))
                {
                    this._vmUuid = value;
                }
            }
        }
    }
}
