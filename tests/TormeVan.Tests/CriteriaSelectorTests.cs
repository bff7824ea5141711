using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>
    /// The classic criteria editor of a report's screen: a list criterion's edit link opens the selector wizard its criteria
    /// holder generates (ListWizardGenerator, steps of the view ListCriteriaStep) in the pop-up frame, and its Finish sets
    /// the criterion to what was ticked.
    /// </summary>
    [Collection("TormeVanSite")]
    public class CriteriaSelectorTests
    {
        private readonly SiteFixture _site;

        public CriteriaSelectorTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void ListCriterionsSelectorSetsTheZoneChosen()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), type = "Coasts " + tag, zone = "Brest " + tag;
            // The zone added as the site adds it (AddZone drops the server's cached Zones choices, which earlier tests read).
            _site.SignInAsAdmin();
            _site.Call("AddZoneType", new { zoneTypeName = type, zoneTypeDesc = "criteria selector test", cardinality = 0 });
            int typeId = ((System.Collections.IEnumerable)_site.Call("GetZoneTypes")).Cast<Dictionary<string, object>>().Where(t => (string)t["Name"] == type).Select(t => (int)t["ID"]).Single();
            _site.Call("AddZone", new { zoneName = zone, zoneDesc = "z", zone_id = 0, zonetype_id = typeId });
            var window = new SiteWindow(_site);
            SiteWindow.Delta report = window.Navigate("&&TargetView=CustomReportViewAction&&Ticket=5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21");
            Assert.Null(report.Error);
            // The screen's grid reads the report (its list criteria then reach the selector).
            var grid = new { windowGuid = window.Guid, reportGuid = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379"), instanceID = "MasterTable", cacheGuid = Guid.NewGuid() };
            _site.Call("GetReport", new { grid.windowGuid, derivedReportGuid = grid.reportGuid, grid.instanceID, grid.cacheGuid, lastQueued = "" });
            _site.Call("GetReportData", new { grid.windowGuid, grid.reportGuid, grid.instanceID, grid.cacheGuid, page = 1, rows = 50 });

            // The Zones criterion's edit link (ToolbarButtonClick with its action), then the zone's box in the selector, and Finish.
            string edit = WebUtility.UrlDecode(WebUtility.HtmlDecode(Regex.Match(report.Body, "_btEdit\"[^>]*ToolbarButtonClick\\(&quot;&quot;, &quot;[^&]*&quot;, &quot;([^&]*)&quot;").Groups[1].Value));
            Assert.Null(window.Open(edit).Error);
            string path = window.FramePath(edit, "");
            SiteFixture.Response frame = window.PostWizard(path, window.OpenWizard(path, edit), new Dictionary<string, string> { ["FilterTextBox"] = zone }, "FilterButton");
            string box = Regex.Match(frame.Body, "name=\"([^\"]*CriteriaCheckBox)\" /><label for=\"[^\"]*\">" + zone + "<").Groups[1].Value;
            Assert.Contains("ClosePopupDialogAndResetView", window.PostWizard(path, frame, new Dictionary<string, string> { [box] = "on" }, "wibtnFinish").Body);

            // The report shown again (the pop-up's closing) holds the criterion with the zone.
            string shown = WebUtility.UrlDecode(WebUtility.HtmlDecode(Regex.Match(report.Body, "<input(?=[^>]*id=\"ctl00_ContentPlaceHolder_hdnAction\")[^>]*value=\"([^\"]*)\"").Groups[1].Value));
            Assert.Contains(zone, window.Open(shown).Get("updatePanel", "ctl00_ContentPlaceHolder_updatePanel"));
        }
    }
}
