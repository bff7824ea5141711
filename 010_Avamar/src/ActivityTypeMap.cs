/*
 * Maps activity type names from the backup server to a numeric code and description, using one
 * shared dictionary built once at type load. Unknown, null or empty names return null.
 */
namespace Avamar
{
    using System.Collections.Generic;
   

    internal class ActivityTypeMap
    {
        /// <summary>
        /// Created when the type initialises. The dictionary is only written in the constructor, so
        /// every caller reads the same finished map.
        /// </summary>
        private static ActivityTypeMap singleton = new ActivityTypeMap();

        readonly IDictionary<string, LookupCode> map;

        public static ActivityTypeMap GetInstance()
        {
            return singleton;
        }

        private ActivityTypeMap()
        {
            IDictionary<string, LookupCode> d = new Dictionary<string, LookupCode>();

            // Dictionary.Add throws on a duplicate key, so each name may appear only once. Codes
            // may repeat: "On-Demand Snapup" and "On-Demand Backup" both map to 1.
            d.Add("* UNDEFINED *", new LookupCode { Code = 0, Description = "Other" });
            d.Add("On-Demand Snapup", new LookupCode { Code = 1, Description = "Incremental" });
            d.Add("Scheduled Snapup", new LookupCode { Code = 2, Description = "Incremental" });
            d.Add("On-Demand Backup", new LookupCode { Code = 1, Description = "Incremental" });
            d.Add("Scheduled Backup", new LookupCode { Code = 2, Description = "Incremental" });
            d.Add("Restore", new LookupCode { Code = 3, Description = "Restore" });
            d.Add("Validate", new LookupCode { Code = 4, Description = "Other" });
            d.Add("Replication Destination", new LookupCode { Code = 12, Description = "Replication Write" });
            d.Add("Replication Source", new LookupCode { Code = 13, Description = "Replication Read" });
            d.Add("Search Result", new LookupCode { Code = 14, Description = "Other" });
            d.Add("Replication Backup", new LookupCode { Code = 15, Description = "Duplicate" });

            map = d;
        }

        public LookupCode GetActivityType(string name)
        {
            // The default comparer is case-sensitive, so "restore" finds nothing and returns null.
            if (!string.IsNullOrEmpty(name) && map.ContainsKey(name))
            {
                return map[name];
            }
            else
            {
                return null;
            }
        }
    }
}
