/*
 * Holds fixed report identifiers as static readonly Guid fields, grouped into regions by report
 * area, and builds lists from them that say which reports belong to a set. Two dashboard lists
 * pair a report id with the id of a saved report, in two-element arrays. Three flat lists name
 * report ids for a basic set, a full set and a hidden set. C# runs static field initializers in
 * textual order, so the lists can read the Guid fields only because every field they reference is
 * declared above them. Every id in BasicsReports also appears in FullReports, and no id in
 * HiddenReports appears in either.
 */
using System;
using System.Collections.Generic;

namespace SharedCommon.Constants
{
    /// <summary>
    /// Static class, so it cannot be instantiated and every member is reached through the type
    /// name, as in ReportGUIDs.AllClients. Each Guid field is readonly and keeps the value parsed
    /// once during type initialization. A malformed literal would make the Guid string constructor
    /// throw, and the runtime would then raise TypeInitializationException on the first use of any
    /// member of this class. Ids compare by value, and parsing ignores hex letter case. A Guid read
    /// from a database or a request therefore matches a field here whenever it holds the same
    /// sixteen bytes.
    /// </summary>
    public static class ReportGUIDs
    {
    #region Report GUIDs

        /// <summary>All Clients</summary>
        public static readonly Guid AllClients = new Guid("279A47B8-CF48-4FCC-8632-DAC981D387F3");

        /// <summary>Assets By Client (Tabular)</summary>
        public static readonly Guid AssetsByClientTabular = new Guid("21F07BE9-22FA-4BA6-AF00-204D764D8C83");

        /// <summary>Backup Details</summary>
        public static readonly Guid BackupDetails = new Guid("900149B2-D52A-48B3-A648-9A7010109999");

        /// <summary>Backup Status per Actual Day - IGNORED CLIENTS Drill In</summary>
        public static readonly Guid IgnoredClientsDrilldown = new Guid("729AA741-FA31-4488-8A3A-5DB6FBA864C7");

        /// <summary>Job Trends by Client</summary>
        public static readonly Guid JobTrendsClients = new Guid("35727B00-D265-4EAE-8DD1-D23C66EE6F78");

        /// <summary>Job Queue</summary>
        public static readonly Guid JobTrendsJQ = new Guid("DD133FBE-1F8C-4340-93B6-A8CA6AA1CC95");

        /// <summary>Job Trends by Server</summary>
        public static readonly Guid JobTrendsServers = new Guid("8A55B760-06D3-4D19-A208-034750017E78");

        /// <summary>New Line Report RENAME</summary>
        public static readonly Guid NewLineReportRENAME = new Guid("2047CA1F-0E07-492B-9842-1EF03F3DEBAA");

        /// <summary>
        /// Unlike its neighbours, this field has no summary comment. It is listed in FullReports
        /// but in neither BasicsReports nor HiddenReports. A Contains check against FullReports
        /// returns true for it, while the same check against BasicsReports returns false. Moving it
        /// into the basic set means adding it to BasicsReports while keeping it in FullReports.
        /// That keeps the rule that the basic set is a subset of the full set.
        /// </summary>
        public static readonly Guid PeakDriveUsageTrendsBarChart = new Guid("AA1B7F60-7037-4ECA-A4F7-D8E138F6CED3");


        /// <summary>Top 10 Clients Backed Up</summary>
        public static readonly Guid Top10ClientsBackedUp = new Guid("1025855C-A001-4B5D-8632-04E8463EECCE");


    #endregion

    #region All Annotations Report GUIDs

        /// <summary>Find Annotations</summary>
        public static readonly Guid FindAnnotations = new Guid("717F2FF0-49D5-49e6-8A95-115B53673C33");

        /// <summary>SNOW Tickets</summary>
        public static readonly Guid SnowTickets = new Guid("67768A55-F38B-477C-B482-0849247031B3");

        /// <summary>Executive Summary</summary>
        public static readonly Guid ExecutiveSummary = new Guid("9EEDA210-1B60-4D2F-8A35-6716F03BD366");

        /// <summary>
        /// This is a separate id from ExecutiveSummary declared just above, and the two never
        /// compare equal. ExecutiveSummary is listed in both BasicsReports and FullReports, while
        /// this field appears only in FullReports. Code that tests membership in the basic set
        /// finds the first and not this one. Code that tests the full set finds both. Any change to
        /// which sets offer either report has to touch each list on its own.
        /// </summary>
        public static readonly Guid ExecutiveSummaryReport = new Guid("1DC158B8-7988-4CDE-A81B-E843F16DD93D");

        /// <summary>
        /// The literal is written in lowercase hex while most others here use uppercase. The Guid
        /// string constructor ignores letter case, so this field equals a Guid parsed from the same
        /// digits in capitals. Case therefore plays no part in lookups, list membership or equality
        /// tests. Adding the field to any of the lists below needs only its name, declared above
        /// the list so the textual initialization order still supplies its value.
        /// </summary>
        public static readonly Guid ExecutiveSummaryTrend = new Guid("6addad67-ca73-45a7-bca8-7d13c59f14c3");

        /// <summary>All Annotations</summary>
        public static readonly Guid AllAnnotations = new Guid("020B3A7E-598B-455B-AEB9-5CCBA7F81079");

         /// <summary>Fired Alerts</summary>
        public static readonly Guid FiredAlerts = new Guid("00FB5837-1985-4B94-99D1-301076CF5C89");

        /// <summary>Alert Drill In -- BackupsView</summary>
        public static readonly Guid AlertBackups = new Guid("CE46C7E6-1EE1-4BFA-A419-521EAB5160FA");

