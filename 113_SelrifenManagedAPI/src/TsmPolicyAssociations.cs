/*
 * Maps rows of main.tsm_policy_associations onto objects created by LINQ to SQL. Each row ties a
 * node name to a schedule name within a domain and carries chg_admin and chg_time. The domain_name
 * and schedule_name columns share their names with the schedule table, so queries can match rows
 * of the two tables on those values.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.tsm_policy_associations")]
	public class TsmPolicyAssociations {

		private string _chGAdMiN;

		private long? _chGTime;

		private string _domainName;

		private string _nodeName;

		private string _scheduleName;

		public TsmPolicyAssociations() {
		}

		[Column(Storage="_chGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ChgAdmin {
			get {
				return _chGAdMiN;
			}
			set {
				if (_chGAdMiN != value) {
					_chGAdMiN = value;
				}
			}
		}

		[Column(Storage="_chGTime", Name="chg_time", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? ChgTime {
			get {
				return _chGTime;
			}
			// A NULL chg_time read from the database stays null; assigning 0 later still stores 0,
			// because oldValue == null forces the store.
			set {
				long? oldValue = _chGTime;
				if (value.GetValueOrDefault() != oldValue.GetValueOrDefault() || value == null || oldValue == null)
				{
					_chGTime = value;
				}
			}
		}

		[Column(Storage="_domainName", Name="domain_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DomainName {
			get {
				return _domainName;
			}
			set {
				if (_domainName != value) {
					_domainName = value;
				}
			}
		}

		[Column(Storage="_nodeName", Name="node_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string NodeName {
			get {
				return _nodeName;
			}
			set {
				if (_nodeName != value) {
					_nodeName = value;
				}
			}
		}

		[Column(Storage="_scheduleName", Name="schedule_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ScheduleName {
			get {
				return _scheduleName;
			}
			set {
				if (_scheduleName != value) {
					_scheduleName = value;
				}
			}
		}
	}
}
