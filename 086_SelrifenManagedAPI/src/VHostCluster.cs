/*
 * Maps a row of main.vhost_cluster, which pairs one host with one cluster through HostKey and
 * ClusterKey. Each reference setter leaves the old parent's VHostClusters, joins the new parent's
 * and copies that parent's key into the local key field, or nulls the key when detached. The
 * equality check at the top, together with storing or clearing the reference before touching the
 * parent's collection, lets the parents' collection callbacks call back in without looping.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vhost_cluster")]
	public class VHostCluster
	{
        public VHostCluster()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clusterKey", Name="cluster_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClusterKey
		{
			get
			{
				return this._clusterKey;
			}
			set
			{
				if ((this._clusterKey != value))
				{
					this._clusterKey = value;
				}
			}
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHost", OtherKey="HostKey", ThisKey="HostKey", Name="VHost_VHostCluster", IsForeignKey=true)]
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
						previousVHost.VHostClusters.Remove(this);
					}
					this._VHost.Entity = value;
					if ((value != null))
					{
						value.VHostClusters.Add(this);
						// Example: moving from host A to host B leaves the row only in B's
						// VHostClusters, with _hostKey equal to B's HostKey.
						this._hostKey = value.HostKey;
					}
					else
					{
						this._hostKey = default(string);
					}
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VCluster", OtherKey="ClusterKey", ThisKey="ClusterKey", Name="VCluster_VHostCluster", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VCluster VCluster
		{
			get
			{
				return this._VCluster.Entity;
			}
			set
			{
				if ((this._VCluster.Entity != value))
				{
					if ((this._VCluster.Entity != null))
					{
						VCluster previousVCluster = this._VCluster.Entity;
						this._VCluster.Entity = null;
						previousVCluster.VHostClusters.Remove(this);
					}
					this._VCluster.Entity = value;
					if ((value != null))
					{
						value.VHostClusters.Add(this);
						this._clusterKey = value.ClusterKey;
					}
					else
					{
						this._clusterKey = default(string);
					}
				}
			}
		}

        /// <summary>
        /// Set either through the key properties or by the association setters; writing a key
        /// property does not change the matching reference.
        /// </summary>
        private string _clusterKey;

        private string _hostKey;
		
		private EntityRef<VHost> _VHost;
		
		private EntityRef<VCluster> _VCluster;
	}
}
