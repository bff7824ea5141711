/*
 * Maps a row of main.vhost_network, which pairs one host with one network through HostKey and
 * NetworkKey. Each reference setter removes the row from the old parent's VHostNetworks, adds it
 * to the new parent's and copies the parent's key, or nulls the key when detached. The guard
 * comparison, together with the reference being stored or cleared before the collection call,
 * stops re-entry from the parents' collection callbacks.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vhost_network")]
	public class VHostNetwork
	{
        public VHostNetwork()
        {
        }

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostKey", Name="host_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string HostKey
		{
			get
			{
				return this._hostKey;
			}
			set
			{
				if ((this._hostKey != value))
				{
					this._hostKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkKey", Name="network_key", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHost", OtherKey="HostKey", ThisKey="HostKey", Name="VHost_VHostNetwork", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VHost VHost
		{
			get
			{
				return this._VHost.Entity;
			}
			set
			{
				if ((this._VHost.Entity != value))
				{
					if ((this._VHost.Entity != null))
					{
						VHost previousVHost = this._VHost.Entity;
						this._VHost.Entity = null;
						previousVHost.VHostNetworks.Remove(this);
					}
					this._VHost.Entity = value;
					if ((value != null))
					{
						value.VHostNetworks.Add(this);
						// Example: reassigning from host A to host B removes the row from A's
						// VHostNetworks, adds it to B's, and sets _hostKey to B's HostKey.
						this._hostKey = value.HostKey;
					}
					else
					{
						this._hostKey = default(string);
					}
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VNetwork", OtherKey="NetworkKey", ThisKey="NetworkKey", Name="VNetwork_VHostNetwork", IsForeignKey=true)]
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
						this._VNetwork.Entity = null;
						previousVNetwork.VHostNetworks.Remove(this);
					}
					this._VNetwork.Entity = value;
					if ((value != null))
					{
						value.VHostNetworks.Add(this);
						this._networkKey = value.NetworkKey;
					}
					else
					{
						this._networkKey = default(string);
					}
				}
			}
		}

        /// <summary>
        /// Written by the key properties or by the association setters; setting a key property
        /// alone leaves the matching reference as it was.
        /// </summary>
        private string _hostKey;

        private string _networkKey;

		private EntityRef<VHost> _VHost;
		
		private EntityRef<VNetwork> _VNetwork;
	}
}
