/*
 * Report identifiers kept as GUID strings, plus GroupByReports, the subset of reports that allow
 * grouping. Because these are const, each value is compiled into the code that uses it, so
 * changing one means rebuilding those callers. GroupByReports, in contrast, is a static readonly
 * array that is read at run time.
 */
namespace Common.Constants
{
    public static class ReportGuids
    {
        public const string HealthCheckBackupActivityGuid = "A05F2AB2-34BF-477E-B772-64BC31001A2E";
        /// <summary>
        /// Some hex groups here are lower case; Guid.Parse ignores case but ordinal string
        /// comparison does not, so compare these as Guid values or with a case-insensitive
        /// comparer.
        /// </summary>
        public const string HealthCheckBackupFailuresGuid = "900149B2-D52A-48b3-A648-9A7010105044";
        public const string HealthCheckRestoreActivityGuid = "0FE83501-9F41-4113-9DB2-A473B7A332FB";
        public const string HealthCheckRestoreFailuresGuid = "463FAF18-39D9-409B-A223-16F18B813FF9";
        /// <summary>
        /// This is the first entry of GroupByReports. The others are the consecutive-failures,
        /// in-progress-trends, failure-trends, DPM recovery point status, NBU SLP policy and
        /// missed-backups-trends reports. To let another report group, add its constant to that
        /// array.
        /// </summary>
        public const string HealthCheckJobTrendsGuid = "48716F07-2850-4670-86D7-C11A5600DA67";
        public const string HealthCheckConsecutiveFailuresGuid = "E1C8C66D-3047-4f94-B298-7F7D0013220C";
        public const string HealthCheckBackupHealthGuid = "82DEADE2-9347-4EBA-93C5-292B942738B1";
        public const string HealthCheckRestoreHealthGuid = "E928DB62-7C12-4c4f-B502-162BB592CE14";
        public const string HealthCheckBackupTrendsGuid = "C7C8BDC4-DA66-4022-9116-FA734D01F16D";
        public const string HealthProtectedBytesGuid = "DC095541-645D-4828-957C-A6D80628F192";
        public const string HealthCheckBackupDurationTrendsGuid = "82B4D812-633D-44be-AE16-4BBF3B52B95E";
        public const string HealthCheckBackupErrorTrendsGuid = "A1BEB487-F81D-4320-92C6-969C8F1A196F";
        public const string HealthCheckDPMRecoveryPointStatusGuid = "D14A3DDF-3749-4BC6-A900-8E9C760F9F07";
        public const string HealthCheckInProgressTrendsGuid = "3B9168B9-8A52-4D9B-A057-FBE9B629EEA8";
        public const string HealthCheckFailureTrendsGuid = "BDAF8683-188B-4273-A890-2412E76D1CD7";
        /// <summary>
        /// This value is all lower case, unlike most values in this class; the case note above
        /// applies.
        /// </summary>
        public const string MissedBackupsTrendsGuid = "82d13f8f-a9f0-4d29-b40a-cc815919a49a";
        public const string LargestServersGuid = "F562DFCF-F85F-4dff-866C-E27B57ED9E58";
        public const string LargestClientsGuid = "544288A6-7E6D-459c-9F4B-6EDA6FA12131";
        public const string LargestTargetsGuid = "0D430A58-87DE-4C43-89D4-1455CD358733";
        public const string StorageBackupMediaTrendsGuid = "ABE7E932-540E-4d45-85F2-172504074FD7";
        public const string StorageOccupancyTrendsGuid = "E3DA3AFB-A0BA-48b7-9C06-AC4E72C14E94";
        public const string StorageMostUsedVolumesGuid = "FD74C3C4-FF9B-4038-BCBF-7895BF3D4925";
        public const string StorageForecastingUtilizationTrendsGuid = "00E54430-D05E-428A-AEDD-9E6A0307042D";
        /// <summary>
        /// The storage anomaly summary and detail charts have separate identifiers, and so does the
        /// backup anomaly pair further down.
        /// </summary>
        public const string StorageAnomalyDetectionSummaryChartGuid = "C637737A-C9CF-4B7A-BC80-6A158F2FC8E1";
        public const string StorageAnomalyDetectionDetailChartGuid = "6F0CF3A6-6C00-407B-AEF8-D643986B3133";
        public const string CloudBackupStorageCostDetailChartGuid = "B9966580-F02C-4A5E-943C-D387A197115C";
        /// <summary>
        /// The vCenter constants start with a lower-case v as they stand, and references must use
        /// that exact spelling.
        /// </summary>
        public const string vCenterVMDatastoreUsageTrendsGuid = "61F73183-703D-4731-B13E-E04A321F20E0";
        public const string vCenterTopDatastoreUsageGuid = "77F5C958-A7BE-4570-8530-966D3264749A";
        public const string vCenterVMBackupHealthGuid = "2AE1A5A1-30AF-4943-AF3C-51E01299DC72";
        public const string vCenterWorstPerformingVMClientsGuid = "5B069A09-0D3F-4C92-8A89-6BF6A9BB67F1";
        public const string vCenterVMBackupActivityGuid = "BB3B1BD7-1FD0-4f70-AF40-EBC3128687E2";
        public const string vCenterVMBackupFailuresGuid = "8458D221-A3CD-4bf1-98A4-486C65117E09";
        public const string vCenterVMRecoveryPointsGuid = "952B916D-C72B-4224-A645-93124FCDB421";
        public const string PoliciesNBUSLPGuid = "3E0C6300-B9AA-4FFA-9BF2-BFFDBA161CCD";
        public const string PoliciesNBUSLPTrendsGuid = "5B23722F-7FEE-434b-BAA7-8E208C20539A";
        public const string AlertBackupsGuid = "CE46C7E6-1EE1-4BFA-A419-521EAB5160FA";
        public const string IgnoreRangesReportGuid = "729AA741-FA31-4488-8A3A-5DB6FBA864C7";
        public const string JobTrendsServersGuid = "8A55B760-06D3-4D19-A208-034750017E78";
        public const string JobTrendsClientsGuid = "35727B00-D265-4EAE-8DD1-D23C66EE6F78";
        public const string NBUDataLifecyclePolicyGuid = "615FB585-A1B8-43FE-AE2B-468B1835467A";
        public const string NBUStatusClientsGuid = "3663038D-F27E-4B8D-87E1-1AFDDE9222B9";
        /// <summary>
        /// From here, several constants drop the Guid suffix from their names, but their values are
        /// GUID strings like the rest.
        /// </summary>
        public const string PeakDriveUsageTrendsBarChart = "AA1B7F60-7037-4ECA-A4F7-D8E138F6CED3";
        public const string VMBackupPerformanceChart = "82A3F23A-2798-432A-BFE0-DAFAD7E093C8";
        public const string BackupProductStatisticsTemplate = "062EEBB9-3E52-4502-A266-53A0AB5527FE";
        public const string LicensingTabularDerived = "8FB8E891-4421-4EA3-BF10-1C10833978A9";
        public const string LicensingTabularTemplate = "12DC9BCF-BDE1-4EE1-8D46-7907771868CB";
        public const string CMDBClientsTabular = "11DEE8D7-FE52-4AD9-BECB-1946B8072778";
        public const string UnprotectedInventoryTabular = "894093D0-66C2-4ECC-B1EE-EA171A9AD780";
        public const string NotCMDBClientsTabular = "ECB60726-2636-4C11-AAC4-C7263E19DEB0";
        public const string JobTrendsDetailsGuid = "2142FD11-C6C0-4f5a-890B-840D43E6571B";
        public const string BucketsUtilizationDetailsGuid = "50682C6D-74FD-4D20-B90B-3244F2527301";
        public const string BackupAnomalyDetectionSummaryChart = "96281148-1096-471A-8049-69175A04D829";
        public const string BackupAnomalyDetectionDetailChart = "CB3AF988-F323-4ED6-80CA-357D79E3D496";
        /// <summary>
        /// This is the last constant before GroupByReports; a lookup by value assumes no two
        /// constants share a GUID.
        /// </summary>
        public const string AlertStorageUtilizationReportGuid = "7D15F04C-4F2C-4979-A68B-D960331526A0";

        /// <summary>
        /// The reports which can be group by
        /// </summary>
        public static readonly string[] GroupByReports =
            {
                HealthCheckJobTrendsGuid,
                HealthCheckConsecutiveFailuresGuid,
                HealthCheckInProgressTrendsGuid,
                HealthCheckFailureTrendsGuid,
                HealthCheckDPMRecoveryPointStatusGuid,
                PoliciesNBUSLPGuid,
                MissedBackupsTrendsGuid
            };
    }
}
