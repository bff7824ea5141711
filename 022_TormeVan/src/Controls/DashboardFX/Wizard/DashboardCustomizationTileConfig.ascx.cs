/*
 * One wizard step configures a single dashboard tile: the user picks a report type, then one of
 * that type's saved reports, and edits criteria in a DSCWizardCriteriaHolder. All steps share one
 * DashboardSettings object from the base class, and this step reads and writes only the
 * TilesSettings entry at its TileIndex. LoadData runs when the step is activated, filling the type
 * list once and the criteria controls every time. StoreDataToContainer copies the current choices
 * back into the shared settings, and changing the type reloads the saved-report list for the new
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaFX;
using TormeVan.Controls.Wizards;

namespace TormeVan.Controls.DashboardFX.Wizard
{
    public class DashboardCustomizationTileConfig : DashboardCustomizationWizardStepPageControl, IStepNavigationAbilities
    {
        /// <summary>
        /// Client script that links the two drop-down lists by their client IDs; OnInit registers
        /// it once per control, keyed by ClientID.
        /// </summary>
        protected const string wddRelationTemplate = "DashboardCustomization_AddWDDRelations('{0}', '{1}');";
        protected const string vdResetTemplate = "DashboardCustomization_ResetValidators('{0}', '{1}', '{2}', {3});";

        #region Controls

        protected Label lbReportType;
        protected DropDownList wddReportTypes;
        protected RequiredFieldValidator vReportType;

        protected HtmlGenericControl RadioButtonsPanel;

        protected Label SelectReport;
        protected DropDownList wddSavedReports;
        protected RequiredFieldValidator vSavedReports;

        protected Panel accessPanel;
        protected RadioButtonList accessibility;

        protected Label ErrorText;
        protected SavedReportNameValidator vReportExist;

        protected HtmlGenericControl CreatePanel;

        protected DSCWizardCriteriaHolder CriteriaHolder;

        #endregion

        #region Properties

        /// <summary>
        /// Steps are one-based and tiles zero-based, so step 1 edits tile 0 and step 3 edits tile
        /// 2.
        /// </summary>
        public int TileIndex
        {
            get { return StepIndex - 1; }
        }

        /// <summary>
        /// Null until this tile has an entry in the shared settings, either from the existing
        /// dashboard view or from an earlier StoreDataToContainer.
        /// </summary>
        protected TileSettings CurrentTileSettings
        {
            get
            {
                if (Settings.TilesSettings.ContainsKey(TileIndex))
                    return Settings.TilesSettings[TileIndex];
                return null;
            }
        }

        /// <summary>
        /// Relies on the drop-down holding one item per DerivedReportTypesList entry in the same
        /// order, as LoadDataToWDDReportTypes adds them; the count check returns null if the two
        /// differ in length.
        /// </summary>
        public Report SelectedReportType
        {
            get
            {
                if (wddReportTypes.SelectedIndex != -1 &&
                    Settings.DerivedReportTypesList.Count  > wddReportTypes.SelectedIndex)
                    return Settings.DerivedReportTypesList[wddReportTypes.SelectedIndex];

                return null;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Hands the name validator the shared settings, this tile's index and the access list
        /// before any event handler runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            
            vReportExist.Settings = Settings;
            vReportExist.TileIndex = TileIndex;
            vReportExist.Accessibility = accessibility;

            ScriptManager.RegisterStartupScript(this, this.GetType(), this.ClientID, 
                string.Format(wddRelationTemplate, wddReportTypes.ClientID, wddSavedReports.ClientID), true);

            wddReportTypes.SelectedIndexChanged += new EventHandler(wddReportTypes_SelectedIndexChanged);

            // The access list depends on the user's most privileged role: administrators see
            // Everyone (3), Operators (1), Administrators (0) and Only me (-1); operators see all
            // but Administrators; anyone else sees only Only me.
            ERole role = ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser();
            bool isAdministrator = role == ERole.Administrator;
            bool isOperator = role == ERole.Operator;

            //Check for administrators and operators
            if (isAdministrator || isOperator)
            {
                accessibility.Items.Add(new ListItem("Everyone", "3"));
                accessibility.Items.Add(new ListItem("Operators", "1"));
            }
            //Check for administrators
            if (isAdministrator)
            {
                accessibility.Items.Add(new ListItem("Administrators", "0"));
            }

            accessibility.Items.Add(new ListItem("Only me", "-1"));
            // The first item is preselected, which is Everyone for administrators and operators
            // and Only me for other users.
            accessibility.Items[0].Selected = true;
        }

        private void tbReportName_TextChanged(object sender, EventArgs e)
        {
            StoreDataToContainer();
        }

        /// <summary>
        /// A cleared selection passes Guid.Empty, which yields an empty saved-report list.
        /// </summary>
        private void wddReportTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadDataToWDDSavedReports(this.SelectedReportType != null ? this.SelectedReportType.GUID : Guid.Empty);
        }
        #endregion

        #region ISelrifenBaseWizardStepPage Members

        protected override void OnStepActivated()
        {
            LoadData();
        }

        protected override void OnStepDeactivated()
        {
        }

        public override bool ValidateValues()
        {
            return base.ValidateValues() && Page.IsValid;
        }

        public override void StoreDataToContainer()
        {
            // Nothing is stored while the step is inactive or no report type with a value is
            // selected, so an untouched step leaves any existing entry in place.
            if (IsActive &&
                wddReportTypes.SelectedItem != null && !string.IsNullOrEmpty(wddReportTypes.SelectedItem.Value))
            {
                // A fresh TileSettings replaces the whole entry, so CreateNew, ReportName and
                // AccessSettings of an earlier entry fall back to false, null and 0.
                TileSettings tileSettings = new TileSettings();
                tileSettings.DerivedReportTypeGUID = new Guid(wddReportTypes.SelectedItem.Value);

                // With an empty saved-report list SelectedItem is null and Guid.Empty is stored.
                tileSettings.SavedReportGUID = wddSavedReports.SelectedItem != null ?
                    new Guid(wddSavedReports.SelectedItem.Value) : Guid.Empty;
                tileSettings.Criteria = CriteriaHolder.CollectCriteria();

                if (Settings.TilesSettings.ContainsKey(TileIndex))
                {
                    Settings.TilesSettings[TileIndex] = tileSettings;
                }
                else
                {
                    Settings.TilesSettings.Add(TileIndex, tileSettings);
                }
            }
        }
        #endregion

        #region Data Handlers

        protected void LoadData()
        {
            // The type and saved-report lists are filled only on the first activation; criteria
            // controls are rebuilt on each activation.
            if (IsFirstActivation)
            {
                //first of all need to update WDDReportTypes
                LoadDataToWDDReportTypes();

                if (wddReportTypes.Items.Count > 0)
                {
                    int index = -1;
                    // The tile's stored report type is preselected when present; FindIndex gives
                    // -1 when that type is not in the list, and the selection then falls back to
                    // the first type.
                    if (CurrentTileSettings != null && CurrentTileSettings.DerivedReportTypeGUID != Guid.Empty)
                    {
                        index = Settings.DerivedReportTypesList.
                            FindIndex(report => report.GUID.Equals(CurrentTileSettings.DerivedReportTypeGUID));
                    }

                    wddReportTypes.SelectedIndex = index == -1 ? 0 : index;//if there is some tileSet get wddSaved report for this report
                    LoadDataToWDDSavedReports(new Guid(wddReportTypes.SelectedItem.Value));
                }
            }
            LoadCriteriaControls();
        }

        protected void LoadDataToWDDReportTypes()
        {
            if (Settings.DerivedReportTypesList == null)
                return;

            foreach (Report reportType in Settings.DerivedReportTypesList)
            {
                // Single throws unless the metadata holds exactly one ReportTitle element, and
                // Attribute("Title") must exist; the GUID string stored as the item value is
                // parsed back with new Guid in LoadData and StoreDataToContainer.
                string reportTitle = XDocument.Parse(reportType.SharedMetadataXml).Descendants("ReportTitle").Single().
                                     Attribute("Title").Value;

                string value = reportType.GUID.ToString();

                wddReportTypes.Items.Add(new ListItem(reportTitle, value));
            }
        }

        protected void LoadDataToWDDSavedReports(Guid reportTypeGUID)
        {
            // Guid.Empty skips the service call and binds an empty list.
            SavedReportRaw[] savedReports = reportTypeGUID != Guid.Empty ?
                ClientExecutorHolder.Holder.Client.GetSavedReportsByTypeGUID(reportTypeGUID) : null;

            if (savedReports != null && savedReports.Length > 0)
            {
                Dictionary<Guid, string> reportsMap = new Dictionary<Guid, string>();

                int defaultReportIndex = -1;
                for (int loop = 0; loop < savedReports.Length; loop++)
                {
                    
                    SavedReportRaw report = savedReports[loop];

                    string marker;
                    if (report.is_global_default && report.is_private_default)
                        marker = Resources.Texts.Wizard_DashboardCustomization_PrivateAndGlobalDefaulReportMarker;
                    else if (report.is_private_default)
                        marker = Resources.Texts.Wizard_DashboardCustomization_PrivateDefaulReportMarker;
                    else if (report.is_global_default)
                        marker = Resources.Texts.Wizard_DashboardCustomization_GlobalDefaulReportMarker;
                    else
                        marker = string.Empty;


                    reportsMap.Add(report.savedreport_guid, report.savedreport_name + marker);
                    // Selection rule: the tile's own saved report wins wherever it appears;
                    // otherwise the first private or global default; otherwise item 0. For example
                    // [plain, global default, tile's report] gives index 2, and [plain, global
                    // default] gives index 1.
                    if (CurrentTileSettings != null && CurrentTileSettings.SavedReportGUID != Guid.Empty &&
                        report.savedreport_guid.Equals(CurrentTileSettings.SavedReportGUID))
                    {
                        //remember index of current tile setting
                        defaultReportIndex = loop;
                        continue;
                    }
                    //try to get default report if no tile
                    if (defaultReportIndex != -1 || (!report.is_private_default && !report.is_global_default))
                        continue;

                    defaultReportIndex = loop;
                }
                wddSavedReports.DataSource = reportsMap;
                wddSavedReports.DataBind();

                //check if there is some current tile settings or if there  is some default report set global default report as a default
                wddSavedReports.SelectedIndex = defaultReportIndex == -1 ? 0 : defaultReportIndex;

            }
            else
            {
                wddSavedReports.DataSource = new Dictionary<Guid, string>();
                wddSavedReports.DataBind();
            }

        }

        protected void LoadCriteriaControls()
        {
            if (SelectedReportType != null)
            {
                CriteriaHolder.CreateCriteriaControls(SelectedReportType,
                    CurrentTileSettings != null ? CurrentTileSettings.Criteria : null);
            }
        }

        #endregion
        #region IStepNavigationAbilities Members

        /// <summary>
        /// A tile step is reachable only for tiles within TilesCount: with two tiles, steps 1 and 2
        /// are enabled and step 3 is not. It also needs a non-null report type list.
        /// </summary>
        public bool StepIsEnabled(SelrifenBaseWizardStepPageControl activeStep)
        {
            return Settings.TilesCount > TileIndex && Settings.DerivedReportTypesList != null;
        }
        public bool FinishIsEnabled()
        {
            return false;
        }

        #endregion
    }
}
