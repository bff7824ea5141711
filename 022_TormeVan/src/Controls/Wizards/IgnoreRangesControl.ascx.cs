/*
 * Sets up a wizard step that shows a grid of ignore ranges for the backup clients named in the
 * wizard parameters, and after the wizard saves, writes the edited rows back through
 * SetClientIgnores. When the step is activated it stores a saved report of those clients in
 * session under the current window guid and a fixed report guid, then emits a script that starts
 * the grid. The grid instance key is the prefix followed by "_" and each client ID. After saving,
 * the handler rebuilds that key from the selected client_id items and reads the rows from the
 * cached SQLite data for the window guid posted back in the hidden WindowGuid box. Both keys must
 * match, or nothing is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.SQLite;
using TormeVan.PelroRix;

namespace TormeVan.Controls.Wizards
{
    public partial class IgnoreRangesControl : Base.SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Used as the end time of a range that has no end date and has ignoreforever set to "Yes".
        /// </summary>
        public static readonly DateTime MaxDate = new DateTime(2079, 1, 1);
        private static Guid IgnoreRangesReportGuid = new Guid("729AA741-FA31-4488-8A3A-5DB6FBA864C7");
        private static string IgnoreRangesInstanceID = "IgnoreRangesGridTable";
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Copies the browser's window guid into the WindowGuid box, so the postback carries
            // the guid that the save handler uses to find the cached grid data.
            String script = "$('#" + WindowGuid.ClientID + "').val($.xhrPool.windowGuid);";
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "WindowGuidStartupScript", script, true);
            ((WizardFX)this.WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(IgnoreRangesControl_RunActionAfterSaving);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            //for this user control on some cases the logic here is too complicated so we move the screen initialize logic to the OnStepActivated event
        }

        protected override void OnStepActivated()
        {
            // Collects every wizard parameter that has a client_id and parses it as an int. For
            // example, parameters with client_id "5" and "9" give Values [5, 9]. A value that is
            // not numeric makes Int32.Parse throw.
            var SavedReport = new SavedReport
            {
                criteria = new Dictionary<String, QueryCriteriaItem>()
                {
                    { "BackupClients", 
                        new QueryCriteriaItem() { 
                            Name = "BackupClients", 
                            Values = new List<object>(WizardReference.Parameters
                                    .Where(param => param.Parameters != null && param.Parameters.ContainsKey("client_id"))
                                    .Select(param => (object)Int32.Parse((string)param.Parameters["client_id"]))
                                    .ToArray()) 
                        } 
                    }
                }
            };
            SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, IgnoreRangesReportGuid, SavedReport);
            var windowGuid = this.CurrentWindowGuid;

            //save client ID
            StringBuilder strBuild = new StringBuilder(IgnoreRangesInstanceID);
            StringBuilder clientIDs = new StringBuilder();

            // Builds the grid instance key and the ID list from client.ID as returned by
            // GetClientById. For clients 5 and 9 this gives "IgnoreRangesGridTable_5_9" and
            // "_5_9".
            foreach (var BClientID in SavedReport.criteria["BackupClients"].Values)
            {
                var client = CommonUI.ClientExecutorHolder.Holder.Client.GetClientById((int)BClientID);
                strBuild.Append("_" + client.ID);
                clientIDs.Append("_" + client.ID);
            }

            // Starts the master-detail grid with the report guid and instance key inside
            // IgnoreRangesArea, then writes the client ID list into the element whose id ends in
            // BackupClientID.
            string script = "Selrifen.MasterDetailJqGrid.StartupScript('" + IgnoreRangesReportGuid + "', '" + strBuild + "', '', '"
                + IgnoreRangesArea.ClientID + "',{cacheGuid:'00000000-0000-0000-0000-000000000001',\r\n" +
                @"    gridCreate: function(gridid) {
                        var grid = $('#' + gridid);      
                    }
                });
                var clientID = $(""[id$=BackupClientID]"");
                        clientID[0].textContent = '"+ clientIDs +"';";

            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "IgnoreRangesStartupScript", script, true);
        }

        /// <summary>
        /// Closes any open datepicker whenever the item selection is updated.
        /// </summary>
        public override void UpdateItemsSelection()
        {
            String targetClearCalendarControl = "$.datepicker._hideDatepicker();";
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "IgnoreRangesClearCalendarScript", targetClearCalendarControl, true);
        }

        protected void IgnoreRangesControl_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // The key must be rebuilt in the same way and in the same client order as in
            // OnStepActivated. Otherwise the ContainsKey check below fails and nothing is saved.
            List<string> clientids =  GetSelectedItems("client_id");
            StringBuilder strBuild = new StringBuilder(IgnoreRangesInstanceID);
            foreach (string clientid in clientids)
            {
                strBuild.Append("_" + clientid);
            }

            // The box is empty if the startup script did not fill it. A value that is not a valid
            // guid makes the Guid constructor throw.
            if (string.IsNullOrEmpty(WindowGuid.Text))
            {
                return;
            }

            Guid windowGuid = new Guid(WindowGuid.Text);
            var ClientIgnores = SessionContainer.ReportCacheLite(windowGuid, IgnoreRangesReportGuid);

            if (!ClientIgnores.ContainsKey(strBuild.ToString()))
            {
                return;
            }

            var SavedReport = new SavedReport
            {
                criteria = new Dictionary<String, QueryCriteriaItem>()
                {
                    { "BackupClients", 
                        new QueryCriteriaItem() { 
                            Name = "BackupClients", 
                            Values = new List<object>(WizardReference.Parameters
                                    .Where(param => param.Parameters != null && param.Parameters.ContainsKey("client_id"))
                                    .Select(param => (object)Int32.Parse((string)param.Parameters["client_id"]))
                                    .ToArray()) 
                        } 
                    }
                }
            };

            var ignoresDic = new Dictionary<string, ClientIgnore>();
            string dicKey = "";
            // The cache entry's Value supplies the SQLite connection, and the grid's rows are read
            // from its reportData table.
            SQLiteCommand cmd = ClientIgnores[strBuild.ToString()].Value.CreateCommand();
            cmd.CommandText = @"
                SELECT clientignore_id, ignorestartdatetime, ignoreenddatetime, ignoreforever, comment, client_id, commitdata, EditState
                FROM reportData";
            SQLiteDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                ClientIgnore ig = new ClientIgnore();
                ig.Id = rdr.GetInt32(0);
                ig.IgnoreStartdatetime = rdr.GetDateTime(1);

                DateTime? endDt = rdr.IsDBNull(2) ? null : (DateTime?)rdr.GetDateTime(2);
                // An open-ended range marked forever gets MaxDate. Otherwise the stored end date
                // is used.
                if (!endDt.HasValue && rdr.GetString(3) == "Yes")
                {
                    ig.IgnoreEnddatetime = MaxDate;
                }
                else
                {
                    ig.IgnoreEnddatetime = (DateTime)endDt;
                }
                ig.Comment = (rdr.IsDBNull(4)) ? "" : rdr.GetString(4);
                ig.ClientId = rdr.IsDBNull(5) ? null : (int?)rdr.GetInt32(5);
                // The text flag "Yes" is turned into 1, and anything else into 0.
                if (rdr.GetString(6) == "Yes")
                {
                    ig.CommitData = 1;
                }
                else
                {
                    ig.CommitData = 0;
                }
                ig.EditState = (EEditState)rdr.GetInt32(7);
                // A row with no client is copied once for each client in the criteria. For
                // example, row 7 with clients 5 and 9 gives keys "7_5" and "7_9". If a key
                // repeats, the first row stays and later ones are dropped.
                if (!ig.ClientId.HasValue)
                {
                    foreach (var clientid in SavedReport.criteria["BackupClients"].Values)
                    {
                        ClientIgnore cig = new ClientIgnore();
                        cig.Id = ig.Id;
                        cig.IgnoreStartdatetime = ig.IgnoreStartdatetime;
                        cig.IgnoreEnddatetime = ig.IgnoreEnddatetime;
                        cig.Comment = ig.Comment;
                        cig.ClientFqName = ig.ClientFqName;
                        cig.EditState = ig.EditState;
                        cig.CommitData = ig.CommitData;
                        cig.ClientId = (int)clientid;
                        dicKey = ig.Id.ToString()+"_"+clientid.ToString();
                        if (!ignoresDic.ContainsKey(dicKey))
                        {
                            ignoresDic.Add(dicKey, cig);
                        }
                    }
                }
				else
				{
                    dicKey = ig.Id.ToString()+"_"+ig.ClientId.ToString();
                    if (!ignoresDic.ContainsKey(dicKey))
                    {
                        ignoresDic.Add(dicKey, ig);
                    }
				}
            }
            rdr.Close();
            // The window's cached grid data is cleared before the collected ranges are sent to the
            // server.
            SessionContainer.ClearReportCacheLite(windowGuid, IgnoreRangesReportGuid);
            CommonUI.ClientExecutorHolder.Holder.Client.SetClientIgnores(ignoresDic.Values.ToArray<global::Entities.ClientIgnore>());
        }
    }
}
