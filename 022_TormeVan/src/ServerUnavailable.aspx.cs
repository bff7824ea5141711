/*
 * Server-unavailable page whose heading and panel depend on request parameters: an unsupported
 * database version message, a form for changing SQL Server connection settings, or a generic
 * notice. The form is filled from the stored connection string on first load and validated on
 * save. It is then passed to SaveSQLServerSettings, after which the session is dropped and the
 * browser is sent to Default.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TormeVan.CommonUI;
using TormeVan.PelroRix;
using System.Data.SqlClient;
using TormeVan.Common;
using TormeVan.Common.SessionHelper;

namespace TormeVan
{
    public partial class ServerUnavailable : System.Web.UI.Page
    {
        /// <summary>
        /// Any non-empty chsql value among query string, form, cookies or server variables turns on
        /// settings editing.
        /// </summary>
        protected bool NeedChangeSQLSettings
        {
            get
            {
                return !string.IsNullOrEmpty(HttpContext.Current.Request.Params["chsql"]);
            }
        }

        /// <summary>
        /// Checked before chsql in Page_Load, so it wins when both are present.
        /// </summary>
        protected bool IsUnsupportedDatabaseVersion
        {
            get
            {
                return !string.IsNullOrEmpty(HttpContext.Current.Request.Params["unsupported_db_ver"]);
            }
        }

        /// <summary>
        /// Used as the heading only in the unsupported-version case; null when the parameter is
        /// absent.
        /// </summary>
        protected string ErrorMessage
        {
            get
            {
                return HttpContext.Current.Request.Params["error_message"];
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Wired in OnInit, so the handler is attached before postback events are raised.
            btSave.Click += new EventHandler(btSave_Click);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!ApplicationConfiguration.isSupportedBrowser())
            {
                unsupportedMsg.Visible = true;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsUnsupportedDatabaseVersion)
            {
                SQLsettings.Visible = false;
                HeaderText.InnerText = ErrorMessage;
            }
            else if (NeedChangeSQLSettings)
            {
                SQLsettings.Visible = true;
                HeaderText.InnerText = Resources.Texts.ServerUnavailable_SQLSettingsChange;
                // Filled only on the first request. Postbacks keep the user's edits for
                // btSave_Click to read.
                if (!IsPostBack)
                    FillDatabaseSettings();
            }
            else
            {
                SQLsettings.Visible = false;
                HeaderText.InnerText = Resources.Texts.ServerUnavailable_HeaderText;
            }
        }

        private void FillDatabaseSettings()
        {
            // The stored settings come back as one connection string, which
            // SqlConnectionStringBuilder splits into fields.
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(ClientExecutorHolder.Holder.Client.GetSQLServerSettings());
            txtSQLserver.Text = connectionBuilder.DataSource;
            txtSQLDBname.Text = connectionBuilder.InitialCatalog;
            cbSQLWindowsAuth.Checked = connectionBuilder.IntegratedSecurity;
            // With Windows authentication the login and password boxes start disabled. The onclick
            // script below toggles them with the checkbox through their client IDs.
            if (cbSQLWindowsAuth.Checked)
            {
                txtSQLlogin.Attributes.Add("disabled", "true");
                txtSQLPassword.Attributes.Add("disabled", "true");
            }
            string inputJavascript = string.Format("$('#{0}').attr('disabled', this.checked); $('#{1}').attr('disabled', this.checked);",
    txtSQLlogin.ClientID, txtSQLPassword.ClientID);
            cbSQLWindowsAuth.InputAttributes.Add("onclick", inputJavascript);
            txtSQLlogin.Text = connectionBuilder.UserID;
            // The password box shows a fixed mask instead of the stored password; saving an
            // unchanged mask keeps the stored password.
            txtSQLPassword.Text = "**********";
            // The mask is also written as the Value attribute, so the box renders it.
            txtSQLPassword.Attributes.Add("Value", txtSQLPassword.Text);

            txtSQLTimeout.Text = connectionBuilder.ConnectTimeout.ToString();
            // Pool sizes below 500 show as 1000, so the spinner never starts below the minimum
            // IsSQLServerSettingsValid accepts. A stored Max Pool Size of 100, the builder
            // default, shows 1000.
            if (connectionBuilder.MaxPoolSize < 500)
                connectionSpinner.ValueInt = 1000;
            else
                connectionSpinner.ValueInt = connectionBuilder.MaxPoolSize;
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            string saveMessage = "";
            if (IsSQLServerSettingsValid())
            {
                try
                {
                    string sqlPassword = txtSQLPassword.Text;
                    // An unchanged mask makes the password come from GetSQLServerSettings rather
                    // than from the box.
                    if (sqlPassword == "**********")
                        sqlPassword = new SqlConnectionStringBuilder(ClientExecutorHolder.Holder.Client.GetSQLServerSettings()).Password;
                    ClientExecutorHolder.Holder.Client.SaveSQLServerSettings(txtSQLserver.Text, txtSQLDBname.Text,
                        cbSQLWindowsAuth.Checked, txtSQLlogin.Text, sqlPassword, Int32.Parse(txtSQLTimeout.Text),  (int)connectionSpinner.ValueInt);
                    // The session and its cookie are cleared before redirecting, so the next
                    // request starts a fresh session.
                    HttpContext.Current.Session.Abandon();
                    SessionHelper.ExpiredHelper.ClearSessionCookie();
                    HttpContext.Current.Response.Redirect("~/Default.aspx");
                }
                catch (Exception ex)
                {
                    saveMessage = ex.Message;
                }
            }
            else
            {
                saveMessage = Resources.Texts.GeneralSettings_PartialFailure;
            }
            lblSaveMessage.Text = saveMessage;
        }

        /// <summary>
        /// Checks every field instead of stopping at the first failure, so all relevant error
        /// labels show together.
        /// </summary>
        private bool IsSQLServerSettingsValid()
        {
            bool isValid = true;

            if (String.IsNullOrEmpty(txtSQLserver.Text))
            {
                isValid = false;
                txtSQLserverError.Visible = true;
            }

            if (String.IsNullOrEmpty(txtSQLDBname.Text))
            {
                isValid = false;
                lblSQLDBnameError.Visible = true;
            }

            if (String.IsNullOrEmpty(txtSQLTimeout.Text))
            {
                isValid = false;
                lblSQLTimeoutError.Visible = true;
            }
            else
            {
                try
                {
                    // The timeout must parse as Int32; on failure the parse exception's message
                    // replaces the label text.
                    Int32.Parse(txtSQLTimeout.Text);
                }
                catch (Exception ex)
                {
                    lblSQLTimeoutError.Text = ex.Message;
                    isValid = false;
                    lblSQLTimeoutError.Visible = true;
                }
            }

            //validate connection pool size
            try
            {
                int poolSize = Int32.Parse(connectionSpinner.ValueInt.ToString());
                // Pool size must lie between 500 and 37627 inclusive. Out-of-range values reach
                // the same catch as parse failures, so both show lblSQLConnectionError.
                if (poolSize < 500 || poolSize > 37627)
                    throw new ArgumentOutOfRangeException();
            }
            catch (Exception)
            {
                isValid = false;
                lblSQLConnectionError.Visible = true;
            }

            return isValid;
        }

    }
}
