/*
 * Shows a centered panel with a loading image and a cancel button, and on construction starts a
 * BackgroundWorker that installs the data collection and application server prerequisites for the
 * chosen install option. The worker then checks the Windows version, IIS and ASP.NET (application
 * server installs only) and the .NET Framework. Each outcome is written into
 * installerForm.InstallProperties.PreRequisitesResult. These results are filled from the worker
 * thread, so they are complete only once CheckPreRequisitesDone has logged any error and called
 * the form's PreRequisitesCheckCompleted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper.Controls
{
    public partial class CheckPreRequisites : UserControl
    {
        private InstallerForm           installerForm = null;
        private BackgroundWorker        checkPreRequisitesBgWorker;


        public bool InstalledPreRequisites { get; private set; }

        /// <summary>
        /// Chaining to the private constructor runs InitializeComponent first, so the designer
        /// controls exist before their fonts are replaced here; the worker starts as soon as the
        /// control is constructed.
        /// </summary>
        public CheckPreRequisites(InstallerForm installerForm) : this()
        {
            if (installerForm == null)
            {
                throw (new ApplicationException("Null installer form reference"));
            }
            this.installerForm = installerForm;

            // When the form has loaded the Barlow font, both texts use its first family at the
            // configured size; otherwise the designer fonts stay.
            var barlowRegular = this.installerForm.BarlowRegular;
            if (barlowRegular != null)
            {
                cancelButton.Font   = new Font(barlowRegular.Families[0], this.installerForm.InstallProperties.BarlowFontSize14);
                preRequisiteCheckLabel.Font = new Font(barlowRegular.Families[0], this.installerForm.InstallProperties.BarlowFontSize14);
            }

            // Centers against the form's size, e.g. a form 558 wide and 515 high with this 266 by
            // 140 control gives Left = 146 and Top = 187.
            CenterControlInParent();
            InitializePreRequisitesBgWorker();
            checkPreRequisitesBgWorker.RunWorkerAsync();
        }

        private CheckPreRequisites()
        {
            InitializeComponent();
            // A docked control has its position set by layout, so Dock stays None for the Left and
            // Top from CenterControlInParent to hold.
            Dock = DockStyle.None;
        }

        private void CenterControlInParent()
        {
            Left = (installerForm.Width  - Width)  / 2;
            Top  = (installerForm.Height - Height) / 2;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            installerForm.ClickCancel();
        }

        /// <summary>
        /// Both results are reset to passed with empty messages first, so a component that is not
        /// selected stays passed. The data collection step runs first, and its failure returns at
        /// once, so the application server step is then skipped and its result stays passed. The
        /// caller reads the stored results, not the return value.
        /// </summary>
        private bool InstallPreRequisites()
        {
            installerForm.InstallProperties.PreRequisitesResult.DcsPreRequisites.Passed  = true;
            installerForm.InstallProperties.PreRequisitesResult.DcsPreRequisites.Message = string.Empty;
            installerForm.InstallProperties.PreRequisitesResult.AppServerPreRequisites.Passed  = true;
            installerForm.InstallProperties.PreRequisitesResult.AppServerPreRequisites.Message = string.Empty;


            if ((installerForm.InstallProperties.InstallOption == InstallOption.Both) || (installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly))
            {
                var dataCollectionPrereqs = new DataCollectionPrerequisites();
                if (!dataCollectionPrereqs.CheckAndInstall())
                {
                    installerForm.InstallProperties.PreRequisitesResult.DcsPreRequisites.Passed  = false;
                    installerForm.InstallProperties.PreRequisitesResult.DcsPreRequisites.Message = "Unable to install Data Collection prerequisite";
                    installerForm.ShowError(installerForm.InstallProperties.PreRequisitesResult.DcsPreRequisites.Message);
                    return false;
                }
            }

            if ((installerForm.InstallProperties.InstallOption == InstallOption.Both) || (installerForm.InstallProperties.InstallOption == InstallOption.AppServerOnly))
            {
                var applicationServerPreRequisites = new ApplicationServerPrerequisites();
                if (!applicationServerPreRequisites.CheckAndInstall())
                {
                    installerForm.InstallProperties.PreRequisitesResult.AppServerPreRequisites.Passed  = false;
                    installerForm.InstallProperties.PreRequisitesResult.AppServerPreRequisites.Message = "Unable to install Application Server prerequisite";
                    installerForm.ShowError(installerForm.InstallProperties.PreRequisitesResult.AppServerPreRequisites.Message);
                    return false;

                }
            }

            return true;
        }

        #region Background worker thread methods

        /// <summary>
        /// Must run before RunWorkerAsync, since the constructor starts the worker right after
        /// this.
        /// </summary>
        private void InitializePreRequisitesBgWorker()
        {
            checkPreRequisitesBgWorker = new BackgroundWorker();
            checkPreRequisitesBgWorker.DoWork += CheckPreRequisitesStart;
            checkPreRequisitesBgWorker.RunWorkerCompleted     += CheckPreRequisitesDone;
        }

        /// <summary>
        /// Runs all the test in the background
        /// </summary>
        private void CheckPreRequisitesStart(object sender, DoWorkEventArgs e)
        {
            // Installing comes before the checks so they see the installed state; the checks run
            // even when an install failed.
            InstallPreRequisites();

            //
            //  Windows OS
            //
            installerForm.InstallProperties.PreRequisitesResult.OSResult.Passed = SystemManagement.CheckWindowsVersion();
            installerForm.InstallProperties.PreRequisitesResult.OSResult.Message = (installerForm.InstallProperties.PreRequisitesResult.OSResult.Passed == true) ? Resources.OSTestPassMsg : Resources.SupportedOSListMsg;

            // IIS and ASP.NET are checked only for Both or AppServerOnly; for other options both
            // are marked passed below.
            if ((installerForm.InstallProperties.InstallOption == InstallOption.Both) || (installerForm.InstallProperties.InstallOption == InstallOption.AppServerOnly))
            {
                //
                //  IIS Version
                //
                switch (SystemManagement.CheckIISVersion())
                {
                    // Only Supported sets Passed; the other cases set just the message, leaving
                    // Passed as it was.
                    case SystemManagement.IISCheckResult.Supported:
                        installerForm.InstallProperties.PreRequisitesResult.IisResult.Passed = true;
                        installerForm.InstallProperties.PreRequisitesResult.IisResult.Message = Resources.IISTestPassMsg;
                        break;
                    case SystemManagement.IISCheckResult.UnSupported:
                        installerForm.InstallProperties.PreRequisitesResult.IisResult.Message = Resources.IISRequired;
                        break;
                    case SystemManagement.IISCheckResult.WindowsAuthNotEnabled:
                        installerForm.InstallProperties.PreRequisitesResult.IisResult.Message = Resources.IISWindowsAuthRequired;
                        break;
                }

                //
                // ASP.NET status
                //
                var exceptionMsg = string.Empty;

                SystemManagement.AspNetCheckResult aspNetStatus;
                // Any exception from the ASP.NET check is treated as NotRegistered, and its text
                // is put in the parentheses of the message; without an exception the parentheses
                // are empty, as in "message ()".
                try
                {
                    aspNetStatus = SystemManagement.CheckAspNetStatus();
                }
                catch (Exception ex)
                {
                    aspNetStatus = SystemManagement.AspNetCheckResult.NotRegistered;
                    exceptionMsg = ex.Message;
                }
                switch (aspNetStatus)
                {
                    case SystemManagement.AspNetCheckResult.Allowed:
                        installerForm.InstallProperties.PreRequisitesResult.AspResult.Passed  = true;
                        installerForm.InstallProperties.PreRequisitesResult.AspResult.Message = Resources.AspNetTestPassMsg;
                        break;
                    case SystemManagement.AspNetCheckResult.Prohibited:
                        installerForm.InstallProperties.PreRequisitesResult.AspResult.Message = Resources.AspNetTestPassProhibitedMsg;
                        break;
                    case SystemManagement.AspNetCheckResult.NotRegistered:
                        installerForm.InstallProperties.PreRequisitesResult.AspResult.Message = $"{Resources.AspNetNotRegistered} ({exceptionMsg})";
                        break;
                }
            }
            else
            {
                installerForm.InstallProperties.PreRequisitesResult.IisResult.Passed = true;
                installerForm.InstallProperties.PreRequisitesResult.AspResult.Passed = true;
            }

            //
            // .NET
            //
            installerForm.InstallProperties.PreRequisitesResult.DotNetFrameworkResult.Passed = SystemManagement.CheckDotNetFrameworkVersion();
            installerForm.InstallProperties.PreRequisitesResult.DotNetFrameworkResult.Message = (installerForm.InstallProperties.PreRequisitesResult.DotNetFrameworkResult.Passed == true) ? Resources.DotNetVersionPassMsg : Resources.DotNetVersionText;
        }

        /// <summary>
        /// Cleanup when the background task finishes
        /// </summary>
        private void CheckPreRequisitesDone(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in CheckPreRequisitesStart arrives here as e.Error; it is logged
            // and completion is still reported, so the form is always told the check ended.
            if (e.Error != null)
            {
                InstallerProcess.WriteToInstallerLog(e.Error);
            }

            installerForm.PreRequisitesCheckCompleted();
        }

        #endregion
    }
}
