/*
 * Field bag for one rule's settings: its name, evaluation order, criteria-set id, search scope,
 * term and filter, several selection indexes, and two dictionaries of QueryCriteriaItem keyed by
 * string. It has no logic and no constructor, so integers start at 0 and references at null until
 * a caller assigns them.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using TormeVan.PelroRix;

#endregion

namespace TormeVan.Controls.Wizards
{
    public class RuleDataContainer
    {        
        public Int32                                    GroupIndex;
        public String                                   RuleName;
        public Int32                                    EvaluationOrder;
        public Int32                                    QueryCriteriaSetId;
        public Int32                                    SearchScopeIndex;
        public String                                   SearchTerm;
        public String                                   SearchFilter;
        public Int32                                    OwnerIndex;
        public Int32                                    PriceListIndex;
        public Int32                                    SLAProfileIndex;
        public Int32                                    TimeZoneIndex;
        /// <summary>
        /// Both dictionaries are null until assigned, so readers must check before use.
        /// </summary>
        public Dictionary<String, QueryCriteriaItem>    RuleCriteria;
        public Dictionary<String, QueryCriteriaItem>    ZoneAssignment;
    }
}
