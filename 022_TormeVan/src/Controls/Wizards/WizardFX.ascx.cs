/*
 * Runs a configurable multi-step wizard inside a popup and saves the data from all of its steps at
 * the end. OnLoadImpl reads the wizard view from configuration and builds one hidden or visible
 * panel per step, each holding a step control from the view factory. Moving between steps goes
 * through the GotoStep postback: the leaving step stores its data to the shared container, and
 * StepNavigationMap works out which steps and buttons are enabled from the active index, the visit
 * history and optional flags. Finish validates the active step, saves every step through
 * SaveWizardChanges and raises RunActionAfterSaving, then may close the popup. OnPreRender pushes
 * the header, button enablement and button state to the hosting FramePage.
 */
using System;
using Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.CommonUI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TormeVan.Common;
using TormeVan.Factories;
using TormeVan.Base;

namespace TormeVan.Controls.Wizards
{
    public partial class WizardFX : SelrifenBaseWizardControl
    {
        /// <summary>
        /// Cached value of the "IdentifyName" view parameter; while it is empty the configuration
        /// is queried again on every access.
        /// </summary>
        private string _uniqWizardName = string.Empty;
        /// <summary>
        /// Step controls in ViewRef order, rebuilt on every OnLoadImpl; the list index equals each
        /// step's StepIndex and the numeric suffix of its panel ID. It is null until OnLoadImpl
        /// runs, which LeaveWizard and GenerateMap check for.
        /// </summary>
        private List<SelrifenBaseWizardStepPageControl> _steps;
        private NavigationButtonsSection _navigationButtonsSection = null;
        /// <summary>
        /// Navigation map cached for one active index; the StepNavigation property replaces it
        /// whenever ActiveStepIndex changes.
        /// </summary>
        private StepNavigationMap _stepNavigation;
        /// <summary>
        /// shows presence of necessary data in DataContainer for Main view
        /// </summary>
        private bool _containsDataForMainView = false;
        /// <summary>
        /// Wizard view shared by CurrentView, GenerateHeader, OnLoadImpl and
        /// StepNavigationMap.GenerateMap, each loading it lazily; the license-step removal in
        /// OnLoadImpl only happens if this field is still null when OnLoadImpl reaches it.
        /// </summary>
        private View view;
        /// <summary>
        /// Step names taken from "HiddenStep" parameters with "Step" appended; they are compared
        /// against ViewRef.Name, not ViewRef.ViewName.
        /// </summary>
        private List<String> stepsToHide = new List<String>();
        private bool _closeWizard = true;

        /// <summary>
        /// Raised by ProceedWithFinish after a successful save and before CloseWizard is read, so a
        /// handler can set CloseWizard to false to keep the popup open.
        /// </summary>
        public event EventHandler<RunActionAfterSavingEventArgs> RunActionAfterSaving;

        public Guid WindowGuid {
            get {
                // The text box is filled on the client by the startup script registered in
                // OnPreRender; an empty or malformed value makes the Guid constructor throw
                // FormatException.
                return new Guid(WindowGuidInput.Text);
            }
        }

        public NavigationButtonsSection NavigationButtonsSection {
            get {
                // Created once per control instance; the same object is serialized to JSON for the
                // client in RegisterNavigationButtonsState.
                if (_navigationButtonsSection == null) {
                    _navigationButtonsSection = new NavigationButtonsSection();
                }

                return _navigationButtonsSection;
            }
        }

        /// <summary>
        /// Initialized after given UniqWizardName
        /// </summary>
        public override string DataContainerKey
        {
            // Example: Command "Edit", an empty IdentifyName and ViewName "UserWizard" give
            // "Edit_UserWizard"; a non-empty IdentifyName replaces the view name.
            get { return string.Format("{0}_{1}", action.Command, string.IsNullOrEmpty(UniqWizardName) ? action.ViewName : UniqWizardName); }
        }

        /// <summary>
        /// Defines whether or not the wizard close in consequence of successful save performed, that, by default, represents the wiz refreshing and subview navigation controller resetting. The latter, in turn, clears the whole navigation history and sets it to initial position as it ever was being open
        /// </summary>
        public bool SkipViewResetting {
            get {
                // Missing "ReloadView" gives false, "false" gives true and "true" gives false; any
                // other text makes bool.Parse throw FormatException.
                var value = GetActionParameterByName("ReloadView");
                return !string.IsNullOrEmpty(value) && !bool.Parse(value);
            }
        }

