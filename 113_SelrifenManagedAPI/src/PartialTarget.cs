/*
 * Maps rows of main.PartialTarget, with a nullable integer id, a job key and a partial target
 * name, onto objects for LINQ to SQL queries.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.PartialTarget")]
	public class PartialTarget {

		private long? _id;

		private string _jobKey;

		private string _partialTarget1;

		public PartialTarget() {
		}

		[Column(Storage="_id", Name="id", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? ID {
			get {
				return _id;
			}
			// The value is stored unless old and new are both non-null and equal. With old null
			// and new 0, 0 != 0 is false but id == null is true, so 0 is stored; the null checks
			// keep GetValueOrDefault, which turns null into 0, from treating null and 0 as equal.
			set {
				long? id = _id;
				if (value.GetValueOrDefault() != id.GetValueOrDefault() || value == null || id == null)
				{
					_id = value;
				}
			}
		}

		[Column(Storage="_jobKey", Name="jobkey", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string JobKey {
			get {
				return _jobKey;
			}
			set {
				if (_jobKey != value) {
					_jobKey = value;
				}
			}
		}

		/// <summary>
		/// Field, property and column names all differ here; only the Storage and Name strings tie
		/// the property to partial_target.
		/// </summary>
		[Column(Storage="_partialTarget1", Name="partial_target", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string PartialTargetName {
			get {
				return _partialTarget1;
			}
			set {
				if (_partialTarget1 != value) {
					_partialTarget1 = value;
				}
			}
		}
	}
}
