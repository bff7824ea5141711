/*
 * Maps cloud provider codes to display labels and strips path prefixes from resource ids, both
 * used by the backup job and policy helpers.
 */
using static PowerProtectCSM.Common.Constants;
using System;

namespace PowerProtectCSM.Common
{
    public static class CommonServiceHelper
    {
        public static string GetCloudProviderType(string cloudProvider)
        {
            // Matching is exact and case-sensitive, so "AWS" or an empty string returns the
            // generic Cloud.
            switch (cloudProvider)
            {
                case "aws":
                    return "AWS Cloud";
                case "gcp":
                    return "GCP Cloud";
                case "azure":
                    return "Azure Cloud";
                default:
                    return "Cloud";
            }
        }

        public static string GetCleanResourceId(string fullResourceId)
        {
            var cleanResourceId = fullResourceId;
            // Keeps only the text after the last slash, e.g. "a/b/vol-1" becomes "vol-1"; an id
            // without a slash is returned unchanged.
            if (cleanResourceId.Contains("/"))
            {
                cleanResourceId = cleanResourceId.Substring(cleanResourceId.LastIndexOf("/") + 1);
            }
            return cleanResourceId;
        }
    }
}
