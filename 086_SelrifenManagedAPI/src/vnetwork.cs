/*
 * Maps one row of main.vnetwork. It is the parent side of three one-to-many links, to
 * VHostNetwork, VMachineNetwork and VNetworkPool rows, and the child side of one link to a
 * VDataCenter. The constructor wires each EntitySet to a pair of private callbacks, so adding a
 * child to a set points the child's VNetwork at this network and removing it clears that
 * reference. The VDataCenter setter does the reverse bookkeeping, moving this network between data
 * centers' VNetworks sets and copying DataCenterKey from the new one.
 */
namespace Selrifen.ManagedAPI
{
    using System;
    using System.Data;
    using System.Diagnostics;

    using DbLinq.Linq;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using DbLinq.Data.Linq.Mapping;

    [Table(Name="main.vnetwork")]
    public class VNetwork
    {

        public VNetwork()
        {
            // Each set gets its attach and detach callbacks here; without them Add and Remove
            // would change only the set and leave each child's VNetwork pointing elsewhere.
            this._VHostNetworks = new DbLinq.Data.Linq.EntitySet<VHostNetwork>(this.VHostNetworks_Attach, this.VHostNetworks_Detach);
            this._VMachineNetworks = new DbLinq.Data.Linq.EntitySet<VMachineNetwork>(this.VMachineNetworks_Attach, this.VMachineNetworks_Detach);
            this._VNetworkPools = new DbLinq.Data.Linq.EntitySet<VNetworkPool>(this.VNetworkPools_Attach, this.VNetworkPools_Detach);
        }

        /// <summary>
        /// Nullable bool, so accessible has three states: true, false, and null for no value
        /// stored.
        /// </summary>
        private System.Nullable<bool> _accessible;

        private string _networkKey;

        private string _networkName;

        private string _dataCenterKey;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accessible", Name="accessible", DbType="bit", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<bool> Accessible
        {
            get
            {
                return this._accessible;
            }
            set
            {
                if ((this._accessible != value))
                {
                    this._accessible = value;
                }
            }
        }
        
        /// <summary>
        /// The only column here with CanBeNull=false; the mapping declares network_key
        /// non-nullable, though the setter itself accepts null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkKey", Name="network_key", DbType="text", AutoSync=AutoSync.OnInsert, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string NetworkKey
        {
            get
            {
                return this._networkKey;
            }
            set
            {
                if ((this._networkKey != value))
                {
                    this._networkKey = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkName", Name="network_name", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string NetworkName
        {
            get
            {
                return this._networkName;
            }
            set
            {
                if ((this._networkName != value))
                {
                    this._networkName = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DataCenterKey
        {
            get
            {
                return this._dataCenterKey;
            }
            set
            {
                if ((this._dataCenterKey != value))
                {
                    this._dataCenterKey = value;
                }
            }
        }

        private DbLinq.Data.Linq.EntitySet<VHostNetwork> _VHostNetworks;

        private DbLinq.Data.Linq.EntitySet<VMachineNetwork> _VMachineNetworks;

        private DbLinq.Data.Linq.EntitySet<VNetworkPool> _VNetworkPools;

        /// <summary>
        /// Not assigned in the constructor, unlike the three sets above.
        /// </summary>
        private DbLinq.Data.Linq.EntityRef<VDataCenter> _VDataCenter;

        /// <summary>
        /// Children are matched where their NetworkKey equals this NetworkKey.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHostNetworks", OtherKey="NetworkKey", ThisKey="NetworkKey", Name="VNetwork_VHostNetwork")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public DbLinq.Data.Linq.EntitySet<VHostNetwork> VHostNetworks
        {
            get
            {
                return this._VHostNetworks;
            }
            // Replacing the set drops the instance built in the constructor, so the attach and
            // detach callbacks become whatever the new set was built with.
            set
            {
                this._VHostNetworks = value;
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachineNetworks", OtherKey="NetworkKey", ThisKey="NetworkKey", Name="VNetwork_VMachineNetwork")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public DbLinq.Data.Linq.EntitySet<VMachineNetwork> VMachineNetworks
        {
            get
            {
                return this._VMachineNetworks;
            }
            set
            {
                this._VMachineNetworks = value;
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VNetworkPools", OtherKey="NetworkKey", ThisKey="NetworkKey", Name="VNetwork_VNetworkPool")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public DbLinq.Data.Linq.EntitySet<VNetworkPool> VNetworkPools
        {
            get
            {
                return this._VNetworkPools;
            }
            set
            {
                this._VNetworkPools = value;
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenter", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VNetwork", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public VDataCenter VDataCenter
        {
            get
            {
                return this._VDataCenter.Entity;
            }
            set
            {
                // Reassigning the same data center is a no-op, which also ends any nested call
                // that re-enters with the same value.
                if ((this._VDataCenter.Entity != value))
                {
                    if ((this._VDataCenter.Entity != null))
                    {
                        VDataCenter previousVDataCenter = this._VDataCenter.Entity;
                        // Cleared before Remove, so a callback from the old set that assigns null
                        // here finds no change.
                        this._VDataCenter.Entity = null;
                        previousVDataCenter.VNetworks.Remove(this);
                    }
                    // Stored before Add, so a callback that assigns this data center again finds
                    // it already in place.
                    this._VDataCenter.Entity = value;
                    if ((value != null))
                    {
                        value.VNetworks.Add(this);
                        // Written to the field directly: a data center with DataCenterKey "d1"
                        // leaves DataCenterKey reading "d1", and null resets it.
                        this._dataCenterKey = value.DataCenterKey;
                    }
                    else
                    {
                        this._dataCenterKey = default(string);
                    }
                }
            }
        }

        /// <summary>
        /// Run by the VHostNetworks set on Add, handing the child this network through its VNetwork
        /// property.
        /// </summary>
        private void VHostNetworks_Attach(VHostNetwork entity)
        {
            entity.VNetwork = this;
        }

        private void VHostNetworks_Detach(VHostNetwork entity)
        {
            entity.VNetwork = null;
        }

        /// <summary>
        /// Run on Add to VMachineNetworks; setting the row's VNetwork makes it copy this NetworkKey
        /// into its network_key field.
        /// </summary>
        private void VMachineNetworks_Attach(VMachineNetwork entity)
        {
            entity.VNetwork = this;
        }

        /// <summary>
        /// Run on Remove; the row's setter then clears its network_key to null.
        /// </summary>
        private void VMachineNetworks_Detach(VMachineNetwork entity)
        {
            entity.VNetwork = null;
        }

        private void VNetworkPools_Attach(VNetworkPool entity)
        {
            entity.VNetwork = this;
        }

        private void VNetworkPools_Detach(VNetworkPool entity)
        {
            entity.VNetwork = null;
        }
    }
}
