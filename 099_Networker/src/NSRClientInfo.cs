/*
 * Maps one row of the main.nsr_client_info table through LINQ to SQL attributes, describing a
 * client of a backup server: its names, policies, schedule, OS and flags. The mapped properties
 * are plain stores over private fields. The save set names and client aliases sit beside them in
 * memory without any column mapping. Save set names are collected through AddSaveSet and exposed
 * read-only through SaveSets.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using Selrifen.ManagedAPI;

namespace Networker
{
	/// <summary>
	/// Only properties with a Column attribute are part of the mapping, so ClientAliases and the
	/// save set lists are never read from or written to the table.
	/// </summary>
	[Table(Name="main.nsr_client_info")]
	public class NSRClientInfo
	{
		/// <summary>
		/// The list reference is readonly but its contents can be changed freely by callers;
		/// nothing in this class fills it.
		/// </summary>
		public readonly List<string> ClientAliases = new List<string>();
		/// <summary>
		/// Holds each save set name once, in the order first added through AddSaveSet.
		/// </summary>
		public readonly List<string> _saveSets = new List<string>();
		/// <summary>
		/// Stays null until SaveSets is first read, then caches the wrapper built there.
		/// </summary>
		public IReadOnlyList<string> _saveSetsReadOnly;

		private string _archiveServices;
		private string _browsePolicy;
		private string _clientID;
		private string _clientName;
		private string _clientOsType;
		private string _comment;
		private long? _cpus;
		private string _directive;
		private bool? _enablerInUse;
		private string _groupName;
		private bool? _ndmp;
		private string _netWorkerVersion;
		private string _retentionPolicy;
		private string _saveOperations;
		private string _schedule;
		private bool? _scheduledBackup;
		private string _serverName;
		private string _statistics;
		private bool? _virtualClient;

        /// <summary>
        /// Builds the wrapper once on first access and returns that same instance on every later
        /// call, so callers get a read-only interface over _saveSets rather than the list itself.
        /// </summary>
        public IReadOnlyList<string> SaveSets
        {
            get
            {
                if (_saveSetsReadOnly == null)
                {
                    _saveSetsReadOnly = new ReadOnlyListWrapper<string>(_saveSets);
                }
                return _saveSetsReadOnly;
            }
        }


        /// <summary>
        /// Only the name of the save set is kept. List.Contains uses ordinal, case-sensitive string
        /// equality, so "Daily" and "daily" are both stored. Each call is a linear scan of the
        /// list. A null argument throws NullReferenceException when SaveSetName is read.
        /// </summary>
        public void AddSaveSet(NSRClientSaveSet newSaveSet)
        {
            if (!_saveSets.Contains(newSaveSet.SaveSetName))
            {
                _saveSets.Add(newSaveSet.SaveSetName);
            }
        }

		public NSRClientInfo()
		{
		}

		/// <summary>
		/// Every mapped property follows this pattern: Storage names the private field, so LINQ to
		/// SQL reads and writes that field directly rather than going through the property.
		/// AutoSync.Never means values are not refreshed from the database after insert or update.
		/// </summary>
		[Column(Storage = "_archiveServices", Name = "archive_services", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ArchiveServices
		{
			get { return _archiveServices; }
			// The setter assigns only when the value differs and raises no change notification, so
			// setting an equal value has no effect.
			set
			{
				if (_archiveServices != value)
				{
					_archiveServices = value;
				}
			}
		}

		[Column(Storage = "_browsePolicy", Name = "browse_policy", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string BrowsePolicy
		{
			get { return _browsePolicy; }
			set
			{
				if (_browsePolicy != value)
				{
					_browsePolicy = value;
				}
			}
		}

		[Column(Storage = "_clientID", Name = "client_id", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ClientID
		{
			get { return _clientID; }
			set
			{
				if (_clientID != value)
				{
					_clientID = value;
				}
			}
		}

		/// <summary>
		/// CanBeNull = false makes client_name a required column, unlike the optional text columns
		/// around it.
		/// </summary>
		[Column(Storage = "_clientName", Name = "client_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public string ClientName
		{
			get { return _clientName; }
			set
			{
				if (_clientName != value)
				{
					_clientName = value;
				}
			}
		}

		[Column(Storage = "_clientOsType", Name = "client_os_type", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ClientOsType
		{
			get { return _clientOsType; }
			set
			{
				if (_clientOsType != value)
				{
					_clientOsType = value;
				}
			}
		}

		[Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Comment
		{
			get { return _comment; }
			set
			{
				if (_comment != value)
				{
					_comment = value;
				}
			}
		}

		/// <summary>
		/// The column is named "CPUs" and typed integer, while the property is long? so a missing
		/// count is stored as NULL.
		/// </summary>
		[Column(Storage = "_cpus", Name = "CPUs", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? Cpus
		{
			get { return _cpus; }
			set
			{
				if (_cpus != value)
				{
					_cpus = value;
				}
			}
		}

		[Column(Storage = "_directive", Name = "directive", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Directive
		{
			get { return _directive; }
			set
			{
				if (_directive != value)
				{
					_directive = value;
				}
			}
		}

		/// <summary>
		/// Bit columns map to bool? here and in the other flag properties, giving three states:
		/// true, false or NULL.
		/// </summary>
		[Column(Storage = "_enablerInUse", Name = "enabler_in_use", DbType = "bit", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public bool? EnablerInUse
		{
			get { return _enablerInUse; }
			set
			{
				if (_enablerInUse != value)
				{
					_enablerInUse = value;
				}
			}
		}

		[Column(Storage = "_groupName", Name = "group_name", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string GroupName
		{
			get { return _groupName; }
			set
			{
				if (_groupName != value)
				{
					_groupName = value;
				}
			}
		}

		[Column(Storage = "_ndmp", Name = "ndmp", DbType = "bit", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public bool? NDMP
		{
			get { return _ndmp; }
			set
			{
				if (_ndmp != value)
				{
					_ndmp = value;
				}
			}
		}

		[Column(Storage = "_netWorkerVersion", Name = "networker_version", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string NetWorkerVersion
		{
			get { return _netWorkerVersion; }
			set
			{
				if (_netWorkerVersion != value)
				{
					_netWorkerVersion = value;
				}
			}
		}

		[Column(Storage = "_retentionPolicy", Name = "retention_policy", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string RetentionPolicy
		{
			get { return _retentionPolicy; }
			set
			{
				if (_retentionPolicy != value)
				{
					_retentionPolicy = value;
				}
			}
		}

		[Column(Storage = "_saveOperations", Name = "save_operations", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string SaveOperations
		{
			get { return _saveOperations; }
			set
			{
				if (_saveOperations != value)
				{
					_saveOperations = value;
				}
			}
		}

		[Column(Storage = "_schedule", Name = "schedule", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Schedule
		{
			get { return _schedule; }
			set
			{
				if (_schedule != value)
				{
					_schedule = value;
				}
			}
		}

		[Column(Storage = "_scheduledBackup", Name = "scheduled_backup", DbType = "bit", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public bool? ScheduledBackup
		{
			get { return _scheduledBackup; }
			set
			{
				if (_scheduledBackup != value)
				{
					_scheduledBackup = value;
				}
			}
		}

		/// <summary>
		/// ServerName and ClientName are the only columns of this class marked CanBeNull = false.
		/// </summary>
		[Column(Storage = "_serverName", Name = "server_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public string ServerName
		{
			get { return _serverName; }
			set
			{
				if (_serverName != value)
				{
					_serverName = value;
				}
			}
		}

		[Column(Storage = "_statistics", Name = "statistics", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Statistics
		{
			get { return _statistics; }
			set
			{
				if (_statistics != value)
				{
					_statistics = value;
				}
			}
		}

		[Column(Storage = "_virtualClient", Name = "virtual_client", DbType = "bit", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public bool? VirtualClient
		{
			get { return _virtualClient; }
			set
			{
				if (_virtualClient != value)
				{
					_virtualClient = value;
				}
			}
		}
	}
}
