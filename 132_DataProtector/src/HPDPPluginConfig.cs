/*
 * Shared lookup tables for the plugin: policy type directory names to backup type descriptors,
 * backup level names to canonical levels, and month abbreviations to month numbers. The private
 * constructor fills all three tables, and GetInstance hands out the shared instance. Each table is
 * keyed in lower case and each lookup lower-cases its argument, so matching ignores case. Unknown
 * keys return an Unknown value or null instead of throwing. The entries are fixed in code, and
 * duplicate or malformed entries are logged and skipped during setup.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace DataProtector {
    internal class HpDpPluginConfig {
        #region Members

        /// <summary>
        /// PolicyDirectories collects these four names in declaration order.
        /// </summary>
        public static readonly string FileSystemPolicyDirectory = "Datalists";
        public static readonly string FileSystemScheduleDirectory = "Schedules";
        public static readonly string OthersPolicyDirectory = "BarLists";
        public static readonly string OthersScheduleDirectory = "BarSchedules";

        public static readonly string[] PolicyDirectories = new string[]{FileSystemPolicyDirectory, FileSystemScheduleDirectory,
            OthersPolicyDirectory, OthersScheduleDirectory
        };

        /// <summary>
        /// Set by GetInstance inside a lock on syncObject.
        /// </summary>
        private static HpDpPluginConfig singleton = null;
        private static object syncObject = new object();

        /// <summary>
        /// Keyed by lower-cased DirectoryName, for example "mssql" for the MS SQL entry. Filled by
        /// InitializePolicyTypeLookup.
        /// </summary>
        private IDictionary<string, BackupTypeDescriptor> backupTypeLookup =
            new Dictionary<string, BackupTypeDescriptor>();

        /// <summary>
        /// Maps a lower-cased level name to its canonical label. Copy and Transactional both map to
        /// Unknown.
        /// </summary>
        private IDictionary<string, string> canonicalLevelLookup =
            new Dictionary<string, string>();

        private IDictionary<string, int> monthLookup =
            new Dictionary<string, int>();

        /// <summary>
        /// Fallback descriptor with Name "Unknown" and Type BackupType.Unknown, used when a lookup
        /// misses.
        /// </summary>
        private BackupTypeDescriptor unknownType = new BackupTypeDescriptor() {
            DirectoryName = null,
            Name = BackupType.Unknown.ToString(),
            Description = "Unknown type",
            Type = BackupType.Unknown
        };
        #endregion

        #region Members

        /// <summary>
        /// One row of the policy type table. DirectoryName is the lookup key, Name is what
        /// GetPolicyTypeName returns and Type is what GetBackupType returns.
        /// </summary>
        private class BackupTypeDescriptor {
            public string DirectoryName { get; set; }
            public string Name { get; set; }
            public BackupType Type { get; set; }
            public string Description { get; set; }
        }
        #endregion

        #region Member Methods

        /// <summary>
        /// All three tables are filled here, and no shown method changes them afterwards.
        /// </summary>
        private HpDpPluginConfig() {
            InitializePolicyTypeLookup();
            InitializeCanonicalLevelLookup();
            InitializeMonthLookup();
        }

        /// <summary>
        /// DirectoryName values must be unique ignoring case, because InitializePolicyTypeLookup
        /// keeps the first entry and logs any later duplicate.
        /// </summary>
        private BackupTypeDescriptor[] GetBackupType() {
            return new BackupTypeDescriptor[] {
				new BackupTypeDescriptor() {
        			DirectoryName = "Datalists",
					Name = "Filesystem",
					Description = "Filesystem",
					Type = BackupType.FileSystem,
        		},

				new BackupTypeDescriptor() {
					DirectoryName = "db2",
					Name = "DB2",
					Description = "DB2",
					Type = BackupType.db2,
				},
						
				new BackupTypeDescriptor() {
					DirectoryName = "E2010",
					Name = "MS_Exchange2010",
					Description = "MS Exchange 2010+ Server",
					Type = BackupType.E2010,
				},
						
				new BackupTypeDescriptor() {
					DirectoryName = "idb",
					Name = "InternalDatabase",
					Description = "Internal Database",
					Type = BackupType.idb
				},

				new BackupTypeDescriptor() {
					DirectoryName = "Informix",
					Name = "Informix",
					Description = "Informix",
					Type = BackupType.Informix
				},

				new BackupTypeDescriptor() {
					DirectoryName = "Lotus",
					Name = "Lotus",
					Description = "Lotus",
					Type = BackupType.Lotus,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "Mailbox",
					Name = "MS_ExchangeMailbox",
					Description = "MS Exchange Single Mailbox",
					Type = BackupType.Mailbox,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "MSESE",
					Name = "MS_Exchange",
					Description = "MS Exchange Server",
					Type = BackupType.MSESE,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "mssharepoint",
					Name = "MS_SharePointServer",
					Description = "MS SharePoint Server",
					Type = BackupType.mssharepoint,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "MSSQL",
					Name = "MS_SQL",
					Description = "MS SQL Server",
					Type = BackupType.MSSql,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "MSVSSW",
					Name = "MS_VolumeShadowWriters",
					Description = "MS Volume Shadow Copy Writers",
					Type = BackupType.MSVSSW,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "Oracle8",
					Name = "Oracle8",
					Description = "Oracle8",
					Type = BackupType.Oracle8,
				},
						
				new BackupTypeDescriptor() {

					DirectoryName = "SAP",
					Name = "SAP",
					Description = "SAP",
					Type = BackupType.SAP,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "SAPDB",
					Name = "SAP_Database",
					Description = "SAP Database",
					Type = BackupType.SAPDB,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "Stream",
					Name = "Stream",
					Description = "Stream",
					Type = BackupType.Stream,
				},

				new BackupTypeDescriptor() {
					DirectoryName = "Sybase",
					Name = "Sybase",
					Description = "Sybase",
					Type = BackupType.Sybase,
				},

				new BackupTypeDescriptor()  {
					DirectoryName = "VEAgent",
					Name = "VEAgent",
					Description = "Virtual Environment",
					Type = BackupType.VEAgent,
				},

				// VMware
        		new BackupTypeDescriptor() {
        			DirectoryName = "VMware",
					Name = "VMware",
					Description = "VMware",
					Type = BackupType.VMware,
        		},

        		// SAP HANA
        		new BackupTypeDescriptor() {
        			DirectoryName = "HANA",
					Name = "HANA",
					Description = "SAP HANA",
					Type = BackupType.HANA,
        		},
            };
        }
        
        /// <summary>
        /// An entry with a null descriptor or an empty DirectoryName is logged as empty and
        /// skipped.
        /// </summary>
        private void InitializePolicyTypeLookup() {
            var policyTypes = GetBackupType();
            if (policyTypes != null) {
                foreach (var p in policyTypes) {
                    if (p != null && !string.IsNullOrEmpty(p.DirectoryName)) {
                        var policyTypeKey = p.DirectoryName.ToLower();
                        if (!backupTypeLookup.ContainsKey(policyTypeKey)) {
                            backupTypeLookup.Add(policyTypeKey, p);
                        } else {
                            Logger.LogError("Duplicate entry found for policy:'{0}'", policyTypeKey);
                        }
                    } else {
                        Logger.LogError("Found empty policy entry");
                    }
                }
            } else {
                Logger.LogError("Policy types not found");
            }
        }

        /// <summary>
        /// Each row pairs a level name with its canonical label. A row is stored only if it has
        /// exactly two items.
        /// </summary>
        private string[][] GetCanonicalLevel() {
            return new string[][]{
                new string[]{"Full", "Full"}, 
                new string[]{"Incremental", "Incremental"}, 
                new string[]{"Differential", "Differential"}, 
                new string[]{"Copy", "Unknown"},
                new string[]{"Transactional", "Unknown"},
            };
        }

        private void InitializeCanonicalLevelLookup() {
            var cononicalLevels = GetCanonicalLevel();
            if (cononicalLevels != null) {
                foreach (var c in cononicalLevels) {
                    // A zero-length row is logged as empty. A row with one item, or with more than
                    // two, is logged as missing its description and is not stored.
                    if (c.Length > 0 && !string.IsNullOrEmpty(c[0])) {
                        var canonicalLevelKey = c[0].ToLower();
                        if (!canonicalLevelLookup.ContainsKey(canonicalLevelKey)) {
                            if (c.Length == 2) {
                                canonicalLevelLookup.Add(canonicalLevelKey, c[1]);
                            } else {
                                Logger.LogError("Missing description for canonical level:'{0}'", c[0]);
                            }
                        } else {
                            Logger.LogError("Duplicate entry found for canonical level:'{0}'", c[0]);
                        }
                    } else {
                        Logger.LogError("Found empty canonical level entry");
                    }
                }
            } else {
                Logger.LogError("Canonical Levels not found");
            }
        }

        private void InitializeMonthLookup() {
            var monthList = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun",
			                               "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"
			};
            for (int i = 0; i < monthList.Length; i++) {
                var monthKey = monthList[i].ToLower();
                if (!monthLookup.ContainsKey(monthKey)) {
                    // The month number is the index plus one, so Dec, at index 11, maps to 12.
                    monthLookup.Add(monthKey, i + 1);
                } else {
                    Logger.LogError("Duplicate month in configuration:'{0}'", monthKey);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the stored instance once it is set, and creates it only when the field is null.
        /// </summary>
        public static HpDpPluginConfig GetInstance() {
            if (singleton == null) {
                lock (syncObject) {
                    singleton = new HpDpPluginConfig();
                }
            }

            return singleton;
        }

        /// <summary>
        /// Trims and lower-cases the key, so " Datalists " gives "Filesystem". Whitespace-only or
        /// unknown keys give "Unknown".
        /// </summary>
        public string GetPolicyTypeName(string key) {
            if (!string.IsNullOrWhiteSpace(key)) {
                key = key.ToLower().Trim();
                if (backupTypeLookup.ContainsKey(key)) {
                    var policyTypeDescriptor = backupTypeLookup[key];
                    if (policyTypeDescriptor != null) {
                        return policyTypeDescriptor.Name;
                    }
                }
            }
            return unknownType.Name;
        }

        /// <summary>
        /// Lower-cases but does not trim, so "FULL" gives "Full" while "Full " gives "Unknown".
        /// </summary>
        public string GetCanonicalLevel(string backupLevel) {
            if (!string.IsNullOrEmpty(backupLevel)) {
                backupLevel = backupLevel.ToLower();
                if (canonicalLevelLookup.ContainsKey(backupLevel)) {
                    return canonicalLevelLookup[backupLevel];
                }
            }
            return "Unknown";
        }

        /// <summary>
        /// Keys are stored in lower case and the argument is lower-cased before lookup, so "Jan"
        /// and "jan" both return 1.
        /// </summary>
        public int? GetMonthNumericValueByName(string monthAbbrName) {
            int? monthValue = null;
            if (!string.IsNullOrEmpty(monthAbbrName) && monthLookup.ContainsKey(monthAbbrName.ToLower())) {
                return monthLookup[monthAbbrName.ToLower()];
            }
            return monthValue;
        }

        /// <summary>
        /// Uses the same key handling as GetPolicyTypeName: "HANA" gives BackupType.HANA, and null,
        /// empty or unknown names give BackupType.Unknown.
        /// </summary>
        public BackupType GetBackupType(string name) {
            if (!string.IsNullOrEmpty(name)) {
                name = name.ToLower().Trim();
                if (backupTypeLookup.ContainsKey(name)) {
                    var policyTypeDescriptor = backupTypeLookup[name];
                    if (policyTypeDescriptor != null) {
                        return policyTypeDescriptor.Type;
                    }
                }
            }
            return unknownType.Type;
        }
        #endregion
    }
}
