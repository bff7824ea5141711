/*
 * Shows a progress screen while the installer and upgrade steps run on a BackgroundWorker. The
 * constructor resets the form's result flags and wires the worker, and OnLoad starts it. On the
 * worker thread, StartInstaller chooses which data-collector and app-server install or upgrade
 * steps to run. Each step marks itself started and checks for a cancel under lockObject. It
 * updates the label through Invoke, runs the external process and writes its result into
 * InstallResult. InstallerWorkerDone then runs on the UI thread, logs any error, may update folder
 * security, and hands control back to the form to show the status.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper.Controls
{
    public class InstallationInProgress : UserControl
    {
        #region class variables
        //flags and objects
        private readonly InstallerForm installerForm;
        /// <summary>
        /// Runs StoreInstallSettings and StartInstaller off the UI thread so the screen stays
        /// responsive while installers run.
        /// </summary>
        private BackgroundWorker installerWorker;
        /// <summary>
        /// Set by a cancel click; once true, OkayToStartInstaller refuses every later step, but the
        /// step already running is not interrupted.
        /// </summary>
        private bool clickedCancel;
        /// <summary>
        /// Guards clickedCancel and installationInProgress, which the UI thread (cancel) and the
        /// worker thread (steps) both read and write.
        /// </summary>
        private readonly object lockObject = new object();
        /// <summary>
        /// True only while one install or upgrade step runs; a cancel while it is false closes
        /// through the form at once.
        /// </summary>
        private bool installationInProgress;
        /// <summary>
        /// Created on first use by IsDcsInstalled or IsAppServerInstalled and then reused by both.
        /// </summary>
        private CheckInstallation checkInstallation;
        /// <summary>
        /// True when clearing a previous upgrade result failed; the completion handlers then record
        /// the upgrade as failed without reading a result.
        /// </summary>
        private bool UpgradeError;

        #endregion

        #region designer variables
        private IContainer components = null;
        private PictureBox pictureBox1;
        private Button cancelButton;
        private Label installingLabel;
        private PictureBox gearPicture;
        private Label waitInProgressLabel;
        private PictureBox progressGifPicture;
        private PictureBox closePicture;
        private PictureBox minPicture;
        #endregion

        /// <summary>
        /// The worker starts once the control is loaded, so every result flag is reset here first.
        /// Otherwise the status screen could show values from an earlier run.
        /// </summary>
        public InstallationInProgress(InstallerForm installerForm) : this()
        {
            // Every handler and step dereferences installerForm, so a null form is rejected here
            // rather than failing later on the worker thread.
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }

            this.installerForm = installerForm;

            // When the form has no loaded font collection, the designer fonts set in
            // InitializeComponent stay in place.
            PrivateFontCollection barlowRegularFamily = this.installerForm.BarlowRegular;
            if (barlowRegularFamily != null)
            {
                Font installingFont = new Font(barlowRegularFamily.Families[0], (float)this.installerForm.InstallProperties.BarlowFontSize14, FontStyle.Bold);
                Font messagesFont = new Font(barlowRegularFamily.Families[0], (float)this.installerForm.InstallProperties.BarlowFontSize14);
                installingLabel.Font = installingFont;
                waitInProgressLabel.Font = messagesFont;
                cancelButton.Font = messagesFont;
            }
            this.installerForm.InstallProperties.InstallResult.StartedDcsInstall = false;
            this.installerForm.InstallProperties.InstallResult.StartedAppServerInstall = false;
            UpgradeError = false;
            this.installerForm.InstallProperties.InstallResult.InstalledDcs = false;
            this.installerForm.InstallProperties.InstallResult.InstalledAppServer = false;
            this.installerForm.InstallProperties.InstallResult.UpgradedDcs = false;
            this.installerForm.InstallProperties.InstallResult.UpgradedAppServer = false;
            // Hidden during installation; the close picture, which calls the same handler, is also
            // created hidden and disabled.
            cancelButton.Visible = false;
            InitializeInstallerWorker();
        }

        /// <summary>
        /// Used by the public constructor and the designer; the control fills its parent.
        /// </summary>
        private InstallationInProgress()
        {
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The button is disabled first so repeated clicks do nothing. If no step is running, the
        /// form cancels immediately. Otherwise only the flag is set, and the next step's
        /// OkayToStartInstaller call refuses to start.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelButton.Enabled = false;
            cancelButton.Image = Resources.SelrifenButtonDisable;
            lock (lockObject)
            {
                clickedCancel = true;
                if (installationInProgress == false)
                {
                    this.installerForm.ClickCancel();
                }
            }
        }

        /// <summary>
        /// Must run before OnLoad, which calls RunWorkerAsync on this worker.
        /// </summary>
        private void InitializeInstallerWorker()
        {
            this.installerWorker = new BackgroundWorker();
            this.installerWorker.DoWork += this.InstallerWorkerStart;
            this.installerWorker.RunWorkerCompleted += this.InstallerWorkerDone;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Started once the handle needed by Invoke exists, on the UI thread, so
            // InstallerWorkerDone runs back on the UI thread.
            this.installerWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Any InstallOption value other than the three handled here stores no settings.
        /// </summary>
        private void StoreInstallSettings()
        {
            switch (this.installerForm.InstallProperties.InstallOption)
            {
                case InstallOption.Both:
                    installerForm.StoreDcsInstallSettings();
                    installerForm.StoreAppServerInstallSettings();
                    break;

                case InstallOption.DataCollectorOnly:
                    installerForm.StoreDcsInstallSettings();
                    break;

                case InstallOption.AppServerOnly:
                    installerForm.StoreAppServerInstallSettings();
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread; an exception thrown here reaches InstallerWorkerDone as
        /// e.Error instead of crashing the process.
        /// </summary>
        private void InstallerWorkerStart(object sender, DoWorkEventArgs e)
        {
            StoreInstallSettings();
            this.StartInstaller();
        }

        /// <summary>
        /// Runs on the UI thread after the worker finishes, including after an error or a cancel.
        /// </summary>
        private void InstallerWorkerDone(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                InstallerProcess.WriteToInstallerLog(e.Error);
            }

            if (this.installerForm.InstallProperties.AppServerService.IsAdmin == false)
            {
                // The async security update is waited for synchronously, so the UI thread blocks
                // until it completes before the status screen is shown.
                Helpers.Utilities.UpdateSelrifenFoldersSecurity().GetAwaiter().GetResult();
            }

            this.installerForm.BackgroundWokerShowInstallStatus();
        }

        /// <summary>
        /// Checks the cancel flag and marks a step as running in one locked step, so a cancel click
        /// can't slip in between the check and the start.
        /// </summary>
        private bool OkayToStartInstaller()
        {
            bool retVal = false;

            lock (lockObject)
            {
                if (clickedCancel == false)
                {
                    installationInProgress = true;
                }
                else
                {
                    installationInProgress = false;
                }
                retVal = installationInProgress;
            }
            return retVal;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is (option includes the data collector and
        /// InstalledDcs) or (UpgradeDataCollection and UpgradedDcs). Example: AppServerOnly with a
        /// successful data-collector upgrade gives false || true, which is true.
        /// </summary>
        private bool IsDcsInstalledOkay()
        {
            bool retVal = false;

            retVal = (this.installerForm.InstallProperties.InstallOption == InstallOption.Both ||
                this.installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly) &&
                this.installerForm.InstallProperties.InstallResult.InstalledDcs ||
                ((this.installerForm.UpgradeDataCollection && this.installerForm.InstallProperties.InstallResult.UpgradedDcs));

            return retVal;
        }

        /// <summary>
        /// Two paths: the review path installs only missing parts and runs the requested upgrades,
        /// and the normal path follows InstallOption.
        /// </summary>
        private void StartInstaller()
        {
            if (this.installerForm.IsReviewInstallationSettings == true)
            {
                // A failed data-collector install or upgrade returns early, so no app-server step
                // runs after it.
                if (this.installerForm.ReInstall == true && this.installerForm.DataCollectionInstalled == false)
                {
                    StartDcsInstaller();
                    if (this.installerForm.InstallProperties.InstallResult.InstalledDcs == false)
                    {
                        return;
                    }
                }
                if (this.installerForm.UpgradeDataCollection)
                {
                    StartDcsUpgrade();
                    if (this.installerForm.InstallProperties.InstallResult.UpgradedDcs == false)
                    {
                        return;
                    }
                }

                if (this.installerForm.ReInstall == true && this.installerForm.AppServerInstalled == false)
                {
                    StartAppServerInstaller();
                }

                if (this.installerForm.UpgradeAppServer == true)
                {
                    StartAppServerUpgrade();
                }
                return;
            }
            else
            {
                // A data-collector install takes precedence; the upgrade is tried only when
                // InstallOption excludes the data collector.
                if (this.installerForm.InstallProperties.InstallOption == InstallOption.Both
                    || this.installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly)
                {
                    StartDcsInstaller();
                }
                else if (this.installerForm.UpgradeDataCollection == true)
                {
                    StartDcsUpgrade();
                    if (this.installerForm.InstallProperties.InstallResult.UpgradedDcs == false)
                    {
                        return;
                    }
                }
                // App-server work runs when no data-collector step was started, or when one was
                // started and succeeded. Example: Both with InstalledDcs false and no upgrade
                // gives true && false, which is false, so the app server is skipped.
                if (this.installerForm.InstallProperties.InstallResult.StartedDcsInstall == false
                    || (this.installerForm.InstallProperties.InstallResult.StartedDcsInstall == true
                        && IsDcsInstalledOkay() == true))
                {
                    if (this.installerForm.InstallProperties.InstallOption == InstallOption.Both ||
                        this.installerForm.InstallProperties.InstallOption == InstallOption.AppServerOnly)
                    {
                        StartAppServerInstaller();
                    } else if (this.installerForm.UpgradeAppServer == true) {
                        StartAppServerUpgrade();
                    }
                }  
            }
        }

        /// <summary>
        /// Queries the machine's actual state instead of trusting the installer's exit.
        /// </summary>
        private bool IsDcsInstalled()
        {
            if (checkInstallation == null)
            {
                checkInstallation = new CheckInstallation();
            }
            return checkInstallation.DataCollectionInstalled();
        }

        private bool IsAppServerInstalled()
        {
            if (checkInstallation == null)
            {
                checkInstallation = new CheckInstallation();
            }
            return checkInstallation.ApplicationServerInstalled();
        }

        private void SetInstallingLabelToDCS()
        {
            installingLabel.Text = Resources.InstallingDCS;
        }

        private void SetInstallingLabelToUpgradeDCS()
        {
            installingLabel.Text = Resources.InstallingDCS;
        }

        private void SetInstallingLabelToAppServer()
        {
            installingLabel.Text = Resources.InstallingAppServer;
        }

        private void SetInstallingLabelToUpgradeAppServer()
        {
            installingLabel.Text = Resources.InstallingAppServer;
        }

        /// <summary>
        /// StartedDcsInstall is set before the cancel check, so it is true even when a cancel
        /// stopped this step.
        /// </summary>
        private void StartDcsInstaller()
        {
            this.installerForm.InstallProperties.InstallResult.StartedDcsInstall = true;

            if (this.OkayToStartInstaller())
            {
                // Invoke marshals the label change to the UI thread and waits for it, since this
                // runs on the worker thread.
                this.Invoke(new MethodInvoker(SetInstallingLabelToDCS));
                InstallerProcess.RunDcsInstaller(this.installerForm);
                this.DataCollectionInstallCompleted();
            }
        }

        private void StartDcsUpgrade()
        {
            this.installerForm.InstallProperties.InstallResult.StartedDcsInstall = true;

            if (this.OkayToStartInstaller())
            {
                this.Invoke(new MethodInvoker(SetInstallingLabelToUpgradeDCS));

                // The previous upgrade result is cleared first so a stale success can't be read
                // afterwards; if clearing fails, the upgrade is skipped.
                if (Helpers.Utilities.ResetDcsUpgradeResult() == true)
                {
                    UpgradeError = false;
                    InstallerProcess.RunDcsUpgrade(this.installerForm);
                }
                else
                {
                    UpgradeError = true;
                }
                this.DataCollectionUpgradeCompleted();
            }
        }

        /// <summary>
        /// The running flag is cleared before the slower installed-state check, so a cancel from
        /// this point on goes straight to the form.
        /// </summary>
        private void DataCollectionInstallCompleted()
        {
            lock (lockObject)
            {
                this.installationInProgress = false;
            }
            this.installerForm.InstallProperties.InstallResult.InstalledDcs = IsDcsInstalled();
        }
        private void DataCollectionUpgradeCompleted()
        {
            lock (lockObject)
            {
                this.installationInProgress = false;
            }
            // UpgradeError forces false; otherwise the stored upgrade result decides.
            this.installerForm.InstallProperties.InstallResult.UpgradedDcs = UpgradeError == true ? false : Helpers.Utilities.GetDcsUpgradeResult();
        }

        private void StartAppServerInstaller()
        {
            this.installerForm.InstallProperties.InstallResult.StartedAppServerInstall = true;

            if (this.OkayToStartInstaller())
            {
                // The URL registration is refreshed before the app-server installer starts.
                RegisterUrl();
                this.Invoke(new MethodInvoker(SetInstallingLabelToAppServer));
                InstallerProcess.RunAppServerInstaller(this.installerForm);
                this.AppServerInstallCompleted();
            }
        }

        private void StartAppServerUpgrade()
        {
            this.installerForm.InstallProperties.InstallResult.StartedAppServerInstall = true;

            if (this.OkayToStartInstaller())
            {
                RegisterUrl();
                this.Invoke(new MethodInvoker(SetInstallingLabelToUpgradeAppServer));

                if (Helpers.Utilities.ResetAppServerUpgradeResult() == true)
                {
                    UpgradeError = false;
                    InstallerProcess.RunAppServerUpgrade(this.installerForm);
                }
                else
                {
                    UpgradeError = true;
                }
                this.AppServerUpgradeCompleted();
            }
        }

        /// <summary>
        /// Any existing registration is always removed. A new one is added only when the service
        /// does not run as admin.
        /// </summary>
        private void RegisterUrl()
        {
            InstallerBootStrapper.Helpers.Utilities.UnregisterAppServerUrl();
            if (this.installerForm.InstallProperties.AppServerService.IsAdmin == false)
            {
                InstallerBootStrapper.Helpers.Utilities.RegisterAppServerUrl(this.installerForm.InstallProperties.AppServerService);
            }
        }

        private void AppServerInstallCompleted()
        {
            lock (lockObject)
            {
                this.installationInProgress = false;
            }

            this.installerForm.InstallProperties.InstallResult.InstalledAppServer = IsAppServerInstalled();
        }

        private void AppServerUpgradeCompleted()
        {
            lock (lockObject)
            {
                this.installationInProgress = false;
            }

            // Same rule as the data-collector upgrade: UpgradeError forces false, otherwise the
            // stored result decides.
            this.installerForm.InstallProperties.InstallResult.UpgradedAppServer = UpgradeError == true ? false : Helpers.Utilities.GetAppServerUpgradeResult();
        }

        private void cancelButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(cancelButton);
        }

        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(cancelButton, Resources.SelrifenBlank);
        }

        private void minPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MinimizedForm();
        }

        private void maxPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MaximizedForm();
        }

        /// <summary>
        /// Closing reuses the cancel logic, including its wait for a running step.
        /// </summary>
        private void closePicture_Click(object sender, EventArgs e)
        {
            this.cancelButton_Click(sender, e);
        }

        /// <summary>
        /// Mouse events on the logo and on the control are forwarded to the form so the borderless
        /// window can be dragged.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }

        private void InstallationInProgress_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void InstallationInProgress_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void InstallationInProgress_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }

        /// <summary>
        /// Disposes designer components; the worker and the fonts built in the constructor are not
        /// in components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the constructor replaces these fonts when the form supplies its font
        /// collection.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.cancelButton = new Button();
            this.installingLabel = new Label();
            this.gearPicture = new PictureBox();
            this.waitInProgressLabel = new Label();
            this.progressGifPicture = new PictureBox();
            this.closePicture = new PictureBox();
            this.minPicture = new PictureBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.gearPicture)).BeginInit();
            ((ISupportInitialize)(this.progressGifPicture)).BeginInit();
            ((ISupportInitialize)(this.closePicture)).BeginInit();
            ((ISupportInitialize)(this.minPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Image = Resources.SelrifenLogo;
            this.pictureBox1.Location = new Point(0, 11);
            this.pictureBox1.Margin = new Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(178, 40);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // cancelButton
            // 
            this.cancelButton.FlatAppearance.BorderColor = Color.White;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatStyle = FlatStyle.Flat;
            this.cancelButton.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Image = Resources.SelrifenBlank;
            this.cancelButton.Location = new Point(406, 426);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(115, 36);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&CANCEL";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseEnter += new EventHandler(this.cancelButton_MouseEnter);
            this.cancelButton.MouseLeave += new EventHandler(this.cancelButton_MouseLeave);
            // 
            // installingLabel
            // 
            this.installingLabel.AutoSize = true;
            this.installingLabel.Font = new Font("Barlow Medium", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.installingLabel.Location = new Point(29, 74);
            this.installingLabel.Name = "installingLabel";
            this.installingLabel.Size = new Size(139, 19);
            this.installingLabel.TabIndex = 1;
            this.installingLabel.Text = "Installing Selrifen";
            // 
            // gearPicture
            // 
            this.gearPicture.Image = Resources.InstallGear;
            this.gearPicture.Location = new Point(47, 165);
            this.gearPicture.Name = "gearPicture";
            this.gearPicture.Size = new Size(26, 24);
            this.gearPicture.TabIndex = 3;
            this.gearPicture.TabStop = false;
            // 
            // waitInProgressLabel
            // 
            this.waitInProgressLabel.AutoSize = true;
            this.waitInProgressLabel.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.waitInProgressLabel.Location = new Point(87, 157);
            this.waitInProgressLabel.Name = "waitInProgressLabel";
            this.waitInProgressLabel.Size = new Size(286, 38);
            this.waitInProgressLabel.TabIndex = 2;
            this.waitInProgressLabel.Text = "Please wait while Selrifen is being installed.\r\nThis may take several minutes.";
            // 
            // progressGifPicture
            // 
            this.progressGifPicture.BackColor = SystemColors.Window;
            this.progressGifPicture.Image = Resources.loadingWithWhiteBG;
            this.progressGifPicture.Location = new Point(90, 242);
            this.progressGifPicture.Name = "progressGifPicture";
            this.progressGifPicture.Size = new Size(42, 40);
            this.progressGifPicture.TabIndex = 5;
            this.progressGifPicture.TabStop = false;
            // 
            // closePicture
            // 
            this.closePicture.Enabled = false;
            this.closePicture.Image = Resources.CloseIcon;
            this.closePicture.Location = new Point(508, 20);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new Size(15, 15);
            this.closePicture.TabIndex = 32;
            this.closePicture.TabStop = false;
            this.closePicture.Visible = false;
            this.closePicture.Click += new EventHandler(this.closePicture_Click);
            // 
            // minPicture
            // 
            this.minPicture.Image = Resources.Minimized;
            this.minPicture.Location = new Point(475, 20);
            this.minPicture.Name = "minPicture";
            this.minPicture.Size = new Size(15, 15);
            this.minPicture.TabIndex = 30;
            this.minPicture.TabStop = false;
            this.minPicture.Click += new EventHandler(this.minPicture_Click);
            // 
            // InstallationInProgress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.progressGifPicture);
            this.Controls.Add(this.waitInProgressLabel);
            this.Controls.Add(this.gearPicture);
            this.Controls.Add(this.installingLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.pictureBox1);
            this.Name = "InstallationInProgress";
            this.Size = new Size(569, 605);
            this.MouseDown += new MouseEventHandler(this.InstallationInProgress_MouseDown);
            this.MouseMove += new MouseEventHandler(this.InstallationInProgress_MouseMove);
            this.MouseUp += new MouseEventHandler(this.InstallationInProgress_MouseUp);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.gearPicture)).EndInit();
            ((ISupportInitialize)(this.progressGifPicture)).EndInit();
            ((ISupportInitialize)(this.closePicture)).EndInit();
            ((ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