        /// <summary>Saved Reports</summary>
        public static readonly Guid SavedReports = new Guid("791D651F-70DA-419A-9F7E-FFA7F2926296");

    #endregion

    #region Job Error and Storage Trends

        /// <summary>Health Check Trends</summary>
        public static readonly Guid HealthCheckJobTrends = new Guid("48716F07-2850-4670-86D7-C11A5600DA67");

        /// <summary>Historical In Progress</summary>
        public static readonly Guid HealthCheckInProgressTrends = new Guid("3B9168B9-8A52-4D9B-A057-FBE9B629EEA8");

        /// <summary>Missed Backup Summary</summary>
        public static readonly Guid MissedBackupsTrends = new Guid("82d13f8f-a9f0-4d29-b40a-cc815919a49a");

        /// <summary>Health Check - Backups</summary>
        public static readonly Guid HealthCheckBackupHealth = new Guid("82DEADE2-9347-4EBA-93C5-292B942738B1");

        /// <summary>Health Check - Backup Activity</summary>
        public static readonly Guid HealthCheckBackupActivity = new Guid("A05F2AB2-34BF-477E-B772-64BC31001A2E");

        /// <summary>Health Check - Immutable Encrypted Backups</summary>
        public static readonly Guid HealthCheckImmutableEncryptedBackups = new Guid("5579B799-3003-42FF-8F07-F18272012376");

        /// <summary>Health Scorecard- Protected Bytes</summary>
        public static readonly Guid HealthProtectedBytes = new Guid("DC095541-645D-4828-957C-A6D80628F192");

        /// <summary>Health Check - Backup Health Trends</summary>
        public static readonly Guid HealthCheckBackupHealthTrends = new Guid("632201E5-F5FD-4C24-9162-6EFFB6A58553");

        /// <summary>Backup Trends (Bar Chart)</summary>
        public static readonly Guid BackupTrendsBarChart = new Guid("C7C8BDC4-DA66-4022-9116-FA734D01F16D");

        /// <summary>Backup Trends (Tabular)</summary>
        public static readonly Guid BackupTrendsTabular = new Guid("DF2A896E-6C87-4F29-8348-A1A381BFBF63");

        /// <summary>Backup Trends (Drilldown)</summary>
        public static readonly Guid BackupTrendsDrillDownTabular = new Guid("13E7C8B4-CE24-4796-B020-65673DC4D456");

        /// <summary>Backup Duration Trends (Bar Chart)</summary>
        public static readonly Guid BackupDurationTrendsBarChart = new Guid("82B4D812-633D-44BE-AE16-4BBF3B52B95E");

        /// <summary>Backup Duration Trends (Drilldown)</summary>
        public static readonly Guid BackupDurationTrendsDrillDownTabular = new Guid("F12E38A2-8EB7-4CCA-B94B-75AB45DEE734");

        /// <summary>Backup Anomaly Detection Summary (Line Chart)</summary>
        public static readonly Guid BackupAnomalyDetectionSummaryChart = new Guid("96281148-1096-471A-8049-69175A04D829");

        /// <summary>Health Check - Restore Health</summary>
        public static readonly Guid HealthCheckRestoreHealth = new Guid("E928DB62-7C12-4C4F-B502-162BB592CE14");

        /// <summary>Health Check - Restore Activity</summary>
        public static readonly Guid HealthCheckRestoreActivity = new Guid("0FE83501-9F41-4113-9DB2-A473B7A332FB"); 

        /// <summary>Health Check - Orphans</summary>
        public static readonly Guid HealthCheckOrphans = new Guid("368A3067-58B5-4C6E-BF2B-B8D8A6E0647A");

        /// <summary>Health Check - DPM Recovery Point Status</summary>
        public static readonly Guid HealthCheckDPMRecoveryPointStatus = new Guid("D14A3DDF-3749-4BC6-A900-8E9C760F9F07");

        /// <summary>DPM Recovery Point Details - Clients</summary>
        public static readonly Guid DPMRecoveryPointDetailsClients = new Guid("3663038D-F27E-4B8D-87E1-1AFDDE9222B9");

        /// <summary>DPM Recovery Point Details - Dialog</summary>
        public static readonly Guid DPMRecoveryPointDetailsDialog = new Guid("7F36495D-7FCF-4489-9098-8ED821AD588B");

        /// <summary>Health Check - DPM Recovery Point Summary</summary>
        public static readonly Guid HealthCheckDPMRecoveryPointSummary = new Guid("2F36FC0A-A38A-4722-93BB-5F5FABEA3626");

        /// <summary>Failures - Consecutive Failures</summary>
        public static readonly Guid HealthCheckConsecutiveFailures = new Guid("E1C8C66D-3047-4F94-B298-7F7D0013220C");

        /// <summary>Failure Trends</summary>
        public static readonly Guid HealthCheckFailureTrends = new Guid("BDAF8683-188B-4273-A890-2412E76D1CD7");

        /// <summary>Backup Failures</summary>
        public static readonly Guid HealthCheckBackupFailures = new Guid("900149B2-D52A-48B3-A648-9A7010105044");

        /// <summary>Backup Error Trends</summary>
        public static readonly Guid HealthCheckBackupErrorTrends = new Guid("A1BEB487-F81D-4320-92C6-969C8F1A196F");

        /// <summary>Backup Error Trends (Drilldown)</summary>
        public static readonly Guid BackupErrorTrendsDrillDownTabular = new Guid("4A5B90B4-B56C-443F-9664-B7B1D28CB343");

