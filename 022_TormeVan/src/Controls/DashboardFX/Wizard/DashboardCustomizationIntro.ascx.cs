/*
 * First wizard step for dashboard customization: the user picks a layout of one to four tiles, and
 * the choice is stored in Settings.TilesCount. Each radio button and its table call the same
 * client-side function when clicked, so the page never posts back on a selection. On activation
 * the step checks the radio that matches the stored count and registers a script that calls that
 * function for it. StoreDataToContainer and RestoreDataFromContainer move the choice between the
 * radio buttons and Settings.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.Base;

namespace TormeVan.Controls.DashboardFX.Wizard
{
    public class DashboardCustomizationIntro : DashboardCustomizationWizardStepPageControl, IStepNavigationAbilities
    {
        /// <summary>
        /// Maps a tile count to its radio button; only keys 1 to 4 exist, so any other stored count
        /// selects nothing.
        /// </summary>
        protected Dictionary<int, RadioButton> radioButtonsMap;

        protected HtmlGenericControl lbIntro;
        protected RadioButton rbOneTile;
        protected HtmlTable tbOneTile;
        protected RadioButton rbTwoTiles;
        protected HtmlTable tbTwoTiles;
        protected RadioButton rbThreeTiles;
        protected HtmlTable tbThreeTiles;
        protected RadioButton rbFourTiles;
        protected HtmlTable tbFourTiles;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            lbIntro.InnerHtml = Resources.Texts.Wizard_DashboardCustomization_Introduction_Text;

            radioButtonsMap = new Dictionary<int, RadioButton> {
                {1, rbOneTile},
                {2, rbTwoTiles},
                {3, rbThreeTiles},
                {4, rbFourTiles}
            };
                
            // Selection is handled in the browser: clicking the radio or its surrounding table
            // calls DashboardCustomization_ClickRadioButton with that radio's client id.
            rbOneTile.AutoPostBack = false;
            rbOneTile.Attributes.Add("onclick", "DashboardCustomization_ClickRadioButton('"+rbOneTile.ClientID+"');");
            tbOneTile.Attributes.Add("onclick", "DashboardCustomization_ClickRadioButton('" + rbOneTile.ClientID + "');");

            rbTwoTiles.AutoPostBack = false;
            rbTwoTiles.Attributes.Add("onclick", "DashboardCustomization_ClickRadioButton('" + rbTwoTiles.ClientID + "');");
            tbTwoTiles.Attributes.Add("onclick", "DashboardCustomization_ClickRadioButton('" + rbTwoTiles.ClientID + "');");

            rbThreeTiles.AutoPostBack = false;
            rbThreeTiles.Attributes.Add("onclick", "DashboardCustomization_ClickRadioButton('" + rbThreeTiles.ClientID + "');");
            tbThreeTiles.Attributes.Add("onclick", "DashboardCustomization_ClickRadioButton('" + rbThreeTiles.ClientID + "');");

            rbFourTiles.AutoPostBack = false;
            rbFourTiles.Attributes.Add("onclick", "DashboardCustomization_ClickRadioButton('" + rbFourTiles.ClientID + "');");
            tbFourTiles.Attributes.Add("onclick", "DashboardCustomization_ClickRadioButton('" + rbFourTiles.ClientID + "');");

            ((TormeVan.Controls.Wizards.WizardFX)WizardReference).ShowConfirmMessageByClosing = true;
        }
        /// <summary>
        /// The radio is checked from Settings only on first activation. The script is registered on
        /// every activation and uses the stored count, not the radio that is checked now.
        /// </summary>
        protected override void OnStepActivated()
        {
            if (IsFirstActivation && radioButtonsMap.ContainsKey(Settings.TilesCount))
            {
                radioButtonsMap[Settings.TilesCount].Checked = true;
            }
            if (radioButtonsMap.ContainsKey(Settings.TilesCount))
            {
                ScriptManager.RegisterClientScriptBlock(
                    this, GetType(),
                    "checkradiobutton",
                    "DashboardCustomization_ClickRadioButton('" + radioButtonsMap[Settings.TilesCount].ClientID + "');",
                    true);
            }
        }
        /// <summary>
        /// If no radio is checked, TilesCount keeps its previous value.
        /// </summary>
        public override void StoreDataToContainer()
        {
            foreach (KeyValuePair<int, RadioButton> keyPair in radioButtonsMap)
            {
                if (keyPair.Value.Checked)
                {
                    Settings.TilesCount = keyPair.Key;
                }
            }
        }

        public override void RestoreDataFromContainer()
        {
            if (radioButtonsMap.ContainsKey(Settings.TilesCount))
            {
                radioButtonsMap[Settings.TilesCount].Checked = true;
            }
        }
        #region IStepNavigationAbilities
        public bool StepIsEnabled(TormeVan.Base.SelrifenBaseWizardStepPageControl activeStep)
        {
            return true;
        }

        /// <summary>
        /// Finishing is not allowed from this step.
        /// </summary>
        public bool FinishIsEnabled()
        {
            return false;
        }
        #endregion

    }
}
