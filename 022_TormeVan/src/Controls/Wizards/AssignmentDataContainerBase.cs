/*
 * Keeps the item list for an assignment wizard step and tracks which item ids are selected or
 * unselected for a set of objects. A subclass sets _propertyName, then refills _dataSource in
 * LoadItemsToDataSource and marks each item through SetItemState against the assignments the
 * server reports. Reading DataSource reloads whenever a filter is set, and every reload first
 * clears both id lists. SaveChanges turns the ids back into named AssignedItem arrays stored under
 * PropertyName.
 */
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeVan.Controls.Wizards
{
	public class AssignmentDataSource
	{
		public int Id { get; set; }
		public bool Checked { get; set; }
		public bool Grayed { get; set; }
		public string Name { get; set; }
	}

	public class AssignmentDataContainerBase
	{
		public static string UnassignedLabel
		{
			get { return "Unassigned"; }
		}


		protected List<AssignmentDataSource> _dataSource;
		protected string[] _objectId;
		protected bool _selectAllEnabled;
		protected string _filter;
		protected string _propertyName;

		public AssignmentDataContainerBase(string[] id)
		{
			_objectId = id;
			// Starting with an empty filter keeps the DataSource getter from reloading until a
			// filter is set.
			SetFilter(string.Empty);
			SelectedItems = new List<int>();
			UnSelectedItems = new List<int>();
		}

		public virtual string AssignedTo
		{ get { return string.Empty; } }

		public virtual string FilterLabel
		{ get { return string.Empty; } }

		public virtual string DataItemLabel
		{ get { return string.Empty; } }

		public List<int> SelectedItems { get; set; }
		public List<int> UnSelectedItems { get; set; }
		public bool SelectAllEnabled {
			get { return _selectAllEnabled; }
		}

		public List<AssignmentDataSource> DataSource
		{
			get
			{
				// Every read while a filter is set calls the server again and, through the base
				// reload, empties SelectedItems and UnSelectedItems.
				if (_filter != null && !string.IsNullOrEmpty(_filter))
				{
					LoadItemsToDataSource();
				}
				return _dataSource;
			}
		}

		public Dictionary<string, AssignedItem[]> AssignedItems { get; set; }

		public string PropertyName
		{
			get { return _propertyName; }
		}

		public void SetFilter(string filter)
		{
			_filter = filter;
		}

		public void ResetFilter()
		{
			_filter = string.Empty;
		}
		
		public void SaveChanges(PropertiesSelectedList container)
		{
			// Clearing the filter first lets the DataSource reads in both loops return the current
			// list without a reload. A reload would empty the list being iterated, and the foreach
			// would then throw.
			ResetFilter();

			//SelectedItems
			List<AssignedItem> selectedItems = new List<AssignedItem>();
			foreach (var id in SelectedItems)
			{
				var itemId = id;
				// Single throws if no item, or more than one item, has this id.
				var item = DataSource.Single(i => i.Id == itemId);
				selectedItems.Add(new AssignedItem() { Name = item.Name, Id = item.Id });
			}
			container.AssignedItems[PropertyName] = selectedItems.ToArray(); //overwrite the items assigned from client.
			
			//UnSelectedItems
			List<AssignedItem> unSelectedItems = new List<AssignedItem>();
			foreach (var id in UnSelectedItems)
			{
				var itemId = id;
				var item = DataSource.Single(i => i.Id == itemId);
				unSelectedItems.Add(new AssignedItem() { Name = item.Name, Id = item.Id });
			}
			container.UnAssignedItems[PropertyName] = unSelectedItems.ToArray(); //overwrite the items unassigned from client.
		}

		protected Dictionary<string, AssignedItem[]> GetAssignedItems(int[] clientIds)
		{
			return ClientExecutorHolder.Holder.Client.GetItemsAssignedToClients(clientIds);
		}

		protected void SetItemState(AssignmentDataSource item, IEnumerable<AssignedItem> assignedItems)
		{
			item.Checked = assignedItems.Any(i => (i.Id == item.Id));

			// Only checked items change the id lists: an unchecked item is not added to
			// UnSelectedItems. An id already in SelectedItems is added again.
			if (item.Checked)
			{
				this.SelectedItems.Add(item.Id);
				if (UnSelectedItems.Contains(item.Id))
				{
					UnSelectedItems.Remove(item.Id);
				}
				item.Grayed = assignedItems.Any(i => (i.Id == item.Id && i.checkedState == ECheckedState.Intermediate));
			}
		}

		protected virtual void LoadItemsToDataSource()
		{
			SelectedItems.Clear();
			UnSelectedItems.Clear();
		}

	}
}
