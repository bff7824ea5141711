/*
 * Maps rows of main.nbu_policy_client to objects for LINQ to SQL: five text columns, each read and
 * written through a private field that the Column attribute names as its Storage. Because of that,
 * materialized rows bypass the setters. Each setter stores the value only when it differs, with no
 * trimming or change notification. No primary key is declared, so a DataContext can query these
 * rows but not submit changes to them.
 */
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
    [Table(Name = "main.nbu_policy_client")]
    public class NBUPolicyClient
    {
        #region ClientName property

        
        private string _clientName;

        [Column(Storage = "_clientName", Name="clientName", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ClientName
        {
            get
            {
                return this._clientName;
            }
            set
            {
                // String != here is ordinal and case-sensitive, so "Host" replacing "host" is
                // stored. Null and the empty string count as different values.
                if ((_clientName != value))
                {
                    this._clientName = value;
                }
            }
        }
        #endregion

        #region Comment property

        
        private string _comment;

        [Column(Storage = "_comment", Name="comment", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Comment
        {
            get
            {
                return this._comment;
            }
            set
            {
                if ((_comment != value))
                {
                    this._comment = value;
                }
            }
        }
        #endregion

        #region Hardware property

        
        private string _hardware;

        [Column(Storage = "_hardware", Name="hardware", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Hardware
        {
            get
            {
                return this._hardware;
            }
            set
            {
                if ((_hardware != value))
                {
                    this._hardware = value;
                }
            }
        }
        #endregion

        #region OS property

        
        private string _os;

        /// <summary>
        /// The property is Os but the column is OS; the Name argument, not the property name,
        /// decides which column is read.
        /// </summary>
        [Column(Storage = "_os", Name="OS", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Os
        {
            get
            {
                return this._os;
            }
            set
            {
                if ((_os != value))
                {
                    this._os = value;
                }
            }
        }
        #endregion

        #region PolicyName property

        
        private string _policyName;

        /// <summary>
        /// Uses the same column name, policyName, as NBUPolicyInfo.PolicyName, so a query can join
        /// the two tables on this value.
        /// </summary>
        [Column(Storage = "_policyName", Name="policyName", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string PolicyName
        {
            get
            {
                return this._policyName;
            }
            set
            {
                if ((_policyName != value))
                {
                    this._policyName = value;
                }
            }
        }
        #endregion



    }
}
