/*
 * Runs the product upgrade on a BackgroundWorker while this screen shows progress, then hands
 * control back to the installer form. On the worker thread, the data collection service (DCS) is
 * upgraded first when the form asks for it, and the application server goes next only if that
 * succeeded. Each step writes a registry marker, runs the external upgrade and records its outcome
 * in the form's InstallResult. A lock-guarded pair of flags lets the UI thread's cancel handler
 * either stop the next step or cancel at once when nothing is running. When the worker ends, the
 * completion handler logs errors, updates folder security for non-admin runs and asks the form to
 * show the status.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DbCustomAction;
using InstallerBootStrapper;
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;
using Label = System.Windows.Forms.Label;
using ServiceProcess = System.ServiceProcess;
using TextBox = System.Windows.Forms.TextBox;
using System.Security.AccessControl;


namespace InstallerBootStrapper.Controls
{
    public partial class UpgradeInProgress : UserControl
    {
        /// <summary>
        /// Owning form that supplies the settings, the result flags and navigation; the public
        /// constructor guarantees it is not null.
        /// </summary>
        InstallerForm installerForm;

        /// <summary>
        /// DoWork runs StartUpgrade on a pool thread; RunWorkerCompleted is raised on the thread
        /// that called RunWorkerAsync, which here is the UI thread in OnLoad.
        /// </summary>
        BackgroundWorker upgradeWorker;

        /// <summary>
        /// Guards clickedCancel and upgradeInProgress, which both the UI thread and the worker
        /// thread read and write.
        /// </summary>
        readonly object lockObject = new object();

        /// <summary>
        /// Set by the cancel handler; once true, every later OkayToStartUpgrade call returns false.
        /// </summary>
        bool clickedCancel;
        /// <summary>
        /// True only between a successful OkayToStartUpgrade and the matching completion method;
        /// while true, a cancel is deferred instead of applied at once.
        /// </summary>
        bool upgradeInProgress;

        /// <summary>
        /// Outcome of the DCS step; when the DCS was requested, the application server step runs
        /// only if this is true.
        /// </summary>
        bool DcsUpgraded { get; set; }
        bool AppServerUpgraded { get; set; }
        /// <summary>
        /// Set when a registry marker could not be written; in that case the external upgrade for
        /// that step is skipped and the remaining steps do not start.
        /// </summary>
        bool UpgradeError { get; set; }

        /// <summary>
        /// Shows the progress screen and prepares the background upgrade; the worker starts once
        /// the control is loaded and its handle exists.
        /// </summary>
        public UpgradeInProgress(InstallerForm installerForm) : this()
        {
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }
                                          
            this.installerForm = installerForm;

            // When the private Barlow collection is available, its first family replaces the
            // designer fonts at the configured sizes; the collection must then hold at least one
            // family.
            PrivateFontCollection privateFontCollection = installerForm.BarlowRegular;

            if (privateFontCollection != null)
            {
                System.Drawing.Font myFont = new System.Drawing.Font(privateFontCollection.Families[0], installerForm.InstallProperties.BarlowFontSize19);
                this.upgradeInprogressText.Font = myFont;

                myFont = new System.Drawing.Font(privateFontCollection.Families[0], installerForm.InstallProperties.BarlowFontSize14);
                this.cancelButton.Font = myFont;
            }

            // Each step sets its started flag to true when it is reached, so InstallResult
            // reflects only this run.
            installerForm.InstallProperties.InstallResult.StartedDcsInstall = false;
            installerForm.InstallProperties.InstallResult.StartedAppServerInstall = false;

            DcsUpgraded = false;
            AppServerUpgraded = false;

            UpgradeError = false;

            // cancelButton_Click stays wired and is also reached through closePicture_Click.
            this.cancelButton.Visible = false;
            // The worker is only created here; RunWorkerAsync is called from OnLoad, when the
            // handle needed by Invoke exists.
            InitializeUpgradeWorker();

            this.upgradeInprogressText.ForeColor = Color.Black;
            this.upgradeInprogressText.BackColor = Color.White;

        }

        /// <summary>
        /// Builds the designer controls; the public constructor chains here so the controls exist
        /// before their fonts are replaced.
        /// </summary>
        private UpgradeInProgress()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
        }

        #region GUI Events

        /// <summary>
        /// Disabling the button blocks repeat clicks. Under the lock, the flag is set first; if no
        /// step is running, the form cancels now, otherwise the running step finishes and the flag
        /// stops the next one.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelButton.Enabled = false;
            cancelButton.Image = Resources.SelrifenButtonDisable;

            lock (lockObject)
            {
                clickedCancel = true;

                if (!upgradeInProgress)
                {
                    installerForm.ClickCancel();
                }
            }
        }

        #endregion

        #region Upgrade Performance Methods

        private void InitializeUpgradeWorker()
        {
            upgradeWorker = new BackgroundWorker();
            upgradeWorker.DoWork += UpgradeWorkerStart;
            upgradeWorker.RunWorkerCompleted += UpgradeWorkerDone;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Calling the base first raises the Load event before the worker starts.
            base.OnLoad(e);
            upgradeWorker.RunWorkerAsync();
        }

        private void UpgradeWorkerStart(object sender, DoWorkEventArgs e)
        {
            StartUpgrade();
        }

        /// <summary>
        /// Runs on the UI thread after StartUpgrade returns or throws. A worker exception arrives
        /// in e.Error and is only logged, so the status is shown either way.
        /// GetAwaiter().GetResult() blocks the UI thread until the folder security update ends.
        /// </summary>
        private void UpgradeWorkerDone(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                InstallerProcess.WriteToInstallerLog(e.Error);
            }

            if (installerForm.InstallProperties.AppServerService.IsAdmin == false)
            {
                Utilities.UpdateSelrifenFoldersSecurity().GetAwaiter().GetResult();
            }

            installerForm.BackgroundWokerShowUpgradeStatus();
            
        }

        /// <summary>
        /// Reads the cancel flag and sets the in-progress flag in one locked step. A cancel
        /// therefore lands either before, so this returns false and the step is skipped, or after,
        /// so the handler sees a running step and defers.
        /// </summary>
        private bool OkayToStartUpgrade()
        {
            bool okayToStart = false;
            lock (lockObject)
            {
                if (clickedCancel == false)
                {
                    upgradeInProgress = true;
                }
                else
                {
                    upgradeInProgress = false;
                }

                okayToStart = upgradeInProgress;
            }

            return okayToStart;
        }

        /// <summary>
        /// When the DCS was requested but InstallResult does not record it as upgraded, the method
        /// returns before the application server step, for example after a failed registry write.
        /// </summary>
        private void StartUpgrade()
        {
            if (installerForm.UpgradeDataCollection)
            {
                StartDcsUpgrade();
                if (installerForm.InstallProperties.InstallResult.UpgradedDcs == false)
                {
                    return;
                }
            }

            // If the DCS was not requested, DcsUpgraded stays false and the first half of the OR
            // lets the application server step run.
            if (UpgradeError == false && (!installerForm.UpgradeDataCollection || DcsUpgraded))
            {
                if (installerForm.UpgradeAppServer)
                {
                    StartAppServerUpgrade();
                }
            }
        }

        /// <summary>
        /// Called through Invoke so the text box is changed on the UI thread; {0} in the resource
        /// format string is replaced by the component name.
        /// </summary>
        private void SetDcsUpgradeInProgress()
        {
            upgradeInprogressText.Text = string.Format(Resources.UpgradeInProgress, Resources.DataCollector);
        }

        private void SetAppServerUpgradeInProgress()
        {
            upgradeInprogressText.Text = string.Format(Resources.UpgradeInProgress, Resources.ApplicationServer);
        }

        private void StartDcsUpgrade()
        {
            // Set before the cancel check, so it is true even when a cancel keeps the step from
            // running.
            installerForm.InstallProperties.InstallResult.StartedDcsInstall = true;
            if (OkayToStartUpgrade())
            {
                Invoke(new MethodInvoker(SetDcsUpgradeInProgress));

                // The empty marker value is written before the external upgrade runs; if the write
                // fails, only UpgradeError is set and the upgrade is skipped.
                if (RegistryHelper.SetLocalMachineRegistryValue(string.Format("{0}{1}", DalneNoRegistryKey.DataCollectionInstallSettingsRegKey, DalneNoRegistryKey.UpgradedName), string.Empty))
                {
                    UpgradeError = false;

                    InstallerProcess.RunDcsUpgrade(installerForm);
                }
                else
                {
                    UpgradeError = true;
                }

                // Runs in both branches so the in-progress flag is always cleared after a started
                // step.
                DataCollectionUpgradeCompleted();
            }
        }

        /// <summary>
        /// Success needs no registry error and a positive result from
        /// Utilities.GetDcsUpgradeResult; StartUpgrade and the status screen read the value stored
        /// in InstallResult.
        /// </summary>
        private void DataCollectionUpgradeCompleted()
        {
            lock (lockObject)
            {
                upgradeInProgress = false;
            }

            DcsUpgraded = UpgradeError == false && Utilities.GetDcsUpgradeResult();

            installerForm.InstallProperties.InstallResult.UpgradedDcs = DcsUpgraded;
        }

        /// <summary>
        /// The site is found by port 80 for the virtual directory option and by name otherwise.
        /// Stopping is tried up to 10 times, with a 500 ms pause after each failure, so up to about
        /// 5 s are spent. Both error paths only show a message and return normally, and the caller
        /// goes on with the upgrade.
        /// </summary>
        private void StopAppPool()
        {
            const int MaxRetries = 10;

            string errorMessage;

            Microsoft.Web.Administration.Site selrifenWebSite = null;

            if (installerForm.InstallProperties.IisProperties.SiteOption == IisSiteOption.VirtualDirectory)
            {
                selrifenWebSite = IISConfigurationHelper.FindWebSite(80, out errorMessage);
            }
            else
            {
                selrifenWebSite = IISConfigurationHelper.FindWebSite(IISConfigurationHelper.SelrifenWebSiteName, out errorMessage);
            }

            if (selrifenWebSite == null)
            {
                installerForm.ShowError(string.Format("Please stop Selrifen App Pool to continue. Site not found:'{0}'", errorMessage));
                return;
            }

            bool appPoolStopped = false;

            int retryCount = MaxRetries;

            while (appPoolStopped == false && retryCount > 0)
            {
                --retryCount;

                appPoolStopped = IISConfigurationHelper.StopAppPool(selrifenWebSite, out errorMessage);

                if (appPoolStopped == false)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }

            if (appPoolStopped == false)
            {
                // With an empty errorMessage the text is "Unable to stop app pool"; with "denied"
                // it is "Unable to stop :denied". The message comes from the last attempt.
                string message = string.Format("Unable to stop {0}", string.IsNullOrEmpty(errorMessage) ? "app pool" : string.Format(":{0}", errorMessage));
                installerForm.ShowError(string.Format("Please stop Selrifen App Pool to continue. {0}", message));
            }
        }

        private void StartAppServerUpgrade()
        {
            // A registry error left by the DCS step skips this step entirely.
            if (UpgradeError)
            {
                return;
            }

            // As in the DCS step, this is set even when a cancel blocks the step.
            installerForm.InstallProperties.InstallResult.StartedAppServerInstall = true;
            if (OkayToStartUpgrade())
            {

                // The URL registration is removed first, so a non-admin run then registers it
                // again from the current service settings.
                Utilities.UnregisterAppServerUrl();

                // If not administrator, an automatic reservation for the selrifen websites URLs is created. 
                if (!installerForm.InstallProperties.AppServerService.IsAdmin)
                {
                    Utilities.RegisterAppServerUrl(installerForm.InstallProperties.AppServerService);
                }

                Invoke(new MethodInvoker(SetAppServerUpgradeInProgress));

                if (RegistryHelper.SetLocalMachineRegistryValue(string.Format("{0}{1}", DalneNoRegistryKey.AppServerInstallSettingsRegKey, DalneNoRegistryKey.UpgradedName), string.Empty))
                {
                    UpgradeError = false;

                    // Stop the Selrifen Appserver local instance before proceeding.
                    string errorMsg;
                    // The error text from stopping the service is not checked; the app pool stop
                    // and the upgrade follow regardless.
                    WindowsServicesHelper.StopLocalSelrifenAppServer(out errorMsg);

                    StopAppPool();

                    InstallerProcess.RunAppServerUpgrade(installerForm);
                }
                else
                {
                    UpgradeError = true;
                }

                AppServerUpgradeCompleted();
            }
        }

        /// <summary>
        /// Same as DataCollectionUpgradeCompleted, but it writes UpgradedAppServer, which the
        /// status screen reads.
        /// </summary>
        private void AppServerUpgradeCompleted()
        {
            lock (lockObject)
            {
                upgradeInProgress = false;
            }

            AppServerUpgraded = UpgradeError == false && Utilities.GetAppServerUpgradeResult();

            installerForm.InstallProperties.InstallResult.UpgradedAppServer = AppServerUpgraded;
        }

        #endregion

        #region Form Events

        private void cancelButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(cancelButton);
        }

        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            // Restores the blank image that the designer assigns, and the cancel handler swaps it
            // for the disabled image.
            FormHelper.MouseExitButton(cancelButton, Resources.SelrifenBlank);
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
        /// The close icon acts as cancel, with the same lock and flags.
        /// </summary>
        private void closePicture_Click(object sender, EventArgs e)
        {
            cancelButton_Click(sender, e);
        }

        /// <summary>
        /// These handlers forward presses, moves and releases over the logo and the background to
        /// the installer form's mouse handlers.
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

        private void UpgradeInProgress_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        private void UpgradeInProgress_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        private void UpgradeInProgress_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }

        #endregion
    }
}
