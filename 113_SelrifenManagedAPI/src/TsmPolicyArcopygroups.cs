/*
 * Maps rows of main.tsm_policy_ar_copygroups onto TsmPolicyARCopyGroups objects through LINQ to
 * SQL. Each row carries domain, set, class and copy group names, a destination, the retinit,
 * retmin and retver settings, serialization, profile, and the chg_admin and chg_time pair. Only
 * chg_time is an integer column, held as long?; every other column is text. As with the other
 * mapped classes, LINQ to SQL fills the fields directly and no column is a primary key.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Each property maps one column, and the class holds no logic beyond storing values.
	/// </summary>
	[Table(Name="main.tsm_policy_ar_copygroups")]
	public class TsmPolicyARCopyGroups
	{
		private string _chGAdMiN;

		private long? _chGTime;

		private string _className;

		private string _copyGroupName;

		private string _destination;

		private string _domainName;

		private string _profile;

		private string _retInIt;

		private string _retMiN;

		private string _retVer;

		private string _serialization;

		private string _setName;

		public TsmPolicyARCopyGroups() {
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
			// The new value is stored in every case except two equal non-null numbers; for
			// example, old 10 and new null stores null because value == null is true.
			set {
				long? oldValue = _chGTime;
				if (value.GetValueOrDefault() != oldValue.GetValueOrDefault() || value == null || oldValue == null)
				{
					_chGTime = value;
				}
			}
		}

		[Column(Storage="_className", Name="class_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ClassName {
			get {
				return _className;
			}
			set {
				if (_className != value) {
					_className = value;
				}
			}
		}

		[Column(Storage="_copyGroupName", Name="copygroup_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string CopyGroupName {
			get {
				return _copyGroupName;
			}
			set {
				if (_copyGroupName != value) {
					_copyGroupName = value;
				}
			}
		}

		[Column(Storage="_destination", Name="destination", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Destination {
			get {
				return _destination;
			}
			set {
				if (_destination != value) {
					_destination = value;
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

		[Column(Storage="_profile", Name="profile", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Profile {
			get {
				return _profile;
			}
			set {
				if (_profile != value) {
					_profile = value;
				}
			}
		}

		/// <summary>
		/// RetInit, RetMIn and RetVer are text columns, so even numeric values come back as
		/// strings.
		/// </summary>
		[Column(Storage="_retInIt", Name="retinit", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string RetInit {
			get {
				return _retInIt;
			}
			set {
				if (_retInIt != value) {
					_retInIt = value;
				}
			}
		}

		[Column(Storage="_retMiN", Name="retmin", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string RetMIn {
			get {
				return _retMiN;
			}
			set {
				if (_retMiN != value) {
					_retMiN = value;
				}
			}
		}

		[Column(Storage="_retVer", Name="retver", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string RetVer {
			get {
				return _retVer;
			}
			set {
				if (_retVer != value) {
					_retVer = value;
				}
			}
		}

		[Column(Storage="_serialization", Name="serialization", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Serialization {
			get {
				return _serialization;
			}
			set {
				if (_serialization != value) {
					_serialization = value;
				}
			}
		}

		/// <summary>
		/// Adding a column means adding a field, a property and a Column attribute whose Storage
		/// names that field exactly.
		/// </summary>
		[Column(Storage="_setName", Name="set_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string SetName {
			get {
				return _setName;
			}
			set {
				if (_setName != value) {
					_setName = value;
				}
			}
		}
	}
}
