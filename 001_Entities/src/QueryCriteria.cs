/*
 * Holds query criteria as a dictionary from a string key to an item. It can copy that dictionary
 * so the copy's items can change without touching the originals.
 */
using System.Collections.Generic;

namespace Entities
{
    public class QueryCriteria
    {
        public Dictionary<string, QueryCriteriaItem> Items { get; set; }

        public QueryCriteria()
        {
            this.Items = new Dictionary<string, QueryCriteriaItem>();
        }

        public Dictionary<string, QueryCriteriaItem> CloneQueryCriteriaItems()
        {
            // Returns null when Items is null, keeps a null entry as null under the same key, and
            // clones every other item. Key strings and the objects inside each item's Values are
            // shared, not copied.
            Dictionary<string, QueryCriteriaItem> cloned = null;
            if (Items != null)
            {
                cloned = new Dictionary<string, QueryCriteriaItem>();
                foreach (string key in Items.Keys)
                {
                    QueryCriteriaItem itemClone = null;
                    QueryCriteriaItem originalItem = Items[key];
                    if (originalItem != null)
                    {
                        itemClone = (QueryCriteriaItem)originalItem.Clone();
                    }
                    cloned.Add(key, itemClone);
                }
            }
            return cloned;
        }

    }
}
