/*
 * Holds one row of main.tsm_policy_cloptsets, keyed by OptionSetName, and reports edits through
 * INotifyPropertyChanging and INotifyPropertyChanged. Each setter that receives a different value
 * first raises PropertyChanging, then writes the field, then raises PropertyChanged with the
 * property name. A listener therefore sees the old value in the first event and the new one in the
 * second. Equal assignments raise nothing.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using DbLinq;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI {
	// BEGIN DBLINQ

	[Table(Name="main.tsm_policy_cloptsets")]
	public class TsmPolicyClopTSets : INotifyPropertyChanging, INotifyPropertyChanged {

		/// <summary>
		/// One shared instance whose property name is empty, reused for every PropertyChanging
		/// call. Handlers cannot learn from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private string _description;

		private string _lastUpdateBy;

		private string _optionSetName;

		private string _profile;

		public TsmPolicyClopTSets() {
		}
        [Column(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Description {
			get {
				return this._description;
			}
			set {
				if ((this._description != value)) {
					// Must run before the assignment so that a listener can still read the old
					// value. Moving it below the write would hand listeners the new value twice.
					this.SendPropertyChanging();
					this._description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[Column(Storage="_lastUpdateBy", Name="last_update_by", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string LastUpdateBy {
			get {
				return this._lastUpdateBy;
			}
			set {
				if ((this._lastUpdateBy != value)) {
					this.SendPropertyChanging();
					this._lastUpdateBy = value;
					this.SendPropertyChanged("LastUpdateBy");
				}
			}
		}
		
		/// <summary>
		/// IsPrimaryKey marks optionset_name as this table's key, so the mapper identifies each row
		/// of this class by that column alone.
		/// </summary>
		[Column(Storage="_optionSetName", Name="optionset_name", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string OptionSetName {
			get {
				return this._optionSetName;
			}
			set {
				if ((this._optionSetName != value)) {
					this.SendPropertyChanging();
					this._optionSetName = value;
					this.SendPropertyChanged("OptionSetName");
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
					this.SendPropertyChanging();
					this._profile = value;
					this.SendPropertyChanged("Profile");
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		[DebuggerNonUserCode()]
		protected virtual void SendPropertyChanging() {
			// The event field is null while no handler is subscribed, and this check avoids
			// calling a null delegate.
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		[DebuggerNonUserCode()]
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				// Creates new arguments on each call that carry the string literal passed by the
				// setter. If a property is renamed, its literal must change too or listeners will
				// see the old name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
// END DBLINQ
