/*
 * Serves as one wizard step per product in a multi-server edit: StepIndex picks this step's
 * product from "MultiProductListDataKey". It lists the stored servers that belong to that product
 * and hosts a dynamically loaded BackupProductSpecificEdit control that does the product-specific
 * editing. On load and on step activation, the child control is rebuilt and then given either
 * defaults on first activation or its stored specifics. Storing replaces "ProductId" with a
 * one-element array holding this product's id before delegating to the child. That is the array
 * the schedule step reads its first id from in an Add wizard.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Base;
using TormeVan.Controls.Wizards;
using Server = global::Entities.Server;
using System.Web.UI;
using TormeVan.Controls;
using Resources;

namespace TormeVan.Controls.Wizards.MultiServerEdit
{
    public partial class EditMultiServerInfo : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// BuildProductSpecifics recreates this child control each time it runs, and it stays null
        /// until then.
        /// </summary>
        BackupProductSpecificEdit backupProductEditControl = null;
        private int productId = 0;
        private string productDisplayName;
        /// <summary>
        /// Set by SetServerNames, and it decides the child's IsMultipleMode. It stays 0 when no
        /// "ServerNames" data exists.
        /// </summary>
        private int serverCount = 0;

        /// <summary>
        /// True only when more than one product id is stored. Once StoreDataToContainer writes a
        /// one-element array, it reads false.
        /// </summary>
        bool IsMultipleEdit
        {
            get
            {
                int[] productIds = WizardReference.GetDataFromDataContainer("ProductId") as int[];
                return productIds != null && productIds.Length > 1;
            }
        }

        /// <summary>
        /// True only when the first stored server has a non-null Id. A missing or empty list gives
        /// false.
        /// </summary>
        bool IsAddServerAfterTestConnection
        {

            get
            {
                List<global::Entities.Server> serverList = WizardReference.GetDataFromDataContainer("ServerNames") as List<global::Entities.Server>;
                if (serverList != null && serverList.Count > 0)
                {
                    return serverList[0].Id != null;
                }
                return false;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            List<BackupProduct> products = ((List<BackupProduct>)WizardReference.GetDataFromDataContainer("MultiProductListDataKey"));
            // Step i edits product i of the stored product list.
            productId = products[StepIndex].ProductId;
            productDisplayName = products[StepIndex].DisplayName;
            lblProductType.Text = productDisplayName;


            ((WizardFX)WizardReference).ShowConfirmMessageByClosing = true;

            lblServerNames.Text = IsMultipleEdit ? Texts.Wizard_EditServerMultiplyNames : Texts.Wizard_EditServerNames;
            tbServerNames.ReadOnly = true;
            lblSelectApplicationType.Text = Texts.Wizard_SelectApplicationType;
            tbServerNames.ToolTip = Texts.Instruction_ServerNames;
            lblConfigureServerProperties.Text = Texts.Wizard_ConfigureServerProperties;
            // SetServerNames runs before LoadProductSpecifics so that serverCount is already set
            // when the child's IsMultipleMode is computed.
            if (WizardReference.GetDataFromDataContainer("ServerNames") != null)
            {
                SetServerNames();
                LoadProductSpecifics(true);

            }

        }

        /// <summary>
        /// Clears this window's password store and the "updatedays" wizard option.
        /// </summary>
        public override void ClearDataContainer()
        {
            SessionContainer.PasswordStore(((WizardFX)WizardReference).WindowGuid).Clear();
            SessionContainer.WizardOptions(CurrentWindowGuid).Remove("updatedays");
        }

       

        /// <summary>
        /// The child is rebuilt on every call. On first activation with checking enabled, it loads
        /// defaults; otherwise it loads the stored specifics.
        /// </summary>
        private void LoadProductSpecifics(bool checkForFirstActivation)
        {

            BuildProductSpecifics();

            if (backupProductEditControl != null)
            {
                if (checkForFirstActivation && IsFirstActivation)
                {
                    backupProductEditControl.LoadDefaultData();
                }
                else
                {
                    backupProductEditControl.LoadProductSpecifics();
                }
            }
        }

        protected override void OnStepActivated()
        {
            base.OnStepActivated();
            LoadProductSpecifics(true);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        public override void InitializeData()
        {
            base.InitializeData();
        }


        /// <summary>
        /// Only servers of this step's product are listed and counted. For example, with 3 stored
        /// servers, 2 of which belong to this product, two lines are written and serverCount
        /// becomes 2, which selects multiple mode.
        /// </summary>
        private void SetServerNames()
        {
            List<Server> servers = WizardReference.GetDataFromDataContainer("ServerNames") as List<Server>;

            StringBuilder sb = new StringBuilder();
            foreach (Server server in servers.Where(s => s.ProductId == productId))
            {
                sb.AppendFormat("{0}{1}", (server.FqName), Environment.NewLine);
            }

            serverCount = servers.Count(s => s.ProductId == productId);

            tbServerNames.Text = sb.ToString();
        }

        /// <summary>
        /// Clearing the panel keeps a single child. The fixed ID "productspecificcontrol" lets
        /// posted state map back to it across requests. WizardReference and the product details are
        /// set before LoadData.
        /// </summary>
        private void BuildProductSpecifics()
        {
            int productId = ((List<BackupProduct>)WizardReference.GetDataFromDataContainer("MultiProductListDataKey"))[StepIndex].ProductId;

            pnlProperties.Controls.Clear();
            backupProductEditControl = LoadControl("~/Controls/Wizards/BackupProductSpecificEdit.ascx") as BackupProductSpecificEdit;

            backupProductEditControl.ID = "productspecificcontrol";
            backupProductEditControl.IsMultipleMode = serverCount > 1;
            backupProductEditControl.WizardReference = WizardReference;

            var backupProduct = ClientExecutorHolder.Holder.Client.GetBackupProductById(productId);
            backupProductEditControl.BackupProductId = productId;
            backupProductEditControl.BackupProductName = backupProduct.DisplayName;
            backupProductEditControl.BackupPluginName = backupProduct.ProductName;

            pnlProperties.Controls.Add(backupProductEditControl);

            backupProductEditControl.LoadData(new ActionStack(action, string.Empty, buffer), false);
            trProperties.Visible = true;
        }

        /// <summary>
        /// Lists every stored server without filtering by product, then rebuilds the child and has
        /// it restore its own data.
        /// </summary>
        public override void RestoreDataFromContainer()
        {
            base.RestoreDataFromContainer();

            WizardReference.GetDataFromDataContainer("ProductId");
            var servers = WizardReference.GetDataFromDataContainer("ServerNames") as List<Server>;
            if (servers != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (Server server in servers)
                {
                    sb.AppendFormat("{0}{1}", server.FqName, Environment.NewLine);
                }

                tbServerNames.Text = sb.ToString();
            }

            BuildProductSpecifics();
            backupProductEditControl.RestoreDataFromContainer();
        }

        /// <summary>
        /// When Page_Load did not build the child (no "ServerNames" data), it is built here with
        /// stored specifics before the child stores its data.
        /// </summary>
        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();

            int productIds = productId;

            WizardReference.SetDataToDataContainer("ProductId", new int[] { productIds });

            if (backupProductEditControl == null)
            {
                LoadProductSpecifics(false);
            }

            backupProductEditControl.StoreDataToContainer();
        }

        /// <summary>
        /// This step accepts any values without checking them.
        /// </summary>
        public override bool ValidateValues()
        {
            return true;
        }
    }
}
