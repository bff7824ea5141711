/*
 * Serves one wizard step for both adding and editing a report set. On first activation the intent
 * ("Add" or "Edit") is read from the wizard's action parameters and kept in view state, along with
 * the id of the set being edited. In edit mode the text boxes and title are prefilled from the
 * input parameters. On store, the text box values are packed into a ZReportSetEntity and sent to
 * the client as an add or an update.
 */
using System;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexReportSetWizardControl : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// View state keeps the id across postbacks; when nothing is stored the as-cast yields null
        /// and the getter returns 0.
        /// </summary>
        private int _ReportSetId
        {
            get { return ViewState["ReportSetId"] as int? ?? 0; }
            set { ViewState["ReportSetId"] = value; }
        }

        private string _Intent
        {
            get { return ViewState["Intent"] as string; }
            set { ViewState["Intent"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnStepActivated()
        {
            if (!IsFirstActivation)
            {
                return;
            }

            if (IsFirstActivation)
            {
                _Intent = WizardReference.GetActionParameterByName("Intent");
            }

            if (_Intent == "Edit")
            {
                _ReportSetId = GetFromInputParams("reportset_id");
                var name = GetStringFromInputParams("ReportSetName", false);
                var description = GetStringFromInputParams("Description", true);
                var tag = GetStringFromInputParams("Tag", true);
                txtReportSetName.Text = name;
                txtReportSetDescription.Text = description;
                txtReportSetTag.Text = tag;
                lblTitle.Text = "Edit Report Set for Java Report Viewer";
            }
        }

        public override void StoreDataToContainer()
        {
            // Nothing is sent while this step is not the active one.
            if (!IsActive)
            {
                return;
            }

            var reportSetEntry = CreateAndFillReportSetEntity();

            if (reportSetEntry != null)
            {
                // An intent other than "Add" or "Edit" sends nothing.
                if (_Intent == "Add")
                {
                    ClientExecutorHolder.Holder.Client.AddZReportSet(reportSetEntry);
                    return;
                }

                if (_Intent == "Edit")
                {
                    ClientExecutorHolder.Holder.Client.UpdateZReportSet(reportSetEntry);
                }
            }
        }

        private ZReportSetEntity CreateAndFillReportSetEntity()
        {
            var reportSetEntry = new ZReportSetEntity();
            reportSetEntry.Name = txtReportSetName.Text;
            reportSetEntry.Description = txtReportSetDescription.Text;
            reportSetEntry.Tag = txtReportSetTag.Text;
            // Only an edit carries the stored id; an added entity keeps the default Id.
            if (_Intent == "Edit")
            {
                reportSetEntry.Id = _ReportSetId;
            }

            return reportSetEntry;
        }
    }
}
