using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Common.Enums;
using Entities;
using Entities.Reports;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>A saved report's criteria edited through its wizard (EditSavedReportWizard, the EditSavedReport action).</summary>
    [Collection("TormeVanSite")]
    public class EditSavedReportTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private readonly SiteFixture _site;

        public EditSavedReportTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void SavedReportsZonesCriterionIsSetThroughItsWizard()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid guid = Guid.NewGuid();
            int savedReportId = _site.Server.AsAdmin(c => c.SaveReport(new SavedReport
            {
                reportderivedtype_id = c.GetReportByGUID(ZonesReport).Id, reportderivedtype_guid = ZonesReport,
                savedreport_name = "Edited zones " + suffix, savedreport_guid = guid, AccessSettings = -1,
                SchedulePriority = ESchedulePriority.Normal, criteria = new Dictionary<string, QueryCriteriaItem>(),
            }, false)).Key;
            _site.SignInAsAdmin();
            _site.Call("AddZoneType", new { zoneTypeName = "Towns " + suffix, zoneTypeDesc = "saved report wizard test", cardinality = 0 });
            int typeId = (int)((IEnumerable)_site.Call("GetZoneTypes")).Cast<Dictionary<string, object>>().Single(t => (string)t["Name"] == "Towns " + suffix)["ID"];
            string zone = "Lyon" + suffix;
            int zoneId = (int)_site.Call("AddZone", new { zoneName = zone, zoneDesc = "city", zone_id = 0, zonetype_id = typeId });
            var window = new SiteWindow(_site);
            Assert.Null(window.Navigate("&&TargetView=CustomReportViewAction&&Ticket=" + guid).Error);

            // The wizard on the saved report's row, over its screen: the Zones list's choice as its selector leaves it in the
            // list's buffer (JSON), then Finish.
            string edit = "<Action Name=\"EditSavedReport\" Title=\"Edit Saved Report\" Command=\"Edit\" ViewName=\"EditSavedReportWizard\" Group=\"\" />";
            string row = "<Rows><Row><Param ID=\"savedreport_id\" Value=\"" + savedReportId + "\" /></Row></Rows>";
            Assert.Null(window.Open(edit, row).Error);
            Assert.Contains("ClosePopupDialogAndResetView", window.FinishWizard(edit, row, new Dictionary<string, string>
            {
                ["Buffer"] = new JavaScriptSerializer().Serialize(new Dictionary<string, object> { ["Zones"] = new { Name = "Zones", Values = new[] { zoneId }, DisplayValues = new[] { zone } } }),
            }).Body);

            // The saved report holds that zone alone.
            var criteria = _site.Server.AsAdmin(c => c.GetSavedReportById(savedReportId)).criteria;
            Assert.Equal(new object[] { zoneId }, criteria["Zones"].Values.Select(v => (object)Convert.ToInt32(v)).ToArray());
        }
    }
}
