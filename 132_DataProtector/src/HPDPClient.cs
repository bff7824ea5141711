/*
 * A facade that picks a parser for a policy type and forwards every IHpDpClient call to it.
 * GetInstance maps the type string to a BackupType through the plugin configuration. The private
 * constructor builds the matching concrete client once, so one facade always delegates to the same
 * parser object and its accumulated status.
 */
using System;
using Selrifen.ManagedAPI;

namespace DataProtector {

    internal class HpDpClient : IHpDpClient {
        #region members
        private IHpDpClient hpdpClient = null;

        private static readonly string RetentionPart1 = "retention1";
        private static readonly string RetentionPart2 = "retention2";
        private static readonly string RetentionRegEx = string.Format("-protect (?<{0}>.+) (?<{1}>.+)\\s*", RetentionPart1, RetentionPart2);
        #endregion

        #region methods
        private HpDpClient(BackupType backupType, string policyTypeString) {
            hpdpClient = GetHpDpClient(backupType, policyTypeString);
        }

        /// <summary>
        /// Null or empty input skips the lookup and stays Unknown. Names are matched against the
        /// configured directory names ignoring case and surrounding spaces, so "MSSQL" and " mssql
        /// " both select MsSqlClient.
        /// </summary>
        public static IHpDpClient GetInstance(string policyType) {
            var backupType = BackupType.Unknown;
            if (!string.IsNullOrEmpty(policyType)) {
                backupType = HpDpPluginConfig.GetInstance().GetBackupType(policyType);
            }
            return new HpDpClient(backupType, policyType);
        }

        public bool SupportedClient() {
            return hpdpClient.SupportedClient();
        }

        public ClientInfo[] GetClients(string policyId, string policyContent, out CollectionStatus collectionStatus) {
            return hpdpClient.GetClients(policyId, policyContent, out collectionStatus);
        }

        public RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus) {
            return hpdpClient.GetRetention(policyId, content, out collectionStatus);
        }
        #endregion

        #region Helpers
        private IHpDpClient GetHpDpClient(BackupType backupType, string policyTypeString) {
            switch (backupType) {
                case BackupType.FileSystem:
                    return new FileSystemClient();

                case BackupType.MSSql:
                    return new MsSqlClient();

                case BackupType.VEAgent:
                    return new VEAgentClient();

                case BackupType.mssharepoint:
                    return new MSSharePointClient();
                case BackupType.MSVSSW:
                    return new MSVolumeShadowCopyClient();
                case BackupType.idb:
                    return new IDBClient();
                case BackupType.E2010:
                    return new MSExchange2010Client();
                case BackupType.SAP:
                    return new SAPClient();
                case BackupType.SAPDB:
                    return new SAPMaxDbClient();
                case BackupType.Oracle8:
                    return new Oracle8Client();
                case BackupType.db2:
                    return new DB2Client();
                case BackupType.HANA:
                    return new HanaClient();
                // Configured types without a dedicated parser, such as Informix, Lotus, Mailbox,
                // MSESE, Stream, Sybase and VMware, land here and get an OtherClient carrying the
                // original type string.
                default:
                    Logger.LogDomError("Backup type:'{0}' is currently not implemented.", Enum.GetName(typeof(BackupType), backupType));
                    return new OtherClient(policyTypeString);

                // Reached for null, empty or unrecognized policy type strings, which the
                // configuration maps to Unknown.
                case BackupType.Unknown:
                    Logger.LogDomError("Unknown backup type:'{0}'.", policyTypeString);
                    return new OtherClient(policyTypeString);
            }
        }
        #endregion
    }
}