        /// <summary>
        /// Defines whether or not the popup window will be closed after clicking Cancel button. By default, the value is Code-behind dependent that comes from the XML config itself as a view parameter
        /// </summary>
        public bool ShowConfirmMessageByClosing {
            get {
                return NavigationButtonsSection.ConfirmMessage == string.Empty;
            }
            set {
                // Passing true puts the cancel confirmation text into the button section, and
                // passing false clears it.
                NavigationButtonsSection.ConfirmMessage = value ? Texts.Wizard_Cancel_Confirmation : string.Empty;
            }
        }

        /// <summary>
        /// Reflects the confirmation message, that is being shown to the user when clicking the Finish wiz button. If empty-single string assigned, the message confirmation by clicking Finish hit will be cancelled
        /// </summary>
        public String FinishConfirmationMessage { get; set; }

        /// <summary>
        /// Gets of sets wether or not the 'Custom, selrifen-themed-customized general client alert message popup' was invoked and processed whenever the Finish hit/apply action was/has performed
        /// </summary>
        public Boolean Confirmed { get; set; }

        /// <summary>
        /// The datapanel, which contains the wizard opening view and should be updated afterwards. Normaly it is set when user clicks any action button which should refresh some subview
        /// </summary>
        public String ReloadedUpdatePanelID { get; set; }

        /// <summary>
        /// Gets or sets whether the wizard will be automatically closed after Finish action, denotated as Finish, Save, Test, Restore, Move, Enable/Disable etc.
        /// </summary>
        public bool CloseWizard {
            get { return _closeWizard; }
            set { _closeWizard = value; }
        }

        private string UniqWizardName {
            get
            {
                // An empty parameter value is not cached, so the configuration lookup repeats on
                // each call.
                if (string.IsNullOrEmpty(_uniqWizardName)) {
                    _uniqWizardName = UMPConfigurationManager.GetViewParameterByParameterName
                        (action, "IdentifyName", UserConfig.Current.Configuration);
                }
                return _uniqWizardName;
            }
        }

        private string _finishButtonText = string.Empty;
        private string FinishButtonText
        {
            get
            {
                // Same lazy lookup as UniqWizardName, for the "FinishButtonText" view parameter
                // read by InitializeButtons.
                if (string.IsNullOrEmpty(_finishButtonText)) {
                    _finishButtonText = UMPConfigurationManager.GetViewParameterByParameterName
                        (action, "FinishButtonText", UserConfig.Current.Configuration);
                }
                return _finishButtonText;
            }
        }


        private StepNavigationMap StepNavigation
        {
            get
            {
                // The map is a snapshot for one active index, so it is rebuilt after navigation;
                // the hidden field is synced at the same time so the client sees the current step.
                if (_stepNavigation == null || _stepNavigation.ActiveStepIndex != ActiveStepIndex) {
                    _stepNavigation = new StepNavigationMap(this);
                    hdnActiveStep.Value = ActiveStepIndex.ToString();
                }
                return _stepNavigation;
            }
        }

        public SelrifenBaseWizardStepPageControl ActiveStepControl
        {
            get; set;
        }

        /// <summary>
        /// Count of all ViewRef entries, hidden steps included; it bounds the targets accepted by
        /// GotoStep and GetStepToGo.
        /// </summary>
        private int WizardStepsCount
        {
            get; set;
        }

        private bool NavigationPaneVisible
        {
            get; set;
        }

        private View ActiveStepView
        {
            get; set;
        }


        /// <summary>
        /// Set by GenerateHeader from the navigation map and sent to the page in OnPreRender;
        /// SetFinishEnable can override it in between.
        /// </summary>
        public bool FinishEnable
        {
            get; set;
        }
        private bool NextEnable
        {
            get; set;
        }
        private bool PreviousEnable
        {
            get; set;
        }
        private bool CancelEnable
        {
            get; set;
        }

