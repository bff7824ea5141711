/*
 * Drives installer startup. StartBootStrapper loads the install properties, hands one shared
 * StringBuilder log to the process and log helpers, and reads any existing install settings from
 * the registry. It then checks the installed component folders for locked files, creates the main
 * InstallerForm and records which components are installed. CheckInstallPath must run after
 * StartBootStrapper, because it reads those installed flags and the form. It leads either to a
 * fresh-install path (date format warning, then license view) or to the upgrade view, first asking
 * about a reinstall when one component is missing but its registry settings remain.
 */
using DbCustomAction;
using InstallerBootStrapper.Helpers;
using Microsoft.Web.Administration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace InstallerBootStrapper
{
    public class BootStrapper
    {
        /// <summary>
        /// Created and queried in RunBootStrapper; kept only for that call.
        /// </summary>
        CheckInstallation checkInstallation;
        public bool DataCollectionInstalled { get; private set; }
        public bool AppServerInstalled { get; private set; }
        /// <summary>
        /// The upgrade flags mirror the installed flags, so an installed component is always
        /// treated as an upgrade target.
        /// </summary>
        public bool UpgradeDataCollection => DataCollectionInstalled;
        public bool UpgradeAppServer => AppServerInstalled;
        /// <summary>
        /// Reset to false by RunBootStrapper and only ever OR-ed to true by CheckInstallPath.
        /// </summary>
        public bool ReInstall { get; private set; }
        public InstallProperties InstallProperties { get; private set; }
        public DataCollectionInstallSettings DataCollectionInstallSettings { get; private set; }
        public AppServerInstallSettings AppServerInstallSettings { get; private set; }
        public InstallerForm InstallerForm { get; private set; }
        public InitializeInstallerForm InitializeInstallerForm { get; private set; }

        public BootStrapperFonts BootStrapperFonts { get; private set; }
        /// <summary>
        /// Throws ApplicationException on null, since the forms built from this object read their
        /// fonts from it.
        /// </summary>
        public BootStrapper(BootStrapperFonts bootStrapperFonts)
        {
            if (bootStrapperFonts == null)
            {
                throw new ApplicationException("Null BootStrapper font reference");
            }
            this.BootStrapperFonts = bootStrapperFonts;
        }
        public void StartBootStrapper()
        {
            InstallProperties = InstallProperties.GetInstance();
            // A new builder replaces the static logger on every call, so earlier log text is
            // dropped from view; it is created before the subscriptions so they receive a non-null
            // instance.
            _globalLogger = new StringBuilder();

            InstallerProcess.SubscribeGlobalLogger(ref _globalLogger);
            LogHelper.SubscribeGlobalLogger(ref _globalLogger);

            // Either result may be null when the registry holds no settings; the null-conditional
            // reads below rely on that.
            DataCollectionInstallSettings = InstallationSettings.GetDataCollectionInstallSettingsFromRegistry();
            AppServerInstallSettings = InstallationSettings.GetAppServerInstallSettingsFromRegistry();

            // Starts empty so the Concat calls below work even when no data collection folder is
            // scanned.
            string[] files = new string[] { };

            // For data collection only the bin subfolder is scanned, recursively, and only when
            // both the install directory and bin exist.
            string dcsPath = DataCollectionInstallSettings?.InstallDirectory?.Trim();
            if ((!string.IsNullOrEmpty(dcsPath)) &&
                (Directory.Exists(dcsPath)) &&
                (Directory.Exists(dcsPath + "\\bin")))
            {
                files = Directory.GetFiles(dcsPath + "\\bin", "*", SearchOption.AllDirectories);
            }

            string appServerPath = AppServerInstallSettings?.InstallDirectory?.Trim();
            if ((!string.IsNullOrEmpty(appServerPath) &&
                (Directory.Exists(appServerPath))))
            {
                // The AppServer and WebUI subfolders are each scanned only if present; a directory
                // holding only WebUI contributes just its files.
                if (Directory.Exists(appServerPath + "\\AppServer"))
                    files = files.Concat(Directory.GetFiles(appServerPath + "\\AppServer", "*", SearchOption.AllDirectories) ?? (new string[] { })).ToArray();
                if (Directory.Exists(appServerPath + "\\WebUI"))
                    files = files.Concat(Directory.GetFiles(appServerPath + "\\WebUI", "*", SearchOption.AllDirectories) ?? (new string[] { })).ToArray();
            }

            string lockedFiles = CheckFileLocks(files);

            // The form is created before the warning so ShowWarning has a target; a lock warning
            // does not stop startup.
            InstallerForm = new InstallerForm(this);
            if (lockedFiles != string.Empty)
            {
                InstallerForm.ShowWarning("Please unlock file(s): " + lockedFiles);
            }

            RunBootStrapper();
        }
        private void RunBootStrapper()
        {
            checkInstallation = new CheckInstallation();
            DataCollectionInstalled = checkInstallation.DataCollectionInstalled();
            AppServerInstalled = checkInstallation.ApplicationServerInstalled();
            ReInstall = false;
        }

        public bool CheckInstallPath()
        {
            string attributeCheckVariable;
            // A null result leads to the "unable to find" warning, false to the performance
            // warning, true to no warning.
            bool? supportedDateFormat = Utilities.IsSupportedDateFormat(out attributeCheckVariable);
            if (!DataCollectionInstalled && !AppServerInstalled)
            {
                if (supportedDateFormat.HasValue)
                {
                    if (!supportedDateFormat.Value)
                    {
                        InstallerForm.ShowWarning("For best performance, please consider changing your date format to en-US.", false, false);
                    }
                }
                else
                {
                    InstallerForm.ShowWarning("Unable to find Date format. Please make sure date format is en-US", false, false);
                }
                InstallerForm.SetInstallFormSize();
                InstallerForm.ShowLicenseAgreementView();
            }
            else
            {
                // Reached only when exactly one component is installed, so at most one branch
                // runs. Example: data collection installed, app server not,
                // AppServerInstallSettings non-null gives ConfirmReInstall(true).
                if (!DataCollectionInstalled || !AppServerInstalled)
                {
                    if (!DataCollectionInstalled && DataCollectionInstallSettings != null)
                    {
                        ReInstall |= ConfirmReInstall(false);
                    }
                    else if (!AppServerInstalled && AppServerInstallSettings != null)
                    {
                        ReInstall |= ConfirmReInstall(true);
                    }
                }
                InstallerForm.UpgradeView(DataCollectionInstalled, AppServerInstalled);
            }
            // Returns true on every path.
            return true;
        }

        /// <summary>
        /// Resizes and shows the main form before the dialog so it has a visible owner; true only
        /// when the dialog returns OK.
        /// </summary>
        private bool ConfirmReInstall(bool reInstallAppServer)
        {
            var formDialog = new ReInstallForm(InstallerForm, reInstallAppServer);
            InstallerForm.SetUpgradeFormSize();
            InstallerForm.Show();
            var dialogResult = (formDialog.ShowReInstall()) == DialogResult.OK;
            return dialogResult;
        }

        /// <summary>
        /// Keeps registry-loaded settings and creates defaults only when none exist; always returns
        /// true.
        /// </summary>
        public bool SetNewDcsInstallSettings()
        {
            if (DataCollectionInstallSettings == null)
            {
                DataCollectionInstallSettings = new DataCollectionInstallSettings();
            }
            return true;
        }

        public bool SetNewAppServerInstallSettings()
        {
            if (AppServerInstallSettings == null)
            {
                AppServerInstallSettings = new AppServerInstallSettings();
            }
            return true;
        }

        /// <summary>
        /// Static, so every BootStrapper shares it; null until StartBootStrapper runs.
        /// </summary>
        private static StringBuilder _globalLogger;
        public static StringBuilder GetGlobalLogger()
        {
            return _globalLogger;
        }
        /// <summary>
        /// Runs one task per file. Moving a file onto its own path fails while another process
        /// holds it open, and any exception marks the file as locked. The ConcurrentBag takes
        /// parallel adds, so the order of the result is unspecified, for example "\"a.dll\";
        /// \"b.dll\"". An empty string means no file was locked.
        /// </summary>
        private string CheckFileLocks(string[] files)
        {
            var lockedFiles = new ConcurrentBag<string>();
            List<Task> tasks = new List<Task>();
            foreach (var path in files)
            {
                var task = Task.Run(() =>
                {
                    try
                    {
                        File.Move(path, path);
                    }
                    catch (Exception)
                    {
                        lockedFiles.Add("\"" + path + "\"");
                    }
                });

                tasks.Add(task);
            }

            // All tasks must finish before the bag is counted and read.
            Task.WaitAll(tasks.ToArray());
            return lockedFiles.Count == 0 ? string.Empty : string.Join("; ", lockedFiles.ToArray());
        }
    }
}
