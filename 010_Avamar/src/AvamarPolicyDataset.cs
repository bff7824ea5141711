/*
 * Holds one policy dataset's backup targets and its info options. AddTarget gives each accepted
 * target a fresh GUID. AddInfoOption keeps only the first option per case-insensitive name and
 * stamps it with the current PolicyId. The getters return copies, so changing a returned list does
 * not change the dataset. NextIncludeExcludeCount starts at 1 and only grows through
 * IncrementIncludeExcludeCount.
 */
namespace Avamar
{
    using Selrifen.ManagedAPI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    public class AvamarPolicyDataset
    {
        public string PolicyId { get; set; }
        public string DatasetId { get; set; }
        public string DatasetName { get; set; }
        public int NextIncludeExcludeCount { get; private set; }

        private List<PolicyTarget> targetList = new List<PolicyTarget>();

        private List<PolicyInfoOptions> policyOptionList = new List<PolicyInfoOptions>();

        /// <summary>
        /// Keyed by the lower-cased option name and used only to spot repeated names. Each list
        /// holds just the value from the first option with that name.
        /// </summary>
        IDictionary<string, List<string>> uniqueIncludedExcludedTarget = new Dictionary<string, List<string>>();

        public AvamarPolicyDataset()
        {
            NextIncludeExcludeCount = 1;
        }

        public List<PolicyTarget> GetTargets()
        {
            return targetList.ToList();
        }

        public List<PolicyInfoOptions> GetInfoOptions()
        {
            return policyOptionList.ToList();
        }

        public bool AddTarget(PolicyTarget target)
        {
            bool ret = false;
            // A null target, or one with a null or empty TargetName, is rejected with false. An
            // accepted target's TargetID is always replaced by a new GUID, overwriting any ID it
            // already had.
            if(!(target == null || string.IsNullOrEmpty(target.TargetName)))
            {
				target.TargetID = System.Guid.NewGuid().ToString();
                targetList.Add(target);
                ret = true;
            }
            return ret;
        }

        public bool AddInfoOption(PolicyInfoOptions piOption)
        {
            bool ret = false;
            if(piOption != null)
            {
                bool isDuplicate = true;
                // Null and empty names both map to the empty key, so all nameless options share
                // one slot and only the first of them is kept.
                string key = string.IsNullOrEmpty(piOption.OptionName) ? string.Empty : piOption.OptionName.ToLower();

                if(uniqueIncludedExcludedTarget.ContainsKey(key))
                {
                    // A repeated name is logged and the option is dropped, so AddInfoOption
                    // returns false.
                    Logger.LogDomWarn("Multi option values found for policy id:{0}, dataset name:{1}, option name:{2} with option value:{3}",
                        PolicyId, DatasetName, piOption.OptionName, piOption.OptionValue);
                }
                else
                {
                    List<string> valueList = new List<string>();
                    valueList.Add(piOption.OptionValue);
                    uniqueIncludedExcludedTarget.Add(key, valueList);
                    isDuplicate = false;
                }

                if(!isDuplicate)
                {
                    // PolicyId is read at the moment of the add, so set PolicyId before adding
                    // options.
                    piOption.PolicyID = PolicyId;
                    policyOptionList.Add(piOption);
                    ret = true;
                }
            }
            return ret;
        }

        public void IncrementIncludeExcludeCount()
        {
            NextIncludeExcludeCount++;
        }
    }
}
