/*
 * Supplies the price list choices for an assignment step over one or more clients. The constructor
 * fetches each client by id, then loads the price lists matching the current filter and checks
 * those already assigned to the clients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards
{
    public class PriceListAssignmentDataContainer : AssignmentDataContainerBase
    {
        List<AppServer.DataContracts.Client> _clients;

        public PriceListAssignmentDataContainer(string[] id)
            : base(id)
        {
            _propertyName = "PriceLists";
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
                // int.Parse throws on an id that is not a number. Each id costs one server call.
                _clients.Add(ClientExecutorHolder.Holder.Client.GetClientById(int.Parse(id)));
            }
        }

        protected override void LoadItemsToDataSource()
        {
            base.LoadItemsToDataSource();

            var resultItems = ClientExecutorHolder.Holder.Client.GetAllPriceLists(_filter);

            _dataSource = new List<AssignmentDataSource>();

            int[] clientIds = _clients.Select(client => client.ID).ToArray();
            this.AssignedItems = GetAssignedItems(clientIds);
            // The dictionary indexer throws KeyNotFoundException if the server result has no
            // "PriceLists" entry.
            AssignedItem[] assignedItems = this.AssignedItems[_propertyName];

            //for SYS_NONE price list there is no ID.
            //we will use -1

            foreach (var resultItem in resultItems)
            {
                var item = new AssignmentDataSource
                {
                    Id = resultItem.Id ?? -1,
                    Name = resultItem.Name
                };

                // A price list with a null id is shown with id -1 but never gets a state. It
                // therefore stays unchecked and never enters SelectedItems.
                if (resultItem.Id != null)
                {
                    SetItemState(item, assignedItems);
                }                
                _dataSource.Add(item);
            }
        }

        public override string AssignedTo
        {
            get
            {
                if (_clients.Count == 1)
                {
                    return string.Format("{0} {1}", Resources.Texts.Wizard_AssignPriceList_Header, _clients[0].Name);
                }
                else
                {
                    StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(Resources.Texts.Wizard_AssignPriceList_Header);
                    // For clients A and B this gives the header, then " 2 clients: A, B". The
                    // Remove drops the trailing ", ", or the ": " when there are no clients.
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
            get { return Resources.Texts.Wizard_FindPriceList; }
        }

        public override string DataItemLabel
        {
            get { return "Price list"; }
        }
    }
}
