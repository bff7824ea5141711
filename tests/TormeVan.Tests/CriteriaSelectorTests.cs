using System;
using System.Collections.Generic;
using System.Data.SqlClient;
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
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'criteria selector test')", new SqlParameter("@type", type));
            _site.Server.Execute("INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT @zone, 'z', @zone, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                new SqlParameter("@zone", zone), new SqlParameter("@type", type));
            _site.SignInAsAdmin();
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
