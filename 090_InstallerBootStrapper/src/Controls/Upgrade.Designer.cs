namespace InstallerBootStrapper.Controls
{
    partial class Upgrade
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.continueButton = new System.Windows.Forms.Button();
            this.versionLabel = new System.Windows.Forms.Label();
            this.componentText = new System.Windows.Forms.TextBox();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            this.reviewInstallationSettingsCheck = new System.Windows.Forms.CheckBox();
            this.buildLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // logoPicture
            // 
            this.logoPicture.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenLogo;
            this.logoPicture.Location = new System.Drawing.Point(0, 14);
            this.logoPicture.Margin = new System.Windows.Forms.Padding(0);
            this.logoPicture.Name = "logoPicture";
            this.logoPicture.Size = new System.Drawing.Size(237, 49);
            this.logoPicture.TabIndex = 7;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::InstallerBootStrapper.Properties.Resources.InstallGearUp;
            this.pictureBox1.Location = new System.Drawing.Point(56, 142);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 31);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.Color.White;
            this.cancelButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenBlank;
            this.cancelButton.Location = new System.Drawing.Point(40, 292);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(153, 44);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "&CANCEL";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseEnter += new System.EventHandler(this.cancelButton_MouseEnter);
            this.cancelButton.MouseLeave += new System.EventHandler(this.cancelButton_MouseLeave);
            // 
            // continueButton
            // 
            this.continueButton.BackColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.BorderSize = 0;
            this.continueButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.continueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.continueButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.continueButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.continueButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            this.continueButton.Location = new System.Drawing.Point(541, 292);
            this.continueButton.Margin = new System.Windows.Forms.Padding(4);
            this.continueButton.Name = "continueButton";
            this.continueButton.Size = new System.Drawing.Size(153, 44);
            this.continueButton.TabIndex = 0;
            this.continueButton.Text = "C&ONTINUE";
            this.continueButton.UseVisualStyleBackColor = false;
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            this.continueButton.MouseEnter += new System.EventHandler(this.continueButton_MouseEnter);
            this.continueButton.MouseLeave += new System.EventHandler(this.continueButton_MouseLeave);
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Font = new System.Drawing.Font("Barlow", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.versionLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.versionLabel.Location = new System.Drawing.Point(104, 201);
            this.versionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(130, 31);
            this.versionLabel.TabIndex = 3;
            this.versionLabel.Text = "Selrifen X.Y";
            // 
            // componentText
            // 
            this.componentText.BackColor = System.Drawing.Color.White;
            this.componentText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.componentText.Enabled = false;
            this.componentText.Font = new System.Drawing.Font("Barlow", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.componentText.Location = new System.Drawing.Point(99, 133);
            this.componentText.Margin = new System.Windows.Forms.Padding(4);
            this.componentText.Multiline = true;
            this.componentText.Name = "componentText";
            this.componentText.Size = new System.Drawing.Size(593, 64);
            this.componentText.TabIndex = 2;
            this.componentText.Text = "Your Data Collector and Application Server will be upgraded to:";
            // 
            // closePicture
            // 
            this.closePicture.Image = global::InstallerBootStrapper.Properties.Resources.CloseIcon;
            this.closePicture.Location = new System.Drawing.Point(677, 25);
            this.closePicture.Margin = new System.Windows.Forms.Padding(4);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new System.Drawing.Size(20, 18);
            this.closePicture.TabIndex = 32;
            this.closePicture.TabStop = false;
            this.closePicture.Click += new System.EventHandler(this.closePicture_Click);
            // 
            // minPicture
            // 
            this.minPicture.Image = global::InstallerBootStrapper.Properties.Resources.Minimized;
            this.minPicture.Location = new System.Drawing.Point(633, 25);
            this.minPicture.Margin = new System.Windows.Forms.Padding(4);
            this.minPicture.Name = "minPicture";
            this.minPicture.Size = new System.Drawing.Size(20, 18);
            this.minPicture.TabIndex = 30;
            this.minPicture.TabStop = false;
            this.minPicture.Click += new System.EventHandler(this.minPicture_Click);
            // 
            // reviewInstallationSettingsCheck
            // 
            this.reviewInstallationSettingsCheck.AutoSize = true;
            this.reviewInstallationSettingsCheck.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reviewInstallationSettingsCheck.ForeColor = System.Drawing.SystemColors.WindowText;
            this.reviewInstallationSettingsCheck.Location = new System.Drawing.Point(56, 357);
            this.reviewInstallationSettingsCheck.Margin = new System.Windows.Forms.Padding(4);
            this.reviewInstallationSettingsCheck.Name = "reviewInstallationSettingsCheck";
            this.reviewInstallationSettingsCheck.Size = new System.Drawing.Size(262, 28);
            this.reviewInstallationSettingsCheck.TabIndex = 33;
            this.reviewInstallationSettingsCheck.Text = " Review installation settings";
            this.reviewInstallationSettingsCheck.UseVisualStyleBackColor = true;
            this.reviewInstallationSettingsCheck.Click += new System.EventHandler(this.reviewInstallationSettingsCheck_CheckClicked);
            // 
            // buildLabel
            // 
            this.buildLabel.AutoSize = true;
            this.buildLabel.Font = new System.Drawing.Font("Barlow", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buildLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buildLabel.Location = new System.Drawing.Point(107, 228);
            this.buildLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.buildLabel.Name = "buildLabel";
            this.buildLabel.Size = new System.Drawing.Size(83, 19);
            this.buildLabel.TabIndex = 34;
            this.buildLabel.Text = "Selrifen X.Y";
            // 
            // Upgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.buildLabel);
            this.Controls.Add(this.reviewInstallationSettingsCheck);
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.componentText);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.logoPicture);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Upgrade";
            this.Size = new System.Drawing.Size(728, 389);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Upgrade_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Upgrade_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Upgrade_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button continueButton;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.TextBox componentText;
        private System.Windows.Forms.PictureBox closePicture;
        private System.Windows.Forms.PictureBox minPicture;
        private System.Windows.Forms.CheckBox reviewInstallationSettingsCheck;
        private System.Windows.Forms.Label buildLabel;
    }
}
