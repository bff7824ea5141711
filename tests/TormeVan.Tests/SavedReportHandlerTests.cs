using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using AppServer.Tests;
using Common.Enums;
using Entities;
using Entities.Reports;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Saved reports renamed and made defaults, and the export cache pruned, through the web methods a page posts.</summary>
    [Collection("TormeVanSite")]
    public class SavedReportHandlerTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private static readonly Guid PriceListsReport = new Guid("61e2b070-7e42-4009-8bb3-755d46f00dfc");
        private readonly SiteFixture _site;

        public SavedReportHandlerTests(SiteFixture site)
        {
            _site = site;
        }

        private int Save(Guid reportGuid, string name, int accessSettings) => _site.Server.AsAdmin(c => c.SaveReport(new SavedReport
        {
            reportderivedtype_id = c.GetReportByGUID(reportGuid).Id,
            reportderivedtype_guid = reportGuid,
            savedreport_name = name,
            savedreport_guid = Guid.NewGuid(),
            AccessSettings = accessSettings,
            SchedulePriority = ESchedulePriority.Normal,
            criteria = new Dictionary<string, QueryCriteriaItem>(),
        }, false)).Key;

        /// <summary>
        /// A saved report is renamed (not to a name its owner already gave one of the type); the user makes it their own
        /// default and another the default for everyone: the list marks both, the user gets theirs and another user the
        /// global one.
        /// </summary>
        [Fact]
        public void SavedReportIsRenamedAndDefaultsReadBack()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int mine = Save(PriceListsReport, "Prices " + tag, -1), shared = Save(PriceListsReport, "All prices " + tag, 3);
            int type = _site.Server.AsAdmin(c => c.GetReportByGUID(PriceListsReport)).Id;
            _site.SignInAsAdmin();
            try
            {
                Assert.Equal(0, _site.Call("RenameSavedReport", new { savedReportId = mine, newReportName = "My prices " + tag, newReportDescription = "EUR only" }));
                var renamed = (Dictionary<string, object>)_site.Call("GetSavedReportById", new { savedReportId = mine });
                Assert.Equal("My prices " + tag, renamed["savedreport_name"]);
                Assert.Equal("EUR only", renamed["savedreport_description"]);
                Assert.Equal((int)EDBResult.NameCollision, _site.Call("RenameSavedReport", new { savedReportId = shared, newReportName = "My prices " + tag, newReportDescription = "" }));

                _site.Server.AsAdmin(c => c.SetPrivateReportAsDefault(mine));
                _site.Server.AsAdmin(c => c.SetGlobalReportAsDefault(shared));
                var list = ((IEnumerable)_site.Call("GetSavedReportsList", new { reportTypeId = type })).Cast<Dictionary<string, object>>()
                    .ToDictionary(p => (int)p["Key"], p => (string)p["Value"]);
                Assert.True(list[mine].StartsWith("My prices " + tag) && list[mine].Contains("private") && !list[mine].Contains("global"), list[mine]);
                Assert.True(list[shared].StartsWith("All prices " + tag) && list[shared].Contains("global") && !list[shared].Contains("private"), list[shared]);
                Assert.Equal(mine, _site.Server.AsAdmin(c => c.GetDefaultSavedReportByTypeGUID(PriceListsReport)).savedreport_id);
                Assert.Equal(shared, _site.Server.Call(AppServerFixture.ReaderName, AppServerFixture.ReaderSid, c => c.GetDefaultSavedReportByTypeGUID(PriceListsReport)).savedreport_id);
            }
            finally
            {
                _site.Server.AsAdmin(c => c.DeleteSavedReports(mine, shared));
            }
        }

        /// <summary>
        /// With the export cache's folder set (ObladexCachePath, ObladexCacheRetentionDays 7), exporting a report prunes it:
        /// the files and the cache entries older than the retention go, the fresh ones stay.
        /// </summary>
        [Fact]
        public void ExportPrunesTheExportCache()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = Path.Combine(Path.GetTempPath(), "obladex-cache-" + tag);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "old.db"), "old");
            File.SetLastWriteTimeUtc(Path.Combine(folder, "old.db"), DateTime.UtcNow.AddDays(-30));
            File.WriteAllText(Path.Combine(folder, "fresh.db"), "fresh");
            int report = Save(ZonesReport, "Cached zones " + tag, -1);
            _site.Server.AsAdmin(c => c.AddSavedReportCacheEntry(report, "old.db"));
            _site.Server.AsAdmin(c => c.AddSavedReportCacheEntry(report, "fresh.db"));
            _site.Server.Execute("UPDATE zrfx_savedreportcache SET cache_dateutc = UTC_TIMESTAMP() - INTERVAL 30 DAY WHERE savedreport_id = @id AND cache_filename = 'old.db'",
                new SqlParameter("@id", report));
            _site.Server.AsAdmin(c => c.UpdateConfigParam("ObladexCacheRetentionDays", "7", false));
            _site.Server.AsAdmin(c => c.UpdateConfigParam("ObladexCachePath", folder, false));
            _site.SignInAsAdmin();
            try
            {
                Guid window = Guid.NewGuid(), cache = Guid.NewGuid();
                _site.Call("GetReportData", new { windowGuid = window, reportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = cache, page = 1, rows = 50 });
                SiteFixture.Response csv = _site.PostForm("SelrifenUI.asmx/ExportReport", new Dictionary<string, string>
                {
                    ["windowGuid"] = window.ToString(), ["derivedReportGuid"] = ZonesReport.ToString(), ["cacheGuid"] = cache.ToString(),
                    ["instanceID"] = "MasterTable", ["fileType"] = "csv",
                });
                Assert.Equal(HttpStatusCode.OK, csv.Status);

                Assert.False(File.Exists(Path.Combine(folder, "old.db")));
                Assert.True(File.Exists(Path.Combine(folder, "fresh.db")));
                CachedReport entry = Assert.Single(_site.Server.AsAdmin(c => c.GetCachedReportInstances(report)));
                Assert.Equal("fresh.db", entry.cache_filename);
                Assert.Equal(folder + "\\fresh.db", entry.cache_fullpath);
                Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrfx_savedreportcache WHERE savedreport_id = @id AND cache_filename = 'old.db'",
                    new SqlParameter("@id", report))));
            }
            finally
            {
                _site.Server.AsAdmin(c => c.UpdateConfigParam("ObladexCachePath", "", false));
                _site.Server.AsAdmin(c => c.DeleteSavedReports(report));
                Directory.Delete(folder, true);
            }
        }
    }
}
