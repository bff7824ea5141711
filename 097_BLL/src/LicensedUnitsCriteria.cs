/*
 * Adds a licensed amount, either units or storage, as a criterion in a query criteria dictionary.
 * The amount comes from the product keys of the stored licenses. Both public methods use
 * AddLicensedCriteria and differ only in the key name and the LicenseModules value they read.
 */
using Selrifen.Licensing;
using System.Collections;
using System.Collections.Generic;
using Entities;

namespace BLL
{
    public class LicensedUnitsCriteria
    {
        public static void AddLicensedUnitsToQueryCriteriaItem(Dictionary<string, QueryCriteriaItem> criteria)
        {
            AddLicensedCriteria(criteria, "LicensedUnits", lm => lm.Units);
        }

        public static void AddLicensedStorageTBToQueryCriteriaItem(Dictionary<string, QueryCriteriaItem> criteria)
        {
            AddLicensedCriteria(criteria, "LicensedStorageTB", lm => lm.StorageUnits);
        }

        /// <summary>
        /// Does nothing when the dictionary is null or already holds the key, so an existing value
        /// is never replaced. No entry is added when LicenseModules.Get returns null.
        /// </summary>
        private static void AddLicensedCriteria(
            Dictionary<string, QueryCriteriaItem> criteria,
            string criteriaKey,
            System.Func<LicenseModules, object> valueSelector)
        {
            var productKeys = new ArrayList();

            if (criteria != null && !criteria.ContainsKey(criteriaKey))
            {
                List<License> productLicenses = GeneralSettingsBLL.GetProductLicenses();
                if (productLicenses != null)
                {
                    foreach (License license in productLicenses)
                    {
                        // Licenses with an empty product key are skipped, so the key list may be
                        // empty when it reaches LicenseModules.Get.
                        if (!string.IsNullOrEmpty(license.ProductKey))
                        {
                            productKeys.Add(license.ProductKey);
                        }
                    }
                }

                LicenseModules licensedModules = Selrifen.Licensing.LicenseModules.Get(productKeys, null);

                if (licensedModules != null)
                {
                    // The entry holds a single value: the selected field, boxed as object.
                    criteria.Add(criteriaKey, new QueryCriteriaItem()
                    {
                        Name = criteriaKey,
                        Values = new List<object>() { valueSelector(licensedModules) }
                    });
                }
            }
        }
    }
}
