/*
 * Holds the SQL text pieces that rule processing assembles to select client ids, and the helpers
 * that fill its WHERE templates. PRE1_SETUP creates #selectedclient, and PRE2_CRITERIA reads
 * negation flags from #criteria. RULE_MAIN_SELECT_CLAUSE, the optional join clauses and
 * RULE_MAIN_SELECT_CONDITION together yield the client ids for INSERT_CLAUSE_BEGIN.
 * CriteriaWhereClauseGenerator and SearchTermClauseGenerator return AND conditions whose columns
 * come from the lazily built CriteriaMap and ScopeMap, and ScopeToCriteriaMap ties a quick-search
 * scope to a criterion name. PrerequisiteInfo, in the same file, lists installer file names and
 * their kinds.
 */
using System;
using System.Collections.Generic;

namespace Common.Constants
{
    public static class RuleSearchPatternConstants
    {
        // This is the first portion of the SQL used by rules to find matching client-related items (i.e. backup servers, backup clients, job groups, etc)
        // The counterpart to the pre1 clause is the pre2 clause which contains the criteria variables populated by the calling code.
        // These clauses are sandwiched around the rule's version of the qsSelectionClause defined in the 'exec' attribute of the 'execution' element.
        public const string PRE1_SETUP = "CREATE TABLE #selectedclient (client_id INT) \n" +
                                         "DECLARE @inactive_client_days INT \n" +
                                         "SELECT @inactive_client_days = (SELECT dbo.UmpGetInactiveClientDays())\n";

        // This is the second half of the SQL used by rules to find matching client-related items (i.e. backup servers, backup clients, job groups, etc)
        // The counterpart to the pre1 clause is the pre2 clause which contains the criteria variables populated by the calling code.
        // These clauses are sandwiched around the rule's version of the qsSelectionClause defined in the 'exec' attribute of the 'execution' element.
        public const string PRE2_CRITERIA = "SET @backupclient_isnegated = NULL \n" +
                                            "SELECT @backupclient_isnegated = (SELECT TOP 1 isnegated FROM #criteria WHERE criterianame = 'BackupClients') \n" +
                                            "SET @backuplevel_isnegated = NULL \n" +
                                            "SELECT @backuplevel_isnegated = (SELECT TOP 1 isnegated FROM #criteria WHERE criterianame = 'BackupLevels') \n" +
                                            "SET @backupproduct_isnegated = NULL \n" +
                                            "SELECT @backupproduct_isnegated = (SELECT TOP 1 isnegated FROM #criteria WHERE criterianame = 'BackupProducts') \n" +
                                            "SET @backupserver_isnegated = NULL \n" +
                                            "SELECT @backupserver_isnegated = (SELECT TOP 1 isnegated FROM #criteria WHERE criterianame = 'BackupServers') \n" +
                                            "SET @backupgroup_isnegated = NULL \n" +
                                            "SELECT @backupgroup_isnegated = (SELECT TOP 1 isnegated FROM #criteria WHERE criterianame = 'JobGroups') \n" +
                                            "SET @mediaserver_isnegated = NULL \n" +
                                            "SELECT @mediaserver_isnegated = (SELECT TOP 1 isnegated FROM #criteria WHERE criterianame = 'MediaServers') \n" +
                                            "SET @medialibrary_isnegated = NULL \n" +
                                            "SELECT @medialibrary_isnegated = (SELECT TOP 1 isnegated FROM #criteria WHERE criterianame = 'MediaLibraries') \n"; // SET @variable and SELECT @variable statements are used instead of DECLARE so that we can apply error handling per statement

        // INSERT INTO clause to use when a single qsSelectionClause(SELECT statement) is present
        public const string INSERT_CLAUSE_BEGIN = "INSERT INTO #selectedclient \n";

        // INSERT INTO clause to use when no qsSelectionClause is present (expected to never happen; rules specific to certain products now cover selections needed)
        public const string INSERT_CLAUSE_END = " ";

