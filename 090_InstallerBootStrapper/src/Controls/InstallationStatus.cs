/*
 * Builds the installer's closing status screen from results recorded on the hosting installer
 * form. The public constructor works out overall success from the review, upgrade and reinstall
 * flags or from the chosen install option, sets the headline, fills the detail text through
 * GetInstallDetailStatus, and shows the application server URL and user panel only when that
 * server was installed. It then queries the data collection service and appends a manual-start
 * note when the service is not running. Button clicks and mouse events are passed on to the
 * installer form, which owns closing, minimizing and mouse tracking.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Text;
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;
using DbCustomAction;


namespace InstallerBootStrapper.Controls
{
    public partial class InstallationStatus : UserControl
    {
        /// <summary>
        /// Host form that supplies install properties, results and window actions. It is set once
        /// in the constructor and every handler uses it without a null check, which relies on the
        /// constructor rejecting null.
        /// </summary>
        private InstallerForm installerForm = null;
        
        /// <summary>
        /// Chains to the private constructor first, so InitializeComponent has created every
        /// control before this body sets its fonts, text and visibility.
        /// </summary>
        public InstallationStatus(InstallerForm installerForm) : this()
        {
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }

            this.installerForm = installerForm;

            // When the custom font collection is present, its first family replaces the designer
            // fonts at sizes taken from the install properties; otherwise the designer fonts stay.
            var fc = this.installerForm.BarlowRegular;

            if (fc != null)
            {
                var fontTitle = new Font(fc.Families[0], this.installerForm.InstallProperties.BarlowFontSize19);
                statusLabel.Font = fontTitle;
                // A single Font instance is shared by four controls rather than creating one per
                // control.
                var fontBlowPrimary = new Font(fc.Families[0], this.installerForm.InstallProperties.BarlowFontSize14);
                urlLink.Font = fontBlowPrimary;
                userLabel.Font = fontBlowPrimary;
                reasonText.Font = fontBlowPrimary;
                doneButton.Font = fontBlowPrimary;
            }

            // Starts true so each applicable result can be ANDed in; one false result turns the
            // whole run into a failure.
            bool isSuccess = true;

            // Review mode checks only the operations that were selected. For example,
            // UpgradeDataCollection true, UpgradeAppServer false and ReInstall true checks
            // UpgradedDcs and InstalledAppServer. A component's install result is skipped when
            // that component was upgraded.
            if (installerForm.IsReviewInstallationSettings)
            {
                if (installerForm.UpgradeDataCollection)
                {
                    isSuccess = isSuccess && installerForm.InstallProperties.InstallResult.UpgradedDcs;
                }

                if (installerForm.UpgradeAppServer)
                {
                    isSuccess = isSuccess && installerForm.InstallProperties.InstallResult.UpgradedAppServer;
                }

                if (installerForm.ReInstall && !installerForm.UpgradeDataCollection)
                {
                    isSuccess = isSuccess && installerForm.InstallProperties.InstallResult.InstalledDcs;
                }

                if (installerForm.ReInstall && !installerForm.UpgradeAppServer)
                {
                    isSuccess = isSuccess && installerForm.InstallProperties.InstallResult.InstalledAppServer;
                }
            }
            else
            {
                // For Both, the combined InstallSucceeded flag decides on its own; per-component
                // and upgrade flags are not consulted on this path.
                if (installerForm.InstallProperties.InstallOption == InstallOption.Both)
                {
                    isSuccess = installerForm.InstallProperties.InstallResult.InstallSucceeded;
                }
                else
                {
                    if (installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly)
                    {
                        isSuccess = isSuccess && installerForm.InstallProperties.InstallResult.InstalledDcs;
                    }
                    else if (installerForm.InstallProperties.InstallOption == InstallOption.AppServerOnly)
                    {
                        isSuccess = isSuccess && installerForm.InstallProperties.InstallResult.InstalledAppServer;
                    }

                    // Upgrade results are applied on top of the install option. Each selected
                    // upgrade flag is read on its own.
                    if (installerForm.UpgradeDataCollection)
                    {
                        isSuccess = isSuccess && installerForm.InstallProperties.InstallResult.UpgradedDcs;
                    }

                    if (installerForm.UpgradeAppServer)
                    {
                        isSuccess = isSuccess && installerForm.InstallProperties.InstallResult.UpgradedAppServer;
                    }
                }
            }

            // Headline text comes from resources, so wording changes belong there and not here.
            statusLabel.Text = isSuccess ? Resources.InstallationSuccessful : Resources.InstallationFailed;

            // The designer hides the details button, so only a failed run offers the log view.
            if (!isSuccess)
            {
                viewDetailsButton.Show();
            }

            reasonText.Text = GetInstallDetailStatus();

            // The panel appears only when the option includes the application server and
            // InstalledAppServer is true. In every other case it is hidden, so a failed or skipped
            // server install never shows a URL.
            if (installerForm.InstallProperties.InstallOption == InstallOption.Both || 
                installerForm.InstallProperties.InstallOption == InstallOption.AppServerOnly)
            {
                if (installerForm.InstallProperties.InstallResult.InstalledAppServer)
                {
                    appServerPanel.Show();
                    urlLink.Text = GetAppServerUrlText();
                    userLabel.Text = GetAppServerUserText();
                }
                else
                {
                    appServerPanel.Hide();
                }
            }
            else
            {
                appServerPanel.Hide();
            }

            // Filled by GetServiceStatus through out parameters; both start null in case the call
            // does not set them.
            ServiceControllerStatus? ctlServiceStatus = null;
            string errorMessage = null;

            if (installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly ||
                installerForm.InstallProperties.InstallOption == InstallOption.Both)
            {
                if (installerForm.InstallProperties.InstallResult.InstalledDcs)
                {
                    // The status is examined only when GetServiceStatus returns true. On a false
                    // return the text is left unchanged and errorMessage is not shown. A null
                    // status, or any state other than Running, appends the note on a new line.
                    if (WindowsServicesHelper.GetServiceStatus(null, 
                        Constants.SelrifenDataCollectionServiceName, 
                        out ctlServiceStatus, 
                        out errorMessage))
                    {
                        if (ctlServiceStatus == null ||
                            (ctlServiceStatus != null && ctlServiceStatus != ServiceControllerStatus.Running))
                        {
                            reasonText.Text += string.Format("{0}However, please start Data Collection Service manually.", Environment.NewLine);
                        }
                    }
                }
            }
            // Puts focus on Done so pressing Enter finishes the installer.
            doneButton.Focus();
        }

        /// <summary>
        /// Private, so the control can only be built through the public constructor that supplies
        /// the form. Dock Fill makes it cover its container.
        /// </summary>
        private InstallationStatus()        
        {            
			InitializeComponent();
			Dock = DockStyle.Fill;

        }

        /// <summary>
        /// Builds the detail text from segments of the form "&lt;component&gt; &lt;outcome&gt; ",
        /// each ending in a space, following the same branches as the constructor's success check.
        /// Review mode returns as soon as its lines are added. For example, a successful collector
        /// upgrade yields the DataCollector resource, a space, UpgradedSuccessfully and a trailing
        /// space.
        /// </summary>
        private string GetInstallDetailStatus()
        {
            StringBuilder messageBuilder = new StringBuilder();
            if (installerForm.IsReviewInstallationSettings)
            {
                if (installerForm.UpgradeDataCollection)
                {
                    messageBuilder.Append(string.Format("{0} {1} ", Resources.DataCollector, installerForm.InstallProperties.InstallResult.UpgradedDcs ? Resources.UpgradedSuccessfully : Resources.UpgradeFailed));
                }

                if (installerForm.UpgradeAppServer)
                {
                    messageBuilder.Append(string.Format("{0} {1} ", Resources.ApplicationServer, installerForm.InstallProperties.InstallResult.UpgradedAppServer ? Resources.UpgradedSuccessfully : Resources.UpgradeFailed));
                }

                if (installerForm.ReInstall && !installerForm.UpgradeDataCollection)
                {
                    messageBuilder.Append(string.Format("{0} {1} ", Resources.DataCollector, installerForm.InstallProperties.InstallResult.InstalledDcs ? Resources.InstalledSuccessfully : Resources.InstallationFailed));
                }

                if (installerForm.ReInstall && !installerForm.UpgradeAppServer)
                {
                    messageBuilder.Append(string.Format("{0} {1} ", Resources.ApplicationServer, installerForm.InstallProperties.InstallResult.InstalledAppServer ? Resources.InstalledSuccessfully : Resources.InstallationFailed));
                }

                return messageBuilder.ToString();
            }

            // A successful Both install gives one combined sentence. On failure the collector line
            // is always added, but the server line is added only when StartedAppServerInstall is
            // set, so a server install that never started is not reported.
            if (installerForm.InstallProperties.InstallOption == InstallOption.Both)
            {
                if (installerForm.InstallProperties.InstallResult.InstallSucceeded)
                {
                    messageBuilder.Append(string.Format("{0} and {1} {2}", Resources.DataCollector, Resources.ApplicationServer, Resources.InstalledSuccessfully));
                }
                else
                {
                    messageBuilder.Append(string.Format("{0} {1} ", Resources.DataCollector, installerForm.InstallProperties.InstallResult.InstalledDcs ? Resources.InstalledSuccessfully : Resources.InstallationFailed));

                    if (installerForm.InstallProperties.InstallResult.StartedAppServerInstall)
                    {

                        messageBuilder.Append(string.Format("{0} {1} ", Resources.ApplicationServer, installerForm.InstallProperties.InstallResult.InstalledAppServer ? Resources.InstalledSuccessfully : Resources.InstallationFailed));
                    }
                }

            }
            else
            {
                // For single-component options, the install line follows the option and the
                // upgrade lines are appended after it. Both application server lines, install and
                // upgrade, also require StartedAppServerInstall.
                if (installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly)
                {
                    messageBuilder.Append(string.Format("{0} {1} ", Resources.DataCollector, installerForm.InstallProperties.InstallResult.InstalledDcs ? Resources.InstalledSuccessfully : Resources.InstallationFailed));
                }

                if (installerForm.UpgradeDataCollection)
                {
                    messageBuilder.Append(string.Format("{0} {1} ", Resources.DataCollector, installerForm.InstallProperties.InstallResult.UpgradedDcs ? Resources.UpgradedSuccessfully : Resources.UpgradeFailed));
                }

                if (installerForm.InstallProperties.InstallResult.StartedAppServerInstall)
                {
                    if (installerForm.InstallProperties.InstallOption == InstallOption.AppServerOnly)
                    {
                        messageBuilder.Append(string.Format("{0} {1} ", Resources.ApplicationServer, installerForm.InstallProperties.InstallResult.InstalledAppServer ? Resources.InstalledSuccessfully : Resources.InstallationFailed));
                    }

                    if (installerForm.UpgradeAppServer)
                    {
                        messageBuilder.Append(string.Format("{0} {1} ", Resources.ApplicationServer, installerForm.InstallProperties.InstallResult.UpgradedAppServer ? Resources.UpgradedSuccessfully : Resources.UpgradeFailed));
                    }
                }

            }
            
            return messageBuilder.ToString();
        }

        /// <summary>
        /// Inserts the URL built by GetAppServerUrl into the resource format string; the scheme is
        /// added only when the link is clicked.
        /// </summary>
        private string GetAppServerUrlText()
        {
            return string.Format(Resources.AppServerInstallationUrlText, GetAppServerUrl());
        }

        /// <summary>
        /// Joins domain and user with a backslash; DomainName "ad" and UserName "svc" give
        /// "ad\svc".
        /// </summary>
        private string GetAppServerUserText()
        {
            return string.Format(Resources.AppServerInstallationUser, 
                string.Format("{0}\\{1}", installerForm.InstallProperties.DomainName, installerForm.InstallProperties.UserName));
        }

        /// <summary>
        /// Host followed by either a port or a virtual directory, never both. Host h with port 8090
        /// in site mode gives "h:8090". Virtual-directory mode with "app" gives "h/app", and with a
        /// blank directory gives just "h", because no port is added in that mode.
        /// </summary>
        private string GetAppServerUrl()
        {
            return string.Format("{0}{1}{2}", installerForm.InstallProperties.FqHostName,
                installerForm.InstallProperties.IisProperties.SiteOption == IisSiteOption.VirtualDirectory ? "" : string.Format(":{0}",
                installerForm.InstallProperties.IisProperties.HttpPort.ToString()),
                installerForm.InstallProperties.IisProperties.SiteOption == IisSiteOption.VirtualDirectory &&
                !string.IsNullOrWhiteSpace(installerForm.InstallProperties.IisProperties.VirtualDirectory) ? 
                string.Format("/{0}", installerForm.InstallProperties.IisProperties.VirtualDirectory) :
                "");
        }

        /// <summary>
        /// Adds "https" or "http" according to IsHttps, then passes the URL to Process.Start, which
        /// opens it with the shell's default handler.
        /// </summary>
        private void urlLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(string.Format("http{0}://{1}",
                installerForm.InstallProperties.IisProperties.IsHttps ? "s" : "",
                GetAppServerUrl()));
        }

        /// <summary>
        /// Done and the close picture both call CloseInstaller, so the two ways out behave the
        /// same.
        /// </summary>
        private void doneButton_Click(object sender, EventArgs e)
        {
            installerForm.CloseInstaller();
        }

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

        private void closePicture_Click(object sender, EventArgs e)
        {
            installerForm.CloseInstaller();
        }

        /// <summary>
        /// The logo sits on top of the control, so it passes its press, move and release events to
        /// the same installer form methods as the control's own handlers below. The form then sees
        /// one continuous mouse sequence wherever it starts.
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

        private void InstallationStatus_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        private void InstallationStatus_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        private void InstallationStatus_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }

        /// <summary>
        /// Toggles the log view. Text is pulled from the global logger only when the box is empty,
        /// so after the first show, later toggles display the same snapshot and not newer log
        /// entries.
        /// </summary>
        private void viewDetailsButton_Click(object sender, EventArgs e)
        {
            if (!logTextBox.Visible)
            {
                if (string.IsNullOrEmpty(logTextBox.Text))
                {
                    logTextBox.Text = BootStrapper.GetGlobalLogger().ToString();
                }
                viewDetailsButton.Text = "&HIDE DETAILS";
                logTextBox.Show();
            }
            else
            {
                viewDetailsButton.Text = "&SHOW DETAILS";
                
                logTextBox.Hide();
            }
        }
    }
}
