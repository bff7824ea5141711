namespace InstallerBootStrapper.Controls {
    partial class InstallationDestination {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.installButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.destinationLabel = new System.Windows.Forms.Label();
            this.doNotStoreMetricsCheck = new System.Windows.Forms.CheckBox();
            this.dcsInstallLabel = new System.Windows.Forms.Label();
            this.dcsPicture = new System.Windows.Forms.PictureBox();
            this.dcsFolderText = new System.Windows.Forms.TextBox();
            this.dcsFolderButton = new System.Windows.Forms.Button();
            this.appServerFolderButton = new System.Windows.Forms.Button();
            this.appServerFolderText = new System.Windows.Forms.TextBox();
            this.appServerPicture = new System.Windows.Forms.PictureBox();
            this.appServerInstallLabel = new System.Windows.Forms.Label();
            this.warning1DriveOnlyText = new System.Windows.Forms.TextBox();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            this.restOfDestinationlabel = new System.Windows.Forms.Label();
            this.ckbEnhancedLogs = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dcsPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.appServerPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // installButton
            // 
            this.installButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.installButton.FlatAppearance.BorderSize = 0;
            this.installButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.installButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.installButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.installButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.installButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            this.installButton.Location = new System.Drawing.Point(406, 426);
            this.installButton.Margin = new System.Windows.Forms.Padding(0);
            this.installButton.Name = "installButton";
            this.installButton.Size = new System.Drawing.Size(115, 36);
            this.installButton.TabIndex = 9;
            this.installButton.Text = "&INSTALL";
            this.installButton.UseVisualStyleBackColor = true;
            this.installButton.Click += new System.EventHandler(this.nextButton_Click);
            this.installButton.MouseEnter += new System.EventHandler(this.installButton_MouseEnter);
            this.installButton.MouseLeave += new System.EventHandler(this.installButton_MouseLeave);
            // 
            // backButton
            // 
            this.backButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.backButton.FlatAppearance.BorderSize = 0;
            this.backButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.backButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.backButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.backButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenBlank;
            this.backButton.Location = new System.Drawing.Point(275, 426);
            this.backButton.Margin = new System.Windows.Forms.Padding(0);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(115, 36);
            this.backButton.TabIndex = 8;
            this.backButton.Text = "&BACK";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            this.backButton.MouseEnter += new System.EventHandler(this.backButton_MouseEnter);
            this.backButton.MouseLeave += new System.EventHandler(this.backButton_MouseLeave);
            // 
            // logoPicture
            // 
            this.logoPicture.BackColor = System.Drawing.Color.White;
            this.logoPicture.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenLogo;
            this.logoPicture.Location = new System.Drawing.Point(0, 11);
            this.logoPicture.Margin = new System.Windows.Forms.Padding(0);
            this.logoPicture.Name = "logoPicture";
            this.logoPicture.Size = new System.Drawing.Size(178, 40);
            this.logoPicture.TabIndex = 16;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseUp);
            // 
            // destinationLabel
            // 
            this.destinationLabel.AutoSize = true;
            this.destinationLabel.Font = new System.Drawing.Font("Barlow Medium", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.destinationLabel.Location = new System.Drawing.Point(24, 74);
            this.destinationLabel.Name = "destinationLabel";
            this.destinationLabel.Size = new System.Drawing.Size(147, 19);
            this.destinationLabel.TabIndex = 0;
            this.destinationLabel.Text = "Destination Folder";
            // 
            // doNotStoreMetricsCheck
            // 
            this.doNotStoreMetricsCheck.AutoSize = true;
            this.doNotStoreMetricsCheck.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.doNotStoreMetricsCheck.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doNotStoreMetricsCheck.Location = new System.Drawing.Point(46, 344);
            this.doNotStoreMetricsCheck.Name = "doNotStoreMetricsCheck";
            this.doNotStoreMetricsCheck.Size = new System.Drawing.Size(210, 23);
            this.doNotStoreMetricsCheck.TabIndex = 7;
            this.doNotStoreMetricsCheck.Text = "Do not store Product &Metrics";
            this.doNotStoreMetricsCheck.UseVisualStyleBackColor = true;
            // 
            // dcsInstallLabel
            // 
            this.dcsInstallLabel.AutoSize = true;
            this.dcsInstallLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dcsInstallLabel.Location = new System.Drawing.Point(46, 169);
            this.dcsInstallLabel.Name = "dcsInstallLabel";
            this.dcsInstallLabel.Size = new System.Drawing.Size(223, 19);
            this.dcsInstallLabel.TabIndex = 1;
            this.dcsInstallLabel.Text = "&Install Selrifen &Data Collection to: ";
            // 
            // dcsPicture
            // 
            this.dcsPicture.Image = global::InstallerBootStrapper.Properties.Resources.FolderIcon;
            this.dcsPicture.Location = new System.Drawing.Point(46, 193);
            this.dcsPicture.Margin = new System.Windows.Forms.Padding(0);
            this.dcsPicture.Name = "dcsPicture";
            this.dcsPicture.Size = new System.Drawing.Size(27, 26);
            this.dcsPicture.TabIndex = 20;
            this.dcsPicture.TabStop = false;
            // 
            // dcsFolderText
            // 
            this.dcsFolderText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dcsFolderText.Location = new System.Drawing.Point(84, 196);
            this.dcsFolderText.Name = "dcsFolderText";
            this.dcsFolderText.Size = new System.Drawing.Size(319, 25);
            this.dcsFolderText.TabIndex = 2;
            this.dcsFolderText.TextChanged += new System.EventHandler(this.dcsFolderText_TextChanged);
            // 
            // dcsFolderButton
            // 
            this.dcsFolderButton.BackColor = System.Drawing.Color.White;
            this.dcsFolderButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.dcsFolderButton.FlatAppearance.BorderSize = 0;
            this.dcsFolderButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.dcsFolderButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.dcsFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dcsFolderButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dcsFolderButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenBlank;
            this.dcsFolderButton.Location = new System.Drawing.Point(406, 188);
            this.dcsFolderButton.Margin = new System.Windows.Forms.Padding(0);
            this.dcsFolderButton.Name = "dcsFolderButton";
            this.dcsFolderButton.Size = new System.Drawing.Size(115, 36);
            this.dcsFolderButton.TabIndex = 3;
            this.dcsFolderButton.Text = "&CHANGE";
            this.dcsFolderButton.UseVisualStyleBackColor = false;
            // 
            // appServerFolderButton
            // 
            this.appServerFolderButton.BackColor = System.Drawing.Color.White;
            this.appServerFolderButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.appServerFolderButton.FlatAppearance.BorderSize = 0;
            this.appServerFolderButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.appServerFolderButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.appServerFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.appServerFolderButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.appServerFolderButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenBlank;
            this.appServerFolderButton.Location = new System.Drawing.Point(406, 250);
            this.appServerFolderButton.Margin = new System.Windows.Forms.Padding(0);
            this.appServerFolderButton.Name = "appServerFolderButton";
            this.appServerFolderButton.Size = new System.Drawing.Size(115, 36);
            this.appServerFolderButton.TabIndex = 6;
            this.appServerFolderButton.Text = "CH&ANGE";
            this.appServerFolderButton.UseVisualStyleBackColor = false;
            // 
            // appServerFolderText
            // 
            this.appServerFolderText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.appServerFolderText.Location = new System.Drawing.Point(84, 258);
            this.appServerFolderText.Name = "appServerFolderText";
            this.appServerFolderText.Size = new System.Drawing.Size(319, 25);
            this.appServerFolderText.TabIndex = 5;
            this.appServerFolderText.TextChanged += new System.EventHandler(this.appServerFolderText_TextChanged);
            // 
            // appServerPicture
            // 
            this.appServerPicture.Image = global::InstallerBootStrapper.Properties.Resources.FolderIcon;
            this.appServerPicture.Location = new System.Drawing.Point(46, 255);
            this.appServerPicture.Name = "appServerPicture";
            this.appServerPicture.Size = new System.Drawing.Size(27, 26);
            this.appServerPicture.TabIndex = 23;
            this.appServerPicture.TabStop = false;
            // 
            // appServerInstallLabel
            // 
            this.appServerInstallLabel.AutoSize = true;
            this.appServerInstallLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.appServerInstallLabel.Location = new System.Drawing.Point(46, 232);
            this.appServerInstallLabel.Name = "appServerInstallLabel";
            this.appServerInstallLabel.Size = new System.Drawing.Size(199, 19);
            this.appServerInstallLabel.TabIndex = 4;
            this.appServerInstallLabel.Text = "&Install Selrifen &Application to: ";
            // 
            // warning1DriveOnlyText
            // 
            this.warning1DriveOnlyText.BackColor = System.Drawing.Color.White;
            this.warning1DriveOnlyText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.warning1DriveOnlyText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warning1DriveOnlyText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.warning1DriveOnlyText.Location = new System.Drawing.Point(46, 114);
            this.warning1DriveOnlyText.Multiline = true;
            this.warning1DriveOnlyText.Name = "warning1DriveOnlyText";
            this.warning1DriveOnlyText.ReadOnly = true;
            this.warning1DriveOnlyText.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.warning1DriveOnlyText.Size = new System.Drawing.Size(444, 49);
            this.warning1DriveOnlyText.TabIndex = 25;
            this.warning1DriveOnlyText.TabStop = false;
            this.warning1DriveOnlyText.Text = "It is strongly recommended for the folder locations to be on different hard drive" +
    "s.";
            // 
            // closePicture
            // 
            this.closePicture.Image = global::InstallerBootStrapper.Properties.Resources.CloseIcon;
            this.closePicture.Location = new System.Drawing.Point(508, 20);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new System.Drawing.Size(15, 15);
            this.closePicture.TabIndex = 29;
            this.closePicture.TabStop = false;
            this.closePicture.Click += new System.EventHandler(this.closePicture_Click);
            // 
            // minPicture
            // 
            this.minPicture.Image = global::InstallerBootStrapper.Properties.Resources.Minimized;
            this.minPicture.Location = new System.Drawing.Point(475, 20);
            this.minPicture.Name = "minPicture";
            this.minPicture.Size = new System.Drawing.Size(15, 15);
            this.minPicture.TabIndex = 27;
            this.minPicture.TabStop = false;
            this.minPicture.Click += new System.EventHandler(this.minPicture_Click);
            // 
            // restOfDestinationlabel
            // 
            this.restOfDestinationlabel.AutoSize = true;
            this.restOfDestinationlabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.restOfDestinationlabel.Location = new System.Drawing.Point(168, 74);
            this.restOfDestinationlabel.Name = "restOfDestinationlabel";
            this.restOfDestinationlabel.Size = new System.Drawing.Size(271, 19);
            this.restOfDestinationlabel.TabIndex = 30;
            this.restOfDestinationlabel.Text = "- Change the installation folder if desired.";
            // 
            // ckbEnhancedLogs
            // 
            this.ckbEnhancedLogs.AutoSize = true;
            this.ckbEnhancedLogs.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.ckbEnhancedLogs.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckbEnhancedLogs.Location = new System.Drawing.Point(46, 373);
            this.ckbEnhancedLogs.Name = "ckbEnhancedLogs";
            this.ckbEnhancedLogs.Size = new System.Drawing.Size(128, 23);
            this.ckbEnhancedLogs.TabIndex = 31;
            this.ckbEnhancedLogs.Text = "Enhanced &Logs";
            this.ckbEnhancedLogs.UseVisualStyleBackColor = true;
            // 
            // InstallationDestination
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.ckbEnhancedLogs);
            this.Controls.Add(this.restOfDestinationlabel);
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.warning1DriveOnlyText);
            this.Controls.Add(this.appServerInstallLabel);
            this.Controls.Add(this.appServerFolderButton);
            this.Controls.Add(this.appServerFolderText);
            this.Controls.Add(this.appServerPicture);
            this.Controls.Add(this.dcsFolderButton);
            this.Controls.Add(this.dcsFolderText);
            this.Controls.Add(this.dcsPicture);
            this.Controls.Add(this.dcsInstallLabel);
            this.Controls.Add(this.doNotStoreMetricsCheck);
            this.Controls.Add(this.destinationLabel);
            this.Controls.Add(this.logoPicture);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.installButton);
            this.Name = "InstallationDestination";
            this.Size = new System.Drawing.Size(569, 605);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InstallationDestination_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.InstallationDestination_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InstallationDestination_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dcsPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.appServerPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button installButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.Label destinationLabel;
        private System.Windows.Forms.CheckBox doNotStoreMetricsCheck;
        private System.Windows.Forms.Label dcsInstallLabel;
        private System.Windows.Forms.PictureBox dcsPicture;
        private System.Windows.Forms.TextBox dcsFolderText;
        private System.Windows.Forms.Button dcsFolderButton;
        private System.Windows.Forms.Button appServerFolderButton;
        private System.Windows.Forms.TextBox appServerFolderText;
        private System.Windows.Forms.PictureBox appServerPicture;
        private System.Windows.Forms.Label appServerInstallLabel;
        private System.Windows.Forms.TextBox warning1DriveOnlyText;
        private System.Windows.Forms.PictureBox closePicture;
        private System.Windows.Forms.PictureBox minPicture;
        private System.Windows.Forms.Label restOfDestinationlabel;
        private System.Windows.Forms.CheckBox ckbEnhancedLogs;
    }
}
