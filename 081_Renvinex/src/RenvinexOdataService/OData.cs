namespace Renvinex.RenvinexOdataService
{
	/// <summary>
	/// There are no comments for Renvinex.RenvinexOdataService.BackupGroupPluginsSingle in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[Microsoft.OData.Client.OriginalNameAttribute("BackupGroupPluginsSingle")]
	public class BackupGroupPluginsSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupGroupPlugins>
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private FeaturesSingle _Plugin;
		
		/// <summary>
		/// Initialize a new BackupGroupPluginsSingle object.
		/// </summary>
		public BackupGroupPluginsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
				base(context, path)
		{
		}
		
		/// <summary>
		/// Initialize a new BackupGroupPluginsSingle object.
		/// </summary>
		public BackupGroupPluginsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
				base(context, path, isComposable)
		{
		}
		
		/// <summary>
		/// Initialize a new BackupGroupPluginsSingle object.
		/// </summary>
		public BackupGroupPluginsSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupGroupPlugins> query) : 
				base(query)
		{
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Plugin")]
		public virtual FeaturesSingle Plugin
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._Plugin == null))
				{
					this._Plugin = new FeaturesSingle(this.Context, this.GetPath("Plugin"));
				}
				return this._Plugin;
			}
		}
	}
	/// <summary>
	/// There are no comments for BackupGroupPlugins in the schema.
	/// </summary>
	[Microsoft.OData.Client.KeyAttribute("Id")]
	[Microsoft.OData.Client.OriginalNameAttribute("BackupGroupPlugins")]
	public class BackupGroupPlugins : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _Id;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _BackupGroupId;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _PluginId;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _Allocated;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Features _Plugin;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public static BackupGroupPlugins CreateBackupGroupPlugins(long ID, long backupGroupId, long pluginId, long allocated)
		{
			BackupGroupPlugins backupGroupPlugins = new BackupGroupPlugins();
			backupGroupPlugins.Id = ID;
			backupGroupPlugins.BackupGroupId = backupGroupId;
			backupGroupPlugins.PluginId = pluginId;
			backupGroupPlugins.Allocated = allocated;
			return backupGroupPlugins;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Id")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
		public virtual long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
				this.OnPropertyChanged("Id");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("BackupGroupId")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BackupGroupId is required.")]
		public virtual long BackupGroupId
		{
			get
			{
				return this._BackupGroupId;
			}
			set
			{
				this._BackupGroupId = value;
				this.OnPropertyChanged("BackupGroupId");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("PluginId")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="PluginId is required.")]
		public virtual long PluginId
		{
			get
			{
				return this._PluginId;
			}
			set
			{
				this._PluginId = value;
				this.OnPropertyChanged("PluginId");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Allocated")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Allocated is required.")]
		public virtual long Allocated
		{
			get
			{
				return this._Allocated;
			}
			set
			{
				this._Allocated = value;
				this.OnPropertyChanged("Allocated");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Plugin")]
		public virtual Features Plugin
		{
			get
			{
				return this._Plugin;
			}
			set
			{
				this._Plugin = value;
				this.OnPropertyChanged("Plugin");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		protected virtual void OnPropertyChanged(string property)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
			}
		}
	}
	/// <summary>
	/// There are no comments for Renvinex.RenvinexOdataService.BackupGroupStoragePoolsSingle in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[Microsoft.OData.Client.OriginalNameAttribute("BackupGroupStoragePoolsSingle")]
	public class BackupGroupStoragePoolsSingle : Microsoft.OData.Client.DataServiceQuerySingle<BackupGroupStoragePools>
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private BackupGroupsSingle _BackupGroup;

		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private StoragePoolsSingle _StoragePool;

		/// <summary>
		/// Initialize a new BackupGroupStoragePoolsSingle object.
		/// </summary>
		public BackupGroupStoragePoolsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
				base(context, path)
		{
		}
		
		/// <summary>
		/// Initialize a new BackupGroupStoragePoolsSingle object.
		/// </summary>
		public BackupGroupStoragePoolsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
				base(context, path, isComposable)
		{
		}
		
		/// <summary>
		/// Initialize a new BackupGroupStoragePoolsSingle object.
		/// </summary>
		public BackupGroupStoragePoolsSingle(Microsoft.OData.Client.DataServiceQuerySingle<BackupGroupStoragePools> query) : 
				base(query)
		{
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("BackupGroup")]
		public virtual BackupGroupsSingle BackupGroup
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._BackupGroup == null))
				{
					this._BackupGroup = new BackupGroupsSingle(this.Context, this.GetPath("BackupGroup"));
				}
				return this._BackupGroup;
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("StoragePool")]
		public virtual StoragePoolsSingle StoragePool
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._StoragePool == null))
				{
					this._StoragePool = new StoragePoolsSingle(this.Context, this.GetPath("StoragePool"));
				}
				return this._StoragePool;
			}
		}
	}
	/// <summary>
	/// There are no comments for BackupGroupStoragePools in the schema.
	/// </summary>
	[Microsoft.OData.Client.KeyAttribute("Id")]
	[Microsoft.OData.Client.OriginalNameAttribute("BackupGroupStoragePools")]
	public class BackupGroupStoragePools : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _Id;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _BackupGroupId;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _StoragePoolId;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private BackupGroups _BackupGroup;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private StoragePools _StoragePool;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public static BackupGroupStoragePools CreateBackupGroupStoragePools(long ID, long backupGroupId, long storagePoolId)
		{
			BackupGroupStoragePools backupGroupStoragePools = new BackupGroupStoragePools();
			backupGroupStoragePools.Id = ID;
			backupGroupStoragePools.BackupGroupId = backupGroupId;
			backupGroupStoragePools.StoragePoolId = storagePoolId;
			return backupGroupStoragePools;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Id")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
		public virtual long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
				this.OnPropertyChanged("Id");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("BackupGroupId")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="BackupGroupId is required.")]
		public virtual long BackupGroupId
		{
			get
			{
				return this._BackupGroupId;
			}
			set
			{
				this._BackupGroupId = value;
				this.OnPropertyChanged("BackupGroupId");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("StoragePoolId")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="StoragePoolId is required.")]
		public virtual long StoragePoolId
		{
			get
			{
				return this._StoragePoolId;
			}
			set
			{
				this._StoragePoolId = value;
				this.OnPropertyChanged("StoragePoolId");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("BackupGroup")]
		public virtual BackupGroups BackupGroup
		{
			get
			{
				return this._BackupGroup;
			}
			set
			{
				this._BackupGroup = value;
				this.OnPropertyChanged("BackupGroup");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("StoragePool")]
		public virtual StoragePools StoragePool
		{
			get
			{
				return this._StoragePool;
			}
			set
			{
				this._StoragePool = value;
				this.OnPropertyChanged("StoragePool");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		protected virtual void OnPropertyChanged(string property)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
			}
		}
	}
	/// <summary>
	/// There are no comments for Renvinex.RenvinexOdataService.StoragePoolsSingle in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[Microsoft.OData.Client.OriginalNameAttribute("StoragePoolsSingle")]
	public class StoragePoolsSingle : Microsoft.OData.Client.DataServiceQuerySingle<StoragePools>
	{

		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceQuery<BackupGroupStoragePools> _BackupGroupStoragePools;

		/// <summary>
		/// Initialize a new StoragePoolsSingle object.
		/// </summary>
		public StoragePoolsSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
				base(context, path)
		{
		}
		
		/// <summary>
		/// Initialize a new StoragePoolsSingle object.
		/// </summary>
		public StoragePoolsSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
				base(context, path, isComposable)
		{
		}
		
		/// <summary>
		/// Initialize a new StoragePoolsSingle object.
		/// </summary>
		public StoragePoolsSingle(Microsoft.OData.Client.DataServiceQuerySingle<StoragePools> query) : 
				base(query)
		{
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("BackupGroupStoragePools")]
		public virtual Microsoft.OData.Client.DataServiceQuery<BackupGroupStoragePools> BackupGroupStoragePools
		{
			get
			{
				if ((this.IsComposable == false))
				{
					throw new System.NotSupportedException("The previous function is not composable.");
				}
				if ((this._BackupGroupStoragePools == null))
				{
					this._BackupGroupStoragePools = this.Context.CreateQuery<BackupGroupStoragePools>(GetPath("BackupGroupStoragePools"));
				}
				return this._BackupGroupStoragePools;
			}
		}

	}
	/// <summary>
	/// There are no comments for StoragePools in the schema.
	/// </summary>
	[Microsoft.OData.Client.KeyAttribute("Id")]
	[Microsoft.OData.Client.OriginalNameAttribute("StoragePools")]
	public class StoragePools : Microsoft.OData.Client.BaseEntityType, System.ComponentModel.INotifyPropertyChanged
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _Id;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private string _Name;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private long _SpaceManagementType;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private System.Nullable<int> _Threshold;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private string _ExtraProperties;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private string _Password;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private System.Nullable<int> _RegionId;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private bool _SearchEnabled;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private System.Nullable<int> _MaxAccountsPerSS;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private string _Owner;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public static StoragePools CreateStoragePools(long ID, long spaceManagementType, bool searchEnabled)
		{
			StoragePools storagePools = new StoragePools();
			storagePools.Id = ID;
			storagePools.SpaceManagementType = spaceManagementType;
			storagePools.SearchEnabled = searchEnabled;
			return storagePools;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Id")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Id is required.")]
		public virtual long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
				this.OnPropertyChanged("Id");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Name")]
		public virtual string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
				this.OnPropertyChanged("Name");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("SpaceManagementType")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="SpaceManagementType is required.")]
		public virtual long SpaceManagementType
		{
			get
			{
				return this._SpaceManagementType;
			}
			set
			{
				this._SpaceManagementType = value;
				this.OnPropertyChanged("SpaceManagementType");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Threshold")]
		public virtual System.Nullable<int> Threshold
		{
			get
			{
				return this._Threshold;
			}
			set
			{
				this._Threshold = value;
				this.OnPropertyChanged("Threshold");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("ExtraProperties")]
		public virtual string ExtraProperties
		{
			get
			{
				return this._ExtraProperties;
			}
			set
			{
				this._ExtraProperties = value;
				this.OnPropertyChanged("ExtraProperties");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Password")]
		public virtual string Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				this._Password = value;
				this.OnPropertyChanged("Password");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("RegionId")]
		public virtual System.Nullable<int> RegionId
		{
			get
			{
				return this._RegionId;
			}
			set
			{
				this._RegionId = value;
				this.OnPropertyChanged("RegionId");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("SearchEnabled")]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="SearchEnabled is required.")]
		public virtual bool SearchEnabled
		{
			get
			{
				return this._SearchEnabled;
			}
			set
			{
				this._SearchEnabled = value;
				this.OnPropertyChanged("SearchEnabled");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("MaxAccountsPerSS")]
		public virtual System.Nullable<int> MaxAccountsPerSS
		{
			get
			{
				return this._MaxAccountsPerSS;
			}
			set
			{
				this._MaxAccountsPerSS = value;
				this.OnPropertyChanged("MaxAccountsPerSS");
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public virtual string Owner
		{
			get
			{
				return this._Owner;
			}
			set
			{
				this._Owner = value;
				this.OnPropertyChanged("Owner");
			}
		}

		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		private Microsoft.OData.Client.DataServiceCollection<BackupGroupStoragePools> _BackupGroupStoragePools = new Microsoft.OData.Client.DataServiceCollection<BackupGroupStoragePools>(null, Microsoft.OData.Client.TrackingMode.None);

		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		[Microsoft.OData.Client.OriginalNameAttribute("BackupGroupStoragePools")]
		public virtual Microsoft.OData.Client.DataServiceCollection<BackupGroupStoragePools> BackupGroupStoragePools
		{
			get
			{
				return this._BackupGroupStoragePools;
			}
			set
			{
				this._BackupGroupStoragePools = value;
				this.OnPropertyChanged("BackupGroupStoragePools");
			}
		}

		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
		protected virtual void OnPropertyChanged(string property)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
			}
		}
	}
	/// <summary>
	/// There are no comments for Renvinex.RenvinexOdataService.RetentionPoliciesSingle in the schema.
	/// </summary>
	/// <KeyProperties>
	/// Id
	/// </KeyProperties>
	[Microsoft.OData.Client.OriginalNameAttribute("RetentionPoliciesSingle")]
	public class RetentionPoliciesSingle : Microsoft.OData.Client.DataServiceQuerySingle<RetentionPolicies>
	{
		/// <summary>
		/// Initialize a new RetentionPoliciesSingle object.
		/// </summary>
		public RetentionPoliciesSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
				base(context, path)
		{
		}
		
		/// <summary>
		/// Initialize a new RetentionPoliciesSingle object.
		/// </summary>
		public RetentionPoliciesSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
				base(context, path, isComposable)
		{
		}
		
		/// <summary>
		/// Initialize a new RetentionPoliciesSingle object.
		/// </summary>
		public RetentionPoliciesSingle(Microsoft.OData.Client.DataServiceQuerySingle<RetentionPolicies> query) : 
				base(query)
		{
		}
	}
}
