/*
 * Web settings step that shows the server host name and lets an admin change the web UI log file
 * path stored in WebUILogger.config. Page_Load reads the current path from that file and either
 * fills the textbox or keeps the posted value. It stores the path in the data container only when
 * it differs from the file. ValidateValues checks the path with ValidateNewPath. After saving, the
 * handler validates again and, if the path is valid, rewrites the config file and reloads log4net
 * from it.
 */
using System;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.IO;
using TormeVan.CommonUI;
using TormeVan.Controls.Wizards;
using System.Web.Configuration;
using System.Drawing;
using Selrifen.Reporting;

namespace TormeVan.Controls.Wizards.AdminGlobal
{
    public partial class WebSettings : TormeVan.Base.SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Data container key that holds a changed log path until the after-saving handler applies
        /// it.
        /// </summary>
        private const string WebLogPathDataContainerKey = "WebLogPath";
        private const string WebLogLevelContainerKey = "WebLogLevel";

        protected Label lblWebServerHostname;
        protected TextBox txtLogPath;

        protected Label lblLogPathWarningMessage;
        protected Label lblError;

        /// <summary>
        /// The path last seen in the textbox, set in Page_Load and TextChanged and checked by
        /// ValidateValues.
        /// </summary>
        private string WebServerLogPath
        {
            get;
            set;
        }
        
        /// <summary>
        /// Log configuration file in the application root that is both read and rewritten.
        /// </summary>
        private string LogFilePath
        {
            get
            {
                return Server.MapPath("~/WebUILogger.config");
            }
        }

        #region Startup/OnChange

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            ((WizardFX)WizardReference).RunActionAfterSaving += new System.EventHandler<RunActionAfterSavingEventArgs>(this.OnRunActionAfterSaving);
            txtLogPath.TextChanged += new EventHandler(txtLogPath_TextChanged);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The error label is cleared on every load. TextChanged runs after Load in the page
            // lifecycle, so its message shows only in the response where the text changed.
            ClearError();

            this.lblWebServerHostname.Text = Request.ServerVariables["HTTP_HOST"];
            string currentWebLogPath = ReadLogPathFromFile();

            if (WizardReference.GetDataFromDataContainer(WebLogLevelContainerKey) == null)
            {
                InitializeLogLevelDropdown();
            }

            // On the first GET the textbox is empty and gets filled from the file; on a postback
            // the posted text is kept.
            string presentWebLogPath = txtLogPath.Text;
            if (!String.IsNullOrEmpty(presentWebLogPath))
            {
                this.txtLogPath.Text = presentWebLogPath;

                // Only a changed path is stored. If the path is unchanged the key stays unset and
                // the after-saving handler does nothing.
                if (presentWebLogPath != currentWebLogPath)
                {
                    WizardReference.SetDataToDataContainer(WebLogPathDataContainerKey, this.txtLogPath.Text);
                }
            }
            else
            {
                this.txtLogPath.Text = currentWebLogPath;
            }

            WebServerLogPath = this.txtLogPath.Text;
        }
        private void InitializeLogLevelDropdown()
        {
        }
        private string ReadLogPathFromFile()
        {
            return global::Common.LogConfigHelper.ReadLogPathFromFile(
                LogFilePath,
                Server.MapPath("~/")
            );
        }
        #endregion

        private void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            string webLogLevel = (string)WizardReference.GetDataFromDataContainer(WebLogLevelContainerKey);
            string webLogPath = (string)WizardReference.GetDataFromDataContainer(WebLogPathDataContainerKey);
            // A null or empty entry means no change, so the config file is left alone.
            if (!String.IsNullOrEmpty(webLogPath))
            {
                try
                {
                    if (ValidateNewPath(webLogPath))
                    {
                        // The config is rewritten with the current textbox text, not the container
                        // value read above.
                        ReconfigureLogPath();   // already a success message.
                    }
                }
                catch (Exception excp)
                {
                    global::Common.Log.Error(String.Format("Cannot update web log path to {0}. Exception: {1}", webLogPath, excp.ToString()));
                }
            }
        }

        private void ReconfigureLogPath()
        {
            global::Common.LogConfigHelper.RewriteLogPath(LogFilePath, this.txtLogPath.Text);
            // ConfigureAndWatch reloads log4net from the rewritten file and keeps watching it for
            // further changes.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(LogFilePath));

            global::Common.Log.Info(String.Format("Log Path updated to {0} by {1}", this.txtLogPath.Text, System.Web.HttpContext.Current.User.Identity.Name));
        }

        /// <summary>
        /// Returns false, after logging the reason, for a path that cannot be used. A missing
        /// directory is created as a side effect, even when called from ValidateValues and before
        /// the extension is checked.
        /// </summary>
        private bool ValidateNewPath(string webLogPath)
        {
            FileInfo fi;
            try
            {
                // The FileInfo constructor throws for malformed paths, such as ones with illegal
                // characters; that case is caught and rejected.
                fi = new FileInfo(webLogPath);
            }
            catch (Exception excp)
            {
                global::Common.Log.Error(String.Format("Cannot update web log path to {0}. Exception = {1}", webLogPath, excp.Message));
                return false;
            }

            // Directory is null when the path has no parent directory, such as a drive root.
            if (fi.Directory == null)
            {
                global::Common.Log.Error(String.Format("Cannot update web log path to {0}. Path has no directory.", webLogPath));
                return false;
            }

            if (!fi.Directory.Exists)
            {
                try
                {
                    fi.Directory.Create();
                }
                catch (Exception excp)
                {
                    global::Common.Log.Error(String.Format("Cannot update web log path to {0}. Directory can't be created. Exception = {1}", webLogPath, excp.Message));
                    return false;
                }
            }

            // The comparison ignores case: "web.LOG" passes and "web.txt" fails.
            if (String.Compare(fi.Extension, ".LOG", true) != 0)
            {
                global::Common.Log.Error(String.Format("Cannot update web log path to {0}. File must use .log extension.", webLogPath));
                return false;
            }

            return true;
        }

        #region Validation

        private void txtLogPath_TextChanged(object sender, EventArgs e)
        {
            // The regex is case-sensitive and needs ".log" at the end: "C:\logs\web.log" matches,
            // "web.LOG" does not. It only sets the message; ValidateValues decides whether the
            // step can proceed.
            if (!Regex.IsMatch(txtLogPath.Text, @"\S+\.log$"))
            {
                SetError("Web log path must be file with .log extension");
            }

            WebServerLogPath = this.txtLogPath.Text;
        }

        private void ClearError()
        {
            this.lblError.Text = String.Empty;
        }

        private void SetError(string errorText)
        {
            this.lblError.Text = errorText;
        }

        public override bool ValidateValues()
        {

            // An invalid path turns the box border red and shows the warning label, which keeps
            // the wizard on this step.
            if (!ValidateNewPath(WebServerLogPath))
            {
                this.lblLogPathWarningMessage.Text = Resources.SharedResources.ErrorMessage_WebSettings_WebServerLogPathInvalid;
                this.txtLogPath.BorderColor = Color.Red;
                this.lblLogPathWarningMessage.Visible = true;
                return false;
            }

            return true;
        }
        #endregion
    }
}
