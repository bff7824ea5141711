using TormeVan.CommonUI;
using SharedCommon.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using TormeVan.Base;


namespace TormeVan.Controls.Wizards
{
    public class EditReportRoleAssignment : SelrifenBaseWizardStepPageControl
    {
        protected HtmlTable AssignControlTable;
        protected Label lbAssigningFor;
        protected Label lbEnabled;
        protected Label lbDisabled;
        protected ListBox listBoxEnabled;
        protected Button btnDisable;
        protected Button btnEnable;
        protected ListBox listBoxDisabled;
        protected Label lbError;

        /// <summary>
        /// User group associated with the selected wizard parameter
        /// </summary>
        private string userGroupName
        {
            get { return (string)ViewState["userGroupName"]; }
            set { ViewState["userGroupName"] = value; }
        }
        /// <summary>
        /// All reports currently accessible by the user group.
        /// </summary>
        List<Action> availableReports = new List<Action>();
        /// <summary>
        /// Reports which have been disabled or are currently Protectd
        /// </summary>
        Dictionary<Guid, string> disallowedReportDictionary = new Dictionary<Guid, string>();
        /// <summary>
        /// Maps the Guid used in the association to the report name.
        /// </summary>
        private static Dictionary<Guid, string> UmpMetadataDefaults = new Dictionary<Guid, string>();
        /// <summary>
        /// First time loading and filling control lists.
        /// </summary>
        protected override void OnStepActivated()
        {
            if (IsFirstActivation)
            {
                // Only the first value of the "GroupName" parameter is used; it is kept in this
                // control's view state.
                userGroupName = GetIdsFromParameters("GroupName")[0];
                lbAssigningFor.Text = "Assign Reports for " + userGroupName + " role";

                // Static map, so it is rebuilt on each first activation and swapped in whole, and one
                // rebuild is seen by all users.
                var metadataDefaults = new Dictionary<Guid, string>();
                var count = UMPConfigurationManager.SpacesCount(aUMPConfig);
                for (var spacesIndex = 0; spacesIndex < count; spacesIndex++)
                {
                    foreach (var action in UMPConfigurationManager.GetSpaceByIndex(spacesIndex, aUMPConfig).Actions)
                    {
                        //Populate Dictionary that maps the Guid used in the association to the Title.
                        if (action.Role != "Protected" && action.Params != null && !metadataDefaults.ContainsKey(Guid.Parse(action.Params[0].Value)))
                        {
                            metadataDefaults.Add(Guid.Parse(action.Params[0].Value), action.Name);
                        }
                        //Include reports with the following
                        //1. Visible to role, should be included in list to a fault if the role
                        //2. Not protected, this is present if the role UI:Reports node is missing, must be excluded.
                        if (metadataDefaults.ContainsValue(action.Name) && groupFilter(userGroupName).Contains(action.Role) && action.Role != "Protected")
                            availableReports.Add(action);
                    }
                }
                UmpMetadataDefaults = metadataDefaults;
                // GroupMappings must contain the group name, or the indexer throws.
                disallowedReportDictionary = ClientExecutorHolder.Holder.Client.GetDisallowedReports(RolesConstants.GroupMappings[userGroupName]);

                availableReports = availableReports.OrderBy(action => action.Title).ToList();

                //Assign the reports to the correct listbox
                foreach (Action reportAction in availableReports)
                {
                    // A report is matched by name, so it goes to the disabled list when the
                    // service lists that name as disallowed.
                    if (disallowedReportDictionary.ContainsValue(reportAction.Name))
                    {
                        listBoxDisabled.Items.Add(new ListItem(reportAction.Title, reportAction.Params[0].Value));
                    }
                    else
                    {
                        listBoxEnabled.Items.Add(new ListItem(reportAction.Title, reportAction.Params[0].Value));
                    }
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            //Call if the save action is complete.
            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(EditReportRoleAssignment_RunActionAfterSaving);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        /// <summary>
        /// Filters the groups in the config requiring report management to not include Admin, Operator role if needed
        /// Excluded both Admin and Operator from the Standard, Restricted groups. 
        /// </summary>
        /// <param name="groupName">Name of group currently being validated</param>
        /// <returns></returns>
        private List<string> groupFilter(string groupName)
        {
            // Starts from every mapped group; lower groups then lose the higher roles they may not
            // be given.
            var returnedList = (SharedCommon.Constants.RolesConstants.GroupMappings.Keys).ToList();
            if (groupName == "Standard User" || groupName == "Restricted User")
            {
                returnedList.Remove("Administrator");
                returnedList.Remove("Operator");
            }
            else if (groupName == "Operator")
            {
                returnedList.Remove("Administrator");
            }
            return returnedList;
        }

        /// <summary>
        /// Moves items from enabled to list to disabled.
        /// </summary>
        protected void btnDisable_Click(object sender, EventArgs e)
        {
            if (listBoxEnabled.Items.Count > 0 && listBoxEnabled.SelectedItem != null)
            {
                // SelectedItem returns the first selected item, so the loop moves one item per
                // pass until none is left selected.
                while (listBoxEnabled.Items.Count > 0 && listBoxEnabled.SelectedItem != null)
                {
                    var liTempItem = new ListItem();
                    liTempItem = listBoxEnabled.SelectedItem;
                    // Deselected before the move so the item cannot stay selected in the target
                    // list and be counted again.
                    liTempItem.Selected = false;
                    listBoxDisabled.Items.Add(liTempItem);
                    listBoxEnabled.Items.Remove(liTempItem);
                }
            }
        }
        /// <summary>
        /// Moves items from disabled to list to enabled.
        /// </summary>
        protected void btnEnable_Click(object sender, EventArgs e)
        {
            if (listBoxDisabled.Items.Count > 0 && listBoxDisabled.SelectedItem != null)
            {
                while (listBoxDisabled.Items.Count > 0 && listBoxDisabled.SelectedItem != null)
                {
                    var liTempItem = new ListItem();
                    liTempItem = listBoxDisabled.SelectedItem;
                    liTempItem.Selected = false;
                    listBoxEnabled.Items.Add(liTempItem);
                    listBoxDisabled.Items.Remove(liTempItem);
                }
            }
        }

        /// <summary>
        /// Converts the report list to a dictionary and then calls the SetDisallowedReports in the web service.
        /// </summary>
        protected void EditReportRoleAssignment_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // Count is never negative, so this never returns and an empty list clears every
            // restriction.
            if (listBoxDisabled.Items.Count < 0)
            {
                return;
            }

            disallowedReportDictionary.Clear();
            foreach (var item in listBoxDisabled.Items)
            {
                var guid = Guid.Parse(((ListItem)item).Value);
                // Falls back to the configuration when the Guid is missing from the static map.
                disallowedReportDictionary.Add(guid, findReportName(guid));
            }

            ClientExecutorHolder.Holder.Client.SetDisallowedReports(SharedCommon.Constants.RolesConstants.GroupMappings[userGroupName], disallowedReportDictionary);

        }

        private string findReportName(Guid guid)
        {
            string name;
            var map = UmpMetadataDefaults;
            if (map.TryGetValue(guid, out name))
                return name;
            var count = UMPConfigurationManager.SpacesCount(aUMPConfig);
            for (var spacesIndex = 0; spacesIndex < count; spacesIndex++)
            {
                foreach (var action in UMPConfigurationManager.GetSpaceByIndex(spacesIndex, aUMPConfig).Actions)
                {
                    if (action.Role != "Protected" && action.Params != null && Guid.Parse(action.Params[0].Value) == guid)
                        return action.Name;
                }
            }
            return null;
        }


    }


}
