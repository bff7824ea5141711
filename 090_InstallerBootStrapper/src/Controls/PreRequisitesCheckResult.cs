/*
 * Shows the results of the prerequisite checks stored in the installer form's InstallProperties as
 * four rows (operating system, .NET Framework, IIS and ASP.NET). Each row has an ok or error icon
 * and a detail message that appears only when that check failed. The public constructor chains to
 * the private one, which builds the designer controls. It then sets fonts, the summary text and
 * each row from the stored results. Every button, title picture and mouse handler forwards to the
 * InstallerForm, which owns navigation, window state and drag tracking.
 */
using System;
using System.Windows.Forms;
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper.Controls
{
    public partial class PreRequisitesCheckResult : UserControl
    {
        /// <summary>
        /// The owning form. Every handler dereferences it, so the public constructor rejects null
        /// before any event can fire.
        /// </summary>
        private InstallerForm installerForm;

        /// <summary>
        /// The private constructor runs first, so the designer controls already exist when the
        /// fonts, texts and icons below are assigned.
        /// </summary>
        public PreRequisitesCheckResult(InstallerForm installerForm)
            : this()
        {
            if (null == installerForm)
                throw new ApplicationException("Null installer form reference");

            this.installerForm = installerForm;
            // When the form supplies no Barlow font collection, the designer fonts (Barlow 11.25
            // and Trebuchet MS 9) stay in place.
            var barlowFontFamily = this.installerForm.BarlowRegular;
            if (null != barlowFontFamily)
            {
                // One Font, built from the first family at the size held in InstallProperties, is
                // shared by all ten label, button and detail controls.
                var barlowFont14 = new System.Drawing.Font(barlowFontFamily.Families[0], (float)this.installerForm.InstallProperties.BarlowFontSize14);
                this.preRequisitesResultLabel.Font = barlowFont14;
                this.continueButton.Font = barlowFont14;
                this.osLabel.Font = barlowFont14;
                this.osDetailText.Font = barlowFont14;
                this.dotNetLabel.Font = barlowFont14;
                this.dotNetDetailText.Font = barlowFont14;
                this.iisLabel.Font = barlowFont14;
                this.iisDetailText.Font = barlowFont14;
                this.aspLabel.Font = barlowFont14;
                this.aspDetailText.Font = barlowFont14;
            }

            // A passed check shows one success message. A failure picks its message by install
            // option, and an option outside the three cases leaves the designer text "label".
            if (this.installerForm.InstallProperties.PassedPreRequisitesCheck())
            {
                this.preRequisitesResultLabel.Text = Resources.MeetsRequirementMsg;
            }
            else
            {
                switch (this.installerForm.InstallProperties.InstallOption)
                {
                    case InstallOption.DataCollectorOnly:
                        this.preRequisitesResultLabel.Text = Resources.DoesNotMeetsRequirementDataCollectorMsg;
                        break;
                    case InstallOption.AppServerOnly:
                        this.preRequisitesResultLabel.Text = Resources.DoesNotMeetsRequirementAppServerMsg;
                        break;
                    case InstallOption.Both:
                        this.preRequisitesResultLabel.Text = Resources.DoesNotMeetsRequirementMsg;
                        break;
                }

            }

            // Every row follows the same pattern: the icon comes from Passed, and the detail box
            // is visible only on failure. The message is assigned either way, so it is already in
            // place while hidden.
            this.osStatusPicture.Image = this.installerForm.InstallProperties.PreRequisitesResult.OSResult.Passed
                                             ? Resources.ok_icon
                                             : Resources.error_icon;
            this.osDetailText.Visible = (this.installerForm.InstallProperties.PreRequisitesResult.OSResult.Passed == false);
            this.osDetailText.Text = this.installerForm.InstallProperties.PreRequisitesResult.OSResult.Message;

            this.dotNetStatusPicture.Image = this.installerForm.InstallProperties.PreRequisitesResult.
                DotNetFrameworkResult.Passed
                    ? Resources.ok_icon
                    : Resources.error_icon;
            this.dotNetDetailText.Visible = (this.installerForm.InstallProperties.PreRequisitesResult.DotNetFrameworkResult.Passed==false);
            this.dotNetDetailText.Text = this.installerForm.InstallProperties.PreRequisitesResult.DotNetFrameworkResult.Message;

            this.iisStatusPicture.Image = this.installerForm.InstallProperties.PreRequisitesResult.IisResult.Passed
                                              ? Resources.ok_icon
                                              : Resources.error_icon;
            this.iisDetailText.Visible = (this.installerForm.InstallProperties.PreRequisitesResult.IisResult.Passed == false);
            this.iisDetailText.Text = this.installerForm.InstallProperties.PreRequisitesResult.IisResult.Message;

            this.aspStatusPicture.Image = this.installerForm.InstallProperties.PreRequisitesResult.AspResult.Passed
                                              ? Resources.ok_icon
                                              : Resources.error_icon;
            this.aspDetailText.Visible = (this.installerForm.InstallProperties.PreRequisitesResult.AspResult.Passed == false);
            this.aspDetailText.Text = this.installerForm.InstallProperties.PreRequisitesResult.AspResult.Message;

            // Only Both and AppServerOnly keep the IIS and ASP.NET icons and details. For any
            // other option, such as DataCollectorOnly, Hide overrides the Visible values set
            // above. Their labels and the divider stay visible.
            if ((this.installerForm.InstallProperties.InstallOption != InstallOption.Both) &&
                (this.installerForm.InstallProperties.InstallOption != InstallOption.AppServerOnly))
            {
                this.iisStatusPicture.Hide();
                this.iisDetailText.Hide();

                this.aspStatusPicture.Hide();
                this.aspDetailText.Hide();
            }

            // The designer's bypass button is hidden in every case. ignoreButton stays visible and
            // calls the same BypassPreRequisitesCheck.
            this.button1.Visible = false;
        }

        /// <summary>
        /// Reachable only through the public constructor. Dock Fill sizes the control to its
        /// parent, and the continue button is selected so it holds the initial focus.
        /// </summary>
        private PreRequisitesCheckResult()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            this.continueButton.Focus();
            this.continueButton.Select();
        }

        /// <summary>
        /// Hands control back to the form to move past the results screen.
        /// </summary>
        private void continueButton_Click(object sender, EventArgs e)
        {
            this.installerForm.ContinueOnPreRequisitesResult();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.installerForm.BypassPreRequisitesCheck();
        }

        /// <summary>
        /// Enter and leave call FormHelper as a pair, so the button's hover appearance is applied
        /// and then removed.
        /// </summary>
        private void continueButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(this.continueButton);
        }

        private void continueButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(this.continueButton);
        }
        /// <summary>
        /// Wired in the designer to minPicture; the form performs the minimize.
        /// </summary>
        private void minPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MinimizedForm();            
        }

        private void maxPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MaximizedForm();            
        }

        /// <summary>
        /// Wired to closePicture; the form decides how the installer closes.
        /// </summary>
        private void closePicture_Click(object sender, EventArgs e)
        {
            this.installerForm.CloseInstaller();            
        }

        /// <summary>
        /// The logo and the control background forward the same MouseEventArgs, so the form's drag
        /// tracking sees one down, move and up sequence whichever surface is pressed.
        /// </summary>
        private void logoPicture_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void logoPicture_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void logoPicture_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }

        private void PreRequisitesCheckResult_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void PreRequisitesCheckResult_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void PreRequisitesCheckResult_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }

        private void ignoreButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(this.ignoreButton);
        }

        /// <summary>
        /// Bound to MouseClick rather than Click, so unlike continueButton it reacts only to mouse
        /// clicks, not to keyboard activation.
        /// </summary>
        private void ignoreButton_MouseClick(object sender, MouseEventArgs e)
        {
            
            this.installerForm.BypassPreRequisitesCheck();
        }

        /// <summary>
        /// Paired with ignoreButton_MouseEnter to restore the button's normal look.
        /// </summary>
        private void ignoreButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(this.ignoreButton);
        }
    }
}
