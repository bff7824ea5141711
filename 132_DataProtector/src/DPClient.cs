/*
 * In-memory model of a parsed client: its name, description, the policies that reference it and
 * its backup targets. It also holds the plain TargetInfo and RetentionInfo types. Policy IDs and
 * targets are deduplicated as they are added, and each add method reports whether it changed
 * anything.
 */
using System.Collections.Generic;

namespace DataProtector {
    class ClientInfo {
        private IDictionary<string, TargetInfo> targetLookup { get; set; }
        private List<string> policyIdList { get; set; }
        public ClientInfo() {
            this.targetLookup = new Dictionary<string, TargetInfo>();
            policyIdList = new List<string>();
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// Null or empty IDs are refused. Duplicates are compared exactly, case included.
        /// </summary>
        public bool AddToPolicy(string policyId) {
            if (!string.IsNullOrEmpty(policyId)) {
                if (!this.policyIdList.Contains(policyId)) {
                    this.policyIdList.Add(policyId);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Targets are keyed by lower-cased, trimmed name. After AddTarget("DB1"), a later
        /// AddTarget(" db1") returns false and the stored name keeps the first casing. Each new
        /// target gets a fresh GUID.
        /// </summary>
        public bool AddTarget(string name) {
            if (!string.IsNullOrEmpty(name)) {
                var targetKey = name.ToLower().Trim();
                if (!this.targetLookup.ContainsKey(targetKey)) {
                    this.targetLookup.Add(targetKey, new TargetInfo() {
                        Name = name,
                        Id = System.Guid.NewGuid().ToString()
                    });
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The given instance itself is stored. If its Id is blank, it is filled with a new GUID
        /// before storing.
        /// </summary>
        public bool AddTarget(TargetInfo target) {
            if (target != null && !string.IsNullOrEmpty(target.Name)) {
                var targetKey = target.Name.ToLower().Trim();
                if (!this.targetLookup.ContainsKey(targetKey)) {
                    if (string.IsNullOrWhiteSpace(target.Id)) {
                        target.Id = System.Guid.NewGuid().ToString();
                    }
                    this.targetLookup.Add(targetKey, target);
                    return true;
                }
            }
            return false;
        }

        public IEnumerable<string> PolicyIds {
            // Returns an array snapshot, whereas Targets exposes the dictionary's live value
            // collection.
            get { return this.policyIdList.ToArray(); }
        }

        public IEnumerable<TargetInfo> Targets {
            get { return this.targetLookup.Values; }
        }
    }

    class TargetInfo {
        public string Name { get; set; }
        public string Id { get; set; }
    }
    class RetentionInfo {
        public int? units { get; set; }
        public string period { get; set; }
        public string residence { get; set; }
        public string optionValue { get; set; }
    }
}
