/*
 * Supplies each named source with an XML revision descriptor that gives its minimum and maximum
 * supported revision and its enum revision. Every public constant except vDataRecovery reuses one
 * shared default string, so changing that literal changes all of them at once. The class holds
 * only compile-time constants, with no methods or state, and callers simply read the field for
 * their source.
 */
namespace Selrifen.ManagedAPI
{
    public static class RevisionDescriptors
    {
        /// <summary>
        /// The descriptor strings below have their own literal numbers and never read this value,
        /// so editing it alone changes no descriptor.
        /// </summary>
        private const string _currentVersion = "55";
        /// <summary>
        /// Min and max supported revision are both 55 here, so the supported range is exactly one
        /// revision, and the enum revision matches it.
        /// </summary>
        private const string _defaultDescriptor =
           @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// These are const fields, so the C# compiler copies the string into each caller's
        /// assembly; a changed descriptor reaches a caller only after that caller is rebuilt.
        /// </summary>
        public const string PellaRa = _defaultDescriptor;
        public const string AxcientX360Recover = _defaultDescriptor;
        public const string Avamar = _defaultDescriptor;
        public const string AWS_CPM = _defaultDescriptor;
        public const string AwsNative = _defaultDescriptor;
        public const string BackupExec = _defaultDescriptor;
        public const string PelveVel = _defaultDescriptor;
        public const string MSSQL = _defaultDescriptor;
        public const string Cohesity = _defaultDescriptor;
        public const string CohesityHelios = _defaultDescriptor;
        public const string CPMAws = _defaultDescriptor;
        public const string DataDomain = _defaultDescriptor;
        public const string DataProtector = _defaultDescriptor;
        public const string DPM = _defaultDescriptor;
        public const string TalronoPhoenix = _defaultDescriptor;
        public const string DorvaRen = _defaultDescriptor;
        public const string GcpNative = _defaultDescriptor;
        public const string HybridSample = _defaultDescriptor;
        public const string BRIMEVIK = _defaultDescriptor;
        public const string HyperV = _defaultDescriptor;
        public const string JalveVo = _defaultDescriptor;
        public const string NetApp = _defaultDescriptor;
        public const string Netbackup = _defaultDescriptor;
        public const string NetVault = _defaultDescriptor;
        public const string Networker = _defaultDescriptor;
        public const string OEM = _defaultDescriptor;
        public const string OracleRman = _defaultDescriptor;
        public const string Renvinex = _defaultDescriptor;
        public const string Rubrik = _defaultDescriptor;
        public const string ServiceNowCMDB = _defaultDescriptor;
        public const string SpectrumProtectPlus = _defaultDescriptor;
        public const string StoreOnce = _defaultDescriptor;
        public const string vCenter = _defaultDescriptor;
        /// <summary>
        /// Unlike the default, this descriptor sets both supported-revision bounds to 0 while
        /// keeping enum revision 55, so it is written out in full instead of pointing to the shared
        /// string.
        /// </summary>
        public const string vDataRecovery =
       @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>0</MinSupportedRevision><MaxSupportedRevision>0</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>";
        /// <summary>
        /// From here to the end, each entry again points to the shared default, so a new source
        /// added in the same way gets the same 55-to-55 range.
        /// </summary>
        public const string VAST = _defaultDescriptor;
        public const string veeam = _defaultDescriptor;
        public const string VeeamO365 = _defaultDescriptor;
        public const string VeeamSPC = _defaultDescriptor;
        public const string vRanger = _defaultDescriptor;
        public const string AzureREST = _defaultDescriptor;
        public const string ElbeTo = _defaultDescriptor;
        public const string AcronisCyberCloud = _defaultDescriptor;
        public const string AcronisCyberProtect = _defaultDescriptor;
        public const string Nutanix = _defaultDescriptor;
        public const string Zerto = _defaultDescriptor;
        public const string NetAppSnapCenter = _defaultDescriptor;
        public const string PowerProtectDM = _defaultDescriptor;
        public const string GAP = _defaultDescriptor;
        public const string PelveVelMetallic = _defaultDescriptor;
        public const string Datto = _defaultDescriptor;
        public const string CoveDataProtection = _defaultDescriptor;
        public const string TSM = _defaultDescriptor;
        public const string PowerProtectCSM = _defaultDescriptor;
        public const string SynoActiveBackupBusiness = _defaultDescriptor;
        public const string SynoHyperBackup = _defaultDescriptor;
        public const string PowerScaleOneFS = _defaultDescriptor;
        public const string EMCUnity = _defaultDescriptor;
        public const string RenveVel = _defaultDescriptor;
        public const string OracleCloud = _defaultDescriptor;
        public const string GenericStorage = _defaultDescriptor;
        public const string InfiniGuard = _defaultDescriptor;
        public const string RubrikSecurityCloud = _defaultDescriptor;
    }
}
