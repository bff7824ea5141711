/*
 * Keeps, for each property, a header and the names of its assigned items in the wizard's data
 * container, and renders them as a two-level table. RefreshSelectedItems replaces a property's
 * list and puts an italic Unassigned placeholder in place of an empty one. OnPreRender turns every
 * non-empty list into a shaded header row followed by indented name rows. Each storage property
 * reads its object from the container on first use and stores a new empty one when none is found,
 * so later requests of the same wizard reuse those instances.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using Resources;
using TormeVan.Base;
using TormeVan.Controls.CriteriaControls;
using TormeVan.CommonUI;
using Common;


namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// One property's display group: the header text and the items shown beneath it. The item list
    /// starts out empty.
    /// </summary>
    public class SelectedItems 
    {
        public SelectedItems()
        {
            Items = new List<global::Entities.AssignedItem>(); 
        }

        public string Header { get; set; }
        public List<global::Entities.AssignedItem> Items { get; set; }
    }


    public partial class PropertiesSelectedList : System.Web.UI.UserControl
    {
        /// <summary>
        /// Keys under which the lists are kept in the wizard's data container.
        /// </summary>
        private const string StorageName = "PropertiesSelectedListStorage";
        private const string IdsStorageName = "PropertiesIdsListStorage";
        private const string AssignedStorageName = "PropertiesAssignedListStorage";
        private const string UnAssignedStorageName = "PropertiesUnAssignedListStorage";

        public SelrifenBaseWizardControl WizardReference { get; set; }
        private Dictionary<string, SelectedItems> _selectedItems;
        /// <summary>
        /// Cached for each control instance. Because the dictionary object itself is stored in the
        /// container, changes made through it need no write-back.
        /// </summary>
        public Dictionary<string, SelectedItems> SelectedItems
        {
            get
            {
                if (_selectedItems == null)
                {
                    _selectedItems = WizardReference.GetDataFromDataContainer(StorageName) as Dictionary<string, SelectedItems>;
                    if (_selectedItems == null)
                    {
                        _selectedItems = new Dictionary<string, SelectedItems>();
                        WizardReference.SetDataToDataContainer(StorageName, _selectedItems);
                    }
                }

                return _selectedItems;
            }
        }

        private Dictionary<string, global::Entities.AssignedItem[]> _assignedItems;
        public Dictionary<string, global::Entities.AssignedItem[]> AssignedItems
        {
            get
            { 
                if (_assignedItems == null)
                { 
                    _assignedItems = WizardReference.GetDataFromDataContainer(AssignedStorageName) as Dictionary<string, global::Entities.AssignedItem[]>;
                    if (_assignedItems == null)
                    {
                        _assignedItems = new Dictionary<string, global::Entities.AssignedItem[]>();
                        WizardReference.SetDataToDataContainer(AssignedStorageName, _assignedItems );
                    }
                }
            
                return _assignedItems;
            }
        }

        private Dictionary<string, global::Entities.AssignedItem[]> _unAssignedItems;
        public Dictionary<string, global::Entities.AssignedItem[]> UnAssignedItems
        {
            get
            {
                if (_unAssignedItems == null)
                {
                    _unAssignedItems = WizardReference.GetDataFromDataContainer(UnAssignedStorageName) as Dictionary<string, global::Entities.AssignedItem[]>;
                    if (_unAssignedItems == null)
                    {
                        _unAssignedItems = new Dictionary<string, global::Entities.AssignedItem[]>();
                        WizardReference.SetDataToDataContainer(UnAssignedStorageName, _unAssignedItems);
                    }
                }

                return _unAssignedItems;
            }
        }

        private int[] _ids;
        public int[] IdsList
        {
            get
            {
                if (_ids == null)
                {
                    _ids = WizardReference.GetDataFromDataContainer(IdsStorageName) as int[];
                    if ( _ids == null)
                    {
                        _ids = new int[0];
                        WizardReference.SetDataToDataContainer(IdsStorageName, _ids);
                    }
                }

                return _ids;
            }

            // An array is replaced rather than changed in place, so the setter writes the new
            // array to both the field and the container.
            set
            {
                WizardReference.SetDataToDataContainer(IdsStorageName, _ids = value);
            }
        }
        protected override void OnPreRender(EventArgs e)
        {
            BuildPropertiesTable();
        }

        /// <summary>
        /// Clears and refills the group for storageName, creating the group on first use, with
        /// name-only copies of the assigned items. An empty array yields the single placeholder
        /// entry instead.
        /// </summary>
        public void RefreshSelectedItems(string propertyName,
            global::Entities.AssignedItem[] assignedItems, string storageName)
        {
            if (!SelectedItems.ContainsKey(storageName))
                SelectedItems.Add(storageName, new SelectedItems());

            SelectedItems[storageName].Items.Clear();
            SelectedItems[storageName].Header = propertyName;

            if (assignedItems.Length > 0)
            {
                foreach (var item in assignedItems)
                {
                    SelectedItems[storageName].Items.Add(new global::Entities.AssignedItem { Name = item.Name });
                }
            }
            else
            {
                SelectedItems[storageName].Items.Add(new global::Entities.AssignedItem { Name = "<i>Unassigned</i>" });
            }
        }

        /// <summary>
        /// Groups are emitted in the dictionary's enumeration order, and a group whose list is
        /// empty adds no rows at all.
        /// </summary>
        private void BuildPropertiesTable()
        {
            foreach (var item in SelectedItems)
            {
                if (item.Value.Items.Count > 0)
                {
                    CreateHeaderRow(item.Value.Header);
                    foreach (var obj in item.Value.Items)
                    {
                        CreateDetailsRow(obj.Name);
                    }
                }
            }
        }

        private void CreateHeaderRow(string header)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell { Text = header };

            row.Cells.Add(cell);
            // The shaded background marks a property header apart from the indented item rows
            // beneath it.
            row.BackColor = Color.PapayaWhip;
            SelectedItemsTable.Rows.Add(row);
        }

        private void CreateDetailsRow(string itemName)
        {
            TableRow row = new TableRow();
            TableCell cell = new TableCell();

            cell.Style.Add("padding-left", "10px");
            // Cell Text is written to the page as HTML, which is what lets the italic markup of
            // the placeholder render.
            cell.Text = itemName;
            row.Cells.Add(cell);

            SelectedItemsTable.Rows.Add(row);
        }
    }
}
