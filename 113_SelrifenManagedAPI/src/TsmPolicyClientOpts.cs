/*
 * Holds one row of main.tsm_policy_clientopts: seven columns, each carried by a private field and
 * a property whose Column attribute gives the column name, type and Storage field. It works like
 * the other row classes without change events. No column is marked as primary key, and instances
 * start with every value null.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using DbLinq;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI {
	// BEGIN DBLINQ

	[Table(Name="main.tsm_policy_clientopts")]
	public class TsmPolicyClientOpts {
		
		private string _force;
		
		private string _obsolete;
		
		private string _optionName;
		
		private string _optionSetName;
		
		private string _optionValue;
		
		/// <summary>
		/// Nullable so a NULL in the integer column seqnumber reads as null rather than 0.
		/// </summary>
		private System.Nullable<long> _seqnUmber;
		
		private string _whenObsolete;
		
		public TsmPolicyClientOpts() {
		}
		[Column(Storage="_force", Name="force", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Force {
			get {
				return this._force;
			}
			set {
				if ((this._force != value)) {
					this._force = value;
				}
			}
		}
		
		[Column(Storage="_obsolete", Name="obsolete", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Obsolete {
			get {
				return this._obsolete;
			}
			set {
				if ((this._obsolete != value)) {
					this._obsolete = value;
				}
			}
		}
		
		[Column(Storage="_optionName", Name="option_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string OptionName {
			get {
				return this._optionName;
			}
			set {
				if ((this._optionName != value)) {
					this._optionName = value;
				}
			}
		}
		
		/// <summary>
		/// Maps a column named optionset_name, the same name TsmPolicyClopTSets uses for its
		/// primary key. No association attribute links the two classes here, so any joining must be
		/// written in queries.
		/// </summary>
		[Column(Storage="_optionSetName", Name="optionset_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string OptionSetName {
			get {
				return this._optionSetName;
			}
			set {
				if ((this._optionSetName != value)) {
					this._optionSetName = value;
				}
			}
		}
		
		[Column(Storage="_optionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string OptionValue {
			get {
				return this._optionValue;
			}
			set {
				if ((this._optionValue != value)) {
					this._optionValue = value;
				}
			}
		}
		
		[Column(Storage="_seqnUmber", Name="seqnumber", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> SeqNumber {
			get {
				return this._seqnUmber;
			}
			set {
				if ((this._seqnUmber != value)) {
					this._seqnUmber = value;
				}
			}
		}
		
		[Column(Storage="_whenObsolete", Name="when_obsolete", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string WhenObsolete {
			get {
				return this._whenObsolete;
			}
			set {
				// Assigning the same text again is skipped by the guard. A null and an empty
				// string are treated as different values.
				if ((this._whenObsolete != value)) {
					this._whenObsolete = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
// END DBLINQ
