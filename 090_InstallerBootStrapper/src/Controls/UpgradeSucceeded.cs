/*
 * Builds the final upgrade summary screen. The constructor sets fonts and hides the control.
 * ShowUpgradeStatus reads the form's InstallResult, names the upgraded parts and decides whether
 * the next-machine hint stays. It also prepends a manual-start notice for each upgraded service
 * that is not running, then shows the control. Both Done and the close icon close the installer.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Drawing.Text;

using System.ServiceProcess;

using Microsoft.Web.Administration;

using DbCustomAction;
using InstallerBootStrapper;
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;
using Label = System.Windows.Forms.Label;
using ServiceProcess = System.ServiceProcess;
using TextBox = System.Windows.Forms.TextBox;

namespace InstallerBootStrapper.Controls
{
    public partial class UpgradeSucceeded : UserControl
    {
        InstallerForm installerForm;

        /// <summary>
        /// A null form throws. When the Barlow collection is available, its first family is used,
        /// and one size-14 font is shared by the label and the button.
        /// </summary>
        public UpgradeSucceeded(InstallerForm installerForm) : this()
        {
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }

            this.installerForm = installerForm;

            PrivateFontCollection privateFontCollection = installerForm.BarlowRegular;

            if (privateFontCollection != null)
            {
                System.Drawing.Font myFont = new System.Drawing.Font(privateFontCollection.Families[0], installerForm.InstallProperties.BarlowFontSize19);
                this.upgradeOkayText.Font = myFont;

                myFont = new System.Drawing.Font(privateFontCollection.Families[0], installerForm.InstallProperties.BarlowFontSize14);
                this.upgradeNextMachineLabel.Font = myFont;
                this.doneButton.Font = myFont;
            }

            // Stays hidden until ShowUpgradeStatus has filled in the text and calls Show.
            this.Hide();
        }

        /// <summary>
        /// Builds the designer controls; the public constructor chains here first.
        /// </summary>
        private UpgradeSucceeded()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
        }

        #region GUI Events

        private void doneButton_Click(object sender, EventArgs e)
        {
            installerForm.CloseInstaller();
        }

        #endregion

        /// <summary>
        /// Must run on the UI thread after InstallResult holds the upgrade outcome, since it sets
        /// control text and shows the control.
        /// </summary>
        public void ShowUpgradeStatus()
        {
            bool serviceFound = false;

            ServiceControllerStatus? serviceStatus = null;

            string errorMsg = null;

            // Example: both parts upgraded give "The DCS and AppServer have been successfully
            // upgraded."; only the application server gives "The AppServer has been successfully
            // upgraded.".
            int upgradedServicesCount = 0;

            StringBuilder upgradedServices = new StringBuilder();

            if (installerForm.InstallProperties.InstallResult.UpgradedDcs)
            {
                ++upgradedServicesCount;
                upgradedServices.Append("DCS");

                // The DCS status is looked up only when the DCS was upgraded; when serviceFound is
                // false, the DCS notice below is skipped.
                serviceFound = WindowsServicesHelper.GetServiceStatus(
                    null, // local machine
                    DbCustomAction.Constants.SelrifenDataCollectionServiceName,
                    out serviceStatus,
                    out errorMsg);
            }

            if (installerForm.InstallProperties.InstallResult.UpgradedAppServer)
            {
                ++upgradedServicesCount;

                if (installerForm.InstallProperties.InstallResult.UpgradedDcs)
                {
                    upgradedServices.Append(" and ");
                }

                upgradedServices.Append("AppServer");
            }

            upgradeOkayText.Text = string.Format("The {0} {1} been successfully upgraded.", upgradedServices.ToString(), upgradedServicesCount > 1 ? "have" : "has");

            string masterDcsMachineName;

            bool newDcsInstallIsMasterDcs;

            // RDC mode counts as not being the master DCS; otherwise the database is asked whether
            // this host's fully qualified name is the master.
            if (installerForm.InstallProperties.DataCollectionService.IsRdcMode)
            {
                newDcsInstallIsMasterDcs = false;
            }
            else
            {
                newDcsInstallIsMasterDcs = DbCustomAction.CustomActionHelper.IsMasterDcs(installerForm.InstallProperties.GetDatabaseConnectionSettings(), installerForm.InstallProperties.FqHostName, out masterDcsMachineName, out errorMsg);
            }

            // The designer hint survives only when this machine is the master DCS and the
            // application server was neither upgraded nor installed here.
            if (installerForm.InstallProperties.InstallResult.UpgradedAppServer || installerForm.InstallProperties.InstallResult.InstalledAppServer || newDcsInstallIsMasterDcs == false)
            {
                upgradeNextMachineLabel.Text = string.Empty;
            }

            if (installerForm.InstallProperties.InstallResult.UpgradedDcs && serviceFound)
            {
                // A missing status counts as not running. Notices are prepended, so when both
                // services are stopped the application service line comes first and the DCS line
                // second.
                if (!serviceStatus.HasValue || serviceStatus.Value != ServiceControllerStatus.Running)
                {
                    upgradeNextMachineLabel.Text = string.Format("Please start Data Collection Service manually.{0}{1}", Environment.NewLine, upgradeNextMachineLabel.Text);
                }
            }

            if (installerForm.InstallProperties.InstallResult.UpgradedAppServer)
            {
                ServiceControllerStatus? appServerStatus = null;

                // The found flag is ignored here, so a lookup that yields no status also produces
                // the notice.
                WindowsServicesHelper.GetServiceStatus(
                    null, // local machine
                    DbCustomAction.Constants.SelrifenAppServiceName,
                    out appServerStatus,
                    out errorMsg);

                if (!appServerStatus.HasValue || appServerStatus.Value != ServiceControllerStatus.Running)
                {
                    upgradeNextMachineLabel.Text = string.Format("Please start Application Service manually.{0}{1}", Environment.NewLine, upgradeNextMachineLabel.Text);
                }
            }

            this.Show();
        }

        #region Form Events

        private void doneButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(doneButton);
        }

        private void doneButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(doneButton);
        }

        private void minPicture_Click(object sender, EventArgs e)
        {
            installerForm.MinimizedForm();
        }

        private void maxPicture_Click(object sender, EventArgs e)
        {
            installerForm.MaximizedForm();
        }

        /// <summary>
        /// Unlike the progress screen, closing here goes straight to CloseInstaller with no cancel
        /// step.
        /// </summary>
        private void closePicture_Click(object sender, EventArgs e)
        {
            installerForm.CloseInstaller();
        }

        /// <summary>
        /// These handlers forward mouse events over the logo and the background to the installer
        /// form.
        /// </summary>
        private void logoPicture_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        private void logoPicture_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        private void logoPicture_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }

        private void UpgradeSucceeded_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        private void UpgradeSucceeded_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        private void UpgradeSucceeded_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }

        #endregion
    }
}
