/*
 * Drives one wizard step that creates or edits a single alert configuration: its type,
 * calculation, thresholds, report, email or ticketing outcome, ticket template strings and custom
 * incident field assignments. A new control instance serves each request, so every field is
 * rebuilt from the wizard data container: OnInit wires the auto-postback handlers and loads
 * ticketing choices, and OnStepActivated restores or fetches the current objects in a dependent
 * order. Change handlers write into currentAlertConfig and save the fields back to the container.
 * OnPreRender saves again, rebinds the drop-downs from the fields and re-applies selections and
 * visibility through the Render methods. StoreDataToContainer turns the final state into an added
 * or updated alert plus its report and field assignments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Schema;

using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaControls;
using TormeVan.Controls.CriteriaFX;
using TormeVan.PelroRix;
using TormeVan.Base;
using TormeVan.Common.SessionHelper;
using SharedCommon.Constants;

using System.Linq;
using EDBResult = global::Common.Enums.EDBResult;

namespace TormeVan.Controls.Wizards
{
	/// <summary>
	/// Each postback builds a new instance, so every private field starts at its declared value.
	/// State that must survive between requests goes through WizardReference's data container, the
	/// Settings object or SessionContainer, keyed by the constants declared at the end of the
	/// class.
	/// </summary>
	public class EditAlertControl : SelrifenBaseWizardStepPageControl
	{
        #region <Enums>
            /// <summary>
            /// Cast from TicketingInstanceApiConnection.TypeIntegration in Show_TicketingSettings
            /// to pick which ticketing rows are shown, so the numbers must match the integers the
            /// server returns. A value with no member here matches no case, which leaves only the
            /// header row and work-notes label set.
            /// </summary>
            private enum TypeTicketingSystemId
            {
                ServiceNow = 1,
                HPEMicroFocus = 2,
                JiraOnPremTsId = 3,
                ConnectWise = 4,
                BMCRemedy = 5,
                Cherwell = 6,
            }
        #endregion
        #region <Plumbing>
            #region <Events>
                #region OnInit
                /// <summary>
                /// Runs on every request, initial load and postback alike. The steps run in a fixed
                /// order: focus handling for the posted control, the incident-capable type list,
                /// event wiring, the snow configuration check, ticket templates, fresh
                /// field-assignment collections, the first field drop-down bind, and the client
                /// validation script.
                /// </summary>
                protected override void OnInit(EventArgs e)
                {
                    base.OnInit(e);

                    // Postback reset workaround - http://blog.devart.com/how-to-fix-form-state-in-asp.net-postbacks.html
                    if (Page.IsPostBack && Request.Form["__EVENTTARGET"] != null)
                    {
                        // __EVENTTARGET holds the name of the control that raised the postback;
                        // SetFormState uses it to put the cursor in the next text box.
                        SetFormState(Request.Form["__EVENTTARGET"]);
                    }

                    // The list is an instance field, so it starts empty on each request and holds
                    // exactly one entry after this call.
                    GetAlertForIncidents();

                    // Reset here and set to true only by ClearDataContainer; OnPreRender reads it
                    // to skip rebinding once the wizard has been finished or cancelled.
                    finishOrCancel = false;

                    // Each of these controls posts back as soon as its value changes, and its
                    // handler writes the new value into currentAlertConfig and saves it to the
                    // container. That way an edit survives even if the user never presses a wizard
                    // button.
                    wddAlertType.SelectedIndexChanged += new System.EventHandler(this.wddAlertType_SelectedIndexChanged);
                    wddAlertType.AutoPostBack = true;
                    txtAlertName.TextChanged += new System.EventHandler(this.txtAlertName_TextChanged);
                    txtAlertName.AutoPostBack = true;
                    txtAlertEmails.TextChanged += new System.EventHandler(this.txtAlertEmails_TextChanged);
                    txtAlertEmails.AutoPostBack = true;
                    txtAlertEmailMessage.TextChanged += new System.EventHandler(this.txtAlertEmailMessage_TextChanged);
                    txtAlertEmailMessage.AutoPostBack = true;
                    HtmAttachedCheckBox.CheckedChanged += new System.EventHandler(this.HtmAttachedCheckBox_CheckedChanged);
                    HtmAttachedCheckBox.AutoPostBack = true;
                    HtmInlineCheckBox.CheckedChanged += new System.EventHandler(this.HtmInlineCheckBox_CheckedChanged);
                    HtmInlineCheckBox.AutoPostBack = true;
                    PdfCheckBox.CheckedChanged += new System.EventHandler(this.PdfCheckBox_CheckedChanged);
                    PdfCheckBox.AutoPostBack = true;
                    CsvCheckBox.CheckedChanged += new System.EventHandler(this.CsvCheckBox_CheckedChanged);
                    CsvCheckBox.AutoPostBack = true;
                    TxtCheckBox.CheckedChanged += new System.EventHandler(this.TxtCheckBox_CheckedChanged);
                    TxtCheckBox.AutoPostBack = true;
                    cbEnabled.CheckedChanged += new System.EventHandler(this.cbEnabled_CheckedChanged);
                    cbEnabled.AutoPostBack = true;
                    cbEmailWhenOpenTicketFails.CheckedChanged += new System.EventHandler(this.cbEmailWhenOpenTicketFails_CheckedChanged);
                    cbEmailWhenOpenTicketFails.AutoPostBack = true;
                    wddTicket.SelectedIndexChanged += new System.EventHandler(this.ticket_SelectedIndexChanged);
                    wddTicket.AutoPostBack = true;
                    wddTypes.SelectedIndexChanged += new System.EventHandler(this.wddTypes_SelectedIndexChanged);
                    wddTypes.AutoPostBack = true;
                    neCount.TextChanged += new System.EventHandler(this.neCount_TextChanged);
                    neCount.AutoPostBack = true;
                    neStorage.TextChanged += new System.EventHandler(this.neStorage_TextChanged);
                    neStorage.AutoPostBack = true;
                    neValue.TextChanged += new System.EventHandler(this.neValue_TextChanged);
                    neValue.AutoPostBack = true;
                    neGrowth.TextChanged += new System.EventHandler(this.neGrowth_TextChanged);
                    neGrowth.AutoPostBack = true;
                    neRange.TextChanged += new System.EventHandler(this.neRange_TextChanged);
                    neRange.AutoPostBack = true;
                    wddAlertCriteria.SelectedIndexChanged += new System.EventHandler(this.criteria_SelectedIndexChanged);
                    wddAlertCriteria.AutoPostBack = true;
                    cbWriteToEventViewer.CheckedChanged += new System.EventHandler(this.WriteToEventViewer_CheckedChanged);
                    cbWriteToEventViewer.AutoPostBack = true;
                    cbOnlyAlertNoData.CheckedChanged += new System.EventHandler(this.OnlyAlertNoData_CheckedChanged);
                    cbOnlyAlertNoData.AutoPostBack = true;

                    // These three handlers are wired here without setting AutoPostBack in this
                    // code, so they run on whichever postback next carries the changed value.
                    SelectReportRadioButton.CheckedChanged += new System.EventHandler(this.SelectReportRadioButton_CheckedChanged);
                    wddSavedReports.SelectedIndexChanged += new System.EventHandler(this.wddSavedReports_SelectedIndexChanged);
                    CreateReportRadioButton.CheckedChanged += new System.EventHandler(this.CreateReportRadioButton_CheckedChanged);

                    // The client-side validator runs on every change to the name or email box, in
                    // addition to the server postback.
                    txtAlertName.Attributes.Add("onchange", "ValidateAlertingWizard();");
                    txtAlertEmails.Attributes.Add("onchange", "ValidateAlertingWizard();");

                    // The text is assigned on every request; ValidateValues decides whether the
                    // label is shown.
                    AlertNameCollisionMessage.Text = Resources.Texts.AlertName_NameCollision;

                    // Changing the instance posts back immediately because the field lists and
                    // visible ticketing rows depend on which instance is selected.
                    wddSnowInstance.SelectedIndexChanged += new System.EventHandler(this.wddSnowInstance_SelectedIndexChanged);
                    wddSnowInstance.AutoPostBack = true;

                    // These selection handlers have no AutoPostBack; they only record the chosen
                    // value so RenderSNFieldSettings can restore it later in the same request.
                    ddStaticField.SelectedIndexChanged += new System.EventHandler(this.ddStaticField_SelectedIndexChanged);
                    ddDynamicField.SelectedIndexChanged += new System.EventHandler(this.ddDynamicField_SelectedIndexChanged);
                    ddDynamicZone.SelectedIndexChanged += new System.EventHandler(this.ddDynamicZone_SelectedIndexChanged);
                    lbStaticField.SelectedIndexChanged += new System.EventHandler(this.lbStaticField_SelectedIndexChanged);
                    lbDynamicField.SelectedIndexChanged += new System.EventHandler(this.lbDynamicField_SelectedIndexChanged);
                    defaultImpact.TextChanged += new System.EventHandler(this.defaultImpact_TextChanged);
                    defaultUrgency.TextChanged += new System.EventHandler(this.defaultUrgency_TextChanged);

                    // snowConfigChecked starts false on each new instance, so the configuration is
                    // queried again on every request.
                    if(snowConfigChecked == false)
                    {
                        CheckSnowConfig();
                    }

                    // Fills wddTicket with template file names on every request, before any
                    // handler reads wddTicket.SelectedItem.
                    ConfigureTicketing();

                    // Start empty on each request. SetCustomFieldAssignments replaces or fills
                    // them from the container or the server when the step activates.
                    staticFieldAssignments = new ObservableCollection<TicketingIncidentCustomField>();
                    dynamicFieldAssignments = new ObservableCollection<TicketingIncidentCustomField>();
                    // At this point currentSnowInstance is still null, so this call either reuses
                    // cached lists from the container or binds empty ones. Either way it sets
                    // staticFieldsBound and dynamicFieldsBound, so later calls without rebind
                    // leave the drop-downs alone.
                    BindFieldDDLs();
                    
                    // Registers a delayed call to the client validation function so the wizard
                    // buttons reflect the current inputs after load.
                    RunValidation();

                    // Client helper for numeric inputs: keys with a code above 31 that fall
                    // outside the range written in the function are refused by returning false,
                    // and lower codes pass through.
                    ScriptManager.RegisterStartupScript(this, GetType(), "isNumberKey", @"function isNumberKey(evt){var charCode = (evt.which) ? evt.which : evt.keyCode;if (charCode > 31 && (charCode < 48 || charCode > 51)){return false;}return true;}", true);
                }
                #endregion
                #region GetAlertForIncidents
                /// <summary>
                /// Lists the alert types that may use the incident outcome. Other code compares
                /// entries only by AlertTypeName, so AlertTypeName is the only property set on each
                /// entry.
                /// </summary>
                private void GetAlertForIncidents()
                {		
                    ALERTS_FOR_INCIDENTS_LIST.Add(new AlertConfigType()
                    {
                        AlertTypeName = "Backup Failures"
                    });
                }
                #endregion
                #region OnStepActivated
                /// <summary>
                /// The order of these calls matters. The type list must exist before the current
                /// type is resolved, and the config before the type, because the type comes from
                /// currentAlertConfig.AlertConfigTypeId. The outcome setters call
                /// RefreshAlertConfigTypeCalculations, which fills alertConfigTypeCalculations for
                /// SetCurrentAlertConfigCalculationTypes to search. The calculation must be known
                /// before saved reports are queried by its report GUID, and that list must exist
                /// before one report is picked.
                /// </summary>
                protected override void OnStepActivated()
                {
                    base.OnStepActivated();

                    SetCurrentAlertConfigTypes();
                    SetCurrentAlertConfig();
                    SetCurrentAlertConfigType();
                    SetAlertOutcomeTypes();
                    SetCurrentAlertOutcomeType();
                    SetCurrentAlertConfigCalculationTypes();
                    SetCurrentCreateNewSavedReport();
                    SetCurrentAlertConfigSavedReports();
                    SetCurrentAlertConfigSavedReport();
                    SetCurrentAlertConfigTicket();

                    // Without a configured snow integration the instances are never loaded, so
                    // currentSnowInstance stays null and BindFieldDDLs produces empty field and
                    // zone lists.
                    if (snowConfigured == true)
                    {
                        SetCurrentSnowInstances();
                        SetCurrentSnowInstance();
                    }

                    // Builds the criteria controls for a hidden alert report when
                    // currentAlertCreateNewSavedReport is set and the calculation is not GB used.
                    CreateNewSavedReportControl();
                    DisplaySnowIncidentConfig();

                    // The bound flags were set during OnInit, so with rebind false this call only
                    // refreshes fieldLabels and zoneTypes. It now fetches them when the container
                    // has none and an instance is set. The drop-downs themselves are rebound only
                    // through Show_TicketingSettings, which passes rebind true.
                    BindFieldDDLs();
                    SetCustomFieldAssignments();
                }
                #endregion
                #region BindFieldDDLs
                /// <summary>
                /// Each of fieldLabels and zoneTypes comes from one of three sources. When the
                /// container has no list, it is fetched from the client if an instance is selected
                /// and left empty otherwise. When rebind is true and an instance is set, it is
                /// fetched fresh. Otherwise it is read from the container. The drop-downs are then
                /// bound only the first time in a request or when rebind is true.
                /// </summary>
                private void BindFieldDDLs(bool rebind = false)
                {
                    if (WizardReference.GetDataFromDataContainer(FIELD_LABELS_LIST_KEY) == null)
                    {
                        if (currentSnowInstance != null)
                        {
                            try
                            {
                                fieldLabels = ClientExecutorHolder.Holder.Client.GetIncidentFieldsForInstance(currentSnowInstance);
                            }
                            catch (Exception ex)
                            {
                                // Wraps the failure with the instance display name and keeps the
                                // original exception as InnerException for diagnosis.
                                throw new Exception("There was an error when trying to connect to the ticketing instance: " + currentSnowInstance.DisplayName + " | Details: " + ex.Message, ex);
                            }

                        }
                        else
                        {
                            fieldLabels = new List<TicketingTableFieldLabelName>();
                        }
                    }
                    else if (rebind == true && currentSnowInstance != null)
                    {
                        // The rebind path fetches without the wrapping try, so a connection
                        // failure here surfaces with the client's own exception.
                        fieldLabels = ClientExecutorHolder.Holder.Client.GetIncidentFieldsForInstance(currentSnowInstance);
                    }
                    else
                    {
                        fieldLabels = ((List<TicketingTableFieldLabelName>)WizardReference.GetDataFromDataContainer(FIELD_LABELS_LIST_KEY));
                    }

                    if (WizardReference.GetDataFromDataContainer(ZONE_TYPES_LIST_KEY) == null)
                    {
                        if (currentSnowInstance != null)
                        {
                            // Zone types are not per instance, since GetZoneTypes takes no
                            // argument, but they are only fetched while an instance is selected.
                            zoneTypes = ClientExecutorHolder.Holder.Client.GetZoneTypes().ToList();
                        }
                        else
                        {
                            zoneTypes = new List<AppServer.DataContracts.ZoneType>();
                        }
                    }
                    else if (rebind == true && currentSnowInstance != null)
                    {
                        zoneTypes = ClientExecutorHolder.Holder.Client.GetZoneTypes().ToList();
                    }
                    else
                    {
                        zoneTypes = ((List<AppServer.DataContracts.ZoneType>)WizardReference.GetDataFromDataContainer(ZONE_TYPES_LIST_KEY));
                    }

                    // Sorts the list in place by FieldLabel using string CompareTo, so both field
                    // drop-downs list labels alphabetically under the current culture.
                    fieldLabels.Sort(delegate (TicketingTableFieldLabelName a, TicketingTableFieldLabelName b)
                    {
                        return a.FieldLabel.CompareTo(b.FieldLabel);
                    });

                    // One DataSet feeds both field drop-downs, so the static and dynamic pickers
                    // always offer the same fields in the same order.
                    var ttfllds = ToDataSet(fieldLabels);

                    // Binding again resets the items and their selection, which is why repeat
                    // binds are limited to rebind requests.
                    if (rebind || !staticFieldsBound)
                    {
                        ddStaticField.DataSource = ttfllds;
                        ddStaticField.DataTextField = "FieldLabel";
                        ddStaticField.DataValueField = "FieldName";
                        ddStaticField.DataBind();
                        staticFieldsBound = true;
                    }

                    if (rebind || !dynamicFieldsBound)
                    {
                        ddDynamicField.DataSource = ttfllds;
                        ddDynamicField.DataTextField = "FieldLabel";
                        ddDynamicField.DataValueField = "FieldName";
                        ddDynamicField.DataBind();

                        // Zone types are bound together with the dynamic fields, so the zone list
                        // refreshes only when the dynamic field list does.
                        var ztlds = ToDataSet(zoneTypes);

                        ddDynamicZone.DataSource = ztlds;
                        ddDynamicZone.DataTextField = "Name";
                        ddDynamicZone.DataValueField = "Id";
                        ddDynamicZone.DataBind();
                        dynamicFieldsBound = true;
                    }
                }

                /// <summary>
                /// Builds one DataTable whose columns are the public properties of the static type
                /// T and whose rows follow the list order. For example, two
                /// TicketingTableFieldLabelName items give a table with their property columns,
                /// including FieldLabel and FieldName, and two rows. An empty list gives columns
                /// and no rows, so the bound control ends up empty. A null list throws in the
                /// foreach.
                /// </summary>
                public DataSet ToDataSet<T>(IList<T> list)
                {
                    Type elementType = typeof(T);
                    DataSet ds = new DataSet();
                    DataTable t = new DataTable();
                    ds.Tables.Add(t);

                    foreach (var propInfo in elementType.GetProperties())
                    {
                        // A DataColumn takes no Nullable<> type (a zone type's SuccessThreshold): its underlying type.
                        t.Columns.Add(propInfo.Name, Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType);
                    }

                    foreach (T item in list)
                    {
                        DataRow row = t.NewRow();
                        foreach (var propInfo in elementType.GetProperties())
                        {
                            // DataRow stores a missing value as DBNull.Value, so a null property
                            // becomes DBNull rather than null.
                            row[propInfo.Name] = propInfo.GetValue(item, null) ?? DBNull.Value;
                        }
                        t.Rows.Add(row);
                    }

                    return ds;
                }
                #endregion
                #region SetCustomFieldAssignments
                /// <summary>
                /// Binds the static and dynamic assignment list boxes. With reset true, a saved
                /// alert that has an instance gets its assignments from the server. When the
                /// container already holds a collection, that collection is used and the list box
                /// selection index is kept. Otherwise the server results are split by FieldType
                /// into the two collections.
                /// </summary>
                private void SetCustomFieldAssignments(bool reset = true)
                {
                    var customfieldassignments = new List<TicketingIncidentCustomField>();
                    DataSet dataSet;
                    int selectedIndex;

                    // The add and delete buttons pass reset false so the server copy does not
                    // overwrite the edits made in this wizard session.
                    if(currentAlertConfig != null && currentAlertConfig.AlertConfigId != 0 && currentAlertConfig.SnowInstanceId != null && reset == true)
                    {
                        customfieldassignments = ClientExecutorHolder.Holder.Client.GetCustomIncidentFieldsForAlertConfig(currentAlertConfig);
                    }

                    dataSet = new DataSet();
                    selectedIndex = -1;

                    // Only when the container has no collection yet, as on the first activation,
                    // are the server results added to the collection created in OnInit.
                    if (WizardReference.GetDataFromDataContainer(STATIC_FIELD_ASSIGNMENTS_LIST_KEY) == null)
                    {
                        if (currentAlertConfig != null)
                        {
                            foreach (var element in customfieldassignments)
                            {
                                // FieldType is compared in lower case, and the add buttons create
                                // "static" and "dynamic" in lower case, so server and local
                                // entries match alike.
                                if (element.FieldType.ToLower() == "static")
                                {
                                    staticFieldAssignments.Add(element);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The selected index is read before DataBind below clears the items, and
                        // is re-applied afterwards.
                        staticFieldAssignments = ((ObservableCollection<TicketingIncidentCustomField>)WizardReference.GetDataFromDataContainer(STATIC_FIELD_ASSIGNMENTS_LIST_KEY));
                        var selected = lbStaticField.SelectedItem;
                        if (selected != null)
                        {
                            selectedIndex = lbStaticField.Items.IndexOf(selected);
                        }
                    }

                    dataSet = ToDataSet(staticFieldAssignments);
                    // Computed column that joins the label and value with " | ", so a label
                    // "Priority" with value "2" shows as "Priority | 2" while the item value
                    // remains SnFieldName.
                    dataSet.Tables[0].Columns.Add("Display", typeof(string), "SnFieldLabel + ' | ' + ValueToPopulate");
                    lbStaticField.DataSource = dataSet;
                    lbStaticField.DataTextField = "Display";
                    lbStaticField.DataValueField = "SnFieldName";
                    lbStaticField.DataBind();

                    // -1 clears the selection when nothing was selected before the bind.
                    lbStaticField.SelectedIndex = selectedIndex;

                    selectedIndex = -1;

                    if (WizardReference.GetDataFromDataContainer(DYNAMIC_FIELD_ASSIGNMENTS_LIST_KEY) == null)
                    {
                        foreach (var element in customfieldassignments)
                        {
                            if (element.FieldType.ToLower() == "dynamic")
                            {
                                dynamicFieldAssignments.Add(element);
                            }
                        }
                    }
                    else
                    {
                        dynamicFieldAssignments = ((ObservableCollection<TicketingIncidentCustomField>)WizardReference.GetDataFromDataContainer(DYNAMIC_FIELD_ASSIGNMENTS_LIST_KEY));
                        var selected = lbDynamicField.SelectedItem;
                        if (selected != null)
                        {
                            selectedIndex = lbDynamicField.Items.IndexOf(selected);
                        }
                    }

                    dataSet = ToDataSet(dynamicFieldAssignments);
                    // The dynamic display joins label and zone type name with a bare "|", so
                    // "Location" and zone "Site" show as "Location|Site".
                    dataSet.Tables[0].Columns.Add("Display", typeof(string), " SnFieldLabel + '|' + ZonetypeName");
                    lbDynamicField.DataSource = dataSet;
                    lbDynamicField.DataTextField = "Display";
                    lbDynamicField.DataValueField = "SnFieldName";
                    lbDynamicField.DataBind();

                    lbDynamicField.SelectedIndex = selectedIndex;
                }
                #endregion

                /// <summary>
                /// Adds one static assignment from the chosen field and typed value. Nothing
                /// happens without a field or with a blank value. A field name may appear only once
                /// across both the static and dynamic lists, so adding a field that is already used
                /// in either is ignored. AlertConfigId stays 0 on the element, because
                /// StoreDataToContainer passes the alert id separately with the list.
                /// </summary>
                protected void btnAddStatic_Click(object sender, EventArgs e)
                {
                    var item = ddStaticField.SelectedItem;

                    if (item == null || string.IsNullOrWhiteSpace(txtStaticValue.Text))
                    {
                        return;
                    }

                    if (staticFieldAssignments.Any(x => x.SnFieldName == item.Value) || dynamicFieldAssignments.Any(x => x.SnFieldName == item.Value))
                    {
                        return;
                    }

                    var element = new TicketingIncidentCustomField()
                    {
                        AlertConfigId = 0,
                        FieldType = "static",
                        ValueToPopulate = txtStaticValue.Text,
                        SnFieldLabel = item.Text,
                        SnFieldName = item.Value
                    };

                    staticFieldAssignments.Add(element);

                    // Rebinds both list boxes without fetching from the server, so the new entry
                    // shows at once.
                    SetCustomFieldAssignments(false);

                    // The value box is cleared only after a successful add, so a rejected
                    // duplicate keeps what the user typed.
                    txtStaticValue.Text = string.Empty;
                }

                /// <summary>
                /// Removes the assignment whose SnFieldName equals the selected list box value. The
                /// selected value must match an entry, because First throws when none does.
                /// </summary>
                protected void btnDelStatic_Click(object sender, EventArgs e)
                {
                    var item = lbStaticField.SelectedItem;

                    if (item == null || staticFieldAssignments.Count < 1)
                    {
                        return;
                    }

                    TicketingIncidentCustomField itemToRemove = staticFieldAssignments.Where(f => f.SnFieldName == item.Value).First();
                    staticFieldAssignments.Remove(itemToRemove);

                    // Clears the selection so the rebind does not carry over the index of the
                    // removed row.
                    lbStaticField.SelectedIndex = -1;

                    SetCustomFieldAssignments(false);
                }

                /// <summary>
                /// Copies the static assignments into a List for the client call and shows the text
                /// it returns in the result box. Dynamic assignments are not part of the test
                /// request.
                /// </summary>
                protected void btnCreateTestTicket_Click(object sender, EventArgs e)
                {
                    var staticFields = new List<TicketingIncidentCustomField>();
                    foreach(var element in staticFieldAssignments)
                    {
                        staticFields.Add(element);
                    }

                    txtCreateTestTicket.Text = ClientExecutorHolder.Holder.Client.TestCreateIncidentFromStaticFields(currentSnowInstance, staticFields);
                    txtCreateTestTicket.Visible = true;
                }

                /// <summary>
                /// Adds one dynamic assignment that maps a field to a zone type. Both a field and a
                /// zone must be selected, and the same cross-list uniqueness rule as the static add
                /// applies. ZonetypeId is parsed from the zone drop-down value, which is bound to
                /// the zone type's Id.
                /// </summary>
                protected void btnAddDynamic_Click(object sender, EventArgs e)
                {
                    var item = ddDynamicField.SelectedItem;
                    var zone = ddDynamicZone.SelectedItem;

                    if (item == null || zone == null)
                    {
                        return;
                    }

                    if (staticFieldAssignments.Any(x => x.SnFieldName == item.Value) || dynamicFieldAssignments.Any(x => x.SnFieldName == item.Value))
                    {
                        return;
                    }

                    var element = new TicketingIncidentCustomField()
                    {
                        AlertConfigId = 0,
                        FieldType = "dynamic",
                        ZonetypeId = int.Parse(zone.Value),
                        ZonetypeName = zone.Text,
                        SnFieldLabel = item.Text,
                        SnFieldName = item.Value
                    };

                    dynamicFieldAssignments.Add(element);

                    SetCustomFieldAssignments(false);
                }

                /// <summary>
                /// Mirrors btnDelStatic for the dynamic list, with the same rule that the selected
                /// value must match an entry.
                /// </summary>
                protected void btnDelDynamic_Click(object sender, EventArgs e)
                {
                    var item = lbDynamicField.SelectedItem;

                    if (item == null || dynamicFieldAssignments.Count < 1)
                    {
                        return;
                    }

                    TicketingIncidentCustomField itemToRemove = dynamicFieldAssignments.Where(f => f.SnFieldName == item.Value).First();
                    dynamicFieldAssignments.Remove(itemToRemove);

                    lbDynamicField.SelectedIndex = -1;

                    SetCustomFieldAssignments(false);
                }

                #region OnPreRender
                /// <summary>
                /// Saves first so that every change made by this request's handlers reaches the
                /// container even when a handler skipped saving. Unless the wizard has ended, the
                /// drop-downs are then rebound from the current fields. The Render methods run
                /// after binding because DataBind resets each list's selection.
                /// </summary>
                protected override void OnPreRender(EventArgs e)
                {
                    base.OnPreRender(e);
                    SaveAlertConfigSettingsToContainer();

                    if (!finishOrCancel)
                    {
                        BindAlertConfigType(_alertConfigTypes);
                        BindAlertConfigTypeCalculations();
                        BindAlertConfigTypeSavedReports();
                        BindAlertOutcomeType(_alertOutcomeTypes);
                        BindSnowInstance(_snowInstances);

                        RenderAlertConfigChildControls();
                    }

                    (WizardReference.Page as FramePage).SetWizardButtonsEnablity(false, false, true, true);
                }
                #endregion
                #region Alert Criteria Configure Setting Events
                    #region txtAlertName_TextChanged
                    /// <summary>
                    /// Each of these simple handlers copies one control value into
                    /// currentAlertConfig and stores the fields, so the value survives to the next
                    /// request.
                    /// </summary>
                    private void txtAlertName_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.AlertName = txtAlertName.Text;
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region txtAlertEmails_TextChanged
                    private void txtAlertEmails_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.AlertEmails = txtAlertEmails.Text;
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region txtAlertEmailMessage_TextChanged
                    private void txtAlertEmailMessage_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.AlertEmailMessage = txtAlertEmailMessage.Text;
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region HtmAttachedCheckBox_CheckedChanged
                    /// <summary>
                    /// FileTypes is a plain string of tokens. Checking appends the token, and
                    /// unchecking removes every occurrence with Replace. For example, "html_a"
                    /// followed by checking PDF gives "html_apdf". RenderHeaderSetting still finds
                    /// both through Contains, and StoreDataToContainer rebuilds the string with
                    /// spaces. The checked branch does not save here, but OnPreRender saves later
                    /// in the request.
                    /// </summary>
                    private void HtmAttachedCheckBox_CheckedChanged(object sender, EventArgs e)
                    {
                        if (HtmAttachedCheckBox.Checked == true)
                            currentAlertConfig.FileTypes += "html_a";
                        else
                        {
                            currentAlertConfig.FileTypes = currentAlertConfig.FileTypes.Replace("html_a", "");
                            SaveAlertConfigSettingsToContainer();
                        }
                    }
                    #endregion
                    #region HtmInlineCheckBox_CheckedChanged
                    /// <summary>
                    /// Same token scheme as the attached-HTML box, using "html_i".
                    /// </summary>
                    private void HtmInlineCheckBox_CheckedChanged(object sender, EventArgs e)
                    {
                        if (HtmInlineCheckBox.Checked == true)
                            currentAlertConfig.FileTypes += "html_i";
                        else
                        {
                            currentAlertConfig.FileTypes = currentAlertConfig.FileTypes.Replace("html_i", "");
                            SaveAlertConfigSettingsToContainer();
                        }
                    }
                    #endregion
                    #region PdfCheckBox_CheckedChanged
                    /// <summary>
                    /// Same token scheme, using "pdf".
                    /// </summary>
                    private void PdfCheckBox_CheckedChanged(object sender, EventArgs e)
                    {
                        if (PdfCheckBox.Checked == true)
                            currentAlertConfig.FileTypes += "pdf";
                        else
                        {
                            currentAlertConfig.FileTypes = currentAlertConfig.FileTypes.Replace("pdf", "");
                            SaveAlertConfigSettingsToContainer();
                        }
                    }
                    #endregion
                    #region CsvCheckBox_CheckedChanged
                    /// <summary>
                    /// Same token scheme, using "csv".
                    /// </summary>
                    private void CsvCheckBox_CheckedChanged(object sender, EventArgs e)
                    {
                        if (CsvCheckBox.Checked == true)
                            currentAlertConfig.FileTypes += "csv";
                        else
                        {
                            currentAlertConfig.FileTypes = currentAlertConfig.FileTypes.Replace("csv", "");
                            SaveAlertConfigSettingsToContainer();
                        }
                    }
                    #endregion
                    #region TxtCheckBox_CheckedChanged
                    /// <summary>
                    /// Same token scheme, using "txt".
                    /// </summary>
                    private void TxtCheckBox_CheckedChanged(object sender, EventArgs e)
                    {
                        if (TxtCheckBox.Checked == true)
                            currentAlertConfig.FileTypes += "txt";
                        else
                        {
                            currentAlertConfig.FileTypes = currentAlertConfig.FileTypes.Replace("txt", "");
                            SaveAlertConfigSettingsToContainer();
                        }
                    }
                    #endregion
                    #region cbEnabled_CheckedChanged
                    /// <summary>
                    /// Stores the enabled flag; StoreDataToContainer copies the check box again at
                    /// save time.
                    /// </summary>
                    private void cbEnabled_CheckedChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.Enabled = cbEnabled.Checked;
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion

                    #region cbEmailWhenOpenTicketFails_CheckedChanged
                    /// <summary>
                    /// Only visible for the incident outcome, as set in DisplaySnowIncidentConfig,
                    /// and re-read from the check box in StoreDataToContainer.
                    /// </summary>
                    private void cbEmailWhenOpenTicketFails_CheckedChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.EmailWhenOpenTicketFails = cbEmailWhenOpenTicketFails.Checked;
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion

                    #region wddTypes_SelectedIndexChanged
                    /// <summary>
                    /// Resets everything that depends on the alert type. It clears cached criteria
                    /// reports, resolves the new type and its calculations, turns off the
                    /// event-viewer flags, selects the type's first calculation, reloads its saved
                    /// reports and clears the report choice. It then loads the type's default
                    /// threshold. Types named "Data Collection Failures" or "Storage" also get
                    /// extra handling.
                    /// </summary>
                    private void wddTypes_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        FlushAllCachedReportsFromContainer();

                        int selectedItem = Int32.Parse(wddTypes.SelectedItem.Value);
                        currentAlertConfigType = _alertConfigTypes.Find(delegate(AlertConfigType alertConfigType) { return alertConfigType.AlertConfigTypeId == selectedItem; });
                        // Must reset this for selected smartkey
                        currentAlertConfig.AlertConfigTypeId = currentAlertConfigType.AlertConfigTypeId;
                        // Re-resolves currentAlertConfigType from _alertConfigTypes using the id
                        // just written into the config.
                        SetCurrentAlertConfigType();
                        RefreshAlertConfigTypeCalculations();
                        currentAlertConfig.WriteToEventViewer = false;
                        currentAlertConfig.OnlyAlertNoData = false;

                        // Takes the first entry of the type's own Calculations list, then loads
                        // the saved reports for that calculation's report GUID.
                        currentAlertConfigTypeCalculation = currentAlertConfigType.Calculations.First();
                        SetCurrentAlertConfigSavedReports();
                        currentAlertConfigSavedReport = null;
                        currentAlertCreateNewSavedReport = false;


                        // A type change replaces any threshold the user typed with the type's
                        // default count.
                        currentAlertConfig.SignalIfMoreThanCount = currentAlertConfigType.DefaultSignalMoreThanCount;

                        if (currentAlertConfigType.AlertTypeName == "Data Collection Failures" ||
                            currentAlertConfigType.AlertTypeName == "Storage" ||
                            currentAlertConfigType.AlertTypeName == "Storage")
                        {
                            //Don't display SmartAlert Custom reports, except for GB Used. Their heartbeat depends on querying squenceids which is not
                            // possible with custom reports.
                            if (currentAlertConfigTypeCalculation?.AlertConfigTypeCalculationAlias != "storage_threshold_gb_used")
                            {
                                // These types use a new hidden report unless the calculation is GB
                                // used, so the criteria controls are built right away.
                                currentAlertCreateNewSavedReport = true;
                                CreateNewSavedReportControl();
                            }

                            // Doesn't support Incidents for this types as well
                            wddTicket.SelectedValue = "";
                            // These types do not take ticket templates, so the template selection
                            // and its XML are cleared and the ticketing row is hidden.
                            clearTicketingTemplate();
                            // Removing first leaves exactly one visibility entry in the style
                            // collection before the new value is added.
                            trTicketing.Style.Remove(HtmlTextWriterStyle.Visibility);
                            trTicketing.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
                        }

                        SaveAlertConfigSettingsToContainer();
                    }

                    /// <summary>
                    /// Empties the template inputs. TicketUserInput is cleared, then reloaded,
                    /// which reads no template when the selection is blank. The input table is
                    /// rebuilt and the posted values are read back. Finally TicketTemplatesXml is
                    /// set to null so no template travels with the config.
                    /// </summary>
                    private void clearTicketingTemplate()
                    {
                        Settings.TicketUserInput.Clear();
                        LoadTicketTemplateInputFields();
                        LoadTicketUserInput();
                        LoadUserInputFields();
                        currentAlertConfig.TicketTemplatesXml = null;
                    }
                    #endregion
                    #region neCount_TextChanged
                    /// <summary>
                    /// int.Parse throws FormatException on empty or non-integer text. neCount,
                    /// neGrowth and neValue all write SignalIfMoreThanCount, which is why
                    /// RenderCountSetting fills all three from that one property.
                    /// </summary>
                    private void neCount_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.SignalIfMoreThanCount = int.Parse(neCount.Text);
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region neGrowth_TextChanged
                    /// <summary>
                    /// Shares SignalIfMoreThanCount with neCount and neValue; the last changed box
                    /// wins.
                    /// </summary>
                    private void neGrowth_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.SignalIfMoreThanCount = int.Parse(neGrowth.Text);
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region neStorage_TextChanged
                    /// <summary>
                    /// neStorage and neRange both write SignalIfLessThanCount, so they always
                    /// render the same number.
                    /// </summary>
                    private void neStorage_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.SignalIfLessThanCount = int.Parse(neStorage.Text);
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region neRange_TextChanged
                    /// <summary>
                    /// Shares SignalIfLessThanCount with neStorage.
                    /// </summary>
                    private void neRange_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.SignalIfLessThanCount = int.Parse(neRange.Text);
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region neValue_TextChanged
                    /// <summary>
                    /// Third writer of SignalIfMoreThanCount; see neCount.
                    /// </summary>
                    private void neValue_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.SignalIfMoreThanCount = int.Parse(neValue.Text);
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region defaultImpact_TextChanged
                    /// <summary>
                    /// DefaultImpact is nullable. RenderDefaultSNSettings shows "0" for null, and
                    /// the value becomes a stored 0 only if the text change event fires.
                    /// </summary>
                    private void defaultImpact_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.DefaultImpact = int.Parse(defaultImpact.Text);
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region defaultUrgency_TextChanged
                    /// <summary>
                    /// Same rule as defaultImpact, for DefaultUrgency.
                    /// </summary>
                    private void defaultUrgency_TextChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.DefaultUrgency = int.Parse(defaultUrgency.Text);
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region criteria_SelectedIndexChanged
                    /// <summary>
                    /// Switches the calculation chosen in the criteria list. An id that is not in
                    /// alertConfigTypeCalculations leaves the state as it is. Otherwise the
                    /// calculation alias goes into the config, the saved reports for the new report
                    /// GUID are loaded, the report choice is cleared, and a hidden report is
                    /// rebuilt if the create option is on.
                    /// </summary>
                    private void criteria_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        int selectedItem = Int32.Parse(wddAlertCriteria.SelectedItem.Value);
                        currentAlertConfigTypeCalculation = Array.Find(
                            alertConfigTypeCalculations,
                            delegate(AlertConfigTypeCalculation element) { return element.AlertConfigTypeCalculationId == selectedItem; }
                        );
                        if (currentAlertConfigTypeCalculation == null) return;
                        // GB used never gets a hidden custom report, so the create option is
                        // switched off before the check below reads it.
                        if (currentAlertConfigTypeCalculation.AlertConfigTypeCalculationAlias == "storage_threshold_gb_used")
                        {
                            // No custom saved reports are created for GB used.
                            CreateReportRadioButton.Checked = false;
                        }
                        currentAlertConfig.CalculationType = currentAlertConfigTypeCalculation.AlertConfigTypeCalculationAlias;
                        SetCurrentAlertConfigSavedReports();				// Get any saved reports already in DB.

                        currentAlertConfigSavedReport = null;

                        if ((CreateReportRadioButton.Checked == true))
                        {
                            currentAlertCreateNewSavedReport = true;
                            currentAlertConfig.SavedReportId = 0;			// Clear any existing selected value.
                            CreateNewSavedReportControl();
                        }

                        // Syncs the radio buttons and create panel with whether the cached session
                        // report is a hidden alert report.
                        ShowHideCustomReportControls();
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region cbWriteToEventViewer_CheckedChanged
                    private void WriteToEventViewer_CheckedChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.WriteToEventViewer = cbWriteToEventViewer.Checked;
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region cbOnlyAlertNoData_CheckedChanged
                    private void OnlyAlertNoData_CheckedChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.OnlyAlertNoData = cbOnlyAlertNoData.Checked;
                        SaveAlertConfigSettingsToContainer();
                    }
                    #endregion
                    #region SelectReportRadioButton_CheckedChanged
                    /// <summary>
                    /// Switches back to an existing report. It clears the stored report id and the
                    /// create flag, drops cached criteria reports, and reruns the type-change
                    /// handler, which reads wddTypes and ignores the sender it is given. The
                    /// calculation and report list are therefore reset as if the type had been
                    /// chosen again.
                    /// </summary>
                    private void SelectReportRadioButton_CheckedChanged(object sender, EventArgs e)
                    {
                        currentAlertConfig.SavedReportId = 0;		// Clear the selected value.
                        currentAlertCreateNewSavedReport = false;	// No custom reports.
                        FlushAllCachedReportsFromContainer();
                        wddTypes_SelectedIndexChanged(sender, e);
                        ShowHideCustomReportControls();
                    }
                    #endregion
                    #region wddSavedReports_SelectedIndexChanged
                    /// <summary>
                    /// Resolves the chosen report by id from the list loaded for the current
                    /// calculation. OnPreRender then stores it through
                    /// SetSavedReportRawToContainer.
                    /// </summary>
                    private void wddSavedReports_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        int selectedItem = Int32.Parse(wddSavedReports.SelectedItem.Value);
                        currentAlertConfigSavedReport = currentAlertConfigSavedReports.Find(delegate(SavedReportRaw element) { return element.savedreport_id == selectedItem; });
                    }
                    #endregion
                    #region CreateReportRadioButton_CheckedChanged
                    /// <summary>
                    /// Switches to a new hidden report. The stored report id is set to 0 so
                    /// CreateNewSavedReportControl builds a new report in memory rather than
                    /// loading the saved one.
                    /// </summary>
                    private void CreateReportRadioButton_CheckedChanged(object sender, EventArgs e)
                    {
                        FlushAllCachedReportsFromContainer();
                        currentAlertCreateNewSavedReport = true;
                        currentAlertConfig.SavedReportId = 0;
                        CreateNewSavedReportControl();
                        ShowHideCustomReportControls();
                    }
                    #endregion

                    #region SNOW region
                        #region wddAlertType_SelectedIndexChanged
                        /// <summary>
                        /// Switches between outcome types by id, for example email and incident,
                        /// stores the id on the config, refreshes the calculations for the current
                        /// type and re-applies the layout for that outcome.
                        /// </summary>
                        private void wddAlertType_SelectedIndexChanged(object send, EventArgs e)
                        {
                            int selectedItem = Int32.Parse(wddAlertType.SelectedItem.Value);
                            currentAlertOutcomeType = _alertOutcomeTypes.Find(delegate (AlertOutcomeType outcomeType) { return outcomeType.AlertOutcomeTypeID == selectedItem; });
                            currentAlertConfig.OutcomeTypeId = currentAlertOutcomeType.AlertOutcomeTypeID;
                            RefreshAlertConfigTypeCalculations();
                            DisplaySnowIncidentConfig();
                        }
                        #endregion
                    #endregion
                    /// <summary>
                    /// When the current alert type is not in ALERTS_FOR_INCIDENTS_LIST, only
                    /// outcome id 1 is offered. For example, "Backup Failures" gets every outcome
                    /// and any other type name gets just id 1. Only the local parameter is
                    /// filtered; _alertOutcomeTypes keeps every outcome.
                    /// </summary>
                    private void BindAlertOutcomeType(List<AlertOutcomeType> alertOutcomeTypes)
                    {
                        if (!ALERTS_FOR_INCIDENTS_LIST.Any(x => x.AlertTypeName == currentAlertConfigType.AlertTypeName))
                        {
                            alertOutcomeTypes = alertOutcomeTypes.Where(x => x.AlertOutcomeTypeID == 1).ToList();
                        }
                        wddAlertType.DataSource = alertOutcomeTypes;
                        wddAlertType.DataTextField = "AlertOutcomeTypeDescription";
                        wddAlertType.DataValueField = "AlertOutcomeTypeID";
                        wddAlertType.DataBind();
                    }

                    /// <summary>
                    /// Shows the ticketing rows only for outcome id 2 with a selected instance,
                    /// after rebinding the field and zone lists for that instance. Each
                    /// TypeIntegration value shows its own set of rows. In every other case all
                    /// ticketing rows are hidden.
                    /// </summary>
                    private void Show_TicketingSettings(TicketingInstanceApiConnection instance)
                    {
                        if (currentAlertOutcomeType.AlertOutcomeTypeID == 2 && instance != null)
                        {
                            BindFieldDDLs(true);
                            lblDetailsForWorknotes.Text = "Details for Work Notes:";
                        // The header row is shown first, and some cases below hide it again.
                        sndefaultsHeader.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                        // TypeIntegration is an integer cast straight to the enum, so only the six
                        // declared values reach a case.
                        switch ((TypeTicketingSystemId)instance.TypeIntegration)
                            {
                            // Value 1 shows impact, urgency, static fields, zone fields, work
                            // notes and the instance row, and hides the header and both
                            // test-ticket rows.
                            case TypeTicketingSystemId.ServiceNow:
                                sndefaultsHeader.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                sndefaultImpacttr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                sndefaultUrgencytr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snStaticFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snZoneFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snDetailForWorkNotestr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                txtDetailsForWorknotes.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snowInstancetr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                trCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "none");
                                trTxtCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "none");
                                break;
                            // Value 3 relabels the notes as comments, shows urgency, notes and
                            // static fields, and hides impact, zone fields and the test-ticket
                            // rows.
                            case TypeTicketingSystemId.JiraOnPremTsId:
                                lblDetailsForWorknotes.Text = "Details For Comments:";
                                sndefaultUrgencytr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snDetailForWorkNotestr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                txtDetailsForWorknotes.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snStaticFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                sndefaultImpacttr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                snZoneFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                trCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "none");
                                trTxtCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "none");
                                break;
                            // Value 5 keeps only static fields and the test-ticket rows; impact,
                            // urgency, zones and notes are hidden.
                            case TypeTicketingSystemId.BMCRemedy:
                                sndefaultImpacttr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                sndefaultUrgencytr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                snStaticFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snZoneFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                snDetailForWorkNotestr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                txtDetailsForWorknotes.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                trCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                trTxtCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                break;
                            // Value 4 shows impact, urgency, static fields and test tickets, and
                            // hides zones and notes.
                            case TypeTicketingSystemId.ConnectWise:
                                sndefaultImpacttr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                sndefaultUrgencytr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snStaticFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                trCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                trTxtCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                snZoneFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                snDetailForWorkNotestr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                txtDetailsForWorknotes.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                break;
                            // Value 2 uses the same layout as value 4.
                            case TypeTicketingSystemId.HPEMicroFocus:
                                sndefaultImpacttr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                sndefaultUrgencytr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                snStaticFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                                trCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                trTxtCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                snZoneFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                snDetailForWorkNotestr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                txtDetailsForWorknotes.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                                break;
                            // Value 6 hides the header, impact, urgency, zones and notes, and
                            // shows static fields and test tickets.
                            case TypeTicketingSystemId.Cherwell:
                                sndefaultsHeader.Style.Add(HtmlTextWriterStyle.Display, "none");
                                 sndefaultImpacttr.Style.Add(HtmlTextWriterStyle.Display, "none");
                                sndefaultUrgencytr.Style.Add(HtmlTextWriterStyle.Display, "none");
                                snZoneFieldstr.Style.Add(HtmlTextWriterStyle.Display, "none");
                                snDetailForWorkNotestr.Style.Add(HtmlTextWriterStyle.Display, "none");
                                txtDetailsForWorknotes.Style.Add(HtmlTextWriterStyle.Display, "none");
                                snStaticFieldstr.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                trCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                trTxtCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "table-row");
                                break;
                        }
                        }
                        else
                        {
                            // Email outcome or no instance: the ticketing detail rows are hidden.
                            sndefaultsHeader.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                            sndefaultImpacttr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                            sndefaultUrgencytr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                            snStaticFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                            snZoneFieldstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                            snDetailForWorkNotestr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                            txtDetailsForWorknotes.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                        trCreateTestTicket.Style.Add(HtmlTextWriterStyle.Display, "none");
                        }
                    }

                    #region wddSnowInstance_SelectedIndexChanged
                    /// <summary>
                    /// Selects the instance by InstanceId, clears any earlier test-ticket result,
                    /// records the instance id on the config and re-applies the ticketing layout,
                    /// which also rebinds the field lists for this instance.
                    /// </summary>
                    private void wddSnowInstance_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        int selectedItem = Int32.Parse(wddSnowInstance.SelectedItem.Value);

                        //reset create test ticket message
                        txtCreateTestTicket.Text = "";
                        txtCreateTestTicket.Visible = false;

                        currentSnowInstance = _snowInstances.Find(delegate (TicketingInstanceApiConnection snowInstance) { return snowInstance.InstanceId == selectedItem; });
                        currentAlertConfig.SnowInstanceId = currentSnowInstance.InstanceId;
                        Show_TicketingSettings(currentSnowInstance);
                    }
                    #endregion

                    #region ddStaticField_SelectedIndexChanged
                    /// <summary>
                    /// The field holds the value only for this request, since it is not written to
                    /// the container; RenderSNFieldSettings reads it during OnPreRender.
                    /// </summary>
                    private void ddStaticField_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        currentStaticFieldName = ddStaticField.SelectedItem.Value;
                    }
                    #endregion
                    #region ddDynamicField_SelectedIndexChanged
                    /// <summary>
                    /// Same per-request memory as ddStaticField, for the dynamic field drop-down.
                    /// </summary>
                    private void ddDynamicField_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        currentDynamicFieldName = ddDynamicField.SelectedItem.Value;
                    }
                    #endregion
                    #region ddDynamicZone_SelectedIndexChanged
                    /// <summary>
                    /// Same per-request memory, for the zone drop-down.
                    /// </summary>
                    private void ddDynamicZone_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        currentDynamicZoneName = ddDynamicZone.SelectedItem.Value;
                    }
                    #endregion
                    #region lbStaticField_SelectedIndexChanged
                    /// <summary>
                    /// Lets RenderSNFieldSettings reselect the same assignment after the list box
                    /// is rebound.
                    /// </summary>
                    private void lbStaticField_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        currentlbStaticSelectedValue = lbStaticField.SelectedItem.Value;
                    }
                    #endregion
                    #region lbDynamicField_SelectedIndexChanged
                    /// <summary>
                    /// Same as the static list box, for dynamic assignments.
                    /// </summary>
                    private void lbDynamicField_SelectedIndexChanged(object sender, EventArgs e)
                    {
                        currentlbDynamicSelectedValue = lbDynamicField.SelectedItem.Value;
                    }
                    #endregion

                #endregion
                #region Binding
                    #region BindSnowInstance, BindAlertConfigType, BindAlertConfigTypeCalculations, BindAlertConfigTypeSavedReports
                /// <summary>
                /// Instances are shown by DisplayName and keyed by InstanceId, which
                /// wddSnowInstance_SelectedIndexChanged parses back as an int.
                /// </summary>
                private void BindSnowInstance(List<TicketingInstanceApiConnection> snowInstance)
                {
                    wddSnowInstance.DataSource = snowInstance;
                    wddSnowInstance.DataTextField = "DisplayName";
                    wddSnowInstance.DataValueField = "InstanceId";
                    wddSnowInstance.DataBind();
                }

                /// <summary>
                /// Binds a copy, so _alertConfigTypes itself is not filtered. With outcome id 2
                /// only types named in ALERTS_FOR_INCIDENTS_LIST remain. A null outcome counts as
                /// not 2 through the ?. operator.
                /// </summary>
                private void BindAlertConfigType(List<AlertConfigType> alertConfigType)
                {
                    List<AlertConfigType> alertConfigTypeList = new List<AlertConfigType>();
                    alertConfigTypeList.AddRange(alertConfigType);
                    if (currentAlertOutcomeType?.AlertOutcomeTypeID == 2) //Only SNOW supported types
                    {
                        alertConfigTypeList.Clear();
                        alertConfigTypeList.AddRange(alertConfigType.Where(x => ALERTS_FOR_INCIDENTS_LIST.Any(a => x.AlertTypeName == a.AlertTypeName)));
                    }
                    wddTypes.DataSource = alertConfigTypeList;
                    wddTypes.DataTextField = "AlertTypeName";
                    wddTypes.DataValueField = "AlertConfigTypeId";
                    wddTypes.DataBind();
                }

                /// <summary>
                /// Binds in the order of the array, which RefreshAlertConfigTypeCalculations may
                /// have reordered to put one calculation first.
                /// </summary>
                private void BindAlertConfigTypeCalculations()
                {
                    wddAlertCriteria.DataSource = alertConfigTypeCalculations.ToList();
                    wddAlertCriteria.DataTextField = "AlertConfigTypeCalculationName";
                    wddAlertCriteria.DataValueField = "AlertConfigTypeCalculationId";
                    wddAlertCriteria.DataBind();
                }

                /// <summary>
                /// Report names here already carry the default markers that
                /// SetCurrentAlertConfigSavedReports appended.
                /// </summary>
                private void BindAlertConfigTypeSavedReports()
                {
                    wddSavedReports.DataSource = currentAlertConfigSavedReports;
                    wddSavedReports.DataTextField = "savedreport_name";
                    wddSavedReports.DataValueField = "savedreport_id";
                    wddSavedReports.DataBind();
                }

                /// <summary>
                /// Builds an unsaved hidden report of the calculation's default derived type, using
                /// the default report only for its type id and GUID. The id is 0 and the name
                /// starts with the marker that IsCustomAlertReport looks for. Two separate NewGuid
                /// calls mean the name's GUID differs from savedreport_guid. StoreDataToContainer
                /// is where such a report is actually saved.
                /// </summary>
                private SavedReport CreateAlertNewSavedReport()
                {
                    SavedReport defaultSR = ClientExecutorHolder.Holder.Client.GetDefaultSavedReportByTypeGUID(currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid);

                    var newSavedReport = new SavedReport
                    {
                        savedreport_id = 0,			// New savedreport_id == 0
                        savedreport_guid = Guid.NewGuid(),
                        reportderivedtype_id = defaultSR.reportderivedtype_id,
                        reportderivedtype_guid = defaultSR.reportderivedtype_guid,
                        savedreport_name = "[HIDDEN_ALERT_REPORT]-" + Guid.NewGuid().ToString(),
                        ScheduleGroupId = 0,
                        IsScheduleEnabled = true,
                        annotation = string.Empty,
                        isGlobalDefault = false,
                        isPrivateDefault = false,
                        SchedulePriority = ESchedulePriority.Normal,
                        isHidden = true
                    };
                    return newSavedReport;
                }
                #endregion
            #endregion
            #endregion
            #region Settings and container
            /// <summary>
            /// Lazily resolves the wizard data under storageName. It is created and stored on first
            /// use, then cached in _settings for the rest of the request, so every caller shares
            /// one TicketUserInput list.
            /// </summary>
            public EditAlertWizardData Settings
                {
                    get
                    {
                        if (_settings == null)
                        {
                            _settings = WizardReference.GetDataFromDataContainer(storageName) as EditAlertWizardData;
                            if (_settings == null)
                            {
                                _settings = new EditAlertWizardData();
                                WizardReference.SetDataToDataContainer(storageName, _settings);
                            }
                        }
                        return _settings;
                    }
                }

                /// <summary>
                /// Needs wddTicket to have a selected item. With a template chosen, its text is
                /// loaded and its keys with their defaults become TicketUserInput. Strings already
                /// saved on the config then replace defaults by key. For example, template keys A=a
                /// and B=b with a saved B=x give A=a, B=x. Saved keys the template lacks are
                /// ignored.
                /// </summary>
                private void LoadTicketTemplateInputFields()
                {
                    if(string.IsNullOrEmpty(wddTicket.SelectedItem.Value) == false)
                    {
                        string str = ClientExecutorHolder.Holder.Client.LoadTemplateFileText(wddTicket.SelectedItem.Value);
                        if (string.IsNullOrEmpty(str) == false)
                        {
                            Settings.TicketUserInput = new List<KeyValuePair<string, string>>(ClientExecutorHolder.Holder.Client.GetTextKeysAndDefaults(str));
                        }
                    }

                    if (Settings.TicketUserInput.Count > 0 && currentAlertConfig != null)
                    {
                        // They may be strings defined in the current alertconfig that were not available before reading
                        // the template.  Replace default values with user-defined strings.

                        List<KeyValuePair<string, string>> userStrings = new List<KeyValuePair<string, string>>(ClientExecutorHolder.Holder.Client.GetTemplateUserStrings(currentAlertConfig));

                        for (int i = 0; userStrings != null && userStrings.Count > i; i++)
                        {
                            for (int j = 0; j < Settings.TicketUserInput.Count; j++)
                            {
                                if (userStrings[i].Key == Settings.TicketUserInput[j].Key)
                                {
                                    Settings.TicketUserInput[j] = userStrings[i];
                                    // Keys are matched to their first occurrence only, so one
                                    // saved string updates one entry.
                                    break;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Rebuilds the input table from TicketUserInput with one row per key. The key is
                /// escaped for markup with SecurityElement.Escape, and each text box is named
                /// "tbTicketUserText" plus its index. LoadUserInputFields relies on that naming to
                /// find the posted values.
                /// </summary>
                private void LoadTicketUserInput()
                {
                    tbTicket.Rows.Clear();

                    if (this.Settings == null || Settings.TicketUserInput == null)
                        return;

                    for (int i = 0; i < Settings.TicketUserInput.Count; i++)
                    {
                        TableRow tableRow = new TableRow();

                        // Used white-space:nowrap to keep existing format on reload.
                        TableCell tableCell = new TableCell();
                        tableCell.Style.Add(HtmlTextWriterStyle.VerticalAlign, "top");
                        tableCell.Style.Add(HtmlTextWriterStyle.WhiteSpace, "nowrap");
                        tableCell.Style.Add(HtmlTextWriterStyle.TextAlign, "right");
                        tableCell.Style.Add(HtmlTextWriterStyle.PaddingTop, "5px");
                        tableCell.Style.Add(HtmlTextWriterStyle.PaddingBottom, "10px");
                        tableCell.Controls.Add(new LiteralControl(System.Security.SecurityElement.Escape(Settings.TicketUserInput[i].Key) + ": "));
                        tableRow.Cells.Add(tableCell);

                        TableCell tableCell1 = new TableCell();

                        TextBox tbTicketUserText = new TextBox();
                        tbTicketUserText.ID = "tbTicketUserText" + i.ToString();
                        tbTicketUserText.Width = Unit.Pixel(300);
                        tbTicketUserText.Text = Settings.TicketUserInput[i].Value;
                        // The text box is placed in the same cell as the label, and the second
                        // cell is added empty.
                        tableCell.Controls.Add(tbTicketUserText);

                        tableRow.Cells.Add(tableCell1);

                        tbTicket.Rows.Add(tableRow);
                    }
                }
                /// <summary>
                /// Reads each row's text box straight from Request.Form. The posted name is built
                /// by swapping the table's ID in its ClientID for "tbTicketUserText", turning
                /// underscores into $ and appending the index. For example, "ctl00_step_tbTicket"
                /// becomes "ctl00$step$tbTicketUserText0". A box that was not posted yields null,
                /// which replaces that entry's value.
                /// </summary>
                private void LoadUserInputFields()
                {
                    for (int i = 0; i < Settings.TicketUserInput.Count; i++)
                    {
                        string str = tbTicket.ClientID.Replace(tbTicket.ID, "tbTicketUserText").Replace('_', '$') + i.ToString();
                        string text = Request.Form[str];

                        Settings.TicketUserInput[i] = new KeyValuePair<string, string>(Settings.TicketUserInput[i].Key, text);
                    }
                }
                /// <summary>
                /// Compares the posting control's name, with $ turned into _, against ClientIDs.
                /// After an auto-postback from the name box the cursor goes to the email box, and
                /// after one from the email box it goes to the message box.
                /// </summary>
                private void SetFormState(string eventTarget)
                {
                    if (string.Compare(eventTarget.Replace("$", "_"), txtAlertName.ClientID) == 0)
                    {
                        SendCursorToEnd(txtAlertEmails);
                    }
                    else if (string.Compare(eventTarget.Replace("$", "_"), txtAlertEmails.ClientID) == 0)
                    {
                        SendCursorToEnd(txtAlertEmailMessage);
                    }
                }
                /// <summary>
                /// A new template selection clears and reloads the inputs. The template file name
                /// and the current strings are then written into the config through the client. A
                /// blank selection drops TicketTemplatesXml instead.
                /// </summary>
                private void ticket_SelectedIndexChanged(object sender, EventArgs e)
                {
                    Settings.TicketUserInput.Clear();
                    LoadTicketTemplateInputFields();
                    LoadTicketUserInput();		// Clear the user input fields.
                    LoadUserInputFields();		// Get the actual values.

                    if (string.IsNullOrEmpty(wddTicket.SelectedValue) == false)
                    {
                        currentAlertConfig = ClientExecutorHolder.Holder.Client.SetTemplateFileName(currentAlertConfig, wddTicket.SelectedValue);
                        currentAlertConfig = ClientExecutorHolder.Holder.Client.SetTemplateUserStrings(currentAlertConfig, Settings.TicketUserInput.ToArray());
                    }
                    else
                    {
                        currentAlertConfig.TicketTemplatesXml = null;
                    }

                    SaveAlertConfigSettingsToContainer();
                }
                /// <summary>
                /// Defers the client validator by 100 ms through a startup script registered under
                /// a fixed key, so it is added once per request.
                /// </summary>
                private void RunValidation()
                {
                    ScriptManager.RegisterStartupScript(this, GetType(),
                        "RunValidation", "setTimeout(function(){ValidateAlertingWizard();}, 100);", true);
                }
                /// <summary>
                /// Registration is keyed "SendCursorToEnd", and ScriptManager ignores a second
                /// registration with the same type and key, so only the first call in a request
                /// takes effect.
                /// </summary>
                private void SendCursorToEnd(TextBox textBox)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(),
                        "SendCursorToEnd", @"setTimeout(function() { Selrifen.Utils.SendCursorToEnd('#" + textBox.ClientID + @"');} ,200);", true);
                }
            #endregion
            #region Methods
                #region ConfigureTicketing
                /// <summary>
                /// With no template files, the picker and input table are hidden both server-side
                /// and by style. Otherwise a help icon is set and each file name is added as an
                /// item whose text and value are both the name. Because OnInit calls this, the
                /// items are added on every request.
                /// </summary>
                private void ConfigureTicketing()
                {
                    // Populate the ticket combo box.
                    string[] str = ClientExecutorHolder.Holder.Client.GetTicketTemplateFiles();
                    if (str == null || str.Length == 0)
                    {
                        wddTicket.Visible = false;
                        tbTicket.Visible = false;

                        wddTicket.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
                        tbTicket.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
                    }
                    else
                    {
                        aTicketInstructions.InnerHtml = "<img src='" + "images/help.png" + "' alt='?' style='border-style: none' border='0' />";
                        aTicketInstructions.Style.Add(HtmlTextWriterStyle.VerticalAlign, "bottom");
                        for (int i = 0; i < str.Length; i++)
                        {
                            wddTicket.Items.Add(str[i]);
                        }
                    }
                }
                #endregion
                /// <summary>
                /// Switches the form between the email and incident layouts. Outcome id 2 hides the
                /// message and attachment rows, shows the instance row, narrows the email box,
                /// shows the fail-over check box and clears the ticket template. Any other outcome
                /// restores the email layout and hides the ticketing rows through
                /// Show_TicketingSettings(null). currentAlertOutcomeType must be set before this
                /// runs.
                /// </summary>
                private void DisplaySnowIncidentConfig()
            {
                if (currentAlertOutcomeType.AlertOutcomeTypeID == 2)
                {
                    emailMessagetr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                    attachmentstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                    snowInstancetr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                    lblEmailAdress.Visible = false;
                    lblEmailAdress_ticketingalert.Visible = true;
                    txtAlertEmails.Width = Unit.Pixel(360);
                    cbEmailWhenOpenTicketFails.Visible = true;
                    lblConfigureAlert.Text = "Configure Alert";
                            wddTicket.SelectedValue = "";
                            clearTicketingTemplate();
                            trTicketing.Style.Remove(HtmlTextWriterStyle.Visibility);
                            trTicketing.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");

                        }
                        else
                        {
                    snowInstancetr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "none");
                    lblEmailAdress.Visible = true;
                    lblEmailAdress_ticketingalert.Visible = false;
                    txtAlertEmails.Width = Unit.Pixel(400);
                    cbEmailWhenOpenTicketFails.Visible = false;
                    Show_TicketingSettings(null);
                    emailMessagetr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                    attachmentstr.Style.Add(System.Web.UI.HtmlTextWriterStyle.Display, "table-row");
                    lblConfigureAlert.Text = "Configure Alert";
                    trTicketing.Style.Remove(HtmlTextWriterStyle.Visibility);
                    trTicketing.Style.Add(HtmlTextWriterStyle.Visibility, "visible");

                }
                        }
            #region CheckSnowConfig
            /// <summary>
            /// Takes the first returned value as a boolean. An unparsable value leaves
            /// snowConfigured false, and snowConfigChecked stays false when nothing is returned.
            /// </summary>
            private void CheckSnowConfig()
            {
                List<string> snowConfig = ClientExecutorHolder.Holder.Client.QueryValue("snowIncidentsConfigured", "");
                if (snowConfig.Count > 0)
                {
                    bool.TryParse(snowConfig.First(), out snowConfigured);
                    snowConfigChecked = true;
                }
            }
            #endregion

            #region IsCustomAlertReport
            /// <summary>
            /// True only when the report cached for the current calculation has a name containing
            /// "[HIDDEN_ALERT_REPORT]". For GB used or no calculation, GetSavedReportFromContainer
            /// returns null, so the result is false.
            /// </summary>
            private bool IsCustomAlertReport()
            {
                SavedReport savedReport = GetSavedReportFromContainer();
                if (savedReport != null && savedReport.savedreport_name.Contains("[HIDDEN_ALERT_REPORT]") == true)
                {
                    return true;
                }
                return false;
            }
            #endregion
            #region setCurrentAlertConfig
            /// <summary>
            /// Fetched types are filtered by the feature switch and sorted by AlertConfigTypeId, so
            /// First() and Last() in SetCurrentAlertConfigType mean the lowest and highest id.
            /// Cached lists are reused as stored, including any narrowing applied earlier.
            /// </summary>
            private void SetCurrentAlertConfigTypes()
            {
                if (WizardReference.GetDataFromDataContainer(ALERT_CONFIG_TYPES_LIST_KEY) == null)
                {
                    _alertConfigTypes = ClientExecutorHolder.Holder.Client.GetAlertConfigTypes().ToList();

                    if (!FeatureSwitchHelper.IsFeatureSwitchEnabled("ActionMenu-AlertingLegacy"))
                    {
                        _alertConfigTypes = _alertConfigTypes.Where(x => x.AlertReportDerivedTypeGuid != ReportGUIDs.AlertBackups).ToList();
                    }

                    _alertConfigTypes = _alertConfigTypes.OrderBy(x => x.AlertConfigTypeId).ToList();
                }
                else
                {
                    _alertConfigTypes = (List<AlertConfigType>)WizardReference.GetDataFromDataContainer(ALERT_CONFIG_TYPES_LIST_KEY);
                }
            }

            /// <summary>
            /// Starts from the cached or active instance list, then fetches every instance again by
            /// id, which means one client call per instance even when the list is cached, and sorts
            /// by InstanceName. InstanceId.Value requires every id to be non-null.
            /// </summary>
            private void SetCurrentSnowInstances()
            {
                List<TicketingInstanceApiConnection> ticketingInstanceApiConnection = new List<TicketingInstanceApiConnection>();

                if (WizardReference.GetDataFromDataContainer(SNOW_INSTANCES_LIST_KEY) == null)
                {
                    ticketingInstanceApiConnection = ClientExecutorHolder.Holder.Client.GetAllActiveTicketingInstances().ToList();
                }
                else
                {
                    ticketingInstanceApiConnection = (List<TicketingInstanceApiConnection>)WizardReference.GetDataFromDataContainer(SNOW_INSTANCES_LIST_KEY);
                }

                _snowInstances = new List<TicketingInstanceApiConnection>();
                foreach (var element in ticketingInstanceApiConnection)
                {
                    _snowInstances.Add(ClientExecutorHolder.Holder.Client.GetTicketingInstanceById(element.InstanceId.Value));
                }

                _snowInstances = _snowInstances.OrderBy(x => x.InstanceName).ToList();
            }

            /// <summary>
            /// Fetched outcome types are sorted by AlertOutcomeTypeID, so First() elsewhere picks
            /// the lowest id.
            /// </summary>
            private void SetAlertOutcomeTypes()
            {
                if (WizardReference.GetDataFromDataContainer(CURRENT_ALERT_OUTCOME_TYPES_KEY) == null)
                {
                    _alertOutcomeTypes = ClientExecutorHolder.Holder.Client.GetAlertOutcomeTypes().ToList();

                    _alertOutcomeTypes = _alertOutcomeTypes.OrderBy(x => x.AlertOutcomeTypeID).ToList();
                }
                else
                {
                    _alertOutcomeTypes = (List<AlertOutcomeType>)WizardReference.GetDataFromDataContainer(ALERT_OUTCOME_TYPES_LIST_KEY);
                }
            }


            /// <summary>
            /// The config comes from the container, from the server by the alertconfig_id wizard
            /// parameter, or is a new one with defaults. For example, parameter "42" loads alert
            /// 42. Loading an alert that has a saved report also loads that raw report, sets the
            /// create flag and clears update-mode list criteria. New alerts clear add-mode list
            /// criteria.
            /// </summary>
            public void SetCurrentAlertConfig()
            {
                int alertConfigId = 0;
                if (WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_KEY) != null)
                {
                    currentAlertConfig = (AlertConfig)WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_KEY);
                }
                else if (WizardReference.Params != null && WizardReference.Params.Count > 0 &&
                         Int32.TryParse(WizardReference.Params[0].Parameters[ParameterName], out alertConfigId))
                {
                    currentAlertConfig = ClientExecutorHolder.Holder.Client.GetAlertConfigById(alertConfigId);
                    if (currentAlertConfig.SavedReportId != 0)
                    {
                        currentAlertConfigSavedReport = ClientExecutorHolder.Holder.Client.GetSavedReportRawById(currentAlertConfig.SavedReportId);
                        currentAlertCreateNewSavedReport = true;
                        ClearAlertConfigListBoxCriteria(UPDATE_MODE);
                    }
                }
                else
                {
                    currentAlertConfig = new AlertConfig();
                    currentAlertConfig.Enabled = true;
                    currentAlertConfig.SignalIfMoreThanCount = 10;
                    currentAlertConfig.SignalIfLessThanCount = 10;
                    currentAlertConfig.FileTypes = "html_a";
                    ClearAlertConfigListBoxCriteria(ADD_MODE);
                }
            }

            /// <summary>
            /// Resolves the type from the config's AlertConfigTypeId. When no type matches and
            /// either nothing is cached or the cached type is "Backup Failures", the type is
            /// derived from the page's report GUID list. Otherwise the cached type is used.
            /// </summary>
            private void SetCurrentAlertConfigType()
            {
                int cmp = 0;
                if (currentAlertConfig != null)
                {
                    cmp = currentAlertConfig.AlertConfigTypeId;
                }

                currentAlertConfigType = _alertConfigTypes.Find(delegate (AlertConfigType alertConfigType) { return alertConfigType.AlertConfigTypeId == cmp; });

                if (currentAlertConfigType == null)
                {
                    if (WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_TYPE_KEY) == null || "Backup Failures" == ((AlertConfigType)WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_TYPE_KEY)).AlertTypeName)
                    {
                        // The second entry of reportGuidsCsv is the derived report GUID. Fewer
                        // than two entries throws, an empty entry falls through to the first type,
                        // and an unparsable entry throws.
                        string[] guids = (WizardReference.Page as FramePage).reportGuidsCsv.Split(',');
                        if (guids.Length > 1)
                        {
                            string reportGUIDCsv = guids[1];
                            if (!string.IsNullOrEmpty(reportGUIDCsv))
                            {
                                Guid derivedReportGuid = Guid.Empty;
                                if (Guid.TryParse(reportGUIDCsv, out derivedReportGuid))
                                {
                                    var values = ClientExecutorHolder.Holder.Client.GetDefaultSavedReportByTypeGUID(derivedReportGuid);
                                    if (values != null)
                                    {// SPLIT the GUID and load the ALERT and report data.
                                        Report derivedReport = ClientExecutorHolder.Holder.Client.GetReportByGUID(values.reportderivedtype_guid, false);
                                        // A report whose name contains "Alerts" skips this block,
                                        // and the first type is used.
                                        if (!derivedReport.Name.Contains("Alerts"))
                                        {// Handle the alert types here.
                                            // Matches on the first word of both names. For
                                            // example, a report named "Storage Usage" would match
                                            // a type whose name starts with "Storage".
                                            currentAlertConfigType = _alertConfigTypes.Find(delegate (AlertConfigType alertConfigType) { return alertConfigType.AlertTypeName.Split(' ')[0] == derivedReport.Name.Split(' ')[0]; });
                                            if (currentAlertConfigType == null)
                                            {
                                                // With no name match, the buckets report GUID
                                                // selects the last type (highest id) and any other
                                                // selects the first. The calculation whose default
                                                // report GUID equals the page GUID is then chosen.
                                                currentAlertConfigType = (ReportGUIDs.BucketsUtilizationDetails == derivedReportGuid) ? _alertConfigTypes.Last() : _alertConfigTypes.First();
                                                currentAlertConfigTypeCalculation = Array.Find(currentAlertConfigType.Calculations.ToArray(), delegate (AlertConfigTypeCalculation element) { return element.DefaultReportDerivedTypeGuid == derivedReportGuid; });
                                                if (ReportGUIDs.BucketsUtilizationDetails == derivedReportGuid)
                                                {
                                                    // This replaces Calculations on the shared type
                                                    // object inside _alertConfigTypes, so the narrowing
                                                    // persists when the list is saved to the container.
                                                    currentAlertConfigType.Calculations = new List<Entities.AlertConfigTypeCalculation>(new AlertConfigTypeCalculation[] { currentAlertConfigTypeCalculation });
                                                    if (currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid == ReportGUIDs.BucketsUtilizationDetails)
                                                    {
                                                        _alertConfigTypes = _alertConfigTypes.Where(x => x.AlertReportDerivedTypeGuid == ReportGUIDs.StorageCollections).ToList();
                                                    }
                                                }
                                                SetCurrentAlertConfigSavedReports();
                                            }
                                            // The operations data collection report limits the
                                            // type list to the operations alerts detail type.
                                            if (derivedReportGuid == ReportGUIDs.OperationsDataCollection)
                                            {
                                                _alertConfigTypes = _alertConfigTypes.Where(x => x.AlertReportDerivedTypeGuid == ReportGUIDs.OperationsDataCollectionAlertsDetail).ToList();
                                            }
                                            // Returning here skips the fallback to the first type
                                            // below.
                                            return;
                                        }
                                    }
                                }
                                else
                                    throw new Exception("Could not parse GUID.");
                            }
                        }
                        else
                            throw new Exception("No saved report GUID.");
                        currentAlertConfigType = _alertConfigTypes.First();
                    }
                    else
                    {
                        currentAlertConfigType = (AlertConfigType)WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_TYPE_KEY);
                    }
                }
            }

            /// <summary>
            /// Looks up the config's CalculationType alias in alertConfigTypeCalculations. On a
            /// match, the operations detail type and the storage or buckets calculations narrow the
            /// type list, and for storage or buckets the calculation array as well. With no match,
            /// the calculation comes from the container, or the first in the array when none is
            /// stored.
            /// </summary>
            private void SetCurrentAlertConfigCalculationTypes()
            {
                currentAlertConfigTypeCalculation = Array.Find(
                    alertConfigTypeCalculations,
                    delegate (AlertConfigTypeCalculation element) { return element.AlertConfigTypeCalculationAlias == currentAlertConfig.CalculationType; }
                );

                if (currentAlertConfigTypeCalculation != null)
                {
                    if (currentAlertConfigType.AlertReportDerivedTypeGuid == ReportGUIDs.OperationsDataCollectionAlertsDetail)
                    {
                        _alertConfigTypes = _alertConfigTypes.Where(x => (x.AlertReportDerivedTypeGuid == ReportGUIDs.OperationsDataCollectionAlertsDetail || x.AlertReportDerivedTypeGuid == currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid)).ToList();
                    }

                    // For example, a calculation whose report GUID is StorageCollections keeps
                    // only types of that GUID, and only calculations with that GUID or the buckets
                    // GUID.
                    if (currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid == ReportGUIDs.BucketsUtilizationDetails || 
                        currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid == ReportGUIDs.StorageCollections)
                    {
                        _alertConfigTypes = _alertConfigTypes.Where(x => (x.AlertReportDerivedTypeGuid == ReportGUIDs.StorageCollections || x.AlertReportDerivedTypeGuid == currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid)).ToList();
                        alertConfigTypeCalculations = currentAlertConfigType.Calculations.Where(x => (x.DefaultReportDerivedTypeGuid == currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid || x.DefaultReportDerivedTypeGuid == ReportGUIDs.BucketsUtilizationDetails)).ToArray();
                    }
                    return;
                }

                if (WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_TYPE_CALCULATION_KEY) == null)
                {
                    currentAlertConfigTypeCalculation = alertConfigTypeCalculations.First();
                }
                else
                {
                    currentAlertConfigTypeCalculation = (AlertConfigTypeCalculation)WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_TYPE_CALCULATION_KEY);
                }
            }

            /// <summary>
            /// A config with a saved report id always uses the create path; otherwise the cached
            /// flag is used, or false when none is stored.
            /// </summary>
            private void SetCurrentCreateNewSavedReport()
            {
                if (currentAlertConfig.SavedReportId != 0)
                {
                    currentAlertCreateNewSavedReport = true;
                }
                else if (WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CREATE_NEW_SAVED_REPORT_KEY) == null)
                {
                    currentAlertCreateNewSavedReport = false;
                }
                else
                {
                    currentAlertCreateNewSavedReport = (bool)WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CREATE_NEW_SAVED_REPORT_KEY);
                }
            }

            /// <summary>
            /// Loads every saved report for the calculation's report GUID. With none, the create
            /// flag is set. Otherwise each name gets its global or private default marker. The list
            /// is fetched anew on each call, so the marker is added only once per load.
            /// </summary>
            private void SetCurrentAlertConfigSavedReports()
            {
                if (currentAlertConfigTypeCalculation == null)
                {
                    currentAlertConfigSavedReports = null;
                    return;
                }

                currentAlertConfigSavedReports = ClientExecutorHolder.Holder.Client.GetSavedReportsByTypeGUID(
                    currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid).ToList();

                if (currentAlertConfigSavedReports.Count == 0)
                {
                    currentAlertCreateNewSavedReport = true;
                    return;
                }

                foreach (SavedReportRaw report in currentAlertConfigSavedReports)
                {
                    var defaultMarker =
                        report.is_global_default && report.is_private_default ?
                        Resources.Texts.Wizard_DashboardCustomization_PrivateAndGlobalDefaulReportMarker :
                        report.is_private_default ?
                        Resources.Texts.Wizard_DashboardCustomization_PrivateDefaulReportMarker :
                        report.is_global_default ?
                        Resources.Texts.Wizard_DashboardCustomization_GlobalDefaulReportMarker :
                        string.Empty;
                    report.savedreport_name = report.savedreport_name + defaultMarker;
                }
            }

            /// <summary>
            /// Keeps a report already chosen in this request. Otherwise it takes the cached raw
            /// report, or picks one from the list. The first entry of the page GUID list wins if
            /// longer than one character, matched without regard to case, and may yield null. Next
            /// comes the first global default, then the list's first entry.
            /// </summary>
            private void SetCurrentAlertConfigSavedReport()
            {
                if (currentAlertConfigSavedReport != null)
                {
                    return;
                }

                if (GetSavedReportRawFromContainer() == null)
                {
                    if (currentAlertConfigSavedReports == null || currentAlertConfigSavedReports.Count == 0)
                    {
                        currentAlertConfigSavedReport = null;
                        currentAlertCreateNewSavedReport = true;
                    }
                    else
                    {
                        string[] guids = (WizardReference.Page as FramePage).reportGuidsCsv.Split(',');
                        // String.Split returns at least one element, so this condition holds for
                        // any string.
                        if (guids.Length > 0)
                        {
                            string reportGUID = guids[0];
                            if (reportGUID.Length > 1)
                            {

                                currentAlertConfigSavedReport =
                                   currentAlertConfigSavedReports.Find(delegate (SavedReportRaw alertConfigSR) { return alertConfigSR.savedreport_guid.ToString().ToLower() == reportGUID.ToLower(); });
                                return;
                            }

                            foreach (SavedReportRaw report in currentAlertConfigSavedReports)
                            {
                                if (report.is_global_default)
                                {
                                    currentAlertConfigSavedReport =
                                        currentAlertConfigSavedReports.Find(delegate (SavedReportRaw alertConfigSR) { return alertConfigSR.savedreport_guid == report.savedreport_guid; });
                                    return;
                                }
                            }
                        }

                        currentAlertConfigSavedReport = currentAlertConfigSavedReports.First();
                    }
                }
                else
                {
                    currentAlertConfigSavedReport = GetSavedReportRawFromContainer();
                }
            }

            /// <summary>
            /// Selects the config's template in wddTicket only on the step's first activation, so a
            /// later choice by the user is kept. The inputs are reloaded on every activation whose
            /// template is found in the list.
            /// </summary>
            private void SetCurrentAlertConfigTicket()
            {
                string s = ClientExecutorHolder.Holder.Client.GetTemplateFileName(currentAlertConfig);
                if (string.IsNullOrEmpty(s) == false)
                {
                    for (int i = 0; i < wddTicket.Items.Count; i++)
                    {
                        if (wddTicket.Items[i].Value == s)
                        {
                            if (IsFirstActivation)
                            {
                                wddTicket.SelectedIndex = i;
                            }
                            LoadTicketTemplateInputFields();
                            LoadTicketUserInput();
                            LoadUserInputFields();
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// With a cached config, the outcome comes from the container. Otherwise it is matched
            /// by the config's OutcomeTypeId, then taken from the container, and finally the lowest
            /// id is used and written back to the config. Every path refreshes the calculations for
            /// the current type.
            /// </summary>
            private void SetCurrentAlertOutcomeType()
            {
                if (WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_KEY) != null)
                {
                    currentAlertOutcomeType = (AlertOutcomeType)WizardReference.GetDataFromDataContainer(CURRENT_ALERT_OUTCOME_TYPES_KEY);
                    RefreshAlertConfigTypeCalculations();
                    return;
                }
                else
                {
                    currentAlertOutcomeType = _alertOutcomeTypes.Find(delegate (AlertOutcomeType AlertOutcomeType) { return AlertOutcomeType.AlertOutcomeTypeID == currentAlertConfig.OutcomeTypeId; });

                    if (currentAlertOutcomeType != null)
                    {
                        RefreshAlertConfigTypeCalculations();
                        return;
                    }
                    else
                    {
                        if (WizardReference.GetDataFromDataContainer(CURRENT_ALERT_OUTCOME_TYPES_KEY) == null)
                        {
                            currentAlertOutcomeType = _alertOutcomeTypes.First();
                            currentAlertConfig.OutcomeTypeId = currentAlertOutcomeType.AlertOutcomeTypeID;
                        }
                        else
                        {
                            currentAlertOutcomeType = (AlertOutcomeType)WizardReference.GetDataFromDataContainer(CURRENT_ALERT_OUTCOME_TYPES_KEY);
                        }
                        RefreshAlertConfigTypeCalculations();
                    }
                }
            }

            /// <summary>
            /// Same precedence as the outcome type: the cached instance when a config is cached,
            /// then a match by the config's SnowInstanceId. After that comes the cached instance,
            /// then the first by name, whose id is written back to the config.
            /// </summary>
            private void SetCurrentSnowInstance()
            {
                if (WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_KEY) != null)
                {
                    currentSnowInstance = (TicketingInstanceApiConnection)WizardReference.GetDataFromDataContainer(CURRENT_SNOW_INSTANCE_KEY);
                    return;
                }
                else
                {
                    currentSnowInstance = _snowInstances.Find(delegate (TicketingInstanceApiConnection SNOWInstanceApiConnection) { return SNOWInstanceApiConnection.InstanceId == currentAlertConfig.SnowInstanceId; });

                    if (currentSnowInstance != null)
                    {
                        return;
                    }
                    else
                    {
                        if (WizardReference.GetDataFromDataContainer(CURRENT_SNOW_INSTANCE_KEY) == null)
                        {
                            currentSnowInstance = _snowInstances.First();
                            currentAlertConfig.SnowInstanceId = currentSnowInstance.InstanceId;
                        }
                        else
                        {
                            currentSnowInstance = (TicketingInstanceApiConnection)WizardReference.GetDataFromDataContainer(CURRENT_SNOW_INSTANCE_KEY);
                        }
                    }
                }
            }

            #endregion
            #region Render Methods
                /// <summary>
                /// Runs after rebinding in OnPreRender. The calculation is rendered after the count
                /// section, and ShowHideCustomReportControls runs after RenderSavedReportSetting,
                /// so later steps can override visibility set by earlier ones.
                /// </summary>
                private void RenderAlertConfigChildControls()
                {
                    RenderHeaderSetting();
                    RenderConfigTypeSetting();
                    RenderCountSetting();
                    RenderOutcomeTypeSetting();
                    RenderCalculationSetting();
                    RenderDataCollectionSettings();
                    RenderSavedReportSetting();
                    RenderCreateNewReportSetting();
                    if (snowConfigured == true)
                    {
                        RenderSnowInstancesSetting();
                    }
                    RenderDefaultSNSettings();
                    RenderSNFieldSettings();                   
                }

                /// <summary>
                /// Each attachment check box reflects whether its token appears anywhere in
                /// FileTypes, and an empty or null string unchecks all of them.
                /// </summary>
                private void RenderHeaderSetting()
                {
                    txtAlertName.Text = currentAlertConfig.AlertName;
                    txtAlertEmails.Text = currentAlertConfig.AlertEmails;
                    txtAlertEmailMessage.Text = currentAlertConfig.AlertEmailMessage;
                    if (string.IsNullOrEmpty(currentAlertConfig.FileTypes) == true)
                    {
                        PdfCheckBox.Checked = HtmInlineCheckBox.Checked = HtmAttachedCheckBox.Checked = CsvCheckBox.Checked = TxtCheckBox.Checked = false;
                    }
                    else
                    {
                        PdfCheckBox.Checked = currentAlertConfig.FileTypes.Contains("pdf");
                        HtmInlineCheckBox.Checked = currentAlertConfig.FileTypes.Contains("html_i");
                        HtmAttachedCheckBox.Checked = currentAlertConfig.FileTypes.Contains("html_a");
                        CsvCheckBox.Checked = currentAlertConfig.FileTypes.Contains("csv");
                        TxtCheckBox.Checked = currentAlertConfig.FileTypes.Contains("txt");
                    }

                    cbEnabled.Checked = currentAlertConfig.Enabled;
                    cbEmailWhenOpenTicketFails.Checked = currentAlertConfig.EmailWhenOpenTicketFails;

                    txtDetailsForWorknotes.Text = currentAlertConfig.DetailsForWorknotes;
                }

                /// <summary>
                /// Falls back to the first item when the current type is not in the bound list, as
                /// can happen after BindAlertConfigType filters it.
                /// </summary>
                private void RenderConfigTypeSetting()
                {
                    ListItem item = wddTypes.Items.FindByValue(currentAlertConfigType.AlertConfigTypeId.ToString());
                    if (item != null)
                        wddTypes.SelectedIndex = wddTypes.Items.IndexOf(item);
                    else
                        wddTypes.SelectedIndex = 0;
                }

                /// <summary>
                /// Fills every threshold box from the two count properties, then sets the default
                /// layout of the count view and adjusts it by type. "Data Collection Failures"
                /// shows only the count and returns. "Storage" shows the storage box, plus growth
                /// and range for GB used, or the percent or GB label otherwise.
                /// </summary>
                private void RenderCountSetting()
                {
                    neStorage.Text = currentAlertConfig.SignalIfLessThanCount.ToString();
                    neRange.Text = currentAlertConfig.SignalIfLessThanCount.ToString();
                    neCount.Text = currentAlertConfig.SignalIfMoreThanCount.ToString();
                    neValue.Text = currentAlertConfig.SignalIfMoreThanCount.ToString();
                    neGrowth.Text = currentAlertConfig.SignalIfMoreThanCount.ToString();

                    Choosefailure_tr.Visible = true;
                    failureCount_trigger_tr.Visible = true;
                    failureGrowth_trigger_tr.Visible = false; ;
                    failureRange_trigger_tr.Visible = false;
                    labelfailurecount.Visible = true;
                    existingSavedReport_tr.Visible = true;

                    neCount.Visible = true;
                    neGrowth.Visible = false;
                    neRange.Visible = false;
                    neValue.Visible = false;
                    label1.Visible = true;
                    label2.Visible = true;

                    labelPercent.Visible = false;
                    labelGB.Visible = false;
                    labelGrowth.Visible = false;
                    labelRange.Visible = false;

                    // This early return skips the final lines that hide neStorage and label3;
                    // neStorage is hidden here instead.
                    if (currentAlertConfigType.AlertTypeName == "Data Collection Failures")
                    {
                        neStorage.Visible = false;
                        neCount.Visible = true;

                        label1.Visible = false;
                        label2.Visible = false;
                        label3.Visible = false;
                        Choosefailure_tr.Visible = false;
                        failureCount_trigger_tr.Visible = true;
                        labelfailurecount.Visible = true;
                        existingSavedReport_tr.Visible = false;
                        return;
                    }

                    if (currentAlertConfigType.AlertTypeName == "Storage" ||
                        currentAlertConfigType.AlertTypeName == "Storage")
                    {
                        Choosefailure_tr.Visible = false;
                        labelfailurecount.Visible = false; ;
                        neCount.Visible = false;
                        neStorage.Visible = true;

                        label1.Visible = false;
                        label2.Visible = false;
                        label3.Visible = false;

                        //Hide Growth, Range for all alert types other than GB Used
                        if (currentAlertConfigTypeCalculation?.AlertConfigTypeCalculationAlias == "storage_threshold_gb_used")
                        {
                            failureGrowth_trigger_tr.Visible = true;
                            failureRange_trigger_tr.Visible = true;
                            labelGrowth.Visible = true;
                            labelRange.Visible = true;
                            neGrowth.Visible = true;
                            neRange.Visible = true;
                        }
                        else
                        {
                            existingSavedReport_tr.Visible = false;
                            if (currentAlertConfigTypeCalculation?.AlertConfigTypeCalculationAlias == "storage_threshold_percent")
                            {
                                labelPercent.Visible = true;
                            }
                            else if (currentAlertConfigTypeCalculation?.AlertConfigTypeCalculationAlias == "storage_threshold_gb")
                            {
                                labelGB.Visible = true;
                            }
                            // The percent and GB calculations keep neStorage visible by returning
                            // before the final hide.
                            return;
                        }
                    }
                    else if(currentAlertConfigTypeCalculation.AlertConfigTypeCalculationName == "Consecutive Days Of Failure Per Client")
                    {
                        labelfailurecount.Visible = false;
                        neCount.Visible = false;
                    }

                    // Reached for GB used storage and for every other type, so neStorage shows
                    // only for the percent and GB storage calculations.
                    neStorage.Visible = false;
                    label3.Visible = false;
                }

                /// <summary>
                /// Data collection failures hide the criteria picker and show the event-viewer
                /// rows. Storage other than GB used shows the picker and the filter table. Every
                /// other case shows only the picker. The current calculation is then selected. When
                /// it is absent from the list, IndexOf returns -1 and the selection is cleared.
                /// </summary>
                private void RenderCalculationSetting()
                {
                    if (currentAlertConfigType.AlertTypeName == "Data Collection Failures")
                    {
                        wddAlertCriteria.Visible = false;
                        Choosefailure_tr.Visible = false;
                        WriteToEventViewer_tr.Visible = true;
                        OnlyAlertNoData_tr.Visible = true;
                        tbAlertCriteria_Filter.Visible = true;
                    }
                    else if (currentAlertConfigType.AlertTypeName == "Storage" && currentAlertConfigTypeCalculation?.AlertConfigTypeCalculationAlias != "storage_threshold_gb_used")
                    {
                        wddAlertCriteria.Visible = true;
                        Choosefailure_tr.Visible = true;
                        WriteToEventViewer_tr.Visible = false;
                        OnlyAlertNoData_tr.Visible = false;
                        tbAlertCriteria_Filter.Visible = true;
                    }
                    else
                    {
                        wddAlertCriteria.Visible = true;
                        Choosefailure_tr.Visible = true;
                        WriteToEventViewer_tr.Visible = false;
                        OnlyAlertNoData_tr.Visible = false;
                        tbAlertCriteria_Filter.Visible = false;
                    }

                    if (currentAlertConfigTypeCalculation == null)
                    {
                        wddAlertCriteria.SelectedIndex = 0;
                    }
                    else
                    {
                        ListItem item = wddAlertCriteria.Items.FindByValue(currentAlertConfigTypeCalculation.AlertConfigTypeCalculationId.ToString());
                        wddAlertCriteria.SelectedIndex = wddAlertCriteria.Items.IndexOf(item);
                    }
                }

                /// <summary>
                /// Both check boxes appear only when the type supports writing to the event viewer,
                /// and each shows the config's stored flag.
                /// </summary>
                private void RenderDataCollectionSettings()
                {
                    cbWriteToEventViewer.Visible = currentAlertConfigType.SupportWriteToEventViewer;
                    cbWriteToEventViewer.Checked = currentAlertConfig.WriteToEventViewer;

                    cbOnlyAlertNoData.Visible = currentAlertConfigType.SupportWriteToEventViewer;
                    cbOnlyAlertNoData.Checked = currentAlertConfig.OnlyAlertNoData;
                }

                /// <summary>
                /// With no saved reports the select option and list are hidden. Otherwise the list
                /// is usable only while the create option is off. The current report is reselected
                /// by id, or the first is used when none is chosen.
                /// </summary>
                private void RenderSavedReportSetting()
                {
                    if (wddSavedReports.Items.Count == 0)
                    {
                        SelectReportRadioButton.Visible = false;
                        wddSavedReports.Enabled = false;
                        wddSavedReports.Visible = false;
                    }
                    else
                    {
                        SelectReportRadioButton.Visible = true;
                        wddSavedReports.Enabled = (CreateReportRadioButton.Checked == false);
                        wddSavedReports.Visible = (CreateReportRadioButton.Checked == false);

                        if (currentAlertConfigSavedReport == null)
                        {
                            wddSavedReports.SelectedIndex = 0;
                        }
                        else
                        {
                            ListItem item = wddSavedReports.Items.FindByValue(currentAlertConfigSavedReport.savedreport_id.ToString());
                            wddSavedReports.SelectedIndex = wddSavedReports.Items.IndexOf(item);
                        }
                    }
                }

                /// <summary>
                /// A null impact or urgency renders as "0".
                /// </summary>
                private void RenderDefaultSNSettings()
                {
                    defaultImpact.Text = currentAlertConfig.DefaultImpact.HasValue ? currentAlertConfig.DefaultImpact.ToString() : "0";
                    defaultUrgency.Text = currentAlertConfig.DefaultUrgency.HasValue ? currentAlertConfig.DefaultUrgency.ToString() : "0";
                }

                /// <summary>
                /// Matches by description text rather than id, and falls back to the first item.
                /// </summary>
                private void RenderOutcomeTypeSetting()
                {
                    ListItem item = wddAlertType.Items.FindByText(currentAlertOutcomeType.AlertOutcomeTypeDescription);
                    if (item != null)
                        wddAlertType.SelectedIndex = wddAlertType.Items.IndexOf(item);
                    else
                        wddAlertType.SelectedIndex = 0;
                }

                /// <summary>
                /// Matches the instance by DisplayName. When found, the ticketing layout is
                /// re-applied on every render, which also rebinds the field lists through
                /// BindFieldDDLs(true).
                /// </summary>
                private void RenderSnowInstancesSetting()
                {
                    ListItem item = wddSnowInstance.Items.FindByText(currentSnowInstance.DisplayName);
                    if (item != null)
                    {
                        wddSnowInstance.SelectedIndex = wddSnowInstance.Items.IndexOf(item);
                        Show_TicketingSettings(currentSnowInstance);
                    }
                    else
                        wddSnowInstance.SelectedIndex = 0;
                }

                /// <summary>
                /// For each of the five field pickers, the value remembered in this request is
                /// restored if still present, the first item is selected otherwise, and -1 is used
                /// when the list is empty.
                /// </summary>
                private void RenderSNFieldSettings()
                {
                    ListItem snsdd = ddStaticField.Items.FindByValue(currentStaticFieldName);
                    if (snsdd != null)
                    {
                        ddStaticField.SelectedIndex = ddStaticField.Items.IndexOf(snsdd);
                    }
                    else if (ddStaticField.Items.Count > 0)
                    {
                    ddStaticField.SelectedIndex = 0;
                    }
                    else
                    {
                        ddStaticField.SelectedIndex = -1;
                    }

                ListItem digsdd = ddDynamicField.Items.FindByValue(currentDynamicFieldName);
                    if (digsdd != null)
                    {
                        ddDynamicField.SelectedIndex = ddDynamicField.Items.IndexOf(digsdd);
                    }
                    else if (ddDynamicField.Items.Count > 0)
                    {
                        ddDynamicField.SelectedIndex = 0;
                    }
                    else
                    {
                        ddDynamicField.SelectedIndex = -1;
                    }

                ListItem digdd = ddDynamicZone.Items.FindByValue(currentDynamicZoneName);
                    if (digdd != null)
                    {
                        ddDynamicZone.SelectedIndex = ddDynamicZone.Items.IndexOf(digdd);
                    }
                    else if (ddDynamicZone.Items.Count > 0)
                    {
                        ddDynamicZone.SelectedIndex = 0;
                    }
                    else
                    {
                        ddDynamicZone.SelectedIndex = -1;
                    }

                ListItem sslb = lbStaticField.Items.FindByValue(currentlbStaticSelectedValue);
                    if (sslb != null)
                    {
                        lbStaticField.SelectedIndex = lbStaticField.Items.IndexOf(sslb);
                    }
                    else if (lbStaticField.Items.Count > 0)
                    {
                        lbStaticField.SelectedIndex = 0;
                    }
                    else
                    {
                        lbStaticField.SelectedIndex = -1;
                    }

                ListItem dslb = lbDynamicField.Items.FindByValue(currentlbDynamicSelectedValue);
                    if (dslb != null)
                    {
                        lbDynamicField.SelectedIndex = lbDynamicField.Items.IndexOf(dslb);
                    }
                    else if (lbDynamicField.Items.Count > 0)
                    {
                        lbDynamicField.SelectedIndex = 0;
                    }
                    else
                    {
                        lbDynamicField.SelectedIndex = -1;
                    }
                }

                /// <summary>
                /// The radio pair and the create panel follow IsCustomAlertReport. The saved-report
                /// list is then made enabled and visible, which overrides what
                /// RenderSavedReportSetting set earlier in the same render.
                /// </summary>
                private void ShowHideCustomReportControls()
                {
                    bool IsCustom = IsCustomAlertReport();
                    CreateReportRadioButton.Checked = IsCustom;
                    SelectReportRadioButton.Checked = !IsCustom;

                    wddSavedReports.Enabled = true;
                    wddSavedReports.Visible = true;

                    CreatePanel.Visible = IsCustom;
                }

                private void RenderCreateNewReportSetting()
                {
                    ShowHideCustomReportControls();
                }

                #region CreateNewSavedReportControl
                /// <summary>
                /// Only runs with the create flag and when the calculation is not GB used. It loads
                /// the alert's saved report or builds a new hidden one, and replaces the session
                /// cache with it. Criteria controls are built from the report definition and the
                /// report's criteria. The "Date Range", "Columns" and "Backup Attempts" controls
                /// are hidden through their parent and grandparent containers.
                /// </summary>
                private void CreateNewSavedReportControl()
                {
                    if (currentAlertCreateNewSavedReport &&
                        currentAlertConfigTypeCalculation?.AlertConfigTypeCalculationAlias != "storage_threshold_gb_used")
                    {
                        SavedReport savedReport = null;

                        if (currentAlertConfig.SavedReportId != 0)
                        {
                            savedReport = ClientExecutorHolder.Holder.Client.GetSavedReportById(currentAlertConfig.SavedReportId);
                        }
                        else
                        {
                            savedReport = CreateAlertNewSavedReport();
                        }

                        FlushAllCachedReportsFromContainer();
                        SetSavedReportToContainer(savedReport);

                        Dictionary<string, QueryCriteriaItem> originalCriteria = null;

                        originalCriteria = savedReport.criteria;

                        Report rpt = ClientExecutorHolder.Holder.Client.GetReportByGUID(currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid, false);
                        CriteriaHolder.CreateCriteriaControls(rpt, originalCriteria);
                        foreach (BaseCriteriaControl criteria in CriteriaHolder.CriteriaControlsList)
                        {
                            if (criteria.CriteriaTitle == "Date Range" || criteria.CriteriaTitle == "Columns" || criteria.CriteriaTitle == "Backup Attempts")
                            {
                                if (criteria.Parent != null && criteria.Parent.Parent != null)
                                {
                                    criteria.Parent.Visible = false;
                                    criteria.Parent.Parent.Visible = false;
                                }
                            }
                        }
                    }
                }
                #endregion

                /// <summary>
                /// Writes every piece of restorable state to the container under its key, and the
                /// raw report through its own setter. Handlers call it after each change and
                /// OnPreRender calls it once more, so the next request's setters read back the
                /// latest values.
                /// </summary>
                private void SaveAlertConfigSettingsToContainer()
                {
                    WizardReference.SetDataToDataContainer(ALERT_CONFIG_TYPES_LIST_KEY, _alertConfigTypes);
                    WizardReference.SetDataToDataContainer(CURRENT_ALERT_CONFIG_TYPE_KEY, currentAlertConfigType);
                    WizardReference.SetDataToDataContainer(CURRENT_ALERT_CONFIG_KEY, currentAlertConfig);
                    WizardReference.SetDataToDataContainer(CURRENT_ALERT_CONFIG_TYPE_CALCULATION_KEY, currentAlertConfigTypeCalculation);
                    WizardReference.SetDataToDataContainer(CURRENT_ALERT_CREATE_NEW_SAVED_REPORT_KEY, currentAlertCreateNewSavedReport);

                    WizardReference.SetDataToDataContainer(SNOW_INSTANCES_LIST_KEY, _snowInstances);
                    WizardReference.SetDataToDataContainer(CURRENT_SNOW_INSTANCE_KEY, currentSnowInstance);

                    WizardReference.SetDataToDataContainer(ALERT_OUTCOME_TYPES_LIST_KEY, _alertOutcomeTypes);
                    WizardReference.SetDataToDataContainer(CURRENT_ALERT_OUTCOME_TYPES_KEY, currentAlertOutcomeType);

                    WizardReference.SetDataToDataContainer(FIELD_LABELS_LIST_KEY, fieldLabels);

                    WizardReference.SetDataToDataContainer(ZONE_TYPES_LIST_KEY, zoneTypes);

                    WizardReference.SetDataToDataContainer(STATIC_FIELD_ASSIGNMENTS_LIST_KEY, staticFieldAssignments);
                    WizardReference.SetDataToDataContainer(DYNAMIC_FIELD_ASSIGNMENTS_LIST_KEY, dynamicFieldAssignments);
                    WizardReference.SetDataToDataContainer(CURRENT_STATIC_VALUE_KEY, currentStaticValue);

                    SetSavedReportRawToContainer(currentAlertConfigSavedReport);
                }

                /// <summary>
                /// Sets finishOrCancel first so this request's OnPreRender skips rebinding, then
                /// removes this step's main keys from the window's wizard options and drops the
                /// cached criteria reports.
                /// </summary>
                public override void ClearDataContainer()
                {
                    finishOrCancel = true;
                    base.ClearDataContainer();
                    SessionContainer.WizardOptions(CurrentWindowGuid).Remove(ALERT_CONFIG_TYPES_LIST_KEY);
                    SessionContainer.WizardOptions(CurrentWindowGuid).Remove(CURRENT_ALERT_CONFIG_TYPE_KEY);
                    SessionContainer.WizardOptions(CurrentWindowGuid).Remove(CURRENT_ALERT_CONFIG_KEY);
                    SessionContainer.WizardOptions(CurrentWindowGuid).Remove(CURRENT_ALERT_CONFIG_TYPE_CALCULATION_KEY);
                    SessionContainer.WizardOptions(CurrentWindowGuid).Remove(CURRENT_ALERT_CREATE_NEW_SAVED_REPORT_KEY);
                    SessionContainer.WizardOptions(CurrentWindowGuid).Remove(CURRENT_ALERT_CONFIG_SAVED_REPORT_KEY);
                    FlushAllCachedReportsFromContainer();
                }
                /// <summary>
                /// Fails when a new alert, or an edited alert whose name changed, has a name
                /// already used by any alert. Names are compared trimmed on the current side and
                /// without regard to case. Unchanged names of saved alerts skip the check so an
                /// alert does not collide with itself. Work-notes XML is validated only when text
                /// is present and the instance's TypeIntegration is 1.
                /// </summary>
                public override bool ValidateValues()
                {
                    if (currentAlertConfig != null)
                    {
                        if (currentAlertConfig.AlertConfigId == 0 || ValidateEditAlertNameIsModified())
                        {
                            List<AlertConfig> alertConfigurationData = ClientExecutorHolder.Holder.Client.GetAlertDataForAllAlerts().ToList<AlertConfig>();

                            if (alertConfigurationData.Exists(alertData =>
                            {
                                return alertData.AlertName.Equals(currentAlertConfig.AlertName.Trim(), StringComparison.OrdinalIgnoreCase);
                            }))
                            {
                                AlertNameCollisionMessage.Visible = true;
                                return false;
                            }
                        }
                    }

                    // Clears any earlier schema message before validating again.
                    detailsForWorknotesErrorMsg.InnerText = "";
                if (txtDetailsForWorknotes.Text.Trim().Length > 0 && currentSnowInstance.TypeIntegration == 1)
                    {
                        ValidateDetailsForWorknotesXML();
                        if (!isDetailsForWorknotesSchemaXMLValid)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                /// <summary>
                /// Reloads the stored alert and compares its name using String.Equals, which is
                /// ordinal and case-sensitive. New alerts, with id 0, return false.
                /// </summary>
                private bool ValidateEditAlertNameIsModified()
                {
                    bool result = false;
                    if (currentAlertConfig != null && currentAlertConfig.AlertConfigId != 0)
                    {
                        AlertConfig alertConfiguration =
                            ClientExecutorHolder.Holder.Client.GetAlertConfigById(currentAlertConfig.AlertConfigId);
                        result = !currentAlertConfig.AlertName.Equals(alertConfiguration.AlertName);
                    }
                    return result;
                }
                /// <summary>
                /// Does nothing unless this step is active. It copies the selections into the
                /// config and rebuilds FileTypes, for example PDF and CSV give "pdf csv ". It then
                /// applies the ticket template and the URI and resolves the report, saving a hidden
                /// one when needed. Finally it adds or updates the alert and writes the combined
                /// field assignments under its id.
                /// </summary>
                public override void StoreDataToContainer()
                {
                    if (!IsActive)
                        return;

                    currentAlertConfig.AlertConfigTypeId = currentAlertConfigType.AlertConfigTypeId;
                    currentAlertConfig.CalculationType = currentAlertConfigTypeCalculation.AlertConfigTypeCalculationAlias;
                    currentAlertConfig.Enabled = cbEnabled.Checked;
                    currentAlertConfig.EmailWhenOpenTicketFails = cbEmailWhenOpenTicketFails.Checked;

                    string fileType = "";
                    if (PdfCheckBox.Checked)
                    {
                        fileType += "pdf ";
                    }
                    if (HtmInlineCheckBox.Checked)
                    {
                        fileType += "html_i ";
                    }
                    if (HtmAttachedCheckBox.Checked)
                    {
                        fileType += "html_a ";
                    }
                    if (CsvCheckBox.Checked)
                    {
                        fileType += "csv ";
                    }
                    if (TxtCheckBox.Checked)
                    {
                        fileType += "txt ";
                    }
                    currentAlertConfig.FileTypes = fileType;

                    currentAlertConfig.WriteToEventViewer = cbWriteToEventViewer.Checked;
                    currentAlertConfig.OnlyAlertNoData = cbOnlyAlertNoData.Checked;

                    if (string.IsNullOrEmpty(wddTicket.SelectedValue) == false)
                    {
                        currentAlertConfig = ClientExecutorHolder.Holder.Client.SetTemplateFileName(currentAlertConfig, wddTicket.SelectedValue);
                        // The posted template inputs are read again so that text typed without a
                        // change postback is included.
                        this.LoadUserInputFields();	// Get user-entered text from the table.
                        currentAlertConfig = ClientExecutorHolder.Holder.Client.SetTemplateUserStrings(currentAlertConfig, Settings.TicketUserInput.ToArray());
                    }
                    else
                    {
                        currentAlertConfig = ClientExecutorHolder.Holder.Client.SetTemplateFileName(currentAlertConfig, string.Empty);
                    }

                    // Takes the part of the session ticket before the first '#'. For example,
                    // "uri#rest" gives "uri". An empty ticket leaves AbsoluteURI unchanged.
                    string[] values = SessionContainer.EmailScheduleContainer.Ticket.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (values.Length > 0)
                    {
                        currentAlertConfig.AbsoluteURI = values[0];
                    }

                    int alertConfigId;

                    // A chosen existing report is linked directly; a custom report, or no report
                    // at all, leads to saving a new hidden report.
                    if (!IsCustomAlertReport() && currentAlertConfigSavedReport != null)
                    {
                        currentAlertConfig.SavedReportId = currentAlertConfigSavedReport.savedreport_id;
                    }
                    else
                    {
                        SavedReport newSavedReport = CreateAlertNewSavedReport(); // hidden report
                        SetSavedReportToContainer(newSavedReport);
                        // The criteria come from the controls built in
                        // CreateNewSavedReportControl, and the name is regenerated with another
                        // fresh GUID.
                        newSavedReport.criteria = CriteriaHolder.CollectCriteria();
                        newSavedReport.savedreport_name = "[HIDDEN_ALERT_REPORT]-" + Guid.NewGuid().ToString();

                        var saveResult = ClientExecutorHolder.Holder.Client.SaveReport(newSavedReport, false);

                        // Keeps the wizard open before throwing, so the user stays on the step
                        // when the report cannot be saved.
                        if (saveResult.Value != EDBResult.Success)
                        {
                            (WizardReference as WizardFX).CloseWizard = false;
                            throw new Exception("Unable to save report.");
                        }

                        // Reloads the saved report by the key returned from SaveReport to get its
                        // stored id.
                        newSavedReport = ClientExecutorHolder.Holder.Client.GetSavedReportById(saveResult.Key);
                        currentAlertConfig.SavedReportId = newSavedReport.savedreport_id;
                    }

                    // Outcome id 1 is email, so any instance id left from switching outcomes is
                    // cleared.
                    if (currentAlertConfig.OutcomeTypeId == 1) //if email selected
                    {
                        currentAlertConfig.SnowInstanceId = null;
                    }

                    alertConfigId = currentAlertConfig.AlertConfigId;
                    currentAlertConfig.DetailsForWorknotes = txtDetailsForWorknotes.Text.Trim();
                    // Id 0 means a new alert, and AddAlertConfig's return value becomes the id
                    // used for the custom field assignments below.
                    if (currentAlertConfig.AlertConfigId == 0)
                    {
                        alertConfigId = ClientExecutorHolder.Holder.Client.AddAlertConfig(currentAlertConfig);
                    }
                    else
                    {
                        ClientExecutorHolder.Holder.Client.UpdateAlertConfig(currentAlertConfig);
                    }

                    // Static and dynamic assignments go to the server as one list, static first,
                    // paired with the alert id rather than each element's own AlertConfigId.
                    List<TicketingIncidentCustomField> customFields = new List<TicketingIncidentCustomField>();

                    foreach (TicketingIncidentCustomField element in staticFieldAssignments)
                    {
                        customFields.Add(element);
                    }

                    foreach (TicketingIncidentCustomField element in dynamicFieldAssignments)
                    {
                        customFields.Add(element);
                    }

                    ClientExecutorHolder.Holder.Client.UmpSetCustomFieldAssignmentsByAlertConfig(customFields, alertConfigId);
                }
                #endregion
            #endregion
            #region string setters/getters
            /// <summary>
            /// Stored under CURRENT_ALERT_CONFIG_SAVED_REPORT_KEY, which
            /// SetCurrentAlertConfigSavedReport reads on the next activation.
            /// </summary>
            private void SetSavedReportRawToContainer(SavedReportRaw savedReportRaw)
                {
                    WizardReference.SetDataToDataContainer(CURRENT_ALERT_CONFIG_SAVED_REPORT_KEY, savedReportRaw);
                }

                private SavedReportRaw GetSavedReportRawFromContainer()
                {
                    return (SavedReportRaw)WizardReference.GetDataFromDataContainer(CURRENT_ALERT_CONFIG_SAVED_REPORT_KEY);
                }

                /// <summary>
                /// Session entries are keyed by window, derived report type GUID and
                /// alertInstanceId, so each calculation's report type has its own slot.
                /// </summary>
                private void SetSavedReportToContainer(SavedReport savedReport)
                {
                SessionContainer.AddUpdateSavedReport(CurrentWindowGuid, savedReport.reportderivedtype_guid, savedReport, alertInstanceId);
                }

                /// <summary>
                /// Removes the four listed report types under each of three instance keys (the
                /// alert id, the criteria id and empty), which makes twelve removals; other report
                /// types are untouched.
                /// </summary>
                public void FlushAllCachedReportsFromContainer()
                {
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckBackupActivity, alertInstanceId);
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckBackupFailures, alertInstanceId);
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckRestoreActivity, alertInstanceId);
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckRestoreFailures, alertInstanceId);

                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckBackupActivity, criteriaInstanceId);
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckBackupFailures, criteriaInstanceId);
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckRestoreActivity, criteriaInstanceId);
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckRestoreFailures, criteriaInstanceId);

                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckBackupActivity, "");
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckBackupFailures, "");
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckRestoreActivity, "");
                SessionContainer.RemoveSavedReport(CurrentWindowGuid, ReportGUIDs.HealthCheckRestoreFailures, "");
            }

                /// <summary>
                /// Returns null for no calculation or GB used. Otherwise it returns the session
                /// copy for the calculation's report type, fetching the alert's saved report and
                /// caching it when the session has none and the config has a report id.
                /// </summary>
                private SavedReport GetSavedReportFromContainer()
                {
                if (currentAlertConfigTypeCalculation == null || currentAlertConfigTypeCalculation?.AlertConfigTypeCalculationAlias == "storage_threshold_gb_used")
                    {
                        // No custom saved reports are created for GB used.
                        return null;
                    }

                SavedReport savedReport = SessionContainer.GetSavedReport(CurrentWindowGuid, currentAlertConfigTypeCalculation.DefaultReportDerivedTypeGuid, alertInstanceId);
                if (savedReport == null)
                    {
                        if (currentAlertConfig != null && currentAlertConfig.SavedReportId != 0)
                        {
                            savedReport = ClientExecutorHolder.Holder.Client.GetSavedReportById(currentAlertConfig.SavedReportId);
                        SetSavedReportToContainer(savedReport);
                        }
                    }
                    return savedReport;
                }
                /// <summary>
                /// Removes every list-criteria entry whose key contains the mode string, such as
                /// "AddNewAlertAction". Keys are collected first and removed afterwards so the
                /// collection is not changed while it is enumerated. A failed removal throws.
                /// </summary>
                private void ClearAlertConfigListBoxCriteria(string mode)
                {
                var container = SessionContainer.ListCriteriaContainerAlerts;
                List<string> toRemove = new List<string>();

                foreach (var entry in container.Data)
                {
                    if (entry.Key.Contains(mode))
                    {
                        toRemove.Add(entry.Key);
                    }
                }

                foreach (var key in toRemove)
                {
                    if (!container.TryRemove(key, out _))
                    {
                        throw new ApplicationException("Internal error in ClearAlertConfigListBoxCriteria");
                    }
                }
            }

           #endregion

            #region validate Details For Work Notes schema xml

            /// <summary>
            /// Only errors are reported; schema warnings are ignored.
            /// </summary>
            private void DetailsForWorkNotesSettingsValidationEventHandler(object sender, ValidationEventArgs e)
            {
                if (e.Severity == XmlSeverityType.Error)
                {
                    ShowDetailsForWorkNotesXMLError(e.Message);
                }
            }

            /// <summary>
            /// Shows the message and marks the XML invalid for ValidateValues to read.
            /// </summary>
            private void ShowDetailsForWorkNotesXMLError(string message)
            {
                detailsForWorknotesErrorMsg.InnerText = message;
                isDetailsForWorknotesSchemaXMLValid = false;
            }

            /// <summary>
            /// The work notes XML must be a doc element in the DetailsForWorknotes namespace, with
            /// one or more column elements. Each column has a required selrifenName and an optional
            /// displayText. For example, &lt;doc
            /// xmlns="DetailsForWorknotes"&gt;&lt;column&gt;&lt;selrifenName&gt;x&lt;/selrifenName&gt;&lt;/column&gt;&lt;/doc&gt;.
            /// </summary>
            private void ValidateDetailsForWorknotesXML()
            {
                // Validation runs on the trimmed text.
                string text = txtDetailsForWorknotes.Text.Trim();

                XmlSchema schema;
                XmlReaderSettings readerSettings;
                XmlReader reader;

                try
                {
                    // The schema is parsed from the literal on each call; a schema that fails to
                    // load is reported like invalid input.
                    schema =
                        XmlSchema.Read( // Define an xsd below which will check xml for schema compliance.  
                                new XmlTextReader(new StringReader(
                                    "<xsd:schema xmlns=\"DetailsForWorknotes\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"DetailsForWorknotes\" elementFormDefault=\"qualified\">  " +
                                        "<xsd:element name=\"doc\">    " +
                                            "<xsd:complexType>      " +
                                                "<xsd:sequence maxOccurs=\"unbounded\">        " +
                                                     "<xsd:element name=\"column\">          " +
                                                        "<xsd:complexType>            " +
                                                            "<xsd:sequence>              " +
                                                                 "<xsd:element name=\"selrifenName\" type=\"xsd:string\"/>              " +
                                                                 "<xsd:element name=\"displayText\" type=\"xsd:string\" minOccurs=\"0\"/>            " +
                                                            "</xsd:sequence>          " +
                                                        "</xsd:complexType>       " +
                                                    "</xsd:element>      " +
                                                "</xsd:sequence>    " +
                                            "</xsd:complexType>  " +
                                        "</xsd:element>" +
                                    "</xsd:schema>"
                                    ))
                                , null);
                }
                catch (XmlSchemaException ex)
                {
                    ShowDetailsForWorkNotesXMLError(ex.Message);
                    return;
                }

                // XmlResolver is null so no external resource is fetched while reading. Validation
                // errors raise events through the handler instead of exceptions.
                readerSettings = new XmlReaderSettings();
                readerSettings.ValidationType = ValidationType.Schema;
                readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
                readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
                readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessIdentityConstraints;
                readerSettings.XmlResolver = null;
                readerSettings.Schemas.Add(schema);
                readerSettings.ValidationEventHandler +=
                    new ValidationEventHandler(DetailsForWorkNotesSettingsValidationEventHandler);

                // Setup the text reader with the xml string value in the textbox            
                reader = XmlReader.Create(new StringReader(text), readerSettings);

                // Read the xml, validating against the defined schema above.  
                try
                {
                    while (reader.Read()) ;
                }
                catch (Exception ex)
                {
                    // Malformed XML still throws XmlException while reading, and that message is
                    // shown the same way as a validation error.
                    ShowDetailsForWorkNotesXMLError(ex.Message);
                }
            }
        #endregion

        /// <summary>
        /// Copies the type's calculations and swaps "Total Failures Per Client Per Day", matched
        /// without regard to case, into the first slot. For example, [A, B, T] becomes [T, B, A].
        /// The current calculation is kept if the type contains it, else the new first one is used,
        /// and the result is written to the container.
        /// </summary>
        private void RefreshAlertConfigTypeCalculations()
            {
                alertConfigTypeCalculations = currentAlertConfigType.Calculations.ToArray();

                int index = Array.FindIndex(alertConfigTypeCalculations,
                                            x => string.Equals(x.AlertConfigTypeCalculationName, "Total Failures Per Client Per Day", StringComparison.OrdinalIgnoreCase));
                if (index != -1)
                {
                    // Move to zero
                    var item = alertConfigTypeCalculations[0];
                    alertConfigTypeCalculations[0] = alertConfigTypeCalculations[index];
                    alertConfigTypeCalculations[index] = item;
                }
            if (currentAlertConfigTypeCalculation==null || !currentAlertConfigType.Calculations.Contains(currentAlertConfigTypeCalculation))
                {
                    currentAlertConfigTypeCalculation = alertConfigTypeCalculations.First();
                }
                WizardReference.SetDataToDataContainer(CURRENT_ALERT_CONFIG_TYPE_CALCULATION_KEY, currentAlertConfigTypeCalculation);
            }
        #endregion
        #region Vars
        #region Controls
        /// <summary>
        /// Each control field is filled by the page framework from the markup control with the same
        /// ID.
        /// </summary>
        protected HtmlTable emailAlert;
        protected Label lblConfigureAlert;
        protected DropDownList wddAlertType;
        protected TextBox txtAlertName;
        protected RequiredFieldValidator vAlertName;
        protected Label AlertNameCollisionMessage;
        protected HtmlTableRow snowInstancetr;
        protected DropDownList wddSnowInstance;
        protected HtmlTableRow enabledtr;
        protected CheckBox cbEnabled;
        protected DropDownList wddTypes;
        protected HtmlTableRow Choosefailure_tr;
        protected DropDownList wddAlertCriteria;
        protected HtmlTableRow failureGrowth_trigger_tr;
        protected HtmlGenericControl labelGrowth;
        protected TextBox neGrowth;
        protected HtmlTableRow failureRange_trigger_tr;
        protected HtmlGenericControl labelRange;
        protected TextBox neRange;
        protected HtmlTableRow failureCount_trigger_tr;
        protected HtmlGenericControl labelfailurecount;
        protected HtmlGenericControl labelPercent;
        protected HtmlGenericControl labelGB;
        protected TextBox neCount;
        protected TextBox neStorage;
        protected HtmlTableRow WriteToEventViewer_tr;
        protected CheckBox cbWriteToEventViewer;
        protected HtmlTableRow OnlyAlertNoData_tr;
        protected CheckBox cbOnlyAlertNoData;
        protected HtmlTableRow existingSavedReport_tr;
        protected DropDownList wddSavedReports;
        protected HtmlTableRow emailAddressestr;
        protected HtmlGenericControl lblEmailAdress;
        protected HtmlGenericControl lblEmailAdress_ticketingalert;
        protected CheckBox cbEmailWhenOpenTicketFails;
        protected TextBox txtAlertEmails;
        protected HtmlTableRow emailMessagetr;
        protected TextBox txtAlertEmailMessage;
        protected HtmlTableRow attachmentstr;
        protected CheckBox HtmAttachedCheckBox;
        protected CheckBox HtmInlineCheckBox;
        protected CheckBox PdfCheckBox;
        protected CheckBox CsvCheckBox;
        protected CheckBox TxtCheckBox;
        protected HtmlTableRow sndefaultsHeader;
        protected HtmlTableRow sndefaultImpacttr;
        protected TextBox defaultImpact;
        protected HtmlTableRow sndefaultUrgencytr;
        protected TextBox defaultUrgency;
        protected HtmlTableRow snStaticFieldstr;
        protected DropDownList ddStaticField;
        protected TextBox txtStaticValue;
        protected Button btnAddStatic;
        protected ListBox lbStaticField;
        protected Button btDelStatic;
        protected HtmlTableRow trCreateTestTicket;
        protected Button btnCreateTestTicket;
        protected HtmlTableRow trTxtCreateTestTicket;
        protected TextBox txtCreateTestTicket;
        protected HtmlTableRow snZoneFieldstr;
        protected DropDownList ddDynamicField;
        protected DropDownList ddDynamicZone;
        protected Button btnAddDynamic;
        protected ListBox lbDynamicField;
        protected Button btDelDynamic;
        protected HtmlTableRow trTicketing;
        protected DropDownList wddTicket;
        protected HtmlAnchor aTicketInstructions;
        protected Table tbTicket;
        protected HtmlTableRow snDetailForWorkNotestr;
        protected Label lblDetailsForWorknotes;
        protected TextBox txtDetailsForWorknotes;
        protected HtmlGenericControl detailsForWorknotesErrorMsg;
        protected HtmlTable tbAlertCriteria_Filter;
        protected Label lblAlertCriteria;
        protected RadioButton SelectReportRadioButton;
        protected RadioButton CreateReportRadioButton;
        protected HtmlGenericControl CreatePanel;
        protected DSCWizardCriteriaHolder CriteriaHolder;
        protected HtmlGenericControl label1;
        protected HtmlGenericControl label2;
        protected HtmlGenericControl label3;
        protected TextBox neValue;
        #endregion

        /// <summary>
        /// Filled by GetAlertForIncidents on each request; read by the outcome and type binding
        /// methods.
        /// </summary>
        private List<AlertConfigType> ALERTS_FOR_INCIDENTS_LIST = new List<AlertConfigType>();

        #region AlertConfigType
        /// <summary>
        /// Each key constant pairs with the field below it and is read and written through the
        /// wizard data container.
        /// </summary>
        public const string ALERT_CONFIG_TYPES_LIST_KEY = "alertConfigTypesListKey";
        private List<AlertConfigType> _alertConfigTypes;
        #endregion

        #region AlertConfigCurrent
        public const string CURRENT_ALERT_CONFIG_TYPE_KEY = "CurrentAlertConfigTypeKey";
        private AlertConfigType currentAlertConfigType;

        public const string CURRENT_ALERT_CONFIG_TYPE_CALCULATION_KEY = "CurrentAlertConfigTypeCalculationKey";
        private AlertConfigTypeCalculation currentAlertConfigTypeCalculation;

        public const string CURRENT_ALERT_CREATE_NEW_SAVED_REPORT_KEY = "CurrentAlertCreateNewSavedReportKey";
        /// <summary>
        /// When true, the alert uses a hidden custom report built from the criteria controls
        /// instead of an existing saved report.
        /// </summary>
        private bool currentAlertCreateNewSavedReport = false;

        public const string CURRENT_ALERT_CONFIG_KEY = "CurrentAlertConfigKey";
        private AlertConfig currentAlertConfig;
        #endregion

        #region AlertConfigSavedReports
        /// <summary>
        /// Not cached; it is re-queried for the current calculation whenever
        /// SetCurrentAlertConfigSavedReports runs.
        /// </summary>
        private List<SavedReportRaw> currentAlertConfigSavedReports;

        public const string CURRENT_ALERT_CONFIG_SAVED_REPORT_KEY = "CurrentAlertConfigSavedReportKey";
        private SavedReportRaw currentAlertConfigSavedReport;
        #endregion

        #region WizardSetting
        /// <summary>
        /// Container key for the Settings object that holds the ticket template inputs.
        /// </summary>
        protected const string storageName = "EditAlertControlStorage";
        #endregion

        #region SNOW
        public const string SNOW_INSTANCES_LIST_KEY = "snowInstancesListKey";
        private List<TicketingInstanceApiConnection> _snowInstances;

        public const string CURRENT_SNOW_INSTANCE_KEY = "CurrentSnowInstanceKey";
        private TicketingInstanceApiConnection currentSnowInstance;

        public const string ALERT_OUTCOME_TYPES_LIST_KEY = "alertOutcomeTypesListKey";
        private List<AlertOutcomeType> _alertOutcomeTypes;

        public const string CURRENT_ALERT_OUTCOME_TYPES_KEY = "CurrentAlertOutcomeTypeKey";
        private AlertOutcomeType currentAlertOutcomeType;

        /// <summary>
        /// Set from the server by CheckSnowConfig; it gates loading and rendering of ticketing
        /// instances.
        /// </summary>
        private bool snowConfigured = false;
        private bool snowConfigChecked = false;

        #endregion
        #region Instance IDs
        /// <summary>
        /// Instance keys under which saved reports are cached in the session;
        /// FlushAllCachedReportsFromContainer clears both plus the empty key.
        /// </summary>
        protected const string alertInstanceId = "AlertWizardInstance";
        protected const string criteriaInstanceId = "criteria";
        #endregion

        #region Modes
        /// <summary>
        /// Substrings that ClearAlertConfigListBoxCriteria matches against list-criteria keys.
        /// </summary>
        public const string ADD_MODE = "AddNewAlertAction";
        public const string UPDATE_MODE = "EditSavedAlertAction";
        #endregion
        #region Templates
        private const string vdResetTemplate = "DashboardCustomization_ResetValidators('{0}', '{1}', '{2}', {3});";
        /// <summary>
        /// Name of the wizard parameter that carries the id of the alert to edit.
        /// </summary>
        private const string ParameterName = "alertconfig_id";
        private const string AlertParam = "CalculationType";
        #endregion
        #region <Various>
        private const int EmailAlert = 1;
        private const int IncidentAlert = 2;
        #endregion

        /// <summary>
        /// Once true, OnPreRender stops rebinding and rendering the step.
        /// </summary>
        private bool finishOrCancel = false;

        public const string FIELD_LABELS_LIST_KEY = "fieldLabelsListKey";
        /// <summary>
        /// Field labels of the current instance, sorted by label in BindFieldDDLs and cached in the
        /// container.
        /// </summary>
        private List<TicketingTableFieldLabelName> fieldLabels;

        public const string ZONE_TYPES_LIST_KEY = "zoneTypesListKey";
        private List<AppServer.DataContracts.ZoneType> zoneTypes;

        public const string STATIC_FIELD_ASSIGNMENTS_LIST_KEY = "staticFieldAssignmentsListKey";
        private ObservableCollection<TicketingIncidentCustomField> staticFieldAssignments;
        /// <summary>
        /// Per-request flags that stop the field drop-downs from being bound twice unless a rebind
        /// is requested.
        /// </summary>
        private bool staticFieldsBound = false;

        public const string DYNAMIC_FIELD_ASSIGNMENTS_LIST_KEY = "dynamicFieldAssignmentsListKey";
        private ObservableCollection<TicketingIncidentCustomField> dynamicFieldAssignments;
        private bool dynamicFieldsBound = false;

        /// <summary>
        /// Selections recorded by the no-postback handlers during the current request only; each
        /// starts empty.
        /// </summary>
        private string currentStaticFieldName = "";
        private string currentDynamicFieldName = "";
        private string currentDynamicZoneName = "";
        private string currentlbStaticSelectedValue = "";
        private string currentlbDynamicSelectedValue = "";

        public const string CURRENT_STATIC_VALUE_KEY = "currentStaticValue";
        private string currentStaticValue = "";

        /// <summary>
        /// Calculations offered for the current type, possibly reordered or narrowed; the criteria
        /// drop-down binds to this array.
        /// </summary>
        private AlertConfigTypeCalculation[] alertConfigTypeCalculations;

		/// <summary>
		/// Per-request cache for the Settings property.
		/// </summary>
		private EditAlertWizardData _settings = null;

        /// <summary>
        /// Starts true on each request and becomes false only when ValidateDetailsForWorknotesXML
        /// reports an error.
        /// </summary>
        private bool isDetailsForWorknotesSchemaXMLValid = true;
        #endregion
	}
}
