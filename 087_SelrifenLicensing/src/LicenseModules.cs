/*
 * Turns a list of license strings and a comma-separated modes string into sets of enabled, expired
 * and entitled module codes, with unit counts and per-SKU day counts, and answers queries against
 * those sets. The constructor stores a clone of the list and runs parseLicenses once. Every query
 * method after that only reads the lists and dictionaries parseLicenses filled, so an instance
 * does not change once built. Get caches one shared instance and rebuilds it when the modes or the
 * ordered license list differ. Two SKU families exist side by side: the older class-level codes
 * and the V2 codes, which are recognised by prefix or substring, and most checks accept either
 * family.
 */
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Selrifen.Licensing
{
    public class LicenseModules
    {
        /// <summary>
        /// Groups the newer SKU family; IsTopLevelLicenseV2, IsModuleLicenseV2, the unit counting
        /// in parseLicenses and MinDay all read these constants.
        /// </summary>
        public struct V2
        {
            public const string EVALUATION_SKU = "EVAL";
            public const string PERPETUAL_SKU = "PERP";
            public const string SUBSCRIPTION_SKU = "SUBS";
            public const string MSPP_SKU = "MSPP";
            public const string REPORTING_MODULE = "MOD_REPORTING";
            public const string AUTOMATION_MODULE = "MOD_AUTOMATION";
            public const string STORAGE_MODULE = "MOD_STORAGE";
            public const string AUDIT_MODULE = "MOD_AUDIT";
            public const string SECURITY_MODULE = "MOD_SECURITY";
            public const string REMEDIATION_MODULE = "MOD_REMEDIATION";
            public const string LICENSE_NOT_APPLIED = "NOT_APPLIED";

            /// <summary>
            /// MinDay reads these top-level V2 SKUs when looking for expiring and maintenance days.
            /// </summary>
            public static string[] LICENSE_TYPE_SKUS = { EVALUATION_SKU, PERPETUAL_SKU, SUBSCRIPTION_SKU, MSPP_SKU };

            /// <summary>
            /// Each SKU maps to a two-element list: a descriptive label first, then either the
            /// licence kind or the word Module; lookup is by the exact SKU code.
            /// </summary>
            public static readonly Dictionary<string, List<string>> SkuMappingsV2 = new Dictionary<string, List<string>>
            {
                {PERPETUAL_SKU, new List<string> {"Application/Data Collection", "Perpetual"}},
                {SUBSCRIPTION_SKU, new List<string> {"Application/Data Collection", "Subscription"}},
                {EVALUATION_SKU, new List<string> {"Application/Data Collection", "Evaluation"}},
                {MSPP_SKU, new List<string> {"Application/Data Collection", "MSPP"}},
                {REPORTING_MODULE, new List<string> {"Reporting Module", "Module"}},
                {AUTOMATION_MODULE, new List<string> {"Automation Module", "Module"}},
                {STORAGE_MODULE, new List<string> {"Storage Module", "Module"}},
                {AUDIT_MODULE, new List<string> {"Audit Module", "Module"}},
                {SECURITY_MODULE, new List<string> {"Security Module", "Module"}},
                {REMEDIATION_MODULE, new List<string> {"Remediation Module", "Module"}}
            };
        }
        
        public const string VPCONNECT_PERPETUAL_SKU = "PVPCXU";
        public const string VPCONNECT_SUBSCRIPTION_SKU = "SVPCXU";
        public const string VPCONNECT_BASICS_SKU = "CVPCXU";
        public const string OTHERPRODUCT = "OTHERU";
        public const string SELRIFEN_ENTERPRISE_SKU = "SELRIFEN_ENTERPRISE";

        public const string ASSET_ZONES_MODULE = "MODAZN";
        public const string CUSTOM_SQL_REPORTS_MODULE = "MODCSQ";
        public const string DPM_MODULE = "MODDPM";
        public const string GENERIC_POLICY_MODULE = "MODPOLICY";
        public const string NETAPP_MODULE = "MODNETAPP";
        public const string NBU_POLICY_MODULE = "MODNBUPOLICY";
        public const string SLP_MODULE = "MODSLP";
        public const string TICKETING_MODULE = "MODTIX";
        public const string TSM_POLICY_MODULE = "MODTSMPOLICY";
        public const string XDM_MODULE = "MODXDM";
        public const string DATA_DOMAIN_MODULE = "MODDD";
        public const string OTHERMODULE = "OTHERM";

        /// <summary>
        /// ModuleListContainsProductSku and GetAllLicenseStatus treat an exact match on any of
        /// these codes as a product licence; the list also holds NETAPP_MODULE, which FREE_SKUS
        /// contains as well.
        /// </summary>
        public static string[] PRODUCT_SKUS = { NETAPP_MODULE, SELRIFEN_ENTERPRISE_SKU, VPCONNECT_PERPETUAL_SKU, VPCONNECT_SUBSCRIPTION_SKU, VPCONNECT_BASICS_SKU, OTHERPRODUCT };
        public static string[] VPCONNECT_SKUS = { VPCONNECT_PERPETUAL_SKU, VPCONNECT_SUBSCRIPTION_SKU, VPCONNECT_BASICS_SKU };
        public static string[] MODULE_SKUS = { ASSET_ZONES_MODULE, XDM_MODULE, CUSTOM_SQL_REPORTS_MODULE, DPM_MODULE, GENERIC_POLICY_MODULE, NBU_POLICY_MODULE, OTHERMODULE, SLP_MODULE, TICKETING_MODULE, TSM_POLICY_MODULE, DATA_DOMAIN_MODULE };
        /// <summary>
        /// A license string made only of these codes, joined by '/', skips key parsing in
        /// parseLicenses and is taken directly as modules.
        /// </summary>
        public static string[] FREE_SKUS = { DPM_MODULE, XDM_MODULE, GENERIC_POLICY_MODULE, NBU_POLICY_MODULE, SLP_MODULE, TSM_POLICY_MODULE, NETAPP_MODULE };
        public static string[] OTHER_SKUS = { OTHERPRODUCT, OTHERMODULE };

        public static readonly Dictionary<string, List<string>> SkuMappings = new Dictionary<string, List<string>>
        {
            { VPCONNECT_PERPETUAL_SKU, new List<string>{"Application/Data Collection", "Perpetual"}},
            { VPCONNECT_SUBSCRIPTION_SKU, new List<string>{"Application/Data Collection", "Subscription"}},
            { VPCONNECT_BASICS_SKU, new List<string>{"Application/Data Collection", "Basics"}},
            { OTHERPRODUCT, new List<string>{"Other", "Perpetual"}},

            { ASSET_ZONES_MODULE, new List<string>{ "Asset Zones Module", "Module" } },
            { XDM_MODULE, new List<string>{ "XDM Module", "Module" } },
            { CUSTOM_SQL_REPORTS_MODULE, new List<string>{ "Custom SQL Reports Module", "Module" } },
            { DPM_MODULE, new List<string>{ "DPM Module", "Module" } },
            { GENERIC_POLICY_MODULE, new List<string>{ "Policy Module", "Module" } },
            { NETAPP_MODULE, new List<string>{ "NetApp Module", "Module" } },
            { NBU_POLICY_MODULE, new List<string>{ "NBU Policy Module", "Module" } },
            { SLP_MODULE, new List<string>{ "NBU SLP Module", "Module" } },
            { DATA_DOMAIN_MODULE, new List<string>{ "Data Domain Module", "Module" } },
            { TICKETING_MODULE, new List<string>{ "Ticketing Module", "Module" } },
            { TSM_POLICY_MODULE, new List<string>{ "TSM Policy Module", "Module" } }
        };

        /// <summary>
        /// AddImpliedModules adds these one-letter tags when a product SKU is present, and queries
        /// such as IsBasics and IsBasicsEntitled look for the tags rather than for the SKUs.
        /// </summary>
        public const string FULL_PRISM_TAG = "P";
        public const string LITE_PRISM_TAG = "L";
        public const string VISION_TAG = "V";
        public const string BASICS_TAG = "C";

        public static int MSPP_EXPIRATION_THRESHOLD_DAYS = 7;
        public static int DEFAULT_EXPIRATION_THRESHOLD_DAYS = 45;

        /// <summary>
        /// GetAllLicenseStatus picks among these in order: NoLicense for null or empty input, then
        /// NoValidLicense, then AllExpiredLicenses, then OK.
        /// </summary>
        public enum LicenseStatus
        {
            OK,
            NoLicense,
            NoValidLicense,
            AllExpiredLicenses,
            DisabledLicense,
        } ;

        /// <summary>
        /// Holds the result of Get; ActiveModulesFromSpecList reads it directly, so Get must have
        /// run before that method is called.
        /// </summary>
        private static LicenseModules Instance;

        /// <summary>
        /// Set by parseLicenses as the perpetual unit total plus the subscription unit figure.
        /// </summary>
        public int Units { get; protected set; }
        public int StorageUnits { get; protected set; }
        public string CompanyName { get; protected set; }

        /// <summary>
        /// Live modules: those from unexpired keys and free strings, plus mode additions and
        /// implied tags.
        /// </summary>
        private ArrayList modules;
        /// <summary>
        /// Modules from expired keys, after removing any module that a live key also supplies.
        /// </summary>
        private ArrayList expiredModules;
        /// <summary>
        /// The live modules plus the remaining expired ones, so a lapsed module still counts as
        /// entitled even though it is not enabled.
        /// </summary>
        private ArrayList entitledModules;
        /// <summary>
        /// Lowest expiring-day count per mapped SKU string, taken only from keys that are not
        /// disabled.
        /// </summary>
        private Dictionary<string, int> expiringModules;
        private Dictionary<string, int> maintenanceModules;

        /// <summary>
        /// Get compares against this copy, so later changes to the caller's list do not alter what
        /// the cache was built from.
        /// </summary>
        private readonly ArrayList licenses;
        private readonly string modes;

        public LicenseModules(ArrayList licenses, string modes)
        {
            //stash copy of licesnse list, build list of synthetic modules and ours for possible delta
            this.licenses = (ArrayList)licenses.Clone();
            this.modes = modes;
            // Parses the caller's list directly; the clone is only kept for comparison.
            parseLicenses(licenses);
        }

        public bool IsLicenseV2()
        {
            return IsLicenseV2(Enumerable.Cast<string>(licenses)); //LINQ Library won't work without Cast.
        }

        public static bool IsLicenseV2(IEnumerable<string> licenses)
        {
            return licenses.Any(l => IsTopLevelLicenseV2(l) || IsModuleLicenseV2(l));
        }

        public static bool IsLicenseV2(string sku)
        {
            return IsTopLevelLicenseV2(sku) || IsModuleLicenseV2(sku);
        }

        /// <summary>
        /// Prefix test, so a bare SKU such as "PERP" matches and so does any longer string that
        /// starts with it.
        /// </summary>
        public static bool IsTopLevelLicenseV2(string skuOrLicense)
        {
            return skuOrLicense.StartsWith("PERP") 
                || skuOrLicense.StartsWith("SUBS") 
                || skuOrLicense.StartsWith("EVAL") 
                || skuOrLicense.StartsWith("MSPP");
        }
        
        /// <summary>
        /// Substring test, so a '/'-joined SKU list that contains any V2 module code anywhere
        /// matches.
        /// </summary>
        public static bool IsModuleLicenseV2(string sku)
        {
            return sku.Contains("MOD_REPORTING")
                || sku.Contains("MOD_AUTOMATION")
                || sku.Contains("MOD_STORAGE")
                || sku.Contains("MOD_AUDIT")
                || sku.Contains("MOD_SECURITY")
                || sku.Contains("MOD_REMEDIATION");
        }

        /// <summary>
        /// Rewrites legacy codes to current module codes so that modules and day tracking key them
        /// together; any other string passes through unchanged.
        /// </summary>
        private string MapOldSkus(string s)
        {
            if (s == "PRMODDPM") return LicenseModules.DPM_MODULE;
            if (s == "DPM") return LicenseModules.DPM_MODULE;
            if (s == "PRMODSLP") return LicenseModules.SLP_MODULE;
            return s;
        }

        /// <summary>
        /// Splits on '/' and needs every piece in FREE_SKUS: "MODDPM/MODSLP" is free, but
        /// "MODDPM/PVPCXU" is not. An empty string gives one empty piece, which is not free.
        /// </summary>
        public static bool IsFreeLicense(string license)
        {
            return license.Split('/').All(sku => FREE_SKUS.Contains(sku));
        }

        /// <summary>
        /// Rebuilds when there is no instance, when the modes differ, or when the lists differ in
        /// count or in any string at the same position, so the same licenses in a new order also
        /// force a rebuild.
        /// </summary>
        public static LicenseModules Get(ArrayList licenses, string modes)
        {
            if (Instance == null || modes != Instance.modes || !LicenseListEquals(licenses, Instance.licenses))
            {
                Instance = new LicenseModules(licenses, modes);
            }
            return Instance;
        }

        /// <summary>
        /// Makes one pass over the license strings. It then reconciles expired modules against live
        /// ones, builds the entitled union, applies the mode overrides and adds implied tags. The
        /// instance fields are assigned only at the very end.
        /// </summary>
        private void parseLicenses(ArrayList licenses)
        {
            ArrayList xls = new ArrayList();
            ArrayList expired = new ArrayList();
            Dictionary<string, int> expiring = new Dictionary<string, int>();
            Dictionary<string, int> maintenance = new Dictionary<string, int>();
            //get all the modules from the licenses

            int basicsUnits = 0;
            int subscriptionUnits = 0;
            int storageUnits = 0;
            string company = "";
            foreach (string s in (licenses))
            {
                // parse modules tied to free sku licenses
                if (IsFreeLicense(s))
                {
                    // Free strings give modules only; they add no company name, day counts or
                    // units.
                    foreach (string sku in s.Split('/'))
                        xls.Add(sku);
                }
                else
                {
                    var li = LicenseKey.FromString(s);
                    // Strings that do not parse give null and are skipped entirely.
                    if (li != null)
                    {
                        //so we have a valid license... any modules string is OK

                        //enable the modules
                        company = li.Company;
                        var expired_ = li.IsExpired();
                        var expiring_ = li.ExpiringDays();
                        var maintained_ = li.MaintenanceDays();
                        string moduleList = li.Sku;

                        // map old skus to modules
                        var mods = moduleList.Split('/').Select(MapOldSkus);
                        foreach (string module in mods)
                        {
                            if (expired_)
                                expired.Add(module);
                            else
                                xls.Add(module);
                        }

                        //keep the lowest expiring and maintenance days per sku
                        if (!IsDisabledKey(li, licenses))
                        {
                            // Days are keyed by the whole mapped SKU string, not by piece. For
                            // example, two PVPCXU keys with 30 and 10 expiring days leave
                            // expiring["PVPCXU"] = 10.
                            var sku = MapOldSkus(li.Sku);
                            if (expiring_.HasValue)
                            {
                                if (!expiring.ContainsKey(sku) || expiring_ < expiring[sku])
                                    expiring[sku] = expiring_.Value;
                            }
                            if (maintained_.HasValue)
                            {
                                if (!maintenance.ContainsKey(sku) || maintained_ < maintenance[sku])
                                    maintenance[sku] = maintained_.Value;
                            }

                            // units counting can now be determined from any valid license key (expired licneses are excluded from the counting while maintainance license can be included)
                            if (!expired_)
                            {
                                // Matching is exact on the whole SKU. Perpetual units add up,
                                // subscription-type keys keep only the largest count, a basics key
                                // replaces the subscription figure with its own, and a storage key
                                // sets StorageUnits. For example, PERP 10, PERP 5, SUBS 20 and
                                // SUBS 8 give Units = 15 + 20 = 35.
                                if (li.Sku == LicenseModules.VPCONNECT_PERPETUAL_SKU || li.Sku == V2.PERPETUAL_SKU)
                                {
                                    basicsUnits += li.Units;
                                }
                                else if (li.Sku == LicenseModules.VPCONNECT_SUBSCRIPTION_SKU || li.Sku == V2.SUBSCRIPTION_SKU || li.Sku == V2.EVALUATION_SKU || li.Sku == V2.MSPP_SKU)
                                {
                                    subscriptionUnits = li.Units > subscriptionUnits ? li.Units : subscriptionUnits;
                                }
                                else if (li.Sku == LicenseModules.VPCONNECT_BASICS_SKU)
                                {
                                    subscriptionUnits = li.Units;
                                }
                                else if (li.Sku == V2.STORAGE_MODULE)
                                {
                                    storageUnits = li.Units;
                                }
                                //else nothing to do for other skus
                            }
                        } // is enabled
                    }
                }
            } // foreach license

            Units = subscriptionUnits + basicsUnits;
            StorageUnits = storageUnits;
            CompanyName = company;
            // remove expired modules where the module is also provided by a license that is not expired
            foreach (String moduleId in xls)
            {
                // The loop is needed because ArrayList.Remove drops only the first match, and
                // expired can hold the same module more than once.
                while (expired.Contains(moduleId))
                    expired.Remove(moduleId);

                if ((from t in xls.ToArray() where t.ToString() == moduleId select t).Count() > 2)
                {
                    expiring.Remove(moduleId);
                }
            }

            ArrayList entitledList = new ArrayList(xls);
            foreach (string e in expired)
            {
                if (!entitledList.Contains(e))
                    entitledList.Add(e);
            }
            if (!String.IsNullOrEmpty(modes))
            {
                //alter the license based on environment settings
                string[] modeList = modes.ToUpperInvariant().Split(',');
                foreach (string m in modeList)
                {
                    if (!String.IsNullOrEmpty(m))
                    {
                        if (m[0] == '-')
                        {
                            //disable
                            string d = (m.Substring(1));
                            xls.Remove(d);
                            expired.Remove(d);
                            entitledList.Remove(d);
                            expiring.Remove(d);
                        }
                        else
                        {
                            //enable
                            xls.Add(m);
                            entitledList.Add(m);
                        }
                    }
                }
            }
            // Implied tags are added after the modes are applied, so a mode cannot remove a tag
            // while the SKU that implies it is still present.
            AddImpliedModules(xls);
            AddImpliedModules(entitledList);
            modules = xls;
            expiredModules = expired;
            entitledModules = entitledList;
            expiringModules = expiring;
            maintenanceModules = maintenance;
        }

        /// <summary>
        /// Changes the given list in place. A perpetual, subscription, evaluation or MSPP SKU adds
        /// P and V, and a basics SKU adds C and V. A P or V tag, whether from these rules or from a
        /// mode, then adds the custom SQL reports module. A tag may be added more than once, which
        /// does not change any Contains check.
        /// </summary>
        private void AddImpliedModules(ArrayList newModules)
        {
            if (newModules.Contains(LicenseModules.VPCONNECT_PERPETUAL_SKU)
                || newModules.Contains(LicenseModules.VPCONNECT_SUBSCRIPTION_SKU)
                || newModules.Contains(V2.PERPETUAL_SKU)
                || newModules.Contains(V2.SUBSCRIPTION_SKU)
                || newModules.Contains(V2.EVALUATION_SKU)
                || newModules.Contains(V2.MSPP_SKU))
            {
                newModules.Add(FULL_PRISM_TAG);
                newModules.Add(VISION_TAG);
            }

            if (newModules.Contains(VPCONNECT_BASICS_SKU))
            {
                newModules.Add(BASICS_TAG);
                newModules.Add(VISION_TAG);
            }
            
            if (newModules.Contains(FULL_PRISM_TAG) || newModules.Contains(VISION_TAG))
            {
                newModules.Add(CUSTOM_SQL_REPORTS_MODULE);
            }
        }

        public bool IsBasics()
        {
            // Checks only the live list, not the entitled one.
            return modules.Contains(BASICS_TAG);
        }

        public bool IsBasicsEntitled()
        {
            // Full product entitlement overrides basics: a list holding both CVPCXU and PVPCXU
            // gets both the C and the P tags, so this returns false.
            return entitledModules.Contains(BASICS_TAG) && !entitledModules.Contains(FULL_PRISM_TAG);
        }

        public static bool IsBasicsSku(string s)
        {
            return s == VPCONNECT_BASICS_SKU;
        }

        /// <summary>
        /// Parses every license string again on each call. A key counts as disabled when it is
        /// basics and any other product key exists, when its ToString throws, or when another key
        /// with the same SKU ranks above it by expiration date and then by maintenance date.
        /// </summary>
        public static bool IsDisabledKey(LicenseKey key, ArrayList licenses)
        {
            var licenseKeys = new List<LicenseKey>();
            foreach (string license in licenses)
            {
                var k = LicenseKey.FromString(license);
                if (k != null)
                    licenseKeys.Add(k);
            }
            if (IsBasicsSku(key.Sku))
            {
                if (licenseKeys.Any(t => PRODUCT_SKUS.Contains(t.Sku) && !IsBasicsSku(t.Sku)))
                {
                    return true;
                }
            }
            try
            {
                // A key that cannot be rendered counts as disabled; the rendered text is also what
                // the ranking below compares.
                key.ToString();
            }
            catch (Exception)
            {
                return true;
            }
            // A non-free module key with neither an expiration date nor a maintenance date is
            // never disabled by the ranking.
            if (MODULE_SKUS.Contains(key.Sku) && String.IsNullOrEmpty(key.ExpirationDate) && String.IsNullOrEmpty(key.MaintenanceDate) && !FREE_SKUS.Contains(key.Sku))
                return false;
            // An empty date sorts as DateTime.MaxValue, so it ranks first. A maintenance date
            // equal to LicenseKey.MAINTENANCE_EQUALS uses the expiration date instead, and
            // DateTime.Parse throws on a date it cannot read. Of two same-SKU keys with different
            // expiry dates, only the later one stays enabled; identical key strings all stay
            // enabled.
            var mostRecent = licenseKeys
                                .Where(k => k.Sku == key.Sku)
                                .OrderByDescending(k => String.IsNullOrEmpty(k.ExpirationDate) ? DateTime.MaxValue : DateTime.Parse(k.ExpirationDate))
                                .ThenByDescending(k => String.IsNullOrEmpty(k.MaintenanceDate) ? DateTime.MaxValue : k.MaintenanceDate.Equals(LicenseKey.MAINTENANCE_EQUALS) ? DateTime.Parse(k.ExpirationDate) : DateTime.Parse(k.MaintenanceDate))
                                .FirstOrDefault();
            if (mostRecent != null)
            {
                return mostRecent.ToString() != key.ToString();
            }
            return false;
        }

        public bool HaveProductLicense()
        {
            return ModuleListContainsProductSku(modules);
        }

        /// <summary>
        /// Uses the entitled list, so this is true even when the only product key has expired.
        /// </summary>
        public bool HaveProductEntitlement()
        {
            return ModuleListContainsProductEntitlementSku(entitledModules);
        }

        public bool IsExpired()
        {
            // True only when no live product SKU remains but one appears among the expired
            // modules. Because parseLicenses drops expired modules that a live key also supplies,
            // an expired key that has a live replacement does not count.
            return !HaveProductLicense() && ModuleListContainsProductSku(expiredModules);
        }

        private static bool ModuleListContainsProductSku(ArrayList moduleList)
        {
            // Any entry with a V2 top-level prefix counts, and so does an exact PRODUCT_SKUS match
            // by string content.
            if (Enumerable.Cast<string>(moduleList).Any(IsTopLevelLicenseV2))
            {
                return true;
            }
            foreach (string t in PRODUCT_SKUS)
            {
                if (moduleList.Contains(t)) return true;
            }
            return false;
        }

        private static bool ModuleListContainsProductEntitlementSku(ArrayList moduleList)
        {
            if (Enumerable.Cast<string>(moduleList).Any(IsTopLevelLicenseV2))
            {
                return true;
            }
            foreach (string t in PRODUCT_SKUS)
            {
                if (moduleList.Contains(t)) return true;
            }
            return false;
        }

        public int? ExpiringDays()
        {
            return MinDay(expiringModules);
        }

        public int? MaintenanceDays()
        {
            return MinDay(maintenanceModules);
        }

        /// <summary>
        /// Looks only at top-level product SKUs and ignores module entries; it returns null when
        /// none is present. For example, {PVPCXU: 40, PERP: 12, MODTIX: 3} gives 12.
        /// </summary>
        private static int? MinDay(Dictionary<string, int> modules)
        {
            int result = int.MaxValue;
            //only count days for the product SKUs we have
            foreach (string k in VPCONNECT_SKUS)
            {
                if (modules.ContainsKey(k))
                {
                    result = Math.Min(result, modules[k]);
                }
            }
            foreach (string k in LicenseModules.V2.LICENSE_TYPE_SKUS)
            {
                if (modules.ContainsKey(k))
                {
                    result = Math.Min(result, modules[k]);
                }
            }
            if (result != int.MaxValue)
                return result;
            return null;
        }

        public bool HasModule(string module)
        {
            return modules.Contains(module);
        }

        public bool HasPossiblyExpiredModule(string module)
        {
            return modules.Contains(module) || expiredModules.Contains(module);
        }

        public bool HasEntitledModule(string module)
        {
            return entitledModules.Contains(module);
        }

        public bool IsModuleSpecEnabled(string moduleSpec)
        {
            return IsModuleSpecEnabled(moduleSpec, HasModule);
        }

        public bool IsModuleSpecEntitled(string moduleSpec)
        {
            return IsModuleSpecEnabled(moduleSpec, HasEntitledModule);
        }

        private static bool IsModuleSpecEnabled(string moduleSpec, Func<string, bool> hasModule)
        {
            // A null or empty spec counts as enabled.
            if (string.IsNullOrEmpty(moduleSpec))
                return true;
            // The ';'-separated groups must all match, and each group needs only one of its
            // '|'-separated modules. "A|B;C" gives true when only B and C are present and false
            // when only A is present. An empty group, as in "A;;B", needs a module named "" to be
            // present.
            string[] pipeSpecs = moduleSpec.Split(';');
            foreach (string pipeSpec in pipeSpecs)
            {
                string[] mList = pipeSpec.Split('|');
                bool pipeMatch = false;
                foreach (string m in mList)
                {
                    if (hasModule(m))
                    {
                        pipeMatch = true;
                        break;
                    }
                }
                if (!pipeMatch)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Given a module spec string, examines each spec and returns a list of active modules.
        /// For example, the module spec string "A|B;C;D|E" would return "A;C;E" if B and D were disabled.
        /// </summary>
        /// <param name="moduleSpec">String containing set-of-modules strings separated by semi-colons. 
        /// Each set of modules is separated by bars</param>
        /// <returns>A list of "active" modules from a set of set-of-modules strings. For instance, if all modules are active, passing in A|B;C;D|E would return {A,B,C,D,E}</returns>
        public static List<string> ActiveModulesFromSpecList(string moduleSpec)
        {
            // Unlike IsModuleSpecEnabled, this has no empty-spec shortcut, throws on a null spec,
            // and lists modules in spec order, keeping repeats when a module appears in several
            // groups.
            var rv = new List<string>();
            var pipeSpecs = moduleSpec.Split(';');
            foreach (var pipeSpec in pipeSpecs)
            {
                var mList = pipeSpec.Split('|');
                foreach (var m in mList)
                {
                    if (Instance.HasModule(m))
                    {
                        // Add every module in the pipe that is active
                        rv.Add(m);
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Comparison is by position and by string content, so the same licenses in a different
        /// order compare unequal.
        /// </summary>
        private static bool LicenseListEquals(ArrayList a1, ArrayList a2)
        {
            if (a1.Count != a2.Count)
                return false;
            for (int i = 0; i < a1.Count; ++i)
            {
                if ((string)a1[i] != (string)a2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works from raw strings and does not touch the cached instance or the disable rules. For
        /// the older family it checks only the first '/'-separated piece of the SKU, while V2 SKUs
        /// use the prefix test. Unparsable strings are skipped, so a list holding only such strings
        /// gives NoValidLicense, not NoLicense.
        /// </summary>
        public static LicenseStatus GetAllLicenseStatus(string[] licenses)
        {
            if (licenses == null || licenses.Length == 0)
            {
                return LicenseStatus.NoLicense;
            }

            bool anyProductLicenses = false;
            bool anyUnexpiredProductLicenses = false;

            foreach (var license in licenses)
            {
                var licenseKey = LicenseKey.FromString(license);
                if (licenseKey != null)
                {
                    // Does it have a product SKU (PVPCXU, SVPCXU, CVPCXU, etc)
                    var hasProductLicense = PRODUCT_SKUS.Contains(licenseKey.Sku.Split('/').First()) ||
                                            IsTopLevelLicenseV2(licenseKey.Sku);

                    // Add to the status
                    anyProductLicenses |= hasProductLicense;
                    anyUnexpiredProductLicenses |= hasProductLicense && !licenseKey.IsExpired();
                }
            }

            if (!anyProductLicenses)
                return LicenseStatus.NoValidLicense;

            if (!anyUnexpiredProductLicenses)
                return LicenseStatus.AllExpiredLicenses;

            return LicenseStatus.OK;
        }
    }
}
