/*
 * Supplies the non-archived SLA profiles for an assignment step over one or more clients, marking
 * those already assigned to them. It mirrors the price list container but uses the "SLAProfiles"
 * key and leaves out any profile named like UnassignedLabel.
 */
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TormeVan.Controls.Wizards
{
	public class SLAProfileAssignmentDataContainer : AssignmentDataContainerBase
	{

		List<AppServer.DataContracts.Client> _clients;

		public SLAProfileAssignmentDataContainer(string[] id) : base(id)
		{
			_propertyName = "SLAProfiles";
			_selectAllEnabled = false;
			LoadClients();
			LoadItemsToDataSource();
		}

		private void LoadClients()
		{
			string[] ids = _objectId;
			_clients = new List<AppServer.DataContracts.Client>();
			foreach (var id in ids)
			{
				// int.Parse throws on a non-numeric id; each id costs one server call.
				_clients.Add(ClientExecutorHolder.Holder.Client.GetClientById(int.Parse(id)));
			}
		}

		protected override void LoadItemsToDataSource()
		{
			base.LoadItemsToDataSource();

			AppServer.DataContracts.SLAProfile[] resultItems = null;

			resultItems = ClientExecutorHolder.Holder.Client.GetNonArchivedSLAProfiles(_filter);

			_dataSource = new List<AssignmentDataSource>();

			int[] clientIds = _clients.Select(client => client.ID).ToArray();
			this.AssignedItems = GetAssignedItems(clientIds);
			AssignedItem[] assignedItems = this.AssignedItems[_propertyName];
			foreach (var resultItem in resultItems)
			{
				// A profile whose name equals "Unassigned" is left out of the list entirely, so it
				// can never be checked or saved.
				if (resultItem.slaprofilename == AssignmentDataContainerBase.UnassignedLabel)
				{
					continue;
				}

				var item = new AssignmentDataSource() { Id = resultItem.slaprofile_id, Name = resultItem.slaprofilename };
				SetItemState(item, assignedItems);
				_dataSource.Add(item);
			}

		}

		public override string AssignedTo
		{
			get
			{
				if (_clients.Count == 1)
				{
					return string.Format("{0} {1}", Resources.Texts.Wizard_AssignSLAProfile_Header, _clients[0].Name);
				}
				else
				{
					StringBuilder sb = new System.Text.StringBuilder();
					sb.Append(Resources.Texts.Wizard_AssignSLAProfile_Header);
					// With no clients, the Remove after the loop cuts the ": ", leaving the header
					// followed by " 0 clients".
					sb.AppendFormat(" {0} clients: ", _clients.Count);
					foreach (var item in _clients)
					{
						sb.AppendFormat("{0}, ", item.Name);
					}
					if (sb.Length > 0)
					{
						sb.Remove(sb.Length - 2, 2);
					}
					return sb.ToString();
				}
			}
		}

		public override string FilterLabel
		{
			get { return Resources.Texts.Wizard_FindSLAProfile; }
		}

		public override string DataItemLabel
		{
			get { return "SLA Profile"; }
		}
	}
}
