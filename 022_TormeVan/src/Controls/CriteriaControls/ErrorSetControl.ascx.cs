/*
 * Renders a table of error sets in which each row offers a three-way choice (always green, normal
 * or always red), and converts those choices to and from two 24-bit integer masks stored as query
 * criteria. The hidden field rbStorage connects the two sides. LoadCriteria decodes the saved
 * masks, or the server defaults when the use-global-default item is present, into the _greenLoaded
 * and _redLoaded arrays and into a "g:N,...;r:N,..." string, and the client scripts wired to the
 * radios edit that string. PopulateCriteriaItems parses the posted string back into masks and then
 * calls LoadData. LoadData builds a new checkbox, runs LoadCriteria and only then builds the table
 * from the arrays; BindCriteria takes the same LoadData path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaFX;

namespace TormeVan.Controls.CriteriaControls
{
    public partial class ErrorSetControl : BaseCriteriaControl
    {
        #region definitions
        /// <summary>
        /// Holds one slot per error set key, at index key minus 1. A slot is 1 when that set is
        /// always green (always red in _redLoaded) and 0 otherwise. The 24 slots match the 24-bit
        /// masks, so keys must lie in 1 to 24.
        /// </summary>
        private int[] _greenLoaded = new int[24];
        private int[] _redLoaded = new int[24];
        /// <summary>
        /// When false, the global default row is left out of the table, its Checked state is never
        /// set, and PopulateCriteriaItems never emits the use-global-default item; LoadData still
        /// creates the checkbox object.
        /// </summary>
        public bool showGlobalDefaultCheckbox = true;
        /// <summary>
        /// These are the class names put on each row's radios, and the same strings are passed to
        /// the client SelectAll and SelectGlobalDefault calls.
        /// </summary>
        private const string green_const = "green";
        private const string normal_const = "normal";
        private const string red_const = "red";

        /// <summary>
        /// Classes for the header radios; each header radio also carries all_checkers as a second
        /// class.
        /// </summary>
        private const string green_all_const = "greenAll";
        private const string normal_all_const = "normalAll";
        private const string red_all_const = "redAll";
        private const string all_checkers = "allchecker";

        private const string global_default_checkbox = "globalDefaultCheckbox";

        /// <summary>
        /// Keys into CriteriaKeyNamePairs, which maps them to the criteria names used as keys in
        /// CriteriaItems.
        /// </summary>
        private const string errorSet_AlwaysGreen = "ErrorSet_AlwaysGreen";
        private const string errorSet_AlwaysRed = "ErrorSet_AlwaysRed";
        private const string errorSet_UseGlobalDefault = "ErrorSet_UseGlobalDefault";

        /// <summary>
        /// The three select-all header radios share this one radio group, so only one of them shows
        /// as selected.
        /// </summary>
        private const string groupName = "-1";

        //global properties
        private CheckBox _globalDefaultCheckbox;

        private const string classAttribute = "class";
        /// <summary>
        /// Item radio IDs are built as UniqueID, kind and key, giving "{UniqueID}_rbGreen_5" for
        /// key 5.
        /// </summary>
        private const string idItemFormat = "{2}_{0}_{1}";
        private const string classErrorsetCell = "errorSetCell";
        private const string classCellHeader = "cellHeader";

        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the whole table. The checkbox is created first because LoadCriteria sets its
        /// Checked state and the row builders read that state to decide whether to disable radios.
        /// </summary>
        void LoadData()
        {
            // global default checkbox            
            _globalDefaultCheckbox = new CheckBox();
            _globalDefaultCheckbox.Text = "Use Global Default Errorset";
            _globalDefaultCheckbox.Attributes.Add(classAttribute, global_default_checkbox);
            _globalDefaultCheckbox.ID = "GlobalDefaultCheckControl";

            // The default masks are read from configuration here and embedded in the onchange
            // script, so the client can apply them without a round trip; LoadCriteria fetches the
            // same settings through the service client instead.
            string green = ConfigUtils.GetConfigParam("SfAlwaysGreenDefaultMask", false);
            string red = ConfigUtils.GetConfigParam("SfAlwaysRedDefaultMask", false);
            _globalDefaultCheckbox.Attributes.Add(
                HtmlTextWriterAttribute.Onchange.ToString(),
                string.Format(
                    "SelectGlobalDefault('{0}', '{1}', '{2}',  {3}, '{4}', '{5}')",
                    green_const,
                    normal_const,
                    red_const,
                    "'rbStorage'",
                    green,
                    red
                )
            );

            // this function must be executed before ConstructControLayout
            LoadCriteria();

            // Clearing first keeps a second LoadData call from adding a second table.
            ErrorSetContainer.Controls.Clear();
            ErrorSetContainer.Controls.Add(ConstructControlLayout());
        }

        /// <summary>
        /// Builds the optional global default row, then the header row, then one row per error set
        /// returned by the service. Each pair's key becomes the set number and its value the row
        /// label.
        /// </summary>
        private HtmlTable ConstructControlLayout()
        {
            HtmlTable tbl = new HtmlTable() { CellSpacing = 0 };

            List<KeyValuePair<int, string>> errorSets = ClientExecutorHolder.Holder.Client.GetErrorSets().ToList();

            if (showGlobalDefaultCheckbox)
            {
                tbl.Rows.Add(ConstructGlobalDefaultRow());
            }

            tbl.Rows.Add(ConstructHeaders());

            errorSets.ForEach(item =>
            {
                tbl.Rows.Add(ConstructItemLayout(item.Value, item.Key));
            });

            return tbl;
        }

        private HtmlTableRow ConstructGlobalDefaultRow()
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.Controls.Add(_globalDefaultCheckbox);
            td.Attributes.Add(classAttribute, "cellGlobalDefault");
            tr.Cells.Add(td);

            return tr;
        }

        /// <summary>
        /// Builds a "Select All" label cell followed by green, normal and red cells. Each of those
        /// cells has a caption div and a radio whose onclick calls SelectAll with the matching item
        /// class and the hidden field name. When the global default checkbox is checked, the label
        /// cell and all three radios are disabled.
        /// </summary>
        private HtmlTableRow ConstructHeaders()
        {
            HtmlTableRow trHeader = new HtmlTableRow();
            HtmlTableCell tdHeader = new HtmlTableCell();

            tdHeader.InnerText = "Select All";
            tdHeader.Attributes.Add(classAttribute, "cellHeaderSelectAll");

            //set disabled if global default is checked
            if (_globalDefaultCheckbox.Checked)
            {
                tdHeader.Attributes.Add("disabled", "disabled");
            }

            trHeader.Cells.Add(tdHeader);

            tdHeader = new HtmlTableCell();
            tdHeader.Attributes.Add(classAttribute, classCellHeader);

            RadioButton greenRadioBtnHeader = new RadioButton();
            greenRadioBtnHeader.Attributes.Add(
                HtmlTextWriterAttribute.Onclick.ToString(),
                string.Format("SelectAll('{0}', {1})", green_const, "'rbStorage'")
            );
            greenRadioBtnHeader.Attributes.Add(classAttribute, string.Format("{0} {1}", green_all_const, all_checkers));
            greenRadioBtnHeader.ID = string.Format("{0}_{1}", UniqueID, "rbGreenAll");
            greenRadioBtnHeader.GroupName = groupName;

            //set disabled if global default is checked
            if (_globalDefaultCheckbox.Checked)
            {
                // On a RadioButton, Attributes renders on the wrapping element and InputAttributes
                // on the input itself, so setting both disables the wrapper and the input.
                greenRadioBtnHeader.Attributes.Add("disabled", "disabled");
                greenRadioBtnHeader.InputAttributes.Add("disabled", "disabled");
            }

            HtmlGenericControl greenSpan = new HtmlGenericControl("DIV");
            greenSpan.InnerHtml = "Always<br />Green<br />";

            tdHeader.Controls.Add(greenSpan);
            tdHeader.Controls.Add(greenRadioBtnHeader);

            trHeader.Cells.Add(tdHeader);

            tdHeader = new HtmlTableCell();
            tdHeader.Attributes.Add(classAttribute, classCellHeader);

            RadioButton normalRadioBtnHeader = new RadioButton();
            normalRadioBtnHeader.Attributes.Add(
                HtmlTextWriterAttribute.Onclick.ToString(),
                string.Format("SelectAll('{0}', {1})", normal_const, "'rbStorage'")
            );
            normalRadioBtnHeader.Attributes.Add(classAttribute, string.Format("{0} {1}", normal_all_const, all_checkers));
            normalRadioBtnHeader.ID = string.Format("{0}_{1}", UniqueID, "rbNormalAll");
            normalRadioBtnHeader.GroupName = groupName;

            //set disabled if global default is checked
            if (_globalDefaultCheckbox.Checked)
            {
                normalRadioBtnHeader.Attributes.Add("disabled", "disabled");
                normalRadioBtnHeader.InputAttributes.Add("disabled", "disabled");
            }

            HtmlGenericControl normalSpan = new HtmlGenericControl("DIV");
            normalSpan.InnerHtml = "Normal<br />";

            tdHeader.Controls.Add(normalSpan);
            tdHeader.Controls.Add(normalRadioBtnHeader);

            trHeader.Cells.Add(tdHeader);

            tdHeader = new HtmlTableCell();
            tdHeader.Attributes.Add(classAttribute, classCellHeader);

            RadioButton redRadioBtnHeader = new RadioButton();
            redRadioBtnHeader.Attributes.Add(
                HtmlTextWriterAttribute.Onclick.ToString(),
                string.Format("SelectAll('{0}', {1})", red_const, "'rbStorage'")
            );
            redRadioBtnHeader.Attributes.Add(classAttribute, string.Format("{0} {1}", red_all_const, all_checkers));
            redRadioBtnHeader.ID = string.Format("{0}_{1}", UniqueID, "rbRedAll");
            redRadioBtnHeader.GroupName = groupName;

            //set disabled if global default is checked
            if (_globalDefaultCheckbox.Checked)
            {
                redRadioBtnHeader.Attributes.Add("disabled", "disabled");
                redRadioBtnHeader.InputAttributes.Add("disabled", "disabled");
            }

            HtmlGenericControl redSpan = new HtmlGenericControl("DIV");
            redSpan.InnerHtml = "Always<br />Red<br />";

            tdHeader.Controls.Add(redSpan);
            tdHeader.Controls.Add(redRadioBtnHeader);

            trHeader.Cells.Add(tdHeader);
            // The caption classes are added after the cells are filled, but they take effect at
            // render, so this order has no effect on the output.
            greenSpan.Attributes.Add(classAttribute, "greenHeader");
            normalSpan.Attributes.Add(classAttribute, "normalHeader");
            redSpan.Attributes.Add(classAttribute, "redHeader");

            return trHeader;
        }
        /// <summary>
        /// Builds the row for error set number value: a name cell, then green, normal and red
        /// radios sharing GroupName value, so the browser allows one choice per row. Green is
        /// checked when _greenLoaded[value - 1] is 1 and red when _redLoaded[value - 1] is 1;
        /// normal is checked when neither is. The value must be from 1 to 24.
        /// </summary>
        private HtmlTableRow ConstructItemLayout(string itemName, int value)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerText = itemName;
            tr.Cells.Add(td);

            td = new HtmlTableCell();
            RadioButton greenRadioBtn = new RadioButton();
            greenRadioBtn.ID = string.Format(idItemFormat, "rbGreen", value, UniqueID);
            greenRadioBtn.GroupName = value.ToString();
            greenRadioBtn.Checked = _greenLoaded[value - 1] == 1 ? true : false;

            // For key 7 the onclick calls ResetSelectedCheckAll, then passes "g:7" and the hidden
            // field name to ToStorage; the "n:" and "r:" handlers below follow the same form.
            greenRadioBtn.Attributes.Add(HtmlTextWriterAttribute.Onclick.ToString(), "ResetSelectedCheckAll(); ToStorage('g:" + value.ToString() + "','rbStorage');");
            greenRadioBtn.Attributes.Add(classAttribute, green_const);

            //set disabled if global default is checked
            if (_globalDefaultCheckbox.Checked)
            {
                greenRadioBtn.Attributes.Add("disabled", "disabled");
                greenRadioBtn.InputAttributes.Add("disabled", "disabled");
            }

            td.Attributes.Add(classAttribute, classErrorsetCell);
            td.Controls.Add(greenRadioBtn);
            tr.Cells.Add(td);

            td = new HtmlTableCell();
            RadioButton normalRadioBtn = new RadioButton();
            normalRadioBtn.ID = string.Format(idItemFormat, "rbNormal", value, UniqueID);
            normalRadioBtn.GroupName = value.ToString();
            normalRadioBtn.Checked =
                (_greenLoaded[value - 1] != 1 && _redLoaded[value - 1] != 1) ? true : false;

            normalRadioBtn.Attributes.Add(
                HtmlTextWriterAttribute.Onclick.ToString(),
                "ResetSelectedCheckAll(); ToStorage('n:" + value.ToString() + "','rbStorage');");
            normalRadioBtn.Attributes.Add(classAttribute, normal_const);

            //set disabled if global default is checked
            if (_globalDefaultCheckbox.Checked)
            {
                normalRadioBtn.Attributes.Add("disabled", "disabled");
                normalRadioBtn.InputAttributes.Add("disabled", "disabled");
            }

            td.Attributes.Add(classAttribute, classErrorsetCell);
            td.Controls.Add(normalRadioBtn);
            tr.Cells.Add(td);

            td = new HtmlTableCell();
            RadioButton redRadioBtn = new RadioButton();
            redRadioBtn.ID = string.Format(idItemFormat, "rbRed", value, UniqueID);
            redRadioBtn.GroupName = value.ToString();
            redRadioBtn.Checked = _redLoaded[value - 1] == 1 ? true : false;

            redRadioBtn.Attributes.Add(
                HtmlTextWriterAttribute.Onclick.ToString(),
                "ResetSelectedCheckAll(); ToStorage('r:" + value.ToString() + "','rbStorage');");
            redRadioBtn.Attributes.Add(classAttribute, red_const);

            //set disabled if global default is checked
            if (_globalDefaultCheckbox.Checked)
            {
                redRadioBtn.Attributes.Add("disabled", "disabled");
                redRadioBtn.InputAttributes.Add("disabled", "disabled");
            }

            td.Attributes.Add(classAttribute, classErrorsetCell);
            td.Controls.Add(redRadioBtn);
            tr.Cells.Add(td);

            return tr;
        }

        /// <summary>
        /// Turns the posted hidden field into the two mask criteria, then rebuilds the table. The
        /// value is read as "green list;red list", each list holding comma-separated "g:N" or "r:N"
        /// entries. An empty list still keeps its side of the semicolon, which is how LoadCriteria
        /// writes it. When the field is empty, the existing green and red items keep their keys but
        /// get empty value lists.
        /// </summary>
        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            if (!string.IsNullOrEmpty(rbStorage.Value))
            {
                string[] storageInfo = rbStorage.Value.Split(';');
                List<string> greenItemsColl = storageInfo[0].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
                List<string> redItemsColl = storageInfo[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();

                List<int> alwaysGreenResult = new List<int>();
                List<int> alwaysRedResult = new List<int>();

                //indices corresponding to g or r selections
                greenItemsColl.ForEach(item =>
                {
                    // Takes the number after the colon, so "g:12" gives 12.
                    alwaysGreenResult.Add(int.Parse(item.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries)[1]));
                });
                redItemsColl.ForEach((item) =>
                {
                    alwaysRedResult.Add(int.Parse(item.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries)[1]));
                });

                //init masks with 0's
                string[] greenMask = new string[24];
                string[] redMask = new string[24];

                // Every one of the 24 positions starts at "0", so unselected sets become zero
                // bits.
                for (int i = 0, loopTo = 24 - 1; i <= loopTo; i++)
                {
                    greenMask[i] = "0";
                    redMask[i] = "0";
                }

                //replace according g'or r' indices
                alwaysGreenResult.ForEach(item => { greenMask[item - 1] = "1"; });
                alwaysRedResult.ForEach(item => { redMask[item - 1] = "1"; });

                greenMask = greenMask.Reverse().ToArray();
                redMask = redMask.Reverse().ToArray();

                // A new dictionary replaces any earlier items, so only the green, red and optional
                // global default items remain.
                CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
                QueryCriteriaItem alwaysGreenQci = new QueryCriteriaItem();
                QueryCriteriaItem alwaysRedQci = new QueryCriteriaItem();
                int alwaysGreenDefaultMaskValue = Convert.ToInt32(string.Join(string.Empty, greenMask), 2);
                int alwaysRedDefaultMaskValue = Convert.ToInt32(string.Join(string.Empty, redMask), 2);
                alwaysGreenQci.Values = new List<object> { alwaysGreenDefaultMaskValue };
                alwaysRedQci.Values = new List<object> { alwaysRedDefaultMaskValue };

                alwaysGreenQci.Name = CriteriaKeyNamePairs[errorSet_AlwaysGreen];
                alwaysRedQci.Name = CriteriaKeyNamePairs[errorSet_AlwaysRed];
                CriteriaItems.Add(CriteriaKeyNamePairs[errorSet_AlwaysGreen], alwaysGreenQci);
                CriteriaItems.Add(CriteriaKeyNamePairs[errorSet_AlwaysRed], alwaysRedQci);

                // Registers the use-global-default key as mapping to itself when it is absent, so
                // the lookup below finds it.
                if (!(CriteriaKeyNamePairs.ContainsKey(errorSet_UseGlobalDefault)))
                {
                    CriteriaKeyNamePairs.Add(errorSet_UseGlobalDefault, errorSet_UseGlobalDefault);
                }

                // Reads the checkbox built by the last LoadData. It is null when LoadData has not
                // run yet, and then no item is added.
                if (showGlobalDefaultCheckbox && _globalDefaultCheckbox != null && _globalDefaultCheckbox.Checked)
                {
                    QueryCriteriaItem globalCheckBox = new QueryCriteriaItem();
                    string checkBoxvalue = "yes";
                    globalCheckBox.Name = errorSet_UseGlobalDefault;
                    globalCheckBox.Values = new List<object> { checkBoxvalue };

                    CriteriaItems.Add(CriteriaKeyNamePairs[errorSet_UseGlobalDefault], globalCheckBox);
                }
            }
            else
            {
                // With both lists empty, IsCriteriaEmpty in LoadCriteria returns false and both
                // masks stay 0. Every row then shows normal and the hidden field becomes ";".
                CriteriaItems[CriteriaKeyNamePairs[errorSet_AlwaysGreen]].Values = new List<object>(new object[0]);
                CriteriaItems[CriteriaKeyNamePairs[errorSet_AlwaysRed]].Values = new List<object>(new object[0]);
            }

            // The rebuild runs after the criteria are set so the table reflects them.
            LoadData();
        }

        /// <summary>
        /// Returns the IsTemplate flag of the enclosing criteria holder, or false when
        /// GetCriteriaHolderControl finds none.
        /// </summary>
        private bool IsTemplate()
        {
            BaseCriteriaHolder baseCriteriaHolder = this.GetCriteriaHolderControl(this);

            bool isTemplate = false;

            if (baseCriteriaHolder != null)
            {
                isTemplate = baseCriteriaHolder.IsTemplate;
            }
            return isTemplate;

        }

        /// <summary>
        /// Decodes the mask criteria into _greenLoaded, _redLoaded and the hidden field. It does
        /// nothing when there are no criteria items, leaving the arrays and the field as they were.
        /// When showGlobalDefaultCheckbox is true, it needs the checkbox that LoadData creates.
        /// </summary>
        public override void LoadCriteria()
        {
            if (CriteriaItems != null && CriteriaItems.Count > 0)
            {

                int intAlwaysGreenDefaultMask = 0, intAlwaysRedDefaultMask = 0;
                List<object> listObjAlwaysGreen = null, lstObjAlwaysRed = null;

                string keyGreen = CriteriaKeyNamePairs[errorSet_AlwaysGreen];
                if (CriteriaItems.ContainsKey(keyGreen) && CriteriaItems[keyGreen].Values != null)
                {
                    listObjAlwaysGreen = CriteriaItems[keyGreen].Values.ToList<object>();
                }

                string keyRed = CriteriaKeyNamePairs[errorSet_AlwaysRed];
                if (CriteriaItems.ContainsKey(keyRed) && CriteriaItems[keyRed].Values != null)
                {
                    lstObjAlwaysRed = CriteriaItems[keyRed].Values.ToList<object>();
                }

                // When the use-global-default item is present, the saved masks are ignored and the
                // current server defaults are used. If either default is empty, both masks stay 0,
                // and a default that fails to parse also becomes 0.
                if (CriteriaItems.ContainsKey(errorSet_UseGlobalDefault))
                {
                    if (showGlobalDefaultCheckbox)
                    {
                        _globalDefaultCheckbox.Checked = true;
                    }

                    string newGreenMask = "", newRedMask = "";

                    // call the server to get the new defaults
                    newGreenMask = ClientExecutorHolder.Holder.Client.GetConfigParam("SfAlwaysGreenDefaultMask", false);
                    newRedMask = ClientExecutorHolder.Holder.Client.GetConfigParam("SfAlwaysRedDefaultMask", false);

                    if (!string.IsNullOrEmpty(newGreenMask) && !string.IsNullOrEmpty(newRedMask))
                    {
                        int.TryParse(newGreenMask, out intAlwaysGreenDefaultMask);
                        int.TryParse(newRedMask, out intAlwaysRedDefaultMask);
                    }
                }
                else
                {
                    // For absent or blank saved masks, the hidden field is cleared and the method
                    // returns before the arrays are rewritten. The table then shows whatever the
                    // arrays held, which is all zeros on a new control.
                    if (IsCriteriaEmpty(listObjAlwaysGreen, lstObjAlwaysRed)) //missing criterias
                    {
                        if (showGlobalDefaultCheckbox)
                        {
                            _globalDefaultCheckbox.Checked = false;
                        }

                        rbStorage.Value = "";

                        return;
                    }

                    if (showGlobalDefaultCheckbox)
                    {
                        _globalDefaultCheckbox.Checked = false;
                    }

                    if (listObjAlwaysGreen != null && listObjAlwaysGreen.Count > 0)
                    {
                        // Only the first value of each list is used, and a value that is not an
                        // integer gives mask 0.
                        int.TryParse(listObjAlwaysGreen.First().ToString(), out intAlwaysGreenDefaultMask);
                    }

                    if (lstObjAlwaysRed != null && lstObjAlwaysRed.Count > 0)
                    {
                        int.TryParse(lstObjAlwaysRed.First().ToString(), out intAlwaysRedDefaultMask);
                    }
                }

                // The binary digits are reversed so that index i holds bit i. Mask 5 gives "101",
                // reversed to '1','0','1', which sets slots 0 and 2, meaning sets 1 and 3.
                char[] ArrBinGreen = Convert.ToString(intAlwaysGreenDefaultMask, 2).ToCharArray().Reverse().ToArray();
                char[] ArrBinRed = Convert.ToString(intAlwaysRedDefaultMask, 2).ToCharArray().Reverse().ToArray();

                List<string> greenResult = new List<string>();
                List<string> redResult = new List<string>();

                // All slots are cleared first because each digit string is only as long as its
                // highest set bit.
                for (int i = 0, loopTo = 24 - 1; i <= loopTo; i++)
                {
                    _greenLoaded[i] = 0;
                    _redLoaded[i] = 0;
                }

                for (int i = 0, loopTo1 = ArrBinGreen.Length - 1; i <= loopTo1; i++)
                    _greenLoaded[i] = int.Parse(ArrBinGreen[i].ToString());

                for (int i = 0, loopTo2 = ArrBinRed.Length - 1; i <= loopTo2; i++)
                    _redLoaded[i] = int.Parse(ArrBinRed[i].ToString());

                //green
                for (int i = 0, loopTo3 = _greenLoaded.Length - 1; i <= loopTo3; i++)
                {
                    if (_greenLoaded[i] == 1)
                        greenResult.Add(string.Format("g:{0}", i + 1));
                }

                //red
                for (int i = 0, loopTo4 = _redLoaded.Length - 1; i <= loopTo4; i++)
                {
                    if (_redLoaded[i] == 1)
                        redResult.Add(string.Format("r:{0}", i + 1));
                }

                // Rebuilds the storage string in the format PopulateCriteriaItems parses; green
                // mask 5 with red mask 0 gives "g:1,g:3;".
                string arrG = string.Join(",", greenResult.ToArray());
                string arrR = string.Join(",", redResult.ToArray());

                this.rbStorage.Value = String.Format("{0};{1}", arrG, arrR);
            }
        }

        /// <summary>
        /// Returns true when either list is null, or when both lists have items and either first
        /// item renders as an empty string. A non-null empty list on its own does not count as
        /// empty. For example, green [""] with red [3] gives true.
        /// </summary>
        private static bool IsCriteriaEmpty(List<object> listObjAlwaysGreen, List<object> listObjAlwaysRed)
        {
            if (listObjAlwaysGreen == null || listObjAlwaysRed == null)
                return true;

            return (listObjAlwaysGreen.Count > 0 && listObjAlwaysRed.Count > 0 &&
                (string.IsNullOrEmpty(listObjAlwaysGreen.First().ToString()) ||
                string.IsNullOrEmpty(listObjAlwaysRed.First().ToString())));
        }

        /// <summary>
        /// Binding goes through LoadData so that the checkbox exists before LoadCriteria runs.
        /// </summary>
        public override void BindCriteria()
        {
            LoadData();
        }
    }
}
