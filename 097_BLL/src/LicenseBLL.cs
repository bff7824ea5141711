using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Entities;
using Selrifen.Licensing;

namespace BLL
{
    /// <summary>
    /// The application server's licence answers, from the stored product keys. Only keys whose signature
    /// Selrifen.Licensing verifies (LicenseKey.FromString returns null for any other) count; the unit and
    /// module rules are those of LicenseModules. Usage counts come from LicenseDAL.
    /// </summary>
    public class LicenseBLL
    {
        /// <summary>
        /// True when a signed product key is in force (neither expired nor "not applied") and the clients
        /// in use do not exceed the units the keys grant.
        /// </summary>
        public static bool IsLicensed(List<License> licenses)
        {
            var keys = (licenses ?? new List<License>()).Select(l => l.ProductKey).Where(k => !string.IsNullOrEmpty(k)).ToList();
            bool signedKeyInForce = keys.Select(LicenseKey.FromString).Any(k => k != null && !k.IsExpired() && !k.IsNotApplied());
            if (!signedKeyInForce)
            {
                return false;
            }

            var modules = LicenseModules.Get(new ArrayList(keys), null);
            return modules.HaveProductLicense() && GetInUseLicenseCount() <= modules.Units;
        }

        public static bool IsSecurityModuleLicensed()
        {
            return GetModules().HasModule(LicenseModules.V2.SECURITY_MODULE);
        }

        public static bool IsStorageModuleLicensed()
        {
            return GetModules().HasModule(LicenseModules.V2.STORAGE_MODULE);
        }

        /// <summary>
        /// A non-product (metering) licence makes the UI treat every module as licensed. How such a
        /// licence is established is not in the tree, so none is recognised: false.
        /// </summary>
        public static bool IsLicenseWithNonProductKey()
        {
            return false;
        }

        public static int GetInUseLicenseCount()
        {
            return LicenseDAL.Instance.GetInUseLicenseCount()?.Count ?? 0;
        }

        public static void UpdateCurrentLicenseUsageCount()
        {
            LicenseDAL.Instance.UpdateCurrentLicenseUsageCount();
        }

        private static LicenseModules GetModules()
        {
            var keys = GeneralSettingsBLL.GetProductLicenses().Select(l => l.ProductKey).Where(k => !string.IsNullOrEmpty(k)).ToList();
            return LicenseModules.Get(new ArrayList(keys), null);
        }
    }
}
