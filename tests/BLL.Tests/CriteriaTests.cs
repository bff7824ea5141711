using System;
using System.Collections.Generic;
using BLL;
using Entities;
using Xunit;

namespace BLL.Tests
{
    public class CriteriaTests
    {
        [Fact]
        public void CriteriaSurviveTheXmlRoundTripWithTypesQualifiersAndNegation()
        {
            var from = new DateTime(2024, 2, 29, 23, 15, 0);
            var criteria = new Dictionary<string, QueryCriteriaItem>
            {
                ["ClientId.Zone"] = new QueryCriteriaItem { Name = "ClientId", Qualifier = "Zone", IsNegated = true, Values = new List<object> { 7, 42 }, DisplayValues = new List<string> { "web01", "db02" } },
                ["FromDatetime"] = new QueryCriteriaItem { Name = "FromDatetime", Values = new List<object> { from } },
                ["SkipIgnoredItemsForAlerting"] = new QueryCriteriaItem { Name = "SkipIgnoredItemsForAlerting", Values = new List<object> { true, null } },
            };

            var back = RuleCriteriaBLL.CriteriaFromXML(RuleCriteriaBLL.CriteriaToXML(criteria));

            Assert.Equal(new[] { "ClientId.Zone", "FromDatetime", "SkipIgnoredItemsForAlerting" }, back.Keys);
            var clients = back["ClientId.Zone"];
            Assert.Equal(("ClientId", "Zone", true), (clients.Name, clients.Qualifier, clients.IsNegated));
            Assert.Equal(new object[] { 7, 42 }, clients.Values);
            Assert.Equal(new[] { "web01", "db02" }, clients.DisplayValues);
            Assert.Equal(from, Assert.IsType<DateTime>(Assert.Single(back["FromDatetime"].Values)));
            Assert.False(back["FromDatetime"].IsNegated);
            // The null value is skipped; the Boolean comes back typed.
            Assert.Equal(true, Assert.Single(back["SkipIgnoredItemsForAlerting"].Values));
        }
    }
}
