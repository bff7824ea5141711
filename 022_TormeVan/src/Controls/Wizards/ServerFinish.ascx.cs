/*
 * Final step of the add and edit server wizards. On load it lists the chosen servers and builds
 * one checkbox per allowed update type, with IDs derived from the type. After the wizard saves,
 * the wizard's RunActionAfterSaving event runs the checked updates on the saved server IDs. The
 * Test Connection button saves the wizard data first and stores the returned request IDs in the
 * wizard's data container. It then files them as criteria in the session under the browser
 * window's GUID and starts a client grid that shows the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using TormeVan.Base;
using TormeVan.CommonUI;
using TormeVan.PelroRix;

using Resources;
using System.Data.SQLite;
namespace TormeVan.Controls.Wizards
{
    public class ServerFinish : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Shared prefix for both the checkbox IDs and the resource keys of the checkbox captions,
        /// so one update type maps to a matching ID and caption.
        /// </summary>
        private const string AddServerWizardFinishResourcePrefix = "Wizard_Add_Server_Finish";
        private const string AddServerWizardResourceName = "Texts";
        /// <summary>
        /// Fixed key for the test connection report; the same value keys the saved criteria in the
        /// session and is passed to the client grid script.
        /// </summary>
        private static Guid testConnReportGuid = new Guid("3E883013-C50E-4d04-A653-C6DE39AAD253");

        protected Label lblWizardAddServerReady;
        protected Label lblSelectUpdates;
        protected Panel UpdatesContainer;
        protected HiddenField WindowGuidField;
        protected Button lbTestConnection;
        protected Label lblTestConnectionInfo;
        protected HtmlGenericControl TestConnectionGridArea;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Copies the window GUID that the client script holds into the hidden field, so
            // postbacks carry it and GetTestConnectionStatus can key the saved report with it.
            string js = "$('#" + WindowGuidField.ClientID + "').val($.xhrPool.windowGuid);";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "WindowGuidStartupScript", js, true);

            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(ServerFinish_RunActionAfterSaving);
            // Both handlers are attached in OnInit, so they are in place before postback events
            // are raised.
            lbTestConnection.Click += new EventHandler(lbTestConnection_Click);
        }

        protected override void OnStepActivated()
        {
            // Each time the step is shown, it resets to the button and info text and hides any
            // grid from an earlier test.
            lbTestConnection.Visible = true;
            lblTestConnectionInfo.Visible = true;
            TestConnectionGridArea.Visible = false;
        }

        void lbTestConnection_Click(object sender, EventArgs e)
        {
            // The order matters: TestConnection stores the request IDs that
            // GetTestConnectionStatus reads back from the data container.
            TestConnection();
            GetTestConnectionStatus();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            // The list is absent until the wizard has put it in the container; in that case the
            // ready label keeps its markup text.
            List<Server> serverNames = (List<Server>)WizardReference.GetDataFromDataContainer("ServerNames");
            if (serverNames != null)
            {
                foreach (Server item in serverNames)
                {
                    sb.AppendFormat("<b>{0}</b>, ", HttpUtility.HtmlEncode(item.FqName));
                }

                // Drops the trailing ", " left by the loop; for servers "a" and "b" the text
                // "<b>a</b>, <b>b</b>, " becomes "<b>a</b>, <b>b</b>". An empty list leaves an
                // empty string.
                if (sb.Length > 2)
                {
                    sb.Remove(sb.Length - 2, 2);
                }

                lblWizardAddServerReady.Text = string.Format(WizardReference.TypeWizardControl == TypeOfWizard.Add ? Resources.Texts.Wizard_Add_Server_Ready : Resources.Texts.Wizard_Edit_Server_Ready, sb.ToString());
            }

            // Chooses the add or edit variant of the info text from the wizard type, as the ready
            // label does.
            lblTestConnectionInfo.Text = WizardReference.TypeWizardControl == TypeOfWizard.Add ? Resources.Texts.Wizard_Add_Server_TestConnectionInfo : Resources.Texts.Wizard_Edit_Server_TestConnectionInfo;
        }

        void ServerFinish_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // e.SavedObject is expected to be the server list that the wizard saved.
            List<Server> servers = (List<Server>)e.SavedObject;

            if (servers == null || servers.Count < 1)
                throw new Exception("ServerFinish_RunActionAfterSaving() - servers list is invalid");

            bool hasServerIds = false;

            // Slots for servers without an Id keep the default 0, and the updates run only if at
            // least one server has an Id.
            int[] serverIds = new int[servers.Count];

            for (int i = 0; i < serverIds.Length; i++)
            {
                if (servers[i].Id != null)
                {
                    serverIds[i] = (int)servers[i].Id;
                    hasServerIds = true;
                }
            }

            if (hasServerIds)
            {
                string[] updateTypes = GetServerUpdateTypes();

                // The update types are read again here rather than kept, so they follow the
                // current container data; a null result runs nothing.
                foreach (string updateType in updateTypes ?? new string[0])
                {
                    // Finds the checkbox by the same ID that CreateUpdateTypePanel gave it; the
                    // search is recursive because each checkbox sits inside its own panel.
                    Control control = FindControl(UpdatesContainer, GetUpdateTypeCheckboxIdByType(updateType));
                    CheckBox cb = (CheckBox)control;
                    if (cb.Checked)
                    {
                        // Each checked update type is started once for the whole set of server
                        // IDs.
                        ClientExecutorHolder.Holder.Client.RunMultipleServerUpdates(updateType, serverIds, null, null, null);
                    }
                }
            }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // The checkboxes are rebuilt with the same IDs on every request, so ASP.NET can
            // restore their posted Checked state before the save handler reads it.
            CreateUpdateCheckboxes();
        }

        private void CreateUpdateCheckboxes()
        {
            string[] updateTypes = GetServerUpdateTypes();
            // Clears the container first, so repeated calls don't add duplicate checkboxes.
            UpdatesContainer.Controls.Clear();

            if (updateTypes != null)
            {
                foreach (string updateType in updateTypes)
                {
                    Panel updateCBpanel = CreateUpdateTypePanel(updateType);
                    UpdatesContainer.Controls.Add(updateCBpanel);
                }
            }
        }

        private Panel CreateUpdateTypePanel(string updateType)
        {
            Panel updateTypePanel = new Panel();
            CheckBox updateCB = new CheckBox();
            updateCB.Checked = false;
            // For update type "Backup" the ID is "Wizard_Add_Server_Finish_Enabled_Backup", which
            // is the value GetUpdateTypeCheckboxIdByType returns.
            updateCB.ID = GetUpdateTypeCheckboxIdByType(updateType);

            //Checked for Licensing
            if (SharedCommon.Constants.LicenseType.CachedIsBasics)
            {
                // Under the Basics license only types containing "Backup", or "CustomUpdate" when
                // the XDM module is enabled, stay selectable; any other type is shown greyed out
                // and disabled.
                if ((updateType == "CustomUpdate" && ModuleLicenseUtil.XdmModuleEnabled) || updateType.Contains("Backup"))
					updateCB.CssClass = "SelectUpdateTypeCheckBox";
                else
                {
                    updateCB.CssClass = "SelectUpdateTypeCheckBoxDisabled";
                    updateCB.Enabled = false;
                }
            }

            // The caption comes from the global "Texts" resources under
            // "Wizard_Add_Server_Finish_" followed by the type, e.g.
            // "Wizard_Add_Server_Finish_Backup".
            updateCB.Text = (string)HttpContext.GetGlobalResourceObject(AddServerWizardResourceName, string.Format("{0}_{1}", AddServerWizardFinishResourcePrefix, updateType));
            updateTypePanel.Controls.Add(updateCB);

            return updateTypePanel;
        }

        private static string GetUpdateTypeCheckboxIdByType(string updateType)
        {
            return string.Format("{0}_Enabled_{1}", AddServerWizardFinishResourcePrefix, updateType);
        }

        private string[] GetServerUpdateTypes()
        {
            string[] updateTypes = null;
            // Returns null when no product ID is stored, and callers treat that as "no update
            // types".
            int[] products = (int[])WizardReference.GetDataFromDataContainer("ProductId");

            if (products != null && products.Length > 0)
            {
                if (WizardReference.TypeWizardControl == TypeOfWizard.Add)
                {
                    // In the add wizard only the first product ID decides the update types.
                    int productId = products[0];
                    updateTypes = ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(productId);

                    //Checked for Licensing
                    List<string> listUpdates = updateTypes.ToList(); ;

                    // "CustomUpdate" is removed unless the XDM module is licensed.
                    if (!ModuleLicenseUtil.XdmModuleEnabled && listUpdates.Contains("CustomUpdate"))
                            listUpdates.Remove("CustomUpdate");

                    updateTypes = listUpdates.ToArray();
                }
                else
                {
                    List<BackupProduct> productList = (List<BackupProduct>)WizardReference.GetDataFromDataContainer("MultiProductListDataKey");

                    List<string> updateTypesIntersection = new List<string>(4);
                    // In the edit wizard the types of all products are merged without duplicates,
                    // and "CustomUpdate" is removed again whenever the module is not licensed.
                    foreach (BackupProduct product in productList)
                    {
                        //Checked for Licensing

                        foreach (string updateType in ClientExecutorHolder.Holder.Client.GetServerUpdateTypesByProductId(product.ProductId))
                        {
                            if (updateType == "CustomUpdate" && !ModuleLicenseUtil.XdmModuleEnabled)
                            {
                                if (updateTypesIntersection.Contains(updateType))
                                    updateTypesIntersection.Remove(updateType);
                            }
                            else if (!updateTypesIntersection.Contains(updateType))
                                updateTypesIntersection.Add(updateType);
                        }

                        // The loop stops once four distinct types have been collected, and later
                        // products are not queried.
                        if (updateTypesIntersection.Count == 4)
                        {
                            break;
                        }
                    }

                    updateTypes = updateTypesIntersection.ToArray();
                }
            }
            return updateTypes;
        }

        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();
            // The update choices are not stored here; they are read from the checkboxes when the
            // save event fires.
            SaveUpdateTypes();
        }

        private void SaveUpdateTypes()
        {
            // Ta stran ne potrebuje shranjevanja. Logika, ki izvede shranjeno predlogo je premaknjena v ServerFinish_RunActionAfterSaving.
        }

        private Control FindControl(Control control, string id)
        {
            if (control == null)
                return null;
                
            // Control.FindControl searches only the current naming container, so on a miss the
            // method recurses depth-first into each child and returns the first match, or null.
            Control result = control.FindControl(id);

            if (result == null)
            {
                foreach (Control c in control.Controls)
                {
                    result = FindControl(c, id);

                    if (result != null)
                        break;
                }
            }

            return result;
        }

        private void GetTestConnectionStatus()
        {
            int[] TestconnectionRequestIds = WizardReference.GetDataFromDataContainer("TestconnectionRequestIds") as int[];

            // Returns without changing the view when no test has run yet.
            if (TestconnectionRequestIds == null)
                return;

            // Swaps the button and info text for the grid area that will show the results.
            this.lbTestConnection.Visible = false;
            this.lblTestConnectionInfo.Visible = false;
            this.TestConnectionGridArea.Visible = true;

            //Report parameters
            SavedReport par = new SavedReport()
            {
                criteria = new Dictionary<string, QueryCriteriaItem>()
                {
                    { "request_id", new QueryCriteriaItem() { Name = "request_id", IsNegated = false, Values = new List<object>(TestconnectionRequestIds.Cast<object>().ToArray()) } }
                }
            };

            // Files the criteria under the window GUID and report GUID, so the grid's data
            // requests from this browser window get only these request IDs.
            SessionContainer.AddUpdateSavedReport(new Guid(WindowGuidField.Value), testConnReportGuid, par);

            //JS block
            string gridView = "Selrifen.MasterDetailJqGrid.StartupScript('" +
                testConnReportGuid.ToString() + "', 'testConnectionTable', '', '" + this.TestConnectionGridArea.ClientID + "');";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "TestConnectionStartupScript", gridView, true);
        }

        private void TestConnection()
        {
            //Reset testconnection data
            List<Server> serverNames = (List<Server>)((WizardFX)WizardReference).SaveData();
            // The saved servers replace "ServerNames" in the container, so later requests list the
            // saved set.
            WizardReference.SetDataToDataContainer("ServerNames", serverNames);

            //Save IDs for newly created servers
            List<int> serverIdList = new List<int>();
            // Only servers that have an Id after saving are tested.
            for (int i = 0; i < serverNames.Count; i++)
            {
                if (serverNames[i].Id != null)
                {
                    serverIdList.Add((int)serverNames[i].Id);
                }
            }

            // The returned request IDs become the "request_id" filter values that
            // GetTestConnectionStatus places in the report criteria.
            int[] TestconnectionRequestIds = ClientExecutorHolder.Holder.Client.TestServerConnection(serverIdList.ToArray());
            WizardReference.SetDataToDataContainer("TestconnectionRequestIds", TestconnectionRequestIds);
        }
    }
}
