/*
 * Maps one row of main.vmachine_network, linking a VMachine to a VNetwork by the text keys vm_key
 * and network_key. The two column properties hold the keys. The two association setters move the
 * row between the parents' VMachineNetworks sets and copy the new parent's key into the key field.
 * VNetwork's attach and detach callbacks assign VNetwork on this class, so its setter and that set
 * call each other, and the order of steps below is what stops the loop.
 */
namespace Selrifen.ManagedAPI
{
    using System.Data;
    using System.Diagnostics;

    using DbLinq.Linq;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using DbLinq.Data.Linq.Mapping;

    [Table(Name="main.vmachine_network")]
    public class VMachineNetwork
    {
        
        public VMachineNetwork()
        {
        }
        
        private string _networkKey;
        
        private string _vmkEy;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkKey", Name="network_key", DbType="text", AutoSync=AutoSync.OnInsert)]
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
        
        /// <summary>
        /// Changing VMKey alone does not load or detach a VMachine; only the VMachine setter keeps
        /// the two in step.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string VMKey
        {
            get
            {
                return this._vmkEy;
            }
            set
            {
                if ((this._vmkEy != value))
                {
                    this._vmkEy = value;
                }
            }
        }
        
        private DbLinq.Data.Linq.EntityRef<VMachine> _VMachine;
        
        private DbLinq.Data.Linq.EntityRef<VNetwork> _VNetwork;

        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMachineNetwork", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public VMachine VMachine
        {
            get
            {
                return this._VMachine.Entity;
            }
            set
            {
                if ((this._VMachine.Entity != value))
                {
                    // Same detach-then-attach order as the VNetwork setter below, applied to the
                    // parent's VMachineNetworks set.
                    if ((this._VMachine.Entity != null))
                    {
                        VMachine previousVMachine = this._VMachine.Entity;
                        this._VMachine.Entity = null;
                        previousVMachine.VMachineNetworks.Remove(this);
                    }
                    this._VMachine.Entity = value;
                    if ((value != null))
                    {
                        value.VMachineNetworks.Add(this);
                        this._vmkEy = value.VMKey;
                    }
                    else
                    {
                        this._vmkEy = default(string);
                    }
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VNetwork", OtherKey="NetworkKey", ThisKey="NetworkKey", Name="VNetwork_VMachineNetwork", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public VNetwork VNetwork
        {
            get
            {
                return this._VNetwork.Entity;
            }
            set
            {
                if ((this._VNetwork.Entity != value))
                {
                    if ((this._VNetwork.Entity != null))
                    {
                        VNetwork previousVNetwork = this._VNetwork.Entity;
                        // Cleared before Remove: VNetwork's VMachineNetworks_Detach sets VNetwork
                        // to null, and with the field already null that nested call finds no
                        // change and stops.
                        this._VNetwork.Entity = null;
                        previousVNetwork.VMachineNetworks.Remove(this);
                    }
                    // Stored before Add: Add runs VMachineNetworks_Attach, which sets VNetwork to
                    // this value again, and the nested call returns at once because it already
                    // matches.
                    this._VNetwork.Entity = value;
                    if ((value != null))
                    {
                        value.VMachineNetworks.Add(this);
                        // For a VNetwork with NetworkKey "n1", NetworkKey now reads "n1"; the
                        // field is written directly, not through NetworkKey.
                        this._networkKey = value.NetworkKey;
                    }
                    else
                    {
                        this._networkKey = default(string);
                    }
                }
            }
        }
    }
}
