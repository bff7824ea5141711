/*
 * Represents one filter condition with a name, qualifier, negation flag, a value list, a display
 * string list, and text and CSV flags. Clone copies it so list changes on the copy leave the
 * original alone.
 */
using System.Collections.Generic;

namespace Entities
{
    public class QueryCriteriaItem: System.ICloneable
    {
        public object Clone()
        {
            // Each list is copied into a new List, so adding to or removing from the copy is
            // isolated, but the objects in Values stay shared references. A null list becomes an
            // empty one in the copy.
            QueryCriteriaItem itemClone = new QueryCriteriaItem
            {
                Name = this.Name,
                Qualifier = this.Qualifier,
                IsNegated = this.IsNegated,
                IsTextFilter = this.IsTextFilter,
                UseCsv = this.UseCsv,
                Values = (this.Values != null) ? new List<object>(this.Values) : new List<object>(),
                DisplayValues = (this.DisplayValues != null) ? new List<string>(this.DisplayValues) : new List<string>()
            };
            return itemClone;
        }

        public string Name { get; set; }

        public string Qualifier { get; set; }

        public bool IsNegated { get; set; }

        public List<object> Values { get; set; }

        public List<string> DisplayValues { get; set; }

        public QueryCriteriaItem()
            : base()
        {
            // Both lists start empty, so callers can add items without a null check.
            this.Values = new List<object>();
            this.DisplayValues = new List<string>();
        }

        public bool IsTextFilter { get; set; }

        public bool UseCsv { get; set; }
    }
}
