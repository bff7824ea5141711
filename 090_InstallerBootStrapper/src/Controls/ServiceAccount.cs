using DbCustomAction;
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace InstallerBootStrapper.Controls
{
    /// <summary>   Service account.  </summary>

    public abstract partial class ServiceAccount : UserControl
    {
        /// <summary>   true if back button event set.  </summary>
        private bool backButtonEventSet = true;

        /// <summary>   Gets a value indicating whether this object is data collection service account.  </summary>
        ///
        /// <value> true if this object is data collection service account, false if not.   </value>

        public abstract bool IsDataCollectionServiceAccount { get; }

        /// <summary>   true if the service account is an administrator.        </summary>
        private bool IsServiceAccountAdmin = true;

        /// <summary>   The installer form.  </summary>
        private InstallerForm installerForm;

        /// <summary>   Initializes a new instance of the InstallerBootStrapper.Controls.ServiceAccount class.  </summary>

        private ServiceAccount()
        {
            // The private constructor builds the designer layout. The public constructor chains to
            // it before wiring the installer form.
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
            // The label text comes from resources and replaces the designer text.
            localAccountLabel.Text = Resources.LocalAccountLabelText;
        }

        /// <summary>   Initializes a new instance of the InstallerBootStrapper.Controls.ServiceAccount class.  </summary>
        ///
        /// <param name="installerForm">    The installer form.  </param>
        ///
        /// <seealso cref="M:InstallerBootStrapper.Controls.ServiceAccount.#ctor()"/>

        public ServiceAccount(InstallerForm installerForm) : this()
        {
            // The installer form is required, because every navigation and property access below
            // goes through it.
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }
            this.installerForm = installerForm;
            // Families[0] requires the collection to hold at least one family. Without the
            // collection, the designer fonts are kept.
            System.Drawing.Text.PrivateFontCollection barlowFonts = this.installerForm.BarlowRegular;
            if (barlowFonts != null)
            {
                Font fontBold = new Font(barlowFonts.Families[0], installerForm.InstallProperties.BarlowFontSize14, FontStyle.Bold);
                Font fontItalic = new Font(barlowFonts.Families[0], installerForm.InstallProperties.BarlowFontSize14);
                sameCredentialCheck.Font = fontItalic;
                serviceLabel.Font = fontItalic;
                rdcModeCheck.Font = fontItalic;
                localSystemAccountRadio.Font = fontBold;
                domainAccountRadio.Font = fontBold;
                userNameLabel.Font = fontItalic;
                userNameText.Font = fontItalic;
                passwordLabel.Font = fontItalic;
                passwordText.Font = fontItalic;
                domainLabel.Font = fontItalic;
                domainText.Font = fontItalic;
                restUrlLabel.Font = fontItalic;
                restUrlText.Font = fontItalic;
                rdcSecretLabel.Font = fontItalic;
                rdcSecretText.Font = fontItalic;
                dcsNextMessageLabel.Font = fontItalic;
                backButton.Font = fontItalic;
                nextButton.Font = fontItalic;
            }
            // The explanatory label under the local account radio gets the smaller size-12 font.
            // Every other control gets size 14.
            barlowFonts = this.installerForm.BarlowRegular;
            if (barlowFonts != null)
            {
                Font r = new Font(barlowFonts.Families[0], installerForm.InstallProperties.BarlowFontSize12);
                localAccountLabel.Font = r;
            }
        }

        /// <summary>   Raises the back button click event.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void backButton_Click(object sender, EventArgs e)
        {
            this.ExitFromControl();
            // In an upgrade flow, Back returns to the upgrade selection. It reuses the existing
            // upgrade control if one exists, and otherwise builds the view.
            if (installerForm.UpgradeDataCollection || installerForm.UpgradeAppServer)
            {
                this.installerForm.SetUpgradeFormSize();
                if (installerForm.upgradeControl != null)
                {
                    installerForm.upgradeControl.ShowUpgrade(installerForm.UpgradeDataCollection, installerForm.UpgradeAppServer);
                }
                else
                {
                    installerForm.UpgradeView(installerForm.UpgradeDataCollection, installerForm.UpgradeAppServer);
                }
            }
            else
            {
                // In a fresh install, the DCS page goes back to the license agreement, and the
                // AppServer page goes back to the previous service account view.
                if (IsDataCollectionServiceAccount)
                {
                    installerForm.ShowLicenseAgreementView();
                }
                else
                {
                    installerForm.BackOnAppServerServiceAccoutView();
                }
            }
        }

        /// <summary>   Raises the next button click event.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void nextButton_Click(object sender, EventArgs e)
        {
            if (domainAccountRadio.Checked)
            {
                string exceptionMessage;
                // Only the user name is required. An empty password or domain is passed on to the
                // domain validation, which reports its own message.
                if (string.IsNullOrWhiteSpace(this.userNameText.Text))
                {
                    exceptionMessage = string.Format("Please provide required user name");
                    installerForm.ShowWarning(exceptionMessage, false, false);
                    return;
                }
                //Check the input credentials are valid only for the domain account
                (bool isValidDomainAccount, bool isAdmin) = Utilities.IsDomainAccountValid(domainText.Text, userNameText.Text, passwordText.Text, out exceptionMessage);

                if (isValidDomainAccount)
                {
                    // The service name passed here matches the text shown in serviceLabel. The
                    // page advances only if this check passes.
                    if (DomainUserLogOnAsServiceCheck.Check(installerForm, domainText.Text, userNameText.Text, IsDataCollectionServiceAccount ? "Selrifen DCS" : "Selrifen AppServer"))
                    {
                        // The admin flag is updated only after both checks succeed, so a failed
                        // attempt leaves the previous value.
                        IsServiceAccountAdmin = isAdmin;
                        NextOnServiceAccountView();
                    }
                }
                else
                {
                    installerForm.ShowWarning(exceptionMessage, false, false); // This approach gives a better error message than just true or false.
                    return;
                }
            }
            else
            {
                // The local system account is always treated as an administrator.
                IsServiceAccountAdmin = true;
                NextOnServiceAccountView();
            }
        }

        /// <summary>   Raises the local system account radio checked changed event.    </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void localSystemAccountRadio_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableDomainAccount(domainAccountRadio.Checked);
        }

        /// <summary>   Raises the domain account radio checked changed event.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void domainAccountRadio_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableDomainAccount(domainAccountRadio.Checked);
        }

        /// <summary>   Enable disable domain account.  </summary>
        ///
        /// <param name="enabled">  true to enable, false to disable.   </param>

        private void EnableDisableDomainAccount(bool enabled)
        {
            // The domain credential fields are usable only while the domain account is selected.
            userNameText.Enabled = domainText.Enabled = passwordText.Enabled = enabled;
        }

        /// <summary>   Updates the service account properties described by serviceAccountInstallProperties.    </summary>
        ///
        /// <param name="serviceAccountInstallProperties">  The service account install properties.   </param>

        private void UpdateServiceAccountProperties(ServiceAccountInstallProperties serviceAccountInstallProperties)
        {
            serviceAccountInstallProperties.DomainAccountSelected = domainAccountRadio.Checked;
            serviceAccountInstallProperties.UserName = userNameText.Text;
            serviceAccountInstallProperties.Password = passwordText.Text;
            serviceAccountInstallProperties.DomainName = domainText.Text;
            // The plain password is kept alongside its encrypted form. Both come from the same
            // text box value.
            serviceAccountInstallProperties.EncryptedPassword = CustomActionHelper.Encrypt(serviceAccountInstallProperties.Password);
            //RDC properties
            serviceAccountInstallProperties.IsRdcMode = rdcModeCheck.Checked;
            serviceAccountInstallProperties.RestUrl = restUrlText.Text;
            serviceAccountInstallProperties.RdcSecret = rdcSecretText.Text;
            // The RDC secret has its own encryption helper, separate from the password encryption.
            serviceAccountInstallProperties.RdcEncryptedSecret = CustomActionHelper.EncryptRdcSecret(rdcSecretText.Text);
            // The installer service is requested exactly when RDC mode is on.
            serviceAccountInstallProperties.IsInstallInstallerService = serviceAccountInstallProperties.IsRdcMode;
            // This flag comes from the last successful Next click. It stays true for the local
            // system account.
            serviceAccountInstallProperties.IsAdmin = IsServiceAccountAdmin;
        }

        /// <summary>   Saves the data.  </summary>

        private void SaveData()
        {
            // With shared credentials, one page fills both the DCS and AppServer properties.
            // Otherwise each page writes only its own service's properties.
            if (installerForm.InstallProperties.InstallOption == InstallOption.Both)
            {
                if (installerForm.InstallProperties.InstallOption == InstallOption.Both
                    && sameCredentialCheck.Checked)
                {
                    UpdateServiceAccountProperties(installerForm.InstallProperties.DataCollectionService);
                    UpdateServiceAccountProperties(installerForm.InstallProperties.AppServerService); // Only if both services are being installed
                }
                else
                {
                    UpdateServiceAccountProperties(IsDataCollectionServiceAccount ? installerForm.InstallProperties.DataCollectionService : installerForm.InstallProperties.AppServerService);
                }
            }
            else
            {
                UpdateServiceAccountProperties(IsDataCollectionServiceAccount ? installerForm.InstallProperties.DataCollectionService : installerForm.InstallProperties.AppServerService);
            }
        }

        /// <summary>   Exit from control.  </summary>

        private void ExitFromControl()
        {
            // The radio selection is captured before saving and hiding, because hiding the control
            // can change which radio is checked.
            bool isDomainAccountSelected = domainAccountRadio.Checked;
            // Saving on every exit, back or next, means a returning user sees what they last
            // typed.
            this.SaveData();
            this.Hide();
            // This puts back the captured selection, so the next time the page is shown it matches
            // what SaveData stored.
            if (domainAccountRadio.Checked != isDomainAccountSelected)
            {
                domainAccountRadio.Checked = isDomainAccountSelected;
            }
        }

        /// <summary>   Next on service account view.   </summary>

        private void NextOnServiceAccountView()
        {
            // When the RDC panel is disabled for this install type, any leftover checked state is
            // cleared here. This stops a hidden RDC choice from triggering the connection test
            // below or being saved by ExitFromControl.
            rdcModeCheck.Checked = rdcPanel.Enabled && rdcModeCheck.Checked;
            if (rdcModeCheck.Checked)
            {
                // In RDC mode the page only advances after a successful connection test. On
                // failure the user stays here with their input intact.
                if (!TestRestApiConnection())
                {
                    return;
                }
            }
            // Saving and hiding must happen before the installer form is asked to show the next
            // view.
            ExitFromControl();
            if (IsDataCollectionServiceAccount)
            {
                installerForm.NextOnDcsServiceAccountView();
            }
            else if (!IsDataCollectionServiceAccount)
            {
                installerForm.ShowDatabaseServerView();
            }
        }

        /// <summary>   Tests the REST API connection.  </summary>
        ///
        /// <returns>   true if the connection succeeded, false otherwise. </returns>

        private bool TestRestApiConnection()
        {
            Cursor = Cursors.WaitCursor;
            (bool connectionSucceeded, string message) = Utilities.TestRestApiConnection(restUrlText.Text, rdcSecretText.Text).GetAwaiter().GetResult();
            // A failed test with an empty message shows no warning. The page simply does not
            // advance.
            if (!connectionSucceeded && !string.IsNullOrEmpty(message))
            {
                installerForm.ShowWarning(message, false, false);
            }
            Cursor = Cursors.Default;
            return connectionSucceeded;
        }

        /// <summary>   Shows the service account view.  </summary>
        ///
        /// <param name="reInstall">    true to re install.  </param>

        public void ShowServiceAccountView(bool reInstall)
        {
            // In review mode, "both" means AppServer and Data Collection are both being upgraded,
            // or one of them is being upgraded while reInstall is true. For example,
            // UpgradeAppServer=true, UpgradeDataCollection=false and reInstall=true gives true.
            // Outside review mode, only the install option decides.
            bool isUpgradeWithBoth = installerForm.IsReviewInstallationSettings
                ? ((installerForm.UpgradeAppServer && (reInstall || installerForm.UpgradeDataCollection)) || (installerForm.UpgradeDataCollection && (reInstall || installerForm.UpgradeAppServer)))
                : (installerForm.InstallProperties.InstallOption == InstallOption.Both);
            sameCredentialCheck.Visible = isUpgradeWithBoth && IsDataCollectionServiceAccount;
            // The saved UseSameCredential value is used only when both services are involved.
            // Otherwise the box is always unchecked, so SaveData writes just this page's service.
            sameCredentialCheck.Checked = isUpgradeWithBoth ? installerForm.InstallProperties.UseSameCredential : isUpgradeWithBoth;
            // The hint about a following AppServer page appears only on the DCS page, and only
            // when the credentials are not shared.
            dcsNextMessageLabel.Visible = isUpgradeWithBoth && !sameCredentialCheck.Checked && IsDataCollectionServiceAccount;
            serviceLabel.Text = IsDataCollectionServiceAccount ? "Selrifen DCS" : "Selrifen AppServer";
            // RDC settings are editable only for a data-collector-only install, or for an upgrade
            // of Data Collection alone that is not a reinstall.
            rdcPanel.Enabled = installerForm.InstallProperties.InstallOption == InstallOption.DataCollectorOnly
                || (installerForm.UpgradeDataCollection && !installerForm.UpgradeAppServer && !installerForm.ReInstall);
            Show();
        }

        /// <summary>   Initializes the user input.  </summary>
        ///
        /// <param name="serviceAccountInstallProperties">  The service account install properties.   </param>
        ///
        /// <returns>   true if it succeeds, false if it fails. </returns>

        public bool InitializeUserInput(ServiceAccountInstallProperties serviceAccountInstallProperties)
        {
            if (serviceAccountInstallProperties == null)
            {
                throw new Exception("Null service account properties");
            }
            // Both radios are set explicitly so that the domain fields are enabled or disabled
            // through their CheckedChanged handlers.
            localSystemAccountRadio.Checked = !serviceAccountInstallProperties.DomainAccountSelected;
            domainAccountRadio.Checked = serviceAccountInstallProperties.DomainAccountSelected;
            userNameText.Text = serviceAccountInstallProperties.UserName;
            passwordText.Text = serviceAccountInstallProperties.Password;
            domainText.Text = serviceAccountInstallProperties.DomainName;
            // When both services are installed, the DCS page starts focus on the
            // shared-credentials box. Every other case starts on the domain radio.
            if (IsDataCollectionServiceAccount && installerForm.InstallProperties.InstallOption == InstallOption.Both)
            {
                sameCredentialCheck.Focus();
            }
            else
            {
                domainAccountRadio.Focus();
            }
            //RDC properties
            rdcModeCheck.Checked = serviceAccountInstallProperties.IsRdcMode;
            restUrlText.Text = serviceAccountInstallProperties.RestUrl;
            if (string.IsNullOrEmpty(restUrlText.Text))
            {
                restUrlText.Text = @"https://";
            }
            // Enablement is set directly here, because rdcModeCheck_CheckedChanged does not fire
            // when the checked value stays the same.
            restUrlText.Enabled = rdcModeCheck.Checked;
            rdcSecretText.Text = serviceAccountInstallProperties.RdcSecret;
            rdcSecretText.Enabled = rdcModeCheck.Checked;
            return true;
        }



        /// <summary>   Enabled/disable back button.  </summary>
        ///
        /// <param name="enabled">   true to enable, false to disable.    </param>

        private void EnableDisaleBackButton(bool enabled)
        {
            // backButtonEventSet starts true because the designer already subscribes the back
            // button handlers. The flag prevents subscribing them twice, which would run Back
            // twice per click.
            if (enabled)
            {
                if (!backButtonEventSet)
                {
                    backButtonEventSet = true;
                    backButton.Image = Resources.SelrifenYellow;
#pragma warning disable CC0099 // Make field readonly
                    this.backButton.Click += new System.EventHandler(this.backButton_Click);
#pragma warning restore CC0099 // Make field readonly
#pragma warning disable CC0099 // Make field readonly
                    this.backButton.MouseEnter += new System.EventHandler(this.backButton_MouseEnter);
#pragma warning restore CC0099 // Make field readonly
#pragma warning disable CC0099 // Make field readonly
                    this.backButton.MouseLeave += new System.EventHandler(this.backButton_MouseLeave);
#pragma warning restore CC0099 // Make field readonly
                }
            }
            else
            {
                // Removing a newly created delegate works because delegates with the same target
                // and method compare equal.
                backButtonEventSet = false;
                backButton.Image = Resources.SelrifenButtonDisable;
#pragma warning disable CC0099 // Make field readonly
                this.backButton.Click -= new System.EventHandler(this.backButton_Click);
#pragma warning restore CC0099 // Make field readonly
#pragma warning disable CC0099 // Make field readonly
                this.backButton.MouseEnter -= new System.EventHandler(this.backButton_MouseEnter);
#pragma warning restore CC0099 // Make field readonly
#pragma warning disable CC0099 // Make field readonly
                this.backButton.MouseLeave -= new System.EventHandler(this.backButton_MouseLeave);
#pragma warning restore CC0099 // Make field readonly
            }
        }

        /// <summary>   Same credential check checked changed.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void sameCredentialCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Only the DCS page owns the shared-credentials setting. The AppServer page never
            // changes it.
            if (IsDataCollectionServiceAccount)
            {
                installerForm.InstallProperties.UseSameCredential = sameCredentialCheck.Checked;
                dcsNextMessageLabel.Visible = !sameCredentialCheck.Checked;
            }
        }

        /// <summary>   Back button mouse enter.    </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>


        private void backButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(backButton);
        }

        /// <summary>   Back button mouse leave.    </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>


        private void backButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(backButton, Resources.SelrifenBlank);
        }

        /// <summary>   Next button mouse enter.    </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void nextButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(nextButton);
        }

        /// <summary>   Next button mouse leave.    </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void nextButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(nextButton);
        }

        /// <summary>   Executes the min picture click action.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void minPicture_Click(object sender, EventArgs e)
        {
            installerForm.MinimizedForm();
        }

        /// <summary>   Executes the maximum picture click action.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void maxPicture_Click(object sender, EventArgs e)
        {
            installerForm.MaximizedForm();
        }

        /// <summary>   Executes the close picture click action.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void closePicture_Click(object sender, EventArgs e)
        {
            installerForm.CloseInstaller();
        }

        /// <summary>   Executes the picture box 1 mouse down action.    </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Mouse event information.    </param>

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        /// <summary>   Executes the picture box 1 mouse move action.    </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Mouse event information.    </param>


        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        /// <summary>   Executes the picture box 1 mouse up action.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Mouse event information.    </param>


        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }

        /// <summary>   Executes the mouse down action.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Mouse event information.    </param>


        private void ServiceAccount_MouseDown(object sender, MouseEventArgs e)
        {
            installerForm.MouseDownInForm(e);
        }

        /// <summary>   Executes the mouse move action.    </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Mouse event information.    </param>


        private void ServiceAccount_MouseMove(object sender, MouseEventArgs e)
        {
            installerForm.MouseMoveInForm(e);
        }

        /// <summary>   Executes the mouse up action.   </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Mouse event information.    </param>

        private void ServiceAccount_MouseUp(object sender, MouseEventArgs e)
        {
            installerForm.MouseUpInForm(e);
        }

        /// <summary>   Executes the RDC mode check changed action.  </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void rdcModeCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The URL and secret are editable only while RDC mode is checked.
            restUrlText.Enabled = rdcModeCheck.Checked;
            rdcSecretText.Enabled = rdcModeCheck.Checked;
        }

        /// <summary>   Executes the RDC panel holder mouse hover action.   </summary>
        ///
        /// <param name="sender">   Source of the event.    </param>
        /// <param name="e">        Event information.      </param>

        private void rdcPanelHolder_MouseHover(object sender, EventArgs e)
        {
            // A new balloon tooltip is created on each hover. It explains why the RDC panel may be
            // disabled.
            ToolTip t = new ToolTip
            {
                ToolTipIcon = ToolTipIcon.Info,
                IsBalloon = true
            };
            // The tooltip stays visible for 2000 ms.
            t.Show("Enabled when install/upgrade Data Collection only.", rdcModeCheck, 2000);
        }

    }
}