        /// <summary>
        /// HTML of the step navigation list built by GenerateHeader and handed to the page as
        /// PopupSteps.
        /// </summary>
        public string StepsHeader
        {
            get; set;
        }
        public string WizardHeader
        {
            get; set;
        }

        protected View CurrentView
        {
            // Shares the view field with the rest of the control, so a view set here is also the
            // one used to build steps and the navigation map.
            get
            {
                if (view == null)
                {
                    view = UMPConfigurationManager.GetViewByName(action.ViewName, aUMPConfig);
                }

                return view;
            }
            set { view = value; }
        }

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public WizardFX()
            : base()
        {
        }
        #endregion


        #region Event handlers
        protected override void OnInit(EventArgs e)
        {
            // Button handlers are attached during Init so they exist before ASP.NET dispatches
            // postback events.
            base.OnInit(e);

            wibtnCancel.Click += wibtnCancel_Click;
            wibtnFinish.Click += wibtnFinish_Click;
            wibtnGotoStep.Click += wibtnGotoStep_Click;
        }
        protected void wibtnGotoStep_Click(object sender, EventArgs e)
        {
            // Returns -1 when there is no usable target; the range check below also drops it.
            int ToGo = StepNavigation.GetStepToGo();
            if (ToGo<0 || ToGo>(WizardStepsCount-1))
                return;
            // Only forward moves validate the leaving step; moving back keeps unvalidated input.
            if (ToGo > ActiveStepIndex)
            {
                // if forward navigation - data validation 
                if (!ActiveStepControl.ValidateValues())
                    return;
            }
            // Data is stored before ActiveStepIndex changes, so it is saved under the step being
            // left.
            ActiveStepControl.UpdateItemsSelection();
            ActiveStepControl.StoreDataToContainer();
            // The visit history lets GenerateMap enable later steps and Finish once a step has
            // been visited.
            if (!NavigationActivity.Contains(ActiveStepIndex))
            {
                NavigationActivity.Add(ActiveStepIndex);
            }
            ActiveStepIndex = ToGo;
            hdnActiveStep.Value = ToGo.ToString();

            // The old step is deactivated before the reference is switched to the new one.
            ActiveStepControl.IsActive = false;
            // Guards against an index beyond the built step list; if it fails, ActiveStepControl
            // keeps pointing at the old, now inactive step.
            if (_steps.Count > ActiveStepIndex)
            {
                ActiveStepControl = _steps[ActiveStepIndex];
                ActiveStepControl.IsActive = true;
            }
            // GenerateHeader sees the new index, so the StepNavigation property rebuilds the map
            // before the header and buttons are recomputed.
            GenerateHeader();
            SetActivePanel();
        }

        /// <summary>
        /// Performs data save from wizard steps according to current data-save model
        /// This method will be called from wizard steps after calling ValidateValues in 'append' to them
        /// </summary>
        public object SaveData()
        {
            // Every step stores its data, not only the active one, so steps that were never
            // revisited still reach the container.
            foreach (var step in _steps) {
                ((SelrifenBaseWizardStepPageControl)step).StoreDataToContainer();
            }
            
            // The change flag is reset before the save call.
            IsDataContainerChanged = false;
            // The returned object is passed unchanged to RunActionAfterSaving handlers as
            // SavedObject.
            return CommonUI.SaveChanges.SaveWizardChanges(this.UniqWizardName, this.TypeWizardControl, this.DataContainer);
        }



        /// <summary>
        /// Simplified OOP like method for updating the header label on .ascx
        /// </summary>
        /// <param name="headerHTML">
        /// Expected to reflect simple HTML (or mini-HTML), that is compatible by style with markup, contained in lblActiveSte control markup
        /// </param>
        public void SetHeader(string headerHTML) {
            lblActiveStep.Text = headerHTML;
            // Whitespace-only text counts as empty; OnPreRender applies the same rule again before
            // rendering.
            if (lblActiveStep.Text.Trim().Length > 0)
            {
                lblActiveStep.Attributes.Add("style", "background-color:#f5cc7c");
            }
            else
            {
                lblActiveStep.Attributes.Remove("style");
            }
        }

        protected void wibtnFinish_Click(object sender, EventArgs e)
        {
            // Reset on every Finish click.
            Confirmed = false;
            // Only the active step is validated here; other steps were validated when they were
            // left going forward, or not at all.
            if (!ActiveStepControl.ValidateValues()) {  return; }

            ActiveStepControl.UpdateItemsSelection();
            ProceedWithFinish();

        }

