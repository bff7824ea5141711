/*
 * Lets the user pick the install folders for the data collection and application parts, then
 * checks them and hands them to the installer form. The constructor copies saved folder values
 * from the form's InstallProperties into two text boxes, and ShowInstallDestination enables or
 * disables each folder group from the install option or the review state. Each edit to a folder
 * box re-runs the same-drive warning check. Clicking INSTALL rejects identical folders, then
 * checks or creates each folder the chosen option needs. If that passes, SaveData writes the
 * choices back to InstallProperties and control passes to the form's progress view.
 */
using InstallerBootStrapper.Helpers;
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace InstallerBootStrapper.Controls
{
    public partial class InstallationDestination : UserControl
    {
        /// <summary>
        /// Owning form. It holds InstallProperties and the install-state flags, and it handles
        /// navigation, messages, window buttons and mouse forwarding. Every handler here goes
        /// through it.
        /// </summary>
        InstallerForm installerForm;
        /// <summary>
        /// The chained private constructor runs InitializeComponent first, so all controls exist
        /// before fonts and text are set here.
        /// </summary>
        public InstallationDestination(InstallerForm installerForm) : this()
        {
            if (installerForm == null)
            {
                // Thrown because every method below dereferences installerForm without its own
                // check.
                throw new ApplicationException("Null installer form reference");
            }

            // This must happen before the folder boxes are filled. Setting their Text fires
            // TextChanged, whose handler reads installerForm.InstallProperties.
            this.installerForm = installerForm;

            // Update the font
            System.Drawing.Text.PrivateFontCollection fonts = this.installerForm.BarlowRegular;
            if (fonts != null)
            {
                // Uses the first family of the private collection. The size comes from
                // InstallProperties rather than the 11.25 pt set by the designer.
                Font fontSize14Bold = new Font(fonts.Families[0], (float)this.installerForm.InstallProperties.BarlowFontSize14, FontStyle.Bold);
                Font fontSize14 = new Font(fonts.Families[0], (float)this.installerForm.InstallProperties.BarlowFontSize14);

                destinationLabel.Font = fontSize14Bold;
                restOfDestinationlabel.Font = fontSize14;
                warning1DriveOnlyText.Font = fontSize14;
                dcsInstallLabel.Font = fontSize14Bold;
                dcsFolderText.Font = fontSize14;
                dcsFolderButton.Font = fontSize14;
                appServerInstallLabel.Font = fontSize14Bold;
                appServerFolderText.Font = fontSize14;
                appServerFolderButton.Font = fontSize14;
                doNotStoreMetricsCheck.Font = fontSize14;

                backButton.Font = fontSize14;
                installButton.Font = fontSize14;
            }

            // Initialize 
            dcsFolderText.Text = this.installerForm.InstallProperties.FolderProperties.DataCollection;
            // Each assignment that changes the text fires the TextChanged warning check, so the
            // warning reflects the loaded paths.
            appServerFolderText.Text = this.installerForm.InstallProperties.FolderProperties.AppServer;

            // The designer attaches no Click or hover handlers to the two CHANGE buttons. This
            // call attaches them for each group that ends up enabled, without showing the control.
            ShowInstallDestination(false);
        }

        private InstallationDestination()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// These flags record whether the folder button handlers are attached. They stop a second
        /// enable from subscribing them twice, which would open the folder dialog twice per click.
        /// </summary>
        bool dcsFolderEventSet = false;
        bool appServerFolderEventSet = false;
        private void EnableDisableDcsControls(bool enabled)
        {
            dcsPicture.Enabled = dcsInstallLabel.Enabled = dcsFolderText.Enabled = enabled;
            if (enabled == true)
            {
                dcsFolderButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenBlank;
                if (dcsFolderEventSet == false)
                {
                    dcsFolderEventSet = true;
                    dcsFolderButton.Click += new EventHandler(dcsFolderButtonClick);
                    dcsFolderButton.MouseEnter += new EventHandler(dcsFolderButtonMouseEnter);
                    dcsFolderButton.MouseLeave += new EventHandler(dcsFolderButtonMouseLeave);
                }
            }
            else
            {
                // Removal works with fresh delegates because delegates compare equal by target and
                // method. Removing a handler that is not attached does nothing.
                dcsFolderEventSet = false;
                dcsFolderButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenButtonDisable;
                dcsFolderButton.Click -= new EventHandler(dcsFolderButtonClick);
                dcsFolderButton.MouseEnter -= new EventHandler(dcsFolderButtonMouseEnter);
                dcsFolderButton.MouseLeave -= new EventHandler(dcsFolderButtonMouseLeave);
            }
        }

        private void EnableDisableAppServerControls(bool enabled)
        {
            // The metrics check box is shown or hidden with the application group rather than
            // enabled or disabled.
            appServerPicture.Enabled = appServerInstallLabel.Enabled =
                appServerFolderText.Enabled = doNotStoreMetricsCheck.Visible = enabled;

            if (enabled == true)
            {
                appServerFolderButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenBlank;
                if (appServerFolderEventSet == false)
                {
                    appServerFolderEventSet = true;
                    appServerFolderButton.Click += new EventHandler(appServerFolderButtonClick);
                    appServerFolderButton.MouseEnter += new EventHandler(appServerFolderButtonMouseEnter);
                    appServerFolderButton.MouseLeave += new EventHandler(appServerFolderButtonMouseLeave);
                }
            }
            else
            {
                appServerFolderEventSet = false;
                appServerFolderButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenButtonDisable;
                appServerFolderButton.Click -= new EventHandler(appServerFolderButtonClick);
                appServerFolderButton.MouseEnter -= new EventHandler(appServerFolderButtonMouseEnter);
                appServerFolderButton.MouseLeave -= new EventHandler(appServerFolderButtonMouseLeave);
            }
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            this.Hide();
            // The control hides itself before asking the form to switch to the previous view.
            this.installerForm.BackOnDestinationView();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            // This runs before the text boxes are trimmed, but IsBothInstallPathTheSame trims its
            // own copies, so surrounding spaces do not hide a match.
            if (IsBothInstallPathTheSame() == true)
            {
                installerForm.ShowError(Properties.Resources.ErrorSameInstallPath);
                return;
            }

            bool valid = false;
            string errorMessage = null;

            // The trimmed text is written back to the boxes, so SaveData later stores the trimmed
            // paths.
            dcsFolderText.Text = dcsFolderText.Text.Trim();
            appServerFolderText.Text = appServerFolderText.Text.Trim();

            // Only the folders the chosen option installs are checked. For Both, the application
            // folder is checked only if the data collection folder passed, so errorMessage
            // describes the first failure. Any other option value leaves valid false.
            switch (this.installerForm.InstallProperties.InstallOption)
            {
                case InstallOption.DataCollectorOnly:
                    valid = IsInstallPathValid(dcsFolderText.Text, out errorMessage);
                    break;
                case InstallOption.AppServerOnly:
                    valid = IsInstallPathValid(appServerFolderText.Text, out errorMessage);
                    break;
                case InstallOption.Both:
                    valid = IsInstallPathValid(dcsFolderText.Text, out errorMessage);
                    if (valid == true)
                    {
                        valid = IsInstallPathValid(appServerFolderText.Text, out errorMessage);
                    }
                    break;
            }

            if (valid == true)
            {
                // Save happens only after validation, then the view is hidden and the form moves
                // to the in-progress view.
                SaveData();
                this.Hide();
                this.installerForm.InstallationInProgressView();
                return;
            }


            // Error
            installerForm.ShowWarning(errorMessage, false, false);
        }

        /// <summary>
        /// Copies the folder texts and both check box states into the shared InstallProperties for
        /// later install steps.
        /// </summary>
        private void SaveData()
        {
            installerForm.InstallProperties.FolderProperties.DataCollection = dcsFolderText.Text;
            installerForm.InstallProperties.FolderProperties.AppServer = appServerFolderText.Text;
            installerForm.InstallProperties.DoNotStoreProductMetrics = doNotStoreMetricsCheck.Checked;
            installerForm.InstallProperties.UseVerboseLogsForMsiInstallers = ckbEnhancedLogs.Checked;
        }

        private bool FoundOneDriveOnSystem()
        {
            if (installerForm.InstallProperties.Drives == null || installerForm.InstallProperties.Drives.Length > 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true if the path exists or can be created, so a valid result may leave a new
        /// empty directory behind. An empty or whitespace path returns false with errorMessage
        /// still null. A failed create returns false with the exception message, for example
        /// "Cannot access specified install path:'X:\app' due to:..."
        /// </summary>
        private bool IsInstallPathValid(string selectedPath, out string errorMessage)
        {
            errorMessage = null;
            if (string.IsNullOrWhiteSpace(selectedPath) == false)
            {
                selectedPath = selectedPath.Trim();
                if (System.IO.Directory.Exists(selectedPath) == true)
                {
                    return true;
                }

                try
                {
                    System.IO.Directory.CreateDirectory(selectedPath);
                    return true;
                }
                catch (Exception ex)
                {
                    errorMessage = string.Format("Cannot access specified install path:'{0}' due to:{1}", selectedPath, ex.Message);
                }
            }

            return false;
        }

        private void dcsFolderButtonClick(object sender, EventArgs e)
        {
            // Reached only while the group is enabled, because the handler is attached by
            // EnableDisableDcsControls.
            dcsFolderText.Text = OpenFolder(dcsFolderText.Text);
        }

        private void appServerFolderButtonClick(object sender, EventArgs e)
        {
            appServerFolderText.Text = OpenFolder(appServerFolderText.Text);
        }

        /// <summary>
        /// The dialog starts at the current text. Cancelling returns that text unchanged. With the
        /// new-folder button hidden, a folder that does not exist yet can only be typed, and
        /// IsInstallPathValid creates it later.
        /// </summary>
        private string OpenFolder(string initialFolder)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog()
            {
                ShowNewFolderButton = false,
                SelectedPath = initialFolder
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.SelectedPath;
            }

            return initialFolder;
        }


        private string GetDriveLetter(string path)
        {
            if (string.IsNullOrWhiteSpace(path) == false)
            {
                // The drive is the text before the first colon, for example "D" from "D:\Selrifen".
                // A path with no colon yields an empty string, and two such paths count as the
                // same drive.
                var index = path.IndexOf(":");
                if (index >= 0)
                {
                    return path.Substring(0, index).Trim();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Only relevant when both parts are installed. Drive letters compare case-insensitively,
        /// so "D:\a" and "d:\b" give "D" and "d" and count as the same drive.
        /// </summary>
        private bool IsBothInstallOnSameDrive()
        {
            if (installerForm.InstallProperties.InstallOption == InstallOption.Both)
            {
                var dcsDrive = GetDriveLetter(dcsFolderText.Text);
                var appServerDrive = GetDriveLetter(appServerFolderText.Text);
                if (string.Compare(dcsDrive, appServerDrive, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null or empty builder is left as is, so an empty path stays empty rather than becoming
        /// a lone backslash.
        /// </summary>
        private void AddBackslashForDirectoryName(StringBuilder sb)
        {
            if ((sb != null) && (sb.Length > 0) && (sb[sb.Length - 1] != '\\'))
            {
                sb.Append('\\');
            }
        }

        /// <summary>
        /// Both paths are lower-cased and given a trailing backslash before comparison. For
        /// example, " C:\Selrifen" and "c:\selrifen\" both reduce to "c:\selrifen" and count as the
        /// same folder.
        /// </summary>
        private bool IsBothInstallPathTheSame()
        {
            if (installerForm.InstallProperties.InstallOption == InstallOption.Both)
            {
                var dcsPath = new StringBuilder(dcsFolderText.Text.Trim().ToLower());
                AddBackslashForDirectoryName(dcsPath);
                var appServerPath = new StringBuilder(appServerFolderText.Text.Trim().ToLower());
                AddBackslashForDirectoryName(appServerPath);

                // GetDirectoryName on a path ending in a backslash returns the path without it, so
                // "c:\selrifen" and "c:\selrifen\" both become "c:\selrifen". For a drive root such
                // as "c:\" it returns null, so the padded text itself is compared instead.
                var dcsDirectoryPath = System.IO.Path.GetDirectoryName(dcsPath.ToString()) ?? dcsPath.ToString();
                var appServerDirectoryPath = System.IO.Path.GetDirectoryName(appServerPath.ToString()) ?? appServerPath.ToString();
                if ((dcsDirectoryPath.Length == appServerDirectoryPath.Length)
                    && (string.Compare(dcsDirectoryPath, appServerDirectoryPath, true) == 0))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shows the resource warning text in place of the designer's default text when both parts
        /// share a drive, and hides the box otherwise.
        /// </summary>
        private void ShowInstallOnSameDriveWarning()
        {
            if (IsBothInstallOnSameDrive() == true)
            {
                warning1DriveOnlyText.Text = Properties.Resources.WarningSameInstallTarget;
                warning1DriveOnlyText.Show();
                return;
            }

            warning1DriveOnlyText.Hide();
        }

        /// <summary>
        /// Called once from the constructor with false and again by the form with true when this
        /// view should appear.
        /// </summary>
        public void ShowInstallDestination(bool showControl)
        {
            ShowInstallOnSameDriveWarning();
            if (installerForm.IsReviewInstallationSettings == true)
            {
                // In review mode, a group is editable only if that part is being upgraded, or if
                // this is a reinstall and that part is not yet installed.
                EnableDisableDcsControls(installerForm.UpgradeDataCollection ||
                    ((installerForm.ReInstall == true) && (installerForm.DataCollectionInstalled == false)));

                EnableDisableAppServerControls(installerForm.UpgradeAppServer ||
                    ((installerForm.ReInstall == true) && (installerForm.AppServerInstalled == false)));
            }
            else
            {
                // Otherwise the install option alone decides. Both enables both groups, and each
                // single option enables only its own.
                EnableDisableDcsControls((installerForm.InstallProperties.InstallOption == InstallOption.Both ||
                    installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly));
                EnableDisableAppServerControls((installerForm.InstallProperties.InstallOption == InstallOption.Both ||
                    installerForm.InstallProperties.InstallOption == InstallOption.AppServerOnly));
            }

            if (showControl == true)
            {
                this.Show();
            }
        }

        /// <summary>
        /// Reloads the folders and the metrics choice from InstallProperties, discarding unsaved
        /// edits. ckbEnhancedLogs is not reset. It always returns true.
        /// </summary>
        public bool InitializeUserInput()
        {
            dcsFolderText.Text = installerForm.InstallProperties.FolderProperties.DataCollection;
            appServerFolderText.Text = installerForm.InstallProperties.FolderProperties.AppServer;
            doNotStoreMetricsCheck.Checked = installerForm.InstallProperties.DoNotStoreProductMetrics;
            return true;
        }

        /// <summary>
        /// Re-evaluates the same-drive warning on every keystroke or dialog selection in either
        /// folder box.
        /// </summary>
        private void dcsFolderText_TextChanged(object sender, EventArgs e)
        {
            ShowInstallOnSameDriveWarning();
        }

        private void appServerFolderText_TextChanged(object sender, EventArgs e)
        {
            ShowInstallOnSameDriveWarning();
        }

        private void backButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(backButton);
        }

        private void backButton_MouseLeave(object sender, EventArgs e)
        {
            // The back and folder buttons pass SelrifenBlank, their normal image. The install
            // button uses the overload without an image.
            FormHelper.MouseExitButton(backButton, global::InstallerBootStrapper.Properties.Resources.SelrifenBlank);
        }

        private void installButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(installButton);
        }

        private void installButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(installButton);
        }

        private void dcsFolderButtonMouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(dcsFolderButton);
        }

        private void dcsFolderButtonMouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(dcsFolderButton, global::InstallerBootStrapper.Properties.Resources.SelrifenBlank);
        }

        private void appServerFolderButtonMouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(appServerFolderButton);
        }

        private void appServerFolderButtonMouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(appServerFolderButton, global::InstallerBootStrapper.Properties.Resources.SelrifenBlank);
        }

        private void minPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MinimizedForm();
        }

        private void maxPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MaximizedForm();
        }

        private void closePicture_Click(object sender, EventArgs e)
        {
            this.installerForm.CloseInstaller();
        }

        /// <summary>
        /// The logo and the control's own background both forward raw mouse events to the form, so
        /// the form handles the pointer the same way on either surface.
        /// </summary>
        private void logoPicture_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void logoPicture_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void logoPicture_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }

        private void InstallationDestination_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void InstallationDestination_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void InstallationDestination_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }
    }
}
