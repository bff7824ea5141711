/*
 * Maps rows of main.tsm_policy_cloptsets to a LINQ to SQL entity keyed by OptionSetName, with
 * three further nullable text columns. Each setter compares the new value with the stored one and,
 * only when they differ, raises PropertyChanging before the write and PropertyChanged after it.
 * This lets a DataContext track edits and lets bound views refresh.
 */
namespace Selrifen.ManagedAPI
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.tsm_policy_cloptsets")]
	public class TsmPolicyClopTSets : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		 /// <summary>
		 /// One shared instance with an empty property name is passed on every PropertyChanging
		 /// raise, so handlers cannot tell from these arguments which property is about to change.
		 /// </summary>
		 private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _description;
		
		private string _lastUpdateBy;

        private string _optionSetName;

		private string _profile;
		
		public TsmPolicyClopTSets()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="text", CanBeNull=true, Name="description", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				if ((this._description != value))
				{
					this.SendPropertyChanging();
					this._description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastUpdateBy", DbType="text", CanBeNull=true, Name="last_update_by", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string LastUpdateBy
		{
			get
			{
				return this._lastUpdateBy;
			}
			set
			{
				if ((this._lastUpdateBy != value))
				{
					this.SendPropertyChanging();
					this._lastUpdateBy = value;
					this.SendPropertyChanged("LastUpdateBy");
				}
			}
		}
		
		/// <summary>
		/// OptionSetName is the primary key, so LINQ to SQL uses it as the row's identity when
		/// tracking, updating and deleting this entity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionSetName", DbType="text", IsPrimaryKey=true, Name="optionset_name", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string OptionSetName
		{
			get
			{
				return this._optionSetName;
			}
			set
			{
				if ((this._optionSetName != value))
				{
					// Raising PropertyChanging before the assignment lets the DataContext copy the
					// original values while they are still intact.
					this.SendPropertyChanging();
					this._optionSetName = value;
					this.SendPropertyChanged("OptionSetName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_profile", DbType="text", CanBeNull=true, Name="profile", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Profile
		{
			get
			{
				return this._profile;
			}
			set
			{
				if ((this._profile != value))
				{
					this.SendPropertyChanging();
					this._profile = value;
					this.SendPropertyChanged("Profile");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		
		
		protected virtual void SendPropertyChanging()
		{
            // Copying the event to a local first means a handler removed on another thread,
            // between the null check and the call, cannot cause a NullReferenceException.
            var propertyChanging = this.PropertyChanging;
            if (propertyChanging != null)
                propertyChanging(this, emptyChangingEventArgs);
		}
		
		/// <summary>
		/// Unlike the shared empty arguments, these carry the actual property name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
            var propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