        // Rule SQL template components
        public const string RULE_MAIN_SELECT_CLAUSE = "SELECT DISTINCT\n" +
                                                      "    c.client_id \n" +
                                                      "FROM #zclientruletoprocess_withbackup zcrp \n" +
                                                      "JOIN clients c WITH (NOLOCK) \n" +
                                                      "   ON zcrp.client_id = c.client_id \n" +
                                                      "JOIN servers s WITH (NOLOCK) \n" +
                                                      "    ON c.server_id = s.server_id \n" +
                                                      "JOIN backupproducts bp WITH (NOLOCK) \n" +
                                                      "    ON c.product_id = bp.product_id \n" +
                                                      "JOIN pricelist pl WITH (NOLOCK) \n" +
                                                      "    ON c.pricelist_id = pl.pricelist_id \n" +
                                                      "JOIN slaprofile sla WITH (NOLOCK) \n" +
                                                      "    ON c.slaprofile_id = sla.slaprofile_id \n" +
                                                      "JOIN owners o WITH (NOLOCK) \n" +
                                                      "    ON c.owner_id = o.owner_id \n" +
                                                      "LEFT OUTER JOIN backupclientignore bci WITH (NOLOCK) \n" +
                                                      "    ON c.client_id = bci.client_id \n" +
                                                      "    AND bci.isdeleted = 0 \n" +
                                                      "    AND bci.backupstartdatetime < GETUTCDATE() \n" +
                                                      "    AND bci.backupenddatetime > GETUTCDATE() \n" +
                                                      "LEFT OUTER JOIN zignorerange ir WITH (NOLOCK) \n" +
                                                      "    ON bci.ignorerange_id = ir.ignorerange_id \n";

        // The conditions are split out so that complicated qsSelectionClauses can supply their own WHERE clause. Otherwise MSSQL will be confused by multiple WHERE clauses.
        public const string RULE_MAIN_SELECT_CONDITION = "WHERE c.client_id <> 0 \n" +
                                                         "   AND s.serverstatus <> 'delete' \n" +
                                                         "   AND ir.ignorerange_id IS NULL \n";

        /// <summary>
        /// The main select keeps a client only if matching server, product, price list, SLA profile
        /// and owner rows exist, since those are inner joins. Its condition then drops client 0,
        /// servers marked 'delete', and any client with an ignore range active at GETUTCDATE().
        /// This optional join adds alias a, which the qsAssetName search column
        /// a.preferredassetname needs.
        /// </summary>
        public const string RULE_TARGET_JOIN_CLAUSE = "LEFT JOIN asset a WITH (NOLOCK) \n" +
                                                      "    ON c.client_id = a.client_id \n";

        /// <summary>
        /// Adds bl and bg: bg.backupgroup_id is the JobGroups field in CriteriaMap, and
        /// bg.groupname is the qsGroup search column. A client with many backuplog rows appears
        /// once per row here, and the SELECT DISTINCT in the main clause collapses them back to one
        /// client_id each.
        /// </summary>
        public const string RULE_JOB_GROUP_JOIN_CLAUSE = "LEFT JOIN backuplog bl WITH (NOLOCK) \n" +
                                                         "   ON c.client_id = bl.client_id \n" +
                                                         "LEFT JOIN backupgroups bg WITH (NOLOCK) \n" +
                                                         "   ON bl.backupgroup_id = bg.backupgroup_id \n";

        /// <summary>
        /// Adds ml for the MediaLibraries field ml.mediadevice_id. The media-servers clause below
        /// also declares ml, and a repeated alias is a SQL error, so only one of the two can appear
        /// in a single query.
        /// </summary>
        public const string RULE_MEDIA_LIBRARIES_JOIN_CLAUSE = "LEFT JOIN medialog ml WITH (NOLOCK) \n" +
                                                               "   ON ml.client_id = c.client_id \n";

        /// <summary>
        /// Adds ms through ml, which gives the MediaServers field ms.mediaserver_id and the
        /// qsMediaServer column ms.mediaservername.
        /// </summary>
        public const string RULE_MEDIA_SERVERS_JOIN_CLAUSE = "LEFT JOIN medialog ml WITH (NOLOCK) \n" +
                                                             "   ON ml.client_id = c.client_id \n" +
                                                             "LEFT JOIN mediaserver ms WITH (NOLOCK) \n" +
                                                             "   ON ml.mediaserver_id = ms.mediaserver_id \n";

