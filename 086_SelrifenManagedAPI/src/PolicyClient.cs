/*
 * Maps rows of main.policy_client, keyed by client_id, to objects that raise PropertyChanging
 * before and PropertyChanged after each column write. Two child collections, its options and its
 * targets, are EntitySets built in the constructor with attach and detach callbacks; these
 * callbacks point each child's PolicyClient reference at this client or clear it. The PolicyInfo
 * property links the client to its policy: it moves the client between the policies' PolicyClient
 * collections and copies the policy's PolicyID into the key field.
 */
namespace Selrifen.ManagedAPI
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_client")]
    public class PolicyClient : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name serves every changing event, so
        /// subscribers learn that the object is about to change but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

        public PolicyClient()
        {
            // Both sets are built here, so each new client has empty collections; adding an item
            // to either one runs the matching _Attach method.
            _policyClientOptions = new DbLinq.Data.Linq.EntitySet<PolicyClientOptions>(new Action<PolicyClientOptions>(this.PolicyClientOptions_Attach), new Action<PolicyClientOptions>(this.PolicyClientOptions_Detach));
            _policyTarget = new DbLinq.Data.Linq.EntitySet<PolicyTarget>(new Action<PolicyTarget>(this.PolicyTarget_Attach), new Action<PolicyTarget>(this.PolicyTarget_Detach));
        }

        /// <summary>
        /// The primary key, and also the key that option and target rows match on through their
        /// ClientID.
        /// </summary>
        private string _clientID;

        private string _clientName;

        private string _clientPlatform;

        private string _policyID;
    
        private DbLinq.Data.Linq.EntitySet<PolicyClientOptions> _policyClientOptions;

        private DbLinq.Data.Linq.EntitySet<PolicyTarget> _policyTarget;

        private DbLinq.Data.Linq.EntityRef<PolicyInfo> _policyInfo;
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientID", Name="client_id", DbType="text", IsPrimaryKey=true, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string ClientID
        {
            get { return this._clientID; }
            set
            {
                if (this._clientID != value)
                {
                    // The changing event fires before the field is overwritten, so a subscriber
                    // still sees the old value; the changed event follows with the property name.
                    this.SendPropertyChanging();
                    this._clientID = value;
                    this.SendPropertyChanged("ClientID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="client_name", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string ClientName
        {
            get { return this._clientName; }
            set
            {
                if (this._clientName != value)
                {
                    this.SendPropertyChanging();
                    this._clientName = value;
                    this.SendPropertyChanged("ClientName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientPlatform", Name="client_platform", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientPlatform
        {
            get { return this._clientPlatform; }
            set
            {
                if (this._clientPlatform != value)
                {
                    this.SendPropertyChanging();
                    this._clientPlatform = value;
                    this.SendPropertyChanged("ClientPlatform");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyID", Name="policy_id", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string PolicyID
        {
            get { return this._policyID; }
            set
            {
                if (this._policyID != value)
                {
                    this.SendPropertyChanging();
                    this._policyID = value;
                    this.SendPropertyChanged("PolicyID");
                }
            }
        }

        /// <summary>
        /// Assigning this property replaces the set built in the constructor. Items added to the
        /// new set run only whatever callbacks that set was built with.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyClientOptions", OtherKey="ClientID", ThisKey="ClientID", Name="fk_policy_client_options_0")]
        [DebuggerNonUserCode()]
        public DbLinq.Data.Linq.EntitySet<PolicyClientOptions> PolicyClientOptions
        {
            get { return this._policyClientOptions; }
            set { this._policyClientOptions = value; }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyTarget", OtherKey="ClientID", ThisKey="ClientID", Name="fk_policy_target_0")]
        [DebuggerNonUserCode()]
        public DbLinq.Data.Linq.EntitySet<PolicyTarget> PolicyTarget
        {
            get { return this._policyTarget; }
            set { this._policyTarget = value; }
        }

        /// <summary>
        /// Links PolicyID to PolicyInfo.PolicyID; IsForeignKey marks this side as the one holding
        /// the key.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyInfo", OtherKey="PolicyID", ThisKey="PolicyID", Name="fk_policy_client_0", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public PolicyInfo PolicyInfo
        {
            get { return this._policyInfo.Entity; }
            set
            {
                // Identity check: if the same policy is assigned again, nothing happens, which
                // also stops the mutual calls with the policy's PolicyClient collection.
                if ((object)this._policyInfo.Entity != (object)value)
                {
                    if ((this._policyInfo.Entity != null))
                    {
                        var previousValue = this._policyInfo.Entity;
                        // The reference is cleared before Remove, so a callback that sets this
                        // property to null stops at the check above.
                        this._policyInfo.Entity = null;
                        previousValue.PolicyClient.Remove(this);
                    }
                    this._policyInfo.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyClient.Add(this);
                        // The key is written straight to the field, so this change raises no
                        // PropertyChanging or PropertyChanged for PolicyID.
                        this._policyID = value.PolicyID;
                    }
                    else
                        this._policyID = default(string);
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging() 
        {
            // With no subscriber the event field is null and the call is skipped.
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName) 
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when an option is added to _policyClientOptions. The client first reports a change,
        /// then sets option.PolicyClient; that setter stores this client and calls Add on this set
        /// again, and the callback chain stops once the reference is already held.
        /// </summary>
        private void PolicyClientOptions_Attach(PolicyClientOptions entity)
        {
            this.SendPropertyChanging();
            entity.PolicyClient = this;
        }

        /// <summary>
        /// Runs on removal. Setting the option's PolicyClient to null clears its ClientID as well.
        /// </summary>
        private void PolicyClientOptions_Detach(PolicyClientOptions entity)
        {
            this.SendPropertyChanging();
            entity.PolicyClient = null;
        }

        /// <summary>
        /// Same steps as the options callback, here for targets added to _policyTarget.
        /// </summary>
        private void PolicyTarget_Attach(PolicyTarget entity)
        {
            this.SendPropertyChanging();
            entity.PolicyClient = this;
        }

        private void PolicyTarget_Detach(PolicyTarget entity)
        {
            this.SendPropertyChanging();
            entity.PolicyClient = null;
        }
    }
}
