/*
 * Maps rows of the main.vcluster table to objects through DbLinq attributes. Each column property
 * just reads or writes its own field. Two links join the cluster to its data center and to the
 * host-cluster rows that point at it. The VDataCenter setter keeps the object link, the
 * DataCenterKey field and the data center's VClusters collection in step, and the constructor
 * makes changes to VHostClusters update each row's back-reference.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using DbLinq.Data.Linq;

namespace Selrifen.ManagedAPI
{
	[Table(Name = "main.vcluster")]
	public class VCluster
	{
		/// <summary>
		/// Every column uses AutoSync.Never, so values the database assigns on insert or update are
		/// not read back into these fields; they keep what was loaded or set in code.
		/// </summary>
		private string _clusterKey;

		private string _clusterName;

		/// <summary>
		/// Integer columns map to long?, so a NULL in the row reads as null rather than zero.
		/// </summary>
		private long? _cpuEffective;

		private long? _cpuNumCores;

		private long? _cpuNumThreads;

		private long? _cpuTotal;

		private string _dataCenterKey;

		private long? _hostsEffectiveNum;

		private long? _hostsNum;

		private long? _memoryEffective;

		private long? _memoryTotal;

		private long? _overallStatus;

		private long? _swapPlacement;

		/// <summary>
		/// Holds the VHostCluster rows whose ClusterKey equals this cluster's ClusterKey; it is
		/// built in the constructor with add and remove callbacks.
		/// </summary>
		private EntitySet<VHostCluster> _VHostClusters;

		private EntityRef<VDataCenter> _VDataCenter;

		[Column(Storage = "_clusterKey", Name = "cluster_key", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ClusterKey
		{
			get
			{
				return _clusterKey;
			}
			set
			{
				if ((_clusterKey != value))
				{
					_clusterKey = value;
				}
			}
		}

		[Column(Storage = "_clusterName", Name = "cluster_name", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ClusterName
		{
			get
			{
				return _clusterName;
			}
			set
			{
				if ((_clusterName != value))
				{
					_clusterName = value;
				}
			}
		}

		[Column(Storage = "_cpuEffective", Name = "cpu_effective", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? CpuEffective
		{
			get
			{
				return _cpuEffective;
			}
			set
			{
				if ((_cpuEffective != value))
				{
					_cpuEffective = value;
				}
			}
		}

		[Column(Storage = "_cpuNumCores", Name = "cpu_num_cores", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? CpuNumCores
		{
			get
			{
				return _cpuNumCores;
			}
			set
			{
				if ((_cpuNumCores != value))
				{
					_cpuNumCores = value;
				}
			}
		}

		[Column(Storage = "_cpuNumThreads", Name = "cpu_num_threads", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? CpuNumThreads
		{
			get
			{
				return _cpuNumThreads;
			}
			set
			{
				if ((_cpuNumThreads != value))
				{
					_cpuNumThreads = value;
				}
			}
		}

		[Column(Storage = "_cpuTotal", Name = "cpu_total", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? CpuTotal
		{
			get
			{
				return _cpuTotal;
			}
			set
			{
				if ((_cpuTotal != value))
				{
					_cpuTotal = value;
				}
			}
		}

		[Column(Storage = "_dataCenterKey", Name = "datacenter_key", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DataCenterKey
		{
			get
			{
				return _dataCenterKey;
			}
			// Writes only the key and leaves _VDataCenter as it is; key and link stay matched only
			// when changes go through the VDataCenter setter.
			set
			{
				if ((_dataCenterKey != value))
				{
					_dataCenterKey = value;
				}
			}
		}

		[Column(Storage = "_hostsEffectiveNum", Name = "hosts_effective_num", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? HostsEffectiveNum
		{
			get
			{
				return _hostsEffectiveNum;
			}
			set
			{
				if ((_hostsEffectiveNum != value))
				{
					_hostsEffectiveNum = value;
				}
			}
		}

		[Column(Storage = "_hostsNum", Name = "hosts_num", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? HostsNum
		{
			get
			{
				return _hostsNum;
			}
			set
			{
				if ((_hostsNum != value))
				{
					_hostsNum = value;
				}
			}
		}

		[Column(Storage = "_memoryEffective", Name = "memory_effective", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? MemoryEffective
		{
			get
			{
				return _memoryEffective;
			}
			set
			{
				if ((_memoryEffective != value))
				{
					_memoryEffective = value;
				}
			}
		}

		[Column(Storage = "_memoryTotal", Name = "memory_total", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? MemoryTotal
		{
			get
			{
				return _memoryTotal;
			}
			set
			{
				if ((_memoryTotal != value))
				{
					_memoryTotal = value;
				}
			}
		}

		[Column(Storage = "_overallStatus", Name = "overall_status", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? OverallStatus
		{
			get
			{
				return _overallStatus;
			}
			set
			{
				if ((_overallStatus != value))
				{
					_overallStatus = value;
				}
			}
		}

		[Column(Storage = "_swapPlacement", Name = "swap_placement", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? SwapPlacement
		{
			get
			{
				return _swapPlacement;
			}
			set
			{
				if ((_swapPlacement != value))
				{
					_swapPlacement = value;
				}
			}
		}

		[Association(Storage = "_VHostClusters", OtherKey = "ClusterKey", ThisKey = "ClusterKey", Name = "VCluster_VHostCluster")]
		[DebuggerNonUserCode]
		public EntitySet<VHostCluster> VHostClusters
		{
			get
			{
				return _VHostClusters;
			}
			// Replaces the whole set; the new set keeps whatever callbacks it was built with, not
			// the ones wired in the constructor.
			set
			{
				_VHostClusters = value;
			}
		}

		[Association(Storage = "_VDataCenter", OtherKey = "DataCenterKey", ThisKey = "DataCenterKey", Name = "VDataCenter_VCluster", IsForeignKey = true)]
		[DebuggerNonUserCode]
		public VDataCenter VDataCenter
		{
			get
			{
				return _VDataCenter.Entity;
			}
			set
			{
				// Compares references through object, so no overloaded equality is used; assigning
				// the current data center again does nothing and cannot add this cluster twice.
				if (((object)_VDataCenter.Entity != (object)value))
				{
					if ((_VDataCenter.Entity != null))
					{
						VDataCenter entity = _VDataCenter.Entity;
						// The reference is cleared before this cluster is removed from the old
						// center's VClusters, so a nested set to null caused by that removal
						// matches the check above and returns at once.
						_VDataCenter.Entity = null;
						entity.VClusters.Remove(this);
					}
					_VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VClusters.Add(this);
						// Copies the center's key so the foreign-key column matches the link;
						// moving from center A to B removes this cluster from A.VClusters, adds it
						// to B.VClusters and sets _dataCenterKey to B's key.
						_dataCenterKey = value.DataCenterKey;
					}
					else
					{
						// Clearing the link also clears the key.
						_dataCenterKey = null;
					}
				}
			}
		}

		public VCluster()
		{
			// The first callback runs when a row is added to the set, the second when one is
			// removed.
			_VHostClusters = new EntitySet<VHostCluster>(new Action<VHostCluster>(VHostClusters_Attach), new Action<VHostCluster>(VHostClusters_Detach));
		}

		private void VHostClusters_Attach(VHostCluster entity)
		{
			// Points the added row back at this cluster so both sides of the link agree.
			entity.VCluster = this;
		}

		private void VHostClusters_Detach(VHostCluster entity)
		{
			entity.VCluster = null;
		}
	}
}