        /// <summary>
        /// Supplies gcpi.mediagroup_id and gcpi.mediapool_id, the MediaGroups and MediaPools fields
        /// in CriteriaMap; as written, the join matches gcpi.server_id to c.client_id.
        /// </summary>
        public const string RULE_MEDIA_POOLS_JOIN_CLAUSE = "LEFT JOIN groupclientpoolinventory gcpi WITH (NOLOCK) \n" +
                                                           "   ON gcpi.server_id = c.client_id \n";

        /// <summary>
        /// Reads the temp table #backupclientzone, which must exist before the query runs, and
        /// keeps only a client's primary zone row. zonetype is joined only for cardinality-1 types,
        /// and all three joins are outer joins, so clients without a zone stay in.
        /// </summary>
        public const string RULE_ZONE_JOIN_CLAUSE = "LEFT OUTER JOIN #backupclientzone bcz WITH (NOLOCK) \n" +
                                                    "    ON c.client_id = bcz.client_id AND bcz.primaryzone='Y' \n" +
                                                    "LEFT OUTER JOIN zonetype zt WITH (NOLOCK) \n" +
                                                    "    ON bcz.zonetype_id = zt.zonetype_id AND zt.cardinality = 1 \n" +
                                                    "LEFT OUTER JOIN zone z WITH (NOLOCK) \n" +
                                                    "    ON bcz.zone_id = z.zone_id \n";

        // Rule WHERE clauses
        public const string WHERE_CLAUSE_NEGATED_TEMPLATE = "   AND {0} NOT IN ({1}) \n";

        /// <summary>
        /// Fills {0} with a column and {1} with a list inserted verbatim. For example, field
        /// s.server_id and values 3,7 give "   AND s.server_id IN (3,7)", and the negated template
        /// above gives NOT IN. Both templates start with AND, so they must follow a WHERE such as
        /// RULE_MAIN_SELECT_CONDITION.
        /// </summary>
        public const string WHERE_CLAUSE_TEMPLATE = "   AND {0} IN ({1}) \n";

        /// <summary>
        /// Used for Zones in place of the plain template: {0} is the client column and {1} holds
        /// the zone ids, matched through a subquery on backupclientzone.
        /// </summary>
        public const string ZONE_WHERE_CLAUSE_TEMPLATE =
                                                         "    AND {0} IN (SELECT bcz.client_id FROM backupclientzone WHERE bcz.zone_id IN ({1})) \n";

        public const string ZONE_WHERE_CLAUSE_NEGATED_TEMPLATE =
                                                                 "    AND {0} NOT IN (SELECT bcz.client_id FROM backupclientzone WHERE bcz.zone_id IN ({1})) \n";

        // Rule search clause template
        public const string SEARCH_TERM_CLAUSE = "AND {0} LIKE '{1}' \n";

        // criteriaMap is used to build the WHERE clause for snippets from #criteria whose sqlvar, and field values are configured here.
        // For example, if criteria var @backuplevel_isnegated is TRUE and @criteria_backupLevels points to a temp table containing
        // 'Oracle' and 'SQL Server' then the WHERE clause would be:
        // AND b.backuplevel_id NOT IN ('Oracle', 'SQL Server')
        private static Dictionary<string, Dictionary<string, string>> criteriaMap;

        /// <summary>
        /// Zones get the subquery templates, and every other criterion gets the plain IN list;
        /// isNegated chooses NOT IN. Values are placed as given, without quoting or escaping, so
        /// the caller passes a ready SQL list such as 1,2 or 'a','b'. An empty values string yields
        /// IN (), which T-SQL rejects, so the clause needs at least one value.
        /// </summary>
        public static string CriteriaWhereClauseGenerator(string criteriaName, string field, string values,
                                                          bool isNegated)
        {
            if (criteriaName == CriteriaName.Zones)
            {
                if (isNegated)
                    return string.Format(ZONE_WHERE_CLAUSE_NEGATED_TEMPLATE, field, values);
                return string.Format(ZONE_WHERE_CLAUSE_TEMPLATE, field, values);
            }

            if (isNegated)
                return string.Format(WHERE_CLAUSE_NEGATED_TEMPLATE, field, values);
            return string.Format(WHERE_CLAUSE_TEMPLATE, field, values);
        }

