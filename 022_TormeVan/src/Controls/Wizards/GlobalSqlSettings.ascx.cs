/*
 * Handles a wizard step for the SQL Server connection, the application server's log path and
 * level, debug package path and retention, and ad hoc configuration parameters for one or all data
 * collectors. OnInit reads current values through ClientExecutorHolder's client and wires change
 * handlers that record edits in the wizard data container under four keys. OnRunActionAfterSaving
 * pushes whichever of those keys hold values to the server, then saves the SQL settings if they
 * validate. The SQL password is shown masked and kept in the per-window session password store
 * under the class's type name.
 */
using TormeVan.Base;
using TormeVan.Common;
using TormeVan.CommonUI;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TormeVan.Controls.Wizards
{
    public class GlobalSqlSettings : SelrifenBaseWizardStepPageControl
    {
        private const string AppLogPathDataContainerKey = "AppLogPath";
        private const string AppLogLevelDataContainerKey = "AppLogLevel";
        private const string PackagePathDataContainerKey = "PackagePath";
        private const string PackageRetentionDataContainerKey = "PackageRetention";
        /// <summary>
        /// Filled on the first activation and used there only to bind the collector dropdown.
        /// </summary>
        private List<global::Entities.DataCollectorSettings> dataCollectorSettings;

        protected Label Label1;
        protected Literal Literal2;
        protected TextBox txtSQLserver;
        protected Label txtSQLserverError;
        protected Literal Literal3;
        protected TextBox txtSQLDBname;
        protected Label lblSQLDBnameError;
        protected Literal Literal4;
        protected CheckBox cbSQLWindowsAuth;
        protected Literal Literal5;
        protected TextBox txtSQLlogin;
        protected Literal Literal6;
        protected TextBox txtSQLPassword;
        protected Literal Literal7;
        protected TextBox txtSQLTimeout;
        protected Label lblSQLTimeoutError;
        protected Literal Literal8;
        protected SpinEditControl connectionSpinner;
        protected Label lblSQLConnectionError;
        protected Label lbUpdatesTitle;
        protected Label lblAppServerName;
        protected TextBox txtLogPath;
        protected DropDownList ddlLogLevel;
        protected TextBox txtPackagePath;
        protected SpinEditControl txtPackageRetention;
        protected Label lblError;
        protected Label lblParameters;
        protected Literal literalParamName;
        protected TextBox txtParamName;
        protected Literal literalParamValue;
        protected TextBox txtParamValue;
        protected Literal literalDataCollectionServerZP;
        protected DropDownList ddlDataCollectionServersZP;
        protected Button btnAddUpdateZparam;
        protected Literal literalStatus;
        protected Label lblParamStatus;

        protected override void OnInit(EventArgs e)
        {
            // Runs on every request, so the defaults below are fetched from the server each time.
            base.OnInit(e);

            lblAppServerName.Text = ClientExecutorHolder.Holder.Client.GetConfigParam("WcfEndpointUri", false);
            ClearError();
            var defaultLogPath = ClientExecutorHolder.Holder.Client.GetAppServerLogPath();
            var currentLogPath = txtLogPath.Text;
            // A non-empty box that differs from the server's current log path is recorded as a
            // pending change. An empty box is filled with the server value instead.
            if (!string.IsNullOrEmpty(currentLogPath))
            {
                txtLogPath.Text = currentLogPath;
                if (currentLogPath != defaultLogPath)
                {
                    WizardReference.SetDataToDataContainer(AppLogPathDataContainerKey, txtLogPath.Text);
                }
            }
            else
            {
                txtLogPath.Text = defaultLogPath;
            }

            txtLogPath.TextChanged += new EventHandler(txtLogPath_TextChanged);
            ddlLogLevel.SelectedIndexChanged += new EventHandler(ddlLogLevel_SelectedIndexChanged);
            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(OnRunActionAfterSaving);

            // Initialize log level only when the app log level is not yet in the data container
            if (WizardReference.GetDataFromDataContainer(AppLogLevelDataContainerKey) == null)
            {
                try
                {
                    InitializeLogLevelDropdown();
                }
                catch (Exception ex)
                {
                    // A failure, such as a server level not found in the list, is logged and
                    // leaves the dropdown as declared.
                    global::Common.Log.Error("Cannot initialize app server log level: " + ex);
                }
            }

            string defaultPackagePath = ClientExecutorHolder.Holder.Client.GetConfigParam("AutoDebugFilePath", false);
            string currentPackagePath = txtPackagePath.Text;
            // Same rule as the log path: a differing non-empty value becomes pending, and an empty
            // box shows the server value.
            if (!string.IsNullOrEmpty(currentPackagePath))
            {
                txtPackagePath.Text = currentPackagePath;
                if (currentPackagePath != defaultPackagePath)
                {
                    WizardReference.SetDataToDataContainer(PackagePathDataContainerKey, txtPackagePath.Text);
                }
            }
            else
            {
                txtPackagePath.Text = defaultPackagePath;
            }
            txtPackagePath.TextChanged += new EventHandler(txtPackagePath_TextChanged);

            // Seeded once, so OnRunActionAfterSaving writes back the unchanged server value unless
            // the user edits it.
            if (WizardReference.GetDataFromDataContainer(PackageRetentionDataContainerKey) == null)
            {
                txtPackageRetention.Text = ClientExecutorHolder.Holder.Client.GetConfigParam("BoSupLogCaptureRetentionDays", false);
                WizardReference.SetDataToDataContainer(PackageRetentionDataContainerKey, txtPackageRetention.Text);
            }
            txtPackageRetention.TextChanged += new EventHandler(txtPackageRetention_TextChanged);
        }

        protected override void OnStepActivated()
        {
            // Later activations keep the controls' posted state, so nothing is reloaded.
            if (!IsFirstActivation)
                return;

            FillDatabaseSettings();
            // The real password was written to the store by FillDatabaseSettings, and the box now
            // shows only the mask.
            txtSQLPassword.Attributes.Add("Value", "**********");
            txtSQLPassword.Attributes.Add("onfocus", "this.select()");

            dataCollectorSettings = ClientExecutorHolder.Holder.Client.GetDataCollectorZParams().ToList();
            global::Entities.DataCollectorSettings defaultOptionSetting = new global::Entities.DataCollectorSettings();
            defaultOptionSetting.CollectorName = "All Data Collectors";
            // The pseudo-entry's id -500 is what btnAddUpdateZparam_Click treats as "all
            // collectors".
            defaultOptionSetting.DataCollectorId = -500;
            dataCollectorSettings.Insert(0, defaultOptionSetting);

            BindDataCollectionServers(dataCollectorSettings);
        }

        private void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            // Handle app log level change
            if (WizardReference.GetDataFromDataContainer(AppLogLevelDataContainerKey) != null)
            {
                // Set by InitializeLogLevelDropdown or the dropdown's change handler, so the level
                // is sent whenever it was seeded, changed or not.
                string appServerLogLevel = (string)WizardReference.GetDataFromDataContainer(AppLogLevelDataContainerKey);
                ClientExecutorHolder.Holder.Client.SetAppServerLogLevel(appServerLogLevel);
            }

            // Handle app log path change
            string appLogPath = (string)WizardReference.GetDataFromDataContainer(AppLogPathDataContainerKey);
            if (!string.IsNullOrEmpty(appLogPath))
            {
                string success = ClientExecutorHolder.Holder.Client.SetAppServerLogPath(appLogPath);
                // A non-empty return is treated as an error text and logged. The save itself
                // continues.
                if (!string.IsNullOrEmpty(success))
                {
                    global::Common.Log.Error(string.Format("Unable to reset app server log path - Error: {0} - see app log for details", success));
                }
            }

            // Handle package server path change
            string packagePath = (string)WizardReference.GetDataFromDataContainer(PackagePathDataContainerKey);
            if (!string.IsNullOrEmpty(packagePath))
            {
                ClientExecutorHolder.Holder.Client.UpdateConfigParam("AutoDebugFilePath", packagePath, false);
            }

            // Handle package retention duration change
            string packageRetention = (string)WizardReference.GetDataFromDataContainer(PackageRetentionDataContainerKey);
            int packageRetentionDuration = 0;
            // A retention value that does not parse as an integer is left unsaved.
            if (!string.IsNullOrEmpty(packageRetention) && int.TryParse(packageRetention, out packageRetentionDuration))
            {
                ClientExecutorHolder.Holder.Client.UpdateConfigParam("BoSupLogCaptureRetentionDays", packageRetention, false);
            }

            // Handle SQL server settings change
            if (IsSQLServerSettingsValid())
            {
                SaveSQLServerSettings();
                WizardFX.RefreshView(this);
            }
        }

        protected void btnAddUpdateZparam_Click(object sender, EventArgs e)
        {
            lblParamStatus.ForeColor = System.Drawing.Color.Black;
            lblParamStatus.Text = "Adding / Updating zParam to Database...";

            string paramName = txtParamName.Text;
            string paramValue = txtParamValue.Text;

            if (string.IsNullOrWhiteSpace(paramName))
            {
                lblParamStatus.ForeColor = System.Drawing.Color.Red;
                lblParamStatus.Text = "Error: Parameter name is required";
                return;
            }

            bool encrypt = false;
            string selectedServer = ddlDataCollectionServersZP.SelectedItem.Value;
            bool globalSetting = true;
            // -123 is the fallback passed to ToInt and marks an id that could not be parsed.
            int hostnodeid = global::Common.Utils.ToInt(selectedServer, -123);
            // Choosing the "All Data Collectors" entry (-500) writes the parameter without a host
            // through UpdateConfigParam. Any other entry writes it for that host node.
            if (selectedServer == "-500")
            {
                globalSetting = false;
            }

            try
            {
                if (globalSetting)
                {
                    if(hostnodeid == -123)
                        throw new Exception("Failed to get host node id for " + ddlDataCollectionServersZP.SelectedItem.Text);

                    ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(paramName, paramValue, encrypt, hostnodeid);
                }
                else
                {
                    ClientExecutorHolder.Holder.Client.UpdateConfigParam(paramName, paramValue, encrypt);
                }
                lblParamStatus.ForeColor = System.Drawing.Color.Green;
                // Name, value and collector text are HTML-encoded because the label renders them
                // as markup.
                lblParamStatus.Text = "Successfully set \"" + HttpUtility.HtmlEncode(paramName) + "\" to \"" + HttpUtility.HtmlEncode(paramValue) + "\" for " + HttpUtility.HtmlEncode(ddlDataCollectionServersZP.SelectedItem.Text);
            }
            catch(Exception ex)
            {
                lblParamStatus.ForeColor = System.Drawing.Color.Red;
                lblParamStatus.Text = HttpUtility.HtmlEncode(ex.Message);
            }
        }

        private void BindDataCollectionServers(List<global::Entities.DataCollectorSettings> dataCollectorSettings)
        {
            // Items show CollectorName and post back DataCollectorId, which is the string the
            // click handler parses.
            ddlDataCollectionServersZP.DataSource = dataCollectorSettings;
            ddlDataCollectionServersZP.DataTextField = "CollectorName";
            ddlDataCollectionServersZP.DataValueField = "DataCollectorId";
            ddlDataCollectionServersZP.DataBind();
        }

        private void SaveSQLServerSettings()
        {
            string md5Pass = "";
            // An untouched masked box means the password loaded or typed earlier, taken from the
            // store entry that FillDatabaseSettings or StoreDataToContainer set.
            if (txtSQLPassword.Text == "**********")
            {
                md5Pass = SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid)[this.GetType().ToString()].ToString();
            }
            else
            {
                md5Pass = txtSQLPassword.Text;
            }

            // int.Parse is reached only after IsSQLServerSettingsValid has accepted the timeout in
            // OnRunActionAfterSaving.
            ClientExecutorHolder.Holder.Client.SaveSQLServerSettings(
                                txtSQLserver.Text,
                                txtSQLDBname.Text,
                                cbSQLWindowsAuth.Checked,
                                txtSQLlogin.Text,
                                md5Pass,
                                int.Parse(txtSQLTimeout.Text),
                                connectionSpinner.ValueInt);
        }

        public override void StoreDataToContainer()
        {
            // A masked box leaves the stored password alone, and any typed value, including empty,
            // replaces it.
            if (txtSQLPassword.Text != "**********")
            {
                SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid)[this.GetType().ToString()] = txtSQLPassword.Text;
            }
        }

        public override void ClearDataContainer()
        {
            SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid).Remove(this.GetType().ToString());
        }

        /// <summary>
        /// Error labels are only ever switched on here, never hidden, so one shown on a failed save
        /// stays visible for that page.
        /// </summary>
        private bool IsSQLServerSettingsValid()
        {
            bool valid = true;
            if (string.IsNullOrEmpty(txtSQLserver.Text))
            {
                valid = false;
                txtSQLserverError.Visible = true;
            }

            if (string.IsNullOrEmpty(txtSQLDBname.Text))
            {
                valid = false;
                lblSQLDBnameError.Visible = true;
            }

            if (string.IsNullOrEmpty(txtSQLTimeout.Text))
            {
                valid = false;
                lblSQLTimeoutError.Visible = true;
            }
            else
            {
                try
                {
                    // A non-numeric or overflowing timeout shows int.Parse's own message in the
                    // timeout label.
                    int.Parse(txtSQLTimeout.Text);
                }
                catch (Exception ex)
                {
                    lblSQLTimeoutError.Text = ex.Message;
                    valid = false;
                    lblSQLTimeoutError.Visible = true;
                }
            }

            try
            {
                int value = int.Parse(connectionSpinner.ValueInt.ToString());
                // The pool size must be 500 to 37627 inclusive: 499 fails and 500 passes. Both a
                // parse failure and the range throw land in the catch below.
                if (value < 500 || value > 37627)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception)
            {
                valid = false;
                lblSQLConnectionError.Visible = true;
            }

            return valid;
        }
        private void FillDatabaseSettings()
        {
            // The server returns a full connection string, and SqlConnectionStringBuilder splits
            // it into the fields shown.
            var builder = new SqlConnectionStringBuilder(ClientExecutorHolder.Holder.Client.GetSQLServerSettings());

            txtSQLserver.Text = builder.DataSource;
            txtSQLDBname.Text = builder.InitialCatalog;
            cbSQLWindowsAuth.Checked = builder.IntegratedSecurity;
            string script =
                string.Format("$('#{0}').attr('disabled', this.checked); $('#{1}').attr('disabled', this.checked);", txtSQLlogin.ClientID, txtSQLPassword.ClientID);
            // Client-side, checking Windows authentication disables the login and password boxes,
            // and unchecking re-enables them.
            cbSQLWindowsAuth.InputAttributes.Add("onclick", script);

            txtSQLlogin.Text = builder.UserID;
            txtSQLPassword.Text = builder.Password;
            (SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid)[this.GetType().ToString()]) = txtSQLPassword.Text;
            txtSQLTimeout.Text = builder.ConnectTimeout.ToString();
            // A pool size under 500 would fail validation, so it is shown as 1000. For example, a
            // connection string with no Max Pool Size reads as the builder's default of 100 and
            // displays as 1000.
            if (builder.MaxPoolSize < 500)
            {
                connectionSpinner.ValueInt = 1000;
            }
            else
            {
                connectionSpinner.ValueInt = builder.MaxPoolSize;
            }
        }

        private void txtLogPath_TextChanged(object sender, EventArgs e)
        {
            string path = txtLogPath.Text;
            // Requires at least one non-space character followed by ".log" at the end.
            // "C:\logs\app.log" passes, while "C:\logs\app.txt" shows the error and leaves the
            // previously recorded path in place.
            string pattern = @"\S+\.log$";
            bool matchSuccess = System.Text.RegularExpressions.Regex.IsMatch(path, pattern);
            if (!matchSuccess)
            {
                SetError("App log path must be file with .log extension");
                return;
            }
            ClearError();
            WizardReference.SetDataToDataContainer(AppLogPathDataContainerKey, txtLogPath.Text);
        }

        private void txtPackagePath_TextChanged(object sender, EventArgs e)
        {
            // Any text, including empty, is recorded. An empty path is then skipped when saving.
            WizardReference.SetDataToDataContainer(PackagePathDataContainerKey, txtPackagePath.Text);
        }

        private void txtPackageRetention_TextChanged(object sender, EventArgs e)
        {
            int days;
            // Numbers are clamped to 1..365, so 0 becomes 1 and 400 becomes 365. Non-numeric text
            // is recorded as is and later ignored by the save.
            if (int.TryParse(txtPackageRetention.Text, out days))
            {
                if (days < 1)
                {
                    days = 1;
                    txtPackageRetention.Text = "1";
                }
                if (days > 365)
                {
                    days = 365;
                    txtPackageRetention.Text = "365";
                }
            }
            WizardReference.SetDataToDataContainer(PackageRetentionDataContainerKey, txtPackageRetention.Text);
        }

        private void ClearError()
        {
            // Called on every OnInit, so an error shown by the log-path check lasts only until the
            // next request.
            lblError.Text = string.Empty;
        }

        private void SetError(string errorText)
        {
            lblError.Text = errorText;
        }

        private void InitializeLogLevelDropdown()
        {
            string logLevel = ClientExecutorHolder.Holder.Client.GetAppServerLogLevel();
            // Every item is cleared first because a DropDownList may not render with more than one
            // item selected.
            for (int i = 0; i < ddlLogLevel.Items.Count; i++)
            {
                ddlLogLevel.Items[i].Selected = false;
            }
            // FindByValue returns null when the server's level is not in the list. The resulting
            // exception is caught and logged by OnInit.
            ddlLogLevel.Items.FindByValue(logLevel).Selected = true;
            WizardReference.SetDataToDataContainer(AppLogLevelDataContainerKey, ddlLogLevel.SelectedValue);
        }

        private void ddlLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Records the new level so OnRunActionAfterSaving sends it to the server after the
            // wizard saves.
            WizardReference.SetDataToDataContainer(AppLogLevelDataContainerKey, ddlLogLevel.SelectedValue);
        }
    }
}
