/*
 * Builds client records from collected backup jobs and exposes the latest completion date,
 * alongside shared report file names, relative API paths and a backup level lookup. GetClients
 * fills the shared _clients dictionary from _backupJobs, so repeated calls add only clients not
 * yet present. The level table maps raw level names to Level objects that carry canonical display
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Web;

namespace JalveVo
{
	partial class BackupDataCollector
	{
		public DateTime GetLatestCompletionDate()
		{
			return _latestCompletionDate;
		}

		/// <summary>
		/// A client is added only the first time its name appears, so its description comes from
		/// whichever job the dictionary yields first. Entries already in _clients stay even if no
		/// current job uses that name.
		/// </summary>
		public List<Selrifen.ManagedAPI.Client> GetClients()
		{
			foreach (var bj in _backupJobs.Values)
			{
				if (!_clients.ContainsKey(bj.ClientName))
				{
					_clients.Add(bj.ClientName, new Selrifen.ManagedAPI.Client() { ClientName = bj.ClientName, ClientDescription = bj.Description });
				}
			}
			return _clients.Values.ToList();
		}

		/// <summary>
		/// These are public, non-readonly statics, so any code can reassign them at runtime.
		/// </summary>
		public static string customerFileName = "customer.txt";
		public static string advancedserverFileName = "advancedserver.txt";
		public static string enhancedserverFileName = "enhancedserver.txt";
		public static string backuphistoryFileName = "backuphistory.txt";
		public static string restoreFileName = "restore.txt";
		public static string customersUri = "/api/v1/customers";
		public static string advancedserverUri = "/api/v1/reports/advancedserver/";
		public static string enhancedserverUri = "/api/v1/reports/enhancedserver/";
		public static string backuphistoryUri = "/api/v1/reports/backuphistory/";
		public static string restoreUri = "/api/v1/reports/usagereport/restore/";
		public static string replication = "replication";

        #region Backup Job Level Mapping

        public static string Unknown = "Unknown";

        /// <summary>
        /// Every entry has LevelCode -1. BackupLevelNameMap picks entries by index, so reordering
        /// this list silently changes which level each name maps to.
        /// </summary>
        private static readonly List<Selrifen.ManagedAPI.Level> BackupLevels = new List<Selrifen.ManagedAPI.Level>()
        {
            new Selrifen.ManagedAPI.Level(){ LevelCode = -1, LevelName="full", CanonicalName="Full" },
			new Selrifen.ManagedAPI.Level(){ LevelCode = -1, LevelName="base", CanonicalName="Full" },
			new Selrifen.ManagedAPI.Level(){ LevelCode = -1, LevelName="incremental", CanonicalName="Incremental" },
			new Selrifen.ManagedAPI.Level(){ LevelCode = -1, LevelName="replication", CanonicalName="Replication Write" },
			new Selrifen.ManagedAPI.Level(){ LevelCode = -1, LevelName="differential", CanonicalName="Differential" },
            new Selrifen.ManagedAPI.Level(){ LevelCode = -1, LevelName=Unknown, CanonicalName=Unknown},
            new Selrifen.ManagedAPI.Level(){ LevelCode = -1, LevelName="restore", CanonicalName="Restore"}
        };

        /// <summary>
        /// Lookups use the default case-sensitive comparer, so "Full" misses while "full" hits.
        /// "continuous" shares the incremental instance, and "base" reports canonical name "Full".
        /// </summary>
        public static readonly Dictionary<string, Selrifen.ManagedAPI.Level> BackupLevelNameMap = new Dictionary<string, Selrifen.ManagedAPI.Level>()
		{
			{ Unknown, BackupLevels[5] }
			, { "full", BackupLevels[0] }
			, { "base", BackupLevels[1] }
			, { "differential", BackupLevels[4] }
			, { "incremental", BackupLevels[2] }
			, { "continuous", BackupLevels[2] }
			, { "replication", BackupLevels[3]}
			, { "restore", BackupLevels[6]}
		};
		#endregion
	}
}