        /// <summary>
        /// A null or empty term becomes %, which LIKE matches against any non-null value. Each
        /// single quote is doubled to keep it inside the T-SQL literal: scope c.clientfqname and
        /// term o'neil% give "AND c.clientfqname LIKE 'o''neil%'". The % and _ characters in the
        /// term still act as LIKE wildcards. searchScope is inserted as given, and ScopeMap
        /// supplies the usual values.
        /// </summary>
        public static string SearchTermClauseGenerator(string searchScope, string searchTerm)
        {
            if (string.IsNullOrEmpty(searchTerm)) searchTerm = "%";
            return string.Format(SEARCH_TERM_CLAUSE, searchScope, searchTerm.Replace("'", "''"));
        }

        /// <summary>
        /// Built on first read and cached in the static field. Each inner dictionary has exactly
        /// the keys sqlvar and field; for example, CriteriaMap["BackupServers"]["field"] is
        /// s.server_id. BackupTargets and Owners have no entry, so indexing with them throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> CriteriaMap
        {
            get
            {
                if (criteriaMap == null)
                {
                    criteriaMap = new Dictionary<string, Dictionary<string, string>>();

                    // Each sqlvar names the T-SQL variable that holds the criterion's negation
                    // flag; for BackupClients, it is the variable PRE2_CRITERIA sets.
                    criteriaMap.Add(CriteriaName.BackupClients, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.BackupClients].Add("sqlvar", "@backupclient_isnegated");
                    criteriaMap[CriteriaName.BackupClients].Add("field", "c.client_id");

                    criteriaMap.Add(CriteriaName.BackupProducts, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.BackupProducts].Add("sqlvar", "@backupproduct_isnegated");
                    criteriaMap[CriteriaName.BackupProducts].Add("field", "bp.product_id");

                    criteriaMap.Add(CriteriaName.BackupServers, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.BackupServers].Add("sqlvar", "@backupserver_isnegated");
                    criteriaMap[CriteriaName.BackupServers].Add("field", "s.server_id");

                    criteriaMap.Add(CriteriaName.JobGroups, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.JobGroups].Add("sqlvar", "@backupgroup_isnegated");
                    criteriaMap[CriteriaName.JobGroups].Add("field", "bg.backupgroup_id");

                    criteriaMap.Add(CriteriaName.MediaLibraries, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.MediaLibraries].Add("sqlvar", "@medialibrary_isnegated");
                    criteriaMap[CriteriaName.MediaLibraries].Add("field", "ml.mediadevice_id");

                    criteriaMap.Add(CriteriaName.MediaGroups, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.MediaGroups].Add("sqlvar", "@mediagroup_isnegated");
                    criteriaMap[CriteriaName.MediaGroups].Add("field", "gcpi.mediagroup_id");

                    criteriaMap.Add(CriteriaName.MediaPools, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.MediaPools].Add("sqlvar", "@mediapool_isnegated");
                    criteriaMap[CriteriaName.MediaPools].Add("field", "gcpi.mediapool_id");

                    criteriaMap.Add(CriteriaName.MediaServers, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.MediaServers].Add("sqlvar", "@mediaserver_isnegated");
                    criteriaMap[CriteriaName.MediaServers].Add("field", "ms.mediaserver_id");

                    criteriaMap.Add(CriteriaName.SLAProfiles, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.SLAProfiles].Add("sqlvar", "@slaprofiles_isnegated");
                    criteriaMap[CriteriaName.SLAProfiles].Add("field", "c.slaprofile_id");

                    criteriaMap.Add(CriteriaName.Zones, new Dictionary<string, string>());
                    criteriaMap[CriteriaName.Zones].Add("sqlvar", "@zone_isnegated");
                    criteriaMap[CriteriaName.Zones].Add("field", "c.client_id");
                }

                return criteriaMap;
            }
        }

        private static Dictionary<string, string> scopeMap;
        /// <summary>
        /// Maps a quick-search scope to the column that SearchTermClauseGenerator filters on.
        /// Columns on c and s come from the main select, while ms, bg and a exist only when the
        /// media-servers, job-group or target join clause is part of the query.
        /// </summary>
        public static Dictionary<string, string> ScopeMap
        {
            get
            {
                if (scopeMap == null)
                {
                    scopeMap = new Dictionary<string, string>();
                    scopeMap.Add("qsMediaServer", "ms.mediaservername");
                    scopeMap.Add("qsGroup", "bg.groupname");
                    scopeMap.Add("qsClient", "c.clientfqname");
                    scopeMap.Add("qsBackupServer", "s.serverfqname");
                    scopeMap.Add("qsAssetName", "a.preferredassetname");
                    scopeMap.Add("qsContact", "c.contact");
                }

                return scopeMap;
            }
        }

