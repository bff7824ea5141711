namespace SharedCommon.Constants
{
    /// <summary>
    /// Client rules: where a move puts rules or rule groups, and the search scopes a rule searches in.
    /// </summary>
    public static class RuleConstants
    {
        /// <summary>
        /// Where moved rules or rule groups go; sent to the server as its integer value. The UI names
        /// the places First/Last/Above/Below; the rule move (RuleBLL) and the rule group move
        /// (RuleGroupBLL) name the same places their own way, so those names share the values.
        /// </summary>
        public enum Position
        {
            /// <summary>At the top, before every other.</summary>
            First = 0,
            /// <summary>After the last one.</summary>
            Last = 1,
            /// <summary>Before the reference rule or group.</summary>
            Above = 2,
            /// <summary>Right after the reference rule or group.</summary>
            Below = 3,

            Top = First,
            Beginning = Last,
            Inner = Above,
            After = Below,

            eBeginning = First,
            eEnd = Last,
            eBefore = Above,
            eAfter = Below,
        }

        /// <summary>
        /// What a rule's search terms are matched against; the names are the keys of
        /// Common.Constants.RuleSearchPatternConstants.ScopeMap, the value is the stored index.
        /// </summary>
        public enum SearchScopes
        {
            qsMediaServer,
            qsGroup,
            qsClient,
            qsBackupServer,
            qsAssetName,
            qsContact,
        }

        /// <summary>The criteria names a rule's own criteria are kept under (as 097 RuleBLL reads them).</summary>
        public static class RuleCriteriaNames
        {
            /// <summary>The zones (other than VM zones) a rule assigns; a zone's item is "ZonesNonVm.&lt;zone&gt;".</summary>
            public const string ZonesNonVm = "ZonesNonVm";
            /// <summary>The search terms.</summary>
            public const string Search = "search";
            /// <summary>What the search terms are matched against (SearchScopes).</summary>
            public const string SearchScope = "searchscope";
        }
    }
}
