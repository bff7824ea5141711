using System.Collections.Generic;
using Entities;
using TormeVan.Controls.DashboardFX;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>The dashboard tiles' criteria as text (DashboardFXHelper.SerializeCriteria, DeserializeCriteria), read back as they were.</summary>
    public class DashboardFXHelperTests
    {
        [Fact]
        public void QualifiedAndNegatedCriteriaReadBackAsTheyWere()
        {
            var criteria = new Dictionary<string, QueryCriteriaItem>
            {
                ["Zones.Sites"] = new QueryCriteriaItem { Name = "Zones", Qualifier = "Sites", IsNegated = true, Values = new List<object> { 4, 7 } },
                ["Zones.Regions"] = new QueryCriteriaItem { Name = "Zones", Qualifier = "Regions", Values = new List<object> { 9 } },
            };

            var read = DashboardFXHelper.DeserializeCriteria(DashboardFXHelper.SerializeCriteria(criteria));

            Assert.Equal(new[] { "Zones.Regions", "Zones.Sites" }, new SortedSet<string>(read.Keys));
            Assert.True(read["Zones.Sites"].IsNegated);
            Assert.Equal("Sites", read["Zones.Sites"].Qualifier);
            Assert.Equal(new object[] { 4, 7 }, read["Zones.Sites"].Values);
            Assert.False(read["Zones.Regions"].IsNegated);
            Assert.Equal("Regions", read["Zones.Regions"].Qualifier);
        }
    }
}
