/*
 * Maps each row of the main.nbu_policy_client table onto an object with five text columns using
 * LINQ to SQL attribute mapping, so a DataContext can return rows of this type from queries. When
 * it reads a row, LINQ to SQL writes straight into the private field named by each Column's
 * Storage and does not call the setters. No column is marked IsPrimaryKey, so the context can
 * query this type but refuses to insert, update or delete it.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
    [Table(Name = "main.nbu_policy_client")]
    public class NBUPolicyClient
    {
        /// <summary>
        /// LINQ to SQL needs this parameterless constructor to create one instance for each row it
        /// reads.
        /// </summary>
        public NBUPolicyClient()
        {
        }

        private string _clientName;

        /// <summary>
        /// The Storage string must name the field above exactly. Renaming the field or the string
        /// without the other makes the mapping fail when the DataContext builds its metadata.
        /// </summary>
        [Column(Storage = "_clientName", Name = "clientName", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientName
        {
            get
            {
                return this._clientName;
            }
            set
            {
                if ((this._clientName != value))
                {
                    this._clientName = value;
                }
            }
        }

        private string _comment;

        [Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Comment
        {
            get
            {
                return this._comment;
            }
            set
            {
                if ((this._comment != value))
                {
                    this._comment = value;
                }
            }
        }

        private string _hardware;

        [Column(Storage = "_hardware", Name = "hardware", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Hardware
        {
            get
            {
                return this._hardware;
            }
            set
            {
                if ((this._hardware != value))
                {
                    this._hardware = value;
                }
            }
        }

        private string _os;

        /// <summary>
        /// The property is Os but the column is named OS. Only the Name argument decides which
        /// column is read, so a column rename changes this string and not the property.
        /// </summary>
        [Column(Storage = "_os", Name = "OS", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Os
        {
            get
            {
                return this._os;
            }
            set
            {
                if ((this._os != value))
                {
                    this._os = value;
                }
            }
        }

        private string _policyName;

        [Column(Storage = "_policyName", Name = "policyName", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string PolicyName
        {
            get
            {
                return this._policyName;
            }
            set
            {
                if ((this._policyName != value))
                {
                    this._policyName = value;
                }
            }
        }
    }
}
