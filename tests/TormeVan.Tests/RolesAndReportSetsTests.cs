using System;
using System.Collections.Generic;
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
        public void ReportSetIsAddedThroughItsWizard()
        {
            string name = "Audit set " + Guid.NewGuid().ToString("N").Substring(0, 8);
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
        }

        /// <summary>Saved: the wizard closes and returns its window to the view it came from.</summary>
        private static void AssertSaved(SiteFixture.Response finish)
        {
            Assert.Equal(HttpStatusCode.OK, finish.Status);
            Assert.Contains("ClosePopupDialogAndResetView", finish.Body);
        }
    }
}
