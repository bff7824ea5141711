using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>E-mail blocs and a customized dashboard's e-mail schedule, through the web methods the dashboard's script posts.</summary>
    [Collection("TormeVanSite")]
    public class DashboardScheduleTests
    {
        private readonly SiteFixture _site;

        public DashboardScheduleTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>
        /// An e-mail bloc for a zone is saved and read back; a dashboard is scheduled weekly by e-mail with that bloc
        /// (the server checks that Chrome, which renders the dashboard for the mail, is installed: the registry's App Paths
        /// key names this machine's), its schedule reads back, and removing it takes the schedule and its group away.
        /// </summary>
        [Fact]
        public void DashboardIsScheduledWithAnEmailBlocAndRemovedFromTheSchedule()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string chrome = Path.Combine(_site.Server.RegistryRoot, "LocalMachine", "software", "microsoft", "windows", "currentversion", "app paths", "chrome.exe");
            Directory.CreateDirectory(chrome);
            File.WriteAllText(Path.Combine(chrome, "values.xml"), "<values><value name=\"\" type=\"string\">/usr/bin/chromium</value></values>");
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename) VALUES (@name)", new SqlParameter("@name", "Regions " + tag));
            _site.Server.Execute("INSERT INTO zones (zonename, fqzonename, zonetype_id) SELECT @name, @name, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                new SqlParameter("@name", "North " + tag), new SqlParameter("@type", "Regions " + tag));
            int zone = Convert.ToInt32(_site.Server.Scalar("SELECT zone_id FROM zones WHERE zonename = @name", new SqlParameter("@name", "North " + tag)));
            _site.Server.Execute("INSERT INTO zdashboardsettings (dashboardname, user_id_owner, type_dashboard) VALUES (@name, NULL, 'STANDARD')", new SqlParameter("@name", "Ops " + tag));
            int dashboard = Convert.ToInt32(_site.Server.Scalar("SELECT dashboardsettings_id FROM zdashboardsettings WHERE dashboardname = @name", new SqlParameter("@name", "Ops " + tag)));
            _site.SignInAsAdmin();
            try
            {
                Assert.Equal(0, _site.Call("SaveEmailBloc", new { emailBloc = new { Name = "North team " + tag, EmailAddresses = "north@example.test", UNCPath = "", ZoneIds = new[] { zone } } }));
                int bloc = _site.Server.AsAdmin(c => c.GetEmailBlocsList()).Single(b => b.Name == "North team " + tag).Id.Value;
                var saved = (Dictionary<string, object>)_site.Call("GetEmailBlocById", new { id = bloc });
                Assert.Equal("north@example.test", saved["EmailAddresses"]);
                Assert.Equal(new object[] { zone }, ((IEnumerable)saved["ZoneIds"]).Cast<object>().ToArray());

                var scheduled = (Dictionary<string, object>)_site.Call("ScheduleDashboard", new
                {
                    request = new
                    {
                        idDashboard = dashboard, emailSubject = "Ops weekly", emailToAddresses = "ops@example.test", frequency = "weekly",
                        dayOfWeek = "Tuesday", hour = 6, minute = 30, idTimeZone = 76, emailBlocs = new[] { bloc },
                        addEmailBlocNameToTheSubject = true, exportProviderEnabled = false,
                    },
                });
                Assert.True((bool)scheduled["Success"], (string)scheduled["Message"]);

                var schedule = (Dictionary<string, object>)_site.Call("GetScheduleInformation", new { idDashboard = dashboard });
                Assert.Equal("weekly", schedule["frequency"]);
                Assert.Equal("Tuesday", schedule["dayOfWeek"]);
                Assert.Equal(6, schedule["hour"]);
                Assert.Equal(30, schedule["minute"]);
                Assert.Equal(76, schedule["idTimeZone"]);
                Assert.Equal("ops@example.test", schedule["emailToAddresses"]);
                Assert.Equal("Ops weekly", schedule["emailSubject"]);
                Assert.Equal(true, schedule["addEmailBlocNameToTheSubject"]);
                Assert.Equal(new object[] { bloc }, ((IEnumerable)schedule["emailBlocs"]).Cast<object>().ToArray());
                int mailing = Convert.ToInt32(_site.Server.Scalar("SELECT commandobject_id FROM zdashboardschedule WHERE dashboardsettings_id = @id", new SqlParameter("@id", dashboard)));
                Assert.Equal(1, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zcommandobjectschedule s JOIN zschedulegroups g ON g.schedule_id = s.schedule_id " +
                    "WHERE s.commandobject_id = @id AND g.groupname LIKE 'Dashboard-%' AND g.frequency = 1 AND g.weekly = 2 AND g.startminute = 390", new SqlParameter("@id", mailing))));

                _site.Call("RemoveDashboardToSchedule", new { idDashboard = dashboard });
                Assert.Null(((Dictionary<string, object>)_site.Call("GetScheduleInformation", new { idDashboard = dashboard }))["frequency"]);
                Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zrfx_emailingschedule WHERE commandobject_id = @id", new SqlParameter("@id", mailing))));
                Assert.Equal(0, Convert.ToInt32(_site.Server.Scalar("SELECT COUNT(*) FROM zcommandobjectschedule WHERE commandobject_id = @id", new SqlParameter("@id", mailing))));

                _site.Server.AsAdmin(c => c.DeleteEmailBlocs(new List<int> { bloc }));
                Assert.Null(_site.Server.AsAdmin(c => c.GetEmailBlocById(bloc)));
            }
            finally
            {
                Directory.Delete(chrome, true);
                _site.Server.Execute("DELETE FROM zdashboardsettings WHERE dashboardsettings_id = @id", new SqlParameter("@id", dashboard));
            }
        }
    }
}
