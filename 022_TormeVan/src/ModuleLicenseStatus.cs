namespace TormeVan
{
    /// <summary>
    /// Which licensed modules the UI shows (GetModuleLicenseStatus), and whether the flags are a stale
    /// cached copy or could not be loaded at all.
    /// </summary>
    public class ModuleLicenseStatus
    {
        public bool IsStorageModuleEnabled { get; set; }
        public bool IsAuditModuleEnabled { get; set; }
        public bool IsSecurityModuleEnabled { get; set; }
        public bool IsRemediationModuleEnabled { get; set; }
        public bool IsStaleCachedLicenseStatus { get; set; }
        public bool LicenseStatusLoadFailed { get; set; }
    }
}
