/*
 * Installer wizard page that collects IIS settings: an HTTP port or a virtual directory on port
 * 80, an optional HTTPS mode, and two API ports. InitializeUserInput fills the controls from
 * installerForm.InstallProperties.IisProperties. NEXT runs IsValidIisConfiguration and then
 * IsValidApiPortNumber for each API, stopping at the first failure and showing its message. Only
 * when every check passes are the values written back through SaveData and the destination view
 * shown. The radio buttons and the HTTPS check box enable or disable each other's inputs, and
 * mouse events are passed to the owning form.
 */
using DbCustomAction;
using InstallerBootStrapper.Helpers;
using System;
using System.Drawing;
using System.Windows.Forms;
using static InstallerBootStrapper.Helpers.Utilities;

namespace InstallerBootStrapper.Controls
{
    public partial class IISConfiguration : UserControl
    {
        /// <summary>
        /// Site name that must not already exist in IIS; IsValidIisConfiguration rejects the page
        /// if a site with this name is found.
        /// </summary>
        private static readonly string SelrifenSiteName = "Selrifen";
        /// <summary>
        /// Whether the advanced section, which holds the HTTPS check box, is expanded; toggled by
        /// the advanced button and reset by InitializeUserInput.
        /// </summary>
        private bool advancedOptionSelected;
        /// <summary>
        /// Owning form, used for navigation, warnings, window actions and the shared
        /// InstallProperties; the public constructor guarantees it is not null.
        /// </summary>
        private readonly InstallerForm installerForm;

        public IISConfiguration(InstallerForm installerForm) : this()
        {
            // Fail at construction so no handler can later run with a null form.
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }

            this.installerForm = installerForm;

            var barlowFontFamily = this.installerForm.BarlowRegular;
            // Without the Barlow font collection, the controls keep the fonts set in
            // InitializeComponent.
            if (barlowFontFamily == null)
            {
                return;
            }

            // One bold and one regular font are shared by the controls below; both use the first
            // family in the collection at the size taken from InstallProperties.
            var boldBarlow = new Font(barlowFontFamily.Families[0], installerForm.InstallProperties.BarlowFontSize14, FontStyle.Bold);
            var regularBarlow = new Font(barlowFontFamily.Families[0], installerForm.InstallProperties.BarlowFontSize14);
            iisConfigLabel1.Font = boldBarlow;
            iisConfigLabel2.Font = regularBarlow;

            httpPortLabel.Font = boldBarlow;
            httpPortText.Font = regularBarlow;

            defaultRadio.Font = regularBarlow;
            virtualDirectoryRadio.Font = regularBarlow;
            virtualDirectoryText.Font = regularBarlow;
            httpsCheckBox.Font = regularBarlow;

            backButton.Font = regularBarlow;
            nextButton.Font = regularBarlow;
        }

