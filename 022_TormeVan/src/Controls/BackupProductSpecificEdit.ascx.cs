/*
 * Builds a per-product property editor from an XML definition fetched for BackupProductId and
 * keeps the values in the wizard's data container. Values sit under "SavedServersData", then under
 * BackupPluginName, then under each property's propid. FillTable turns each Property node into a
 * table row holding a label and an editor. The hidden attribute decides whether that row goes to
 * the main table or the advanced table, and the editor is recorded in editedControls or
 * advancedWebControls to match. RestoreDataFromContainer writes stored values into those editors,
 * and StoreDataToContainer reads them back and logs differing values under "DynamicControls". In
 * Edit wizards, OnPreRender then marks the editors whose values were logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Common;
using TormeVan.Base;
using TormeVan.CommonUI;
using System.Web.UI.HtmlControls;
using TormeVan.Controls.Wizards;
using System.Text;

namespace TormeVan.Controls
{

    public partial class BackupProductSpecificEdit : SelrifenBaseWizardStepPageControl
    {
        #region Private Fields

        /// <summary>
        /// Editors of non-hidden properties, in XML order. Restore, store and change marking all
        /// walk this list by control ID, and only FillTable fills it, so FillTable must run before
        /// any of them.
        /// </summary>
        private List<WebControl> editedControls = new List<WebControl>();
        /// <summary>
        /// Table rows of hidden properties, added to tblAdvancedProperties; the count of these rows
        /// decides whether lblAdvanced is visible.
        /// </summary>
        private List<Control> advancedControls  = new List<Control>();
        /// <summary>
        /// Editors of hidden properties. They are handled like editedControls but kept apart so
        /// that their rows land in the advanced table.
        /// </summary>
        private List<WebControl> advancedWebControls = new List<WebControl>();

        #endregion

        #region Public Properties
        /// <summary>
        /// When true, Edit dropdowns get a "(leave property as is)" first item, every seeded
        /// default becomes that same text, and changed editors are not highlighted.
        /// </summary>
        public bool IsMultipleMode
        {
            get;
            set;
        }

        public string BackupProductName
        {
            get;
            set;
        }

        /// <summary>
        /// Key of this product's inner table in "SavedServersData"; two products with the same
        /// plugin name read and write the same stored values.
        /// </summary>
        public string BackupPluginName
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to the service to fetch the property definition XML.
        /// </summary>
        public int BackupProductId
        {
            get;
            set;
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Each read calls the service again, so LoadDefaultData reads it once and hands the same
        /// string to both of its steps.
        /// </summary>
        private string ProductPropertiesXML
        {
          get
          {
            return ClientExecutorHolder.Holder.Client.GetXMLPropertiesDefinitionByProductId(BackupProductId);
          }
        }
        #endregion

        #region Page Event Handlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both captions are rendered as attributes on the advanced-section label; the label's
            // own text is not set here.
            lblAdvanced.Attributes.Add("hideText", Resources.Texts.Wizard_Advanced_Server_Properties_Hide);
            lblAdvanced.Attributes.Add("showText", Resources.Texts.Wizard_Advanced_Server_Properties_Show);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Only Edit wizards highlight the editors whose values were logged as changed.
            if (WizardReference.TypeWizardControl == TypeOfWizard.Edit)
            {
                SelectChangedControls();
            }
        }
        #endregion

        #region Private Methods

    /// <summary>
    /// Only DropDownList entries are touched, so text boxes keep their 230px width and dropdowns
    /// end up 3px wider.
    /// </summary>
    protected void SetWidthDropDownList(List<WebControl> controls)
    {
      foreach (var ctrl in controls)
      {
        if (ctrl is DropDownList)
        {
          (ctrl as DropDownList).Width = new Unit("233px");
        }
      }
    }

    private void FillTable(string strXml, bool saveToSession)
    {
      // showHidden is passed as true, so hidden properties are built too; they come back through
      // advancedControls rather than through the returned list.
      List<Control> webControls = GetProductSpecificControls(strXml, true, false, saveToSession);

      // Both tables are cleared first so that rows from an earlier build are not left on the page.
      tblProperties.Rows.Clear();
      tblAdvancedProperties.Rows.Clear();
      foreach (var control in webControls)
      {
        tblProperties.Rows.Add(control as HtmlTableRow);
      }

      foreach (var control in advancedControls)
      {
        tblAdvancedProperties.Rows.Add(control as HtmlTableRow);
      }

      // Runs after every editor exists and overrides the 230px width each editor was given when it
      // was built.
      SetWidthDropDownList(editedControls);
      SetWidthDropDownList(advancedWebControls);

      // The toggle label shows only when at least one hidden property was built.
      lblAdvanced.Visible = (advancedControls.Count > 0);
    }

    private WebControl CreatePassword(XmlAttribute defaultvalue)
    {
      TextBox retVal = new TextBox();
      retVal.TextMode = TextBoxMode.Password;
      // Selecting all text on focus lets a typed value replace a masked one in one step.
      retVal.Attributes.Add("onfocus", "this.select()");

      switch (WizardReference.TypeWizardControl)
      {
        case TypeOfWizard.Add:
          // A Password-mode TextBox does not render its Text, so the default is also written to
          // the Value attribute to make it appear in the field.
          if (defaultvalue != null)
          {
            retVal.Text = defaultvalue.Value;
            retVal.Attributes.Add("Value", defaultvalue.Value);
          }

          break;
        case TypeOfWizard.Edit:
          // In Edit mode the field starts blank, and RestoreDataFromContainer later fills in a
          // mask through SetValueToControl.
          retVal.Text = string.Empty;
          // The script binds TextBoxChangeText to the change event of every .TextBoxStyle element
          // once the document is ready; a registration with the same type and key is emitted only
          // once.
          ScriptManager.RegisterClientScriptBlock(this, GetType(), "passwordFieldOnChange", GetOnChangeEventHandlerForTextBoxStyleField(), true);

          break;
      }

      retVal.CssClass = "TextBoxStyle";
      retVal.Style.Remove("font-family");
      // Removing the entry first leaves a single font-family entry in the style.
      retVal.Style.Add("font-family", "Verdana, MS Sans Serif, Arial, Tahoma");
      return retVal;
    }

    private DropDownList CreateDropDownList(XmlNode node)
    {
      DropDownList retVal = new DropDownList();

      XmlNodeList choices = node.SelectNodes("Choice");

      if (WizardReference.TypeWizardControl == TypeOfWizard.Edit)
      {
        retVal.Attributes.Add("onchange", "DropDownListSelect(this, null);");

        // The placeholder is added before the choices, so it stays selected unless
        // SetValueToControl finds a stored value among the items.
        if(IsMultipleMode)
        {
          var Options = new ListItem("(leave property as is)", "(leave property as is)");
          retVal.Items.Add(Options);
        }
      }

      foreach (XmlNode choice in choices)
      {
        // The item is built from text only, so its value equals its text, and SetValueToControl's
        // FindByValue matches a stored value against the choice text.
        ListItem Options = new ListItem(choice.InnerText);
        Options.Attributes.Add("title", choice.InnerText);
        retVal.Items.Add(Options);
      }

      retVal.AutoPostBack = false;
      return retVal;
    }
    private WebControl CreateWebDropDownOrDropDownList(XmlNode node) {
      // Only a menuonly value of exactly "yes" gives a dropdown. Any other value, or no attribute,
      // gives a plain TextBox with no default text and no TextBoxStyle class.
      XmlAttribute menuonly = node.Attributes["menuonly"];
      if (menuonly != null && menuonly.Value.Equals("yes")) {
        return CreateDropDownList(node);
      }
      return new TextBox();
    }

        private WebControl CreateTextBox(XmlAttribute defaultvalue)
        {
            TextBox retVal = new TextBox();

            // Add mode shows the XML default (empty when there is none), while Edit mode starts
            // blank and waits for RestoreDataFromContainer.
            switch (WizardReference.TypeWizardControl)
            {
                case TypeOfWizard.Add:
                    if (defaultvalue != null)
                    {
                        retVal.Text = defaultvalue.Value;
                    }
                    else
                    {
                        retVal.Text = string.Empty;
                    }

                    break;
                case TypeOfWizard.Edit:
                    retVal.Text = string.Empty;
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "textBoxStyleFieldOnChange", GetOnChangeEventHandlerForTextBoxStyleField(), true);
                    break;
            }
            retVal.CssClass = "TextBoxStyle";
            return retVal;
        }

    private List<Control> GetProductSpecificControls(String xml, Boolean showHidden, Boolean edit, Boolean saveToSession)
    {
      List<Control> retVal = new List<Control>();
      XmlDocument xmlDoc = new XmlDocument();

      // Null or empty XML yields no rows, and advancedControls is left as it was.
      if (String.IsNullOrEmpty(xml))
      {
        return retVal;

      }

      // Makes sure "SavedServersData" and this plugin's inner table exist in the container; the
      // inner table is not read any further in this method.
      Hashtable savedData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
      Hashtable pluginData = null;
      if (savedData == null)
      {
        savedData = new Hashtable();
        WizardReference.SetDataToDataContainer("SavedServersData", savedData);
      }
      if (savedData.ContainsKey(BackupPluginName))
      {
        pluginData = savedData[BackupPluginName] as Hashtable;
      }
      else
      {
        pluginData = new Hashtable();
        savedData.Add(BackupPluginName, pluginData);
      }

      xmlDoc.LoadXml(xml);
      XmlNodeList nodeList = xmlDoc.SelectNodes("*/Property");

      foreach (XmlNode node in nodeList)
      {
        XmlAttribute hidden = node.Attributes["hidden"];
        // A property is hidden when its hidden attribute exists and is not exactly "no", so
        // hidden="yes" and hidden="No" both count as hidden.
        bool isHidden = hidden != null && !hidden.Value.Equals("no");

        if (showHidden == true || isHidden == false)
        {
          XmlAttribute name = node.Attributes["name"];

          Label lblProperty = new Label();
          lblProperty.Style.Add("display", "block");
          lblProperty.Text = (name == null) ? "" : name.Value ;

                    XmlAttribute password = node.Attributes["password"];
                    XmlAttribute defaultvalue = node.Attributes["default"];

                    WebControl editor;
                    // password="yes" gives a masked box, a node with any child nodes gives the
                    // result of CreateWebDropDownOrDropDownList, and anything else gives a text
                    // box with the XML default.
                    if (password != null && password.Value.Equals("yes"))
                    {
                        editor = CreatePassword(defaultvalue);
                        // StoreDataToContainer recognises password editors by this type attribute,
                        // not by TextMode.
                        editor.Attributes.Add("type", "password");
                    }
                    else if (node.ChildNodes.Count > 0)
                    {
                      editor = CreateWebDropDownOrDropDownList(node);
                    }
                    else
                    {
                        editor = CreateTextBox(defaultvalue);
                    }

          // Every built Property must carry propid, because a missing one throws here; the ID is
          // also the key used in the container tables.
          editor.ID = node.Attributes["propid"].Value;
          editor.Width = new Unit("230px");

          HtmlTableRow trProperty = new HtmlTableRow();

          if (isHidden)
          {
            this.advancedControls.Add(trProperty);
          }
          else
          {
            retVal.Add(trProperty);
          }

          HtmlTableCell tdLabel = new HtmlTableCell();
          HtmlTableCell tdEditor = new HtmlTableCell();

          tdLabel.Width = "50%";
          tdEditor.Width = "50%";

          tdLabel.Controls.Add(lblProperty);
          tdEditor.Controls.Add(editor);

          trProperty.Cells.Add(tdLabel);
          trProperty.Cells.Add(tdEditor);

          if (isHidden)
          {
            this.advancedWebControls.Add(editor);
          }
          else
          {
            this.editedControls.Add(editor);
          }

        }
      }

      return retVal;
    }

        private string GetOnChangeEventHandlerForTextBoxStyleField()
        {
            StringBuilder scriptContent = new StringBuilder();

            // Attach the event handler
            scriptContent.Append("$(document).ready(function(){");
            scriptContent.Append("$(\".TextBoxStyle\")");
            scriptContent.Append(".change(");
            scriptContent.Append("function(eventObject){");
            scriptContent.Append("TextBoxChangeText(eventObject);");
            scriptContent.Append("}");
            scriptContent.Append(");");
            scriptContent.Append("}");
            scriptContent.Append(");");

            return scriptContent.ToString();
        }

        private string GetValueFromControl(Control control)
        {
            if (control is ITextControl)
            {
                // Covers TextBox
                return (control as ITextControl).Text;
            }

            if (control is DropDownList)
            {
                return (control as DropDownList).SelectedValue;
            }

            // Any control that matches neither check reads as an empty string.
            return string.Empty;
        }

        private void SetValueToControl(Control control, string value)
        {
            if (control is TextBox)
            {
                TextBox textBox = control as TextBox;
                // Password editors never show the stored value. They get a fixed ten-asterisk
                // mask, and StoreDataToContainer later swaps that mask back for the real password.
                if (textBox.TextMode == TextBoxMode.Password)
                {
                    textBox.Text = "**********";
                    textBox.Attributes.Add("Value", "**********");
                }
                else
                {
                    textBox.Text = value;
                }
            }
            else if (control is DropDownList)
            {
                DropDownList comboBox = control as DropDownList;
                // When the value is not among the items, the current selection, such as the
                // placeholder, stays in place.
                ListItem item = comboBox.Items.FindByValue(value);
                if (item != null)
                {
                    comboBox.SelectedIndex = comboBox.Items.IndexOf(item);
                }
            }
        }

        private string GetDefaultTimeZone()
        {
          var config = ClientExecutorHolder.Holder.Client.GetTimeZoneListWithParam(false);
          return UtilsWebUI.GetDefaultTimeZone(config);
        }

        private void LoadPropertiesFromXML(String xml)
        {
            var xmlProperties = new XmlDocument();
            if (String.IsNullOrEmpty(xml))
                return;

            Hashtable savedData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            Hashtable pluginData = null;
            if (savedData == null)
            {
                savedData = new Hashtable();
                WizardReference.SetDataToDataContainer("SavedServersData", savedData);
            }
            if (savedData.ContainsKey(BackupPluginName))
            {
                pluginData = savedData[BackupPluginName] as Hashtable;
            }
            else
            {
                pluginData = new Hashtable();
                savedData.Add(BackupPluginName, pluginData);
            }

            xmlProperties.LoadXml(xml);
            // Seeds a default value for every Property node, visible or hidden, without building
            // any controls.
            foreach (XmlNode node in xmlProperties.SelectNodes("*/Property"))
            {
                XmlAttribute Default = node.Attributes["default"];
                string defaultValue = Default == null ? String.Empty : Default.Value;
                if (node != null && node.Attributes != null)
                {
                    var propIdAttributes = node.Attributes["propid"];
                    if (propIdAttributes != null)
                    {
                      // The match is exact and case-sensitive on either spelling. The configured
                      // default time zone replaces the XML default only when it is non-empty.
                      if (String.Compare(propIdAttributes.Value, "timezone") == 0 || String.Compare(propIdAttributes.Value, "time zone") == 0)
                      {
                        // its Timezone override default value with value from configuration
                        string defaultTimeZone = GetDefaultTimeZone();

                        if(!String.IsNullOrEmpty(defaultTimeZone))
                          defaultValue = defaultTimeZone;
                      }
                    }
                }

                // Multiple mode overrides every default, the time zone included, so dropdowns the
                // user does not touch keep the placeholder.
                if (IsMultipleMode)
                {
                    defaultValue = "(leave property as is)";
                }

                if (pluginData != null)
                {
                    // Existing entries win, so a value already stored for this propid is not reset
                    // to the default; every Property here must carry propid.
                    if (!pluginData.ContainsKey(node.Attributes["propid"].Value))
                    {
                        pluginData.Add(node.Attributes["propid"].Value, defaultValue);
                    }
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds the editors and fills them from stored values without seeding defaults;
        /// saveToSession is true only in Add wizards.
        /// </summary>
        public void LoadProductSpecifics()
        {
            FillTable(ProductPropertiesXML, WizardReference.TypeWizardControl == TypeOfWizard.Add);
            RestoreDataFromContainer();
        }

        /// <summary>
        /// Order matters here. Defaults are seeded first so that RestoreDataFromContainer finds a
        /// value for each propid, and values that are already stored are kept.
        /// </summary>
        public void LoadDefaultData()
        {
            string xml = ProductPropertiesXML;
            LoadPropertiesFromXML(xml);
            FillTable(xml, WizardReference.TypeWizardControl == TypeOfWizard.Add);
            RestoreDataFromContainer();
        }

        protected override void OnLoadImpl()
        {
            base.OnLoadImpl();
            // In Edit wizards, stored values are written back into the editors whenever OnLoadImpl
            // runs.
            if (WizardReference.TypeWizardControl == TypeOfWizard.Edit)
                RestoreDataFromContainer();
        }

        public override void RestoreDataFromContainer()
        {
            base.RestoreDataFromContainer();

            // Nothing is restored unless both the outer table and this plugin's entry exist.
            Hashtable server = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            Hashtable products = null;
            if (server != null)
                if (server.ContainsKey(BackupPluginName))
                    products = server[BackupPluginName] as Hashtable;

            if (products != null)
            {
                foreach (var editedControl in editedControls)
                {
                    if (false == string.IsNullOrEmpty(editedControl.ID) && products.ContainsKey(editedControl.ID))
                    {
                        // A null stored value becomes an empty string. Controls with no ID or no
                        // stored key keep their current content.
                        SetValueToControl(editedControl, products[editedControl.ID] == null ? string.Empty : products[editedControl.ID].ToString());
                    }
                }

                foreach (var advancedControl in advancedWebControls)
                {
                    if (false == string.IsNullOrEmpty(advancedControl.ID) && products.ContainsKey(advancedControl.ID))
                    {
                        SetValueToControl(advancedControl, products[advancedControl.ID] == null ? string.Empty : products[advancedControl.ID].ToString());
                    }
                }
            }
        }

        public override void StoreDataToContainer()
        {
            Hashtable savedData = WizardReference.GetDataFromDataContainer("SavedServersData") as Hashtable;
            Hashtable pluginData = null;
            if (savedData == null)
            {
                savedData = new Hashtable();
                WizardReference.SetDataToDataContainer("SavedServersData", savedData);
            }

            // "DynamicControls" keeps, per control ID, the first differing value seen; later
            // changes to the same ID update pluginData but not this entry.
            Hashtable changedData = WizardReference.GetDataFromDataContainer("DynamicControls") as Hashtable;
            if (changedData == null)
            {
                changedData = new Hashtable();
                WizardReference.SetDataToDataContainer("DynamicControls", changedData);
            }

            if (savedData.ContainsKey(BackupPluginName))
            {
                pluginData = savedData[BackupPluginName] as Hashtable;
            }
            else
            {
                pluginData = new Hashtable();
                savedData.Add(BackupPluginName, pluginData);
            }

            // Real passwords are kept per window in a separate store keyed by ClientID, because
            // the field itself only ever shows the mask after a restore.
            var passwordStore = SessionContainer.PasswordStore(((Wizards.WizardFX)WizardReference).WindowGuid);   
            foreach (var editedControl in editedControls)
            {
                var value = GetValueFromControl(editedControl);
                if (editedControl.HasAttributes && false == string.IsNullOrEmpty(editedControl.Attributes["type"]) &&  editedControl.Attributes["type"] == "password")
                {                 
                  // A typed value replaces the stored password, while the mask means the password
                  // was not retyped.
                  if (value != "**********")
                  {
                    passwordStore[editedControl.ClientID] = value;                                               
                  }
                  else if (value == "**********" && passwordStore.Count > 0)
                  {
                    // The mask is swapped for the stored password when one exists. Otherwise the
                    // control is skipped and pluginData keeps its old value.
                    if (passwordStore.ContainsKey(editedControl.ClientID))                    
                    {                      
                      value = passwordStore[editedControl.ClientID].ToString();
                    }
                    else
                    {
                      continue;
                    }
                  }
                  else if (value == "**********")
                  {
                    continue;
                  }
                }

                // Example: with "a" stored and the field reading "b", changedData gets "b" and
                // pluginData becomes "b". If the field later reads "c", pluginData becomes "c"
                // while changedData keeps "b".
                if (pluginData.ContainsKey(editedControl.ID))
                {

                    if (pluginData[editedControl.ID].ToString() != value)
                    {
                        if (!changedData.ContainsKey(editedControl.ID))
                        {
                            changedData.Add(editedControl.ID, value);
                        }
                    }
                    pluginData[editedControl.ID] = value;
                }
                else
                {
                    // A propid with no stored entry is added without being logged as changed.
                    pluginData.Add(editedControl.ID, value);
                }
            }

            // Advanced editors get the same password handling, so their masked values never
            // overwrite a real password.
            foreach (var advancedControl in advancedWebControls)
            {
                var value = GetValueFromControl(advancedControl);
                if (advancedControl.HasAttributes && false == string.IsNullOrEmpty(advancedControl.Attributes["type"]) && advancedControl.Attributes["type"] == "password")
                {
                  if (value != "**********")
                  {
                    passwordStore[advancedControl.ClientID] = value;
                  }
                  else if (passwordStore.ContainsKey(advancedControl.ClientID))
                  {
                    value = passwordStore[advancedControl.ClientID].ToString();
                  }
                  else
                  {
                    continue;
                  }
                }

                if (pluginData.ContainsKey(advancedControl.ID))
                {
                    if (pluginData[advancedControl.ID].ToString() != value)
                    {
                        if (!changedData.ContainsKey(advancedControl.ID))
                        {
                            changedData.Add(advancedControl.ID, value);
                        }
                    }

                    pluginData[advancedControl.ID] = value;
                }
                else
                {
                    pluginData.Add(advancedControl.ID, value);
                }
            }
        }

        protected void SelectChangedControls()
        {
            Hashtable changedData = WizardReference.GetDataFromDataContainer("DynamicControls") as Hashtable;

            if (changedData == null)
            {
                return;
            }

            foreach (var editedControl in editedControls)
            {
                if ((false == string.IsNullOrEmpty(editedControl.ID)) && (changedData.ContainsKey(editedControl.ID)))
                {
                    ShowSelectionControl(editedControl);
                }
            }

            foreach (var advancedControl in advancedWebControls)
            {
                if ((false == string.IsNullOrEmpty(advancedControl.ID)) && (changedData.ContainsKey(advancedControl.ID)))
                {
                    ShowSelectionControl(advancedControl);
                }
            }
        }

        protected void ShowSelectionControl(object sender)
        {
            WebControl control = sender as WebControl;
            if (control != null)
            {
                // In multiple mode no highlight is applied. Otherwise the CssClass is replaced by
                // "Changed", which removes TextBoxStyle from that editor.
                if (this.IsMultipleMode == false)
                    control.CssClass = "Changed";
            }
        }


        #endregion
    }
}
