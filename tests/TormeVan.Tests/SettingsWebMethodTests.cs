using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// The settings pages' web methods no script of the tree calls (the new design's Global Settings tabs), each pair
    /// posted as its page would post it: what one saves, the other reads back.
    /// </summary>
    [Collection("TormeVanSite")]
    public class SettingsWebMethodTests
    {
        private static readonly string[] CommandTypes =
            { "BackupActivity", "InProgressJobs", "MediaInventory", "DisasterRecovery", "SystemEvents", "PolicyUpdate", "BeReportGen" };

        private readonly SiteFixture _site;

        public SettingsWebMethodTests(SiteFixture site)
        {
            _site = site;
        }

        private static Dictionary<string, object> Map(object value) => (Dictionary<string, object>)value;

        [Fact]
        public void EachSettingsPairSavesAndReadsBack()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A data collection server as its install leaves it: its command types' concurrency (074 ForceGuid).
            string host = "dcs-" + suffix + ".test";
            _site.Server.Execute("INSERT INTO zinstallations (hostname, name, dusstatus, is_enabled) VALUES (@host, @host, 'enabled', 1)", new SqlParameter("@host", host));
            int hostNode = Convert.ToInt32(_site.Server.Scalar("SELECT hostnode_id FROM zinstallations WHERE hostname = @host", new SqlParameter("@host", host)));
            foreach (string type in CommandTypes)
                _site.Server.Execute("INSERT INTO zcommandhostconcurrency (hostnode_id, commandtype_id, concurrent_requests) SELECT @host, commandtype_id, 10 FROM zcommandtypes WHERE commandtype = @type",
                    new SqlParameter("@host", hostNode), new SqlParameter("@type", type));
            _site.SignInAsAdmin();

            // Advanced application settings: the packages folder and retention (the log settings kept as they are).
            var advanced = Map(_site.Call("GetAdvancedApplicationSettings"));
            Assert.Contains(((IEnumerable)advanced["DataCollectors"]).Cast<Dictionary<string, object>>(), d => (string)d["CollectorName"] == host);
            advanced["PackagesPath"] = "/var/tmp/packages-" + suffix;
            advanced["PackagesRetention"] = 9;
            _site.Call("SaveAdvancedApplicationSettings", new { settings = advanced });
            advanced = Map(_site.Call("GetAdvancedApplicationSettings"));
            Assert.Equal("/var/tmp/packages-" + suffix, advanced["PackagesPath"]);
            Assert.Equal(9, advanced["PackagesRetention"]);

            // Data collection: the collector's folders, its concurrency and process limit.
            var collection = Map(_site.Call("GetDataCollectionSettings", new { dataCollectorId = hostNode }));
            Assert.Contains(((IEnumerable)Map(collection["DataCollectorSettings"])["CommandConcurrencySetting"]).Cast<Dictionary<string, object>>(),
                c => (string)Map(c["CommandType"])["Name"] == "BackupActivity" && (int)c["ConcurrentRequests"] == 10);
            _site.Call("SaveDataCollectionSettings", new
            {
                settings = new
                {
                    DataCollectorId = hostNode, MinutesBeforeTimeout = collection["MinutesBeforeTimeout"], BackupCollectionChunkSizeHours = collection["BackupCollectionChunkSizeHours"],
                    IsEnabled = true, IsDecommissioned = false, SnapshotLocation = "/srv/snapshots-" + suffix, LogFileLocation = "/srv/logs-" + suffix,
                    BackupUpdateConcurrency = 4, InProgressJobsUpdateConcurrency = 3, StorageUpdateConcurrency = 2, DisasterRecoveryConcurrency = 1,
                    SystemEventsConcurrency = 1, MediaUpdateConcurrency = 1, PolicyUpdateConcurrency = 1, ReportGenerationConcurrency = 5, MaxDataCollectionProcesses = 12,
                },
            });
            var collector = Map(Map(_site.Call("GetDataCollectionSettings", new { dataCollectorId = hostNode }))["DataCollectorSettings"]);
            Assert.Equal("/srv/snapshots-" + suffix, collector["SnapshotLocation"]);
            Assert.Equal("/srv/logs-" + suffix, collector["LogLocation"]);
            Assert.Equal(12, collector["MaxConcurrentProcessesPerDcs"]);
            var concurrency = ((IEnumerable)collector["CommandConcurrencySetting"]).Cast<Dictionary<string, object>>()
                .ToDictionary(c => (string)Map(c["CommandType"])["Name"], c => c["ConcurrentRequests"]);
            Assert.Equal(4, concurrency["BackupActivity"]);
            Assert.Equal(5, concurrency["BeReportGen"]);

            // The export provider (SharePoint) settings, switched on.
            var provider = Map(_site.Call("GetExportProviderSettings"));
            provider["ExportProviderEnabled"] = true;
            provider["ExportSharePointFolderPath"] = "/Reports/" + suffix;
            provider["ExportSharePointSiteId"] = "site-" + suffix;
            provider["ExportSharePointClientSecret"] = "Sp-Secret-" + suffix;
            _site.Call("SaveExportProviderSettings", new { settings = provider });
            provider = Map(_site.Call("GetExportProviderSettings"));
            Assert.Equal("/Reports/" + suffix, provider["ExportSharePointFolderPath"]);
            Assert.Equal("site-" + suffix, provider["ExportSharePointSiteId"]);
            Assert.Equal("SHAREPOINT", provider["ExportProvider"]);
            Assert.Equal("Sp-Secret-" + suffix, provider["ExportSharePointClientSecret"]);

            // Success for zero bytes: the first level unticked (its zero-byte jobs count as errors).
            var zero = Map(_site.Call("GetSuccessForZeroSettings"));
            var levels = ((IEnumerable)zero["LevelNames"]).Cast<string>().ToList();
            var ticked = levels.Select((l, i) => i != 0).ToList();
            _site.Call("SaveSuccessForZeroSettings", new { settings = new { LevelNames = levels, IsLevelChecked = ticked } });
            Assert.Equal(ticked, ((IEnumerable)Map(_site.Call("GetSuccessForZeroSettings"))["IsLevelChecked"]).Cast<bool>().ToList());

            // An image uploaded is the one in use; the factory default stays.
            string image = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            _site.Call("SetImage", new { name = "Logo" + suffix, base64File = image });
            Assert.Equal(image, _site.Call("GetImage", new { name = "Logo" + suffix, factoryDefault = false }));
            Assert.Equal(image, Map(_site.Call("GetAllActiveImages"))["Logo" + suffix]);

            // Customer support and the REST API's client.
            _site.Call("SaveCustomerSupportSettings", new { settings = new { SalesforceAccountId = "acct-" + suffix } });
            Assert.Equal("acct-" + suffix, Map(_site.Call("GetCustomerSupportSettings"))["SalesforceAccountId"]);
            _site.Call("SaveRestApiSettings", new { settings = new { ApiClientId = "client-" + suffix, ApiClientSecret = "Api-Secret-1", ApiClientStatus = true } });
            var api = Map(_site.Call("GetRestApiSettings"));
            Assert.Equal("client-" + suffix, api["ApiClientId"]);
            Assert.Equal("**********", api["ApiClientSecret"]);
            Assert.Equal(true, api["ApiClientStatus"]);
            Assert.StartsWith("AES", (string)_site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'ApiClientSecret' AND hostnode_id IS NULL"));
            // The export provider's client secret is stored encrypted too.
            Assert.StartsWith("AES", (string)_site.Server.Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'GlobalExportSharePointClientSecret' AND hostnode_id IS NULL"));
        }
    }
}
