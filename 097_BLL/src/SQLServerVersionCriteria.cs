using System.Collections.Generic;
using Entities;

namespace BLL
{
    public class SQLServerVersionCriteria
    {
        public static void AddSQLServerVersionCriteriaItem(Dictionary<string, QueryCriteriaItem> criteria)
        {
            string criteriaKey = "DatabaseServerVersion";

            // Adds the database server version only once, and only when the caller passed a
            // dictionary.
            if (criteria != null && !criteria.ContainsKey(criteriaKey))
            {
                // Adding check to see if the GeneralSettingsBLL.GetSQLServerVersion() is empty from UMP DB or not

                string serverVersionRawString = GeneralSettingsBLL.GetSQLServerVersion();

                if (!string.IsNullOrEmpty(serverVersionRawString) ) 
                {
                    // Adding a line break + tab in front for the exported CSV file to format the license export text file just as we see it on UMP.
                    // The trailing "\n" that is included in the DB return is stripped off.

                    serverVersionRawString = "\n\t" + serverVersionRawString.TrimEnd('\n');

                    criteria.Add(criteriaKey, new QueryCriteriaItem() { Name = criteriaKey, Values = new List<object>() { serverVersionRawString } });
                }
            }
        }
    }
}
