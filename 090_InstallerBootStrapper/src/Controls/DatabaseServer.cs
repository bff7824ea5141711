/*
 * Collects and checks the SQL Server connection settings for an installer step, then either moves
 * the wizard on or shows an error or warning. A Next click validates the text boxes and runs an
 * async connection test for one or two service accounts, with the other controls locked while the
 * test runs. It then checks the server through its master database and creates the target database
 * when needed. For an existing database it checks the schema and version rules for the chosen
 * install option, and it saves the settings into the host form's shared DatabaseProperties. The
 * authentication list shrinks or grows with the service account choices made on earlier steps. A
 * database that this step created is dropped again when the user goes Back or points the step at a
 * different database.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DbCustomAction;
using DbCustomAction.DbUtils;
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;
using static DbCustomAction.CustomActions;
using static DbCustomAction.DbAuthTypeHelper;

#endregion

namespace InstallerBootStrapper.Controls
{
    /// <summary>
    /// Wizard page hosted by InstallerForm; every navigation, message box and saved setting goes
    /// through that form's InstallProperties.
    /// </summary>
    public class DatabaseServer : UserControl
    {
        /// <summary>
        /// Full authentication list bound to the combo, including Windows Authentication; used when
        /// domain service credentials are available.
        /// </summary>
        private static AuthenticationSelection[] AllConnectionSelections = new[]
        {
            new AuthenticationSelection(){DisplayName = "Windows Authentication", SelectedValue = AuthenticationType.WindowsAuth},
            new AuthenticationSelection(){DisplayName = "SQL Server Authentication", SelectedValue = AuthenticationType.SqlServerAuth},
            new AuthenticationSelection(){DisplayName = "Azure Active Directory Password", SelectedValue = AuthenticationType.AzureActiveDirectoryPassword}
        };

        /// <summary>
        /// Reduced list without Windows Authentication, bound when the chosen service accounts give
        /// no domain credentials to connect with.
        /// </summary>
        private static AuthenticationSelection[] ConnectionSelectionsWithUserPassword = new[]
        {
            new AuthenticationSelection(){DisplayName = "SQL Server Authentication", SelectedValue = AuthenticationType.SqlServerAuth},
            new AuthenticationSelection(){DisplayName = "Azure Active Directory Password", SelectedValue = AuthenticationType.AzureActiveDirectoryPassword}
        };

        /// <summary>
        /// Host form; the public constructor rejects null, so every handler can dereference it.
        /// </summary>
        private readonly InstallerForm installerForm;
        /// <summary>
        /// Connections opened by ProcessDatabaseSettings: masterDb to "master" and selrifenDb to
        /// the target database. A later run assigns new instances over the old ones.
        /// </summary>
        private DbHelper masterDb;
        private DbHelper selrifenDb;
        /// <summary>
        /// True while the reduced list is bound, so ShowDatabaseServerView knows to restore the
        /// full list once credentials become available.
        /// </summary>
        private bool reducedDbAuth;
        /// <summary>
        /// Non-null only while a connection test is awaited; the Back button cancels through it
        /// during that window.
        /// </summary>
        private System.Threading.CancellationTokenSource DbTestCancellationTokenSource;
        /// <summary>
        /// Snapshot of each locked control's Enabled state, keyed by control Name, taken when a
        /// test starts and restored when it ends.
        /// </summary>
        private Dictionary<string, bool> ControlsEnabledState;
        /// <summary>
        /// Set while the first of two account checks runs, so a success does not navigate before
        /// the second account has been checked.
        /// </summary>
        private bool deferNavigation;

        private IContainer components;
        private Label localAccoutLabel;
        private Label serverNameLabel;
        private Label instanceNameLabel;
        private Label databaseNameLabel;
        private TextBox serverNameText;
        private TextBox instanceNameText;
        private TextBox databaseNameText;
        private Label databaseAuthLabel;
        private TextBox userNameText;
        private TextBox passwordText;
        private Label userNameLabel;
        private Label passwordLabel;
        private Button backButton;
        private Button nextButton;
        private PictureBox logoPicture;
        private Label dataSeverLabel;
        private Button button1;
        private PictureBox closePicture;
        private PictureBox minPicture;
        private Label restOfDataServerLabel;
        private ComboBox DbAuthCombo;
        private RadioButton pelroRixUserRadio;
        private RadioButton currentUserRadio;
        private ToolTip DatabaseServerToolTip;
        private PictureBox picBusy;

        #region Initialization

        /// <summary>
        /// Applies the installer's Barlow fonts on top of the designer defaults. Bold is used for
        /// the section headings and regular for labels, inputs and buttons.
        /// </summary>
        public DatabaseServer(InstallerForm installerForm) : this()
        {
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }

            this.installerForm = installerForm;

            // Set the form fonts
            var fonts = this.installerForm.BarlowRegular;
            // If the font collection did not load, the designer fonts set in InitializeComponent
            // stay in place.
            if (fonts != null)
            {
                // Both fonts share the first family of the collection and the size configured in
                // InstallProperties.
                var labelFont = new Font(fonts.Families[0], installerForm.InstallProperties.BarlowFontSize14, FontStyle.Bold);
                var regularFont = new Font(fonts.Families[0], installerForm.InstallProperties.BarlowFontSize14);

                dataSeverLabel.Font = labelFont;
                restOfDataServerLabel.Font = regularFont;
                localAccoutLabel.Font = labelFont;
                serverNameLabel.Font = regularFont;
                serverNameText.Font = regularFont;
                instanceNameLabel.Font = regularFont;
                instanceNameText.Font = regularFont;
                databaseNameLabel.Font = regularFont;
                databaseNameText.Font = regularFont;
                databaseAuthLabel.Font = labelFont;
                userNameLabel.Font = regularFont;
                userNameText.Font = regularFont;
                passwordLabel.Font = regularFont;
                passwordText.Font = regularFont;
                backButton.Font = regularFont;
                nextButton.Font = regularFont;
            }

            button1.Visible = false; // testing only
        }

        /// <summary>
        /// Builds the controls and binds the combo so it shows DisplayName and yields the
        /// AuthenticationType held in SelectedValue.
        /// </summary>
        private DatabaseServer()
        {
            InitializeComponent();

            DbAuthCombo.DisplayMember = "DisplayName";
            DbAuthCombo.ValueMember = "SelectedValue";
            DbAuthCombo.SelectedValue = AuthenticationType.WindowsAuth;
            DbAuthCombo.DataSource = AllConnectionSelections;

            // Fill docking lets the page take the whole client area of the host form.
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The SQL user name and password boxes are enabled only for non-integrated authentication,
        /// as decided by EnableDisableUIBasedOnAuthenticationType.
        /// </summary>
        private void EnableDisableSqlUser(bool enable)
        {
            // disable sql user/password controls
            this.userNameText.Enabled = this.passwordText.Enabled = enable;
        }

        /// <summary>
        /// Enables the current-user and service-user radios. When a host form is present, it also
        /// refreshes their tooltips and labels to show the service account the connection would run
        /// as.
        /// </summary>
        private void EnableDisableServiceAndCurrentUser(bool enable)
        {
            currentUserRadio.Enabled = enable;
            pelroRixUserRadio.Enabled = enable;

            if (installerForm != null)
            {  
                // Domain and user name are chosen separately, each taken from the data collection
                // service when set, otherwise from the app server service. For example, an empty
                // data collection domain "" and user "svc1", with app server domain "DOM", gives
                // "DOM\svc1".
                var serviceCredential = string.Format("{0}\\{1}",
                    string.IsNullOrEmpty(installerForm.InstallProperties.DataCollectionService?.DomainName) ?
                    installerForm.InstallProperties.AppServerService.DomainName : installerForm.InstallProperties.DataCollectionService.DomainName,
                    string.IsNullOrEmpty(installerForm.InstallProperties.DataCollectionService?.UserName) ?
                    installerForm.InstallProperties.AppServerService.UserName : installerForm.InstallProperties.DataCollectionService.UserName);

                DatabaseServerToolTip.SetToolTip(currentUserRadio, "User running installer must have DB Owner for Upgrades or DB Creator for fresh Install on the Selrifen SQL Server.");
                DatabaseServerToolTip.SetToolTip(pelroRixUserRadio, $"Run DB connections as Services User. This requires logon as user on the current machine for {serviceCredential}.");
                // The "&" before "v" keeps the Alt+V mnemonic on the radio label.
                this.pelroRixUserRadio.Text = $@"Selrifen Ser&vice User: {serviceCredential}";

                // The comparison ignores case. When the installer already runs as the service
                // account, both choices would connect as the same identity, so both radios are
                // hidden.
                var isCurrentUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name.ToLower() == serviceCredential.ToLower();
                pelroRixUserRadio.Visible = currentUserRadio.Visible = !isCurrentUser;
            }
        }

        #endregion Initialization

        #region Form Events

        /// <summary>
        /// While a test is running the button reads "&amp;CANCEL" and only cancels the awaited
        /// test. The page stays put, and the test's own completion restores the controls.
        /// </summary>
        private void backButton_Click(object sender, EventArgs e)
        {
            if (this.picBusy.Visible)
            {
                DbTestCancellationTokenSource.Cancel();
                return;
            }

            // clean up - if installer created a DB before, remove it
            if (installerForm.InstallProperties.DatabaseProperties.CreatedDatabase)
            {
                // The flag is cleared only when the drop reports success; the error text is not
                // shown. The stored connection settings are used, so the database created earlier
                // is the one targeted.
                if (DropCreatedDatabase(installerForm.InstallProperties.DatabaseProperties, out var errorMessage))
                {
                    installerForm.InstallProperties.DatabaseProperties.CreatedDatabase = false;
                }
            }

            this.Hide();
            installerForm.BackOnDatabaseView();
        }

        /// <summary>
        /// Integrated or not is decided by DbAuthTypeHelper for the value currently selected in the
        /// combo.
        /// </summary>
        private bool IsIntegratedDbAuth()
        {
            return DbAuthTypeHelper.IsIntegratedDbAuth((AuthenticationType)DbAuthCombo.SelectedValue);
        }

        /// <summary>
        /// Chooses which service account's credentials go into the connection test. Both accounts
        /// are checked only for a combined install with integrated authentication and separate
        /// credentials per service.
        /// </summary>
        private async void nextButton_Click(object sender, EventArgs e)
        {
            if (IsInputValid())
            {
                if (installerForm.InstallProperties.InstallOption == InstallOption.Both && IsIntegratedDbAuth() && !installerForm.InstallProperties.UseSameCredential)
                {
                    // check data collection first, then app server
                    deferNavigation = true;
                    // The first check only verifies the data collection account. With
                    // deferNavigation set, a success returns true without leaving the page, and
                    // the second check then performs the navigation.
                    var dataCollectionChecked = await CheckDatabaseSettings(installerForm.InstallProperties.DataCollectionService);
                    deferNavigation = false;
                    if (dataCollectionChecked)
                    {
                        await CheckDatabaseSettings(installerForm.InstallProperties.AppServerService);
                    }
                }
                else
                {
                    // For a single-service install, or when both services share credentials, only
                    // one account is tested: the app server account for AppServerOnly, otherwise
                    // the data collection account.
                    if (installerForm.InstallProperties.InstallOption == InstallOption.AppServerOnly)
                    {
                        _ = await CheckDatabaseSettings(installerForm.InstallProperties.AppServerService);
                    }
                    else
                    {
                        _ = await CheckDatabaseSettings(installerForm.InstallProperties.DataCollectionService);
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in order and the first failure wins. Missing DatabaseProperties is shown as
        /// an error; blank server or database names and a name with a space, such as "my db", are
        /// shown as warnings. The instance name may be blank.
        /// </summary>
        private bool IsInputValid()
        {
            var message = string.Empty;
            var isError = false;
            var isGoToNextView = true;

            if (installerForm.InstallProperties.DatabaseProperties == null)
            {
                message = "Null databaseInstallProperties";
                isError = true;
                isGoToNextView = false;
            }
            else if (!IsValidText(serverNameText.Text))
            {
                message = "Please provide valid SQL server";
                isGoToNextView = false;
            }
            else if (!IsValidText(databaseNameText.Text))
            {
                message = "Please provide valid database name";
                isGoToNextView = false;
            }
            else if (databaseNameText.Text.IndexOf(' ') >= 0)
            {
                message = "Please remove embedded space in database name";
                isGoToNextView = false;
            }

            if (!isGoToNextView)
            {
                if (isError)
                {
                    installerForm.ShowError(message);
                }
                else
                {
                    installerForm.ShowWarning(message, false);
                }
            }

            return isGoToNextView;
        }

        /// <summary>
        /// Runs the async connection test with the controls locked, then does the synchronous
        /// database checks. It returns true only when both pass. On success it navigates unless
        /// deferNavigation is set.
        /// </summary>
        private async Task<bool> CheckDatabaseSettings(ServiceAccountInstallProperties serviceAccountInstallProperties)
        {
            var authenticationType = (AuthenticationType)DbAuthCombo.SelectedValue;
            var accountType = pelroRixUserRadio.Checked ? AccountType.ServiceAccount : AccountType.CurrentAccount;

            // A new token source for each test. backButton_Click cancels through this field while
            // picBusy is visible.
            DbTestCancellationTokenSource = new CancellationTokenSource();
            EnableTaskRunningMode(true);
            var isIntegrated = IsIntegratedDbAuth();
            var (success, message) = await DbHelper.TestSqlConnectionAsync(authenticationType, accountType,
                                                     (serverNameText.Text + (string.IsNullOrWhiteSpace(instanceNameText.Text) ? string.Empty : "\\" + instanceNameText.Text)),
                                                     isIntegrated ? (string.IsNullOrWhiteSpace(serviceAccountInstallProperties.DomainName) ? string.Empty : serviceAccountInstallProperties.DomainName + "\\") + serviceAccountInstallProperties.UserName : this.userNameText.Text,
                                                     isIntegrated ? serviceAccountInstallProperties.Password : this.passwordText.Text, DbTestCancellationTokenSource.Token);
            // The source is disposed and cleared before the controls are re-enabled, so a later
            // Back click cannot reach a disposed source.
            DbTestCancellationTokenSource.Dispose();
            DbTestCancellationTokenSource = null;
            EnableTaskRunningMode(false);

            if (!success)
            {
                // A failed test with a blank message returns false without showing anything.
                if (!string.IsNullOrWhiteSpace(message))
                {
                    installerForm.ShowError(message);
                }

                return false;
            }

            // Both the service account credentials and the SQL text box credentials are passed;
            // ProcessDatabaseSettings saves them all.
            if (ProcessDatabaseSettings(authenticationType, accountType, serverNameText.Text, instanceNameText.Text, databaseNameText.Text,
                                        serviceAccountInstallProperties.DomainName, serviceAccountInstallProperties.UserName, serviceAccountInstallProperties.Password,
                                        userNameText.Text, passwordText.Text, installerForm.InstallProperties.DatabaseProperties, out var errorMessage, out var isError))
            {
                if (!deferNavigation)
                {
                    ClickNextButton();
                }
                return true;
            }
            else
            {
                // isError picks the dialog: true for an error, false for a warning such as a
                // database not found.
                if (isError)
                {
                    installerForm.ShowError(errorMessage);
                }
                else
                {
                    installerForm.ShowWarning(errorMessage, false);
                }
            }

            return false;
        }

        /// <summary>
        /// Hides this page before the host form shows the next view.
        /// </summary>
        private void ClickNextButton()
        {
            this.Hide();
            installerForm.NextOnDatabaseView();
        }

        /// <summary>
        /// Moves on without any database check; the constructor hides this button.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Testing only - no DB check
            ClickNextButton();
        }

        /// <summary>
        /// True for any text with at least one non-whitespace character.
        /// </summary>
        private bool IsValidText(string textToValidate)
        {
            var result = false;

            if (!string.IsNullOrWhiteSpace(textToValidate))
            {
                result = true;
            }

            return result;
        }

        private void DisposeDbConnection()
        {
            if (this.masterDb != null)
            {
                this.masterDb.Dispose();
                this.masterDb = null;
            }

            if (this.selrifenDb != null)
            {
                this.selrifenDb.Dispose();
                this.selrifenDb = null;
            }
        }

        /// <summary>
        /// True only when the stored server, instance and database all match the given values,
        /// ignoring case, and the server and database names are not blank.
        /// </summary>
        private bool IsSameDatabase(DatabaseInstallProperties databaseInstallProperties, string sqlServer, string sqlInstance, string dbName)
        {
            if (databaseInstallProperties != null && 
                !string.IsNullOrWhiteSpace(sqlServer) && 
                !string.IsNullOrWhiteSpace(dbName) &&
                string.Compare(databaseInstallProperties.SqlServerName, sqlServer, true) == 0 &&
                string.Compare(databaseInstallProperties.SqlInstance, sqlInstance, true) == 0 &&
                string.Compare(databaseInstallProperties.DatabaseName, dbName, true) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Connects to "master" with the settings saved in the properties, not the ones currently
        /// typed, and drops the saved database if it exists. If the database is already gone, the
        /// result is false, so callers keep CreatedDatabase set.
        /// </summary>
        private bool DropCreatedDatabase(DatabaseInstallProperties databaseInstallProperties, out string errorMessage)
        {
            errorMessage = null;
            var isSuccess = false;

            if (databaseInstallProperties == null)
            {
                errorMessage = "Null databaseInstallProperties";
                return false;
            }

            var connection = DatabaseConnectionSettings.GetInstance(databaseInstallProperties.DbAuthentication, databaseInstallProperties.DbAccountType, databaseInstallProperties.SqlServerName,
                                                                    databaseInstallProperties.SqlInstance, "master", databaseInstallProperties.ServiceAccount.DomainName,
                                                                    databaseInstallProperties.ServiceAccount.UserName, databaseInstallProperties.ServiceAccount.Password,
                                                                    databaseInstallProperties.SqlUserName, databaseInstallProperties.SqlPassword);
            if (connection == null)
            {
                errorMessage = "Please invalid database connection settings";
                return false;
            }

            // On a null helper, errorMessage comes from GetInstance.
            var masterDb = DbHelper.GetInstance(connection, false, out errorMessage);
            if (masterDb == null)
            {
                return false;
            }

            if (masterDb.IsDbExisted(databaseInstallProperties.DatabaseName, out errorMessage))
            {
                isSuccess = masterDb.DropDatabase(databaseInstallProperties.DatabaseName, out errorMessage);
            }

            // The temporary master connection is disposed here and is separate from the masterDb
            // field.
            masterDb.Dispose();
            masterDb = null;

            return isSuccess;
        }

        /// <summary>
        /// Copies the checked settings into the shared properties, keeping each password both as
        /// typed and encrypted. It returns false only for null properties.
        /// </summary>
        private bool UpdateDatabaseInstallProperties(DatabaseInstallProperties databaseInstallProperties, AuthenticationType authenticationType, AccountType accountType,
                                                     string sqlServer, string sqlInstance, string databaseName, string domainName, string domainUser, string domainPassword,
                                                     string sqlUser, string sqlPassword, out string errorMessage)
        {
            errorMessage = null;

            if (databaseInstallProperties == null)
            {
                errorMessage = "Null databaseInstallProperties";
                return false;
            }

            databaseInstallProperties.IsWindowAuth = DbAuthTypeHelper.IsIntegratedDbAuth(authenticationType);
            databaseInstallProperties.DbAuthentication = authenticationType;
            databaseInstallProperties.DbAccountType = accountType;

            databaseInstallProperties.ServiceAccount.DomainName = domainName;
            databaseInstallProperties.ServiceAccount.UserName = domainUser;
            databaseInstallProperties.ServiceAccount.Password = domainPassword;
            databaseInstallProperties.ServiceAccount.EncryptedPassword = CustomActionHelper.Encrypt(domainPassword);

            databaseInstallProperties.SqlServerName = sqlServer;
            databaseInstallProperties.SqlInstance = sqlInstance;
            databaseInstallProperties.DatabaseName = databaseName;
            databaseInstallProperties.SqlUserName = sqlUser;
            databaseInstallProperties.SqlPassword = sqlPassword;
            databaseInstallProperties.EncryptedSqlPassword = CustomActionHelper.Encrypt(sqlPassword);

            return true;
        }

        /// <summary>
        /// Each failure returns false with errorMessage set. isError true means an error dialog,
        /// false means a warning. The steps run in order: connect to master, drop a stale created
        /// database, check the master schema, ensure the database exists, then check version rules
        /// and save.
        /// </summary>
        private bool ProcessDatabaseSettings(AuthenticationType authenticationType, AccountType accountType,
                                             string sqlServer, string sqlInstance, string databaseName, string domainName, string domainUser, string domainPassword,
                                             string sqlUser, string sqlPassword, DatabaseInstallProperties databaseInstallProperties, out string errorMessage, out bool isError)
        {
            isError = false;

            var connection = DatabaseConnectionSettings.GetInstance(authenticationType, accountType, sqlServer, sqlInstance, "master", domainName,
                                                                    domainUser, domainPassword, sqlUser, sqlPassword);
            if (connection == null)
            {
                errorMessage = "Please provide valid central database settings";
                return false;
            }

            // errorMessage is set by GetInstance here, and the failure is reported as an error.
            masterDb = DbHelper.GetInstance(connection, false, out errorMessage);
            if (this.masterDb == null)
            {
                isError = true;
                return false;
            }

            // if a database was created before and the user changed it, drop it
            if (installerForm.InstallProperties.DatabaseProperties.CreatedDatabase)
            {
                if (!IsSameDatabase(databaseInstallProperties, sqlServer, sqlInstance, databaseName))
                {
                    if (DropCreatedDatabase(databaseInstallProperties, out errorMessage))
                    {
                        databaseInstallProperties.CreatedDatabase = false;
                    }
                }
            }

            if (!this.masterDb.IsValidDbSchema(out errorMessage))
            {
                isError = true;
                return false;
            }

            // Auto-create applies only to installs that include the data collector. An
            // AppServerOnly install never creates the database and ends at the "not found" warning
            // below.
            var isDbExisted = this.masterDb.IsDbExisted(databaseName, out errorMessage);
            // check if we want to auto create a database
            if (!isDbExisted)
            {
                // auto create only if we are doing complete install
                if (installerForm.InstallProperties.InstallOption == InstallOption.Both ||
                    installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly)
                {
                    // auto create
                    if (this.masterDb.CreateDatabase(databaseName, out errorMessage))
                    {
                        isDbExisted = true;
                        databaseInstallProperties.CreatedDatabase = true;
                    }
                    else
                    {
                        databaseInstallProperties.CreatedDatabase = false;
                        // Wraps the helper's message with the database name, for example "Unable
                        // create new database:'Db1'. Message:...".
                        errorMessage = $"Unable create new database:\'{databaseName}\'. Message:{errorMessage}";
                        isError = true;
                        return false;
                    }
                }
            }

            if (!isDbExisted)
            {
                errorMessage = $"{databaseName} database not found";
                isError = false;
                return false;
            }

            // The caller passes this same properties object, so a database created just above also
            // takes this branch. The settings are saved and the version and schema checks that
            // follow are skipped.
            if (installerForm.InstallProperties.DatabaseProperties.CreatedDatabase)
            {
                if (!UpdateDatabaseInstallProperties(installerForm.InstallProperties.DatabaseProperties, authenticationType, accountType,
                                                     sqlServer, sqlInstance, databaseName, domainName, domainUser, domainPassword, sqlUser, sqlPassword,
                                                     out errorMessage))
                {
                    isError = true;
                    return false;
                }

                return true;
            }

            isError = false;
            // Second connection, this time to the target database itself, to read its version and
            // schema.
            connection = DatabaseConnectionSettings.GetInstance(authenticationType, accountType, sqlServer, sqlInstance, databaseName, domainName,
                                                                domainUser, domainPassword, sqlUser, sqlPassword);
            if (connection == null)
            {
                errorMessage = "Please provide valid database settings";
                return false;
            }

            selrifenDb = DbHelper.GetInstance(connection, false, out errorMessage);
            if (this.selrifenDb == null)
            {
                return false;
            }

            // default is replaced by GetDbVersion when it succeeds; when it fails, the method
            // returns before the value is used.
            DbVersion dbVersion = default;
            if (!this.selrifenDb.GetDbVersion(out dbVersion, out errorMessage))
            {
                isError = true;
                return false;
            }

            // Data collector installs check schema mods, DCS version status and the primary or
            // secondary role. App server only installs require the version status to be exactly
            // "same".
            if (installerForm.InstallProperties.InstallOption == InstallOption.Both ||
            installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly)
            {
                if (!this.selrifenDb.IsValidSchemaMods(out errorMessage))
                {
                    isError = true;
                    return false;
                }

                var versionStatus = CustomActions.GetVersionStatus(dbVersion, TypeOfInstallation.DCS);
                // "same" passes and "newer" and "oldernotok" fail. Any other status falls through
                // to the role check.
                switch (versionStatus)
                {
                    case DbVersionStatus.same:
                        break;
                    case DbVersionStatus.newer:
                        errorMessage = string.Format("A newer version is already installed");
                        isError = true;
                        return false;
                    case DbVersionStatus.oldernotok:
                        errorMessage = string.Format("Installed version is not supported");
                        isError = true;
                        return false;
                }   

                // The registered master DCS host name decides the role. An empty value, or one
                // equal to this machine's fully qualified host name compared without case, makes
                // this install the primary.
                string dcsServer = null;
                if (!this.selrifenDb.GetMasterDcs(out dcsServer, out errorMessage))
                {
                    isError = true;
                    return false;
                }

                var goToFinish = false;
                
                if (string.IsNullOrWhiteSpace(dcsServer))
                {
                    // primary dcs
                    goToFinish = true;
                }
                else
                {
                    if (string.Compare(dcsServer, Utilities.GetFqHostName(), true) == 0)
                    {
                        // primary dcs
                        goToFinish = true;
                    }
                }

                if (!goToFinish)
                {
                    // secondary dcs
                    // ensure we install the latest 
                    if (dbVersion.Major != SupportedDbVersions.Latest.Major ||
                        dbVersion.Minor != SupportedDbVersions.Latest.Minor ||
                        dbVersion.MinorMinor != SupportedDbVersions.Latest.MinorMinor)
                    {
                        errorMessage = string.Format("Secondary DCS version does not match installed version");
                        isError = true;
                        return false;
                    }
                }
            }
            else
            {
                var dbVersionStatus = CustomActions.GetVersionStatus(dbVersion, TypeOfInstallation.AppServ);
                if (dbVersionStatus != DbVersionStatus.same)
                {
                    errorMessage = string.Format("Application Server version does not match installed version");
                    isError = true;
                    return false;
                }
            }

            if (!UpdateDatabaseInstallProperties(installerForm.InstallProperties.DatabaseProperties, authenticationType, accountType,
                                                 sqlServer, sqlInstance, databaseName, domainName, domainUser, domainPassword, sqlUser, sqlPassword,
                                                 out errorMessage))
            {
                isError = true;
                return false;
            }

            // Clears messages left over from the earlier checks, so a true result comes with a
            // null errorMessage.
            isError = false;
            errorMessage = null;

            return true;
        }

        /// <summary>
        /// Windows Authentication is not in the reduced list, so that choice is mapped to SQL
        /// Server Authentication. Azure AD Password keeps its selection.
        /// </summary>
        private void RemoveIntegratedAuthFromCombo(DatabaseInstallProperties dbProperties)
        {
            var currentSelectedValue = (AuthenticationType)DbAuthCombo.SelectedValue;
            if (currentSelectedValue == AuthenticationType.WindowsAuth)
            {
                currentSelectedValue = AuthenticationType.SqlServerAuth;
            }

            // SelectedValue is set again after the rebind because changing DataSource changes the
            // selection.
            DbAuthCombo.DataSource = ConnectionSelectionsWithUserPassword;
            DbAuthCombo.SelectedValue = currentSelectedValue;

            this.reducedDbAuth = true;
        }

        /// <summary>
        /// Rebinds the full list without restoring the previous choice. The selection is then
        /// whatever the rebind leaves, and EnableDisableUIBasedOnAuthenticationType replaces a null
        /// selection.
        /// </summary>
        private void AddIntegratedAuthToCombo()
        {
            DbAuthCombo.DataSource = AllConnectionSelections;

            this.reducedDbAuth = false;
        }

        /// <summary>
        /// True for the two methods that take a user name and password, SQL Server Authentication
        /// and Azure AD Password.
        /// </summary>
        private bool IsUserPasswordNeeded(DatabaseInstallProperties dbProperties)
        {
            var dbAuthentication = dbProperties.DbAuthentication;

            switch (dbAuthentication)
            {
                case AuthenticationType.SqlServerAuth:
                case AuthenticationType.AzureActiveDirectoryPassword:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the controls from the saved DatabaseProperties, for example when the page is shown
        /// again. Setting the combo value can raise SelectedIndexChanged and so refresh which
        /// controls are enabled.
        /// </summary>
        public void InitializeUserInput()
        {
           DbAuthCombo.SelectedValue = installerForm.InstallProperties.DatabaseProperties.DbAuthentication;

            currentUserRadio.Checked = installerForm.InstallProperties.DatabaseProperties.DbAccountType == AccountType.CurrentAccount;
            pelroRixUserRadio.Checked = installerForm.InstallProperties.DatabaseProperties.DbAccountType == AccountType.ServiceAccount;

            serverNameText.Text = installerForm.InstallProperties.DatabaseProperties.SqlServerName;
            instanceNameText.Text = installerForm.InstallProperties.DatabaseProperties.SqlInstance;
            databaseNameText.Text = installerForm.InstallProperties.DatabaseProperties.DatabaseName;

            userNameText.Text = installerForm.InstallProperties.DatabaseProperties.SqlUserName;
            passwordText.Text = installerForm.InstallProperties.DatabaseProperties.SqlPassword;
        }

        /// <summary>
        /// Picks the authentication list from the service account choices, then refreshes the
        /// enabled controls and shows the page.
        /// </summary>
        public void ShowDatabaseServerView()
        {
            bool hasServiceCredentials;
            switch(installerForm.InstallProperties.InstallOption)
            {
                case InstallOption.DataCollectorOnly:

                    hasServiceCredentials = installerForm.InstallProperties.DataCollectionService.DomainAccountSelected;
                    break;

                case InstallOption.AppServerOnly:

                    hasServiceCredentials = installerForm.InstallProperties.AppServerService.DomainAccountSelected;
                    break;

                // A combined install, and any unlisted option, needs domain accounts for both
                // services before Windows Authentication is offered.
                case InstallOption.Both:
                default:

                    hasServiceCredentials = installerForm.InstallProperties.DataCollectionService.DomainAccountSelected &&
                        installerForm.InstallProperties.AppServerService.DomainAccountSelected;
                    break;
            }


            if (!hasServiceCredentials)
            {
                RemoveIntegratedAuthFromCombo(installerForm.InstallProperties.DatabaseProperties);
            }
            else if (reducedDbAuth)
            {
                AddIntegratedAuthToCombo();
            }

            this.serverNameText.Focus();
            EnableDisableUIBasedOnAuthenticationType();
            this.Show();
        }

        #endregion Form Events

        #region MouseOver & MouseOut Events

        /// <summary>
        /// The hover handlers pass the button to FormHelper; Back restores the blank image on
        /// leave, while Next uses the helper's default.
        /// </summary>
        private void backButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(backButton);
        }

        private void backButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(this.backButton, Resources.SelrifenBlank);
        }

        private void nextButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(nextButton);
        }

        private void nextButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(this.nextButton);
        }

        #endregion MouseOver & MouseOut Events

        #region Mouse Move and Close Events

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
        /// Mouse events on the logo and on the page background are forwarded to the host form,
        /// which handles them as if they happened on itself.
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

        private void DatabaseServer_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        private void DatabaseServer_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        private void DatabaseServer_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }

        #endregion Mouse Move and Close Events

        #region UI Event

        private void DbAuthCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableDisableUIBasedOnAuthenticationType();
        }

        /// <summary>
        /// A null selection, which can occur while the DataSource is being swapped, is replaced
        /// with SQL Server Authentication before the cast. The SQL credential boxes follow
        /// non-integrated authentication. The account radios are enabled only for Windows
        /// Authentication, because only that method lets the user pick the identity.
        /// </summary>
        private void EnableDisableUIBasedOnAuthenticationType()
        {
            if (DbAuthCombo?.SelectedValue == null)
            {
                DbAuthCombo.SelectedValue = AuthenticationType.SqlServerAuth;
            }

            var dbAuthentication = (AuthenticationType)DbAuthCombo.SelectedValue;

            EnableDisableSqlUser(!DbAuthTypeHelper.IsIntegratedDbAuth(dbAuthentication));
            EnableDisableServiceAndCurrentUser(dbAuthentication == AuthenticationType.WindowsAuth);
        }

        /// <summary>
        /// Must be called with true before false, since the true branch creates the snapshot that
        /// the false branch reads. Only direct child TextBox, ComboBox, RadioButton and Button
        /// controls are locked. Back is skipped so it can act as Cancel.
        /// </summary>
        private void EnableTaskRunningMode(bool taskRunning)
        {
            picBusy.Visible = taskRunning;

            if (taskRunning)
            {
                ControlsEnabledState = new Dictionary<string, bool>();

                foreach(Control control in this.Controls)
                {
                    if (control.Name != backButton.Name)
                    {
                        // Each control's own Enabled value is recorded, so controls that were
                        // already disabled, such as the SQL boxes under Windows Authentication,
                        // stay disabled after the test.
                        if (control is TextBox || control is ComboBox || control is RadioButton || control is Button)
                        {
                            ControlsEnabledState.Add(control.Name, control.Enabled);
                            control.Enabled = false;
                        }
                    }
                }

                backButton.Text = "&CANCEL";
            }
            else
            {
                foreach (Control control in this.Controls)
                {
                    if (ControlsEnabledState.ContainsKey(control.Name))
                    {
                        control.Enabled = ControlsEnabledState[control.Name];
                    }
                }

                backButton.Text = "&BACK";
            }
        }

        #endregion UI Event

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer components container, which owns the tooltip, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, with tab order following the visual order. The current-user radio is
        /// checked by default and its label includes the Windows identity running the installer.
        /// The busy image starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.localAccoutLabel = new Label();
            this.serverNameLabel = new Label();
            this.instanceNameLabel = new Label();
            this.databaseNameLabel = new Label();
            this.serverNameText = new TextBox();
            this.instanceNameText = new TextBox();
            this.databaseNameText = new TextBox();
            this.databaseAuthLabel = new Label();
            this.userNameText = new TextBox();
            this.passwordText = new TextBox();
            this.userNameLabel = new Label();
            this.passwordLabel = new Label();
            this.backButton = new Button();
            this.nextButton = new Button();
            this.logoPicture = new PictureBox();
            this.dataSeverLabel = new Label();
            this.button1 = new Button();
            this.closePicture = new PictureBox();
            this.minPicture = new PictureBox();
            this.restOfDataServerLabel = new Label();
            this.DbAuthCombo = new ComboBox();
            this.pelroRixUserRadio = new RadioButton();
            this.currentUserRadio = new RadioButton();
            this.DatabaseServerToolTip = new ToolTip(this.components);
            this.picBusy = new PictureBox();
            ((ISupportInitialize)(this.logoPicture)).BeginInit();
            ((ISupportInitialize)(this.closePicture)).BeginInit();
            ((ISupportInitialize)(this.minPicture)).BeginInit();
            ((ISupportInitialize)(this.picBusy)).BeginInit();
            this.SuspendLayout();
            // 
            // localAccoutLabel
            // 
            this.localAccoutLabel.AutoSize = true;
            this.localAccoutLabel.Font = new Font("Barlow Medium", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.localAccoutLabel.Location = new Point(46, 105);
            this.localAccoutLabel.Margin = new Padding(0);
            this.localAccoutLabel.Name = "localAccoutLabel";
            this.localAccoutLabel.Size = new Size(176, 19);
            this.localAccoutLabel.TabIndex = 1;
            this.localAccoutLabel.Text = "&Local System Account";
            // 
            // serverNameLabel
            // 
            this.serverNameLabel.AutoSize = true;
            this.serverNameLabel.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.serverNameLabel.Location = new Point(83, 134);
            this.serverNameLabel.Margin = new Padding(4, 0, 4, 0);
            this.serverNameLabel.Name = "serverNameLabel";
            this.serverNameLabel.Size = new Size(127, 19);
            this.serverNameLabel.TabIndex = 2;
            this.serverNameLabel.Text = "SQL &Server Name:";
            // 
            // instanceNameLabel
            // 
            this.instanceNameLabel.AutoSize = true;
            this.instanceNameLabel.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.instanceNameLabel.Location = new Point(92, 165);
            this.instanceNameLabel.Margin = new Padding(4, 0, 4, 0);
            this.instanceNameLabel.Name = "instanceNameLabel";
            this.instanceNameLabel.Size = new Size(117, 19);
            this.instanceNameLabel.TabIndex = 4;
            this.instanceNameLabel.Text = "  &Instance Name:";
            // 
            // databaseNameLabel
            // 
            this.databaseNameLabel.AutoSize = true;
            this.databaseNameLabel.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.databaseNameLabel.Location = new Point(86, 199);
            this.databaseNameLabel.Margin = new Padding(4, 0, 4, 0);
            this.databaseNameLabel.Name = "databaseNameLabel";
            this.databaseNameLabel.Size = new Size(122, 19);
            this.databaseNameLabel.TabIndex = 6;
            this.databaseNameLabel.Text = "  &Database Name:";
            // 
            // serverNameText
            // 
            this.serverNameText.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.serverNameText.Location = new Point(214, 132);
            this.serverNameText.Margin = new Padding(4);
            this.serverNameText.Name = "serverNameText";
            this.serverNameText.Size = new Size(266, 25);
            this.serverNameText.TabIndex = 3;
            // 
            // instanceNameText
            // 
            this.instanceNameText.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.instanceNameText.Location = new Point(214, 165);
            this.instanceNameText.Margin = new Padding(4);
            this.instanceNameText.Name = "instanceNameText";
            this.instanceNameText.Size = new Size(266, 25);
            this.instanceNameText.TabIndex = 5;
            // 
            // databaseNameText
            // 
            this.databaseNameText.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.databaseNameText.Location = new Point(214, 199);
            this.databaseNameText.Margin = new Padding(4);
            this.databaseNameText.Name = "databaseNameText";
            this.databaseNameText.Size = new Size(266, 25);
            this.databaseNameText.TabIndex = 7;
            // 
            // databaseAuthLabel
            // 
            this.databaseAuthLabel.AutoSize = true;
            this.databaseAuthLabel.Font = new Font("Barlow Medium", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.databaseAuthLabel.Location = new Point(46, 245);
            this.databaseAuthLabel.Margin = new Padding(4, 0, 4, 0);
            this.databaseAuthLabel.Name = "databaseAuthLabel";
            this.databaseAuthLabel.Size = new Size(255, 19);
            this.databaseAuthLabel.TabIndex = 8;
            this.databaseAuthLabel.Text = "Database &Authentication Method";
            // 
            // userNameText
            // 
            this.userNameText.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.userNameText.Location = new Point(214, 312);
            this.userNameText.Margin = new Padding(4);
            this.userNameText.Name = "userNameText";
            this.userNameText.Size = new Size(266, 25);
            this.userNameText.TabIndex = 11;
            // 
            // passwordText
            // 
            this.passwordText.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.passwordText.Location = new Point(214, 345);
            this.passwordText.Margin = new Padding(4);
            this.passwordText.Name = "passwordText";
            this.passwordText.PasswordChar = '*';
            this.passwordText.Size = new Size(266, 25);
            this.passwordText.TabIndex = 13;
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Font = new Font("Barlow", 9.749999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.userNameLabel.Location = new Point(126, 313);
            this.userNameLabel.Margin = new Padding(4, 0, 4, 0);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new Size(75, 17);
            this.userNameLabel.TabIndex = 10;
            this.userNameLabel.Text = "&User Name:";
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.passwordLabel.Location = new Point(125, 345);
            this.passwordLabel.Margin = new Padding(4, 0, 4, 0);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new Size(77, 19);
            this.passwordLabel.TabIndex = 12;
            this.passwordLabel.Text = "&Password:";
            // 
            // backButton
            // 
            this.backButton.FlatAppearance.BorderColor = Color.White;
            this.backButton.FlatAppearance.BorderSize = 0;
            this.backButton.FlatAppearance.MouseDownBackColor = Color.White;
            this.backButton.FlatAppearance.MouseOverBackColor = Color.White;
            this.backButton.FlatStyle = FlatStyle.Flat;
            this.backButton.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.backButton.Image = Resources.SelrifenBlank;
            this.backButton.Location = new Point(275, 464);
            this.backButton.Margin = new Padding(0);
            this.backButton.Name = "backButton";
            this.backButton.Size = new Size(115, 36);
            this.backButton.TabIndex = 19;
            this.backButton.Text = "&BACK";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new EventHandler(this.backButton_Click);
            this.backButton.MouseEnter += new EventHandler(this.backButton_MouseEnter);
            this.backButton.MouseLeave += new EventHandler(this.backButton_MouseLeave);
            // 
            // nextButton
            // 
            this.nextButton.FlatAppearance.BorderColor = Color.White;
            this.nextButton.FlatAppearance.BorderSize = 0;
            this.nextButton.FlatAppearance.MouseDownBackColor = Color.White;
            this.nextButton.FlatAppearance.MouseOverBackColor = Color.White;
            this.nextButton.FlatStyle = FlatStyle.Flat;
            this.nextButton.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.nextButton.Image = Resources.SelrifenYellow;
            this.nextButton.Location = new Point(406, 464);
            this.nextButton.Margin = new Padding(0);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new Size(115, 36);
            this.nextButton.TabIndex = 21;
            this.nextButton.Text = "&NEXT";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new EventHandler(this.nextButton_Click);
            this.nextButton.MouseEnter += new EventHandler(this.nextButton_MouseEnter);
            this.nextButton.MouseLeave += new EventHandler(this.nextButton_MouseLeave);
            // 
            // logoPicture
            // 
            this.logoPicture.BackColor = Color.White;
            this.logoPicture.Image = Resources.SelrifenLogo;
            this.logoPicture.Location = new Point(0, 11);
            this.logoPicture.Margin = new Padding(0);
            this.logoPicture.Name = "logoPicture";
            this.logoPicture.Size = new Size(178, 40);
            this.logoPicture.TabIndex = 15;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new MouseEventHandler(this.logoPicture_MouseUp);
            // 
            // dataSeverLabel
            // 
            this.dataSeverLabel.AutoSize = true;
            this.dataSeverLabel.Font = new Font("Barlow Medium", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.dataSeverLabel.Location = new Point(12, 74);
            this.dataSeverLabel.Margin = new Padding(4, 0, 4, 0);
            this.dataSeverLabel.Name = "dataSeverLabel";
            this.dataSeverLabel.Size = new Size(140, 20);
            this.dataSeverLabel.TabIndex = 0;
            this.dataSeverLabel.Text = "Database Server";
            // 
            // button1
            // 
            this.button1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = Color.Red;
            this.button1.Location = new Point(32, 465);
            this.button1.Margin = new Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new Size(238, 35);
            this.button1.TabIndex = 22;
            this.button1.Text = "Testing only. Bypass DB Check";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // closePicture
            // 
            this.closePicture.Image = Resources.CloseIcon;
            this.closePicture.Location = new Point(508, 20);
            this.closePicture.Margin = new Padding(4);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new Size(15, 15);
            this.closePicture.TabIndex = 26;
            this.closePicture.TabStop = false;
            this.closePicture.Click += new EventHandler(this.closePicture_Click);
            // 
            // minPicture
            // 
            this.minPicture.Image = Resources.Minimized;
            this.minPicture.Location = new Point(475, 20);
            this.minPicture.Margin = new Padding(4);
            this.minPicture.Name = "minPicture";
            this.minPicture.Size = new Size(15, 15);
            this.minPicture.TabIndex = 24;
            this.minPicture.TabStop = false;
            this.minPicture.Click += new EventHandler(this.minPicture_Click);
            // 
            // restOfDataServerLabel
            // 
            this.restOfDataServerLabel.AutoSize = true;
            this.restOfDataServerLabel.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.restOfDataServerLabel.Location = new Point(146, 75);
            this.restOfDataServerLabel.Margin = new Padding(4, 0, 4, 0);
            this.restOfDataServerLabel.Name = "restOfDataServerLabel";
            this.restOfDataServerLabel.Size = new Size(357, 19);
            this.restOfDataServerLabel.TabIndex = 27;
            this.restOfDataServerLabel.Text = "- Select a database server and authentication method.";
            // 
            // DbAuthCombo
            // 
            this.DbAuthCombo.DropDownHeight = 150;
            this.DbAuthCombo.Font = new Font("Barlow", 11.25F);
            this.DbAuthCombo.ForeColor = SystemColors.ControlText;
            this.DbAuthCombo.FormattingEnabled = true;
            this.DbAuthCombo.IntegralHeight = false;
            this.DbAuthCombo.Location = new Point(214, 276);
            this.DbAuthCombo.Name = "DbAuthCombo";
            this.DbAuthCombo.Size = new Size(266, 27);
            this.DbAuthCombo.TabIndex = 9;
            this.DbAuthCombo.SelectedIndexChanged += new EventHandler(this.DbAuthCombo_SelectedIndexChanged);
            // 
            // pelroRixUserRadio
            // 
            this.pelroRixUserRadio.AutoSize = true;
            this.pelroRixUserRadio.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.pelroRixUserRadio.Location = new Point(129, 429);
            this.pelroRixUserRadio.Name = "pelroRixUserRadio";
            this.pelroRixUserRadio.Size = new Size(161, 23);
            this.pelroRixUserRadio.TabIndex = 17;
            this.pelroRixUserRadio.Text = "Selrifen Ser&vice User";
            this.pelroRixUserRadio.UseVisualStyleBackColor = true;
            // 
            // currentUserRadio
            // 
            this.currentUserRadio.AutoSize = true;
            this.currentUserRadio.Checked = true;
            this.currentUserRadio.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.currentUserRadio.Location = new Point(129, 402);
            this.currentUserRadio.Name = "currentUserRadio";
            this.currentUserRadio.Size = new Size(212, 23);
            this.currentUserRadio.TabIndex = 15;
            this.currentUserRadio.TabStop = true;
            this.currentUserRadio.Text = "&Current User: " + System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            this.currentUserRadio.UseVisualStyleBackColor = true;
            // 
            // picBusy
            // 
            this.picBusy.Image = Resources.loadingWithWhiteBG;
            this.picBusy.Location = new Point(50, 300);
            this.picBusy.Name = "picBusy";
            this.picBusy.Size = new Size(38, 37);
            this.picBusy.TabIndex = 28;
            this.picBusy.TabStop = false;
            this.picBusy.Visible = false;
            // 
            // DatabaseServer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Controls.Add(this.picBusy);
            this.Controls.Add(this.pelroRixUserRadio);
            this.Controls.Add(this.currentUserRadio);
            this.Controls.Add(this.DbAuthCombo);
            this.Controls.Add(this.restOfDataServerLabel);
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataSeverLabel);
            this.Controls.Add(this.logoPicture);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.passwordText);
            this.Controls.Add(this.userNameText);
            this.Controls.Add(this.databaseAuthLabel);
            this.Controls.Add(this.databaseNameText);
            this.Controls.Add(this.instanceNameText);
            this.Controls.Add(this.serverNameText);
            this.Controls.Add(this.databaseNameLabel);
            this.Controls.Add(this.instanceNameLabel);
            this.Controls.Add(this.serverNameLabel);
            this.Controls.Add(this.localAccoutLabel);
            this.Margin = new Padding(4);
            this.Name = "DatabaseServer";
            this.Size = new Size(728, 621);
            this.MouseDown += new MouseEventHandler(this.DatabaseServer_MouseDown);
            this.MouseMove += new MouseEventHandler(this.DatabaseServer_MouseMove);
            this.MouseUp += new MouseEventHandler(this.DatabaseServer_MouseUp);
            ((ISupportInitialize)(this.logoPicture)).EndInit();
            ((ISupportInitialize)(this.closePicture)).EndInit();
            ((ISupportInitialize)(this.minPicture)).EndInit();
            ((ISupportInitialize)(this.picBusy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}
