/*
 * Hosts a full-size report monitor. On load it creates the criteria container view through the
 * shared view factory, styles it as the north pane and registers a jQuery layout script for the
 * report container. Before rendering it loads report data once, clears the wizard-return flag and
 * exposes the current report GUID. When the GridNewDesign config parameter is true, it also flags
 * the new grid design for the client. The report type GUID falls back to the dashboard GUID, and
 * the saved report must be the type's default template.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using TormeVan.Common;
using TormeVan.CommonUI;
using TormeVan.PelroRix;
using Resources;

namespace TormeVan.Reports
{
    public class ReportMonitor : BaseMonitor
    {
        private bool _isDataLoaded;
        /// <summary>
        /// Variabel using, for checking if this is a new design version of grid or not.
        /// </summary>
        private bool? _isGridNewDesign;

        private Guid _currentReportTypeGUID;

        protected TextBox CurrentReportGuid;
        protected HiddenField LastSavedDerivedReportGuid;
        protected HtmlGenericControl ReportContainer;
        protected HtmlGenericControl WidgetPlace;

        public override Guid CurrentDerivedTypeGUID
        {
            get
            {
                // An explicitly set GUID wins; while the field is Guid.Empty, the dashboard GUID
                // is looked up again on every read rather than cached.
                return _currentReportTypeGUID != Guid.Empty
                    ? _currentReportTypeGUID
                    : TormeVan.Controls.DashboardFX.DashboardFXHelper.GetDashboardGUID(this);
            }
            set { _currentReportTypeGUID = value; }
        }

        protected override Control ReportControlPanel
        {
            get { return WidgetPlace; }
        }

        protected override string RootNodeName
        {
            get { return "LayoutSettings"; }
        }

        protected override Controls.DashboardFX.DashboardFXHelper.ChartAreaAvailable ChartAreaAvailable
        {
            get { return TormeVan.Controls.DashboardFX.DashboardFXHelper.ChartAreaAvailable.Large; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            View criteriaView = new View
            {
                Control = "CriteriaContainerControl",
                Title = "Criteria",
                Name = "CriteriaContainer"
            };

            // Requires the singleton holder's ViewFactory to be set and to return a CriteriaHolder
            // for this view; otherwise the member access or the cast throws.
            var criteriaHolder =
                (Controls.CriteriaFX.CriteriaHolder)Factories.SelrifenFactoriesHolder.Holder.ViewFactory.CreateInstance(
                    this.Page, criteriaView);

            criteriaHolder.DFXItem.Attributes["class"] = "DFXItem DFXItemHigthlighted ui-layout-north";
            criteriaHolder.DFXItem.Style.Add(HtmlTextWriterStyle.BorderStyle, "none");
            criteriaHolder.DFXItem.Style.Add(HtmlTextWriterStyle.Padding, "0px");
            this.ReportContainer.Controls.Add(criteriaHolder);

            // The north pane holds the criteria and cannot close, resize or show a gap; when the
            // center pane resizes, any nested layout inside it is resized too.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "ReportMonitorLayout",
                @"$('#" + this.ReportContainer.ClientID + @"').layout({
                triggerEventsOnLoad: true,
                north: {
                    closable: false,    
                    resizable: false,
                    pane_spacing: 0,
                    spacing_open: 0
                },
                center: {
                    onresize: function() {var innerLayout = $('#" + this.ReportContainer.ClientID + @"').find('.ui-layout-container');
                       if (innerLayout.length) innerLayout.layout().resizeAll();
                    }
                }
            });", true);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Attaching to PreRender means data loads after the page's load and postback events
            // have run.
            this.PreRender += new EventHandler(OnPreRender);
        }

        protected void OnPreRender(object sender, EventArgs e)
        {
            LoadData();
            SessionContainer.ReturnFromWizard = null;
            this.CurrentReportGuid.Text = this.CurrentDerivedTypeGUID.ToString();
            if (IsGridNewDesign)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), Guid.NewGuid().ToString(),
                    "window.IsGridNewDesign = true;", true);
                WidgetPlace.Attributes["class"] += " selrifen-app";
            }
        }

        protected override SavedReport GetSavedReport()
        {
            // A missing default template is treated as an error here, whereas the tile monitor
            // falls back and may return null.
            var savedReport = ClientExecutorHolder.Holder.Client.GetDefaultTemplateByDerivedTypeGUID(this.CurrentDerivedTypeGUID);
            if (savedReport == null)
            {
                throw new ApplicationException("Internal Error in GetSavedReport: Could not find a default template but a default template is required " + this.CurrentDerivedTypeGUID.ToString());
            }
            return savedReport;
        }

        public override bool LoadData()
        {
            // Prevents repeated loads within one request; only a successful base load sets the
            // flag, so a failed load is tried again on the next call.
            if (_isDataLoaded)
            {
                return true;
            }
            // The session value is written before the base load and stays set even when that load
            // fails.
            SessionContainer.DerivedReportGuid_NotWindowSafe = this.CurrentDerivedTypeGUID;
            if (base.LoadData())
            {
                _isDataLoaded = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if this is a new design of grid or no.
        /// </summary>
        public bool IsGridNewDesign
        {
            get
            {
                // Computed on first read, then cached in the nullable field for the rest of the
                // page's life.
                if (!_isGridNewDesign.HasValue)
                {
                    _isGridNewDesign = GetIsGridNewDesign();
                }
                return _isGridNewDesign.Value;
            }
        }

        private bool GetIsGridNewDesign()
        {
            var windowSafeParamName = "GridNewDesign";
            var paramValue = ClientExecutorHolder.Holder.Client.GetConfigParam(windowSafeParamName, false);
            bool isNewDesign;
            // Only text that bool.TryParse accepts as true enables the design; empty, missing or
            // other text gives false.
            if (bool.TryParse(paramValue, out isNewDesign) && isNewDesign)
            {
                return isNewDesign;
            }

            return false;
        }
    }
}
