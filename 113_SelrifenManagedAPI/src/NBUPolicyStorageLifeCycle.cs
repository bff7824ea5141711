/*
 * Maps rows of main.nbu_policy_storagelifecycle onto NBUPolicyStorageLifeCycle objects through
 * LINQ to SQL attributes. Unlike the schedule tables, it has no policyName or scheduleName column,
 * and Name is its naming column. Each of its 21 columns is mapped as text, including
 * Operation_Index and Retention_Period. A stored "3" therefore arrives as the string "3", and any
 * numeric use needs an explicit parse outside this class. Loading writes values into the Storage
 * fields directly, and the setters copy only differing strings.
 */
namespace Selrifen.ManagedAPI
{

/// <summary>
/// No column is marked IsPrimaryKey, so this entity can be queried but not submitted as an insert,
/// update or delete through a DataContext. Each query also yields fresh objects.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_storagelifecycle")]
public class NBUPolicyStorageLifeCycle
{
	/// <summary>
	/// Fields are declared in an order that differs from the properties below. LINQ to SQL ties
	/// each column to its field by the Storage string, so declaration order has no effect on
	/// mapping.
	/// </summary>
	private string _alternateReadServer;
	private string _dataClassification;
	private string _deferredDuplication;
	private string _duplicationJobPriority;
	private string _enableAutomaticRemoteImport;
	private string _importPriority;
	private string _name;
	/// <summary>
	/// The operation ID and index are strings, so comparing or sorting them works on text: "10"
	/// sorts before "9".
	/// </summary>
	private string _operationID;
	private string _operationIndex;
	private string _preserveMultiplexing;
	/// <summary>
	/// Retention period and type are both strings, and this class converts neither of them.
	/// </summary>
	private string _retentionPeriod;
	private string _retentionType;
	private string _serverGroup;
	private string _source;
	private string _state;
	private string _storageUnit;
	private string _useFor;
	private string _version;
	private string _volumePool;
	private string _windowName;
	private string _windowCloseOption;
	/// <summary>
	/// LINQ to SQL calls this constructor for each row, then writes column values into the fields
	/// named by Storage without going through the setters.
	/// </summary>
	public NBUPolicyStorageLifeCycle()
	{
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alternateReadServer", Name="Alternate_Read_Server", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string AlternateReadServer
	{
		get
		{
			return this._alternateReadServer;
		}
		set
		{
				// String != compares contents: setting "a" over "a" skips, while setting null over
				// "a" assigns null.
				if ((this._alternateReadServer != value))
				{
					this._alternateReadServer = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataClassification", Name="Data_Classification", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string DataClassification
	{
		get
		{
			return this._dataClassification;
		}
		set
		{
				if ((this._dataClassification != value))
				{
					this._dataClassification = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_duplicationJobPriority", Name="Duplication_job_priority", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string DuplicationJobPriority
	{
		get
		{
			return this._duplicationJobPriority;
		}
		set
		{
				if ((this._duplicationJobPriority != value))
				{
					this._duplicationJobPriority = value;
				}
			}
	}
	
	/// <summary>
	/// This mapping declares no key on Name, so LINQ to SQL does not treat two rows with the same
	/// Name as one object.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", Name="Name", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string Name
	{
		get
		{
			return this._name;
		}
		set
		{
				if ((this._name != value))
				{
					this._name = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_preserveMultiplexing", Name="Preserve_Multiplexing", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string PreserveMultiplexing
	{
		get
		{
			return this._preserveMultiplexing;
		}
		set
		{
				if ((this._preserveMultiplexing != value))
				{
					this._preserveMultiplexing = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionPeriod", Name="Retention_Period", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string RetentionPeriod
	{
		get
		{
			return this._retentionPeriod;
		}
		set
		{
				if ((this._retentionPeriod != value))
				{
					this._retentionPeriod = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionType", Name="Retention_Type", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string RetentionType
	{
		get
		{
			return this._retentionType;
		}
		set
		{
				if ((this._retentionType != value))
				{
					this._retentionType = value;
				}
			}
	}
	
	/// <summary>
	/// Server_Group is also a column of the schedule table, but no association links the two
	/// classes, so matching them is up to a query.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverGroup", Name="Server_Group", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string ServerGroup
	{
		get
		{
			return this._serverGroup;
		}
		set
		{
				if ((this._serverGroup != value))
				{
					this._serverGroup = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_state", Name="State", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string State
	{
		get
		{
			return this._state;
		}
		set
		{
				if ((this._state != value))
				{
					this._state = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnit", Name="Storage_Unit", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string StorageUnit
	{
		get
		{
			return this._storageUnit;
		}
		set
		{
				if ((this._storageUnit != value))
				{
					this._storageUnit = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_useFor", Name="Use_for", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string UseFor
	{
		get
		{
			return this._useFor;
		}
		set
		{
				if ((this._useFor != value))
				{
					this._useFor = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumePool", Name="Volume_Pool", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string VolumePool
	{
		get
		{
			return this._volumePool;
		}
		set
		{
				if ((this._volumePool != value))
				{
					this._volumePool = value;
				}
			}
	}
	
	/// <summary>
	/// Version comes back verbatim as stored, and no parsing into System.Version happens here.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", Name="Version", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string Version
	{
		get
		{
			return this._version;
		}
		set
		{
				if ((this._version != value))
				{
					this._version = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_importPriority", Name="Import_Priority", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string ImportPriority
	{
		get
		{
			return this._importPriority;
		}
		set
		{
				if ((this._importPriority != value))
				{
					this._importPriority = value;
				}
			}
	}
	
	/// <summary>
	/// Stored as text, this column is returned as a string. The setter accepts any string, null
	/// included, without checking it.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_enableAutomaticRemoteImport", Name="Enable_Automatic_Remote_Import", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string EnableAutomaticRemoteImport
	{
		get
		{
			return this._enableAutomaticRemoteImport;
		}
		set
		{
				if ((this._enableAutomaticRemoteImport != value))
				{
					this._enableAutomaticRemoteImport = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_source", Name="Source", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string Source
	{
		get
		{
			return this._source;
		}
		set
		{
				if ((this._source != value))
				{
					this._source = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_operationID", Name="Operation_ID", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string OperationID
	{
		get
		{
			return this._operationID;
		}
		set
		{
				if ((this._operationID != value))
				{
					this._operationID = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_operationIndex", Name="Operation_Index", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string OperationIndex
	{
		get
		{
			return this._operationIndex;
		}
		set
		{
				if ((this._operationIndex != value))
				{
					this._operationIndex = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_windowName", Name="Window_Name", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string WindowName
	{
		get
		{
			return this._windowName;
		}
		set
		{
				if ((this._windowName != value))
				{
					this._windowName = value;
				}
			}
	}
	
	/// <summary>
	/// WindowName and WindowCloseOption are text only. Nothing connects them to
	/// NBUPolicyScheduleWindow rows, whose columns are policyName, scheduleName, open, close and
	/// dayOfWeek.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_windowCloseOption", Name="Window_Close_Option", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string WindowCloseOption
	{
		get
		{
			return this._windowCloseOption;
		}
		set
		{
				if ((this._windowCloseOption != value))
				{
					this._windowCloseOption = value;
				}
			}
	}
	
	/// <summary>
	/// Adding a column needs both a private field and a property whose Storage names that field
	/// exactly; otherwise the mapping fails when the model is built.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deferredDuplication", Name="Deferred_Duplication", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string DeferredDuplication
	{
		get
		{
			return this._deferredDuplication;
		}
		set
		{
				if ((this._deferredDuplication != value))
				{
					this._deferredDuplication = value;
				}
			}
	}
}
}