        /// <summary>Restore Failures</summary>
        public static readonly Guid HealthCheckRestoreFailures = new Guid("463FAF18-39D9-409B-A223-16F18B813FF9");

    #endregion

    #region Largest Storage Consumers

        /// <summary>Largest Clients</summary>
        public static readonly Guid LargestClients = new Guid("544288A6-7E6D-459C-9F4B-6EDA6FA12131");

        /// <summary>Largest Servers</summary>
        public static readonly Guid LargestServers = new Guid("F562DFCF-F85F-4DFF-866C-E27B57ED9E58");

        /// <summary>Largest Targets</summary>
        public static readonly Guid LargestTargets = new Guid("0D430A58-87DE-4C43-89D4-1455CD358733");

    #endregion


        #region Socks Proxy Reports

        /// <summary>SOCKS Proxy Servers</summary>
        public static readonly Guid SocksProxyServers = new Guid("253EFEBB-4F24-4379-BCAB-0C698F796C96");

        /// <summary>SOCKS Proxy Server Rules</summary>
        public static readonly Guid SocksProxyRules = new Guid("E37D56C2-830F-47E7-85EB-ED4AD0234B36");

        /// <summary>SOCKS Proxy Server Rule Groups</summary>
        public static readonly Guid SocksProxyRuleGroups = new Guid("C5FBC326-D267-4640-AD9E-A65E14A9936E");

        #endregion

    #region Storage Occupancy

        /// <summary>Storage Occupancy Trends</summary>
        public static readonly Guid StorageOccupancyTrends = new Guid("E3DA3AFB-A0BA-48B7-9C06-AC4E72C14E94");

        /// <summary>Storage Occupancy (Tabular)</summary>
        public static readonly Guid StorageOccupancyTrendsTabular = new Guid("5577DE65-A103-4D95-BDAB-50B444596C6F");

        /// <summary>Storage Occupancy per Server</summary>
        public static readonly Guid StorageOccupancyServers = new Guid("2458A011-81DA-490F-AF47-50FB9A829C21");

        /// <summary>Storage Occupancy per Client</summary>
        public static readonly Guid StorageOccupancyClients = new Guid("E14A6E20-AED8-4845-9832-A7563C49AFCD");

        /// <summary>Backup Media Trends</summary>
        public static readonly Guid StorageBackupMediaTrends = new Guid("ABE7E932-540E-4D45-85F2-172504074FD7");

        /// <summary>Backup Media Trends (Tabular View)</summary>
        public static readonly Guid StorageBackupMediaTrendsTabular = new Guid("3BB751F2-0173-4EB4-B65A-DFD0DD592BAD");

        /// <summary>Top Server Drive Utilization</summary>
        public static readonly Guid StorageMostUsedVolumes = new Guid("FD74C3C4-FF9B-4038-BCBF-7895BF3D4925");

        /// <summary>Volume Utilization</summary>
        public static readonly Guid StorageDriveUtilization = new Guid("63C9D84D-A580-4943-ADA0-5C0ED11A41A5");

        /// <summary>Storage Current Utilization Details</summary>
        public static readonly Guid StorageDriveUtilizationDetails = new Guid("5667970B-718D-44E5-A5CB-6EF84D872EA0");

        /// <summary>Storage Forecasting Line Chart</summary>
        public static readonly Guid StorageForecastingLineChart = new Guid("9FBAA7AE-4471-4B7C-97AF-0D2353FC0E07");

        /// <summary>Storage Anomaly Detection Summary (Line Chart)</summary>
        public static readonly Guid StorageAnomalyDetectionSummaryChart = new Guid("C637737A-C9CF-4B7A-BC80-6A158F2FC8E1");

         #endregion

        #region Disk Arrays

        /// <summary>Data Domain Bytes Used</summary>
        public static readonly Guid DataDomainUtilization = new Guid("30C90A68-6291-4FE8-85FB-9EFD66921FF1");

        /// <summary>Data Domain Bytes Used Trends</summary>
        public static readonly Guid DataDomainUtilizationTrends = new Guid("5C6FA4E0-8DA5-488C-BB90-CDFC388DC777");

        /// <summary>Data Domain MTree Trends</summary>
        public static readonly Guid DataDomainMTreeTrends = new Guid("91AC322B-5772-476C-8D46-5B5B0F468092");

        /// <summary>Worst RPO Trends</summary>
        public static readonly Guid DisasterRecoveryWorstRpoTrendsBar = new Guid("9DEB6E50-C5B1-46E8-B803-9EC2BBB7FAEC");

        /// <summary>Disk Buckets Utilization</summary>
        public static readonly Guid BucketsUtilization = new Guid("11F034E5-419E-45C3-8904-B85F4A4B4E17");

        /// <summary>Disk Buckets Utilization Details</summary>
        public static readonly Guid BucketsUtilizationDetails = new Guid("50682C6D-74FD-4D20-B90B-3244F2527301");

        /// <summary>Disk Buckets Utilization Trends</summary>
        public static readonly Guid BucketsUtilizationTrends = new Guid("BB58902E-0624-45EB-8EEA-738CB31CF962");

        /// <summary>Storage Current Utilization</summary>
        public static readonly Guid StorageCurrentUtilization = new Guid("B3C358D9-83EB-4274-9D9C-9FD009EE62E0");

        /// <summary>Storage Utilization Trends</summary>
        public static readonly Guid StorageUtilizationTrends = new Guid("D0632A57-5230-4556-B2FB-C5D0819B4B89");

