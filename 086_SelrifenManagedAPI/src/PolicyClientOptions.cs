/*
 * Maps rows of main.policy_client_options, each a name and value pair that belongs to one client
 * through client_id. Its PolicyClient property keeps the link two-way: it moves the option between
 * the clients' PolicyClientOptions sets and copies the client's ClientID into the key field. The
 * setters raise no change events.
 */
namespace Selrifen.ManagedAPI
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;

    /// <summary>
    /// No column here is marked IsPrimaryKey, so the mapping names no key for option rows.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_client_options")]
    public class PolicyClientOptions
    {
        public PolicyClientOptions()
        {
        }

        private string _clientID;

        private string _optionName;

        private string _optionValue;
    
        private DbLinq.Data.Linq.EntityRef<PolicyClient> _policyClient;
    
        /// <summary>
        /// Must match PolicyClient.ClientID. Writing it directly leaves the object held in
        /// _policyClient unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientID", Name="client_id", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string ClientID
        {
            get { return this._clientID; }
            set
            {
                if (this._clientID != value)
                {
                    this._clientID = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionName", Name="option_name", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string OptionName
        {
            get { return this._optionName; }
            set
            {
                if (this._optionName != value)
                {
                    this._optionName = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionValue", Name="option_value", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string OptionValue
        {
            get { return this._optionValue; }
            set
            {
                if (this._optionValue != value)
                {
                    this._optionValue = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyClient", OtherKey="ClientID", ThisKey="ClientID", Name="fk_policy_client_options_0", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public PolicyClient PolicyClient
        {
            get { return this._policyClient.Entity; }
            set
            {
                // For example, assign client A: the reference is stored first, then
                // A.PolicyClientOptions.Add runs A's PolicyClientOptions_Attach, which assigns A
                // back here. That call finds A already held and returns, and _clientID becomes
                // A.ClientID.
                if ((object)this._policyClient.Entity != (object)value)
                {
                    if ((this._policyClient.Entity != null))
                    {
                        var previousValue = this._policyClient.Entity;
                        // The reference is cleared before Remove runs the old client's Detach
                        // callback; that callback assigns null here, and the call returns at once
                        // because null is already held.
                        this._policyClient.Entity = null;
                        previousValue.PolicyClientOptions.Remove(this);
                    }
                    this._policyClient.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyClientOptions.Add(this);
                        this._clientID = value.ClientID;
                    }
                    else
                        this._clientID = default(string);
                }
            }
        }
    }
}
