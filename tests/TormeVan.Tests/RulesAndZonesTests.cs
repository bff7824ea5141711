using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Zone types and zones, a user's zone assignment, and client rules that assign zones (SelrifenUI.asmx).</summary>
    [Collection("TormeVanSite")]
    public class RulesAndZonesTests
    {
        private readonly SiteFixture _site;

        public RulesAndZonesTests(SiteFixture site)
        {
            _site = site;
        }

        private static List<Dictionary<string, object>> Rows(object value) => ((IEnumerable)value).Cast<Dictionary<string, object>>().ToList();

        [Fact]
        public void ZonesAreAssignedToAUserAndARuleAssignsAZone()
        {
            _site.SignInAsAdmin();
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);

            // A zone type and a zone in it.
            Assert.Equal(0, _site.Call("AddZoneType", new { zoneTypeName = "Sites " + suffix, zoneTypeDesc = "web test", cardinality = 0 }));
            int typeId = (int)Rows(_site.Call("GetZoneTypes")).Single(t => (string)t["Name"] == "Sites " + suffix)["ID"];
            int zoneId = (int)_site.Call("AddZone", new { zoneName = "Berlin", zoneDesc = "city", zone_id = 0, zonetype_id = typeId });
            var zone = Rows(_site.Call("GetZonesByZoneType", new { zoneTypeID = typeId, immediateChildrenOnly = false })).Single();
            Assert.Equal(zoneId, zone["ID"]);
            Assert.Equal("Sites " + suffix + "\\Berlin", zone["FqName"]);

            // The restricted user is put in charge of the zone (EUserZoneAssignmentType.Include = 1).
            _site.Call("AssignZonesToUsers", new { userSid = AppServerFixture.ReaderSid, userZoneAssignmentInfo = new[] { new { ZoneId = zoneId, AssignmentType = 1 } } });
            var assigned = Rows(_site.Call("GetUserZoneAssignment", new { userSid = AppServerFixture.ReaderSid }));
            Assert.Contains(assigned, z => (int)z["ID"] == zoneId && (int)z["UserZoneAssignmentType"] == 1);

            // A rule group and a rule in it that puts the clients of media servers named ber* in the zone.
            Assert.Equal(0, _site.Call("AddRuleGroup", new { ruleGroupName = "Group " + suffix }));
            int groupId = (int)Rows(_site.Call("GetGroupsForRules")).Single(g => (string)g["Name"] == "Group " + suffix)["ID"];
            Assert.Equal(true, _site.Call("AddEditRule", new
            {
                id = 0, name = "Berlin " + suffix, groupID = groupId, searchScope = 0, searchFilter = "ber*", evaluationOrder = 1, qcsId = 0,
                selectedZones = new[] { new { id = zoneId, name = "Berlin", typeId, fqZoneName = "Sites " + suffix + "\\Berlin" } },
            }));
            var rules = (object[])new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject((string)_site.Call("GetRulesByGroupIdJSON", new { groupId }));
            int ruleId = (int)Rows(rules).Single()["ID"];

            var rule = (Dictionary<string, object>)_site.Call("GetRuleById", new { ruleId });
            Assert.Equal("Berlin " + suffix, rule["name"]);
            Assert.Equal("ber*", rule["searchFilter"]);
            Assert.Equal(0, rule["searchScope"]);
            Assert.Equal(zoneId, Rows(rule["selectedZones"]).Single()["id"]);
        }
    }
}
