namespace InstallerBootStrapper.Controls
{
    partial class InstallationStatus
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
            this.doneButton = new System.Windows.Forms.Button();
            this.appServerPanel = new System.Windows.Forms.Panel();
            this.urlLink = new System.Windows.Forms.LinkLabel();
            this.userLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.reasonText = new System.Windows.Forms.TextBox();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            this.logTextBox = new System.Windows.Forms.TextBox();
            this.viewDetailsButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            this.appServerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // logoPicture
            // 
            this.logoPicture.BackColor = System.Drawing.Color.White;
            this.logoPicture.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenLogo;
            this.logoPicture.Location = new System.Drawing.Point(0, 11);
            this.logoPicture.Margin = new System.Windows.Forms.Padding(0);
            this.logoPicture.Name = "logoPicture";
            this.logoPicture.Size = new System.Drawing.Size(178, 40);
            this.logoPicture.TabIndex = 0;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseUp);
            // 
            // doneButton
            // 
            this.doneButton.BackColor = System.Drawing.SystemColors.Window;
            this.doneButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.doneButton.FlatAppearance.BorderSize = 0;
            this.doneButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.doneButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.doneButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.doneButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doneButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            this.doneButton.Location = new System.Drawing.Point(406, 426);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(115, 36);
            this.doneButton.TabIndex = 0;
            this.doneButton.TabStop = false;
            this.doneButton.Text = "&DONE";
            this.doneButton.UseVisualStyleBackColor = false;
            this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
            this.doneButton.MouseEnter += new System.EventHandler(this.doneButton_MouseEnter);
            this.doneButton.MouseLeave += new System.EventHandler(this.doneButton_MouseLeave);
            // 
            // appServerPanel
            // 
            this.appServerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.appServerPanel.Controls.Add(this.urlLink);
            this.appServerPanel.Controls.Add(this.userLabel);
            this.appServerPanel.Location = new System.Drawing.Point(46, 218);
            this.appServerPanel.Name = "appServerPanel";
            this.appServerPanel.Size = new System.Drawing.Size(458, 113);
            this.appServerPanel.TabIndex = 2;
            // 
            // urlLink
            // 
            this.urlLink.ActiveLinkColor = System.Drawing.Color.White;
            this.urlLink.AutoSize = true;
            this.urlLink.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.urlLink.ForeColor = System.Drawing.SystemColors.Window;
            this.urlLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.urlLink.LinkColor = System.Drawing.Color.White;
            this.urlLink.Location = new System.Drawing.Point(13, 21);
            this.urlLink.Name = "urlLink";
            this.urlLink.Size = new System.Drawing.Size(261, 19);
            this.urlLink.TabIndex = 1;
            this.urlLink.TabStop = true;
            this.urlLink.Text = "Your application URL is: localhost:8090";
            this.urlLink.VisitedLinkColor = System.Drawing.Color.White;
            this.urlLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlLink_LinkClicked);
            // 
            // userLabel
            // 
            this.userLabel.AutoSize = true;
            this.userLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userLabel.ForeColor = System.Drawing.SystemColors.Window;
            this.userLabel.Location = new System.Drawing.Point(17, 74);
            this.userLabel.Name = "userLabel";
            this.userLabel.Size = new System.Drawing.Size(130, 19);
            this.userLabel.TabIndex = 2;
            this.userLabel.Text = "Your user name is: ";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Font = new System.Drawing.Font("Barlow Medium", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.statusLabel.Location = new System.Drawing.Point(35, 94);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(72, 27);
            this.statusLabel.TabIndex = 3;
            this.statusLabel.Text = "label2";
            // 
            // reasonText
            // 
            this.reasonText.BackColor = System.Drawing.Color.White;
            this.reasonText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.reasonText.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.reasonText.Location = new System.Drawing.Point(40, 124);
            this.reasonText.Multiline = true;
            this.reasonText.Name = "reasonText";
            this.reasonText.Size = new System.Drawing.Size(454, 73);
            this.reasonText.TabIndex = 4;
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
            this.minPicture.Click += new System.EventHandler(this.minPicture_Click);
            // 
            // logTextBox
            // 
            this.logTextBox.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logTextBox.Location = new System.Drawing.Point(38, 172);
            this.logTextBox.MaxLength = 1048576;
            this.logTextBox.Multiline = true;
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ReadOnly = true;
            this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.logTextBox.Size = new System.Drawing.Size(485, 238);
            this.logTextBox.TabIndex = 36;
            this.logTextBox.Visible = false;
            // 
            // viewDetailsButton
            // 
            this.viewDetailsButton.BackColor = System.Drawing.SystemColors.Window;
            this.viewDetailsButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.viewDetailsButton.FlatAppearance.BorderSize = 0;
            this.viewDetailsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.viewDetailsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.viewDetailsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.viewDetailsButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewDetailsButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            this.viewDetailsButton.Location = new System.Drawing.Point(256, 426);
            this.viewDetailsButton.Name = "viewDetailsButton";
            this.viewDetailsButton.Size = new System.Drawing.Size(128, 36);
            this.viewDetailsButton.TabIndex = 37;
            this.viewDetailsButton.TabStop = false;
            this.viewDetailsButton.Text = "&VIEW DETAILS";
            this.viewDetailsButton.UseVisualStyleBackColor = false;
            this.viewDetailsButton.Visible = false;
            this.viewDetailsButton.Click += new System.EventHandler(this.viewDetailsButton_Click);
            // 
            // InstallationStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.logTextBox);
            this.Controls.Add(this.viewDetailsButton);
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.appServerPanel);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.logoPicture);
            this.Controls.Add(this.reasonText);
            this.Name = "InstallationStatus";
            this.Size = new System.Drawing.Size(569, 605);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InstallationStatus_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.InstallationStatus_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InstallationStatus_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            this.appServerPanel.ResumeLayout(false);
            this.appServerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.Button doneButton;
        private System.Windows.Forms.Panel appServerPanel;
        private System.Windows.Forms.LinkLabel urlLink;
        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.TextBox reasonText;
        private System.Windows.Forms.PictureBox closePicture;
        private System.Windows.Forms.PictureBox minPicture;
        private System.Windows.Forms.TextBox logTextBox;
        private System.Windows.Forms.Button viewDetailsButton;
    }
}
