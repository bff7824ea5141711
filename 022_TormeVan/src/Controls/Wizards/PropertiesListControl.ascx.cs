/*
 * Drives a wizard step where the user picks one item from a filterable checkbox list and sees the
 * chosen assignments in a summary control. The assignment data container is created once per view
 * name and kept in the wizard, so selections survive postbacks. On first activation the list is
 * loaded with the stored selection marked. Each checkbox change goes through GetChangedItem and
 * ApplyCheckBoxRules, then UpdateItemsSelection writes the checked state back into the container.
 * PreRender saves the summary, sets header, labels and grayed styles, and refreshes the summary
 * table.
 */
using AppServer.DataContracts;
using TormeVan.Base;
using TormeVan.PelroRix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TormeVan.Controls.Wizards
{
	public partial class PropertiesListControl : SelrifenBaseWizardStepPageControl
	{
		#region Fields
		public const string WizardParameterName = "client_id";
		private AssignmentDataContainerBase _dataContainer;
		private const string UnassignedLabelFormat = "<i>{0}</i>";
		#endregion

		#region Properties
		/// <summary>
		/// Loads the container from the wizard under viewName on first use, and creates and stores
		/// one if none is there.
		/// </summary>
		public AssignmentDataContainerBase DataContainer
		{
			get
			{
				if (_dataContainer == null)
				{
					_dataContainer = WizardReference.GetDataFromDataContainer(viewName) as AssignmentDataContainerBase;

					if (_dataContainer == null)
					{
						_dataContainer = CreateAssignmentDataContainer();
						WizardReference.SetDataToDataContainer(viewName, _dataContainer);
					}
				}

				return _dataContainer;
			}
		}

		/// <summary>
		/// Summary storage key, e.g. view "V" and property "P" give "V_P"; RefreshDependencyTable
		/// builds keys the same way.
		/// </summary>
		private string StorageName
		{
			get
			{
				return string.Format("{0}_{1}", WizardReference.viewName, DataContainer.PropertyName);
			}
		}
		#endregion

		#region Nested Enums
		protected enum LoadStates
		{
			All = 0,
			None = 1,
			Selected = 2
		}
		#endregion

		#region Event Handlers
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			// PreRender is subscribed here, so saving and refreshing happen after all postback
			// events have changed the selection.
			PreRender += OnPreRender;

			SourceListBox.SelectedIndexChanged += SourceListBox_SelectedIndexChanged;
			SelectedPropertiesControl.WizardReference = WizardReference;

			((WizardFX)WizardReference).RunActionAfterSaving += PropertiesListControl_RunActionAfterSaving;
		}

		/// <summary>
		/// Clears the session's return-from-wizard value once the wizard has saved.
		/// </summary>
		private void PropertiesListControl_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
		{
			SessionContainer.ReturnFromWizard = null;
		}

		protected override void OnStepActivated()
		{
			if (IsFirstActivation)
			{
				ReloadSourceData(LoadStates.Selected);
			}
		}

		private void OnPreRender(object sender, EventArgs e)
		{
			SelectedPropertiesControl.Visible = IsActive;

			// Inactive steps hide the summary and skip saving, so only the shown step writes its
			// changes.
			if (!IsActive) return;

			DataContainer.SaveChanges(SelectedPropertiesControl);

			SetHeader();
			SetLabels();
			SetCheckboxStyles();
			AddClientEvents();
			RefreshDependencyTable();
		}

		/// <summary>
		/// Only items that are not checked get the client onclick handler.
		/// </summary>
		private void AddClientEvents()
		{
			foreach (ListItem item in SourceListBox.Items)
			{
				if (!item.Selected)
				{
					item.Attributes.Add("onclick", "javascript:SetCheckBoxListSingleSelection(this)");
				}
			}
		}

		/// <summary>
		/// Uses the changed item to apply the selection rules, then syncs the whole list into the
		/// container even when no changed item is found.
		/// </summary>
		private void SourceListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListControl listControl = sender as ListControl;

			if (listControl != null)
			{
				ListItem changedItem = GetChangedItem(listControl);

				if (changedItem != null)
				{
					ApplyCheckBoxRules(listControl, changedItem);
				}
			}

			UpdateItemsSelection();
		}
		protected void FilterButton_Click(object sender, EventArgs e)
		{
			ReloadSourceData(LoadStates.Selected);
		}

		/// <summary>
		/// Unchecks SelectAll and reuses its handler, so the list reloads with nothing checked and
		/// the container's selection is cleared.
		/// </summary>
		protected void ClearButton_Click(object sender, EventArgs e)
		{
			SelectAll.Checked = false;
			SelectAll_CheckedChanged(null, null);
		}

		protected void SelectAll_CheckedChanged(object sender, EventArgs e)
		{
			ReloadSourceData(SelectAll.Checked ? LoadStates.All : LoadStates.None);
		}

		/// <summary>
		/// An item that was selected and grayed and is now unchecked stays unchecked and loses its
		/// gray. A newly checked item becomes the only checked item and every row is ungrayed, so
		/// at most one new choice is kept per change.
		/// </summary>
		private void ApplyCheckBoxRules(ListControl listControl, ListItem changedItem)
		{
			int id = int.Parse(changedItem.Value);
			if (!changedItem.Selected
				&& DataContainer.SelectedItems.Contains(id)
				&& DataContainer.DataSource.Single(i => i.Id == id).Grayed)
			{
				changedItem.Selected = false;
				DataContainer.DataSource.Single(i => i.Id == id).Grayed = false;
			}

			if (changedItem.Selected && !DataContainer.SelectedItems.Contains(id))
			{
				listControl.ClearSelection();
				changedItem.Selected = true;
				foreach (var item in DataContainer.DataSource)
				{
					item.Grayed = false;
				}
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Checked ids move into SelectedItems and out of UnSelectedItems; unchecked ids do the
		/// reverse, so each listed id ends in exactly one of the two lists. An empty list changes
		/// nothing.
		/// </summary>
		public override void UpdateItemsSelection()
		{
			if (SourceListBox.Items == null || SourceListBox.Items.Count == 0) return;

			foreach (ListItem item in SourceListBox.Items)
			{
				int id = int.Parse(item.Value);
				if (item.Selected)
				{
					if (!DataContainer.SelectedItems.Contains(id))
					{
						DataContainer.SelectedItems.Add(id);
						if (DataContainer.UnSelectedItems.Contains(id))
						{
							DataContainer.UnSelectedItems.Remove(id);
						}
					}
				}
				else
				{
					DataContainer.SelectedItems.Remove(id);
					if (!DataContainer.UnSelectedItems.Contains(id))
					{
						DataContainer.UnSelectedItems.Add(id);
					}
				}
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// The text box filter is applied to the container before the list is rebuilt.
		/// </summary>
		protected void ReloadSourceData(LoadStates state)
		{
			DataContainer.SetFilter(FilterTextBox.Text);
			LoadDataToSourceListBox(state);
		}

		protected void LoadDataToSourceListBox(LoadStates state)
		{
			// ToDictionary throws if two items share an Id.
			var data = DataContainer.DataSource.ToDictionary(item => (object)item.Id, item => item.Name);

			SourceListBox.Items.Clear();

			switch (state)
			{
				case LoadStates.All:
					foreach (var pair in data)
					{
						var item = new ListItem { Text = pair.Value, Value = pair.Key.ToString(), Selected = true };
						SourceListBox.Items.Add(item);
					}
					break;
				case LoadStates.None:
					foreach (var pair in data)
					{
						var item = new ListItem { Text = pair.Value, Value = pair.Key.ToString(), Selected = false };
						SourceListBox.Items.Add(item);
					}
					break;
				// Checks come from the container's SelectedItems, and grayed rows get the gray CSS
				// class.
				case LoadStates.Selected:
					foreach (var pair in data)
					{
						var item = new ListItem
						{
							Text = pair.Value,
							Value = pair.Key.ToString(),
							Selected = DataContainer.SelectedItems.Count > 0 && DataContainer.SelectedItems.Contains(int.Parse(pair.Key.ToString()))
						};

						var node = pair;
						if (DataContainer.DataSource.Single(i => i.Id == int.Parse(node.Key.ToString())).Grayed)
						{
							item.Attributes.Add("class", "GrayCheckbox");
						}

						SourceListBox.Items.Add(item);
					}
					break;
				default:
					break;
			}

			// Writes the new checked state back, so All marks every loaded id as selected and None
			// marks every one as unselected.
			UpdateItemsSelection();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Only the two known view names get a container; any other view name gives null.
		/// </summary>
		private AssignmentDataContainerBase CreateAssignmentDataContainer()
		{
			string[] ids = GetIdsFromParameters(WizardParameterName);
			AssignmentDataContainerBase container = null;

			switch (viewName)
			{
				case "AssignSLAProfileToClientsStep":
					container = new SLAProfileAssignmentDataContainer(ids);
					break;
				case "AssignPriceListToClientsStep":
					container = new PriceListAssignmentDataContainer(ids);
					break;
			}

			return container;
		}

		/// <summary>
		/// The first checked item is returned when it is not grayed. Otherwise the item whose
		/// checked state differs from SelectedItems is taken, the last such item if several differ,
		/// or null if none.
		/// </summary>
		private ListItem GetChangedItem(ListControl listControl)
		{
			if (listControl.SelectedItem != null && !DataContainer.DataSource.Single(i => i.Id == int.Parse(listControl.SelectedItem.Value)).Grayed)
			{
				return listControl.SelectedItem;
			}

			ListItem changedItem = null;

			foreach (ListItem item in listControl.Items)
			{
				int id = int.Parse(item.Value);
				if ((item.Selected && !DataContainer.SelectedItems.Contains(id))
					|| (!item.Selected && DataContainer.SelectedItems.Contains(id)))
				{
					changedItem = item;
				}
			}

			return changedItem;
		}

		private void SetCheckboxStyles()
		{
			foreach (var item in DataContainer.DataSource.Where(i => i.Grayed))
			{
				ListItem itm = SourceListBox.Items.FindByValue(item.Id.ToString());
				if (itm != null)
				{
					itm.Attributes.Add("class", "GrayCheckbox");
				}
			}
		}

		/// <summary>
		/// AssignedTo is HTML-encoded because it goes into both the element text and its title
		/// attribute.
		/// </summary>
		private void SetHeader()
		{
			string controlName = HttpUtility.HtmlEncode(DataContainer.AssignedTo);

			((WizardFX)WizardReference).SetHeader(string.Format("<div class='headerText' title='{0}'>{0}</div>", controlName));
		}

		private void SetLabels()
		{
			lblFindSLAProfile.Text = DataContainer.FilterLabel;
		}

		/// <summary>
		/// The filter is reset first so the names below are looked up in the whole data source.
		/// </summary>
		private void RefreshDependencyTable()
		{
			DataContainer.ResetFilter();

			// On first activation every assigned group is added unless its storage key is already
			// present; later renders refresh only this step's property from the current selection.
			if (IsFirstActivation)
			{
				foreach (var pair in DataContainer.AssignedItems)
				{
					string storageName = string.Format("{0}_{1}", WizardReference.viewName, pair.Key);

					if (!SelectedPropertiesControl.SelectedItems.ContainsKey(storageName))
						SelectedPropertiesControl.RefreshSelectedItems(pair.Key, pair.Value, storageName);
				}
			}
			else
			{
				SelectedPropertiesControl.RefreshSelectedItems(DataContainer.PropertyName, DataContainer.SelectedItems.Select(itemId => new AssignedItem { Name = DataContainer.DataSource.Single(s => s.Id == itemId).Name }).ToArray(), StorageName);
			}
		}
		#endregion
	}
}
