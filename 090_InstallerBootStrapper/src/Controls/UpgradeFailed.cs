/*
 * Shows the upgrade failure screen inside the installer's main form. The public constructor takes
 * that form, builds the controls through the private constructor, and swaps in fonts from the
 * form's private font collection when one is loaded. ShowUpgradeStatus reads which components were
 * chosen for upgrade and the install result flags held on the form, builds the reason line, and
 * then shows the control. The buttons, the icons and mouse events on the logo and background are
 * all passed back to the form, which owns closing, minimizing and mouse handling.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using InstallerBootStrapper.Helpers;

namespace InstallerBootStrapper.Controls
{
    public class UpgradeFailed : UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set only by the public constructor and used by every handler; the private constructor
        /// alone leaves it null.
        /// </summary>
        private InstallerForm installerForm;
        private PictureBox logoPicture;
        private Button doneButton;
        private Label failedLabel;
        private Label contactSelrifenLabel;
        private PictureBox errorPicture;
        private Label failedReasonLabel;
        private TextBox failedDescriptionText;
        private PictureBox closePicture;
        private PictureBox minPicture;

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so the labels and button exist before
        /// their fonts are replaced below.
        /// </summary>
        public UpgradeFailed(InstallerForm installerForm)
            : this()
        {
            if (installerForm == null)
            {
                // A null form is rejected up front because every handler calls into it.
                throw new ApplicationException("Null installer form reference");
            }
            else
            {
                this.installerForm = installerForm;
                PrivateFontCollection barlowRegular = this.installerForm.BarlowRegular;
                // Without the collection the designer fonts stay in place.
                if(barlowRegular != null)
                {
                    // Uses the first family of the collection at the size the install properties
                    // give; the heading gets a second, larger size below.
                    Font newFont = new Font(barlowRegular.Families[0], (float)this.installerForm.InstallProperties.BarlowFontSize14);

                    contactSelrifenLabel.Font = newFont;
                    doneButton.Font = newFont;
                    failedReasonLabel.Font = newFont;
                    failedDescriptionText.Font = newFont;

                    newFont = new Font(barlowRegular.Families[0], (float)this.installerForm.InstallProperties.BarlowFontSize19);
                    failedLabel.Font = newFont;
                }
            }
        }

        private UpgradeFailed()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Done and the close icon both end the installer through the form.
        /// </summary>
        private void doneButton_Click(object sender, EventArgs e)
        {
            this.installerForm.CloseInstaller();
        }

        /// <summary>
        /// Builds the text after "Failed to upgrade" from the chosen components and the result
        /// flags, sets it on the reason label, then shows the control.
        /// </summary>
        public void ShowUpgradeStatus()
        {
            var sb = new System.Text.StringBuilder();

            // With both components chosen, DCS is named first whenever its install never started
            // or did not upgrade.
            if (installerForm.UpgradeDataCollection && installerForm.UpgradeAppServer)
            {
                if (!installerForm.InstallProperties.InstallResult.StartedDcsInstall || !installerForm.InstallProperties.InstallResult.UpgradedDcs)
                {
                    sb.Append(InstallerBootStrapper.Properties.Resources.DCS);
                }

                // A never-started app server is reported ahead of the DCS outcome. For example,
                // with DCS failed the reason becomes the DCS resource followed by ". AppServer
                // upgrade not started".
                if (!installerForm.InstallProperties.InstallResult.StartedAppServerInstall)
                {
                    sb.Append(string.Format(". {0} upgrade not started", InstallerBootStrapper.Properties.Resources.AppServer));
                }
                else if (!installerForm.InstallProperties.InstallResult.UpgradedDcs)
                {
                    // This branch runs when the app server started but DCS failed. If both failed
                    // the reason is "DCS and AppServer"; if the app server upgraded it is "DCS
                    // (AppServer upgraded)".
                    if (!installerForm.InstallProperties.InstallResult.UpgradedAppServer)
                    {
                        sb.Append(string.Format(" and {0}", InstallerBootStrapper.Properties.Resources.AppServer));
                    }
                    else
                    {
                        sb.Append(string.Format(" ({0} upgraded)", InstallerBootStrapper.Properties.Resources.AppServer));
                    }
                }
                else
                {
                    // DCS upgraded here, so only the app server is named when it failed, and the
                    // DCS note follows either way. If DCS started and both upgraded, the reason is
                    // just " (DCS upgraded)".
                    if (!installerForm.InstallProperties.InstallResult.UpgradedAppServer)
                    {
                        sb.Append(InstallerBootStrapper.Properties.Resources.AppServer);
                    }

                    sb.Append(string.Format(" ({0} upgraded)", InstallerBootStrapper.Properties.Resources.DCS));
                }
            }
            else if (installerForm.UpgradeDataCollection)
            {
                // With only one component chosen, it is named when its install never started or
                // did not upgrade; otherwise the reason stays empty.
                if (!installerForm.InstallProperties.InstallResult.StartedDcsInstall || !installerForm.InstallProperties.InstallResult.UpgradedDcs)
                {
                    sb.Append(InstallerBootStrapper.Properties.Resources.DCS);
                }
            }
            else if (installerForm.UpgradeAppServer)
            {
                if (!installerForm.InstallProperties.InstallResult.StartedAppServerInstall || !installerForm.InstallProperties.InstallResult.UpgradedAppServer)
                {
                    sb.Append(InstallerBootStrapper.Properties.Resources.AppServer);
                }
            }

            // With neither component chosen, or nothing found failed, the label reads "Failed to
            // upgrade " with nothing after it.
            this.failedReasonLabel.Text = string.Format("Failed to upgrade {0}", sb.ToString());

            this.Show();
        }

        private void doneButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(doneButton);
        }

        private void doneButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(doneButton);
        }

        private void minPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MinimizedForm();
        }

        private void maxPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MaximizedForm();
        }

        private void closePicture_Click(object sender, EventArgs e)
        {
            this.installerForm.CloseInstaller();
        }

        /// <summary>
        /// Logo and background mouse events go to the form, so presses and moves there are handled
        /// the same as on the form itself.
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

        private void UpgradeFailed_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void UpgradeFailed_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void UpgradeFailed_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }
        /// <summary>
        /// Releases the designer components container when disposing managed state, then lets the
        /// base control release its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The minimize icon starts hidden, and only the done button, the icons,
        /// the logo and the control background get event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.doneButton = new System.Windows.Forms.Button();
            this.failedLabel = new System.Windows.Forms.Label();
            this.contactSelrifenLabel = new System.Windows.Forms.Label();
            this.errorPicture = new System.Windows.Forms.PictureBox();
            this.failedReasonLabel = new System.Windows.Forms.Label();
            this.failedDescriptionText = new System.Windows.Forms.TextBox();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // logoPicture
            // 
            this.logoPicture.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenLogo;
            this.logoPicture.Location = new System.Drawing.Point(0, 11);
            this.logoPicture.Margin = new System.Windows.Forms.Padding(0);
            this.logoPicture.Name = "logoPicture";
            this.logoPicture.Size = new System.Drawing.Size(178, 40);
            this.logoPicture.TabIndex = 1;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseUp);
            // 
            // doneButton
            // 
            this.doneButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.doneButton.FlatAppearance.BorderSize = 0;
            this.doneButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.doneButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.doneButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.doneButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doneButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.doneButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            this.doneButton.Location = new System.Drawing.Point(403, 240);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(115, 36);
            this.doneButton.TabIndex = 0;
            this.doneButton.Text = "&DONE";
            this.doneButton.UseVisualStyleBackColor = true;
            this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
            this.doneButton.MouseEnter += new System.EventHandler(this.doneButton_MouseEnter);
            this.doneButton.MouseLeave += new System.EventHandler(this.doneButton_MouseLeave);
            // 
            // failedLabel
            // 
            this.failedLabel.AutoSize = true;
            this.failedLabel.Font = new System.Drawing.Font("Barlow", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.failedLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.failedLabel.Location = new System.Drawing.Point(46, 79);
            this.failedLabel.Name = "failedLabel";
            this.failedLabel.Size = new System.Drawing.Size(221, 27);
            this.failedLabel.TabIndex = 1;
            this.failedLabel.Text = "The upgrade has failed.";
            // 
            // contactSelrifenLabel
            // 
            this.contactSelrifenLabel.AutoSize = true;
            this.contactSelrifenLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contactSelrifenLabel.Location = new System.Drawing.Point(46, 112);
            this.contactSelrifenLabel.Name = "contactSelrifenLabel";
            this.contactSelrifenLabel.Size = new System.Drawing.Size(213, 19);
            this.contactSelrifenLabel.TabIndex = 2;
            this.contactSelrifenLabel.Text = "Please contact Selrifen support.";
            // 
            // errorPicture
            // 
            this.errorPicture.Image = global::InstallerBootStrapper.Properties.Resources.error_icon;
            this.errorPicture.Location = new System.Drawing.Point(48, 151);
            this.errorPicture.Name = "errorPicture";
            this.errorPicture.Size = new System.Drawing.Size(18, 18);
            this.errorPicture.TabIndex = 14;
            this.errorPicture.TabStop = false;
            // 
            // failedReasonLabel
            // 
            this.failedReasonLabel.AutoSize = true;
            this.failedReasonLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.failedReasonLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.failedReasonLabel.Location = new System.Drawing.Point(75, 150);
            this.failedReasonLabel.Name = "failedReasonLabel";
            this.failedReasonLabel.Size = new System.Drawing.Size(17, 19);
            this.failedReasonLabel.TabIndex = 15;
            this.failedReasonLabel.Text = "d";
            // 
            // failedDescriptionText
            // 
            this.failedDescriptionText.BackColor = System.Drawing.Color.White;
            this.failedDescriptionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.failedDescriptionText.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.failedDescriptionText.Location = new System.Drawing.Point(75, 176);
            this.failedDescriptionText.Multiline = true;
            this.failedDescriptionText.Name = "failedDescriptionText";
            this.failedDescriptionText.Size = new System.Drawing.Size(438, 39);
            this.failedDescriptionText.TabIndex = 16;
            this.failedDescriptionText.TabStop = false;
            // 
            // closePicture
            // 
            this.closePicture.Image = global::InstallerBootStrapper.Properties.Resources.CloseIcon;
            this.closePicture.Location = new System.Drawing.Point(508, 20);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new System.Drawing.Size(15, 15);
            this.closePicture.TabIndex = 35;
            this.closePicture.TabStop = false;
            this.closePicture.Click += new System.EventHandler(this.closePicture_Click);
            // 
            // minPicture
            // 
            this.minPicture.Image = global::InstallerBootStrapper.Properties.Resources.Minimized;
            this.minPicture.Location = new System.Drawing.Point(475, 20);
            this.minPicture.Name = "minPicture";
            this.minPicture.Size = new System.Drawing.Size(15, 15);
            this.minPicture.TabIndex = 33;
            this.minPicture.TabStop = false;
            this.minPicture.Visible = false;
            this.minPicture.Click += new System.EventHandler(this.minPicture_Click);
            // 
            // UpgradeFailed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.failedDescriptionText);
            this.Controls.Add(this.failedReasonLabel);
            this.Controls.Add(this.errorPicture);
            this.Controls.Add(this.contactSelrifenLabel);
            this.Controls.Add(this.failedLabel);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.logoPicture);
            this.Name = "UpgradeFailed";
            this.Size = new System.Drawing.Size(569, 605);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UpgradeFailed_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UpgradeFailed_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UpgradeFailed_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
