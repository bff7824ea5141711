using AppServer.DataContracts;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaFX;
using TormeVan.Factories;
using Selrifen.Licensing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using SharedCommon;
using Resources;
using Common;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace TormeVan.Controls.DashboardFX
{
    public partial class Dashboard : SelrifenBaseViewControl
    {
        /// <summary>
        /// Reset to empty at the start of every toolbar build and filled only for an SLA-impacts
        /// action with records, then emitted by RegisterSLAImpactsStartupScript, so the toolbar
        /// build must run before that call in OnPreRender.
        /// </summary>
        private string actionReferenceStartupScript = String.Empty;
        /// <summary>
        /// Filled in LoadDashboard before ConstructLayout; AddLayout tests only the keys, against
        /// the GUID in a widget's first param, and the string values are not read here.
        /// </summary>
        private Dictionary<Guid, string> disallowedReportDictionary = new Dictionary<Guid, string>();
        private const string FRNewDashBoard = "DashboardNewVue";
        private const string NewDasboardActionName = "NewDashboard";
        /// <summary>
        /// One entry per AddLayout call, in call order, including null or filtered controls, so its
        /// count also numbers the widget div IDs; ConstructLayout recreates it.
        /// </summary>
        private List<SelrifenBaseViewControl> _viewControls;
        /// <summary>
        /// Guid.Empty means "not yet resolved", so a view with no report GUID repeats the lookup on
        /// every read of DerivedReportGUID_DashboardFX.
        /// </summary>
        private Guid _derivedReportGUID = Guid.Empty;

        public HtmlControl Layout { get; set; }
        /// <summary>
        /// Resolved lazily: clientData wins over the action's ReportGUID param; the setter writes
        /// both the cache and clientData so later reads agree.
        /// </summary>
        public Guid DerivedReportGUID_DashboardFX
        {
            get
            {
                if (_derivedReportGUID == Guid.Empty)
                {
                    // The stored value is unboxed as a Guid, so clientData must hold a Guid under
                    // this key, as the setter writes it.
                    if (clientData.ContainsKey("ReportGUID")) _derivedReportGUID = (Guid)clientData["ReportGUID"];
                    else if (action != null && action.Params != null)
                    {
                        Param p = action.Params.FirstOrDefault(par => (par.Name == "ReportGUID"));
                        if (p != null)
                            _derivedReportGUID = new Guid(p.Value);
                    }
                }
                return _derivedReportGUID;
            }
            set
            {
                _derivedReportGUID = value;
                // Updating in place or adding keeps exactly one clientData entry for the key.
                if (clientData.ContainsKey("ReportGUID"))
                    clientData["ReportGUID"] = _derivedReportGUID;
                else clientData.Add("ReportGUID", _derivedReportGUID);
            }
        }

        public bool IsDrillDown
        {
            get
            {
                // The flag is held in SessionContainer rather than on this control, so other
                // readers of SessionContainer.IsDrillDown see what OnPreRender sets.
                return SessionContainer.IsDrillDown;
            }
            set
            {
                SessionContainer.IsDrillDown = value;
            }
        }

        public bool CurrentViewIsDashboard
        {
            get
            {
                // For example, a ReportGUID param for any report other than the SLA dashboard
                // makes this false, and OnPreRender then takes the SLA-impacts script path instead
                // of the dashboard path.
                return DerivedReportGUID_DashboardFX == Guid.Empty || DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.SLADashboard;
            }
        }

        /// <summary>
        /// Checked only in the NoClientSelected branch of the toolbar build: when false, the
        /// SLA-impacts button is still created but no startup script reference is recorded.
        /// </summary>
        public bool AllowRunConcerningAction
        {
            get;
            set;
        }

        /// <summary>
        /// Set in OnPreRender: false when the toolbar markup is empty or the new dashboard is
        /// shown.
        /// </summary>
        public bool HasRightNavButtons
        {
            get;
            set;
        }

        /// <summary>
        /// Refreshed from the feature switch on each Page_Load; OnPreRender also requires the
        /// NewDashboard action name before showing the new container.
        /// </summary>
        public bool IsNewDashboardEnabled
        {
            get;
            set;
        }

        private void Page_Load(object sender, EventArgs e)
        {
            IsNewDashboardEnabled = FeatureSwitchHelper.IsFeatureSwitchEnabled(FRNewDashBoard);
            // Hidden by default; only the dashboard branch of OnPreRender can show it.
            NewDashboardContainer.Visible = false;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ReportBaseType baseType = null;
            // Report-specific work, including the toolbar build, runs only when a report GUID
            // resolves.
            if (DerivedReportGUID_DashboardFX != Guid.Empty)
            {
                Report reportByGUID = ClientExecutorHolder.Holder.Client.GetReportByGUID(DerivedReportGUID_DashboardFX, false);
                if (reportByGUID != null)
                {
                    // baseType stays null when no report matches the GUID.
                    baseType = ClientExecutorHolder.Holder.Client.GetReportBaseTypeById(reportByGUID.ReportBaseTypeId);
                }

                // Without a matching report there are no additional settings to read.
                var additionalSettingsPrefsXml = reportByGUID == null ? null : XElement.Parse(reportByGUID.SharedMetadataXml).Element(XName.Get("AdditionalSettings"));
                if (additionalSettingsPrefsXml != null)
                {
                    // A non-empty ViewName attribute overrides the view; a CustomTabular report
                    // with no attribute at all falls back to CustomReportView; an attribute that
                    // is present but empty leaves the view name unchanged.
                    var attribute = additionalSettingsPrefsXml.Attribute(XName.Get("ViewName"));
                    if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
                        SetViewName(attribute.Value);
                    else if (attribute == null && baseType.Name == "CustomTabular")
                    {
                        SetViewName("CustomReportView");
                    }
                }
                // With no result data, noContextMessage stays empty, so actions are filtered only
                // by the client-action, AddAlertAllowed, separator and visibility rules.
                LoadActionToolbarByResultContext(null, false);
            }
            HasRightNavButtons = true;
            // An empty toolbar removes the right nav on the client through script and also hides
            // it on the server.
            if (string.IsNullOrWhiteSpace(actionsHolder.InnerHtml))
            {
                // ScriptManager keeps one script per type and key, so a later registration with
                // this same key in the new-dashboard branch adds nothing when this one has already
                // run.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "RightNavBarLayoutScript1", "$('#rightNavHolder').remove();", true);
                HasRightNavButtons = false;
                rightNavHolder.Visible = false;
            }
            // Layout scripts are registered on every render, whatever the kind of view.
            CreateLayout();
            if (CurrentViewIsDashboard)
            {
                IsDrillDown = false;
                global::Entities.Dashboard lastLoadedDashBoard = ClientExecutorHolder.Holder.Client.GetDashboardByName(viewName);
                // Stores the view name, the dashboard's command object id, the request URL and the
                // script manager's state string for email scheduling.
                SessionContainer.EmailScheduleContainer.SaveDashboardForEmailSchedule(
                viewName,
                lastLoadedDashBoard.СommandObjectId,
                Request.Url,
                ScriptManager.GetCurrent(this.Page).GetStateString());
                // Showing a dashboard clears the session's derived report GUID.
                SessionContainer.DerivedReportGuid_NotWindowSafe = Guid.Empty;

                // A null action gives a null name, which takes the classic branch.
                if (IsNewDashboardEnabled && action?.Name == NewDasboardActionName)
                {
                    NewDashboardContainer.Visible = true;
                    DashboardHolder.Visible = false;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "RightNavBarLayoutScript1", "$('#rightNavHolder').remove();", true);
                    HasRightNavButtons = false;
                    rightNavHolder.Visible = false;
                    ToolbarButtonsHolder.Visible = false;
                }
                else
                {
                    // This branch makes the right nav visible again on the server even if the
                    // empty-toolbar check above hid it; the removal script registered there still
                    // runs on the client.
                    NewDashboardContainer.Visible = false;
                    DashboardHolder.Visible = true;
                    HasRightNavButtons = true;
                    rightNavHolder.Visible = true;
                    ToolbarButtonsHolder.Visible = true;
                }
            }
            else
            {
                // Non-dashboard reports may auto-run the SLA-impacts action recorded during the
                // toolbar build.
                RegisterSLAImpactsStartupScript();
            }
            // When the toolbar build has run, actionsHolder already refers to
            // ToolbarButtonsHolder, so this assigns that markup to itself.
            ToolbarButtonsHolder.InnerHtml = actionsHolder.InnerHtml;
        }

        private void CreateLayout()
        {
            // A fresh GUID key means this registration is never merged with another; setTimeout
            // with 1 ms runs SelrifenApp after the current script finishes.
            ScriptManager.RegisterStartupScript(
                this,
                this.GetType(),
                System.Guid.NewGuid().ToString(),
                $"setTimeout(function() {{ SelrifenApp('{ToolbarDialogsHolder.ClientID}');}}, 1);",
                true);
            // The east pane can be resized between 35 and 150 px. When a center resize ends, the
            // pane size is stored as "WxH" in the screenresolution hidden input, and every
            // updateChartButton is clicked when the stored value is empty or, after a window
            // resize, differs; for example, a stored "800X600" becoming "1024X600" clicks them.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "RightNavBarLayoutScript",
                @"$('#innerCenterPaneSelector').layout({
                    triggerEventsOnLoad: true,
                    east__togglerContent_open: '&#8250;',
                    east__togglerContent_closed: '&#8249;',
                    east__resizable: true,
                    east__size: 35,
                    east__maxSize: 150,
                    east__minSize: 35,
                    center__onresize_end: function(){

                        var innerLayout = $('#innerCenterPaneSelector').find('.ui-layout-container:first');
                        if (innerLayout.length)
                            innerLayout.layout().resizeAll();

                        // this will set a global variable that detects when the window is being resized.
                        // we only want the graphical charts to resize when the window is resized,
                        // not when the toolbar pane is expanded.
                        $(window).resize(function(){
                            window.windowResize = true;
                        });

                        // This portion grabs the current pane size after it's been resized
                        // and stores it within a hidden input, and triggers the chart panels
                        // to update with charts that will fit in the stored pane size.
                        var currPaneSize = $('#NonScrollableControlHolder').width().toString() + ""X"" + $('#NonScrollableControlHolder').height().toString();
                        var storedPaneSize = $('input[id$=""screenresolution""]').val();
                        if(storedPaneSize == """" || storedPaneSize != currPaneSize && windowResize){
                            $('input[id$=""screenresolution""]').val(currPaneSize);
                            $('input[id$=""updateChartButton""]').each(function(){
                                this.click();
                                // resize flag global variable
                                window.chartResize = true;
                                // reset windowResize variable
                                window.windowResize = false;
                            });
                        }
                    }
                });", true);

            // Same deferred start-up as above, aimed at the new dashboard container.
            ScriptManager.RegisterStartupScript(
                this,
                this.GetType(),
                System.Guid.NewGuid().ToString(),
                $"setTimeout(function() {{ SelrifenApp('{NewDashboardContainer.ClientID}');}}, 1);",
                true);
        }

        private void RegisterSLAImpactsStartupScript()
        {
            // Both a recorded action script and the session's always-show setting are required.
            if (!string.IsNullOrEmpty(actionReferenceStartupScript) && SessionContainer.SLAImpactsContainer.AlwaysShowSLAImpacts)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "SLAImpactsStartupClient", actionReferenceStartupScript, true);
            }
        }
/// <summary>
/// Text that is empty, non-numeric, zero or negative does nothing; a missing saved report, or one
/// whose derived type id is 0 or less, throws LinkedReportMissing.
/// </summary>
protected void RedirectReport_Click(object sender, EventArgs e)
  {
    int selectedReportId = -1;
    if (!string.IsNullOrEmpty(this.SelectedReportId.Text) && int.TryParse(this.SelectedReportId.Text, out selectedReportId) && selectedReportId > 0)
    {
      SavedReport savedReportById = ClientExecutorHolder.Holder.Client.GetSavedReportById(selectedReportId);
      if (savedReportById != null && savedReportById.reportderivedtype_id > 0)
      {
        // A hidden saved report is stored with an empty name, id 0 and a new GUID, so the session
        // entry carries no saved name or id.
        if (savedReportById.isHidden)
        {
          savedReportById.savedreport_name = "";
          savedReportById.savedreport_id = 0;
          savedReportById.savedreport_guid = Guid.NewGuid();
        }
        Report reportById = ClientExecutorHolder.Holder.Client.GetReportById(savedReportById.reportderivedtype_id);
        // Stored for the current window and report GUID under "MasterTable" before any redirect.
        SessionContainer.AddUpdateSavedReport(this.CurrentWindowGuid, reportById.GUID, savedReportById, "MasterTable");
        // Non-custom reports go to the space action bound to their GUID; if there is none, the
        // code throws when the saved report's derived type is custom and otherwise falls back to
        // the custom-report redirect.
        if (!SessionContainer.IsCustomReport(reportById.Id))
        {
          string reportComponentId = Dashboard.FindCorrectRedirectDestination(reportById.GUID);
          if (string.IsNullOrEmpty(reportComponentId))
          {
            if (SessionContainer.IsCustomReport(savedReportById.reportderivedtype_id))
              throw new HttpException(Resources.Exceptions.LinkedReportMissing);
            ((MainMaster) this.Page.Master).RedirectToCustomReport(reportById, savedReportById.savedreport_name);
          }
          else
            ((MainMaster) this.Page.Master).NavigateToActionInSpaces(reportComponentId);
        }
        else
          ((MainMaster) this.Page.Master).RedirectToCustomReport(reportById, savedReportById.savedreport_name);
      }
      else
        throw new HttpException(Resources.Exceptions.LinkedReportMissing);
    }
  }

        /// <summary>
        /// Walks spaces, then actions, then params in order and returns the first action whose
        /// ReportGUID param matches, comparing both name and value case-insensitively.
        /// Guid.ToString gives hyphenated "D" format, so a braced value never matches. Returns ""
        /// when nothing matches.
        /// </summary>
        private static string FindCorrectRedirectDestination(Guid reportGuid)
        {
            foreach (Space space in UserConfig.Current.Configuration.Spaces)
            {
                foreach (Action action in space.Actions)
                {
                    if (action.Params != null)
                    {
                        foreach (Param param in action.Params)
                        {
                            if ((string.Compare(param.Name, "ReportGUID", StringComparison.OrdinalIgnoreCase) == 0) &&
                                (string.Compare(param.Value, reportGuid.ToString(), StringComparison.OrdinalIgnoreCase) == 0))
                                return action.Name;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// A TabularReportGUID that is empty or not a GUID does nothing.
        /// </summary>
        protected void GoToTabular_Click(object sender, EventArgs e)
        {
            Guid tabularDerivedReportGuid;
            if (!string.IsNullOrEmpty(TabularReportGUID.Text) && Guid.TryParse(TabularReportGUID.Text, out tabularDerivedReportGuid))
            {
                var reportComponent = Dashboard.FindCorrectRedirectDestination(tabularDerivedReportGuid);
                if (!string.IsNullOrWhiteSpace(reportComponent))
                {
                    var action = UMPConfigurationManager.GetActionByNameInSpaces(reportComponent, UserConfig.Current.Configuration);
                    if (action != null)
                    {
                        // When the matched action carries a DrillDownGUID param, navigation goes
                        // to the action bound to that GUID instead; if that second lookup finds
                        // nothing, reportComponent becomes "" and is still passed to
                        // NavigateToActionInSpaces.
                        var drillDownReportGuid = action.Params.FirstOrDefault(p => p.Name == "DrillDownGUID");
                        if (drillDownReportGuid != null && Guid.TryParse(drillDownReportGuid.Value, out tabularDerivedReportGuid))
                        {
                            reportComponent = Dashboard.FindCorrectRedirectDestination(tabularDerivedReportGuid);
                        }
                    }
                }
                ((MainMaster)Page.Master).NavigateToActionInSpaces(reportComponent);
            }
        }

        #region Create Dashboard

        /// <summary>
        /// Each call starts a new _viewControls list and a 100% by 100% container; a view with no
        /// child views gets a single CustomizableDashboardControl widget.
        /// </summary>
        private HtmlControl ConstructLayout(View dashboard)
        {
            _viewControls = new List<SelrifenBaseViewControl>();
            HtmlGenericControl layout = new HtmlGenericControl("div");
            layout.ID = "DashboardContainer";
            layout.Style.Add(HtmlTextWriterAttribute.Width.ToString(), "100%");
            layout.Style.Add(HtmlTextWriterAttribute.Height.ToString(), "100%");
            if (dashboard.Views?.View != null)
            {
                foreach (View item in dashboard.Views.View)
                {
                    // AddLayout returns the same container it was given, with the new div appended
                    // unless filtered.
                    layout = AddLayout(item, layout);
                }
            }
            else
            {
                View item = new View { Control = "CustomizableDashboardControl" };
                layout = AddLayout(item, layout);
            }
            return layout;
        }

        private HtmlGenericControl AddLayout(View item, HtmlGenericControl layout)
        {
            HtmlGenericControl layoutItem = new HtmlGenericControl("div");
            // Sizes are binary: a value above 1 means 100%, anything else 50%; for example,
            // PreferedWidth 2 and PreferedHeight 1 give a full-width, half-height widget. Floating
            // left lets two 50% widgets sit side by side.
            if (item.PreferedWidth > 1)
            {
                layoutItem.Style.Add(HtmlTextWriterAttribute.Width.ToString(), "100%");
            }
            else
            {
                layoutItem.Style.Add(HtmlTextWriterAttribute.Width.ToString(), "50%");
                layoutItem.Style.Add(HtmlTextWriterStyle.Overflow, "hidden");
            }
            if (item.PreferedHeight > 1)
            {
                layoutItem.Style.Add(HtmlTextWriterAttribute.Height.ToString(), "100%");
            }
            else
            {
                layoutItem.Style.Add(HtmlTextWriterAttribute.Height.ToString(), "50%");
            }
            layoutItem.Style.Add("float", "left");
            layoutItem.Style.Add(HtmlTextWriterStyle.Display, "inline-block");
            layoutItem.Attributes.Add(HtmlTextWriterAttribute.Class.ToString(), "DashboardItemContainer DropModule draggable ui-widget-content");
            layoutItem.Style.Add("border", "0px !important");

            // The control is recorded before filtering and even when null, so the count below
            // numbers every item; for example, the third item's div is "3_DashDivID".
            SelrifenBaseViewControl control = SelrifenFactoriesHolder.Holder.ViewFactory.CreateInstance(Page as MainPage, item) as SelrifenBaseViewControl;
            _viewControls.Add(control);


            layoutItem.ID = _viewControls.Count + "_DashDivID";

            // A null control still leaves an empty div that can be added to the container.
            if (control != null) layoutItem.Controls.Add(control);

            // Only the first param is tested, and Guid.Parse throws if its value is not a GUID; a
            // filtered widget still has its control created, just not attached.
            if (item.Params != null)
            {
                if (!disallowedReportDictionary.ContainsKey(Guid.Parse(item.Params[0].Value)))
                {
                    layout.Controls.Add(layoutItem);
                }
            }
            else
            {
                layout.Controls.Add(layoutItem);
            }

            // Runs once per widget; once the bar is visible, ShouldShowLicenseBar returns false
            // for the later calls.
            DisplayLicenseInformation();

            return layout;
        }

        public void DisplayLicenseInformation()
        {
            var userRole = ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser();
            ModuleLicenseUtil.LoadAndCacheUserUIConfiguration();
            // The number of days is read only after LoadAndCacheUserUIConfiguration fills the
            // cache.
            var daysRemainingInt = ModuleLicenseUtil.CachedExpiringDays;

            if (ShouldShowLicenseBar(userRole, daysRemainingInt))
            {
                if (ModuleLicenseUtil.CachedIsSkuMSPP)
                {
                    HandleMSPPLicense(daysRemainingInt);
                }
                else
                {
                    HandleStandardLicense(daysRemainingInt);
                }
            }
        }

        /// <summary>
        /// All five conditions must hold; a null, zero or negative day count never shows the bar.
        /// </summary>
        private bool ShouldShowLicenseBar(global::Common.Enums.ERole role, int? expiringDays)
        {
            return role == global::Common.Enums.ERole.Administrator
                && expiringDays.HasValue
                && expiringDays > 0
                && MainMaster.IsLicenseBarEnabled
                && !LicenseBar.Visible;
        }

        private void HandleMSPPLicense(int? expiringDays)
        {
            // The MSPP bar also needs the postback to target the AdminLicenseCount view.
            bool isAdminLicenseCountRequested = ExtractRequestedTargetView() == "AdminLicenseCount";

            // A null expiringDays makes the lifted comparison false, but ShouldShowLicenseBar has
            // already ruled null out.
            if (expiringDays < LicenseModules.MSPP_EXPIRATION_THRESHOLD_DAYS
                && isAdminLicenseCountRequested)
            {
                var UsersUnits = ModuleLicenseUtil.CachedUnits;
                var UsersInUse = ClientExecutorHolder.Holder.Client.GetInUseLicenseCount();

                // The text goes into InnerHtml, so the <br/> renders as a line break.
                TextLicenseCount.InnerHtml = $"There are {expiringDays} days remaining on your license. You are using {UsersInUse} of {UsersUnits} licensed units. <br/>If you have not received the new license key yet, please contact support@vendor.example";
                // The appended class is removed again by BtnLicenseClose_Click.
                DashboardHolder.Attributes["class"] += " dashboard-with-license-bar";
                LicenseBar.Visible = true;
            }
        }

        /// <summary>
        /// Reads the ASP.NET postback argument. "TargetView=AdminLicenseCount" returns
        /// "AdminLicenseCount", with the prefix matched case-insensitively. Any other text is
        /// parsed as a query string, so "a=1&amp;TargetView=X" gives "X". A missing argument or key
        /// gives null.
        /// </summary>
        private string ExtractRequestedTargetView()
        {
            string eventArgument = Request?.Form["__EVENTARGUMENT"];
            if (string.IsNullOrEmpty(eventArgument))
            {
                return null;
            }

            // If the argument is a simple key=value
            if (eventArgument.StartsWith("TargetView=", StringComparison.OrdinalIgnoreCase))
            {
                return eventArgument.Substring("TargetView=".Length);
            }

            // If the EVENTARGUMENT contains a more complex state (e.g., ";h:encoded=TargetView%3DAdminLicenseCount%",
            // parse it using helpers. Try HttpUtility to get the TargetView value.
            var nv = HttpUtility.ParseQueryString(eventArgument);
            return nv?.Get("TargetView");
        }

        private void HandleStandardLicense(int? expiringDays)
        {
          // Unlike the MSPP case, no target view is required here, only the default threshold.
          if (expiringDays < LicenseModules.DEFAULT_EXPIRATION_THRESHOLD_DAYS)
          {
            int cachedUnits = ModuleLicenseUtil.CachedUnits;
            int inUseLicenseCount = ClientExecutorHolder.Holder.Client.GetInUseLicenseCount();
            TextLicenseCount.InnerHtml = string.Format("There are {0} days remaining on your license. You are using {1} of {2} licensed units.", (object) expiringDays, (object) inUseLicenseCount, (object) cachedUnits);
            DashboardHolder.Attributes["class"] += " dashboard-with-license-bar";
            LicenseBar.Visible = true;
          }
        }

#endregion

        #region LoadDashboard

    protected override void CreateAdditionalControls()
    {
      base.CreateAdditionalControls();
      try
      {
        // Timed under a fixed label; any failure is logged as fatal and rethrown, so page creation
        // still fails.
        global::Common.Logger.Instance.TimeAction("Dashboard.ascx.CreateControl => LoadDashBoard", () => this.LoadDashboard());
      }
      catch (Exception ex)
      {
        global::Common.Logger.Instance.Fatal(ex);
        throw;
      }
    }

    private void LoadDashboard()
    {
      global::Common.Logger instance = global::Common.Logger.Instance;
      var loadDashboard = "Dashboard.ascx.LoadDashboard";
      // Starting with an empty control means DashboardHolder always receives a child, even when
      // the view is not found.
      this.Layout = new HtmlGenericControl();
      var currentUserRole = instance.TimeFunction<int>(loadDashboard + " => GetMostPrivilegedRoleForCurrentUser", () => (int)ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser());
      // The disallowed list must load before ConstructLayout, because AddLayout filters widgets
      // against it.
      // The report security counts roles from Administrator 0 (RolesConstants.GroupMappings), ERole from None 0.
      this.disallowedReportDictionary = instance.TimeFunction<Dictionary<Guid, string>>(loadDashboard + " => GetDisallowedReports", () => ClientExecutorHolder.Holder.Client.GetDisallowedReports(currentUserRole - 1));
      // The view is looked up by the current action's ViewName; null skips ConstructLayout.
      var currentView = instance.TimeFunction<View>(loadDashboard + " => UMPConfigurationManager.GetViewByName", () => UMPConfigurationManager.GetViewByName(this.action.ViewName, this.aUMPConfig));
      if (currentView != null)
        this.Layout = instance.TimeFunction<HtmlControl>(loadDashboard + " => ConstructLayout", () => this.ConstructLayout(currentView));
      this.DashboardHolder.Controls.Add(this.Layout);
    }

    #endregion

    public void LoadActionToolbarByResultContext(
      ReportData result,
      bool haveDrillDownAction)
    {
      // Buttons go into the enclosing dashboard's toolbar holder; clearing all three holders means
      // each call rebuilds the buttons from scratch.
      Dashboard dashboard = DashboardFXHelper.FindDashboard(this);
      this.actionsHolder = dashboard.ToolbarButtonsHolder;
      this.actionsHolder.Controls.Clear();
      this.contextActionsHolder.Controls.Clear();
      this.commonActionsHolder.Controls.Clear();
      // The view comes from the enclosing dashboard's viewName, which OnPreRender may have changed
      // through SetViewName.
      View viewByName = UMPConfigurationManager.GetViewByName(DashboardFXHelper.FindDashboard(this).viewName, this.aUMPConfig);
      var noContextMessage = string.Empty;
      bool hasClientIdColumn = false;
      bool hasSLAImpactsRecords = false;
      bool hasAnnotationRecords = false;
      bool isDataSetEmpty = false;
      bool includesDateColumn = false;

      // With null result data, every flag stays false and noContextMessage stays empty.
      if (result != null)
      {
        foreach (DataTable table in result.DataSet.Tables)
        {
          // hasClientIdColumn is set true as soon as any table other than AnnotatedClients or
          // SLAImpacts has a client_id column.
          if (!(table.TableName == "AnnotatedClients") && !(table.TableName == "SLAImpacts"))
            hasClientIdColumn |= table.Columns["client_id"] != null;
          if (table.TableName == "SLAImpacts" && table.Rows.Count > 0)
            hasSLAImpactsRecords = true;
          if (table.TableName == "AnnotatedClients" && table.Rows.Count > 0)
            hasAnnotationRecords = true;
          // A "Job Start Date" column in any table, including AnnotatedClients or SLAImpacts,
          // counts.
          if (table.Columns["Job Start Date"] != null)
            includesDateColumn = true;
        }
        // Cached counts mark records as present even when the returned tables are empty.
        if (result.CacheAnnotationCount > 0)
          hasAnnotationRecords = true;
        if (result.CacheSlaprofileCount > 0)
          hasSLAImpactsRecords = true;
        // isDataSetEmpty is true when the result has no first table or that table has no
        // rows; the null checks on result are redundant here because this block only runs when
        // result is not null.
        isDataSetEmpty = result == null || result.DataSet == null || (result.DataSet.Tables.Count == 0 || result.DataSet.Tables[0] == null) || result.DataSet.Tables[0].Rows.Count == 0;
        // DateRequired is assigned second, so it wins when both apply: an empty data set gives
        // DateRequired; client_id without a date column gives DateRequired; a date column without
        // client_id gives NoClientSelected.
        if (isDataSetEmpty | !hasClientIdColumn)
          noContextMessage = "NoClientSelected";
        if (isDataSetEmpty | !includesDateColumn)
          noContextMessage = "DateRequired";
      }
      // Cleared before the loop, so a build that records nothing leaves no script from an earlier
      // build.
      this.actionReferenceStartupScript = string.Empty;
      Action action = UserNavigationRegister.GetAction(this.CurrentWindowGuid).Action;
      // Branches are tried in order and each action takes only the first that matches; the
      // context-message branches apply only to actions that are not client actions,
      // AddAlertAllowed or separators.
      foreach (Action actionInNewView in viewByName.Actions)
      {
        if (this.availableClientActionControls != null && this.availableClientActionControls.ContainsKey(actionInNewView.Command))
        {
          // ImpactOfChange client actions appear only with a drill-down action and a non-empty
          // first table.
          this.FillClientAction(haveDrillDownAction, isDataSetEmpty, actionInNewView);
        }
        else if (actionInNewView.Group.Contains("AddAlertAllowed"))
        {
          // AddAlertAllowed actions get a button only on the listed backup, restore and
          // recovery-point reports, and then only if the type filter allows it.
          if ((this.DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.vCenterVMBackupActivity ||
            this.DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.vCenterVMBackupFailures ||
            this.DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.HealthCheckBackupActivity ||
            this.DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.HealthCheckBackupFailures ||
            this.DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.HealthCheckRestoreActivity ||
            this.DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.HealthCheckRestoreFailures ||
            this.DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.vCenterVMRecoveryPoints ||
            this.DerivedReportGUID_DashboardFX == SharedCommon.Constants.ReportGUIDs.VMBackupPerformanceDrilldown) &&
            this.IsNeededToCreateToolbarButton(viewByName.Name, action.Name, actionInNewView.Type))
            ToolbarButton.CreateButtonFromServerAction(this.Page, this.aUMPConfig, actionInNewView, this.actionsHolder, this.contextActionsHolder, this.commonActionsHolder, EButtonType.Vertical);
        }
        else if (actionInNewView.Name == "Separator")
        {
          // A separator adds a horizontal rule to actionsHolder when the type filter allows it.
          if (this.IsNeededToCreateToolbarButton(viewByName.Name, action.Name, actionInNewView.Type))
            this.actionsHolder.InnerHtml += "<hr />";
        }
        else if (noContextMessage == "NoClientSelected")
        {
          // Because && binds tighter than ||, an action is skipped when its group has
          // NoClientSelected, when it needs SLA-impacts or annotation data and none of what it
          // needs is present, or when the type filter rejects it; for example, an
          // annotations-required action is kept only when hasAnnotationRecords is true.
          if (actionInNewView.Group.Contains("NoClientSelected") || (actionInNewView.Group.Contains(Resources.SharedResources.SharedName_SLAImpactsRequired) || actionInNewView.Group.Contains("AnnotationsDataRequired")) && (!(actionInNewView.Group.Contains(Resources.SharedResources.SharedName_SLAImpactsRequired) & hasSLAImpactsRecords) && !(actionInNewView.Group.Contains("AnnotationsDataRequired") & hasAnnotationRecords)) || !this.IsNeededToCreateToolbarButton(viewByName.Name, action.Name, actionInNewView.Type))
            continue;
          ToolbarButton.CreateButtonFromServerAction(this.Page, this.aUMPConfig, actionInNewView, this.actionsHolder, this.contextActionsHolder, this.commonActionsHolder, EButtonType.Vertical);
          // Assignment, not appending, means only the last qualifying SLA-impacts action's
          // reference survives.
          if (!(actionInNewView.Group.Contains(Resources.SharedResources.SharedName_SLAImpactsRequired) & hasSLAImpactsRecords) || !this.AllowRunConcerningAction)
            continue;
          string clientReferenceFromServerButton = ToolbarButton.GetClientReferenceFromServerButton(this.Page, this.aUMPConfig, actionInNewView);
          this.actionReferenceStartupScript = string.Format("{0};", clientReferenceFromServerButton);
        }
        else if (noContextMessage == "DateRequired")
        {
          // Kept when the group lacks DateRequired, or when it has ClientProperties and the data
          // set is not empty.
          if (!actionInNewView.Group.Contains("DateRequired") || actionInNewView.Group.Contains("ClientProperties") && !isDataSetEmpty)
          {
            // The same data-requirement test as the NoClientSelected branch: an action with no
            // data requirement passes, and one with requirements passes if any of them has
            // records.
            if (!actionInNewView.Group.Contains(Resources.SharedResources.SharedName_SLAImpactsRequired) && !actionInNewView.Group.Contains("AnnotationsDataRequired") || (actionInNewView.Group.Contains(Resources.SharedResources.SharedName_SLAImpactsRequired) & hasSLAImpactsRecords || actionInNewView.Group.Contains("AnnotationsDataRequired") & hasAnnotationRecords))
            {
              if (this.IsNeededToCreateToolbarButton(viewByName.Name, action.Name, actionInNewView.Type))
              {
                ToolbarButton.CreateButtonFromServerAction(this.Page, this.aUMPConfig, actionInNewView, this.actionsHolder, this.contextActionsHolder, this.commonActionsHolder, EButtonType.Vertical);
                if (actionInNewView.Group.Contains(Resources.SharedResources.SharedName_SLAImpactsRequired) & hasSLAImpactsRecords)
                {
                  string referenceFromServerButton = ToolbarButton.GetClientReferenceFromServerButton(this.Page, this.aUMPConfig, actionInNewView);
                  this.actionReferenceStartupScript = string.Format("{0};", referenceFromServerButton);
                }
              }
            }
          }
        }
        else if (UtilsWebUI.IsActionButtonVisible(actionInNewView) && this.IsNeededToCreateToolbarButton(viewByName.Name, action.Name, actionInNewView.Type))
          ToolbarButton.CreateButtonFromServerAction(this.Page, this.aUMPConfig, actionInNewView, this.actionsHolder, this.contextActionsHolder, this.commonActionsHolder, EButtonType.Vertical);
      }
    }

        /// <summary>
        /// A blank type always gets a button, "None" only while the view's ActionMenu setting is
        /// not enabled, and any other type never gets one.
        /// </summary>
        private bool IsNeededToCreateToolbarButton(string viewName, string currentActionName, string actionType)
        {
            return string.IsNullOrWhiteSpace(actionType) || (actionType == "None" && !IsNewActionsEnabled(viewName, currentActionName));
        }

        private bool IsNewActionsEnabled(string viewName, string currentActionName)
        {
            // The setting key is built from the view name, for example "ActionMenu-MyView".
            string enabledConfig = ClientExecutorHolder.Holder.Client.GetConfigParam($"ActionMenu-{viewName}", false);
            // bool.TryParse accepts "true" in any letter case; a missing or unparsable value
            // counts as disabled.
            return !string.IsNullOrEmpty(enabledConfig) && bool.TryParse(enabledConfig, out bool isEnabled) && isEnabled;
        }

        private void FillClientAction(bool haveDrillDownAction, bool isDataSetEmpty, Action actionInNewView)
        {
            // Actions outside ImpactOfChange always pass; ImpactOfChange actions need a drill-down
            // action and a non-empty first table.
            if (actionInNewView.Group != "ImpactOfChange" || haveDrillDownAction && !isDataSetEmpty)
            {
                // The markup always goes to actionsHolder and also to the context holder when the
                // action depends on context, or to the common holder when NoContextMSpecified is
                // false.
                actionsHolder.InnerHtml += availableClientActionControls[actionInNewView.Command];
                if (UMPConfigurationManager.IsActionContextDependent(actionInNewView))
                    contextActionsHolder.InnerHtml += availableClientActionControls[actionInNewView.Command];
                else if (!actionInNewView.NoContextMSpecified)
                    commonActionsHolder.InnerHtml += availableClientActionControls[actionInNewView.Command];
            }
        }

        protected void BtnLicenseClose_Click(object sender, EventArgs e)
        {
            // Clearing IsLicenseBarEnabled makes ShouldShowLicenseBar return false from then on;
            // removing the class undoes the append made when the bar was shown.
            MainMaster.IsLicenseBarEnabled = false;
            DashboardHolder.Attributes["class"] = DashboardHolder.Attributes["class"].Replace(" dashboard-with-license-bar", "");
            LicenseBar.Visible = false;
        }
    }
}
