/*
 * Holds one row of the main.tsm_policy_bu_copygroups table as a plain object. Each private field
 * backs one public property, and the Column attribute on that property ties it to a table column
 * by Name and DbType and names the field in Storage. The mapping layer builds instances through
 * the empty constructor and fills the named fields when it reads rows, while other code reads and
 * edits values through the properties. Nothing here raises change events, and no column carries
 * IsPrimaryKey.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using DbLinq;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI {
	// BEGIN DBLINQ

	[Table(Name="main.tsm_policy_bu_copygroups")]
	public class TsmPolicyBUCopyGroups {
		
		/// <summary>
		/// Backs ChgAdmIn. The Storage entry on that property must spell this field name exactly as
		/// written, mixed case included, because the mapping finds the field by that string.
		/// </summary>
		private string _chGAdMiN;
		
		/// <summary>
		/// Nullable so that a NULL in the integer column chg_time reads back as null, kept distinct
		/// from 0.
		/// </summary>
		private System.Nullable<long> _chGTime;
		
		private string _className;
		
		private string _copyGroupName;
		
		private string _destination;
		
		private string _domainName;
		
		private System.Nullable<long> _frequency;
		
		private string _mode;
		
		private string _profile;
		
		private string _retExtra;
		
		private string _retOnly;
		
		private string _serialization;
		
		private string _setName;
		
		private string _toCdEstination;
		
		private string _verdeLetEd;
		
		private string _vereXists;
		
		/// <summary>
		/// Leaves every field at its default of null, so a new instance stands for a row of all
		/// NULLs until its properties are set.
		/// </summary>
		public TsmPolicyBUCopyGroups() {
		}
		/// <summary>
		/// AutoSync.Never keeps the mapper from reading this column back after an insert or update,
		/// so the object keeps the value code assigned. DebuggerNonUserCode makes the debugger step
		/// over the accessors.
		/// </summary>
		[Column(Storage="_chGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ChgAdmIn {
			get {
				return this._chGAdMiN;
			}
			set {
				// String != compares contents ordinally, so assigning an equal string skips the
				// write. Null and any non-null string, including an empty one, count as different.
				if ((this._chGAdMiN != value)) {
					this._chGAdMiN = value;
				}
			}
		}
		
		[Column(Storage="_chGTime", Name="chg_time", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ChgTime {
			get {
				return this._chGTime;
			}
			set {
				// Lifted comparison on long?: null equals null but differs from every number, 0
				// included, so changing null to 0 or 0 to null does assign.
				if ((this._chGTime != value)) {
					this._chGTime = value;
				}
			}
		}
		
		[Column(Storage="_className", Name="class_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ClassName {
			get {
				return this._className;
			}
			set {
				if ((this._className != value)) {
					this._className = value;
				}
			}
		}
		
		[Column(Storage="_copyGroupName", Name="copygroup_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CopyGroupName {
			get {
				return this._copyGroupName;
			}
			set {
				if ((this._copyGroupName != value)) {
					this._copyGroupName = value;
				}
			}
		}
		
		[Column(Storage="_destination", Name="destination", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Destination {
			get {
				return this._destination;
			}
			set {
				if ((this._destination != value)) {
					this._destination = value;
				}
			}
		}
		
		[Column(Storage="_domainName", Name="domain_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DomainName {
			get {
				return this._domainName;
			}
			set {
				if ((this._domainName != value)) {
					this._domainName = value;
				}
			}
		}
		
		/// <summary>
		/// Follows the same nullable-integer pattern as ChgTime, and the getter returns null when
		/// the row held NULL in frequency.
		/// </summary>
		[Column(Storage="_frequency", Name="frequency", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Frequency {
			get {
				return this._frequency;
			}
			set {
				if ((this._frequency != value)) {
					this._frequency = value;
				}
			}
		}
		
		[Column(Storage="_mode", Name="mode", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Mode {
			get {
				return this._mode;
			}
			set {
				if ((this._mode != value)) {
					this._mode = value;
				}
			}
		}
		
		[Column(Storage="_profile", Name="profile", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Profile {
			get {
				return this._profile;
			}
			set {
				if ((this._profile != value)) {
					this._profile = value;
				}
			}
		}
		
		[Column(Storage="_retExtra", Name="retextra", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string RetExtra {
			get {
				return this._retExtra;
			}
			set {
				if ((this._retExtra != value)) {
					this._retExtra = value;
				}
			}
		}
		
		[Column(Storage="_retOnly", Name="retonly", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string RetOnly {
			get {
				return this._retOnly;
			}
			set {
				if ((this._retOnly != value)) {
					this._retOnly = value;
				}
			}
		}
		
		[Column(Storage="_serialization", Name="serialization", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Serialization {
			get {
				return this._serialization;
			}
			set {
				if ((this._serialization != value)) {
					this._serialization = value;
				}
			}
		}
		
		[Column(Storage="_setName", Name="set_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SetName {
			get {
				return this._setName;
			}
			set {
				if ((this._setName != value)) {
					this._setName = value;
				}
			}
		}
		
		/// <summary>
		/// The column is found through Name="toc_destination" and the field through Storage, so the
		/// property name can differ in form from both without breaking the mapping.
		/// </summary>
		[Column(Storage="_toCdEstination", Name="toc_destination", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string TocDestination {
			get {
				return this._toCdEstination;
			}
			set {
				if ((this._toCdEstination != value)) {
					this._toCdEstination = value;
				}
			}
		}
		
		[Column(Storage="_verdeLetEd", Name="verdeleted", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VerDeleted {
			get {
				return this._verdeLetEd;
			}
			set {
				if ((this._verdeLetEd != value)) {
					this._verdeLetEd = value;
				}
			}
		}
		
		[Column(Storage="_vereXists", Name="verexists", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VerExists {
			get {
				return this._vereXists;
			}
			set {
				if ((this._vereXists != value)) {
					// In this class the guard only skips redundant writes. With no change events
					// attached, assigning unconditionally would behave the same.
					this._vereXists = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
// END DBLINQ