        /// <summary>Storage Current Utilization Details</summary>
        public static readonly Guid StorageUtilizationDetails = new Guid("CC3531D2-0CAD-426F-9722-5B5E37D065FB");

        /// <summary>Storage Forecasting Line Chart</summary>
        public static readonly Guid StorageForecastingTrends = new Guid("00E54430-D05E-428A-AEDD-9E6A0307042D");

        /// <summary>Forecasted Cost of Storage</summary>
        public static readonly Guid CloudBackupStorageCost = new Guid("EAC26184-B83D-4529-BD58-CCE2EFDC5CBA");

        /// <summary>Repository Utilization</summary>
        public static readonly Guid RepositoryUtilizationTrends = new Guid("99576B3C-4D87-477D-95D8-ABE0A16FC016");

        /// <summary>Pool Utilization</summary>
        public static readonly Guid PoolUtilizationTrends = new Guid("E75158F2-7A26-4699-B68B-F1C0F1904B36");
       
        /// <summary>Tape Usage Trends</summary>
        public static readonly Guid TSMTapeUtilizationTrends = new Guid("7D38D53B-96FF-4DF4-A3D5-D911D87A0015");

        /// <summary>Licensing Trends</summary>
        public static readonly Guid TSMLicensingTrends = new Guid("1BA5F530-6711-4484-B6DC-78630AEAA5F4");

        /// <summary>Log Utilization</summary>
        public static readonly Guid TSMLogUtilizationTrends = new Guid("B978E098-4C29-4C00-87F3-4C802C6F01E2");

        /// <summary>Database Utilization</summary>
        public static readonly Guid TSMDBUtilizationTrends = new Guid("0FF8216B-1E08-44F9-8BAC-DE0CEB41C648");

        /// <summary>StoreOnce Utilization Trends</summary>
        public static readonly Guid StoreOnceUtilizationTrends = new Guid("1443BCBD-EF33-4697-B35D-8540A7B41290");

        /// <summary>StoreOnce Dedup and Compress Ratio Trends</summary>
        public static readonly Guid StoreOnceDedupTrends = new Guid("993CD979-D6A1-4D05-AB9E-7B35CEEB3830");

        /// <summary>Cluster Stores Bytes Used</summary>
        public static readonly Guid VASTUtilization = new Guid("13F1DD9A-FB84-4937-8C03-0677A5CF7B6D");

        /// <summary>Cluster Stores Bytes Used Trends</summary>
        public static readonly Guid VASTUtilizationTrends = new Guid("8DD590DB-CC57-4B10-BC97-6FF7F729B726");

        /// <summary>Cluster Stores Data Trends</summary>
        public static readonly Guid VASTDedupTrends = new Guid("C50D5469-F306-45A0-A877-9072A1FA2245");

        #endregion

    #region Virtual machine Reports
        /// <summary>Virtual Machine Backup Trends</summary>
        public static readonly Guid vCenterVMTrends = new Guid("12346F07-2850-4670-86D7-C11A5600DA67");

        /// <summary>Virtual Machine Backup Activity</summary>
        public static readonly Guid vCenterVMBackupActivity = new Guid("BB3B1BD7-1FD0-4F70-AF40-EBC3128687E2");

        /// <summary>Virtual Machine Protection Analysis</summary>
        public static readonly Guid vCenterVMProtectionAnalysis = new Guid("7CE58CE4-DE08-4D50-B4E4-96D5542DBAD5");

        /// <summary>Virtual Machine Backup Health</summary>
        public static readonly Guid vCenterVMBackupHealth = new Guid("2AE1A5A1-30AF-4943-AF3C-51E01299DC72");

        /// <summary>Virtual Machine Backup Failures</summary>
        public static readonly Guid vCenterVMBackupFailures = new Guid("8458D221-A3CD-4BF1-98A4-486C65117E09");

        /// <summary>Virtual Machine Recovery Points</summary>
        public static readonly Guid vCenterVMRecoveryPoints = new Guid("952B916D-C72B-4224-A645-93124FCDB421");

        /// <summary>Worst Performing VM Clients</summary>
        public static readonly Guid vCenterWorstPerformingVMClients = new Guid("5B069A09-0D3F-4C92-8A89-6BF6A9BB67F1");

        /// <summary>Top Utilized Datastores</summary>
        public static readonly Guid vCenterTopDatastoreUsage = new Guid("77F5C958-A7BE-4570-8530-966D3264749A");

        /// <summary>Datastore Usage Trends</summary>
        public static readonly Guid vCenterVMDatastoreUsageTrends = new Guid("61F73183-703D-4731-B13E-E04A321F20E0");

        /// <summary>Datastore Usage Trends Details</summary>
        public static readonly Guid vCenterDatastoreUsageTrendsDrillDown = new Guid("A65D11F3-42F5-4CE0-AE7D-B146106D05B3");

        /// <summary>Virtual Machine Configuration</summary>
        public static readonly Guid vCenterVMConfiguration = new Guid("F56E6666-A575-4605-B83B-B6EF2C78BA3E");

        /// <summary>Virtual Machine Configuration Details</summary>
        public static readonly Guid vCenterVMConfigurationDetail = new Guid("C339343F-A27D-4080-B7AC-DA82ACDD86F0");

        /// <summary>vCenter VMware Environment Summary</summary>
        public static readonly Guid vCenterVMwareEnvironment = new Guid("C86FF53B-CAF5-4B13-8429-B18BF779C6E6");

        /// <summary>Virtual Backup Details</summary>
        public static readonly Guid VMBackupDetails = new Guid("11B86770-9A52-4237-8050-BEB88259C2D4");

