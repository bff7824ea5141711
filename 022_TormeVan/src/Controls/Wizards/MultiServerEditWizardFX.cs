/*
 * Sets up a wizard that edits several servers at once, with one optional settings step for each
 * backup product of those servers. On load it takes the product and server lists from the data
 * container. If either list is missing, it fetches both from the server IDs in the action
 * parameters and stores them, the products' server properties and the first product's ID in the
 * container. It then replaces the configured step list: the per-product steps come first, followed
 * by the remaining configured steps. Only then does it call the base load, so the base works with
 * the new list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards
{
    public class MultiServerEditWizardFX : WizardFX
    {
        /// <summary>
        /// This configured step is removed from the list and reused once for each product.
        /// </summary>
        private const string MultiServerInfoStepName = "EditMultiServerInformationStep";

        private List<BackupProduct> productsList;
        private List<Server> serverList;

        /// <summary>
        /// Valid only after OnLoadImpl has assigned serverList.
        /// </summary>
        public int ServerCount
        {
            get
            {
                return this.serverList.Count();
            }
        }

        protected override void OnLoadImpl()
        {
            productsList = (List<BackupProduct>)GetDataFromDataContainer("MultiProductListDataKey");
            serverList = (List<Server>)GetDataFromDataContainer("ServerNames");

            if (productsList == null || serverList == null)
            {
                //We dont have any data in the container kkep loading the data
                InitializeDataForEditControls();
            }

            //get the list of step without the MultiServerInfoStepName
            var steps = UMPConfigurationManager.GetViewByName(action.ViewName, aUMPConfig).Views.ViewRef
                                    .Where(v => v.ViewName != MultiServerInfoStepName)
                                    .ToList();

            //build an array with the new steps needed
            var multiEditSteps = new List<ViewRef>();
            // For products "A" and "B" this gives steps step0 titled A and step1 titled B, both
            // using MultiServerInfoStepName, followed by the other configured steps.
            for (int i = 0; i < productsList.Count; i++)
            {
                var product = productsList[i];
                multiEditSteps.Add(BuildViewRef(i, product.DisplayName));
            }

            //append the rest of the steps
            foreach (var step in steps)
            {
                multiEditSteps.Add(step);
            }

            //save the step list
            this.CurrentView.Views.ViewRef = multiEditSteps.ToArray();
            base.OnLoadImpl();
        }

        /// <summary>
        /// Returns null when there are no Parameters. Otherwise it returns each distinct server ID
        /// once, skipping parameters that have no ServerId. For example, IDs 3, 3 and 8 give {3,
        /// 8}.
        /// </summary>
        private int[] GetIdsFromParameters()
        {
            int[] serverIds = null;
            if (this.Parameters != null)
            {
                HashSet<int> serverIdsSet = new HashSet<int>();
                for (int i = 0; i < this.Parameters.Count; i++)
                {
                    SelrifenEventParamEditServers paramEditServers = new SelrifenEventParamEditServers(this.Parameters[i]);
                    if (paramEditServers != null)
                    {
                        if (paramEditServers.ServerId.HasValue)
                        {
                            if (!serverIdsSet.Contains(paramEditServers.ServerId.Value))
                                serverIdsSet.Add(paramEditServers.ServerId.Value);
                        }
                    }
                }
                serverIds = serverIdsSet.ToArray();
            }

            return serverIds;
        }

        private void InitializeDataForEditControls()
        {
            int[] serverIds = this.GetIdsFromParameters();
            serverList = new List<Server>();
            productsList = new List<BackupProduct>();

            //check in order to not fail with a NRE
            if (serverIds != null)
            {
                //save the server info
                this.SetDataToDataContainer("SavedServersData", new object());
                var bProduct = CommonUI.ClientExecutorHolder.Holder.Client.GetBackupProductsByServerIds(serverIds);
                // Only the first returned product's ProductId is stored, as a one-element array.
                var productId = new int[] { bProduct[0].ProductId };
                this.SetDataToDataContainer("ProductId", productId);

                for (int i = 0; i < serverIds.Length; i++)
                {
                    // Servers are fetched one by one in the order of serverIds.
                    serverList.Add(CommonUI.ClientExecutorHolder.Holder.Client.GetServerById(serverIds[i]));
                }
                this.SetDataToDataContainer("ServerNames", serverList);

                productsList = bProduct.ToList();
                this.SetDataToDataContainer("MultiProductListDataKey", productsList);

                Hashtable props = CommonUI.ClientExecutorHolder.Holder.Client.GetServerPropertiesByServerIds(serverIds);
                this.SetDataToDataContainer("SavedServersData", props);
            }
        }

        /// <summary>
        /// Each step gets a name such as "step0" that is unique to its index, is marked optional
        /// and takes the product's display name as its title.
        /// </summary>
        private ViewRef BuildViewRef(int stepIndex, string title)
        {
            return new ViewRef
            {
                Name = "step" + stepIndex,
                Optional = true,
                Title = title,
                ViewName = MultiServerInfoStepName
            };
        }
    }
}
