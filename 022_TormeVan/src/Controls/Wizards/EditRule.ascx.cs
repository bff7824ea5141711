/*
 * Adds, edits or copies a rule through a wizard step: it builds the criteria and zone-assignment
 * controls when the step is activated, fills the drop-down lists and form fields on each
 * pre-render, and writes the rule when the wizard raises its after-saving event. Entered values
 * survive postbacks in a RuleDataContainer kept in the wizard's data container: SaveDataToMemory
 * copies the controls into it and LoadDataFromMemory puts them back. The finishOrCancel flag,
 * reset in OnInit and set by ValidateValues and ClearDataContainer, stops OnPreRender from
 * rebinding lists and reloading the rule while the wizard is finishing. Saving writes a new
 * criteria set first, then the rule, then zone criteria and zones, deleting the new criteria set
 * again if the rule write reports a failure. It gathers audit-log changes along the way and writes
 * them as one entry at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaControls;
using TormeVan.Controls.CriteriaFX;
using Common;
using Common.Constants;
using SharedCommon.Constants;

namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// Wizard step whose behaviour is chosen by Intent, which is read from the wizard's action
    /// parameters and compared against "Add", "Edit" and "Copy" throughout. Add and Copy create a
    /// new rule. Edit updates the rule identified by RuleId.
    /// </summary>
    public class EditRule : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Mode names that intent_Mode_Map returns for each Intent. ClearCriteria uses them as key
        /// prefixes when it removes this wizard's list-criteria entries from the session container.
        /// </summary>
        public const string RULE_ADD_MODE = "RuleAdd";
        public const string RULE_EDIT_MODE = "RuleEdit";
        public const string RULE_COPY_MODE = "RuleCopy";
        /// <summary>
        /// Key under which TempRuleData, the snapshot of the form, is stored in the wizard's data
        /// container.
        /// </summary>
        private const string RULE_DATA_CONTAINER = "RuleDataContainer";
        /// <summary>
        /// Key holding the rule last loaded from the server, or null. LoadRuleData fills the text
        /// and list fields from the rule only while this key is null, so a stored rule marks those
        /// fields as already filled.
        /// </summary>
        private const string CONST_RULE_DATA_KEY = "EditRule_RuleData";

        /// <summary>
        /// True once the wizard is validating, finishing or cancelling. OnPreRender then skips
        /// rebinding the lists and reloading the rule, so the values the user entered are not
        /// overwritten.
        /// </summary>
        private bool finishOrCancel;

        protected HtmlTable ruleDetail;
        protected HtmlTableRow rowEvalOrder;
        protected Label lbEvalOrder;
        protected TextBox txtRuleName;
        protected Label lblEmptyRuleName;
        protected DropDownList ddlRuleGroupSelector;
        protected DropDownList ddlRuleSearchScopeSelector;
        protected TextBox txtRuleSearchTerm;
        protected Label lblRuleSearchTermExceedLimit;
        protected HiddenField hfQcsId;
        protected HyperLink aRuleCriteriaToggle;
        protected Button btnHiddenCriteriaHolderClicker;
        protected HtmlGenericControl ruleCriteria;
        protected DSCWizardCriteriaHolder CriteriaHolder;
        protected Label lbConfiguration;
        protected Label lbAssignedZones;
        protected HtmlGenericControl hiddenZoneHolder;
        protected DSCWizardCriteriaHolder ZoneCriteriaWizard;
        protected HtmlTable ruleConfiguration;
        protected DropDownList ddlOwner;
        protected DropDownList ddlPriceList;
        protected DropDownList ddlSlaProfile;
        protected DropDownList ddlTimeZone;

        /// <summary>
        /// Maps Intent to its mode prefix. ClearCriteria indexes it with Intent directly, so an
        /// Intent other than these three keys makes the dictionary indexer throw.
        /// </summary>
        private Dictionary<string, string> intent_Mode_Map = new Dictionary<string, string>()
        {
            { "Add", RULE_ADD_MODE }, 
            { "Edit", RULE_EDIT_MODE },
            { "Copy", RULE_COPY_MODE }
        };

        /// <summary>
        /// The keys double as enum member names. SaveDataToMemory parses the selected key with
        /// Enum.Parse into RuleConstants.SearchScopes, and the save path turns the enum name back
        /// into this display text, so every key must be a SearchScopes member name.
        /// </summary>
        private Dictionary<string, string> SearchScopeMapping = new Dictionary<string, string>()
        {
            {"qsMediaServer", "Media Server Name"},
            {"qsGroup", "Job Group Name"},
            {"qsClient", "Client Name"},
            {"qsBackupServer", "Backup Server Name"},
            {"qsAssetName", "Target Name"},
            {"qsContact", "Contact"},
        };

        /// <summary>
        /// Reads and writes the form snapshot through the wizard's data container, so it persists
        /// across postbacks rather than living in this control instance. It is null until the first
        /// SaveDataToMemory and again after ClearDataContainer.
        /// </summary>
        private RuleDataContainer TempRuleData
        {
            get
            {
                return WizardReference.GetDataFromDataContainer(RULE_DATA_CONTAINER) as RuleDataContainer;
            }
            set
            {
                WizardReference.SetDataToDataContainer(RULE_DATA_CONTAINER, value);
            }
        }

        /// <summary>
        /// Taken from the input parameters when the step is activated. LoadRuleData treats values
        /// of 1 or more as an existing rule to load. In the Add and Copy save path it is
        /// overwritten with the id the server returns.
        /// </summary>
        private int RuleId
        {
            get;
            set;
        }

        private string Intent
        {
            get;
            set;
        }

        /// <summary>
        /// Marks the step as finishing, drops the form snapshot and removes the session criteria
        /// entries and criteria controls before the base class clears its own data.
        /// </summary>
        public override void ClearDataContainer()
        {
            finishOrCancel = true;
            TempRuleData = null;
            ClearCriteria();
            base.ClearDataContainer();
        }

        /// <summary>
        /// On a postback, the form field "__EVENTTARGET" holds the unique id of the control that
        /// raised it. SetFormState uses that id to move focus to the next field. The flag is
        /// cleared here so each request starts out treating the step as open.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (this.Page.IsPostBack && Request.Form["__EVENTTARGET"] != null)
            {
                SetFormState(Request.Form["__EVENTTARGET"]);
            }

            finishOrCancel = false;
        }

        /// <summary>
        /// Subscribes the save handler and creates the empty criteria controls each time the step
        /// becomes active. The controls must exist before OnPreRender, where LoadRuleData loads
        /// values into them.
        /// </summary>
        protected override void OnStepActivated()
        {
            base.OnStepActivated();
            ((WizardFX)WizardReference).RunActionAfterSaving += EditRule_RunActionAfterSaving;
            RuleId = GetFromInputParams("RuleId");
            Intent = WizardReference.GetActionParameterByName("Intent");
            LoadCriteriaControls();

            // Show eval order only for edit intent
            if (Intent != "Edit")
            {
                // Evaluation order is only shown for an existing rule. SaveDataToMemory still
                // reads lbEvalOrder and skips it when empty.
                rowEvalOrder.Visible = false;
            }
        }
        /// <summary>
        /// Registers the client scripts, then, unless the step is finishing, rebuilds every list
        /// from the server and restores the field values. The form is snapshotted last.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The first toggle hides the criteria section when the script runs. Each click on the
            // link then animates its height and opacity to show or hide it again.
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "ToggleRuleCriteria",
                string.Format(
                    "$('#{0}').toggle();" +
                    "$('#{1}').hover(function(){{   " +
                    "    $(this).css('cursor','pointer');}});" +
                    "$('#{1}').click(function(){{" +
                    "    $('#{0}').animate({{" +
                    "        height: 'toggle',        opacity: 'toggle'    }}" +
                    "    );}});",
            ruleCriteria.ClientID, aRuleCriteriaToggle.ClientID), true);

            if (ZoneCriteriaWizard != null)
            {
                // The 50 ms delay lets the zone list controls render before every div whose id
                // starts with the zone holder's client id and ends with
                // "CriteriaControlValueContainer" is set to 595px wide.
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "ResizeZoneAssignment",
                    string.Format(
                    "setTimeout(function(){{" +
                    "   $('div[id^=\"{0}\"][id$=\"CriteriaControlValueContainer\"]').width('595px');}}, 50);",
                    ZoneCriteriaWizard.ClientID), true);
            }

            // The lists are cleared before each bind so items restored from view state are not
            // doubled. Binding happens before LoadRuleData because that method selects items by
            // value or by text.
            if (!finishOrCancel)
            {
                lblEmptyRuleName.Visible = false;
                lblRuleSearchTermExceedLimit.Visible = false;

                ddlRuleGroupSelector.Items.Clear();
                var ruleGroups = ClientExecutorHolder.Holder.Client.GetRuleGroups().ToList();
                ddlRuleGroupSelector.DataSource = ruleGroups;
                ddlRuleGroupSelector.DataTextField = "Name";
                ddlRuleGroupSelector.DataValueField = "ID";
                ddlRuleGroupSelector.DataBind();

                ddlRuleSearchScopeSelector.Items.Clear();
                ddlRuleSearchScopeSelector.DataSource = SearchScopeMapping.OrderBy(x => x.Value);
                ddlRuleSearchScopeSelector.DataTextField = "Value";
                ddlRuleSearchScopeSelector.DataValueField = "Key";
                ddlRuleSearchScopeSelector.DataBind();
                
                ddlPriceList.Items.Clear();
                var priceLists = ClientExecutorHolder.Holder.Client.GetAllPriceLists("").ToList();
                ddlPriceList.DataSource = priceLists;
                ddlPriceList.DataTextField = "Name";
                ddlPriceList.DataValueField = "Id";
                ddlPriceList.DataBind();
                // Appended after the bound price lists, so it appears last. LoadRuleData finds it
                // by the text "Unassigned" when a rule has no price list, and SaveDataToMemory
                // stores its value 1 like any other id.
                ddlPriceList.Items.Add(new ListItem("Unassigned", 1.ToString()));

                ddlOwner.Items.Clear();
                var owners = ClientExecutorHolder.Holder.Client.GetOwners().ToList();
                ddlOwner.DataSource = owners;
                ddlOwner.DataTextField = "Name";
                ddlOwner.DataValueField = "Id";
                ddlOwner.DataBind();

                ddlSlaProfile.Items.Clear();
                var slas = ClientExecutorHolder.Holder.Client.GetAllSLAProfiles().ToList();
                ddlSlaProfile.DataSource = slas;
                ddlSlaProfile.DataTextField = "slaprofilename";
                ddlSlaProfile.DataValueField = "slaprofile_id";
                ddlSlaProfile.DataBind();

                ddlTimeZone.Items.Clear();
                var timeZones = ClientExecutorHolder.Holder.Client.GetTimeZoneListWithParam(false).ToList();
                ddlTimeZone.DataSource = timeZones;
                ddlTimeZone.DataTextField = "FullName";
                ddlTimeZone.DataValueField = "Id";
                ddlTimeZone.DataBind();
                // The "Unassigned" time zone carries -1. LoadRuleData selects "-1" when the rule's
                // TimeZoneID has no value, and SaveDataToMemory parses it back to -1 into
                // TimeZoneIndex.
                ddlTimeZone.Items.Add(new ListItem("Unassigned", (-1).ToString()));

                LoadRuleData();
            }

            if (ZoneCriteriaWizard != null && CriteriaHolder != null)
            {
                // Runs even when finishing, so TempRuleData matches the controls as rendered. Both
                // criteria holders must exist because SaveDataToMemory collects from each.
                SaveDataToMemory();
            }
        }

        /// <summary>
        /// Both checks run before returning, so a blank name and a too-long search term can show
        /// their labels together. For example, a name of "  " counts as empty, and a 1001-character
        /// search term exceeds the 1000 limit. On success both labels are hidden again.
        /// </summary>
        public bool IsDialogValid()
        {
            bool retVal = true;

            if (string.IsNullOrWhiteSpace(txtRuleName.Text))
            {
                lblEmptyRuleName.Visible = true;
                retVal = false;
            }
            if (!string.IsNullOrWhiteSpace(txtRuleSearchTerm.Text) && txtRuleSearchTerm.Text.Length > 1000)
            {
                lblRuleSearchTermExceedLimit.Visible = true;
                retVal = false;
            }

            if (!retVal)
            {
                return false;
            }

            lblEmptyRuleName.Visible = false;
            lblRuleSearchTermExceedLimit.Visible = false;
            return true;
        }

        /// <summary>
        /// Setting the flag first keeps OnPreRender from reloading the stored rule over the values
        /// being validated. The snapshot is taken before validation so the save handler reads the
        /// current form.
        /// </summary>
        public override bool ValidateValues()
        {
            this.finishOrCancel = true;
            SaveDataToMemory();
            return IsDialogValid();
        }

        /// <summary>
        /// Postback from a hidden button whose only job is to copy the current criteria selections
        /// into TempRuleData.
        /// </summary>
        protected void btnHiddenCriteriaHolderClicker_OnClick(object sender, EventArgs e)
        {
            SaveDataToMemory();
        }

        /// <summary>
        /// An invalid form returns without writing anything. The validation labels set by
        /// IsDialogValid show the reason.
        /// </summary>
        public void EditRule_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            if (!IsDialogValid())
            {
                return;
            }

            SaveDataToMemory();

            // The rule is built from the snapshot, so the SaveDataToMemory call just above must
            // run first. The name is trimmed, so "  Daily " is stored as "Daily".
            var rule = new Rule
                {
                    GroupID = TempRuleData.GroupIndex,
                    EvaluationOrder = TempRuleData.EvaluationOrder,
                    Name = TempRuleData.RuleName.Trim(),
                    QcsID = TempRuleData.QueryCriteriaSetId,
                    OwnerID = TempRuleData.OwnerIndex,
                    PriceListID = TempRuleData.PriceListIndex,
                    SlaProfileID = TempRuleData.SLAProfileIndex,
                    SearchFilter = TempRuleData.SearchFilter,
                    TimeZoneID = TempRuleData.TimeZoneIndex
                };
            
            // Stays OK if Intent matches neither branch below, and then the zone steps still run.
            var result = EDBResult.OK;

            // Search term and scope are stored as extra entries in the rule's criteria set, beside
            // the criteria chosen in the holder.
            var criteria = TempRuleData.RuleCriteria;
            criteria.Add(
                key: "search", 
                value: new QueryCriteriaItem{ Name = "search", DisplayValues = new List<string>{TempRuleData.SearchTerm}, Values = new List<object> { TempRuleData.SearchTerm } });

            // The scope index is turned back into its enum name so SearchScopeMapping can supply
            // the display text. The index itself goes into Values.
            var searchScopeName = Enum.GetName(typeof(RuleConstants.SearchScopes), TempRuleData.SearchScopeIndex);
            criteria.Add( 
                key: "searchscope",
                value: new QueryCriteriaItem{Name = "searchscope", DisplayValues = new List<string>{SearchScopeMapping[searchScopeName]}, Values = new List<object> { TempRuleData.SearchScopeIndex }});

            // For Edit, the criteria XML currently on the server, found through the snapshot's
            // QueryCriteriaSetId, is kept so the audit log can record old and new XML.
            var ruleCriteriaXml = "";
            if (Intent == "Edit")
            {
                ruleCriteriaXml = ClientExecutorHolder.Holder.Client.CriteriaToXml(ClientExecutorHolder.Holder.Client.GetRuleCriteria(rule.QcsID));
            }
            
            var updatedRuleCriteriaXml = ClientExecutorHolder.Holder.Client.CriteriaToXml(criteria);
            var auditLogChanges = new List<AuditLogChange>();
            // A new criteria set is inserted on every save, Edit included. Its id becomes the
            // rule's QcsID in both branches below.
            var ruleCriteriaIdOut = ClientExecutorHolder.Holder.Client.AddRuleCriteria(criteria);
            
            var zoneAssignment = TempRuleData.ZoneAssignment;
            
            // A zone type with cardinality 1 allows only one selected value. This check runs
            // before AddRule or UpdateRule, so a violation stops the rule from being written.
            foreach(var criteriaPair in zoneAssignment){
                if (ClientExecutorHolder.Holder.Client.GetZoneTypeByName(criteriaPair.Value.Qualifier).Cardinality == 1
                        && criteriaPair.Value.Values.Count() > 1)
                {
                    throw new ApplicationException(string.Format("A zone assignment in <b>{0}</b> violates the cardinality.", criteriaPair.Value.Qualifier));
                }
            }
            
            Dictionary<string, object> output = null;
            // Add / Copy
            if (Intent == "Add" || Intent == "Copy")
            {
                rule.QcsID = ruleCriteriaIdOut;
                output = ClientExecutorHolder.Holder.Client.AddRule(rule);
                result = (EDBResult)output["EDBResult"];
                RuleId = (int) output["ruleID"];
                // The evaluation order is read back because the server assigns it when the rule is
                // added (a rule not added has none: its criteria set is rolled back below).
                var evaluationOrder = result == EDBResult.OK ? ClientExecutorHolder.Holder.Client.GetRuleById(RuleId).EvaluationOrder : 0;

                // A created rule logs every column with a null old value.
                AddToChanges(auditLogChanges, "dbo.zrulecriteria.rulecriteria_id", "Rule Criteria ID", ruleCriteriaIdOut.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrulecriteria.rulecriteria_xml", "Rule Criteria XML", Utils.FormatAuditLogXml(updatedRuleCriteriaXml), null);
                AddToChanges(auditLogChanges, "dbo.zrule.rule_id", "Rule ID", RuleId.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.rulename", "Rule Name", rule.Name, null);
                AddToChanges(auditLogChanges, "dbo.zrule.evaluationorder", "Evaluation Order", evaluationOrder.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.querycriteriaset_id", "Rule Criteria ID", ruleCriteriaIdOut.ToString(), null);
                // Owner and time zone are logged as "NULL" when they have no value.
                AddToChanges(auditLogChanges, "dbo.zrule.owner_id", "Owner ID", rule.OwnerID.HasValue ? rule.OwnerID.ToString() : "NULL", null);
                AddToChanges(auditLogChanges, "dbo.zrule.pricelist_id", "Price List ID", rule.PriceListID.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.slaprofile_id", "SLA Profile ID", rule.SlaProfileID.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.group_id", "Group ID", rule.GroupID.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrule.timezone_id", "Time Zone ID", rule.TimeZoneID.HasValue ? rule.TimeZoneID.ToString() : "NULL", null);
                AddToChanges(auditLogChanges, "dbo.zrule.search_filter", "Search Filter", rule.SearchFilter, null);
            }
            else if (Intent == "Edit")
            {
                // The old rule is read before the update and the rule is re-read after it, so each
                // column compares what the server stored with what it held before. Only changed
                // columns are logged.
                rule.ID = RuleId;
                rule.QcsID = ruleCriteriaIdOut;
                Rule old = ClientExecutorHolder.Holder.Client.GetRuleById(RuleId);
                result = ClientExecutorHolder.Holder.Client.UpdateRule(rule);
                rule = ClientExecutorHolder.Holder.Client.GetRuleById(RuleId);
                
                // The criteria XML is compared as text, so any difference in the serialised form
                // counts as a change.
                if (updatedRuleCriteriaXml != ruleCriteriaXml)
                {
                    AddToChanges(auditLogChanges, "dbo.zrulecriteria.rulecriteria_xml", "Rule Criteria XML", Utils.FormatAuditLogXml(updatedRuleCriteriaXml), Utils.FormatAuditLogXml(ruleCriteriaXml));
                }
                if (rule.Name != old.Name) { AddToChanges(auditLogChanges, "dbo.zrule.rulename", "Rule Name", rule.Name, old.Name); }
                if (rule.EvaluationOrder != old.EvaluationOrder) { AddToChanges(auditLogChanges, "dbo.zrule.evaluationorder", "Evaluation Order", rule.EvaluationOrder.ToString(), old.EvaluationOrder.ToString()); }
                if (rule.QcsID != old.QcsID) { AddToChanges(auditLogChanges, "dbo.zrule.querycriteriaset_id", "Rule Criteria ID", rule.QcsID.ToString(), old.QcsID.ToString()); }
                if (rule.PriceListID != old.PriceListID) { AddToChanges(auditLogChanges, "dbo.zrule.pricelist_id", "Price List ID", rule.PriceListID.ToString(), old.PriceListID.ToString()); }
                if (rule.SlaProfileID != old.SlaProfileID) { AddToChanges(auditLogChanges, "dbo.zrule.slaprofile_id", "SLA Profile ID", rule.SlaProfileID.ToString(), old.SlaProfileID.ToString()); }
                if (rule.GroupID != old.GroupID) { AddToChanges(auditLogChanges, "dbo.zrule.group_id", "Group ID", rule.GroupID.ToString(), old.GroupID.ToString()); }
                if (rule.TimeZoneID != old.TimeZoneID) { AddToChanges(auditLogChanges, "dbo.zrule.timezone_id", "Time Zone ID", rule.TimeZoneID.ToString(), old.TimeZoneID.ToString()); }
                if (rule.SearchFilter != old.SearchFilter) { AddToChanges(auditLogChanges, "dbo.zrule.search_filter", "Search Filter", rule.SearchFilter, old.SearchFilter); }
            }
            
            
            // The criteria set inserted above is deleted and the wizard is kept open so the user
            // can correct the form. Every failure ends in an ApplicationException carrying a
            // user-facing message.
            if (result != EDBResult.OK)
            {
                // roll back the inserted rule criteria
                ClientExecutorHolder.Holder.Client.DeleteRuleCriteria(ruleCriteriaIdOut);
                ((WizardFX)this.WizardReference).CloseWizard = false;
                if (result == EDBResult.NameCollision)
                {
                    throw new ApplicationException(string.Format("A rule with the name {0} already exists. Please enter a new name.", rule.Name));
                }

                if (result == EDBResult.InsertFailed)
                {
                    throw new ApplicationException("Failed to insert the rule. Please try again.");
                }

                // Fallback message built from the intent, so an Edit failure reads "Failed to edit
                // rule. Please try again."
                throw new ApplicationException(string.Format("Failed to {0} rule. Please try again.", Intent.ToLower()));
            }

            
            // update zones
            var toAddZones = new List<RuleZone>();
            // Turns each selected zone id into a RuleZone for the current RuleId. This is why it
            // runs after the Add branch has stored the new id.
            RuleZoneFromCriteria(ref toAddZones, ref zoneAssignment);

            var oldRuleZoneCriteriaXml = "";
            if (Intent == "Edit")
            {
                oldRuleZoneCriteriaXml = ClientExecutorHolder.Holder.Client.CriteriaToXml(ClientExecutorHolder.Holder.Client.GetRuleZoneCriteria(this.RuleId));
            }

            var newRuleZoneCriteriaXml = ClientExecutorHolder.Holder.Client.CriteriaToXml(zoneAssignment);

            // Zone criteria are replaced wholesale: the old set is deleted and the collected one
            // is added.
            ClientExecutorHolder.Holder.Client.DeleteRuleZoneCriteria(RuleId);
            ClientExecutorHolder.Holder.Client.AddRuleZoneCriteria(RuleId, zoneAssignment);

            if (Intent == "Add" || Intent == "Copy")
            {
                AddToChanges(auditLogChanges, "dbo.zrulezonecriteria.rule_id", "Rule ID", RuleId.ToString(), null);
                AddToChanges(auditLogChanges, "dbo.zrulezonecriteria.rulezonecriteria_xml", "Rule Zone Criteria XML", Utils.FormatAuditLogXml(newRuleZoneCriteriaXml), null);
            }
            else if (Intent == "Edit" && newRuleZoneCriteriaXml != oldRuleZoneCriteriaXml)
            {
                AddToChanges(auditLogChanges, "dbo.zrulezonecriteria.rulezonecriteria_xml", "Rule Zone Criteria XML", Utils.FormatAuditLogXml(newRuleZoneCriteriaXml), Utils.FormatAuditLogXml(oldRuleZoneCriteriaXml));
            }

            // The existing zones are read before they are deleted so Edit can compare zone id
            // lists.
            var forLogZones = ClientExecutorHolder.Holder.Client.GetRuleZones(RuleId).ToList();
            ClientExecutorHolder.Holder.Client.DeleteRuleZones(RuleId);
            ClientExecutorHolder.Holder.Client.AddRuleZones(toAddZones.ToArray());

            // Add and Copy always log the zones. Edit logs them only when Utils.AreIdListsEqual
            // finds the new and old zone ids different. Each new zone is then logged with a null
            // old value.
            if (Intent == "Add" || Intent == "Copy" ||
                (Intent == "Edit" &&
                !Utils.AreIdListsEqual(toAddZones.Select(it => it.ZoneID).ToList(), forLogZones.Select(it => it.ZoneID).ToList())))
            {
                foreach (var ruleZone in toAddZones)
                {
                    AddToChanges(auditLogChanges, "dbo.zrulezone.rule_id", "Rule ID", ruleZone.RuleID.ToString(), null);
                    AddToChanges(auditLogChanges, "dbo.zrulezone.zone_id", "Zone ID", ruleZone.ZoneID.ToString(), null);
                }
            }
            
            ClientExecutorHolder.Holder.Client.GenerateSearchClientPattern(RuleId);
            // Drops the snapshot and the criteria state once the rule is stored. RuleId and Intent
            // stay set, so they are still valid for the audit entry below.
            ClearDataContainer();

            var actionType = (Intent == "Add" || Intent == "Copy") ? EAuditLogActionType.Create : EAuditLogActionType.Edit;
            // An Edit that changed nothing writes no audit entry.
            if (auditLogChanges.Any())
            {
                ClientExecutorHolder.Holder.Client.AddAuditLogEntry(actionType, EAuditLogEntityType.Rule, RuleId, auditLogChanges);
            }
        }

        /// <summary>
        /// Builds one flat criterion row. The qualifier defaults to -1 when none is given.
        /// </summary>
        private ZQueryCriteria ZQueryCriteria(string name, string value, int qualifier = -1)
        {
            return new ZQueryCriteria
                       {
                           Name = name,
                           Qualifier = qualifier,
                           Value = value
                       };
        }

        /// <summary>
        /// Flattens the holder's criteria into name/value rows: search and scope first, then one
        /// row per selected value under the name from IrregularQueryCriteria.QCToZQC. A negated
        /// criterion first gets a marker row, so two negated values give three rows.
        /// </summary>
        private void SaveZQueryCriteria(ref List<ZQueryCriteria> zqcs)
        {
            zqcs.Add(ZQueryCriteria("search", TempRuleData.SearchTerm));
            zqcs.Add(ZQueryCriteria("searchscope", TempRuleData.SearchScopeIndex.ToString()));
            
            foreach (var criterion in CriteriaHolder.CollectCriteria())
            {
                // Criteria with no value object, no value list or no mapped name are left out.
                if (criterion.Value == null || criterion.Value.Values == null
                    || !IrregularQueryCriteria.QCToZQC.ContainsKey(criterion.Key))
                {
                    continue;
                }

                if (criterion.Value.IsNegated)
                {
                    zqcs.Add(ZQueryCriteria(IrregularQueryCriteria.QCToZQC[criterion.Key], "##_N_O_T___I_N_##"));
                }
                
                foreach (var value in criterion.Value.Values)
                {
                    zqcs.Add(ZQueryCriteria(IrregularQueryCriteria.QCToZQC[criterion.Key], value.ToString()));
                }
            }
        }

        /// <summary>
        /// Rebuilds only the criteria schema from flat rows, without values; search and scope rows
        /// are skipped. A name's first row adds an empty item, and any later row for the same name
        /// sets its Values to a list of two nulls. ZQCToQC is indexed directly, so an unmapped name
        /// makes the indexer throw.
        /// </summary>
        private void LoadZQueryCriteria(ref List<ZQueryCriteria> zcqs)
        {
            var criteria = new Dictionary<string, QueryCriteriaItem>();
            foreach (var zcq in zcqs)
            {
                if (zcq.Name == "search" || zcq.Name == "searchscope")
                {
                    continue;
                }

                if (criteria.ContainsKey(IrregularQueryCriteria.ZQCToQC[zcq.Name]))
                {
                    criteria[IrregularQueryCriteria.ZQCToQC[zcq.Name]].Values = new List<object>(new object[2]);
                }
                else
                {
                    var item = new QueryCriteriaItem();
                    criteria.Add(key: IrregularQueryCriteria.ZQCToQC[zcq.Name], value: item);
                }
            }

            CriteriaHolder.LoadCriteriaControlsByCriteriaSchema(criteria);
        }

        /// <summary>
        /// Entries with no value object are skipped. Every value is unboxed to int, so a
        /// non-integer value throws InvalidCastException.
        /// </summary>
        private void RuleZoneFromCriteria(ref List<RuleZone> ruleZones, ref Dictionary<string, QueryCriteriaItem> criteria)
        {
            foreach (var ruleZone in criteria)
            {
                if (ruleZone.Value == null)
                {
                    continue;
                }

                foreach (int item in ruleZone.Value.Values)
                {
                    ruleZones.Add(new RuleZone
                    {
                        RuleID = RuleId,
                        ZoneID = item
                    });
                }
            }
        }

        /// <summary>
        /// Four paths: an existing rule id with no snapshot loads from the server, an empty form
        /// for a new rule, or, when a snapshot exists for either case, restores the form from it.
        /// Each first load ends with SaveDataToMemory, so later renders take the restore path.
        /// </summary>
        private void LoadRuleData()
        {
            if (RuleId >= 1)
            {
                if (TempRuleData == null)
                {
                    var rule = ClientExecutorHolder.Holder.Client.GetRuleById(RuleId);
                    var ruleCriteria = new Dictionary<string, QueryCriteriaItem>();
                    // With a rule id but Intent "Add", the stored rule serves only as a template.
                    // Zeroing ID and QcsID skips loading its criteria and zones.
                    if (Intent == "Add")
                    {
                        rule.ID = 0;
                        rule.QcsID = 0;
                    }

                    if (rule.QcsID != 0)
                    {
                        ruleCriteria = ClientExecutorHolder.Holder.Client.GetRuleCriteria(rule.QcsID);
                        CriteriaHolder.LoadCriteriaControlsByCriteriaSchema(ruleCriteria);
                    }

                    if (rule.ID > 0)
                    {
                        var ruleZones = ClientExecutorHolder.Holder.Client.GetRuleZoneCriteria(rule.ID);
                        ZoneCriteriaWizard.LoadCriteriaControlsByCriteriaSchema(ruleZones);
                    }

                    // Fields are filled from the rule only when no rule is stored under the key.
                    // Otherwise the key is cleared and the controls keep what they hold.
                    if (WizardReference.GetDataFromDataContainer(CONST_RULE_DATA_KEY) == null)
                    {
                        txtRuleName.Text = rule.Name;
                        if (Intent == "Copy")
                        {
                            // For example, "Nightly" becomes "Nightly Copy".
                            txtRuleName.Text += " Copy";
                        }
                        else if (Intent == "Add")
                        {
                            txtRuleName.Text = "";
                        }

                        if (Intent != "Add")
                        {
                            if (ruleCriteria.ContainsKey("search"))
                            {
                                // Reverses the LIKE conversion done in SaveDataToMemory. Stored
                                // "ab[_]c%" becomes "ab[_]c*" after '%'→'*', then "ab[?]c*" after
                                // '_'→'?', then "ab_c*" once "[?]" is restored to a literal
                                // underscore.
                                txtRuleSearchTerm.Text = ruleCriteria["search"].Values[0].ToString();
                                if (!string.IsNullOrEmpty(txtRuleSearchTerm.Text))
                                {
                                    txtRuleSearchTerm.Text = txtRuleSearchTerm.Text.Replace('%', '*');
                                    txtRuleSearchTerm.Text = txtRuleSearchTerm.Text.Replace('_', '?');
                                    txtRuleSearchTerm.Text = txtRuleSearchTerm.Text.Replace("[?]", "_");
                                }
                            }

                            lbEvalOrder.Text = rule.EvaluationOrder.ToString();

                            hfQcsId.Value = rule.QcsID.ToString();

                            ddlRuleGroupSelector.SelectedValue = rule.GroupID.ToString();

                            if (ruleCriteria.ContainsKey("searchscope"))
                            {
                                // The stored scope is an enum index, while the list's values are
                                // enum names, so it is converted before selecting.
                                ddlRuleSearchScopeSelector.SelectedValue =
                                    Enum.GetName(typeof(RuleConstants.SearchScopes),
                                        (int) ruleCriteria["searchscope"].Values[0]);
                            }

                            if (rule.PriceListID.HasValue)
                            {
                                ddlPriceList.SelectedValue = rule.PriceListID.ToString();
                            }
                            else
                            {
                                // A rule without a price list selects the item by its "Unassigned"
                                // text rather than by value.
                                var unassignedItem = ddlPriceList.Items.FindByText("Unassigned");
                                unassignedItem.Selected = true;
                            }

                            if (rule.OwnerID.HasValue)
                            {
                                ddlOwner.SelectedValue = rule.OwnerID.ToString();
                            }
                            else
                            {
                                var unassignedItem = ddlOwner.Items.FindByText("Unassigned");
                                unassignedItem.Selected = true;
                            }

                            if (rule.SlaProfileID.HasValue)
                            {
                                ddlSlaProfile.SelectedValue = rule.SlaProfileID.ToString();
                            }
                            else
                            {
                                var unassignedItem = ddlSlaProfile.Items.FindByText("Unassigned");
                                unassignedItem.Selected = true;
                            }

                            ddlTimeZone.SelectedValue = rule.TimeZoneID.HasValue ? rule.TimeZoneID.ToString() : "-1";

                            // Storing the rule marks the fields as filled, so a later LoadRuleData
                            // with no snapshot leaves them alone.
                            WizardReference.SetDataToDataContainer(CONST_RULE_DATA_KEY, rule);
                        }
                        else
                        {
                            // Add from a template keeps only the rule group. Criteria and zones
                            // start empty and the other lists select "Unassigned".
                            var emptyDic = new Dictionary<string, QueryCriteriaItem>();
                            ZoneCriteriaWizard.LoadCriteriaControlsByCriteriaSchema(emptyDic);
                            CriteriaHolder.LoadCriteriaControlsByCriteriaSchema(emptyDic);

                            ddlRuleGroupSelector.SelectedValue = rule.GroupID.ToString();

                            var unassignedItem = ddlPriceList.Items.FindByText("Unassigned");
                            unassignedItem.Selected = true;

                            var unassignedOwner = ddlOwner.Items.FindByText("Unassigned");
                            unassignedOwner.Selected = true;

                            var unassignedSlaProfile = ddlSlaProfile.Items.FindByText("Unassigned");
                            unassignedSlaProfile.Selected = true;

                            var unassignedTimeZone = ddlTimeZone.Items.FindByText("Unassigned");
                            unassignedTimeZone.Selected = true;

                            WizardReference.SetDataToDataContainer(CONST_RULE_DATA_KEY, null);
                        }
                    }
                    else
                    {
                        WizardReference.SetDataToDataContainer(CONST_RULE_DATA_KEY, null);
                    }

                    // Takes the first snapshot so the next render restores from memory instead of
                    // reading the server again.
                    SaveDataToMemory();
                }
                else
                {
                    LoadDataFromMemory();
                }
            }
            else
            {
                if (TempRuleData == null)
                {
                    var emptyDic = new Dictionary<string, QueryCriteriaItem>();
                    ZoneCriteriaWizard.LoadCriteriaControlsByCriteriaSchema(emptyDic);
                    CriteriaHolder.LoadCriteriaControlsByCriteriaSchema(emptyDic);

                    // A brand-new rule selects group value "1" and leaves the name empty. Every
                    // other list selects its "Unassigned" item.
                    ddlRuleGroupSelector.SelectedValue = "1";
                    txtRuleName.Text = "";

                    var unassignedPriceList = ddlPriceList.Items.FindByText("Unassigned");
                    unassignedPriceList.Selected = true;

                    var unassignedOwner = ddlOwner.Items.FindByText("Unassigned");
                    unassignedOwner.Selected = true;

                    var unassignedSlaProfile = ddlSlaProfile.Items.FindByText("Unassigned");
                    unassignedSlaProfile.Selected = true;

                    var unassignedTimeZone = ddlTimeZone.Items.FindByText("Unassigned");
                    unassignedTimeZone.Selected = true;

                    WizardReference.SetDataToDataContainer(CONST_RULE_DATA_KEY, null);
                    SaveDataToMemory();
                }
                else
                {
                    LoadDataFromMemory();
                }
            }
        }

        /// <summary>
        /// Creates the zone assignment holder from an inline schema with one list control titled
        /// "Assign to Zone(s)" on the ZonesNonVm criteria, starting with no values.
        /// </summary>
        private void CreateEmptyZoneCriteria()
        {
            var report = new Report();
            const string metadataStrike =
                "<root><CriteriaShema><CriteriaControl ControlName=\"ListCriteriaControl\" Title=\"Assign to Zone(s)\"><Criteria ControlPropertyName=\"Value\" CriteriaName=\"ZonesNonVm\" /></CriteriaControl></CriteriaShema></root>";
            var emptyDic = new Dictionary<string, QueryCriteriaItem>();
            report = new Report { SharedMetadataXml = metadataStrike };
            ZoneCriteriaWizard.CreateCriteriaControls(report, emptyDic);
        }

        /// <summary>
        /// Creates the rule criteria holder from an inline schema of eight list controls. Every
        /// control after the first also names, in a Dependencies entry, the criteria it depends on.
        /// </summary>
        private void CreateEmptyCriteriaControl()
        {
            var emptyDic = new Dictionary<string, QueryCriteriaItem>();
            var metadataStrike =
                "<root><CriteriaShema><CriteriaControl ControlName='ListCriteriaControl' Title='Backup Products'><Criteria ControlPropertyName='Value' CriteriaName='BackupProducts' /></CriteriaControl><CriteriaControl ControlName='ListCriteriaControl' Title='Backup Servers'><Criteria ControlPropertyName='Value' CriteriaName='BackupServers' /><Criteria ControlPropertyName='Dependencies' CriteriaName='BackupProducts' /></CriteriaControl><CriteriaControl ControlName='ListCriteriaControl' Title='Job Groups'><Criteria ControlPropertyName='Value' CriteriaName='JobGroups' /><Criteria ControlPropertyName='Dependencies' CriteriaName='BackupProducts,BackupServers' /></CriteriaControl><CriteriaControl ControlName='ListCriteriaControl' Title='Backup Clients'><Criteria ControlPropertyName='Value' CriteriaName='BackupClients' /><Criteria ControlPropertyName='Dependencies' CriteriaName='BackupServers,SLAProfiles' /></CriteriaControl><CriteriaControl ControlName='ListCriteriaControl' Title='Media Servers'><Criteria ControlPropertyName='Value' CriteriaName='MediaServers' /><Criteria ControlPropertyName='Dependencies' CriteriaName='BackupProducts,BackupServers,BackupClients' /></CriteriaControl><CriteriaControl ControlName='ListCriteriaControl' Title='Media Libraries'><Criteria ControlPropertyName='Value' CriteriaName='MediaLibraries' /><Criteria ControlPropertyName='Dependencies' CriteriaName='BackupProducts,BackupServers,BackupClients' /></CriteriaControl><CriteriaControl ControlName='ListCriteriaControl' Title='Media Pools'><Criteria ControlPropertyName='Value' CriteriaName='MediaPools' /><Criteria ControlPropertyName='Dependencies' CriteriaName='BackupProducts,BackupServers,BackupClients' /></CriteriaControl><CriteriaControl ControlName='ListCriteriaControl' Title='Media Groups'><Criteria ControlPropertyName='Value' CriteriaName='MediaGroups' /><Criteria ControlPropertyName='Dependencies' CriteriaName='MediaPools' /></CriteriaControl></CriteriaShema></root>";
            var report = new Report { SharedMetadataXml = metadataStrike };
            CriteriaHolder.CreateCriteriaControls(report, emptyDic);
        }

        /// <summary>
        /// Runs on each step activation, so the controls exist, empty, before LoadRuleData or
        /// LoadDataFromMemory puts values into them.
        /// </summary>
        private void LoadCriteriaControls()
        {
            CreateEmptyCriteriaControl();
            CreateEmptyZoneCriteria();
        }

        /// <summary>
        /// Copies every form field into a new snapshot and replaces TempRuleData with it. int.Parse
        /// is used on each list's selected value, so every list must have a numeric selection.
        /// </summary>
        private void SaveDataToMemory()
        {
            var ruleData = new RuleDataContainer { GroupIndex = int.Parse(ddlRuleGroupSelector.SelectedValue) };
            ruleData.RuleName = txtRuleName.Text;
            if (!string.IsNullOrEmpty(lbEvalOrder.Text))
            {
                ruleData.EvaluationOrder = int.Parse(lbEvalOrder.Text);
            }

            if (!string.IsNullOrEmpty(hfQcsId.Value))
            {
                ruleData.QueryCriteriaSetId = int.Parse(hfQcsId.Value);
            }

            // The selected value is a SearchScopes member name, so parsing gives back its integer
            // index.
            ruleData.SearchScopeIndex =
                (int)Enum.Parse(typeof(RuleConstants.SearchScopes), ddlRuleSearchScopeSelector.SelectedValue);

            ruleData.RuleCriteria = this.CriteriaHolder.CollectCriteria();
            ruleData.ZoneAssignment = this.ZoneCriteriaWizard.CollectCriteria();
            // The search text is converted to a LIKE pattern. The user's literal underscores are
            // escaped before '?' is mapped to '_', so the new underscores stay wildcards: "a_b*?"
            // becomes "a_b%?", then "a[_]b%?", then "a[_]b%_". The trimmed text is written back to
            // the box and kept as SearchFilter.
            if (!string.IsNullOrEmpty(txtRuleSearchTerm.Text))
            {
                // translate from '*' and use it as 'wildcard' character to '%' which is standard for "LIKE" operator
                ruleData.SearchTerm = txtRuleSearchTerm.Text.Replace('*', '%');
                // take care of actual '_' characters entered by user - make them double punched
                ruleData.SearchTerm = ruleData.SearchTerm.Replace("_", "[_]");
                // translate from '?' and use it as '_' which means one character
                ruleData.SearchTerm = ruleData.SearchTerm.Replace('?', '_');
                txtRuleSearchTerm.Text = txtRuleSearchTerm.Text.Trim();
                ruleData.SearchFilter = txtRuleSearchTerm.Text;
            }
            else
            {
                ruleData.SearchTerm = txtRuleSearchTerm.Text;
                ruleData.SearchFilter = string.Empty;
            }

            ruleData.OwnerIndex = int.Parse(ddlOwner.SelectedValue);
            ruleData.PriceListIndex = int.Parse(ddlPriceList.SelectedValue);
            ruleData.SLAProfileIndex = int.Parse(ddlSlaProfile.SelectedValue);
            ruleData.TimeZoneIndex = int.Parse(ddlTimeZone.SelectedValue);
            TempRuleData = ruleData;
        }

        /// <summary>
        /// Restores the form from the snapshot, converting the LIKE pattern back to the user's
        /// wildcards the same way LoadRuleData does. The criteria holders are reloaded from their
        /// own collected values, not from TempRuleData.
        /// </summary>
        private void LoadDataFromMemory()
        {
            ddlRuleGroupSelector.SelectedValue = TempRuleData.GroupIndex.ToString();
            txtRuleName.Text = TempRuleData.RuleName;
            lbEvalOrder.Text = TempRuleData.EvaluationOrder.ToString();
            hfQcsId.Value = TempRuleData.QueryCriteriaSetId.ToString();

            ddlRuleSearchScopeSelector.SelectedValue =
                Enum.GetName(typeof(RuleConstants.SearchScopes), TempRuleData.SearchScopeIndex);
            if (!string.IsNullOrEmpty(TempRuleData.SearchTerm))
            {
                txtRuleSearchTerm.Text = TempRuleData.SearchTerm.Replace('%', '*');
                txtRuleSearchTerm.Text = txtRuleSearchTerm.Text.Replace('_', '?');
                txtRuleSearchTerm.Text = txtRuleSearchTerm.Text.Replace("[?]", "_");
            }
            else
            {
                txtRuleSearchTerm.Text = TempRuleData.SearchTerm;
            }

            CriteriaHolder.LoadCriteriaControlsByCriteriaSchema(CriteriaHolder.CollectCriteria());
            ZoneCriteriaWizard.LoadCriteriaControlsByCriteriaSchema(ZoneCriteriaWizard.CollectCriteria());
            ddlOwner.SelectedValue = TempRuleData.OwnerIndex.ToString();
            ddlPriceList.SelectedValue = TempRuleData.PriceListIndex.ToString();
            ddlSlaProfile.SelectedValue = TempRuleData.SLAProfileIndex.ToString();
            ddlTimeZone.SelectedValue = TempRuleData.TimeZoneIndex.ToString();
        }

        /// <summary>
        /// Control client ids join naming containers with '_' where the posted unique id uses '$',
        /// so the replace lets the two be compared. After an auto-postback, focus moves to the next
        /// field: name to group, group to scope, owner to price list, price list to SLA profile,
        /// SLA profile to time zone. The scope list sends the cursor to the end of the search term.
        /// </summary>
        private void SetFormState(string eventTarget)
        {
            if (string.Compare(eventTarget.Replace("$", "_"), txtRuleName.ClientID) == 0)
            {
                this.ddlRuleGroupSelector.Focus();
                return;
            }
            if (string.Compare(eventTarget.Replace("$", "_"), ddlRuleGroupSelector.ClientID) == 0)
            {
                this.ddlRuleSearchScopeSelector.Focus();
                return;
            }
            if (string.Compare(eventTarget.Replace("$", "_"), ddlRuleSearchScopeSelector.ClientID) == 0)
            {
                this.SendCursorToEnd(this.txtRuleSearchTerm);
                return;
            }
            if (string.Compare(eventTarget.Replace("$", "_"), ddlOwner.ClientID) == 0)
            {
                this.ddlPriceList.Focus();
                return;
            }
            if (string.Compare(eventTarget.Replace("$", "_"), ddlPriceList.ClientID) == 0)
            {
                this.ddlSlaProfile.Focus();
                return;
            }
            if (string.Compare(eventTarget.Replace("$", "_"), ddlSlaProfile.ClientID) == 0)
            {
                this.ddlTimeZone.Focus();
                return;
            }
        }
        /// <summary>
        /// javascript to put cursor to the end of textbox text
        /// </summary>
        private void SendCursorToEnd(TextBox textBox)
        {
            // Registered as a startup script with a 200 ms delay, so the text box is rendered
            // before the cursor is moved.
            ScriptManager.RegisterStartupScript(this, GetType(), "SendCursorToEnd",
                string.Format("setTimeout(function() {{ Selrifen.Utils.SendCursorToEnd('#{0}');}} ,200);", textBox.ClientID), true);
        }

        /// <summary>
        /// Collects the matching session keys first and removes them in a second pass. A failed
        /// removal raises an ApplicationException. The zone and criteria holders then drop both
        /// their control lists and their child controls.
        /// </summary>
        private void ClearCriteria()
        {
            var container = SessionContainer.ListCriteriaContainerRules;
            var toRemove = new List<string>();
            foreach (var item in container.Data)
            {
                if (item.Key.StartsWith(this.intent_Mode_Map[this.Intent]))
                {
                    toRemove.Add(item.Key);
                }
            }

            foreach (var key in toRemove)
            {
                ListCriteriaInfo info;
                if (!container.TryRemove(key, out info))
                {
                    throw new ApplicationException("Internal error in EditRule ClearCriteria");
                }
            }

            this.ZoneCriteriaWizard.CriteriaControlsList.Clear();
            this.ZoneCriteriaWizard.Controls.Clear();
            this.CriteriaHolder.CriteriaControlsList.Clear();
            this.CriteriaHolder.Controls.Clear();
        }

        /// <summary>
        /// Appends one column change to the audit list. Created values pass null as oldValue.
        /// </summary>
        private void AddToChanges(List<AuditLogChange> changes, string dbColumnName, string friendlyName, string value, string oldValue)
        {
            changes.Add(new AuditLogChange
            {
                DbColumnName = dbColumnName,
                FriendlyName = friendlyName,
                Value = value,
                OldValue = oldValue
            });
        }
    }
}