        /// <summary>Virtual Machine Backup Performance</summary>
        public static readonly Guid VMBackupPerformanceDrilldown = new Guid("B465CB7E-C4D4-4769-914A-01E96DC69289");

        /// <summary>Virtual Machine Backup Performance (Line Chart)</summary>
        public static readonly Guid VMBackupPerfLineChart = new Guid("82A3F23A-2798-432A-BFE0-DAFAD7E093C8");

        /// <summary>Worst Performing VM Clients</summary>
        public static readonly Guid VMBackupPerfDrilldown = new Guid("C58AFCEA-9E99-43FD-AF7D-BF0F0FF4804A");


        #endregion

    #region Policy Managment Reports

        /// <summary>Policy</summary>
        public static readonly Guid PoliciesPolicyConfiguration = new Guid("2D71F319-0996-4ea6-AA7A-DF251B309FB9");

        /// <summary>Policy - Asset Grid</summary>
        public static readonly Guid PoliciesPolicyClients = new Guid("A4A7F29C-61D5-40fa-B2E4-1444B029B67F");

        /// <summary>TSM Policy</summary>
        public static readonly Guid PoliciesTSMConfiguration = new Guid("64052649-4A6E-45FD-A722-DDA9A377C5A9");

        /// <summary>TSM Policy - Asset Grid</summary>
        public static readonly Guid PoliciesTSMClients = new Guid("68F86947-545F-4E83-9442-A22F80BF13FE");

        /// <summary>Netbackup Policy</summary>
        public static readonly Guid PoliciesNBUConfiguration = new Guid("948E2B8C-4397-4E5D-BD61-274C0659AE82");

        /// <summary>Netbackup Policy - Asset Grid</summary>
        public static readonly Guid PoliciesNBUClients = new Guid("4AEA7B72-CFA4-4E2F-AEAC-BBD05EEB0A13");

        /// <summary>NBU Lifecycle Policy</summary>
        public static readonly Guid PoliciesNBUSLPConfiguration = new Guid("10DDF2E6-52A7-4ECA-9CB1-1281980A38DA");

        /// <summary>SLP Storage Configuration</summary>
        public static readonly Guid PoliciesNBUSLP = new Guid("3E0C6300-B9AA-4FFA-9BF2-BFFDBA161CCD");

        /// <summary>SLP Storage Trends</summary>
        public static readonly Guid PoliciesNBUSLPTrends = new Guid("5B23722F-7FEE-434B-BAA7-8E208C20539A");

        /// <summary>Lifecycle Migration Trends</summary>
        public static readonly Guid NbuLifecycleDetails = new Guid("7C9E319A-E143-481B-9988-CC6BF723084D");

        /// <summary>Lifecycle Storage Configuration</summary>
        public static readonly Guid NBULifecyclePolicies = new Guid("615FB585-A1B8-43FE-AE2B-468B1835467A");

        /// <summary>Storage Lifecycle Policy Configuration</summary>
        public static readonly Guid NBUSLPStorageTabular = new Guid("703F2759-971B-4256-AC55-A9FD7CDDFD67");

        /// <summary>Policy Change Analysis</summary>
        public static readonly Guid PoliciesChangeAnalysis = new Guid("2E90249D-807A-444D-A2C4-0672CCF62E90");

    #endregion

    #region SLA Dashboard Reports

        /// <summary>SLA Dashboard</summary>
        public static readonly Guid SLADashboard = new Guid("B5FF39BF-17F6-4B0A-A0E0-70DFCC479CB5");

        /// <summary>SLA Impacts</summary>
        public static readonly Guid SLAImpacts = new Guid("F6B5F49E-38E7-4030-BABE-B73F0986B21E");

        /// <summary>SLA Metrics</summary>
        public static readonly Guid SLAMetrics = new Guid("57430A90-33E5-422B-B902-AB04ABDAE9FE");

        /// <summary>SLA Trends</summary>
        public static readonly Guid SLATrends = new Guid("BF5C20CE-E670-4C57-B05B-7B610A432CFB");

        /// <summary>SLA Configuration</summary>
        public static readonly Guid SLATrendsPie = new Guid("B5FF39BF-17F6-4B0A-A0E0-70DFCC479CB5");

        /// <summary>SLA Configuration</summary>
        public static readonly Guid SLAConfig = new Guid("73E5AB37-1948-451A-BD27-1B992C3A1F86");

    #endregion

    #region Administation Reports

        /// <summary>Data Collection</summary>
        public static readonly Guid OperationsDataCollection = new Guid("0B595920-6BEC-4f78-960A-516F984048B9");

        /// <summary>Data Collection Alert Activity</summary>
        public static readonly Guid OperationsDataCollectionAlertActivity = new Guid("655255AA-AA60-4916-82D3-A08711366830");

        /// <summary>Data Collection Alert</summary>
        public static readonly Guid OperationsDataCollectionAlertsDetail = new Guid("0CCA262A-5FC2-4FF0-8755-60E439CA12D3");

        /// <summary>Server Properties</summary>
        public static readonly Guid OperationsDataCollectionServers = new Guid("35202CEE-6BE6-4651-9F3C-5ED7F00BC71A");

        /// <summary>Backup Client Properties</summary>
        public static readonly Guid OperationsBackupClients = new Guid("5395DB6D-DF41-473C-B0BF-D0D89E08F963");

        /// <summary>Backup Server Properties</summary>
        public static readonly Guid OperationsBackupServers = new Guid("DE6FB675-8B19-4143-BBE4-60D7AE7EA64C");