        private static Dictionary<string, string> scopeToCriteriaMap;
        /// <summary>
        /// Links a quick-search scope to its criterion name. qsContact is in ScopeMap but has no
        /// entry here, so look scopes up with TryGetValue or ContainsKey.
        /// </summary>
        public static Dictionary<string, string> ScopeToCriteriaMap
        {
            get
            {
                if (scopeToCriteriaMap == null)
                    scopeToCriteriaMap = new Dictionary<string, string>
                    {
                        { "qsMediaServer", CriteriaName.MediaServers },
                        { "qsGroup", CriteriaName.JobGroups },
                        { "qsClient", CriteriaName.BackupClients },
                        { "qsBackupServer", CriteriaName.BackupServers },
                        { "qsAssetName", CriteriaName.BackupTargets }
                    };
                return scopeToCriteriaMap;
            }
        }

        /// <summary>
        /// Each value equals its constant name; these values are the keys of CriteriaMap, and
        /// several also appear as the criterianame values that PRE2_CRITERIA looks up in #criteria.
        /// </summary>
        public static class CriteriaName
        {
            // For JobTrendsReport UI integration '#criteria' names can't contain a dash
            // But still the view name can be anything just matching '#criteria' name should be unique
            public const string BackupClients = "BackupClients";
            public const string BackupProducts = "BackupProducts";
            public const string BackupServers = "BackupServers";
            public const string JobGroups = "JobGroups";
            public const string MediaLibraries = "MediaLibraries";
            public const string MediaGroups = "MediaGroups";
            public const string MediaPools = "MediaPools";
            public const string MediaServers = "MediaServers";
            public const string SLAProfiles = "SLAProfiles";
            public const string Zones = "Zones";
            public const string BackupTargets = "BackupTargets";
            public const string Owners = "Owners";
        }
    }

    /// <summary>
    /// Installer file names, their kinds, and a lookup from a file name to its kind.
    /// </summary>
    public struct PrerequisiteInfo
    {
        // File names of prerequisites
        public const string ASP_NET_CORE_X64 = "aspnetcore-runtime-8.0.X-win-x64.exe";

        public const string ASP_NET_CORE_X86 = "aspnetcore-runtime-8.0.X-win-x86.exe";
        public const string DOTNET_HOSTING = "dotnet-hosting-8.0.X-win.exe";
        public const string DOTNET_RUNTIME_X64 = "dotnet-runtime-8.0.X-win-x64.exe";
        public const string DOTNET_RUNTIME_X86 = "dotnet-runtime-8.0.X-win-x86.exe";
        public const string ODBC = "msodbcsql_18_x64.msi";
        public const string VCPP = "VC_redist.x64.exe";
        public const string DOTNET_48 = "NDP48-x86-x64-AllOS-ENU.exe";

        public enum PrerequisiteType
        {
            Dotnet,
            AspNet,
            WebHosting,
            VCPP,
            ODBC,
            Dotnet48
        }

        /// <summary>
        /// Keys use the default case-sensitive string comparison, so a file name must match
        /// exactly. The x64 and x86 files of one runtime map to the same kind. DOTNET_48 is not a
        /// key, so look names up with TryGetValue.
        /// </summary>
        public static readonly Dictionary<string, PrerequisiteType> PrerequisiteTypeDict =
            new Dictionary<string, PrerequisiteType>
            {
                { ASP_NET_CORE_X64, PrerequisiteType.AspNet },
                { ASP_NET_CORE_X86, PrerequisiteType.AspNet },
                { DOTNET_HOSTING, PrerequisiteType.WebHosting },
                { DOTNET_RUNTIME_X64, PrerequisiteType.Dotnet },
                { DOTNET_RUNTIME_X86, PrerequisiteType.Dotnet },
                { ODBC, PrerequisiteType.ODBC },
                { VCPP, PrerequisiteType.VCPP }
            };
    }
}
