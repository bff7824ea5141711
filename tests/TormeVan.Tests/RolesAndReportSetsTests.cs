using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using Entities.Group;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>The Java report viewer's roles and report sets, made through their wizards (FramePage.aspx) and read back from the application server.</summary>
    [Collection("TormeVanSite")]
    public class RolesAndReportSetsTests
    {
        private readonly SiteFixture _site;

        public RolesAndReportSetsTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void RoleIsAddedAndEditedThroughItsWizard()
        {
            string name = "Auditors " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.SignInAsAdmin();
            var window = new SiteWindow(_site);
            Assert.Null(window.Open(SiteWindow.DashboardAction).Error);

            string add = SiteWindow.WizardAction("AddRole", "ObladexRoleWizard", "Add");
            Assert.Null(window.Open(add).Error);
            AssertSaved(window.FinishWizard(add, "", new Dictionary<string, string> { ["txtRoleName"] = name, ["txtRoleDescription"] = "Reads audits" }));
            ZRoleEntity role = _site.Server.AsAdmin(c => c.GetZRoles()).Single(r => r.Name == name);
            Assert.Equal("Reads audits", role.Description);

            // An edit opens on the role's row, which fills the step.
            string edit = SiteWindow.WizardAction("EditRole", "ObladexRoleWizard", "Edit");
            string row = "<Rows><Row><Param ID=\"role_id\" Value=\"" + role.Id + "\" /><Param ID=\"RoleName\" Value=\"" + name +
                "\" /><Param ID=\"RoleDescription\" Value=\"Reads audits\" /></Row></Rows>";
            Assert.Null(window.Open(edit, row).Error);
            AssertSaved(window.FinishWizard(edit, row, new Dictionary<string, string> { ["txtRoleDescription"] = "Reads and exports audits" }));
            Assert.Equal("Reads and exports audits", _site.Server.AsAdmin(c => c.GetZRoles()).Single(r => r.Id == role.Id).Description);
        }

        [Fact]
        public void RoleEditIsSavedWhileAnotherWindowAddsARole()
        {
            string name = "Auditors " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.SignInAsAdmin();
            _site.Server.AsAdmin(c => c.AddZRole(new ZRoleEntity { Name = name, Description = "Reads audits" }));
            ZRoleEntity role = _site.Server.AsAdmin(c => c.GetZRoles()).Single(r => r.Name == name);
            var window = new SiteWindow(_site);
            var other = new SiteWindow(_site);
            Assert.Null(window.Open(SiteWindow.DashboardAction).Error);
            Assert.Null(other.Open(SiteWindow.DashboardAction).Error);

            // The edit opens on the role's row, then the other window opens an add before the edit is finished.
            string edit = SiteWindow.WizardAction("EditRole", "ObladexRoleWizard", "Edit");
            string row = "<Rows><Row><Param ID=\"role_id\" Value=\"" + role.Id + "\" /><Param ID=\"RoleName\" Value=\"" + name +
                "\" /><Param ID=\"RoleDescription\" Value=\"Reads audits\" /></Row></Rows>";
            Assert.Null(window.Open(edit, row).Error);
            string editPath = window.FramePath(edit, row);
            SiteFixture.Response editFrame = window.OpenWizard(editPath, edit);
            string add = SiteWindow.WizardAction("AddRole", "ObladexRoleWizard", "Add");
            Assert.Null(other.Open(add).Error);
            other.OpenWizard(other.FramePath(add, ""), add);

            AssertSaved(window.PostWizard(editPath, editFrame, new Dictionary<string, string> { ["txtRoleDescription"] = "Reads and exports audits" }, "wibtnFinish"));
            Assert.Equal("Reads and exports audits", Assert.Single(_site.Server.AsAdmin(c => c.GetZRoles()), r => r.Name == name).Description);
        }

        [Fact]
        public void ReportSetIsAddedAndItsReportDescribedWhileAnotherSessionAssigns()
        {
            string name = "Audit set " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The report sets' assign wizard, which no menu view holds: a view of it added for this test.
            const string step = "<View Name=\"ObladexReportSetStep\" Title=\"Report Set\" Control=\"ObladexReportSetWizardControl\" />";
            string assignViews = step + "<View Name=\"ObladexReportSetAssignWizard\" Title=\"Assign\" Control=\"WizardFXControl\"><Params /><Views>" +
                "<ViewRef Name=\"step1\" Title=\"Assign\" ViewName=\"ObladexReportSetAssignStep\" /></Views></View>" +
                "<View Name=\"ObladexReportSetAssignStep\" Title=\"Assign\" Control=\"ObladexReportSetAssignWizardControl\" />";
            _site.Server.Execute("UPDATE zuimetadata SET metadata = REPLACE(metadata, @step, @views)", new SqlParameter("@step", step), new SqlParameter("@views", assignViews));
            try
            {
                _site.SignInAsAdmin();
                var window = new SiteWindow(_site);
                Assert.Null(window.Open(SiteWindow.DashboardAction).Error);

                string add = SiteWindow.WizardAction("AddReportSet", "ObladexReportSetWizard", "Add");
                Assert.Null(window.Open(add).Error);
                AssertSaved(window.FinishWizard(add, "", new Dictionary<string, string>
                {
                    ["txtReportSetName"] = name, ["txtReportSetDescription"] = "Audit reports", ["txtReportSetTag"] = "audit",
                }));
                ZReportSetEntity set = _site.Server.AsAdmin(c => c.GetZReportSets()).Single(s => s.Name == name);
                Assert.Equal("Audit reports", set.Description);
                Assert.Equal("audit", set.Tag);

                // The set and another hold a public report each (under Mono a set's empty list can't open the assign wizard);
                // the set's assign wizard is open when another session opens the wizard on the other set.
                Func<string, int> publicReport = pick => Convert.ToInt32(_site.Server.Scalar("SELECT " + pick + "(savedreport_id) FROM v_zrfx_savedreport WHERE is_template = 0 AND access_settings >= 3"));
                int report = publicReport("MIN");
                _site.Server.AsAdmin(c => c.AddZReportSet(new ZReportSetEntity { Name = name + " other", Description = "", Tag = "" }));
                ZReportSetEntity otherSet = _site.Server.AsAdmin(c => c.GetZReportSets()).Single(s => s.Name == name + " other");
                _site.Server.AsAdmin(c => c.AssignSavedReportsToReportSets(new[] { set.Id }, new[] { report }));
                _site.Server.AsAdmin(c => c.AssignSavedReportsToReportSets(new[] { otherSet.Id }, new[] { publicReport("MAX") }));
                string assign = SiteWindow.WizardAction("AssignReports", "ObladexReportSetAssignWizard", "Edit");
                Func<ZReportSetEntity, string> row = s => "<Rows><Row><Param ID=\"reportset_id\" Value=\"" + s.Id + "\" /><Param ID=\"ReportSetName\" Value=\"" + s.Name + "\" /></Row></Rows>";
                string path = window.FramePath(assign, row(set));
                Assert.Null(window.Open(assign, row(set)).Error);
                SiteFixture.Response frame = window.OpenWizard(path, assign);
                CookieContainer first = _site.Cookies;
                _site.SignInAsAdmin();
                var other = new SiteWindow(_site);
                Assert.Null(other.Open(assign, row(otherSet)).Error);
                other.OpenWizard(other.FramePath(assign, row(otherSet)), assign);

                // The first session picks its set's report, describes it and finishes: the description is saved.
                _site.Cookies = first;
                frame = window.PostWizard(path, frame, new Dictionary<string, string> { ["AssignedReportsListBox"] = report.ToString() }, "btnApplyReportNameFilter");
                AssertSaved(window.PostWizard(path, frame, new Dictionary<string, string> { ["txtReportDescription"] = name + " report" }, "wibtnFinish"));
                Assert.Equal(name + " report", _site.Server.Scalar("SELECT savedreport_description FROM zrfx_savedreport WHERE savedreport_id = " + report));
            }
            finally
            {
                _site.Server.Execute("UPDATE zuimetadata SET metadata = REPLACE(metadata, @views, @step)", new SqlParameter("@step", step), new SqlParameter("@views", assignViews));
            }
        }

        /// <summary>Saved: the wizard closes and returns its window to the view it came from.</summary>
        private static void AssertSaved(SiteFixture.Response finish)
        {
            Assert.Equal(HttpStatusCode.OK, finish.Status);
            Assert.Contains("ClosePopupDialogAndResetView", finish.Body);
        }
    }
}