        /// <summary>Backup Server Propertieser</summary>
        public static readonly Guid OperationsBackupServersProperties = new Guid("74FD1BA3-A07A-4B8D-80A9-7FC8F76A726A");

        /// <summary>Activity Details</summary>
        public static readonly Guid OperationsServerActivity = new Guid("1618CEE1-A0E6-4FDB-99C3-DFD1AF7B0D67");

        /// <summary>Scheduled Report Management</summary>
        public static readonly Guid OperationsSchedules = new Guid("12FAD80A-E842-46dd-8BD5-11F64E9655AD");

        /// <summary>Scheduled Actions</summary>
        public static readonly Guid OperationsScheduledActions = new Guid("9E3A849F-67F6-42CA-8C33-B6C0118B2B45");

        /// <summary>Scheduled Report Management</summary>
        public static readonly Guid OperationsScheduledReportManagement = new Guid("A7EAAE8E-7F38-4B1F-B461-9B53FB186C3F");

        /// <summary>Alert Configuration</summary>
        public static readonly Guid OperationsAlertConfig = new Guid("300E9894-256A-4504-8EF7-38183B7BFC5D");

        /// <summary>Chargeback Report Configuration</summary>
        public static readonly Guid OperationsChargeback = new Guid("B0C76FCD-94C2-4CCB-AB26-2A6EA0B620AC");

        /// <summary>SnowInstance Configuration</summary>
        public static readonly Guid OperationsSnowInstanceConfig = new Guid("1F7158F7-6907-4AE0-8EB0-1A63DECDDDEE");

        /// <summary>Licensing</summary>
        public static readonly Guid ZonesLegacy = new Guid("F42573C5-5A7E-4573-9A11-9D3A6080F8C8");

        /// <summary>Licensing</summary>
        public static readonly Guid Zones = new Guid("31ACCE08-6554-4327-92E6-07147D8B2FB5");

        /// <summary>Users</summary>
        public static readonly Guid Users = new Guid("61211F9F-F443-49b0-A1D5-9118875D9B2A");

        /// <summary>Tags</summary>
        public static readonly Guid Tags = new Guid("D624F78C-3AE0-4BCB-A1BE-8ACF93B13A98");

        /// <summary>Settings</summary>
        public static readonly Guid SettingsTabular = new Guid("7C75374A-06EA-4906-99B8-3E747CC1B67D");

        /// <summary>Licensing</summary>
        public static readonly Guid LicensingTabular = new Guid("8FB8E891-4421-4EA3-BF10-1C10833978A9");

        /// <summary>License Media Servers Details</summary>
        public static readonly Guid LicenseMediaServersDetails = new Guid("0DD5DFE7-33F2-4E22-95F5-375298DD18D3");

        /// <summary>Run Queries</summary>
        public static readonly Guid AdminSQLQueries = new Guid("4A0BDC3D-2519-4FDD-B3B8-FBBDE01AFEB5");

        /// <summary>Save Report for Future Use</summary>
        public static readonly Guid CustomSavedReports = new Guid("642E23B9-74B1-4931-8CEB-69F5E884102E");

        /// <summary>Custom Report List</summary>
        public static readonly Guid CustomReportList = new Guid("2DA2CF6F-A2F3-4872-829F-905A8B226621");

        /// <summary>Custom Report</summary>
        public static readonly Guid CustomReportTabularview = new Guid("E77083A1-F66D-4F6E-8670-90811594C845");

        /// <summary>Rules</summary>
        public static readonly Guid Rules = new Guid("7A5D658E-4BB4-462B-9FFA-F97882346B11");

        /// <summary>Rule Groups</summary>
        public static readonly Guid RuleGroups = new Guid("189597C9-A11E-4F00-9DCE-C5482A223F06");

        /// <summary>Price Lists</summary>
        public static readonly Guid PriceLists = new Guid("61E2B070-7E42-4009-8BB3-755D46F00DFC");

        /// <summary>Rule Group Move</summary>
        public static readonly Guid RuleGroupMove = new Guid("B61313D8-0592-4185-B640-749BDDC19E7B");

        /// <summary>Rule Group Delete</summary>
        public static readonly Guid RuleGroupDelete = new Guid("5FE7B2EF-27FC-4BF0-B49B-113B4485E793");

        /// <summary>Backup Policy Compliance</summary>
        public static readonly Guid BackupPolicyCompliance = new Guid("5203D9BF-F406-4034-A852-C2BCC9FEF006");

        /// <summary>Backup Health Saved Report</summary>
        public static readonly Guid BackupHealthSavedReport = new Guid("93F20267-29B7-484C-B855-4B73FEF100FF");

        /// <summary>Largest Clients Saved Report</summary>
        public static readonly Guid LargestClientsSavedReport = new Guid("F4710FC8-61A4-4F1B-B411-F726C35806C7");

        // <summary>Largest Servers Saved Report</summary>
        public static readonly Guid LargestServersSavedReport = new Guid("FA3CD61C-4299-4D2A-9B61-CB3EE38FEDE2");

        /// <summary>Largest Targets Saved Report</summary>
        public static readonly Guid LargestTargetsSavedReport = new Guid("89C03BBD-1F32-4098-A702-78EAB133C1B3");

        // <summary>Datastore Usage Trends - Saved Report</summary>
        public static readonly Guid DatastoreUsageTrendsSavedReport = new Guid("12CE3034-555B-4B61-A0ED-97D27D4A0708");

        /// <summary>Virtual Backup Health Saved Report</summary>
        public static readonly Guid VirtualBackupHealthSavedReport = new Guid("5766BDC0-4A28-4161-962A-91CBB718A08F");

