/*
 * A waiting panel that asks the data collection services on this host to shut down before an
 * upgrade, then hands control back to the installer form. Construction centres the panel and
 * starts a background worker at once. The worker gets an UpgradeMasterDcs instance, requests the
 * shutdown and polls until no DCS runs or about 35 seconds pass. The completion handler logs any
 * worker error. If services still run, it loads them into a table for the form to show; otherwise
 * it tells the form to continue. The cancel button leaves the decision to the form.
 */
using InstallerBootStrapper.Helpers;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Text;
using System.Threading;
using System.Windows.Forms;

namespace InstallerBootStrapper.Controls
{
    public partial class StopAllDCSs : UserControl
    {
        /// <summary>
        /// Required; the constructor rejects null because every step calls back into this form.
        /// </summary>
        private InstallerForm installerForm;
        /// <summary>
        /// Upper bound on the post-shutdown polling window.
        /// </summary>
        private static int maxWaitInSeconds = 35;
        /// <summary>
        /// Pause between polls; with 35 seconds this allows at most seven sleeps.
        /// </summary>
        private static int incrementalWaitTimeInSeconds = 5;
        /// <summary>
        /// Set by the worker and read by the completion handler; it stays null when no instance
        /// could be obtained.
        /// </summary>
        private UpgradeMasterDcs upgradeMasterDcs = null;

        public bool InstalledPreRequisites { get; private set; }
        private BackgroundWorker stopAllDCSsBgWorker;
        private DateTime dcsShutdownTime;
        /// <summary>
        /// Filled in the completion handler and read by ShowRunningDcsOnUpgrade, so it must be
        /// assigned before that call.
        /// </summary>
        private DataTable runningDcsTable;

        public StopAllDCSs(InstallerForm installerForm) : this()
        {
            if (installerForm == null)
                throw new ApplicationException("Null installer form reference");

            this.installerForm = installerForm;
            // The designer fonts are kept unless the form supplies its loaded Barlow collection.
            PrivateFontCollection BarlowFamily = this.installerForm.BarlowRegular;
            if (BarlowFamily != null)
            {
                cancelButton.Font = new System.Drawing.Font(BarlowFamily.Families[0], this.installerForm.InstallProperties.BarlowFontSize14);
                stopAllDCSsText.Font = new System.Drawing.Font(BarlowFamily.Families[0], this.installerForm.InstallProperties.BarlowFontSize14);
            }
            CenterControlInParent();
            InitializeStopAllDcsBgWorker();
            // Work starts inside the constructor, so shutdown begins as soon as the panel is
            // created.
            stopAllDCSsBgWorker.RunWorkerAsync();
        }
        private StopAllDCSs()
        {
            InitializeComponent();
            // Without docking, the Left and Top values set by CenterControlInParent decide the
            // position.
            Dock = DockStyle.None;
        }
        private void CenterControlInParent()
        {
            Left = (installerForm.Width - Width) / 2;
            Top = (installerForm.Height - Height) / 2;
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            installerForm.CancelOnStopDCS();
        }
        private void ThreadSafeContinue()
        {
            // Invoke runs the form's continuation on the control's thread.
            Invoke(new MethodInvoker(installerForm.ContinueOnStoppedDcs));
        }
        private void ShowRunningDcsOnUpgrade()
        {
            installerForm.ShowRunningDcsOnUpgrade(runningDcsTable);
        }
        private void ThreadSafeShowRunningDCS()
        {
            Invoke(new MethodInvoker(ShowRunningDcsOnUpgrade));
        }
        #region BackGroundWorkers
        private void InitializeStopAllDcsBgWorker()
        {
            stopAllDCSsBgWorker = new BackgroundWorker();
            stopAllDCSsBgWorker.DoWork += new DoWorkEventHandler(StopAllDataCollectionServices);
            stopAllDCSsBgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(StopDcsCompleted);
        }
        private void StopAllDataCollectionServices(object sender, DoWorkEventArgs e)
        {
            string errorMessage;
            upgradeMasterDcs = UpgradeMasterDcs.GetInstance(installerForm.InstallProperties, out errorMessage);
            // With no instance, the error is shown and the worker returns; the completion handler
            // then takes the continue path.
            if (null == upgradeMasterDcs)
            {
                installerForm.ShowError("Please stop all DCS " + "manually if needed." + Environment.NewLine + ". Unable to stop DCS due to '" + errorMessage +"'");
                return;
            }
            upgradeMasterDcs.ShutdownDCS(installerForm.InstallProperties.FqHostName, true);
            dcsShutdownTime = DateTime.Now;

            // Example: the expiry is shutdown time plus 35 s, so span starts just under 35 s; each
            // pass sleeps 5 s and subtracts 5 s.
            DateTime now = DateTime.Now;
            DateTime shutDownExpiryTime = dcsShutdownTime.AddSeconds(maxWaitInSeconds);
            TimeSpan span = shutDownExpiryTime.Subtract(now);
            TimeSpan incrementalTimeSpan = new TimeSpan(0, 0, incrementalWaitTimeInSeconds);
            if (span.TotalSeconds > maxWaitInSeconds)
            {
                span = new TimeSpan(0, 0, maxWaitInSeconds);
            }
            // The loop ends at the first of three conditions: no DCS running, span used up, or
            // wall-clock expiry.
            while (upgradeMasterDcs.AnyRunningDCS() && span.TotalMilliseconds > 0 && shutDownExpiryTime > DateTime.Now)
            {
                Thread.Sleep(incrementalWaitTimeInSeconds * 1000);
                span = span.Subtract(incrementalTimeSpan);
            }
        }
        private void StopDcsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (null != e.Error)
                InstallerProcess.WriteToInstallerLog(e.Error);
            
            // A running DCS is checked once more here, after the wait, to choose the next screen.
            if (null != upgradeMasterDcs && upgradeMasterDcs.AnyRunningDCS())
            {
                //Show the still running DCS dialog...
                var dataReader = upgradeMasterDcs.GetRunningDCS();
                if (null != dataReader)
                {
                    runningDcsTable = new DataTable();
                    dataReader.Fill(runningDcsTable);
                    // An empty result means nothing is left to show, so the installer continues.
                    if (null != runningDcsTable && runningDcsTable.Rows.Count > 0)
                        ThreadSafeShowRunningDCS();
                    else
                        ThreadSafeContinue();
                }
            }
            else
            {
                ThreadSafeContinue();
            }
        }
        #endregion
    }
}
