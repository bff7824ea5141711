/*
 * Renders a HighCharts report. Before rendering it runs the shared base pre-render step, then
 * registers a startup script that builds the chart inside the parent's HighChartsDiv. That script
 * gets the report GUID plus the auto-load and saved-report flags. A second, deferred script starts
 * the options element.
 */
using System;
using System.Web.UI;
using AppServer.DataContracts;
using TormeVan.PelroRix;
using TormeVan.Controls.DashboardFX;

namespace TormeVan.Reports {
    public class HighChartsControl : SelrifenBaseReportControl {
        protected System.Web.UI.HtmlControls.HtmlGenericControl LoadReportOptions;

        protected void Page_Load(object sender, EventArgs e) {
        }

        protected override void OnPreRender(EventArgs e) {
            OnPreRenderSelrifenBaseReport(e);
            // The flags are lowercased so they become the JavaScript literals true and false.
            string Script = String.Format("Selrifen.HighCharts.StartupScript('{0}', '', '', '{1} > #HighChartsDiv','',{2},{3});", Report.GUID, Parent.ClientID, isAutoLoad.ToString().ToLower(), isSavedReport.ToString().ToLower());
            // The key includes ClientID, so each chart instance on the page registers its own
            // script.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "HCStartup" + this.ClientID, Script, true);
            // A new GUID key keeps this script from being merged with any other registration; the
            // doubled braces produce literal braces.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), String.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1);", LoadReportOptions.ClientID), true);
        }
    }
}