        /// <summary>Top Utilized Datastores Saved Report</summary>
        public static readonly Guid TopUtilizedDatastoresSavedReport = new Guid("1C7344A8-7BC2-427A-A6E8-1056854066CA");

        /// <summary>Most Used Volumes Saved Report</summary>
        public static readonly Guid MostUsedVolumesSavedReport = new Guid("17F29AD5-B443-4AD3-B5B7-12A1B011C3B4");

        /// <summary>Restore Health Saved Report</summary>
        public static readonly Guid RestoreHealthSavedReport = new Guid("8ECD18F6-8FCD-43A5-B735-3A5325690C26");

        /// <summary>Storage Collections</summary>
        public static readonly Guid StorageCollections = new Guid("38803B36-D231-4DEA-823C-8E5542C3EEFF");

    #endregion

        /// <summary>
        /// Each entry is a two-element array: index 0 holds a report id and index 1 the id of the
        /// saved report paired with it. Readers take the pair by position, so swapping the elements
        /// would swap the roles. The list holds four pairs in a fixed order. The report ids of the
        /// first two pairs are in FullReports. Those of the last two, vCenterTopDatastoreUsage and
        /// vCenterVMDatastoreUsageTrends, are in HiddenReports instead. This dashboard can
        /// therefore reference reports that the listed sets keep out of the visible full set.
        /// </summary>
        public static List<Guid[]> DefaultVisionHealthcheckDashboard = new List<Guid[]>() {
            new Guid[] { vCenterVMBackupHealth, VirtualBackupHealthSavedReport },
            new Guid[] { StorageMostUsedVolumes, MostUsedVolumesSavedReport },
            new Guid[] { vCenterTopDatastoreUsage, TopUtilizedDatastoresSavedReport },
            new Guid[] { vCenterVMDatastoreUsageTrends, DatastoreUsageTrendsSavedReport }
        };
        /// <summary>
        /// Built like the list above: four two-element arrays, each with a report id at index 0 and
        /// its saved report id at index 1. All four report ids here, HealthCheckBackupHealth,
        /// HealthCheckRestoreHealth, LargestServers and LargestClients, appear in both
        /// BasicsReports and FullReports. None is in HiddenReports. The saved report ids at index 1
        /// appear in none of the flat lists. A dashboard entry therefore resolves to a saved report
        /// whose id is found only through this pairing.
        /// </summary>
        public static List<Guid[]> DefaultPrismHealthcheckDashboard = new List<Guid[]>() {
            new Guid[] { HealthCheckBackupHealth, BackupHealthSavedReport },
            new Guid[] { HealthCheckRestoreHealth, RestoreHealthSavedReport },
            new Guid[] { LargestServers, LargestServersSavedReport },
            new Guid[] { LargestClients, LargestClientsSavedReport }
        };

