/*
 * Global SLA settings step that edits the maximum days-back value and the impacted-SLA popup flag.
 * Both values are loaded from server config parameters once per wizard run and held in the data
 * container under "SlaMaxDaysBack" and "ImpactedSlaPopupEnabled". The control change events update
 * those entries, and the after-saving handler writes both back as strings. OnInit hooks all three
 * events before Page_Load runs.
 */
using TormeVan.CommonUI;
using TormeVan.Controls.Wizards;
using System;
using System.Web.UI.WebControls;

namespace TormeVan.Controls.Wizards.AdminGlobal
{
    public partial class SlaSettings : TormeVan.Base.SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Used when the config parameter comes back null or empty.
        /// </summary>
        private const int DefaultMaxDaysBack = 31;
        protected Label lbUpdatesSLA;
        protected TormeVan.Common.SpinEditControl txtMaxDays;
        protected TormeVan.Common.SpinEditControl txtNumMin;
        protected System.Web.UI.WebControls.Label lbSlaPopup;
        protected CheckBox cbSlaPopup;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            ((WizardFX)WizardReference).RunActionAfterSaving += new System.EventHandler<RunActionAfterSavingEventArgs>(this.OnRunActionAfterSaving);
            txtMaxDays.TextChanged += new EventHandler(txtMaxDays_TextChanged);
            cbSlaPopup.CheckedChanged += new EventHandler(cbSlaPopup_CheckedChanged);
        }

        private void cbSlaPopup_CheckedChanged(object sender, EventArgs e)
        {
            // Postbacks only change the container entry; the server config is written after
            // saving.
            WizardReference.SetDataToDataContainer("ImpactedSlaPopupEnabled", cbSlaPopup.Checked);
        }

        void txtMaxDays_TextChanged(object sender, EventArgs e)
        {
            int newValue;
            // Non-numeric text is ignored, so the container keeps the previous number.
            if (int.TryParse(txtMaxDays.Text, out newValue))
            {
                WizardReference.SetDataToDataContainer("SlaMaxDaysBack", newValue);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A null entry means the value has not been loaded in this wizard run. Once loaded,
            // later postbacks keep the control state and container value.
            if (WizardReference.GetDataFromDataContainer("SlaMaxDaysBack") == null)
            {
                string daysBack = ClientExecutorHolder.Holder.Client.GetConfigParam("SlaMaxDaysBack", false);
                // An empty config value becomes "31". Convert.ToInt32 then needs the config string
                // to be an integer.
                txtMaxDays.Text = String.IsNullOrEmpty(daysBack) ? SlaSettings.DefaultMaxDaysBack.ToString() : daysBack;
                WizardReference.SetDataToDataContainer("SlaMaxDaysBack", Convert.ToInt32(txtMaxDays.Text));
            }
            if (WizardReference.GetDataFromDataContainer("ImpactedSlaPopupEnabled") == null)
            {
                bool impactedSlaPopupEnabled = true;
                // A missing or unparsable value makes TryParse fail, which keeps true; "False"
                // yields false.
                if (!Boolean.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam("ImpactedSlaPopupEnabled", false), out impactedSlaPopupEnabled)) impactedSlaPopupEnabled = true;
                cbSlaPopup.Checked = impactedSlaPopupEnabled;
                WizardReference.SetDataToDataContainer("ImpactedSlaPopupEnabled", impactedSlaPopupEnabled);
            }
        }

        private void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // The unboxing casts assume Page_Load has stored both entries. bool.ToString writes
            // "True" or "False", which Boolean.TryParse reads back.
            int daysBack = (int)WizardReference.GetDataFromDataContainer("SlaMaxDaysBack");
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("SlaMaxDaysBack", daysBack.ToString(), false);

            bool impactedSlaPopupEnabled = (bool)WizardReference.GetDataFromDataContainer("ImpactedSlaPopupEnabled");
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("ImpactedSlaPopupEnabled", impactedSlaPopupEnabled.ToString(), false);
        }
    }
}
