/*
 * Implements a wizard step for creating or editing a price list with a name, a description and two
 * charges, one per backup job and one per backup GB. Page_Load subscribes to the wizard's
 * after-save event, reads PriceId from the input parameters and fills the form. For an existing
 * list, the server copy fills the fields and is cached in the wizard data container so that saving
 * updates that object. StoreDataToContainer builds the list from the fields under "PriceData". A
 * name-collision result keeps the wizard open. Finish is enabled only while the name is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards
{
    public class EditPriceList : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Key under which the price list fetched from the server is cached in the wizard data
        /// container, so CreateAndFillPriceList can update that object instead of a new one.
        /// </summary>
        private const string CONST_PRICE_DATA_KEY = "EditPriceList_PriceData";

        protected Label lblPriceName;
        protected TextBox txtPriceName;
        protected RequiredFieldValidator vPriceName;
        protected Label NameCollisionMessage;
        protected Label lblDescription;
        protected HtmlTextArea txtDescription;
        protected Label lblChargePerBackupJob;
        protected TormeVan.Common.SpinEditControl wceChargePerBackupJob;
        protected Label lblChargePerBackupGB;
        protected TormeVan.Common.SpinEditControl wceChargePerBackupGB;

        /// <summary>
        /// Read on every Page_Load; 0 means a new list (Id is set to null), and any value above 0
        /// means that list is being edited.
        /// </summary>
        private int PriceId { get; set; }
        protected void Page_Load(object sender, EventArgs e)
        {
            NameCollisionMessage.Text = Resources.Texts.PriceLists_NameCollision;

            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(EditPriceList_RunActionAfterSaving);

            PriceId = GetFromInputParams("PriceId");

            LoadPriceListData();
        }

        public void EditPriceList_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // The saved object is expected to be an array with the save result at index 1; a null
            // or non-collision result leaves the wizard free to close.
            var savedObjects = e.SavedObject as object[];
            var returnedResult = savedObjects[1];
            // For example, when NameCollision is returned the wizard stays open and the message
            // label is shown so the user can pick another name.
            if (returnedResult != null && (EDBResult)returnedResult == EDBResult.NameCollision)
            {
                ((WizardFX)WizardReference).CloseWizard = false;
                NameCollisionMessage.Visible = true;
            }
        }

        /// <summary>
        /// Load Price List Data
        /// </summary>
        private void LoadPriceListData()
        {
            // Once the collision label is visible, it returns before refilling, so the user's
            // entered values stay and the Finish state isn't recomputed.
            if (NameCollisionMessage.Visible) return;

            if (PriceId > 0)
            {
                // With no cached copy, the fields are filled from the server and the copy is
                // cached; when a copy is already cached, the cache is cleared instead.
                if (WizardReference.GetDataFromDataContainer(CONST_PRICE_DATA_KEY) == null)
                {
                    var priceList = ClientExecutorHolder.Holder.Client.GetPriceListById(PriceId);

                    txtPriceName.Text = priceList.Name;
                    txtDescription.Value = priceList.Description;
                    wceChargePerBackupGB.ValueDecimal = priceList.PricePerBackupMegabyte;
                    wceChargePerBackupJob.ValueDecimal = priceList.PricePerBackupJob;


                    WizardReference.SetDataToDataContainer(CONST_PRICE_DATA_KEY, priceList);
                }
                else
                    WizardReference.SetDataToDataContainer(CONST_PRICE_DATA_KEY, null);
            }

            // The validity check goes through CreateAndFillPriceList, which also writes the
            // current field values into the cached list when one exists.
            bool priceIsValid = PriceIsValid();

            ((WizardFX)WizardReference).SetFinishEnable(priceIsValid);

            // An empty name resets both charges to 0; for example, a new list with a blank name
            // shows 0 and 0.
            if (!priceIsValid)
            {
                wceChargePerBackupGB.ValueDecimal = 0;
                wceChargePerBackupJob.ValueDecimal = 0;
            }
        }

        /// <summary>
        /// Hands the filled list to the saving code under "PriceData", then clears the cache so a
        /// later load fetches the list from the server again.
        /// </summary>
        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();

            var priceList = CreateAndFillPriceList();

            WizardReference.SetDataToDataContainer("PriceData", priceList);
            // Reset Price list Data 
            WizardReference.SetDataToDataContainer(CONST_PRICE_DATA_KEY, null);
        }

        private PriceList CreateAndFillPriceList()
        {
            // Reusing the cached server object carries over any properties this step doesn't edit;
            // without a cache a fresh PriceList is used.
            var priceList = WizardReference.GetDataFromDataContainer(CONST_PRICE_DATA_KEY) as PriceList ?? new PriceList();

            if (PriceId == 0)
            {
                priceList.Id = null;
            }
            else
            {
                priceList.Id = PriceId;
            }
            priceList.Name = txtPriceName.Text;
            priceList.Description = txtDescription.Value;
            priceList.PricePerBackupJob = wceChargePerBackupJob.ValueDecimal;
            priceList.PricePerBackupMegabyte = wceChargePerBackupGB.ValueDecimal;
            return priceList;
        }

        /// <summary>
        /// Verifies if Price is valid
        /// </summary>
        private bool PriceIsValid()
        {
            // Only the name is checked; the two charges are accepted whatever their values.
            return !string.IsNullOrEmpty(CreateAndFillPriceList().Name);
        }

        /// <summary>
        /// Validation of the price list values
        /// </summary>
        /// <returns> true if validation succeededs </returns>
        public override bool ValidateValues()
        {
            // When the name is valid, a startup script calls the parent window's
            // EnableFinishButton with the client-side Page_IsValid result.
            bool valid = PriceIsValid();

            if (valid)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "verifyEmails",
                                                    String.Format("window.parent.EnableFinishButton(Page_IsValid);"),
                                                    true);
            }

            return valid;
        }
    }

   
}