        protected void ProceedWithFinish() {
            // With the default view reset, the current action for this window is recorded so the
            // caller can resume it after the wizard.
            if (!SkipViewResetting) {
                SessionContainer.ReturnFromWizard = UserConfig.Current.CurrentAction[((FramePage)this.Page).WindowGuid];
            }

            // Clears any error left from an earlier failed save attempt.
            lblSaveErrorMessage.Text = string.Empty;
            lblSaveErrorMessage.Visible = false;
            object savedObject;
            // Only ApplicationException is shown to the user; the popup stays open and the event
            // is not raised. Other exceptions propagate.
            try {
                savedObject = SaveData();
            } catch (ApplicationException ex) {
                lblSaveErrorMessage.Text = ex.Message;
                lblSaveErrorMessage.Visible = true;
                return;
            }

            // close modal window after save
            string sJScriptOpenWindow = string.Format("window.parent.ClosePopupDialog({0}, {1});", "false", "true");
            // The close script is registered after the RunActionAfterSaving handlers run, and
            // only when CloseWizard is true.

            RunActionAfterSavingEventArgs eventArgs = new RunActionAfterSavingEventArgs();
            eventArgs.SavedObject = savedObject;

            //chech event handler
            if (RunActionAfterSaving != null) {
                // Handlers run before the close script is registered and before CloseWizard is
                // read.
                RunActionAfterSaving(this, eventArgs);
            }
            if (CloseWizard)
            {
                // The close script and LeaveWizard only run when CloseWizard is still true after
                // the handlers.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "CloseWindow", sJScriptOpenWindow, true);
                LeaveWizard();
            }

            FramePage page = this.Page as FramePage;
            if (page != null)
            {
                if (CloseWizard)
                {
                    // With SkipViewResetting the popup is just closed; otherwise the opener view
                    // is reset and the panel named by ReloadedUpdatePanelID is reloaded.
                    if (SkipViewResetting)
                    {
                        page.RegisterCloseWindowClientReference(true);
                    }
                    else
                    {
                        page.RegisterResetViewClientReference(ReloadedUpdatePanelID);
                    }
                }
            }
        }

        protected void wibtnCancel_Click(object sender, EventArgs e) {
            // Cancel skips validation and saving; it clears wizard data and closes the window with
            // false, where a successful Finish with SkipViewResetting passes true.
            LeaveWizard();

            if (Page is FramePage) {
                (Page as FramePage).RegisterCloseWindowClientReference(false);
            }
        }

        /// <summary>
        /// Attached in OnLoadImpl only to the active step, so only that step is initialized on
        /// load.
        /// </summary>
        protected void ActiveStepControl_Load(object sender, EventArgs e)
        {
            if (ActiveStepControl != null)
            {
                ActiveStepControl.IsActive = true;

                ActiveStepControl.InitializeData();
            }
        }
        #endregion


        #region Methods
        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);


            // The whole navigation chrome lives on the hosting FramePage; on other pages none of
            // this state is pushed.
            if (Page is FramePage) {
                (Page as FramePage).PopupSteps = this.StepsHeader;
                (Page as FramePage).PopupHeader = this.WizardHeader;

                (Page as FramePage).SetWizardButtonsEnablity(NextEnable, PreviousEnable, FinishEnable, CancelEnable);
                (Page as FramePage).PopupStepsVisible = NavigationPaneVisible.ToString().ToLower();

                // The four wizard buttons are shown or hidden together, following the button
                // section's Visible flag.
                if (!this.NavigationButtonsSection.Visible)
                {
                    (Page as FramePage).SetWizardButtonsVisibility(false, false, false, false);
                }
                else
                {
                    (Page as FramePage).SetWizardButtonsVisibility(true, true, true, true);
                }

                this.RegisterNavigationButtonsState();

                if (lblActiveStep.Text.Trim().Length>0)
                {
                    lblActiveStep.Attributes.Add("style", "background-color:#f5cc7c");
                }
                else
                {
                    lblActiveStep.Attributes.Remove("style");
                }
            }

