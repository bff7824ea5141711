namespace InstallerBootStrapper.Controls
{
    partial class IISConfiguration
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.httpPortLabel = new System.Windows.Forms.Label();
            this.httpPortText = new System.Windows.Forms.TextBox();
            this.iisPanel = new System.Windows.Forms.Panel();
            this.virtualDirectoryRadio = new System.Windows.Forms.RadioButton();
            this.defaultRadio = new System.Windows.Forms.RadioButton();
            this.virtualDirectoryText = new System.Windows.Forms.TextBox();
            this.iisConfigLabel1 = new System.Windows.Forms.Label();
            this.iisConfigLabel2 = new System.Windows.Forms.Label();
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.backButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            this.advancedOptionButton = new System.Windows.Forms.Button();
            this.httpsCheckBox = new System.Windows.Forms.CheckBox();
            this.dataMoverApiPortLabel = new System.Windows.Forms.Label();
            this.dataMoverApiPortText = new System.Windows.Forms.TextBox();
            this.txtWebApiPort = new System.Windows.Forms.TextBox();
            this.lblWebApiPort = new System.Windows.Forms.Label();
            this.iisPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // httpPortLabel
            // 
            this.httpPortLabel.AutoSize = true;
            this.httpPortLabel.Font = new System.Drawing.Font("Barlow Medium", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.httpPortLabel.Location = new System.Drawing.Point(69, 263);
            this.httpPortLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.httpPortLabel.Name = "httpPortLabel";
            this.httpPortLabel.Size = new System.Drawing.Size(134, 29);
            this.httpPortLabel.TabIndex = 0;
            this.httpPortLabel.Text = "HTTP &Port:";
            // 
            // httpPortText
            // 
            this.httpPortText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.httpPortText.Location = new System.Drawing.Point(211, 260);
            this.httpPortText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.httpPortText.Name = "httpPortText";
            this.httpPortText.Size = new System.Drawing.Size(67, 34);
            this.httpPortText.TabIndex = 1;
            this.httpPortText.Text = "8086";
            // 
            // iisPanel
            // 
            this.iisPanel.Controls.Add(this.virtualDirectoryRadio);
            this.iisPanel.Controls.Add(this.defaultRadio);
            this.iisPanel.Location = new System.Drawing.Point(69, 334);
            this.iisPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.iisPanel.Name = "iisPanel";
            this.iisPanel.Size = new System.Drawing.Size(308, 98);
            this.iisPanel.TabIndex = 2;
            // 
            // virtualDirectoryRadio
            // 
            this.virtualDirectoryRadio.AutoSize = true;
            this.virtualDirectoryRadio.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.virtualDirectoryRadio.Location = new System.Drawing.Point(6, 55);
            this.virtualDirectoryRadio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.virtualDirectoryRadio.Name = "virtualDirectoryRadio";
            this.virtualDirectoryRadio.Size = new System.Drawing.Size(309, 33);
            this.virtualDirectoryRadio.TabIndex = 2;
            this.virtualDirectoryRadio.Text = "&Virtual Directory on Port 80";
            this.virtualDirectoryRadio.UseVisualStyleBackColor = true;
            this.virtualDirectoryRadio.CheckedChanged += new System.EventHandler(this.virtualDirectoryRadio_CheckedChanged);
            // 
            // defaultRadio
            // 
            this.defaultRadio.AutoSize = true;
            this.defaultRadio.Checked = true;
            this.defaultRadio.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultRadio.Location = new System.Drawing.Point(6, 6);
            this.defaultRadio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.defaultRadio.Name = "defaultRadio";
            this.defaultRadio.Size = new System.Drawing.Size(109, 33);
            this.defaultRadio.TabIndex = 0;
            this.defaultRadio.TabStop = true;
            this.defaultRadio.Text = "&Default";
            this.defaultRadio.UseVisualStyleBackColor = true;
            this.defaultRadio.CheckedChanged += new System.EventHandler(this.defaultRadio_CheckedChanged);
            // 
            // virtualDirectoryText
            // 
            this.virtualDirectoryText.Enabled = false;
            this.virtualDirectoryText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.virtualDirectoryText.Location = new System.Drawing.Point(378, 394);
            this.virtualDirectoryText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.virtualDirectoryText.Name = "virtualDirectoryText";
            this.virtualDirectoryText.Size = new System.Drawing.Size(250, 34);
            this.virtualDirectoryText.TabIndex = 3;
            // 
            // iisConfigLabel1
            // 
            this.iisConfigLabel1.AutoSize = true;
            this.iisConfigLabel1.Font = new System.Drawing.Font("Barlow Medium", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iisConfigLabel1.Location = new System.Drawing.Point(26, 114);
            this.iisConfigLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.iisConfigLabel1.Name = "iisConfigLabel1";
            this.iisConfigLabel1.Size = new System.Drawing.Size(197, 29);
            this.iisConfigLabel1.TabIndex = 7;
            this.iisConfigLabel1.Text = "IIS Configuration";
            // 
            // iisConfigLabel2
            // 
            this.iisConfigLabel2.AutoSize = true;
            this.iisConfigLabel2.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iisConfigLabel2.Location = new System.Drawing.Point(234, 115);
            this.iisConfigLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.iisConfigLabel2.Name = "iisConfigLabel2";
            this.iisConfigLabel2.Size = new System.Drawing.Size(445, 29);
            this.iisConfigLabel2.TabIndex = 6;
            this.iisConfigLabel2.Text = "- Select the Virtual Directory and port for IIS";
            // 
            // logoPicture
            // 
            this.logoPicture.BackColor = System.Drawing.Color.White;
            this.logoPicture.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenLogo;
            this.logoPicture.Location = new System.Drawing.Point(0, 17);
            this.logoPicture.Margin = new System.Windows.Forms.Padding(0);
            this.logoPicture.Name = "logoPicture";
            this.logoPicture.Size = new System.Drawing.Size(267, 62);
            this.logoPicture.TabIndex = 6;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseUp);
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
            this.backButton.Location = new System.Drawing.Point(412, 655);
            this.backButton.Margin = new System.Windows.Forms.Padding(0);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(172, 55);
            this.backButton.TabIndex = 6;
            this.backButton.Text = "&BACK";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            this.backButton.MouseEnter += new System.EventHandler(this.backButton_MouseEnter);
            this.backButton.MouseLeave += new System.EventHandler(this.backButton_MouseLeave);
            // 
            // nextButton
            // 
            this.nextButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.nextButton.FlatAppearance.BorderSize = 0;
            this.nextButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.nextButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.nextButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nextButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            this.nextButton.Location = new System.Drawing.Point(609, 655);
            this.nextButton.Margin = new System.Windows.Forms.Padding(0);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(172, 55);
            this.nextButton.TabIndex = 7;
            this.nextButton.Text = "&NEXT";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            this.nextButton.MouseEnter += new System.EventHandler(this.nextButton_MouseEnter);
            this.nextButton.MouseLeave += new System.EventHandler(this.nextButton_MouseLeave);
            // 
            // closePicture
            // 
            this.closePicture.Image = global::InstallerBootStrapper.Properties.Resources.CloseIcon;
            this.closePicture.Location = new System.Drawing.Point(762, 31);
            this.closePicture.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new System.Drawing.Size(22, 23);
            this.closePicture.TabIndex = 26;
            this.closePicture.TabStop = false;
            this.closePicture.Click += new System.EventHandler(this.closePicture_Click);
            // 
            // minPicture
            // 
            this.minPicture.Image = global::InstallerBootStrapper.Properties.Resources.Minimized;
            this.minPicture.Location = new System.Drawing.Point(712, 31);
            this.minPicture.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.minPicture.Name = "minPicture";
            this.minPicture.Size = new System.Drawing.Size(22, 23);
            this.minPicture.TabIndex = 24;
            this.minPicture.TabStop = false;
            this.minPicture.Click += new System.EventHandler(this.minPicture_Click);
            // 
            // advancedOptionButton
            // 
            this.advancedOptionButton.BackColor = System.Drawing.SystemColors.Window;
            this.advancedOptionButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.advancedOptionButton.FlatAppearance.BorderSize = 0;
            this.advancedOptionButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.advancedOptionButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.advancedOptionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.advancedOptionButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedOptionButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.advancedOptionButton.Image = global::InstallerBootStrapper.Properties.Resources.chevron_right;
            this.advancedOptionButton.Location = new System.Drawing.Point(48, 437);
            this.advancedOptionButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.advancedOptionButton.Name = "advancedOptionButton";
            this.advancedOptionButton.Size = new System.Drawing.Size(255, 40);
            this.advancedOptionButton.TabIndex = 4;
            this.advancedOptionButton.Text = "Advanced &options";
            this.advancedOptionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.advancedOptionButton.UseVisualStyleBackColor = false;
            this.advancedOptionButton.Click += new System.EventHandler(this.advancedOptionButton_Click);
            // 
            // httpsCheckBox
            // 
            this.httpsCheckBox.AutoSize = true;
            this.httpsCheckBox.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.httpsCheckBox.Location = new System.Drawing.Point(86, 485);
            this.httpsCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.httpsCheckBox.Name = "httpsCheckBox";
            this.httpsCheckBox.Size = new System.Drawing.Size(107, 33);
            this.httpsCheckBox.TabIndex = 5;
            this.httpsCheckBox.Text = "HTTP&S";
            this.httpsCheckBox.UseVisualStyleBackColor = true;
            this.httpsCheckBox.CheckedChanged += new System.EventHandler(this.httpsCheckBox_CheckedChanged);
            // 
            // dataMoverApiPortLabel
            // 
            this.dataMoverApiPortLabel.AutoSize = true;
            this.dataMoverApiPortLabel.Font = new System.Drawing.Font("Barlow Medium", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataMoverApiPortLabel.Location = new System.Drawing.Point(69, 556);
            this.dataMoverApiPortLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dataMoverApiPortLabel.Name = "dataMoverApiPortLabel";
            this.dataMoverApiPortLabel.Size = new System.Drawing.Size(232, 29);
            this.dataMoverApiPortLabel.TabIndex = 27;
            this.dataMoverApiPortLabel.Text = "DataMover AP&I Port:";
            // 
            // dataMoverApiPortText
            // 
            this.dataMoverApiPortText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataMoverApiPortText.Location = new System.Drawing.Point(331, 551);
            this.dataMoverApiPortText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataMoverApiPortText.Name = "dataMoverApiPortText";
            this.dataMoverApiPortText.Size = new System.Drawing.Size(67, 34);
            this.dataMoverApiPortText.TabIndex = 28;
            this.dataMoverApiPortText.Text = "8443";
            // 
            // txtWebApiPort
            // 
            this.txtWebApiPort.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWebApiPort.Location = new System.Drawing.Point(331, 601);
            this.txtWebApiPort.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtWebApiPort.Name = "txtWebApiPort";
            this.txtWebApiPort.Size = new System.Drawing.Size(67, 34);
            this.txtWebApiPort.TabIndex = 30;
            this.txtWebApiPort.Text = "3127";
            // 
            // lblWebApiPort
            // 
            this.lblWebApiPort.AutoSize = true;
            this.lblWebApiPort.Font = new System.Drawing.Font("Barlow Medium", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWebApiPort.Location = new System.Drawing.Point(69, 608);
            this.lblWebApiPort.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWebApiPort.Name = "lblWebApiPort";
            this.lblWebApiPort.Size = new System.Drawing.Size(136, 19);
            this.lblWebApiPort.TabIndex = 29;
            this.lblWebApiPort.Text = "Selrifen A&PI Port:";
            // 
            // IISConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.txtWebApiPort);
            this.Controls.Add(this.lblWebApiPort);
            this.Controls.Add(this.dataMoverApiPortText);
            this.Controls.Add(this.dataMoverApiPortLabel);
            this.Controls.Add(this.httpsCheckBox);
            this.Controls.Add(this.advancedOptionButton);
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.logoPicture);
            this.Controls.Add(this.iisConfigLabel2);
            this.Controls.Add(this.iisConfigLabel1);
            this.Controls.Add(this.virtualDirectoryText);
            this.Controls.Add(this.iisPanel);
            this.Controls.Add(this.httpPortText);
            this.Controls.Add(this.httpPortLabel);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "IISConfiguration";
            this.Size = new System.Drawing.Size(819, 743);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IISConfiguration_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IISConfiguration_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.IISConfiguration_MouseUp);
            this.iisPanel.ResumeLayout(false);
            this.iisPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label httpPortLabel;
        private System.Windows.Forms.TextBox httpPortText;
        private System.Windows.Forms.Panel iisPanel;
        private System.Windows.Forms.RadioButton virtualDirectoryRadio;
        private System.Windows.Forms.RadioButton defaultRadio;
        private System.Windows.Forms.TextBox virtualDirectoryText;
        private System.Windows.Forms.Label iisConfigLabel1;
        private System.Windows.Forms.Label iisConfigLabel2;
        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.PictureBox closePicture;
        private System.Windows.Forms.PictureBox minPicture;
        private System.Windows.Forms.Button advancedOptionButton;
        private System.Windows.Forms.CheckBox httpsCheckBox;
        private System.Windows.Forms.Label dataMoverApiPortLabel;
        private System.Windows.Forms.TextBox dataMoverApiPortText;
        private System.Windows.Forms.TextBox txtWebApiPort;
        private System.Windows.Forms.Label lblWebApiPort;
    }
}
