/*
 * Renders a master-detail jqGrid report. Before rendering it runs the shared base pre-render step,
 * then registers a startup script that builds the grid in the MasterTable, DetailTable and
 * ReportArea elements. That script gets the report GUID plus the auto-load and saved-report flags.
 * A second, deferred script starts the options element.
 */
using System;
using TormeVan.PelroRix;
using System.Web.UI;
using TormeVan.Common.SessionHelper;
using TormeVan.Common.Constants;
using TormeVan.CommonUI;
using TormeVan.Controls.DashboardFX;
using SharedCommon;

namespace TormeVan.Reports {
    public class MasterDetailJqGridControl : SelrifenBaseReportControl {
        protected System.Web.UI.HtmlControls.HtmlGenericControl LoadReportOptions;

        protected void Page_Load(object sender, EventArgs e) {
        }

        protected override void OnPreRender(EventArgs e) {
            OnPreRenderSelrifenBaseReport(e);
            string Script = String.Format("Selrifen.MasterDetailJqGrid.StartupScript('{0}', 'MasterTable', 'DetailTable', 'ReportArea','','', {1},{2});", Report.GUID, isAutoLoad.ToString().ToLower(), isSavedReport.ToString().ToLower());
            // The key is fixed, so ScriptManager emits this startup script only once per page for
            // this type, however many grids there are.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "MasterDetailJqGridStartupScript", Script, true);
            // A 1 ms setTimeout runs SelrifenApp after the current startup scripts have finished.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), String.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1);", LoadReportOptions.ClientID), true);
        }
    }
}