        /// <summary>
        /// Holds 64 report ids, every one of which also appears in FullReports, so the basic set is
        /// a subset of the full set. Its order does not follow the declaration order above. Code
        /// that needs a stable order should sort rather than rely on position.
        /// List&lt;Guid&gt;.Contains compares entries one by one by value, so a lookup checks up to
        /// 64 Guids before returning false. The field is a plain static List, so entries added or
        /// removed at runtime are seen by every reader in the process.
        /// </summary>
        public static List<Guid> BasicsReports = new List<Guid>() {
            ExecutiveSummary,
            AllAnnotations,
            BackupDetails,
            HealthCheckBackupHealthTrends,
            HealthCheckBackupActivity,
            HealthCheckImmutableEncryptedBackups,
            HealthProtectedBytes,
            HealthCheckRestoreFailures,
            HealthCheckRestoreActivity,
            AdminSQLQueries,
            CustomReportList,
            CustomReportTabularview,
            OperationsAlertConfig,
            FiredAlerts,
            OperationsServerActivity,
            AlertBackups,
            AllClients,
            SavedReports,
            HealthCheckOrphans,
            NewLineReportRENAME,
            OperationsDataCollection,
            OperationsDataCollectionAlertsDetail,
            OperationsSchedules,
            OperationsScheduledReportManagement,
            OperationsBackupServers,
            OperationsBackupServersProperties,
            OperationsScheduledActions,
            OperationsDataCollectionAlertActivity,
            OperationsDataCollectionServers,
            Users,
            AssetsByClientTabular,
            OperationsBackupClients,
            BackupDurationTrendsBarChart,
            BackupDurationTrendsDrillDownTabular,
            HealthCheckBackupErrorTrends,
            BackupErrorTrendsDrillDownTabular,
            HealthCheckBackupFailures,
            HealthCheckBackupHealth,
            BackupTrendsBarChart,
            BackupTrendsDrillDownTabular,
            BackupTrendsTabular,
            HealthCheckJobTrends,
            MissedBackupsTrends,
            HealthCheckInProgressTrends,
            JobTrendsClients,
            HealthCheckConsecutiveFailures,
            JobTrendsJQ,
            JobTrendsServers,
            LargestClients,
            LargestServers,
            LargestTargets,
            LicensingTabular,
            LicenseMediaServersDetails,
            HealthCheckRestoreHealth,
            Top10ClientsBackedUp,
            HealthCheckFailureTrends,
            Zones,
            ZonesLegacy,
            Tags,
            SettingsTabular,
            HealthCheckDPMRecoveryPointStatus,
            DPMRecoveryPointDetailsClients, 
            DPMRecoveryPointDetailsDialog,
            HealthCheckDPMRecoveryPointSummary
        };
        /// <summary>
        /// Holds 114 report ids: all 64 from BasicsReports plus 50 more. The extra 50 include
        /// PeakDriveUsageTrendsBarChart, ExecutiveSummaryReport, the storage occupancy, vCenter,
        /// policy and SLA groups, and Rules, RuleGroups and PriceLists. The entries largely follow
        /// the region order of the declarations above, which makes a missing id easier to spot. No
        /// id here is also in HiddenReports. A Contains call scans up to 114 entries by value.
        /// Adding a report to BasicsReports without adding it here would break the subset relation
        /// between the two lists.
        /// </summary>
        public static List<Guid> FullReports = new List<Guid>() {
            AllClients,
            AssetsByClientTabular,
            BackupDetails,
            IgnoredClientsDrilldown,
            JobTrendsClients,
            JobTrendsJQ,
            JobTrendsServers,
            NewLineReportRENAME,
            PeakDriveUsageTrendsBarChart,
            Top10ClientsBackedUp,
            ExecutiveSummary,
            ExecutiveSummaryReport,
            AllAnnotations,
            FiredAlerts,
            AlertBackups,
            SavedReports,
            HealthCheckJobTrends,
            MissedBackupsTrends,
            HealthCheckInProgressTrends,
            HealthCheckBackupHealth,
            HealthCheckBackupActivity,
            HealthCheckImmutableEncryptedBackups,
            HealthProtectedBytes,
            HealthCheckBackupHealthTrends,
            BackupTrendsBarChart,
            BackupTrendsTabular,
            BackupTrendsDrillDownTabular,
            BackupDurationTrendsBarChart,
            BackupDurationTrendsDrillDownTabular,
            HealthCheckRestoreHealth,
            HealthCheckRestoreActivity,
            HealthCheckOrphans,
            HealthCheckDPMRecoveryPointStatus,
            DPMRecoveryPointDetailsClients,
            DPMRecoveryPointDetailsDialog,
            HealthCheckDPMRecoveryPointSummary,
            HealthCheckConsecutiveFailures,
            HealthCheckFailureTrends,
            HealthCheckBackupFailures,
            HealthCheckBackupErrorTrends,
            BackupErrorTrendsDrillDownTabular,
            HealthCheckRestoreFailures,
            LargestClients,
            LargestServers,
            LargestTargets,
            StorageOccupancyTrends,
            StorageOccupancyTrendsTabular,
            StorageOccupancyServers,
            StorageOccupancyClients,
            StorageBackupMediaTrends,
            StorageBackupMediaTrendsTabular,
            StorageMostUsedVolumes,
            StorageDriveUtilization,
            StorageDriveUtilizationDetails, 
            CloudBackupStorageCost,
            vCenterVMTrends,
            vCenterVMBackupActivity,
            vCenterVMProtectionAnalysis,
            vCenterVMBackupHealth,
            vCenterVMBackupFailures,
            vCenterVMRecoveryPoints,
            vCenterWorstPerformingVMClients,
            vCenterDatastoreUsageTrendsDrillDown,
            vCenterVMConfiguration,
            vCenterVMConfigurationDetail,
            vCenterVMwareEnvironment,
            VMBackupDetails,
            VMBackupPerformanceDrilldown,
            VMBackupPerfLineChart,
            VMBackupPerfDrilldown,
            PoliciesPolicyConfiguration,
            PoliciesPolicyClients,
            PoliciesTSMConfiguration,
            PoliciesTSMClients,
            PoliciesNBUConfiguration,
            PoliciesNBUClients,
            PoliciesNBUSLPConfiguration,
            PoliciesNBUSLP,
            PoliciesNBUSLPTrends,
            NbuLifecycleDetails,
            NBULifecyclePolicies,
            NBUSLPStorageTabular,
            PoliciesChangeAnalysis,
            SLAImpacts,
            SLAMetrics,
            SLATrends,
            SLAConfig,
            OperationsDataCollection,
            OperationsDataCollectionAlertActivity,
            OperationsDataCollectionAlertsDetail,
            OperationsDataCollectionServers,
            OperationsBackupClients,
            OperationsBackupServers,
            OperationsBackupServersProperties,
            OperationsServerActivity,
            OperationsSchedules,
            OperationsScheduledActions,
            OperationsScheduledReportManagement,
            OperationsAlertConfig,
            OperationsChargeback,
            Zones,
            ZonesLegacy,
            Users,
            Tags,
            SettingsTabular,
            LicensingTabular,
            LicenseMediaServersDetails,
            AdminSQLQueries,
            CustomSavedReports,
            CustomReportList,
            CustomReportTabularview,
            Rules,
            RuleGroups,
            PriceLists
        };
        /// <summary>
        /// Holds six ids, none of which appears in BasicsReports or FullReports, so membership here
        /// excludes a report from both listed sets. RuleGroupMove and RuleGroupDelete sit here
        /// while Rules and RuleGroups are in FullReports. The two datastore ids are the same ones
        /// used at index 0 of the last two pairs in DefaultVisionHealthcheckDashboard. Hiding a
        /// report here therefore does not remove it from that dashboard pairing. Adding an id here
        /// while it is still in FullReports would place it in both a visible and a hidden set.
        /// </summary>
        public static List<Guid> HiddenReports = new List<Guid>() {
            SLADashboard,
            SLATrendsPie,
            RuleGroupMove,
            RuleGroupDelete,
            vCenterTopDatastoreUsage,           // Hidden because Support wanted to limit the avaialable reports in the System folder
            vCenterVMDatastoreUsageTrends,      // ... Same as above
        };
    }
}
