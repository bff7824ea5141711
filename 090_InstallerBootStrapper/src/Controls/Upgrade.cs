/*
 * Drives the upgrade screen of the installer. The public constructor builds the control hidden.
 * ShowUpgrade then fills in the component and version text, shows the control and starts a
 * background prerequisite check, and Continue stays disabled until that check finishes. Clicking
 * Continue checks the stored database settings against the live database and installs
 * prerequisites. It then either moves the installer into the settings review view or starts the
 * upgrade directly. All shared state (upgrade and reinstall flags, install properties,
 * registry-found flags, the review flag) lives on the owning InstallerForm, and every button and
 * mouse handler delegates to it.
 */
using DbCustomAction;
using DbCustomAction.DbUtils;
using InstallerBootStrapper.Helpers;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace InstallerBootStrapper.Controls
{
    public partial class Upgrade : UserControl
    {
        /// <summary>
        /// Set only by the public constructor, which rejects null. Every handler and check below
        /// reads its flags and install properties from here.
        /// </summary>
        private InstallerForm installerForm;

        /// <summary>
        /// Chains to the private constructor first, so the designer controls already exist before
        /// fonts and the checkbox are changed here.
        /// </summary>
        public Upgrade(InstallerForm installerForm) : this()
        {
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }

            this.installerForm = installerForm;
            // The form's Barlow font collection replaces the designer fonts only when it is
            // loaded; otherwise the designer fonts stay. The text box and version label each get
            // their own Font object, while the two buttons share one.
            var barlowFontCollections = this.installerForm.BarlowRegular;
            if (barlowFontCollections != null)
            {
                var barlowFont = new System.Drawing.Font(barlowFontCollections.Families[0], (float)InstallerBarlowFontSize.BarlowFontSizeTrue14);
                this.componentText.Font = barlowFont;
                barlowFont = new System.Drawing.Font(barlowFontCollections.Families[0], (float)InstallerBarlowFontSize.BarlowFontSizeTrue14);
                this.versionLabel.Font = barlowFont;
                barlowFont = new System.Drawing.Font(barlowFontCollections.Families[0], (float)installerForm.InstallProperties.BarlowFontSize14);
                this.cancelButton.Font = barlowFont;
                this.continueButton.Font = barlowFont;
            }

            // Starts from the form's review flag. If either component's previous settings were not
            // found in the registry, the box is forced on and disabled, so the user can only
            // continue through the review path.
            reviewInstallationSettingsCheck.Checked = installerForm.IsReviewInstallationSettings;
            if (!installerForm.appServerSettingsFoundInRegistry || !installerForm.dataCollectionSettingsFoundInRegistry)
            {
                reviewInstallationSettingsCheck.Checked = true;
                reviewInstallationSettingsCheck.Enabled = false;
                reviewInstallationSettingsCheck.Text = "Review Installation Settings: Failed to read previous settings";
            }

            // Stays hidden until ShowUpgrade fills in the text and calls Show.
            this.Hide();
        }

        /// <summary>
        /// Used only through the public constructor; docks to fill whatever container the form
        /// places it in.
        /// </summary>
        private Upgrade()
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Runs checks in a fixed order and stops at the first failure with a message: input
        /// values, connection to master, database existence, connection to the named database,
        /// version read. DCS-specific checks follow, then the App Server version check. isMasterDcs
        /// is true when no master DCS is recorded or it matches this host. checkDbForDcs is only
        /// read by the App Server condition near the end.
        /// </summary>
        private bool IsValidDatabaseSettings(bool checkDbForDcs, bool installingDCS, AuthenticationType authenticationType, AccountType accountType, string sqlServer, string sqlInstance, string databaseName, string domainName, string domainUser, string domainPassword, string sqlUser, string sqlPassword, out bool isMasterDcs, out string errorMessage, out bool isError)
        {
            DbVersion dbVersion = default;
            string masterDcs = null;
            isMasterDcs = false;
            errorMessage = null;
            // isError starts true so that every early return reports an error; only the success
            // path at the bottom clears it.
            isError = true;

            if (string.IsNullOrWhiteSpace(sqlServer))
            {
                errorMessage = "Found invalid SQL server in install settings";
                return false;
            }

            if (string.IsNullOrWhiteSpace(databaseName))
            {
                errorMessage = "Found invalid database name in install settings";
                return false;
            }

            // A name such as "My Db" is rejected here, before any connection is attempted.
            if (databaseName.IndexOf(' ') >= 0)
            {
                errorMessage = "Found embedded space in database name in install settings";
                return false;
            }

            // check if master is accessible
            var settings = DatabaseConnectionSettings.GetInstance(authenticationType, accountType, sqlServer, sqlInstance, "master", domainName, domainUser, domainPassword, sqlUser, sqlPassword);
            // The master database is opened first so that a missing product database can be
            // reported as "not found" rather than as a connection failure.
            if (settings == null)
            {
                errorMessage = "Unable to connect to central database";
                return false;
            }
            // Any message from GetInstance is replaced by the generic text below when no helper
            // comes back.
            var dbHelper = DbHelper.GetInstance(settings, false, out errorMessage);
            if (dbHelper == null)
            {
                errorMessage = "Unable to access central database";
                return false;
            }

            // The existence check's own message is overwritten with the simpler "not found" text.
            if (!dbHelper.IsDbExisted(databaseName, out errorMessage))
            {
                errorMessage = $"{databaseName} database not found";
                return false;
            }

            // check if Selrifen DB is accessible
            settings = DatabaseConnectionSettings.GetInstance(authenticationType, accountType, sqlServer, sqlInstance, databaseName, domainName, domainUser, domainPassword, sqlUser, sqlPassword);
            if (settings == null)
            {
                errorMessage = $"Unable to connect to database '{databaseName}'";
                return false;
            }
            // This second helper is scoped to the product database and serves all remaining
            // queries.
            dbHelper = DbHelper.GetInstance(settings, false, out errorMessage);
            if (dbHelper == null)
            {
                errorMessage = $"Unable to access to database '{databaseName}'";
                return false;
            }

            // check if version is valid
            if (!dbHelper.GetDbVersion(out dbVersion, out errorMessage))
            {
                // GetDbVersion's own errorMessage is returned unchanged.
                return false;
            }

            // DCS
            if (installingDCS)
            {
                // Schema modifications are validated before the version status is compared.
                if (!dbHelper.IsValidSchemaMods(out errorMessage))
                {
                    return false;
                }

                var dbStatus = CustomActions.GetVersionStatus(dbVersion, TypeOfInstallation.DCS);
                // Only same passes; newer and oldernotok fail. Any other status has no case and
                // falls through to the master DCS check.
                switch (dbStatus)
                {
                    case DbVersionStatus.same:
                        break;
                    case DbVersionStatus.newer:
                        errorMessage = $"A newer version is already installed";
                        return false;
                    case DbVersionStatus.oldernotok:
                        errorMessage = $"Installed version is not supported";
                        return false;
                }

                // check if primary DCS
                if (!dbHelper.GetMasterDcs(out masterDcs, out errorMessage))
                {
                    return false;
                }

                // An empty master entry makes this host the master. Otherwise the match against
                // the fully qualified host name ignores case.
                if (string.IsNullOrWhiteSpace(masterDcs))
                {
                    // assuming there is no masterDCS, this should be fresh install using UNC path
                    isMasterDcs = true;
                }
                else if (string.Compare(masterDcs, Utilities.GetFqHostName(), true) == 0)
                {
                    // this should be MasterDCS
                    isMasterDcs = true;
                }

               
                // Only a non-master host must match Latest exactly on Major, Minor and MinorMinor.
                // For example, database 5.2.1 against Latest 5.2.0 fails here for a secondary host
                // but passes for the master.
                if (!isMasterDcs && (dbVersion.Major != SupportedDbVersions.Latest.Major
                    || dbVersion.Minor != SupportedDbVersions.Latest.Minor
                    || dbVersion.MinorMinor != SupportedDbVersions.Latest.MinorMinor))
                {
                    // if the user is trying to install/upgrade the secondary DCS, it should have the exact same version
                    errorMessage = $"Secondary DCS version does not match installed version";
                    isError = true;
                    return false;
                }

                
            }

            // App Server
            if (!checkDbForDcs && !installingDCS)
            {
                // Reached only when both flags are false; unlike the DCS path, any status other
                // than same fails, including newer.
                var dbStatus = CustomActions.GetVersionStatus(dbVersion, TypeOfInstallation.AppServ);
                if (dbStatus != DbVersionStatus.same)
                {
                    errorMessage = $"Application Server version does not match installed version";
                    isError = true;
                    return false;
                }
            }

            // Success leaves errorMessage as an empty string, not null.
            isError = false;
            errorMessage = string.Empty;
            return true;
        }
        /// <summary>
        /// Each failure shows an error and returns, leaving this control visible so the user can
        /// retry or cancel. Validation must finish before prerequisites are installed, and services
        /// are stopped or the upgrade started only after both succeed.
        /// </summary>
        private void continueButton_Click(object sender, EventArgs e)
        {
            bool isDbSettingsValid = false;
            bool needDataCollectionToReinstall = false;

            if (installerForm.InstallProperties == null)
            {
                installerForm.ShowError("Unable to get valid install settings");
                return;
            }

            var installPropertiesStore = installerForm.InstallProperties;
            string errorMessage = null;

            // In RDC mode both database checks are skipped, and the later validity check is
            // bypassed as well.
            bool isSecondaryDataCollection = installerForm.InstallProperties.DataCollectionService.IsRdcMode;
            // The DCS database is checked with the DCS service account. A failure stops here with
            // a DCS-specific fallback message.
            if (installerForm.UpgradeDataCollection && installerForm.dataCollectionSettingsFoundInRegistry  && !isSecondaryDataCollection)
            {
                // if upgrading dcs
                isDbSettingsValid = IsValidDatabaseSettings(true, true,
                    installPropertiesStore.DatabaseProperties.DbAuthentication,
                    installPropertiesStore.DatabaseProperties.DbAccountType,
                    installPropertiesStore.DatabaseProperties.SqlServerName,
                    installPropertiesStore.DatabaseProperties.SqlInstance,
                    installPropertiesStore.DatabaseProperties.DatabaseName,
                    installPropertiesStore.DataCollectionService.DomainName,
                    installPropertiesStore.DataCollectionService.UserName,
                    installPropertiesStore.DataCollectionService.Password,
                    installPropertiesStore.DatabaseProperties.SqlUserName,
                    installPropertiesStore.DatabaseProperties.SqlPassword,
                    out needDataCollectionToReinstall,
                    out errorMessage, out bool isError);
                if (!isDbSettingsValid)
                {
                    installerForm.ShowError((string.IsNullOrWhiteSpace(errorMessage) ? "Unable to verify DCS database install settings" : errorMessage));
                    return;
                }
            }
            // Overwrites both the validity result and needDataCollectionToReinstall from the DCS
            // block. The DCS checks also run here when DCS is being upgraded, or on a reinstall
            // where DCS is not yet installed.
            if (installerForm.UpgradeAppServer && installerForm.appServerSettingsFoundInRegistry && !isSecondaryDataCollection)
            {
                // if upgrading App Server
                isDbSettingsValid = IsValidDatabaseSettings(false,  (installerForm.UpgradeDataCollection|| (!installerForm.UpgradeDataCollection && installerForm.ReInstall && !installerForm.DataCollectionInstalled)),
                     installPropertiesStore.DatabaseProperties.DbAuthentication,
                    installPropertiesStore.DatabaseProperties.DbAccountType,
                    installPropertiesStore.DatabaseProperties.SqlServerName,
                    installPropertiesStore.DatabaseProperties.SqlInstance,
                    installPropertiesStore.DatabaseProperties.DatabaseName,
                    installPropertiesStore.AppServerService.DomainName,
                    installPropertiesStore.AppServerService.UserName,
                    installPropertiesStore.AppServerService.Password,
                    installPropertiesStore.DatabaseProperties.SqlUserName,
                    installPropertiesStore.DatabaseProperties.SqlPassword,
                    out needDataCollectionToReinstall,
                    out errorMessage, out bool isError);
            }

            // isDbSettingsValid is true only if a validation block ran and succeeded. When neither
            // block ran, outside RDC mode, the click stops here.
            if (!isDbSettingsValid && !isSecondaryDataCollection)
            {

                installerForm.ShowError((string.IsNullOrWhiteSpace(errorMessage) ? "Unable to verify App Server database install settings" : errorMessage));
                return;
            }


            
            // The condition reduces to: upgrading DCS, or reinstalling while upgrading the App
            // Server.
            if ((installerForm.UpgradeDataCollection 
                || (!installerForm.UpgradeDataCollection && installerForm.UpgradeAppServer && installerForm.ReInstall))
                && !new DataCollectionPrerequisites().CheckAndInstall())
            {
                installerForm.ShowError("Unable to install Data Collection prerequisite");
                return;
            }

            // Mirror of the DCS condition: upgrading the App Server, or reinstalling while
            // upgrading DCS.
            if ((installerForm.UpgradeAppServer
                || (!installerForm.UpgradeAppServer && installerForm.UpgradeDataCollection && installerForm.ReInstall ))
                && !new ApplicationServerPrerequisites().CheckAndInstall())
            {
                installerForm.ShowError("Unable to install Application Server prerequisite");
                return;
            }

            // Assumption: if we are here, install settings are valid, prepare for installation/upgrade

            string exceptionMessage = null;
            // Review path: stops the local services of the components being upgraded. It then
            // reloads settings, resizes the form and switches to the service account view, in that
            // order.
            if (this.reviewInstallationSettingsCheck.Checked)
            {
               
                this.Hide();
                if (installerForm.UpgradeAppServer)
                {
                    WindowsServicesHelper.StopLocalSelrifenAppServer(out exceptionMessage);
                }
                if (installerForm.UpgradeDataCollection)
                {
                    WindowsServicesHelper.StopAllLocalSelrifenDcsServices(out exceptionMessage);
                }
                installerForm.IsReviewInstallationSettings = true;
                installerForm.LoadInitialSettings();
                installerForm.SetInstallFormSize();
                installerForm.ShowServiceAccountView();
            }
            else
            {
                // if we are here, app Settings are good to go,

                // validate the service account of the app server
                if (installPropertiesStore.AppServerService.DomainAccountSelected)
                {
                    var accountAndPassword = $"{installPropertiesStore.AppServerService.DomainName}\\{installPropertiesStore.AppServerService.UserName}";
                    var accountAndPasswordEncrypted = installPropertiesStore.AppServerService.Password;
                    (var isValid, var isAdmin) = Utilities.IsDomainAccountValid(accountAndPassword, accountAndPasswordEncrypted, out errorMessage);
                    if (!isValid || !string.IsNullOrEmpty(errorMessage))
                    {
                        installerForm.ShowError($"Error validating user {accountAndPassword}: {errorMessage}");
                        return;
                    }
                    installPropertiesStore.AppServerService.IsAdmin = isAdmin;
                }
                else
                {
                    // A non-domain service account is recorded as admin without any check.
                    installPropertiesStore.AppServerService.IsAdmin = true;
                }

                // needDataCollectionToReinstall holds isMasterDcs from the last validation call.
                // When DCS is being upgraded on the master host, every DCS is stopped instead of
                // going straight to ContinueUpgrade.
                if (installerForm.UpgradeDataCollection && needDataCollectionToReinstall)
                {
                    installerForm.StopAllDcs();
                }
                else
                {
                    // continue to upgrade
                    installerForm.ContinueUpgrade();
                }
            }
        }

        /// <summary>
        /// Wired to Click, not CheckedChanged. It copies the box's new state into the form flag,
        /// which the constructor and other views read.
        /// </summary>
        private void reviewInstallationSettingsCheck_CheckClicked(object sender, EventArgs e)
        {
            installerForm.IsReviewInstallationSettings = reviewInstallationSettingsCheck.Checked;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            installerForm.ClickCancel();
        }

        /// <summary>
        /// Builds the message from the component resource strings, joined by " and " when both are
        /// upgraded. For example, a DCS-only reinstall on a host with the App Server installed
        /// gives "Your &lt;DataCollection&gt; will be upgraded to &lt;version&gt;" and a second
        /// line saying the App Server will also be installed.
        /// </summary>
        public void ShowUpgrade(bool upgradeDataCollection, bool upgradeAppServer)
        {
            var version = SupportedDbVersions.GetProductVersion();
            var strComponentType = new StringBuilder();
            if (upgradeDataCollection)
            {
                strComponentType.Append(Properties.Resources.DataCollection);
            }

            if (upgradeAppServer)
            {
                if (upgradeDataCollection)
                {
                    strComponentType.Append($" and ");
                }
                strComponentType.Append(Properties.Resources.ApplicationServer);
            }

            // The version appears inside the sentence only on reinstall; otherwise it is shown by
            // versionLabel instead.
            var upgradeText = $"Your {strComponentType.ToString()} will be upgraded to {(installerForm.ReInstall ? version : string.Empty)}";
            var reinstallText = string.Empty;
            if (installerForm.ReInstall)
            {
                reinstallText = $"{Environment.NewLine}Your {(installerForm.AppServerInstalled ? Properties.Resources.DataCollection : Properties.Resources.ApplicationServer)} will be installed as well.";
            }
            componentText.Text = $"{upgradeText}{reinstallText}";
            // On reinstall both labels are hidden, but their text is still set below.
            if (installerForm.ReInstall)
            {
                versionLabel.Hide();
                buildLabel.Hide();
            }
            versionLabel.Text = version;
            buildLabel.Text = SupportedDbVersions.GetBuildNumber();
            // Continue stays disabled until PrereqCheckWorkerDone runs.
            continueButton.Enabled = false;

            this.Show();

            InitializePrereqCheckWorker();
        }

        /// <summary>
        /// A new worker is created on every call. It is started from the UI thread, so its
        /// completion handler runs back on that thread.
        /// </summary>
        void InitializePrereqCheckWorker()
        {
            var prereqCheckWorker = new BackgroundWorker();
            prereqCheckWorker.DoWork += new DoWorkEventHandler(this.PrereqCheckWorkerStart);
            prereqCheckWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.PrereqCheckWorkerDone);
            prereqCheckWorker.RunWorkerAsync(argument: null);
        }

        /// <summary>
        /// Runs off the UI thread, so it must not touch controls. CheckAndInstall results are
        /// discarded; the Continue click runs the checks again and acts on their result.
        /// </summary>
        void PrereqCheckWorkerStart(object sender,DoWorkEventArgs e)
        {
            if (installerForm.DataCollectionInstalled)
            {
                new DataCollectionPrerequisites().CheckAndInstall();
            }

            if (installerForm.AppServerInstalled)
            {
                new ApplicationServerPrerequisites().CheckAndInstall();
            }
            
        }

        /// <summary>
        /// A worker exception is only logged, and Continue is enabled whether or not the
        /// prerequisite check succeeded.
        /// </summary>
        void PrereqCheckWorkerDone(object sender,RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                InstallerProcess.WriteToInstallerLog(e.Error);
            }
            continueButton.Enabled = true;
        }

        /// <summary>
        /// Hover feedback: on leave, cancel restores its blank image, while continue uses the
        /// overload without an image.
        /// </summary>
        private void cancelButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(this.cancelButton);
        }

        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(this.cancelButton, Properties.Resources.SelrifenBlank);
        }

        private void continueButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(this.continueButton);
        }

        private void continueButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(this.continueButton);
        }

        /// <summary>
        /// Window chrome buttons act on the whole installer form, not on this control.
        /// </summary>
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
        /// Mouse events on the logo and on the control's empty area are forwarded to the form's
        /// handlers, so pressing there behaves as if on the form itself.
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

        private void Upgrade_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        private void Upgrade_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        private void Upgrade_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }
    }
}
