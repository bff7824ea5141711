using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Entities;
using Entities.Group;
using Entities.Reports;
using Xunit;

namespace AppServer.Tests
{
    /// <summary>
    /// The Java report viewer's roles, report sets and non-domain users, called over the service contract as that
    /// viewer and the Obladex wizards call them.
    /// </summary>
    [Collection("AppServer")]
    public class ReportSetAndUserTests
    {
        private static readonly Guid BackupJobsReport = new Guid("900149b2-d52a-48b3-a648-9a7010109999");
        private readonly AppServerFixture _server;

        public ReportSetAndUserTests(AppServerFixture server)
        {
            _server = server;
        }

        private int SaveSharedReport(string name)
        {
            var saved = _server.AsAdmin(c => c.SaveReport(new SavedReport
            {
                reportderivedtype_id = c.GetReportByGUID(BackupJobsReport).Id,
                reportderivedtype_guid = BackupJobsReport,
                savedreport_name = name,
                savedreport_guid = Guid.NewGuid(),
                AccessSettings = 3,
                SchedulePriority = ESchedulePriority.Normal,
                criteria = new Dictionary<string, QueryCriteriaItem>(),
            }, false));
            Assert.Equal(EDBResult.Success, saved.Value);
            return saved.Key;
        }

        /// <summary>
        /// A role holds a report set of two saved reports; a user given the role gets them; restricted users may run that
        /// report type (and no other the menu offers); the set is deleted.
        /// </summary>
        [Fact]
        public void RoleGetsTheReportsOfItsReportSetUntilTheSetIsDeleted()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int[] reports = { SaveSharedReport("Nightly " + tag), SaveSharedReport("Weekly " + tag) };
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZRole(new ZRoleEntity { Name = "Auditors " + tag, Description = "read only" })));
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddZReportSet(new ZReportSetEntity { Name = "Audit " + tag, Tag = "audit" })));
            int role = _server.AsAdmin(c => c.GetZRoles()).Single(r => r.Name == "Auditors " + tag).Id;
            int set = _server.AsAdmin(c => c.GetZReportSets()).Single(s => s.Name == "Audit " + tag).Id;
            try
            {
                Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AssignSavedReportsToReportSets(new[] { set }, reports)));
                Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AssignReportSetsToRoles(new[] { role }, new[] { set })));

                Assert.Equal(new[] { set }, _server.AsAdmin(c => c.GetZReportSetsAssignedToRole(role)).Select(s => s.Id));
                Assert.Equal(new[] { "Nightly " + tag, "Weekly " + tag }, _server.AsAdmin(c => c.GetAllSavedReportsByReportSetId(set)).Select(r => r.savedreport_name));
                Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddNonDomainUser(new ZUserEntity { UserName = "auditor-" + tag, Password = "pw" })));
                int user = _server.AsAdmin(c => c.FindNonDomainUser("auditor-" + tag)).Id;
                Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AssignUsersToRole(role, new[] { user })));
                Assert.Equal(reports, _server.AsAdmin(c => c.GetAllSavedReportsForZUser(user)).Select(r => r.savedreport_id).OrderBy(id => id));
                Dictionary<Guid, string> disallowed = _server.AsAdmin(c => c.GetDisallowedReports(3));
                Assert.DoesNotContain(BackupJobsReport, disallowed.Keys);
                Assert.Contains(new Guid("791d651f-70da-419a-9f7e-ffa7f2926296"), disallowed.Keys);   // Saved Reports: in no report set

                Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.DeleteZReportSet(new[] { set })));
                Assert.Empty(_server.AsAdmin(c => c.GetZReportSetsAssignedToRole(role)));
                Assert.DoesNotContain(_server.AsAdmin(c => c.GetZReportSets()), s => s.Id == set);
                Assert.Empty(_server.AsAdmin(c => c.GetAllSavedReportsForZUser(user)));
                Assert.Contains(BackupJobsReport, _server.AsAdmin(c => c.GetDisallowedReports(3)).Keys);
                Assert.Equal(EDBResult.InvaildReportSet, _server.AsAdmin(c => c.DeleteZReportSet(new[] { set })));
            }
            finally
            {
                _server.Execute("DELETE FROM zreportsecurity WHERE usergroup = 3");
                _server.Execute("DELETE FROM zuser WHERE username = @name", new System.Data.SqlClient.SqlParameter("@name", "auditor-" + tag));
                _server.AsAdmin(c => c.DeleteZRole(new[] { role }));
                _server.AsAdmin(c => c.DeleteSavedReports(reports));
            }
        }

        /// <summary>
        /// Two non-domain users are added (a name twice is refused); one signs in with its password (a wrong one is
        /// refused) and its sign-in time is kept; the other is deleted.
        /// </summary>
        [Fact]
        public void NonDomainUsersAreAddedSignInAndAreDeleted()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddNonDomainUser(new ZUserEntity { UserName = "ann-" + tag, Password = "s3cret", EmailAddress = "ann@example.test" })));
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.AddNonDomainUser(new ZUserEntity { UserName = "bob-" + tag, Password = "hunter2", ClientName = "db01" })));
            Assert.Equal(EDBResult.DuplicateKey, _server.AsAdmin(c => c.AddNonDomainUser(new ZUserEntity { UserName = "bob-" + tag, Password = "other" })));

            var ann = _server.AsAdmin(c => c.FindNonDomainUser("ann-" + tag));
            Assert.Equal("ann@example.test", ann.EmailAddress);
            Assert.Null(ann.LastLoginTime);
            Assert.Equal(-1, _server.AsAdmin(c => c.LoginNonDomainUser("ann-" + tag, "wrong")));
            Assert.Null(_server.AsAdmin(c => c.FindNonDomainUser("ann-" + tag)).LastLoginTime);
            Assert.Equal(ann.Id, _server.AsAdmin(c => c.LoginNonDomainUser("ann-" + tag, "s3cret")));
            DateTime? signedIn = _server.AsAdmin(c => c.FindNonDomainUserByUserId(ann.Id)).LastLoginTime;
            Assert.True(signedIn.HasValue && Math.Abs((signedIn.Value - DateTime.UtcNow).TotalMinutes) < 5, "sign-in time " + signedIn);

            var bob = _server.AsAdmin(c => c.FindNonDomainUser("bob-" + tag));
            Assert.Equal("db01", bob.ClientName);
            _server.AsAdmin(c => c.DeleteNonDomainUser(bob.Id, bob.UserName));
            Assert.Null(_server.AsAdmin(c => c.FindNonDomainUser("bob-" + tag)));
            Assert.Equal(-1, _server.AsAdmin(c => c.LoginNonDomainUser("bob-" + tag, "hunter2")));
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.DeleteNonDomainUsers(new[] { ann.Id })));
        }

        /// <summary>A user given the Operator role, read by SID, then removed from it, is no longer found by SID.</summary>
        [Fact]
        public void RemovedUserIsNoLongerFoundBySid()
        {
            var sids = new List<string> { AppServerFixture.OperatorSid };
            _server.AsAdmin(c => c.AddUsers("Operator", new List<AppServer.DataContracts.UserInfo> { new AppServer.DataContracts.UserInfo { SID = AppServerFixture.OperatorSid, Name = AppServerFixture.OperatorName } }));
            Assert.Equal("Operator", _server.AsAdmin(c => c.GetUsersBySIDS(sids)).Single().Group);

            _server.AsAdmin(c => c.RemoveUsers(AppServerFixture.AdminSid, "reassign", "Operator", sids));
            Assert.Empty(_server.AsAdmin(c => c.GetUsersBySIDS(sids)));
        }
    }
}
