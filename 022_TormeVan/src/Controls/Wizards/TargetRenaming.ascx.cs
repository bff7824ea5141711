/*
 * Wizard step that lets the user edit target renaming rules in a client-side grid and sends the
 * edited rules to the server when the wizard saves. OnInit copies the browser window's GUID into a
 * text box and subscribes to the wizard's save event. When the step is shown, it stores report
 * criteria listing the wizard's client IDs under that window GUID and starts the grid, limiting
 * the server and client columns to the first client or "-any-". After saving, the rows edited in
 * the grid are read from the session's report cache for that window. They are turned into rules
 * and sent to the server, and the cache is then cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using Resources;

namespace TormeVan.Controls.Wizards
{
    public class TargetRenaming : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Fixed report key; together with the window GUID it locates both the saved criteria and
        /// the report cache.
        /// </summary>
        private static Guid TargetRenamingReportGuid = new Guid("4F217898-E937-4680-95CD-3A223E0DD6BC");
        /// <summary>
        /// Grid instance name, also the key of this grid's entry in the report cache.
        /// </summary>
        private static string TargetRenamingInstanceID = "TargetRenamingGridTable";

        protected HtmlGenericControl TargetRenamingArea;
        protected TextBox WindowGuid;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            string js = "$('#" + WindowGuid.ClientID + "').val($.xhrPool.windowGuid);";
            // Mono's ScriptManager writes one startup script a key into a partial answer, whatever its type, and the
            // ignore ranges step beside this one registers "WindowGuidStartupScript" too: this step's key is its own.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "TargetRenamingWindowGuidStartupScript", js, true);

            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(TargetRenamingControl_RunActionAfterSaving);
        }

        protected override void OnStepActivated()
        {
            SavedReport par = new SavedReport()
            {
                criteria = new Dictionary<string, QueryCriteriaItem>()
                {
                    { "BackupClients", new QueryCriteriaItem() { Name = "BackupClients", Values = new List<object>(WizardReference.Parameters.Where(param => param.Parameters != null && param.Parameters.ContainsKey("client_id")).Select(param => (object)int.Parse(param.Parameters["client_id"])).ToArray()) }}
                }
            };

            // The window GUID must already have been posted back in the text box; an empty or
            // malformed value makes the Guid constructor throw.
            SessionContainer.AddUpdateSavedReport(new Guid(WindowGuid.Text), TargetRenamingReportGuid, par);

            // Only the first client ID is used to fill the server and client choices, so at least
            // one wizard parameter must carry a "client_id".
            AppServer.DataContracts.Client client = ClientExecutorHolder.Holder.Client.GetClientById((int)par.criteria["BackupClients"].Values[0]);

            // Each select's options use jqGrid's "value:label;value:label" form, so a row offers
            // that one server or client, or NULL shown as "-any-". The names are
            // JavaScript-escaped because they sit inside single-quoted literals.
            string gridView = "Selrifen.MasterDetailJqGrid.StartupScript('" + TargetRenamingReportGuid.ToString() + "', '" + TargetRenamingInstanceID + "', '', '" + this.TargetRenamingArea.ClientID + 
                "',{cacheGuid:'00000000-0000-0000-0000-000000000001',\r\n" +
                "                    gridCreate: function(gridid) {\r\n" +
                "                        var grid = $('#' + gridid);\r\n" +
                "                        var serverCol = grid.jqGrid('getColByName', 'serverfqname');\r\n" +
                "                        serverCol.edittype='select';\r\n" +
                "                        serverCol.editoptions = {value:'" + client.ServerId + ":" + HttpUtility.JavaScriptStringEncode(client.Server) + ";NULL:-any-'};\r\n" +
                "                        var clientCol = grid.jqGrid('getColByName', 'clientfqname');\r\n" +
                "                        clientCol.edittype='select';\r\n" +
                "                        clientCol.editoptions = {value:'" + client.ID + ":" + HttpUtility.JavaScriptStringEncode(client.Name) + ";NULL:-any-'};\r\n" + 
                "                    }\r\n" + 
                "                });";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "TargetRenamingStartupScript", gridView, true);
        }

        protected void TargetRenamingControl_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // Nothing is saved when the window GUID never reached the server.
            if (string.IsNullOrEmpty(WindowGuid.Text))
                return;

            Guid windowGuid = new Guid(WindowGuid.Text);
            var cache = SessionContainer.ReportCacheLite(windowGuid, TargetRenamingReportGuid);

            // A missing cache entry means the grid was never loaded for this window, so no rules
            // are sent.
            if (!cache.ContainsKey(TargetRenamingInstanceID))
                return;


            List<TargetRenamingRule> rules = new List<TargetRenamingRule>();
            var cmd = cache[TargetRenamingInstanceID].Value.CreateCommand();
            cmd.CommandText = @"
                SELECT targetgroup_id, precedence, matchingtarget, matchtype, replacementtarget, 
                       server_id, serverfqname, client_id, clientfqname, EditState, moveup, movedown
                FROM reportData 
                ORDER BY precedence";

            var rdr = cmd.ExecuteReader();

            while (rdr.Read())
            {
                // Stored precedence is one less than the grid's, so grid row 1 is sent as
                // precedence 0.
                TargetRenamingRule rule = new TargetRenamingRule()
                {
                    Id = rdr.GetInt32(0),
                    Precedence = rdr.GetInt32(1) - 1,
                    MatchingTarget = rdr.GetString(2),
                    GroupDesc = ""
                };

                // Turn matching target into a valid mediasearchlike criteria

                switch(rdr.GetString(3).ToLowerInvariant())
                {
                    // The match type is compared in lower case. For the text "abc", "left" gives
                    // "abc%" (starts with), "right" gives "%abc" (ends with), and any other value
                    // gives "%abc%" (contains).
                    case "left": rule.MatchingTarget = string.Format("{0}%", rule.MatchingTarget); break;

                    case "right": rule.MatchingTarget = string.Format("%{0}", rule.MatchingTarget); break;

                    default: rule.MatchingTarget = string.Format("%{0}%", rule.MatchingTarget); break;
                }

                rule.ReplacementTarget = rdr.GetString(4);
                // Empty server or client columns stay null in the rule rather than becoming 0 or
                // "".
                rule.ServerId = rdr.IsDBNull(5) ? null : new int?(rdr.GetInt32(5));
                rule.ServerFqName = rdr.IsDBNull(6) ? null : rdr.GetString(6);
                rule.ClientId = rdr.IsDBNull(7) ? null : new int?(rdr.GetInt32(7));
                rule.ClientFqName = rdr.IsDBNull(8) ? null : rdr.GetString(8);
                rule.EditState = (EEditState)rdr.GetInt32(9);
                rule.MoveUp = rdr.GetInt32(10);
                rule.MoveDown = rdr.GetInt32(11);

                rules.Add(rule);
            }

            // The reader is closed before the rules are sent and before the cache it reads from is
            // cleared.
            rdr.Close();

            ClientExecutorHolder.Holder.Client.SetTargetRenamingRules(rules.ToArray());

            // Clearing the cache after sending means a later save in the same window without a
            // reloaded grid sends no rules.
            SessionContainer.ClearReportCacheLite(windowGuid, TargetRenamingReportGuid);
        }
    }
}
