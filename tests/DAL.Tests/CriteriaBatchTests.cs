using System;
using System.Collections.Generic;
using System.Linq;
using DAL.ReportDAL;
using Entities;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// The SQL batch that runs a report or criteria procedure: #criteria rows built from the
    /// criteria, then the EXEC, then the temp tables dropped.
    /// </summary>
    public class CriteriaBatchTests
    {
        private static QueryCriteriaItem Item(params object[] values)
        {
            return new QueryCriteriaItem { Values = new List<object>(values) };
        }

        private static string[] Lines(string batch)
        {
            return batch.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void BatchInsertsOneCriteriaRowPerValueThenRunsTheProcedure()
        {
            var criteria = new Dictionary<string, QueryCriteriaItem>
            {
                { "ServerName", new QueryCriteriaItem { Values = new List<object> { "O'Brien" }, Qualifier = "eq", IsNegated = true } },
                { "DaysBack", Item(7) },
                { "FromDate", Item(new DateTime(2024, 2, 3, 4, 5, 6)) },
                { "Active", Item(false) },
            };
            var offsets = new List<TimeZoneOffsetItem>
            {
                new TimeZoneOffsetItem(new DateTime(2024, 1, 1), new DateTime(2024, 7, 1), -300) { server_id = 12 }
            };

            string[] lines = Lines(CriteriaMetadataDAL.Instance.MakeSqlBatchForRunningProcWithCriteria("UmpRunSomething", "", criteria, offsets));

            Assert.StartsWith("CREATE TABLE #criteria", lines[0]);
            Assert.Contains("INSERT INTO #criteria (criterianame, qualifier, isnegated, value_string, value_bigint, value_datetime, value_bool) VALUES('ServerName', 'eq', 1, 'O''Brien', NULL, NULL, NULL)", lines);
            Assert.Contains("INSERT INTO #criteria (criterianame, qualifier, isnegated, value_string, value_bigint, value_datetime, value_bool) VALUES('DaysBack', '', 0, NULL, 7, NULL, NULL)", lines);
            Assert.Contains("INSERT INTO #criteria (criterianame, qualifier, isnegated, value_string, value_bigint, value_datetime, value_bool) VALUES('FromDate', '', 0, NULL, NULL, {ts '2024-02-03 04:05:06.000'}, NULL)", lines);
            Assert.Contains("INSERT INTO #criteria (criterianame, qualifier, isnegated, value_string, value_bigint, value_datetime, value_bool) VALUES('Active', '', 0, NULL, NULL, NULL, 0)", lines);
            Assert.Contains("INSERT INTO #timezoneoffsets (datefromutc , datetoutc , timezoneoffset , server_id) VALUES({ts '2024-01-01 00:00:00.000'}, {ts '2024-07-01 00:00:00.000'}, -300, 12 )", lines);
            int exec = Array.IndexOf(lines, "EXEC UmpRunSomething");
            Assert.True(exec > 0);
            Assert.Equal(new[] { "DROP TABLE #criteria", "DROP TABLE #timezoneoffsets", "DROP TABLE #timezonetodate", "DROP TABLE #criteria_clients", "DROP TABLE #client_isnegated " },
                lines.Skip(exec + 1).ToArray());
        }

        [Fact]
        public void TextFilterCriteriaSplitOnCommasAndTurnStarIntoLikeWildcard()
        {
            // ClientFilter is one of the criteria always read as a comma separated text filter.
            var criteria = new Dictionary<string, QueryCriteriaItem> { { "ClientFilter", Item("web*, db_1 ,,50%") } };

            string[] lines = Lines(CriteriaMetadataDAL.Instance.MakeSqlBatchForRunningProcWithCriteria("UmpRunSomething", "", criteria, null));

            string[] rows = Array.FindAll(lines, l => l.StartsWith("INSERT INTO #criteria "));
            Assert.Equal(3, rows.Length);
            Assert.EndsWith("VALUES('ClientFilter', '', 0, 'web%', NULL, NULL, NULL)", rows[0]);
            Assert.EndsWith("VALUES('ClientFilter', '', 0, 'db&_1', NULL, NULL, NULL)", rows[1]);
            Assert.EndsWith("VALUES('ClientFilter', '', 0, '50&%', NULL, NULL, NULL)", rows[2]);
        }

        [Fact]
        public void GroupByValuesCarryTheirOrderInTheBigintColumn()
        {
            var criteria = new Dictionary<string, QueryCriteriaItem> { { "GroupBy", Item("Server", "Client") } };

            string[] lines = Lines(CriteriaMetadataDAL.Instance.MakeSqlBatchForRunningProcWithCriteria("UmpRunSomething", "", criteria, null));

            Assert.Contains("INSERT INTO #criteria (criterianame, qualifier, isnegated, value_string, value_bigint, value_datetime, value_bool) VALUES('GroupBy', '', 0, 'Server', 1, NULL, NULL)", lines);
            Assert.Contains("INSERT INTO #criteria (criterianame, qualifier, isnegated, value_string, value_bigint, value_datetime, value_bool) VALUES('GroupBy', '', 0, 'Client', 2, NULL, NULL)", lines);
        }

        [Fact]
        public void ClientIdsGoToTheClientTableOnlyForTheProceduresThatReadIt()
        {
            var criteria = new Dictionary<string, QueryCriteriaItem> { { "BackupClients", new QueryCriteriaItem { Values = new List<object> { 5, 9L }, IsNegated = true } } };

            string[] assigned = Lines(CriteriaMetadataDAL.Instance.MakeSqlBatchForRunningProcWithCriteria("UmpSaveItemsAssignedToClients", "", criteria, null));
            string[] other = Lines(CriteriaMetadataDAL.Instance.MakeSqlBatchForRunningProcWithCriteria("UmpRunSomething", "", criteria, null));

            Assert.Contains("INSERT INTO #client_isnegated (isnegated) VALUES (1)", assigned);
            Assert.Contains("SELECT 5, 1 UNION ALL SELECT 9, 1", assigned);
            Assert.DoesNotContain(assigned, l => l.StartsWith("INSERT INTO #criteria "));
            Assert.Contains("INSERT INTO #criteria (criterianame, qualifier, isnegated, value_string, value_bigint, value_datetime, value_bool) VALUES('BackupClients', '', 1, NULL, 5, NULL, NULL)", other);
            Assert.DoesNotContain(other, l => l.StartsWith("INSERT INTO #client_isnegated"));
        }
    }
}
