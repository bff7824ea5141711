/*
 * Shows an installer's license-agreement step inside a host form. The license text is loaded into
 * a read-only rich text box, and the Next button does nothing until the acceptance box is checked.
 * Clicking Next stores the chosen install option on the host's install properties, hides this
 * control and asks the host to advance. Radio buttons shown by the advanced-options toggle choose
 * between installing both parts, the application only or data collection only. Cancel, minimize,
 * close and mouse press, move and release events are passed on to the host form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DbCustomAction;
using InstallerBootStrapper.Helpers;
using InstallerBootStrapper.Properties;
namespace InstallerBootStrapper.Controls;
public class LicenseAgreement : UserControl
{
    /// <summary>
    /// Flipped by the advanced-options button. It starts false, so the option radios begin hidden.
    /// </summary>
    private bool advancedOptionSelected;
    private InstallerForm installerForm;
    /// <summary>
    /// Records whether Next's handlers are attached, so enabling twice in a row does not subscribe
    /// them twice and make one click advance twice.
    /// </summary>
    private bool nextButtonEventSet;
    private IContainer components;
    private PictureBox logoPicture;
    private Label LicenseReadLabel;
    private RichTextBox licenseRTF;
    private CheckBox acceptedLicense;
    private Button nextButton;
    private Button cancelButton;
    private Button printButton;
    private RadioButton installAppServerRadio;
    private RadioButton installDcsRadio;
    private RadioButton installBothRadio;
    private Button advancedOptionButton;
    private Panel panel1;
    private PictureBox minPicture;
    private PictureBox closePicture;
    private Label legalLanguageLabel_1;
    private LinkLabel legalLink;
    private Label versionLabel;
    private Label buildLabel;
    /// <summary>
    /// Chains to the private constructor first, so all controls exist before fonts and labels are
    /// changed. A null form is rejected because nearly every handler forwards to it.
    /// </summary>
    public LicenseAgreement(InstallerForm installerForm)
        : this()
    {
        if(installerForm == null)
        {
            throw new ApplicationException("Null installer form reference");
        }
        this.installerForm = installerForm;
        // Fonts are replaced only when the host supplies this collection; otherwise the designer
        // fonts stay. Its first family is used at size 14 for the main controls and size 12 for
        // the legal text.
        var privateFontCollection = this.installerForm.BarlowRegular;
        if(privateFontCollection != null)
        {
            var font = new Font(privateFontCollection.Families[0], this.installerForm.InstallProperties.BarlowFontSize14);
            LicenseReadLabel.Font = font;
            acceptedLicense.Font = font;
            advancedOptionButton.Font = font;
            installBothRadio.Font = font;
            installAppServerRadio.Font = font;
            installDcsRadio.Font = font;
            nextButton.Font = font;
            cancelButton.Font = font;
            printButton.Font = font;
            var font2 = new Font(privateFontCollection.Families[0], this.installerForm.InstallProperties.BarlowFontSize12);
            legalLanguageLabel_1.Font = font2;
            legalLink.Font = font2;
        }

        versionLabel.Text = SupportedDbVersions.GetProductVersion();
        buildLabel.Text = SupportedDbVersions.GetBuildNumber();

    }
    /// <summary>
    /// Next starts disabled because the acceptance box starts unchecked, and the radios start
    /// hidden because the toggle flag starts false.
    /// </summary>
    private LicenseAgreement()
    {
        InitializeComponent();
        licenseRTF.Rtf = Resources.EULA;
        ShowHideAdvancedOptions(advancedOptionSelected);
        EnableDisaleNextButton(false);
        Dock = DockStyle.Fill;
        licenseRTF.Focus();

    }
    private void ShowHideAdvancedOptions(bool showHide)
    {
        installBothRadio.Visible = installAppServerRadio.Visible = installDcsRadio.Visible = showHide;
    }
    private void EnableDisableAdvancedOptions(bool enabled)
    {
        installBothRadio.Enabled = installAppServerRadio.Enabled = installDcsRadio.Enabled = enabled;
    }
    /// <summary>
    /// Enabling is guarded by the flag, but disabling always detaches. Detaching a handler that is
    /// not attached has no effect, so checking, unchecking and checking again leaves exactly one
    /// click subscription.
    /// </summary>
    private void EnableDisaleNextButton(bool enabled)
    {
        if(enabled)
        {
            if(!nextButtonEventSet)
            {
                nextButtonEventSet = true;
                nextButton.Image = Resources.SelrifenYellow;
                nextButton.ForeColor = Color.Black;
                nextButton.Click += nextButtonClick;
                nextButton.MouseEnter += nextButtonMouseEnter;
                nextButton.MouseLeave += nextButtonMouseLeave;
            }
        }
        else
        {
            nextButtonEventSet = false;
            nextButton.Image = Resources.SelrifenButtonDisable;
            nextButton.ForeColor = Color.White;
            nextButton.Click -= nextButtonClick;
            nextButton.MouseEnter -= nextButtonMouseEnter;
            nextButton.MouseLeave -= nextButtonMouseLeave;
        }
    }
    private void acceptedLicense_CheckedChanged(object sender, EventArgs e)
    {
        EnableDisaleNextButton(acceptedLicense.Checked);
    }
    private InstallOption GetInstallOption()
    {
        // Precedence is data collection, then application, otherwise Both. If the options are
        // never shown, the designer's checked Both radio stays selected, so the result is Both.
        return !installDcsRadio.Checked ? !installAppServerRadio.Checked ? InstallOption.Both : InstallOption.AppServerOnly : InstallOption.DataCollectorOnly;
    }
    private void nextButtonClick(object sender, EventArgs e)
    {
        // Saving has to happen before the host advances, because the next step reads the option
        // from the shared install properties.
        SaveData();
        Hide();
        installerForm.NextOnLicenseAgreement();
    }
    private bool SaveData()
    {
        installerForm.InstallProperties.InstallOption = GetInstallOption();
        return true;
    }
    private void cancelButton_Click(object sender, EventArgs e)
    {
        installerForm.ClickCancel();
    }
    private void advancedOptionButton_Click(object sender, EventArgs e)
    {
        advancedOptionSelected = !advancedOptionSelected;
        advancedOptionButton.Image = advancedOptionSelected ? Resources.Vector : Resources.chevron_right;
        ShowHideAdvancedOptions(advancedOptionSelected);
    }
    private void printButton_Click(object sender, EventArgs e)
    {
        // Printing happens only if the dialog returns OK. It then runs the shell print-to verb on
        // an RTF file resolved against the current working directory. The printer name is quoted
        // so a name containing spaces stays one argument.
        using var printDialog = new PrintDialog();
        if(printDialog.ShowDialog() == DialogResult.OK)
        {
            Process.Start(new ProcessStartInfo
            {
                Verb = "Printto",
                CreateNoWindow = true,
                FileName = ".\\EULA.rtf",
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = "\"" + printDialog.PrinterSettings.PrinterName + "\""
            });
        }
    }
    /// <summary>
    /// Checking the acceptance box raises CheckedChanged, which enables Next. The flag checks
    /// exactly one radio: true selects data collection, false selects the application. Locking and
    /// hiding the options keeps that choice fixed.
    /// </summary>
    public void SetToReInstall(bool reInstallDcs)
    {
        acceptedLicense.Checked = true;
        installBothRadio.Checked = false;
        installDcsRadio.Checked = reInstallDcs;
        installAppServerRadio.Checked = !reInstallDcs;
        advancedOptionButton.Enabled = false;
        EnableDisableAdvancedOptions(false);
        ShowHideAdvancedOptions(false);
    }
    private void nextButtonMouseEnter(object sender, EventArgs e)
    {
        FormHelper.MouseOverButton(nextButton);
    }
    private void nextButtonMouseLeave(object sender, EventArgs e)
    {
        FormHelper.MouseExitButton(nextButton);
    }
    private void cancelButton_MouseEnter(object sender, EventArgs e)
    {
        FormHelper.MouseOverButton(cancelButton);
    }
    private void cancelButton_MouseLeave(object sender, EventArgs e)
    {
        // Cancel passes its resting image to the exit helper, while Next's leave handler passes
        // none.
        FormHelper.MouseExitButton(cancelButton, Resources.SelrifenBlank);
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
    /// <summary>
    /// The logo and the control background both forward press, move and release to the host. This
    /// lets the host handle those mouse gestures over either area.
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
    private void LicenseAgreement_MouseDown(object sender, MouseEventArgs e)
    {
        installerForm.MouseDownInForm(e);
    }
    private void LicenseAgreement_MouseMove(object sender, MouseEventArgs e)
    {
        installerForm.MouseMoveInForm(e);
    }
    private void LicenseAgreement_MouseUp(object sender, MouseEventArgs e)
    {
        installerForm.MouseUpInForm(e);
    }

    private void LegalLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Process.Start("https://www.Selrifen.com/terms-conditions/");
    }

    /// <summary>
    /// The designer's components container is released only when disposing is true, that is, when
    /// Dispose is called explicitly rather than from a finalizer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if(disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// The designer layout never wires Next's Click. That handler is attached and detached only in
    /// EnableDisaleNextButton, so subscribing it here as well would make one click fire twice.
    /// </summary>
    private void InitializeComponent()
    {
        LicenseReadLabel = new Label();
        licenseRTF = new RichTextBox();
        acceptedLicense = new CheckBox();
        installAppServerRadio = new RadioButton();
        installDcsRadio = new RadioButton();
        installBothRadio = new RadioButton();
        printButton = new Button();
        cancelButton = new Button();
        nextButton = new Button();
        logoPicture = new PictureBox();
        advancedOptionButton = new Button();
        panel1 = new Panel();
        minPicture = new PictureBox();
        closePicture = new PictureBox();
        legalLanguageLabel_1 = new Label();
        legalLink = new LinkLabel();
        versionLabel = new Label();
        buildLabel = new Label();
        ((System.ComponentModel.ISupportInitialize)logoPicture).BeginInit();
        panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)minPicture).BeginInit();
        ((System.ComponentModel.ISupportInitialize)closePicture).BeginInit();
        SuspendLayout();
        LicenseReadLabel.AutoSize = true;
        LicenseReadLabel.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        LicenseReadLabel.Location = new Point(14, 136);
        LicenseReadLabel.Name = "LicenseReadLabel";
        LicenseReadLabel.Size = new Size(618, 24);
        LicenseReadLabel.TabIndex = 2;
        LicenseReadLabel.Text = "License agreement - Please read the following license agreement carefully";
        licenseRTF.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        licenseRTF.Location = new Point(14, 158);
        licenseRTF.Name = "licenseRTF";
        licenseRTF.ReadOnly = true;
        licenseRTF.Size = new Size(492, 154);
        licenseRTF.TabIndex = 20;
        licenseRTF.TabStop = false;
        licenseRTF.Text = "";
        acceptedLicense.AutoSize = true;
        acceptedLicense.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        acceptedLicense.Location = new Point(15, 362);
        acceptedLicense.Name = "acceptedLicense";
        acceptedLicense.Size = new Size(409, 28);
        acceptedLicense.TabIndex = 0;
        acceptedLicense.Text = "I &accept the terms in the License Agreement   ";
        acceptedLicense.UseVisualStyleBackColor = true;
        acceptedLicense.CheckedChanged += acceptedLicense_CheckedChanged;
        installAppServerRadio.AutoSize = true;
        installAppServerRadio.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        installAppServerRadio.Location = new Point(3, 20);
        installAppServerRadio.Name = "installAppServerRadio";
        installAppServerRadio.Size = new Size(280, 28);
        installAppServerRadio.TabIndex = 1;
        installAppServerRadio.TabStop = true;
        installAppServerRadio.Text = "Install Selrifen &Application only";
        installAppServerRadio.UseVisualStyleBackColor = true;
        installDcsRadio.AutoSize = true;
        installDcsRadio.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        installDcsRadio.Location = new Point(3, 43);
        installDcsRadio.Name = "installDcsRadio";
        installDcsRadio.Size = new Size(312, 28);
        installDcsRadio.TabIndex = 2;
        installDcsRadio.TabStop = true;
        installDcsRadio.Text = "Install Selrifen &Data Collection only";
        installDcsRadio.UseVisualStyleBackColor = true;
        installBothRadio.AutoSize = true;
        installBothRadio.Checked = true;
        installBothRadio.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        installBothRadio.Location = new Point(3, -3);
        installBothRadio.Name = "installBothRadio";
        installBothRadio.Size = new Size(447, 28);
        installBothRadio.TabIndex = 0;
        installBothRadio.TabStop = true;
        installBothRadio.Text = "Install &both Selrifen Data Collection and Application";
        installBothRadio.UseVisualStyleBackColor = true;
        printButton.BackColor = SystemColors.Window;
        printButton.FlatAppearance.BorderColor = Color.White;
        printButton.FlatAppearance.BorderSize = 0;
        printButton.FlatAppearance.MouseDownBackColor = Color.White;
        printButton.FlatAppearance.MouseOverBackColor = Color.White;
        printButton.FlatStyle = FlatStyle.Flat;
        printButton.Font = new Font("Barlow Medium", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        printButton.ForeColor = Color.FromArgb(51, 141, 180);
        printButton.Image = Resources.Print;
        printButton.Location = new Point(421, 356);
        printButton.Name = "printButton";
        printButton.Size = new Size(90, 35);
        printButton.TabIndex = 1;
        printButton.Text = "&PRINT";
        printButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        printButton.UseVisualStyleBackColor = false;
        printButton.Click += printButton_Click;
        cancelButton.BackColor = Color.White;
        cancelButton.FlatAppearance.BorderColor = Color.White;
        cancelButton.FlatAppearance.BorderSize = 0;
        cancelButton.FlatAppearance.MouseDownBackColor = Color.White;
        cancelButton.FlatAppearance.MouseOverBackColor = Color.White;
        cancelButton.FlatStyle = FlatStyle.Flat;
        cancelButton.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        cancelButton.Image = Resources.SelrifenBlank;
        cancelButton.Location = new Point(29, 547);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new Size(115, 36);
        cancelButton.TabIndex = 4;
        cancelButton.Text = "&CANCEL";
        cancelButton.UseVisualStyleBackColor = false;
        cancelButton.Click += cancelButton_Click;
        cancelButton.MouseEnter += cancelButton_MouseEnter;
        cancelButton.MouseLeave += cancelButton_MouseLeave;
        nextButton.BackColor = Color.White;
        nextButton.FlatAppearance.BorderColor = Color.FromArgb(253, 208, 49);
        nextButton.FlatAppearance.BorderSize = 0;
        nextButton.FlatAppearance.MouseDownBackColor = Color.White;
        nextButton.FlatAppearance.MouseOverBackColor = Color.White;
        nextButton.FlatStyle = FlatStyle.Flat;
        nextButton.Font = new Font("Barlow", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        nextButton.ForeColor = SystemColors.ControlText;
        nextButton.Image = Resources.SelrifenButtonDisable;
        nextButton.Location = new Point(406, 547);
        nextButton.Margin = new Padding(0);
        nextButton.Name = "nextButton";
        nextButton.Size = new Size(115, 36);
        nextButton.TabIndex = 5;
        nextButton.Text = "&NEXT";
        nextButton.UseVisualStyleBackColor = false;
        logoPicture.BackColor = Color.White;
        logoPicture.Image = Resources.SelrifenLogo;
        logoPicture.Location = new Point(0, 11);
        logoPicture.Margin = new Padding(0);
        logoPicture.Name = "logoPicture";
        logoPicture.Size = new Size(178, 40);
        logoPicture.SizeMode = PictureBoxSizeMode.CenterImage;
        logoPicture.TabIndex = 0;
        logoPicture.TabStop = false;
        logoPicture.MouseDown += logoPicture_MouseDown;
        logoPicture.MouseMove += logoPicture_MouseMove;
        logoPicture.MouseUp += logoPicture_MouseUp;
        advancedOptionButton.BackColor = SystemColors.Window;
        advancedOptionButton.FlatAppearance.BorderColor = Color.White;
        advancedOptionButton.FlatAppearance.BorderSize = 0;
        advancedOptionButton.FlatAppearance.MouseDownBackColor = Color.White;
        advancedOptionButton.FlatAppearance.MouseOverBackColor = Color.White;
        advancedOptionButton.FlatStyle = FlatStyle.Flat;
        advancedOptionButton.Font = new Font("Trebuchet MS", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        advancedOptionButton.ForeColor = Color.FromArgb(51, 141, 180);
        advancedOptionButton.Image = Resources.chevron_right;
        advancedOptionButton.Location = new Point(18, 408);
        advancedOptionButton.Name = "advancedOptionButton";
        advancedOptionButton.Size = new Size(170, 28);
        advancedOptionButton.TabIndex = 2;
        advancedOptionButton.Text = "Advanced &options";
        advancedOptionButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        advancedOptionButton.UseVisualStyleBackColor = false;
        advancedOptionButton.Click += advancedOptionButton_Click;
        panel1.BackColor = SystemColors.Window;
        panel1.Controls.Add(installBothRadio);
        panel1.Controls.Add(installAppServerRadio);
        panel1.Controls.Add(installDcsRadio);
        panel1.Location = new Point(50, 444);
        panel1.Name = "panel1";
        panel1.Size = new Size(413, 74);
        panel1.TabIndex = 3;
        minPicture.Image = Resources.Minimized;
        minPicture.Location = new Point(475, 20);
        minPicture.Name = "minPicture";
        minPicture.Size = new Size(15, 15);
        minPicture.TabIndex = 21;
        minPicture.TabStop = false;
        minPicture.Click += minPicture_Click;
        closePicture.Image = Resources.CloseIcon;
        closePicture.Location = new Point(508, 20);
        closePicture.Name = "closePicture";
        closePicture.Size = new Size(15, 15);
        closePicture.TabIndex = 23;
        closePicture.TabStop = false;
        closePicture.Click += closePicture_Click;
        legalLanguageLabel_1.AutoSize = true;
        legalLanguageLabel_1.Font = new Font("Barlow", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, 0);
        legalLanguageLabel_1.Location = new Point(14, 321);
        legalLanguageLabel_1.Name = "legalLanguageLabel_1";
        legalLanguageLabel_1.Size = new Size(623, 38);
        legalLanguageLabel_1.TabIndex = 24;
        legalLanguageLabel_1.Text = "Selrifen may modify any of the terms and conditions contained in this License at any time and in \r\nits sole discretion by posting the revised terms at ";
        legalLink.ActiveLinkColor = Color.FromArgb(51, 141, 180);
        legalLink.AutoSize = true;
        legalLink.Font = new Font("Barlow", 8.999999F, FontStyle.Regular, GraphicsUnit.Point, 0);
        legalLink.LinkBehavior = LinkBehavior.AlwaysUnderline;
        legalLink.LinkColor = Color.FromArgb(51, 141, 180);
        legalLink.Location = new Point(269, 336);
        legalLink.Name = "legalLink";
        legalLink.Size = new Size(211, 19);
        legalLink.TabIndex = 25;
        legalLink.TabStop = true;
        legalLink.Text = "Selrifen.com/terms-conditions/";
        legalLink.VisitedLinkColor = Color.FromArgb(51, 141, 180);
        legalLink.LinkClicked += LegalLink_LinkClicked;
        versionLabel.AutoSize = true;
        versionLabel.Font = new Font("Barlow", 13.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
        versionLabel.ForeColor = Color.FromArgb(51, 141, 180);
        versionLabel.Location = new Point(27, 61);
        versionLabel.Margin = new Padding(4, 0, 4, 0);
        versionLabel.Name = "versionLabel";
        versionLabel.Size = new Size(125, 29);
        versionLabel.TabIndex = 26;
        versionLabel.Text = "Selrifen X.Y";
        buildLabel.AutoSize = true;
        buildLabel.Font = new Font("Barlow", 8.999999F, FontStyle.Italic, GraphicsUnit.Point, 0);
        buildLabel.Location = new Point(29, 84);
        buildLabel.Name = "buildLabel";
        buildLabel.Size = new Size(44, 19);
        buildLabel.TabIndex = 27;
        buildLabel.Text = "Build ";
        AutoScaleDimensions = new SizeF(8F, 18F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = SystemColors.ButtonHighlight;
        BorderStyle = BorderStyle.Fixed3D;
        Controls.Add(buildLabel);
        Controls.Add(versionLabel);
        Controls.Add(legalLink);
        Controls.Add(legalLanguageLabel_1);
        Controls.Add(closePicture);
        Controls.Add(minPicture);
        Controls.Add(panel1);
        Controls.Add(advancedOptionButton);
        Controls.Add(printButton);
        Controls.Add(cancelButton);
        Controls.Add(nextButton);
        Controls.Add(acceptedLicense);
        Controls.Add(licenseRTF);
        Controls.Add(LicenseReadLabel);
        Controls.Add(logoPicture);
        Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        Margin = new Padding(0);
        Name = "LicenseAgreement";
        Size = new Size(569, 605);
        MouseDown += LicenseAgreement_MouseDown;
        MouseMove += LicenseAgreement_MouseMove;
        MouseUp += LicenseAgreement_MouseUp;
        ((System.ComponentModel.ISupportInitialize)logoPicture).EndInit();
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)minPicture).EndInit();
        ((System.ComponentModel.ISupportInitialize)closePicture).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
