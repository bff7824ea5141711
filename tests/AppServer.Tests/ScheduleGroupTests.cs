using System;
using Common.Enums;
using Entities;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class ScheduleGroupTests
    {
        private readonly AppServerFixture _server;

        public ScheduleGroupTests(AppServerFixture server)
        {
            _server = server;
        }

        // The schedule editor's calls (SaveScheduleGroup by ref, the lists, GetScheduleGroupById, DeleteScheduleGroup): a
        // weekly group (week of month 0) and a monthly one on the second Tuesday are saved, listed, read back, edited and
        // deleted; a second group of a taken name is refused.
        [Fact]
        public void ScheduleGroupsAreSavedListedEditedAndDeleted()
        {
            string name = "Weekly " + Guid.NewGuid().ToString("N");
            var weekly = new ScheduleGroup { GroupName = name, IsEnabled = true, TimezoneId = 76, Frequency = EScheduleFrequency.Weekly,
                Weekly = EScheduleGroupWeekDays.Monday | EScheduleGroupWeekDays.Friday, StartMinute = 9 * 60 + 30 };
            var monthly = new ScheduleGroup { GroupName = "Monthly " + name, IsEnabled = true, TimezoneId = 76, Frequency = EScheduleFrequency.Monthly,
                WeekDayOfMonth = EScheduleGroupWeekDays.Tuesday, WeekDayWeekOfMonth = EScheduleGroupWeekDayWeekOfMonth.Second, StartMinute = 120 };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.SaveScheduleGroup(ref weekly)));
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.SaveScheduleGroup(ref monthly)));
            try
            {
                Assert.Contains(_server.AsAdmin(c => c.GetScheduleGroupList(EScheduleGroupType.RunCommand, false)),
                    g => g.ScheduleGroupId == weekly.ScheduleGroupId && g.GroupName == name && g.TimeZoneName == "GMT" && g.IsEnabled);
                Assert.Contains(_server.AsAdmin(c => c.GetScheduleGroupViewList(EScheduleGroupType.RunCommand)),
                    g => g.ScheduleGroupId == monthly.ScheduleGroupId && g.Description == "Second Tuesday each month at 02:00");
                ScheduleGroup read = _server.AsAdmin(c => c.GetScheduleGroupById(weekly.ScheduleGroupId.Value));
                Assert.Equal(EScheduleGroupWeekDayWeekOfMonth.Undefined, read.WeekDayWeekOfMonth);
                Assert.Equal("Weekly on Mo,Fr, at 09:30", read.Description);

                var taken = new ScheduleGroup { GroupName = name, IsEnabled = true, TimezoneId = 76 };
                Assert.Equal(EDBResult.NameCollision, _server.AsAdmin(c => c.SaveScheduleGroup(ref taken)));
                Assert.Null(taken.ScheduleGroupId);

                read.GroupName = name + " renamed";
                read.IsEnabled = false;
                Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.SaveScheduleGroup(ref read)));
                read = _server.AsAdmin(c => c.GetScheduleGroupById(weekly.ScheduleGroupId.Value));
                Assert.Equal(name + " renamed", read.GroupName);
                Assert.Equal("Disabled", read.Description);
            }
            finally
            {
                Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.DeleteScheduleGroup(weekly.ScheduleGroupId.Value)));
                Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.DeleteScheduleGroup(monthly.ScheduleGroupId.Value)));
            }
            Assert.DoesNotContain(_server.AsAdmin(c => c.GetScheduleGroupList(EScheduleGroupType.RunCommand, false)),
                g => g.ScheduleGroupId == weekly.ScheduleGroupId);
        }
    }
}
