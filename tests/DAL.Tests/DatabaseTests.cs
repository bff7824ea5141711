using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common.Enums;
using Entities;
using Entities.Group;
using Entities.Zone;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// A backup product for the servers the tests add: the product list comes from the installed
    /// plugins, which no procedure of the schema adds yet.
    /// </summary>
    public class BackupProductFixture
    {
        public const int ProductId = 9001;

        public BackupProductFixture()
        {
            using (var connection = DbHelper.GetConnection())
            {
                connection.Open();
                DbHelper.ExecuteNonQuery(connection,
                    "DELETE FROM backupproducts WHERE product_id = @id " +
                    "INSERT INTO backupproducts (product_id, productname, displayname, plugin_descriptor, properties_definition) " +
                    "VALUES (@id, @name, @name, @descriptor, @schema)",
                    new List<SqlParameter>
                    {
                        new SqlParameter("@id", ProductId),
                        new SqlParameter("@name", "TestProduct"),
                        new SqlParameter("@descriptor", "<Plugin><Capability name=\"BackupActivity\" value=\"yes\"/></Plugin>"),
                        new SqlParameter("@schema", "<Schema/>"),
                    });
            }
        }
    }

    /// <summary>
    /// The DAL against the central database: Database/*.sql on MariaDB behind the SQL Server stand-in
    /// (stubs/SqlServer on 127.0.0.1:1433), reached through the SelrifenDB connection string of this
    /// assembly's App.config.
    /// </summary>
    public class DatabaseTests : IClassFixture<BackupProductFixture>
    {
        private const string AdminSid = "S-1-5-21-1000-1000-1000-500";

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static int AddZoneType()
        {
            string name = Unique("Location");
            ZoneTypeDAL.Instance.Add(new ZoneTypeEntity { Name = name, Description = "test" }, AdminSid);
            return ZoneTypeDAL.Instance.GetZoneTypeByName(name).ID;
        }

        private static Server AddServer(string name)
        {
            var server = new Server { FqName = name, ProductId = BackupProductFixture.ProductId };
            var added = ServerDAL.Instance.AddServers(new[]
            {
                new ServerWithProperties
                {
                    Server = server,
                    DusId = 1,
                    UpdateDays = 7,
                    TimeZoneId = 76,
                    PluginProperties = "<Properties/>",
                    ServerNotes = "first notes",
                    ServerSchedules = new List<ServerSchedule>
                    {
                        new ServerSchedule { ScheduleGroupId = 1, IsScheduleEnabled = true, SchedulePriority = ESchedulePriority.Normal, CommandType = "BackupActivity" },
                    },
                },
            }, AdminSid);
            Assert.NotNull(added);
            return server;
        }

        [Fact]
        public void ConfigParamIsReadBackAsSetAndAHostNodeValueStaysApart()
        {
            string name = Unique("TestParam");
            ConfigParamDAL.UpdateConfigParam(name, "first", AdminSid);
            Assert.Equal("first", ConfigParamDAL.GetConfigParam(name));

            ConfigParamDAL.UpdateConfigParam(name, "second", AdminSid);
            ConfigParamDAL.UpdateConfigParam(name, "host 3", AdminSid, 3);

            Assert.Equal("second", ConfigParamDAL.GetConfigParam(name));
            Assert.Equal("host 3", ConfigParamDAL.GetConfigParam(name, 3));
            Assert.Equal("", ConfigParamDAL.GetConfigParam(name, 4));
        }

        [Fact]
        public void AddedUserIsFoundBySidAndListed()
        {
            string sid = Unique("S-1-5-21-7-");
            var reportGuid = Guid.NewGuid();
            UserDAL.Instance.AddUser(new UserEntity { SID = sid, Name = "jdoe", Group = "Operator", EMail = "jdoe@example.test", LastAccessedReportGuid = reportGuid, DarkMode = true });

            UserEntity user = UserDAL.Instance.GetUserBySid(sid);
            Assert.True(user.ID > 0);
            Assert.Equal("jdoe", user.Name);
            Assert.Equal("Operator", user.Group);
            Assert.Equal("jdoe@example.test", user.EMail);
            Assert.Equal(reportGuid, user.LastAccessedReportGuid);
            Assert.True(user.DarkMode);
            Assert.Contains(UserDAL.Instance.GetUserList(), u => u.SID == sid && u.ID == user.ID);

            // Adding the same SID again updates that user instead of adding one.
            UserDAL.Instance.AddUser(new UserEntity { SID = sid, Name = "jdoe", Group = "Administrator" });
            Assert.Equal("Administrator", UserDAL.Instance.GetUserBySid(sid).Group);
            Assert.Single(UserDAL.Instance.GetUserList(), u => u.SID == sid);
        }

        [Fact]
        public void ZonesAssignedToAUserReplaceItsEarlierOnes()
        {
            string sid = Unique("S-1-5-21-8-");
            UserDAL.Instance.AddUser(new UserEntity { SID = sid, Name = "zoned", Group = "Operator" });
            int typeId = AddZoneType();
            var paris = new ZoneEntity { Name = "Paris", TypeID = typeId };
            var rome = new ZoneEntity { Name = "Rome", TypeID = typeId };
            ZoneDAL.Instance.Add(ref paris, AdminSid);
            ZoneDAL.Instance.Add(ref rome, AdminSid);

            Assert.Equal(EDBResult.Success, UserDAL.Instance.UpdateUserZoneAssignment(sid, new List<int> { paris.ID, rome.ID }, EUserZoneAssignmentType.InChargeOf, true));
            Assert.Equal(new[] { paris.ID, rome.ID }, ZoneDAL.Instance.GetZonesByUserSid(sid).Select(z => z.ID).OrderBy(id => id));

            Assert.Equal(EDBResult.Success, UserDAL.Instance.UpdateUserZoneAssignment(sid, new List<int> { rome.ID }, EUserZoneAssignmentType.InChargeOfZoneSubtree, true));
            ZoneEntity zone = Assert.Single(ZoneDAL.Instance.GetZonesByUserSid(sid));
            Assert.Equal(rome.ID, zone.ID);
            Assert.EndsWith(@"\Rome", zone.FqName);
            Assert.Equal(EUserZoneAssignmentType.InChargeOfZoneSubtree, zone.UserZoneAssignmentType);
        }

        [Fact]
        public void AddedServerIsListedAndReadBack()
        {
            string name = Unique("nbu-") + ".example.test";
            Server server = AddServer(name);

            Assert.True(server.Id > 0);
            Server read = ServerDAL.Instance.GetServerById(server.Id.Value);
            Assert.Equal(name, read.FqName);
            Assert.Equal(BackupProductFixture.ProductId, read.ProductId);
            Assert.Equal(1, read.HostNodeId);
            Assert.Equal("first notes", read.ServerNotes);
            Assert.Contains(ServerDAL.Instance.GetServerList(), s => s.Id == server.Id && s.FqName == name);

            // The product already has a server of that name.
            Assert.Equal(new List<string> { name }, ServerDAL.Instance.GetDuplicateServerNamesFromDB(BackupProductFixture.ProductId, name, "other.example.test"));
            Assert.Null(ServerDAL.Instance.AddServers(new[] { new ServerWithProperties { Server = new Server { FqName = name, ProductId = BackupProductFixture.ProductId }, ServerSchedules = new List<ServerSchedule>() } }, AdminSid));
        }

        [Fact]
        public void SavedServerPropertiesAreReadBack()
        {
            Server server = AddServer(Unique("tsm-") + ".example.test");
            var changes = new DataTable();
            changes.Columns.Add("objectType", typeof(EServerUpdateObject));
            changes.Columns.Add("paramName", typeof(string));
            changes.Columns.Add("paramValue", typeof(object));
            changes.Columns.Add("serverIds", typeof(int[]));
            changes.Columns.Add("conditionName", typeof(string));
            changes.Columns.Add("conditionValue", typeof(object));
            changes.Rows.Add(EServerUpdateObject.PROPERTIES, "servernotes", "second notes", new[] { server.Id.Value }, null, null);
            changes.Rows.Add(EServerUpdateObject.PROPERTIES, "debuglevel", (int)EDebugLevel.All, new[] { server.Id.Value }, null, null);

            Assert.Equal(EDBResult.Success, ServerPropertiesDAL.Instance.SavePropertiesForMultipleServers(changes, AdminSid));

            ServerProperties properties = Assert.Single(ServerPropertiesDAL.Instance.GetServerPropertiesByServerIds(server.Id.Value));
            Assert.Equal("second notes", properties.ServerNotes);
            Assert.Equal(EDebugLevel.All, properties.DebugLevel);
            Assert.Equal(7, properties.UpdateDays);
            Assert.Equal("TestProduct", properties.ProductName);
        }

        [Fact]
        public void DashboardTileWithAnUnknownReportFailsTheSave()
        {
            var settings = new DashboardCustomization { DashboardName = Unique("Dashboard") };
            var tile = new DashboardMetadata { SavedReportGuid = Guid.NewGuid(), DerivedTypeGuid = Guid.NewGuid(), TileNumber = 1, TileControlName = "Chart" };

            Assert.Equal(EDBResult.DOES_NOT_EXIST_FAILURE,
                DashboardCustomizationDAL.Instance.SetDashboardCustomizationSettings(settings, new List<DashboardMetadata> { tile }, AdminSid, "Administrator"));
        }

        [Fact]
        public void DusListForAProductHoldsOnlyHostsWithItsPlugin()
        {
            string with = Unique("dus-with-"), without = Unique("dus-without-");
            using (var connection = DbHelper.GetConnection())
            {
                connection.Open();
                DbHelper.ExecuteNonQuery(connection,
                    "INSERT INTO zinstallations (hostname, name) VALUES (@with, @with), (@without, @without) " +
                    "INSERT INTO zinstalledplugins (hostnode_id, product_id) SELECT hostnode_id, @product FROM zinstallations WHERE hostname = @with",
                    new List<SqlParameter> { new SqlParameter("@with", with), new SqlParameter("@without", without), new SqlParameter("@product", BackupProductFixture.ProductId) });
            }

            List<DUS> list = DusDAL.Instance.GetDUSListForProducts(new[] { BackupProductFixture.ProductId });

            Assert.Contains(list, d => d.DUSName == with);
            Assert.DoesNotContain(list, d => d.DUSName == without);
        }

        [Fact]
        public void ServerDeleteRolledBackByALaterIdIsNotLogged()
        {
            Server server = AddServer(Unique("cv-") + ".example.test");

            Assert.Equal(EDBResult.DOES_NOT_EXIST_FAILURE, ServerDAL.Instance.DeleteServers("admin", AdminSid, server.Id.Value, int.MaxValue));
            Assert.Contains(ServerDAL.Instance.GetServerList(), s => s.Id == server.Id);
            Assert.Equal(0, DbHelper.ExecuteScalarCommand<int>(DbHelper.GetConnection(),
                "SELECT COUNT(*) FROM serverchangelog WHERE action_type = 'Delete' AND server_id = " + server.Id.Value));
        }

        [Fact]
        public void TurningInProgressOffWhereTheProductLacksItStillSavesTheOtherChanges()
        {
            Server server = AddServer(Unique("nw-") + ".example.test");
            var changes = new DataTable();
            changes.Columns.Add("objectType", typeof(EServerUpdateObject));
            changes.Columns.Add("paramName", typeof(string));
            changes.Columns.Add("paramValue", typeof(object));
            changes.Columns.Add("serverIds", typeof(int[]));
            changes.Columns.Add("conditionName", typeof(string));
            changes.Columns.Add("conditionValue", typeof(object));
            changes.Rows.Add(EServerUpdateObject.PROPERTIES, "servernotes", "third notes", new[] { server.Id.Value }, null, null);
            changes.Rows.Add(EServerUpdateObject.PROPERTIES, "run_in_progress_with_backup", 0, new[] { server.Id.Value }, null, null);

            Assert.Equal(EDBResult.Success, ServerPropertiesDAL.Instance.SavePropertiesForMultipleServers(changes, AdminSid));
            Assert.Equal("third notes", Assert.Single(ServerPropertiesDAL.Instance.GetServerPropertiesByServerIds(server.Id.Value)).ServerNotes);
        }

        [Fact]
        public void DeletedServerLeavesTheListAndCannotBeDeletedTwice()
        {
            Server server = AddServer(Unique("dd-") + ".example.test");

            Assert.Equal(EDBResult.Success, ServerDAL.Instance.DeleteServers("admin", AdminSid, server.Id.Value));
            Assert.DoesNotContain(ServerDAL.Instance.GetServerList(), s => s.Id == server.Id);
            Assert.Equal(EDBResult.DOES_NOT_EXIST_FAILURE, ServerDAL.Instance.DeleteServers("admin", AdminSid, server.Id.Value));
        }

        [Fact]
        public void ZoneIdComesBackInTheOutputParameterAndASiblingNameCollides()
        {
            int typeId = AddZoneType();
            var europe = new ZoneEntity { Name = "Europe", TypeID = typeId };
            Assert.Equal(EDBResult.Success, ZoneDAL.Instance.Add(ref europe, AdminSid));
            Assert.True(europe.ID > 0);

            var paris = new ZoneEntity { Name = "Paris", TypeID = typeId, ParentID = europe.ID };
            Assert.Equal(EDBResult.Success, ZoneDAL.Instance.Add(ref paris, AdminSid));
            Assert.Equal(ZoneDAL.Instance.GetZoneById(europe.ID).FqName + @"\Paris", ZoneDAL.Instance.GetZoneById(paris.ID).FqName);

            var again = new ZoneEntity { ID = -1, Name = "Paris", TypeID = typeId, ParentID = europe.ID };
            Assert.Equal(EDBResult.NameCollision, ZoneDAL.Instance.Add(ref again, AdminSid));
            Assert.Equal(-1, again.ID);
        }

        [Fact]
        public void ServerZonesAreReadForTheServerIdsPassedAsATable()
        {
            Server assigned = AddServer(Unique("av-") + ".example.test");
            Server other = AddServer(Unique("av-") + ".example.test");
            int typeId = AddZoneType();
            var zone = new ZoneEntity { Name = "Lyon", TypeID = typeId };
            ZoneDAL.Instance.Add(ref zone, AdminSid);
            BackupServerZoningAssignmentDAL.Instance.SetBackupServerZoneAssignment(new BackupServerZoningAssignment
            {
                ServerId = assigned.Id.Value, ZoneId = zone.ID, ZoneTypeId = typeId, UserName = "admin", DateUpdated = DateTime.UtcNow,
            });

            Dictionary<int, ZoneEntity> zones = ServerPropertiesDAL.Instance.GetBackupServerZones(new[] { assigned.Id.Value, other.Id.Value });

            Assert.Equal(new[] { assigned.Id.Value }, zones.Keys);
            Assert.Equal(zone.ID, zones[assigned.Id.Value].ID);
            Assert.Equal("Lyon", zones[assigned.Id.Value].Name);
        }

        [Fact]
        public void DataSetHoldsEveryResultSetOfTheProcedure()
        {
            // No procedure of this schema's slice returns two result sets yet; this one is the stand-in's
            // check (Database/001_stand_in_checks.sql): the items, then their count.
            DataSet result = DbHelper.ExecuteDataSet("standin_check_two_results");

            Assert.Equal(2, result.Tables.Count);
            Assert.Equal(result.Tables[0].Rows.Count, Convert.ToInt32(result.Tables[1].Rows[0]["item_count"]));
        }

        [Fact]
        public void MissingProcedureFailsWithSqlServersErrorWrappedByTheDal()
        {
            // UmpMoveRuleTo (the rules' move, an operation no script calls) isn't in the schema yet.
            var error = Assert.Throws<Exception>(() => RuleDAL.Instance.MoveRuleTo(new List<int> { 1 }, 1, 0));

            var sqlError = Assert.IsType<SqlException>(error.InnerException);
            Assert.Equal(2812, sqlError.Number);
            Assert.Equal("Could not find stored procedure 'UmpMoveRuleTo'.", sqlError.Errors[0].Message);
            // ItemDAO appends the procedure to the server's message (Mono's SqlException.Message
            // repeats that message once more).
            Assert.Equal(sqlError.Message + "Failure to execute procedure: UmpMoveRuleTo", error.Message);
        }

        [Fact]
        public void TimeZoneListResolvesToTimeZoneInfo()
        {
            Entities.TimeZone utc = Assert.Single(TimeZoneDAL.Instance.GetTimeZoneList(), tz => tz.Id == 76);

            Assert.Equal(TimeSpan.Zero, TimeZoneDAL.Instance.GetTimeZoneInfoByTimeZone(utc).BaseUtcOffset);
            Assert.Equal(utc.FullName, TimeZoneDAL.Instance.GetTimeZoneById(76).FullName);
        }

        [Fact]
        public void DisallowedListThatFailsPartwayKeepsTheEarlierList()
        {
            Guid kept = Guid.NewGuid(), added = Guid.NewGuid();
            ReportSecurityDAL.Instance.SetDisallowedReports(4, new Dictionary<Guid, string> { [kept] = "Kept" });

            // The second report has no name, which the table refuses.
            Assert.ThrowsAny<Exception>(() => ReportSecurityDAL.Instance.SetDisallowedReports(4,
                new Dictionary<Guid, string> { [added] = "Added", [Guid.NewGuid()] = null }));
            Assert.Equal(new[] { kept }, ReportSecurityDAL.Instance.GetDisallowedReports(4).Select(r => r.ReportGUID));
        }

        [Fact]
        public void ProductKeyIsStoredOnceAndDeleted()
        {
            string key = Unique("NOT-A-VALID-KEY-");
            Assert.Equal(EDBResult.Success, GeneralSettingsDAL.Instance.AddProductLicense(key));
            Assert.Equal(EDBResult.ITEM_ALREADY_EXISTS, GeneralSettingsDAL.Instance.AddProductLicense(key));
            Assert.Single(GeneralSettingsDAL.Instance.GetProductLicenses(), l => l.ProductKey == key);

            GeneralSettingsDAL.Instance.DeleteProductLicense(key);
            Assert.DoesNotContain(GeneralSettingsDAL.Instance.GetProductLicenses(), l => l.ProductKey == key);
        }
    }
}
