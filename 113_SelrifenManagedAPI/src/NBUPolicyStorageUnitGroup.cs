/*
 * Maps rows of main.nbu_policy_storageunitgroup, each pairing a storage unit group name with a
 * storage unit name, onto objects read through LINQ to SQL; both columns are text and neither is a
 * primary key.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.nbu_policy_storageunitgroup")]
	public class NBUPolicyStorageUnitGroup {

		private string _storageUnitGroupName;

		private string _storageUnitName;

		/// <summary>
		/// Parameterless constructor that LINQ to SQL uses to create one object per row.
		/// </summary>
		public NBUPolicyStorageUnitGroup() {
		}

		[Column(Storage="_storageUnitGroupName", Name="storageUnitGroupName", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string StorageUnitGroupName {
			get {
				return _storageUnitGroupName;
			}
			set {
				if (_storageUnitGroupName != value) {
					_storageUnitGroupName = value;
				}
			}
		}

		[Column(Storage="_storageUnitName", Name="storageUnitName", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string StorageUnitName {
			get {
				return _storageUnitName;
			}
			set {
				if (_storageUnitName != value) {
					_storageUnitName = value;
				}
			}
		}
	}
}
