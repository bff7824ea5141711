/*
 * Lets the user change which report sets are assigned to each of several selected roles, and sends
 * only the differences to the client. On first activation it loads every report set and each
 * selected role's current sets. For each role it keeps three lists in session: the original
 * assignment, a working copy of it, and the remaining available sets. The move buttons and the
 * role list change only the working lists and redraw the two list boxes. StoreDataToContainer then
 * compares working against original, role by role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using TormeVan.Base;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexRoleAssignWizardControl : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Each piece of state lives in session under a key prefixed with the control's UniqueID,
        /// so it survives postbacks and is kept apart from other instances of the control.
        /// </summary>
        private Dictionary<int, string> _selectedRoles
        {
            get { return (Dictionary<int, string>)Page.Session[UniqueID + "_selectedRoles"]; }
            set { Page.Session[UniqueID + "_selectedRoles"] = value; }
        }

        private List<int> _selectedRoleIds
        {
            get { return (List<int>)Page.Session[UniqueID + "_selectedRoleIds"]; }
            set { Page.Session[UniqueID + "_selectedRoleIds"] = value; }
        }

        private Dictionary<int, List<ListItem>> availableReportsets
        {
            get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_availableReportsets"]; }
            set { Page.Session[UniqueID + "_availableReportsets"] = value; }
        }

        private Dictionary<int, List<ListItem>> assignedReportsets
        {
            get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_assignedReportsets"]; }
            set { Page.Session[UniqueID + "_assignedReportsets"] = value; }
        }

        private Dictionary<int, List<ListItem>> originalAssignedReportsets
        {
            get { return (Dictionary<int, List<ListItem>>)Page.Session[UniqueID + "_originalAssignedReportsets"]; }
            set { Page.Session[UniqueID + "_originalAssignedReportsets"] = value; }
        }

        protected override void OnStepActivated()
        {
            if (!IsFirstActivation)
            {
                return;
            }

            // New dictionaries are stored on each first activation, so state from an earlier run
            // of the step is replaced.
            _selectedRoleIds = new List<int>();
            availableReportsets = new Dictionary<int, List<ListItem>>();
            assignedReportsets = new Dictionary<int, List<ListItem>>();
            originalAssignedReportsets = new Dictionary<int, List<ListItem>>();

            // The role list box is filled from the parameter sets, while the per-role dictionaries
            // are keyed by the ids from GetIdsFromParameters; a role shown in the list box needs
            // an entry in both for the refresh methods to find it.
            _selectedRoles = GetSelectedRoles();
            foreach (var kvp in _selectedRoles)
            {
                lbSelectedRoles.Items.Add(new ListItem()
                {
                    Text = kvp.Value,
                    Value = kvp.Key.ToString()
                });
            }

            foreach (var id in GetIdsFromParameters("role_id"))
            {
                var roleId = 0;

                if (Int32.TryParse(id, out roleId))
                {
                    _selectedRoleIds.Add(roleId);
                }
            }

            var allReportsets = ClientExecutorHolder.Holder.Client.GetZReportSets().Select(x => new ListItem
                {
                    Text = x.Name,
                    Value = x.Id.ToString(),
                })
                .ToList();

            foreach (var roleId in _selectedRoleIds)
            {
                var sets = ClientExecutorHolder.Holder.Client.GetZReportSetsAssignedToRole(roleId).Select(x => new ListItem
                {
                    Text = x.Name,
                    Value = x.Id.ToString(),
                })
                .ToList();

                originalAssignedReportsets.Add(roleId, sets);
                // A new list over the same items, so later moves change the working list without
                // altering the original baseline used by StoreDataToContainer.
                assignedReportsets.Add(roleId, new List<ListItem>(sets));
                // Available sets are all sets whose Value is not among the role's assigned sets,
                // sorted by name; all {1,2,3} with assigned {2} gives available {1,3}.
                availableReportsets.Add(roleId,
                    allReportsets.Where(x => !assignedReportsets[roleId].Exists(y => (y.Value == x.Value))).OrderBy(item => item.Text).ToList());
            }

            lbSelectedRoles.SelectedIndex = 0;
            var initialSelectedRoleId = Int32.Parse(lbSelectedRoles.SelectedValue);
            RefreshAvailableReportsetCheckBoxList(initialSelectedRoleId);
            RefreshAssignedReportsetCheckBoxList(initialSelectedRoleId);
        }

        private Dictionary<int, string> GetSelectedRoles()
        {
            var result = new Dictionary<int, string>();
            if (WizardReference.Parameters == null) return result;
            var roleParams = WizardReference.Parameters;
            if (roleParams == null) return result;

            foreach (var roleParam in roleParams)
            {
                var roleId = Int32.Parse(roleParam.Parameters["role_id"]);
                var roleName = roleParam.Parameters["RoleName"];
                result.Add(roleId, roleName);
            }

            return result;
        }

        public override void StoreDataToContainer()
        {
            // Sets in the original list but missing from the working list are unassigned; original
            // {1,2} and working {2,3} give an unassign call for [1].
            foreach (var kvp in originalAssignedReportsets)
            {
                var unassignedSets = kvp.Value.Where(x => !assignedReportsets[kvp.Key].Exists(y => (y.Value == x.Value))).ToList();
                if (unassignedSets.Any())
                {
                    ClientExecutorHolder.Holder.Client.UnassignReportSetsFromRoles(new int[] { kvp.Key }, unassignedSets.Select(x => int.Parse(x.Value)).ToArray());
                }
            }

            // The reverse difference gives new assignments: the same lists assign [3]. A role with
            // no change in a direction gets no call for it.
            foreach (var kvp in assignedReportsets)
            {
                var assignedSets = kvp.Value.Where(x => !originalAssignedReportsets[kvp.Key].Exists(y => (y.Value == x.Value))).ToList();
                if (assignedSets.Any())
                {
                    ClientExecutorHolder.Holder.Client.AssignReportSetsToRoles(new int[] { kvp.Key }, assignedSets.Select(x => int.Parse(x.Value)).ToArray());
                }
            }
        }

        /// <summary>
        /// Moves the sets selected in the assigned list box back to the current role's available
        /// list; removal matches by Value, since the posted-back ListItem need not be the stored
        /// object.
        /// </summary>
        public void LeftBtn_Click(object sender, EventArgs e)
        {
            var selectedRoleId = Int32.Parse(lbSelectedRoles.SelectedValue);
            foreach (var item in AssignedReportsetsListBox.Items.Cast<ListItem>().Where(i => i.Selected).ToList())
            {
                assignedReportsets[selectedRoleId].RemoveAll(x => x.Value == item.Value);
                availableReportsets[selectedRoleId].Add(item);
            }

            RefreshAvailableReportsetCheckBoxList(selectedRoleId);
            RefreshAssignedReportsetCheckBoxList(selectedRoleId);
        }

        /// <summary>
        /// Mirror of LeftBtn_Click: selected available sets join the role's working assignment.
        /// </summary>
        public void RightBtn_Click(object sender, EventArgs e)
        {
            var selectedRoleId = Int32.Parse(lbSelectedRoles.SelectedValue);
            foreach (var item in AvailableReportsetsListBox.Items.Cast<ListItem>().Where(i => i.Selected).ToList())
            {
                availableReportsets[selectedRoleId].RemoveAll(x => x.Value == item.Value);
                assignedReportsets[selectedRoleId].Add(item);
            }

            RefreshAvailableReportsetCheckBoxList(selectedRoleId);
            RefreshAssignedReportsetCheckBoxList(selectedRoleId);
        }

        /// <summary>
        /// Switching roles only redraws; each role's pending moves stay in its session lists.
        /// </summary>
        public void SelectedRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedRoleId = Int32.Parse(lbSelectedRoles.SelectedValue);
            RefreshAvailableReportsetCheckBoxList(selectedRoleId);
            RefreshAssignedReportsetCheckBoxList(selectedRoleId);
        }

        /// <summary>
        /// Rebuilds the list box from the session list sorted by name, so the shown order does not
        /// depend on the order of moves.
        /// </summary>
        private void RefreshAvailableReportsetCheckBoxList(int selectedRoleId)
        {
            var items = availableReportsets[selectedRoleId].OrderBy(item => item.Text).ToArray();
            AvailableReportsetsListBox.Items.Clear();
            AvailableReportsetsListBox.Items.AddRange(items);
        }

        private void RefreshAssignedReportsetCheckBoxList(int selectedRoleId)
        {
            var items = assignedReportsets[selectedRoleId].OrderBy(item => item.Text).ToArray();
            AssignedReportsetsListBox.Items.Clear();
            AssignedReportsetsListBox.Items.AddRange(items);
        }
    }
}
