using System;
using System.Collections.Generic;
using System.Linq;
using AppServer.DataContracts;
using Common.Enums;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class UserZoneTests
    {
        private readonly AppServerFixture _server;

        public UserZoneTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AdministratorAssignsZonesToUser()
        {
            string typeName = "Site" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _server.AsAdmin(c => c.AddZoneType(new ZoneType { Name = typeName, Description = "test sites", UserZoneAssignmentType = EUserZoneAssignmentType.InChargeOf }));
            int typeId = _server.ZoneTypeId(typeName);
            var zone = new Zone { Name = "Paris", Description = "test", TypeId = typeId, UserZoneAssignmentType = EUserZoneAssignmentType.InChargeOf };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZone(ref zone)));

            _server.AsAdmin(c => c.UpdateUserZoneAssignment(AppServerFixture.ReaderSid, new List<int> { zone.ID }, EUserZoneAssignmentType.InChargeOf, true));

            var user = _server.AsAdmin(c => c.GetUserBySidNoCache(AppServerFixture.ReaderSid));
            Assert.Equal(AppServerFixture.ReaderName, user.Name);
            Assert.Equal(new[] { zone.ID }, user.Zones.Select(z => z.ID).ToArray());

            _server.AsAdmin(c => c.UpdateUserZoneAssignment(AppServerFixture.ReaderSid, new List<int>(), EUserZoneAssignmentType.InChargeOf, true));
            Assert.Empty(_server.AsAdmin(c => c.GetUserBySidNoCache(AppServerFixture.ReaderSid)).Zones ?? new List<Zone>());
        }
    }
}
