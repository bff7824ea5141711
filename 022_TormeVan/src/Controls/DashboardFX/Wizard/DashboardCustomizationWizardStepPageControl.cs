/*
 * Base class that gives the dashboard customization steps one shared DashboardSettings. The first
 * Settings read on a step looks in the wizard's data container under storageName. If nothing is
 * there, it creates settings for the dashboard named by the wizard action's View parameter and
 * stores them, so every later step finds the same instance.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using TormeVan.PelroRix;
using TormeVan.Base;

namespace TormeVan.Controls.DashboardFX.Wizard
{
    public class DashboardCustomizationWizardStepPageControl : SelrifenBaseWizardStepPageControl
    {
        protected const string storageName = "DashboardCustomizationSettingsStorage";

        string dashboardName;

        DashboardSettings settings;

        protected string DashboardName
        {
            get
            {
                if (string.IsNullOrEmpty(dashboardName))
                {
                    dashboardName = WizardReference.GetActionParameterByName("View");
                }

                return dashboardName;
            }
        }

        public DashboardSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = WizardReference.GetDataFromDataContainer(storageName) as DashboardSettings;
                    if (settings == null)
                    {
                        settings = new DashboardSettings(DashboardName);
                        WizardReference.SetDataToDataContainer(storageName, settings);
                    }
                }
                return settings;
            }
        }

        /// <summary>
        /// A step renders only while active, whatever Visible was set to.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return base.Visible && IsActive;
            }
            set
            {
                base.Visible = value;
            }
        }

    }
}
