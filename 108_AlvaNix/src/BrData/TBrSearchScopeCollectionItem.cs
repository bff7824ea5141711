/*
 * Maps a search scope item type to the display label used for it. Types not listed in the switch
 * get an empty string.
 */
using System;

namespace AlvaNix.BrData
{
    public class TBrSearchScopeCollectionItem
    {
        /// <summary>
        /// Some labels differ from the enum names. For example, AssetName maps to "Target Name" and
        /// Group maps to "Job Group Name".
        /// </summary>
        public static string GetNameForSearchScope(TBrSearchScopeCollectionItemType nItemType)
        {
            switch (nItemType)
            {
                case TBrSearchScopeCollectionItemType.AssetName: return "Target Name";
                case TBrSearchScopeCollectionItemType.BackupServer: return "Backup Server Name";
                case TBrSearchScopeCollectionItemType.Client: return "Client Name";
                case TBrSearchScopeCollectionItemType.Group: return "Job Group Name";
                case TBrSearchScopeCollectionItemType.MediaServer: return "Media Server Name";
                case TBrSearchScopeCollectionItemType.MediaGroup: return "Media Group Name";
                case TBrSearchScopeCollectionItemType.MediaPool: return "Media Pool Name";
                case TBrSearchScopeCollectionItemType.TsmPolicyDomain: return "Policy Domain Name";
                default: return String.Empty;
            }
        }
    }
}