            // Copies the client-side window GUID into the text box on each render so WindowGuid
            // can read it on the next postback.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "WizardFXWindowGuid", "$('#" + WindowGuidInput.ClientID + "').val($.xhrPool.windowGuid);", true);
        }

        private void RegisterNavigationButtonsState() {
            // The button section is sent as JSON: as a data item during async postbacks, otherwise
            // as a startup script.
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            NavigationButtonsSection.ConfirmMessage.Replace("\"", "\\\"");

            string navigationButtonsStateJSONString = serializer.Serialize(NavigationButtonsSection);

            var curScriptManager = ScriptManager.GetCurrent(this.Page);

            // During an UpdatePanel postback, startup scripts in the page's ClientScript are not
            // delivered, so the state travels as a data item keyed by the page.
            if (curScriptManager != null && curScriptManager.IsInAsyncPostBack) {
                curScriptManager.RegisterDataItem(this.Page as FramePage, navigationButtonsStateJSONString);
            } else {
                // The key "navigationButtons" limits the script to one registration per request;
                // the JSON is placed inside a single-quoted JavaScript string.
                if (!this.Page.ClientScript.IsStartupScriptRegistered(this.GetType(), "navigationButtons")) {
                    string script = string.Format("window.parent.SelrifenJS.NavigationButtons.LoadState(Sys.Serialization.JavaScriptSerializer.deserialize('{0}'));", navigationButtonsStateJSONString);
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "navigationButtons", script, true);
                }
            }
        }

        public override void LeaveWizard() {
            base.LeaveWizard();

            // The buffer is kept only when _containsDataForMainView is true.
            if (!_containsDataForMainView) {
                ClearBuffer();
            }

            if (_steps != null) {
                // Each step clears its own container data; when the steps were never built, an
                // alert is shown instead.
                _steps.ForEach(step => step.ClearDataContainer());
            } else {
                ScriptManager.RegisterStartupScript(this, GetType(), "emptywizardalert", string.Format("alert('{0}');", "Warning: Wizard steps not yet implemented."), true);
            }
        }

        /// <summary>
        /// Header needs to be generated after init action because it may depend on the steps load.
        /// </summary>
        private void GenerateHeader()
        {
            if (view == null)
            {
                view = UMPConfigurationManager.GetViewByName(action.ViewName, aUMPConfig);

            }
            var Items = new WizardNavControl();
            // Counts hidden steps too, so indexes in the header match panel and step indexes.
            WizardStepsCount = view.Views.ViewRef.Length;

            for (int i = 0; i < view.Views.ViewRef.Length; ++i)
            {
                ViewRef tmpViewRef = view.Views.ViewRef[i];
                // Hidden steps are left out of the header but keep their index i, so later steps
                // keep their numbers.
                if (stepsToHide.Contains(tmpViewRef.Name))
                    continue; //skipping wizard step 
                View tmpView = UMPConfigurationManager.GetViewByName(tmpViewRef.ViewName, aUMPConfig);

                WizardNavItemControl WNav = new WizardNavItemControl();
                if (tmpView.Params != null)
                {
                    foreach (var VarParam in tmpView.Params)
                    {
                        // Every "StepIcon" parameter is read, so if there are several the last one
                        // wins.
                        if (VarParam.Name == "StepIcon")
                            WNav.Icon = VarParam.Value;                        
                    }
                }

                WNav.Name = tmpViewRef.Title;
                // The active item gets no client action; step 2, for example, gets GoToStep("2").
                WNav.ClientAction = (i == ActiveStepIndex) ? string.Empty : string.Format("GoToStep(\"{0}\")", i);
                // Reads StepNavigation, which is rebuilt here if the active index has changed.
                WNav.Enabled = StepNavigation.StepIsEnabled(i);
                if (i == ActiveStepIndex)
                {
                    WNav.Selected = true;
                }
                Items.Items.Add(WNav);
                if (i == ActiveStepIndex)
                {
                    // The label shows the active step's title, so SetHeader output is replaced
                    // each time the header is regenerated.
                    lblActiveStep.Text = tmpViewRef.Title;
                }
            }
            StepsHeader = Items.GetHtmlString();
            WizardHeader = view.Title;
            // Button enablement comes from the same map used for the step items.
            PreviousEnable = StepNavigation.PreviousIsEnabled;
            NextEnable = StepNavigation.NextIsEnabled;
            FinishEnable = StepNavigation.FinisIsEnabled;

        }

        private void SetActivePanel()
        {
            // Panels are matched to steps by the index in their "step_N" ID; for example "step_3"
            // splits into "step" and "3", giving index 3.
            foreach (Control control in tdMain.Controls)
            {
                if (control is Panel)
                {
                    string[] idDetails = (control as Panel).ID.Split('_');
                    // An ID without exactly one underscore ends the whole loop, so panels after it
                    // are not updated.
                    if (idDetails.Length != 2) { return; }
                    int index = int.Parse(idDetails[1]);

                    (control as Panel).CssClass = index == ActiveStepIndex ? "Visible" : "Unvisible";
                }
            }
        }

        protected override void OnLoadImpl()
        {
            base.OnLoadImpl();

            // The step list and panels are rebuilt on every load, because dynamically added
            // controls must be recreated on each request.
            _steps = new List<SelrifenBaseWizardStepPageControl>();
            
            if (view == null)
            {
                view = UMPConfigurationManager.GetViewByName(action.ViewName, aUMPConfig);

                // In this one view with the feature switch on, the LicensesEditorStep entry is
                // removed before any steps are built, so it never gets an index.
                if (action.ViewName == "EditGeneralSettingsWizard" && FeatureSwitchHelper.IsTopRightMenuEnabled) {
                    ViewRef licenseStepViewRef = view.Views.ViewRef.FirstOrDefault(it => it.ViewName == "LicensesEditorStep");
                    if (licenseStepViewRef != null) {
                        // Removal uses reference equality, so only the entry found above is
                        // dropped, even if another entry has equal field values.
                        view.Views.ViewRef = view.Views.ViewRef.Where((source, idx) => (object)source != (object)licenseStepViewRef).ToArray();
                    }
                }
            }

            // Defaults that view parameters below may override.
            NavigationPaneVisible = true;
            CancelEnable = true;
            if (view.Params != null)
            {
                foreach (var iparam in view.Params)
                {
                    string paramValue = iparam.Value;
                    switch (iparam.Name)
                    {
                        case "NavigationPaneVisible":
                            bool CurrentNavigationPaneVisible;
                            // A value that does not parse as a boolean leaves the pane visible.
                            if (bool.TryParse(paramValue, out CurrentNavigationPaneVisible))
                            {
                                NavigationPaneVisible = CurrentNavigationPaneVisible;
                            }
                            break;
                        case "ShowConfirmMessageByClosing":
                            // Case-insensitive: any value other than "true" turns the confirmation
                            // off.
                            if (paramValue.ToLower() == "true") {
                                ShowConfirmMessageByClosing = true;
                            } else {
                                ShowConfirmMessageByClosing = false;
                            }
                            break;
                        case "HiddenStep":
                            // For example, the value "Licenses" hides the step whose ViewRef.Name
                            // is "LicensesStep".
                            stepsToHide.Add(iparam.Value + "Step");
                            break;
                    }
                }
            }
            WizardStepsCount = view.Views.ViewRef.Length;
            // generating steps
            for (int i = 0; i < view.Views.ViewRef.Length; ++i) {
                View tmpView = UMPConfigurationManager.GetViewByName(view.Views.ViewRef[i].ViewName, aUMPConfig);
                // The view of the active step is kept for the rest of the control.
                if (i == ActiveStepIndex) {
                    ActiveStepView = tmpView;
                }

                // The ID "step_i" is the format SetActivePanel parses, and the CSS class decides
                // which panel is visible.
                Panel stepPanel = new Panel() {
                    ID = string.Format("step_{0}", i),
                    CssClass = i == ActiveStepIndex ? "Visible" : "Unvisible"
                };
                // The factory result is cast directly. A view that does not produce a
                // SelrifenBaseWizardStepPageControl throws InvalidCastException here, before the
                // null check.
                SelrifenBaseWizardStepPageControl stepControl = (SelrifenBaseWizardStepPageControl)SelrifenFactoriesHolder.Holder.ViewFactory.CreateInstance((FramePage)this.Page, tmpView);

                // Reached only when the factory returns null; the exception stops the page load.
                if (stepControl == null) {
                    throw new Exception("WizardFX.OnLoadImpl() - ctrl is null");
                }
                // Gives the step a back reference to the wizard and its index, used for saving and
                // navigation.
                stepControl.WizardReference = this;
                stepControl.StepIndex = i;
                stepPanel.Controls.Add(stepControl);
                _steps.Add(stepControl);

                if (i == ActiveStepIndex) {
                    ActiveStepControl = stepControl;
                    // Only the active step gets the Load handler that marks it active and
                    // initializes its data.
                    ActiveStepControl.Load += ActiveStepControl_Load;
                }

                tdMain.Controls.Add(stepPanel);
            }
            // The header is built after the steps because the navigation map reads _steps and
            // ActiveStepControl.
            GenerateHeader();
            InitializeButtons();
        }

        private void InitializeButtons() {
            // The Finish button keeps its default text unless the view configures one.
            if (!string.IsNullOrEmpty(FinishButtonText)) {
                NavigationButtonsSection.FinishButton.Text = FinishButtonText;
            }
        }

        public override void RestoreValues()
        {
            // Keeps the hidden field in step with the server-side index before each step restores
            // its data.
            hdnActiveStep.Value = ActiveStepIndex.ToString();

            // invoking RestoreValues for each step
            foreach (var step in _steps) {
                step.RestoreDataFromContainer();
            }
        }               

        public void SetFinishEnable(bool enable)
        {
            FinishEnable = enable;
        }

        protected override void SetDefaultValues() {
            // Only the active step receives default values.
            ActiveStepControl.SetDefaultValues();
        }
        #endregion


        #region Helper classes

        /// <summary>
        /// Works out, for one active index, which steps can be reached and whether Previous, Next
        /// and Finish are enabled.
        /// </summary>
        protected class StepNavigationMap
        {
            protected WizardFX wizard;
            public int ActiveStepIndex { get; protected set; }
            /// <summary>
            /// Keys are step indexes, hidden steps included; the value tells whether the step can
            /// be navigated to.
            /// </summary>
            public Dictionary<int, bool> AvailableSteps { get; protected set; }
            public bool FinisIsEnabled { get; protected set; }
            public bool NextIsEnabled { get; protected set; }
            public bool PreviousIsEnabled { get; protected set; }

            public bool StepIsAvailable(int stepIndex)
            {
                return AvailableSteps.ContainsKey(stepIndex);
            }

            public bool StepIsEnabled(int stepIndex)
            {
                return StepIsAvailable(stepIndex) && AvailableSteps[stepIndex];
            }

            /// <summary>
            /// This method gets the number of step, to navigate to
            /// </summary>
            /// <returns>
            /// Returns -1 if there is nothing to goto
            /// </returns>
            public int GetStepToGo()
            {
                // Reads the requested index from hdnGotoStep; Int32.Parse throws on non-numeric
                // text.
                int navigateToStep = -1;
                if (wizard != null)
                {
                    if (!String.IsNullOrEmpty(wizard.hdnGotoStep.Value))
                    {
                        navigateToStep = Int32.Parse(wizard.hdnGotoStep.Value);
                        if (navigateToStep == ActiveStepIndex)
                        {
                            return navigateToStep;
                        }
                        // A disabled target is skipped by moving further in the same direction.
                        // For example, active 0, target 2 disabled, 3 enabled gives 3; running
                        // past either end gives -1 or WizardStepsCount, and both end up as -1.
                        int increment = navigateToStep < ActiveStepIndex ? -1 : 1;
                        while (navigateToStep >= 0 && wizard.WizardStepsCount> navigateToStep && !StepIsEnabled(navigateToStep))
                        {
                            navigateToStep += increment;
                        }
                    }
                }
                if (wizard.WizardStepsCount > navigateToStep)
                {
                    return navigateToStep;
                }

                return -1;
            }


            public StepNavigationMap(WizardFX wizardControl)
            {
                wizard = wizardControl;
                ActiveStepIndex = wizard.ActiveStepIndex;
                AvailableSteps = new Dictionary<int, bool>();
                // The map is filled when it is constructed; the instance does not change
                // afterwards.
                GenerateMap();
            }

            protected void GenerateMap() {
                // Finish starts enabled and is switched off by any later required step; Next and
                // Previous turn on if any later or earlier step is enabled.
                FinisIsEnabled = true;
                NextIsEnabled = PreviousIsEnabled = false;
                bool Current = true;
                bool PrevAltogether = true;
                if (wizard.view == null) {
                    wizard.view = UMPConfigurationManager.GetViewByName(wizard.action.ViewName, wizard.aUMPConfig);
                }

                for (int i = 0; i < wizard.view.Views.ViewRef.Length; ++i) {
                    // A step implementing IStepNavigationAbilities decides its own availability;
                    // otherwise the chain rule below is used.
                    IStepNavigationAbilities WizardStep = wizard._steps != null
                        && wizard._steps.Count> i
                        && wizard._steps[i] is IStepNavigationAbilities
                        ? (IStepNavigationAbilities)wizard._steps[i] : null;

                    ViewRef CurrentViewRef = wizard.view.Views.ViewRef[i];
                    bool WasNavigatedTo = wizard.NavigationActivity.Contains(i);

                    // Trace with active 1, four steps, none optional or visited: steps 0 to 2 are
                    // enabled, and step 3 is not, because step 2 is ahead of the active step and
                    // neither optional nor visited.
                    Current = WizardStep != null ? WizardStep.StepIsEnabled(wizard.ActiveStepControl) : Current & PrevAltogether;

                    // A step passes availability on to the next one if it is at or before the
                    // active step, optional, or was visited.
                    PrevAltogether = (i <= ActiveStepIndex || CurrentViewRef.Optional) | WasNavigatedTo;
                    AvailableSteps.Add(i, Current);
                    if (ActiveStepIndex < i)
                    {
                        // Finish stays enabled only if every step after the active one is optional
                        // or was visited.
                        FinisIsEnabled = (CurrentViewRef.Optional || WasNavigatedTo) && FinisIsEnabled;
                        NextIsEnabled = Current || NextIsEnabled;
                    }
                    else if (ActiveStepIndex > i && !wizard.stepsToHide.Contains(CurrentViewRef.Name))
                    {
                        // Hidden earlier steps do not turn on Previous.
                        PreviousIsEnabled = Current || PreviousIsEnabled;
                    }
                }
                // An active step implementing the interface overrides the Finish result worked out
                // above.
                if ((wizard.ActiveStepControl as IStepNavigationAbilities) != null)
                    FinisIsEnabled = ((wizard.ActiveStepControl as IStepNavigationAbilities).FinishIsEnabled());
            }
        }

        #endregion

    #region OOP
        /// <summary>
        /// Reloads the UI metadata and licenses from the client, replaces the current user
        /// configuration and asks the session to redirect to general settings.
        /// </summary>
        public static void RefreshView(SelrifenBaseWizardStepPageControl currentControl) {
            try {
                string configString = ClientExecutorHolder.Holder.Client.GetUIXMLMetadata();
                global::Entities.License[] licenses = ClientExecutorHolder.Holder.Client.GetProductLicenses();

                UMPConfig umpConfig = UMPConfigurationManager.DeserializeUMPConfig(configString, licenses, currentControl.Session, currentControl.Request);

                UserConfig.Current.Configuration = umpConfig;

                if (currentControl.Session != null) {
                    currentControl.Session["ForceRedirect"] = "#&&TargetView=AdminGeneralSettings";
                }
            } catch (Exception wex) {
                // Any failure, including in deserialization, is rethrown wrapped, with the
                // original exception as inner exception.
                throw new Exception("Unable to update current session!", wex);
            }
        }
        #endregion OOP
    }

    #region Additional helper classes
    /// <summary>
    /// The event args class for RunActionAfterSaving wizard event. Contains the result returned by saving the wizard data
    /// </summary>
    public class RunActionAfterSavingEventArgs : EventArgs {
        private object m_savedObject;
        /// <summary>
        /// Holds the object returned by SaveData so RunActionAfterSaving handlers can use the saved
        /// result.
        /// </summary>
        public object SavedObject {
            get { return m_savedObject; }
            set { m_savedObject = value; }
        }
    }
    #endregion
}
