using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>The new design's criteria panel (SelrifenUI.asmx/GetCriteriaPanelVueItems): a report's criteria controls from its shared metadata.</summary>
    [Collection("TormeVanSite")]
    public class CriteriaPanelTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private readonly SiteFixture _site;

        public CriteriaPanelTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void PanelListsTheReportsCriteriaControls()
        {
            _site.SignInAsAdmin();
            var window = new SiteWindow(_site);
            Assert.Null(window.Navigate("&&TargetView=CustomReportViewAction&&Ticket=5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21").Error);

            var items = ((IEnumerable)_site.Call("GetCriteriaPanelVueItems", new { windowGuid = window.Guid, derivedReportGuid = ZonesReport, instanceID = "MasterTable" }))
                .Cast<Dictionary<string, object>>().ToList();
            var zones = Assert.Single(items);
            Assert.Equal("ListCriteriaControl", zones["Type"]);
            Assert.Equal("Zones", zones["Title"]);
            Assert.Equal("Zones", ((Dictionary<string, object>)((IEnumerable)zones["Criteria"]).Cast<object>().Single())["Name"]);
        }
    }
}