        /// <summary>
        /// Chained from the public constructor, so the designer controls exist before any font is
        /// assigned.
        /// </summary>
        private IISConfiguration()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
        }

        #region Validation
        /// <summary>
        /// Characters rejected in a virtual directory name: a forward slash and a space.
        /// </summary>
        private static char[] InvalidCharInVirtaul = new char[] { '/', ' ' };

        /// <summary>
        /// Returns false with a message for null, empty or whitespace-only input, or for the first
        /// invalid character found. Example: "app/x" fails on '/', and "my app" fails on the space.
        /// </summary>
        private bool IsValidVirtualDirectory(string virtualDirectory, out string errorMessage)
        {
            errorMessage = null;

            if (!string.IsNullOrWhiteSpace(virtualDirectory))
            {
                foreach (char invalidChr in InvalidCharInVirtaul)
                {
                    if(virtualDirectory.IndexOf(invalidChr) >= 0)
                    {
                        errorMessage = string.Format("HTTP Virtual Directory can not contain '{0}'", invalidChr.ToString());
                        return false;
                    }
                }

                return true;
            }

            errorMessage = string.Format("Please provide a valid (non-empty) virtual directory.");
            return false;
        }

        /// <summary>
        /// Reads httpPortText and accepts only whole numbers from 1 to 65535. Example: "0" and
        /// "70000" parse but fail the range check, while "abc" fails parsing; all three leave the
        /// method returning false.
        /// </summary>
        private bool IsValidPortNumber(out int portNumber, out string errorMessage)
        {
            bool returnValue = false;
            portNumber = -1;
            errorMessage = string.Empty;
            if (int.TryParse(httpPortText.Text, out portNumber))
            {
                if (0 < portNumber && portNumber <= 65535)
                {
                    returnValue = true;
                }
                else
                {
                    errorMessage = string.Format("Please provide a valid port number.");
                }
            }
            else
            {
                portNumber = -1;

                errorMessage = string.Format("Please provide a valid port number. Enter port is not a valid number.");
            }
            return returnValue;
        }

        /// <summary>
        /// Same range rule as IsValidPortNumber, but the text box is chosen by apiName and the
        /// message names the API.
        /// </summary>
        private bool IsValidApiPortNumber(ApiNames apiName, out int portNumber, out string errorMessage)
        {
            bool returnValue = false;
            errorMessage = string.Empty;

            string portNumberText;

            switch (apiName)
            {
                case ApiNames.DataMover:
                    portNumberText = dataMoverApiPortText.Text;
                    break;
                case ApiNames.Selrifen:
                    portNumberText = txtWebApiPort.Text;
                    break;
                default:
                    // Any ApiNames value other than the two handled above throws instead of
                    // validating.
                    throw new NotImplementedException(string.Format("Api name {0} not found.", apiName));
            }

            if (int.TryParse(portNumberText, out portNumber))
            {
                if (0 < portNumber && portNumber <= 65535)
                {
                    returnValue = true;
                }
                else
                {
                    errorMessage = string.Format("Please provide a valid {0} Api port number.", apiName);
                }
            }
            else
            {
                portNumber = -1;

                errorMessage = string.Format("Please provide a valid {0} Api port number. Entered port is not a valid number.", apiName);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns true only when no site named SelrifenSiteName exists and the chosen mode passes
        /// its own checks. errorMessage holds the reason for the first failing check.
        /// </summary>
        private bool IsValidIisConfiguration(out int portNumber, out string errorMessage)
        { 
            bool returnValue = false;
            portNumber = -1;

            var iisSite = IISConfigurationHelper.FindWebSite(SelrifenSiteName, out errorMessage);
            // A lookup that returns no site but does set a message is treated as a failed lookup,
            // and that message is passed on unchanged.
            if (iisSite == null && !string.IsNullOrWhiteSpace(errorMessage))
            {
                return false;
            }
            else if (iisSite != null)
            {
                // An existing site with the same name blocks the page; returnValue stays false.
                errorMessage = string.Format("Found duplicate Web Site:'{0}'. Please re-try after renaming the existing site.", SelrifenSiteName);
            }
            else if (virtualDirectoryRadio.Checked)
            {
                if (IsValidVirtualDirectory(virtualDirectoryText.Text, out errorMessage))
                {
                    // Virtual directory mode always uses port 80 and ignores httpPortText.
                    portNumber = 80;

                    // A site must already listen on port 80 to host the virtual directory.
                    // errorMessage from this call is replaced by the fixed text below.
                    var parentSite = IISConfigurationHelper.FindParentSiteForVirtualDirectory(portNumber, out errorMessage);
                    if (parentSite == null)
                    {
                        errorMessage = "Please create 'Default Web Site' on port 80 prior to using a virtual directory";
                        return false;
                    }

                    // On success errorMessage may still hold whatever this lookup set, but callers
                    // read it only when the result is false.
                    var site = IISConfigurationHelper.FindWebSite(portNumber, virtualDirectoryText.Text, out errorMessage);
                    if (site != null)
                    {
                        errorMessage = string.Format("Please provide a valid port number. Virtual directory ({0}) on port ({1}) is already used by another site.", virtualDirectoryText.Text, portNumber.ToString());
                    }
                    else
                    {
                        returnValue = true;
                    }
                }
            }
            else
            {
                // Default mode: the typed port must parse, be in range and not be bound to an
                // existing site.
                if (IsValidPortNumber(out portNumber, out errorMessage))
                {
                    if (IISConfigurationHelper.FindWebSite(portNumber, out errorMessage) != null)
                    {
                        errorMessage = string.Format("Please provide a valid port number. Port:({0}) is already used by another site.", portNumber);
                    }
                    else
                    {
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }
        #endregion

        #region Save Data
        /// <summary>
        /// Copies the validated values into the shared IisProperties and always returns true.
        /// VirtualDirectory is stored even when the mode is not VirtualDirectory.
        /// </summary>
        private bool SaveData(int portNumber, int dataMoverApiPort, int selrifenApiPort)
        {
            installerForm.InstallProperties.IisProperties.HttpPort = portNumber;
            installerForm.InstallProperties.IisProperties.DataMoverApiPort = dataMoverApiPort;
            installerForm.InstallProperties.IisProperties.SelrifenApiPort = selrifenApiPort;
            installerForm.InstallProperties.IisProperties.VirtualDirectory = virtualDirectoryText.Text;
            // HTTPS takes precedence over the radios. Example: HTTPS checked with Default selected
            // stores Https; unchecked with the virtual directory radio selected stores
            // VirtualDirectory.
            installerForm.InstallProperties.IisProperties.SiteOption = httpsCheckBox.Checked ? Helpers.IisSiteOption.Https :
                                                                       defaultRadio.Checked ? IisSiteOption.Default :
                                                                       IisSiteOption.VirtualDirectory;
            return true;
        }
        #endregion

        #region Back/Next Buttons
        private void backButton_Click(object sender, EventArgs e)
        {
            // Leaves the page without saving, so edits made here are dropped unless saved earlier.
            Hide();
            installerForm.ShowDatabaseServerView();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            // The && chain stops at the first failed check, so errorMessage comes from that check
            // alone and later checks never overwrite it.
            if (!(this.IsValidIisConfiguration(out var portNumber, out var errorMessage)
                && this.IsValidApiPortNumber(ApiNames.DataMover, out var dataMoverApiPort, out errorMessage)
                && this.IsValidApiPortNumber(ApiNames.Selrifen, out var selrifenApiPort, out errorMessage)))
            {
                installerForm.ShowWarning(errorMessage, false, false);
                return;
            }

            // The page is hidden before saving; because SaveData always returns true, the
            // destination view always follows.
            Hide();
            if (SaveData(portNumber, dataMoverApiPort, selrifenApiPort))
            {
                installerForm.InstallationDestinationView();
            }
        }
        #endregion

        #region Functionality
        /// <summary>
        /// Both radio buttons route here, so virtualDirectoryText is enabled only while the virtual
        /// directory radio is checked.
        /// </summary>
        private void defaultRadio_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableVirtualDirectory(virtualDirectoryRadio.Checked);
        }

        private void httpsRadio_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableVirtualDirectory(virtualDirectoryRadio.Checked);
        }

        private void virtualDirectoryRadio_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableVirtualDirectory(virtualDirectoryRadio.Checked);
        }

        private void EnableDisableVirtualDirectory(bool enabled)
        {
            virtualDirectoryText.Enabled = enabled;
        }
        #endregion

        /// <summary>
        /// Restores the controls from IisProperties each time the page is shown, and always returns
        /// true. A stored Https option checks Default and HTTPS together and expands the advanced
        /// section so the check box is visible.
        /// </summary>
        public bool InitializeUserInput()
        {
            httpPortText.Text = installerForm.InstallProperties.IisProperties.HttpPort.ToString();
            defaultRadio.Checked = installerForm.InstallProperties.IisProperties.SiteOption == Helpers.IisSiteOption.Default || installerForm.InstallProperties.IisProperties.SiteOption == Helpers.IisSiteOption.Https;
            virtualDirectoryRadio.Checked = installerForm.InstallProperties.IisProperties.SiteOption == IisSiteOption.VirtualDirectory;
            virtualDirectoryText.Text = installerForm.InstallProperties.IisProperties.VirtualDirectory;

            // Setting Checked raises httpsCheckBox_CheckedChanged, which disables the radio panel
            // and the advanced button when HTTPS is restored.
            advancedOptionSelected = httpsCheckBox.Checked = installerForm.InstallProperties.IisProperties.SiteOption == IisSiteOption.Https;
            ShowHideAdvancedOptions(advancedOptionSelected);

            // setting focus on the first control
            if (defaultRadio.Checked || httpsCheckBox.Checked)
            {
                httpPortText.Focus();
            }
            else
            {
                virtualDirectoryText.Focus();
            }

            return true;
        }

        private void advancedOptionButton_Click(object sender, EventArgs e)
        {
            // Each click flips the expanded state and redraws the section.
            advancedOptionSelected = !advancedOptionSelected;
            ShowHideAdvancedOptions(advancedOptionSelected);
        }

        private void ShowHideAdvancedOptions(bool showHide)
        {
            // The chevron image is chosen from the field, not the parameter; at both call sites
            // the two values match.
            advancedOptionButton.Image = advancedOptionSelected ? Properties.Resources.Vector : Properties.Resources.chevron_right;
            // Collapsing only hides the check box: a checked box stays checked and still makes
            // SaveData store Https.
            httpsCheckBox.Visible = showHide;
        }

        private void httpsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // While HTTPS is checked the radios and the advanced button are disabled, so the
            // section cannot be collapsed until HTTPS is cleared.
            iisPanel.Enabled = advancedOptionButton.Enabled = !httpsCheckBox.Checked;
            // The virtual directory box is enabled only when HTTPS is off and the virtual
            // directory radio is checked.
            virtualDirectoryText.Enabled = !httpsCheckBox.Checked && virtualDirectoryRadio.Checked;
        }

        #region Image Changes
        private void backButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(backButton);
        }

        private void backButton_MouseLeave(object sender, EventArgs e)
        {
            // The back button gets its SelrifenBlank image back on leave; the next button uses the
            // overload without an image.
            FormHelper.MouseExitButton(backButton, Properties.Resources.SelrifenBlank);
        }

        private void nextButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(nextButton);
        }

        private void nextButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(nextButton);
        }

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
        #endregion

        #region Drag/Drop User Control
        /// <summary>
        /// Mouse events on the logo and on the control's background are sent to the same
        /// installerForm handlers, so both areas behave alike.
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

        private void IISConfiguration_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        private void IISConfiguration_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        private void IISConfiguration_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }
        #endregion
    }
}
