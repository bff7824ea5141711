namespace InstallerBootStrapper.Controls
{
    partial class ServiceAccount
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nextButton = new System.Windows.Forms.Button();
            this.domainAccountRadio = new System.Windows.Forms.RadioButton();
            this.localSystemAccountRadio = new System.Windows.Forms.RadioButton();
            this.backButton = new System.Windows.Forms.Button();
            this.userNameText = new System.Windows.Forms.TextBox();
            this.passwordText = new System.Windows.Forms.TextBox();
            this.domainText = new System.Windows.Forms.TextBox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.domainLabel = new System.Windows.Forms.Label();
            this.accountPanel = new System.Windows.Forms.Panel();
            this.localAccountLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.sameCredentialCheck = new System.Windows.Forms.CheckBox();
            this.dcsNextMessageLabel = new System.Windows.Forms.Label();
            this.serviceLabel = new System.Windows.Forms.Label();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            this.rdcPanelHolder = new System.Windows.Forms.Panel();
            this.rdcPanel = new System.Windows.Forms.Panel();
            this.rdcSecretText = new System.Windows.Forms.TextBox();
            this.rdcSecretLabel = new System.Windows.Forms.Label();
            this.restUrlText = new System.Windows.Forms.TextBox();
            this.restUrlLabel = new System.Windows.Forms.Label();
            this.rdcModeCheck = new System.Windows.Forms.CheckBox();
            this.accountPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).BeginInit();
            this.rdcPanel.SuspendLayout();
            this.SuspendLayout();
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
            this.nextButton.Location = new System.Drawing.Point(609, 714);
            this.nextButton.Margin = new System.Windows.Forms.Padding(0);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(172, 55);
            this.nextButton.TabIndex = 23;
            this.nextButton.Text = "&NEXT";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            this.nextButton.MouseEnter += new System.EventHandler(this.nextButton_MouseEnter);
            this.nextButton.MouseLeave += new System.EventHandler(this.nextButton_MouseLeave);
            // 
            // domainAccountRadio
            // 
            this.domainAccountRadio.AutoSize = true;
            this.domainAccountRadio.Checked = true;
            this.domainAccountRadio.Font = new System.Drawing.Font("Barlow Medium", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.domainAccountRadio.Location = new System.Drawing.Point(4, 115);
            this.domainAccountRadio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.domainAccountRadio.Name = "domainAccountRadio";
            this.domainAccountRadio.Size = new System.Drawing.Size(216, 33);
            this.domainAccountRadio.TabIndex = 1;
            this.domainAccountRadio.TabStop = true;
            this.domainAccountRadio.Text = "&Domain Account";
            this.domainAccountRadio.UseVisualStyleBackColor = true;
            this.domainAccountRadio.CheckedChanged += new System.EventHandler(this.domainAccountRadio_CheckedChanged);
            // 
            // localSystemAccountRadio
            // 
            this.localSystemAccountRadio.AutoSize = true;
            this.localSystemAccountRadio.Font = new System.Drawing.Font("Barlow Medium", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.localSystemAccountRadio.Location = new System.Drawing.Point(4, 5);
            this.localSystemAccountRadio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.localSystemAccountRadio.Name = "localSystemAccountRadio";
            this.localSystemAccountRadio.Size = new System.Drawing.Size(280, 33);
            this.localSystemAccountRadio.TabIndex = 0;
            this.localSystemAccountRadio.TabStop = true;
            this.localSystemAccountRadio.Text = "Local &System Account";
            this.localSystemAccountRadio.UseVisualStyleBackColor = true;
            this.localSystemAccountRadio.CheckedChanged += new System.EventHandler(this.localSystemAccountRadio_CheckedChanged);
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
            this.backButton.Location = new System.Drawing.Point(412, 714);
            this.backButton.Margin = new System.Windows.Forms.Padding(0);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(172, 55);
            this.backButton.TabIndex = 22;
            this.backButton.Text = "&BACK";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            this.backButton.MouseEnter += new System.EventHandler(this.backButton_MouseEnter);
            this.backButton.MouseLeave += new System.EventHandler(this.backButton_MouseLeave);
            // 
            // userNameText
            // 
            this.userNameText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userNameText.Location = new System.Drawing.Point(236, 308);
            this.userNameText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.userNameText.Name = "userNameText";
            this.userNameText.Size = new System.Drawing.Size(403, 34);
            this.userNameText.TabIndex = 3;
            // 
            // passwordText
            // 
            this.passwordText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passwordText.Location = new System.Drawing.Point(236, 355);
            this.passwordText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.passwordText.Name = "passwordText";
            this.passwordText.PasswordChar = '*';
            this.passwordText.Size = new System.Drawing.Size(403, 34);
            this.passwordText.TabIndex = 5;
            // 
            // domainText
            // 
            this.domainText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.domainText.Location = new System.Drawing.Point(236, 408);
            this.domainText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.domainText.Name = "domainText";
            this.domainText.Size = new System.Drawing.Size(403, 34);
            this.domainText.TabIndex = 7;
            // 
            // userNameLabel
            // 
            this.userNameLabel.AllowDrop = true;
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userNameLabel.Location = new System.Drawing.Point(98, 309);
            this.userNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(130, 29);
            this.userNameLabel.TabIndex = 2;
            this.userNameLabel.Text = "&User Name:";
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.passwordLabel.Location = new System.Drawing.Point(108, 358);
            this.passwordLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(118, 29);
            this.passwordLabel.TabIndex = 4;
            this.passwordLabel.Text = "&Password:";
            // 
            // domainLabel
            // 
            this.domainLabel.AutoSize = true;
            this.domainLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.domainLabel.Location = new System.Drawing.Point(130, 409);
            this.domainLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.domainLabel.Name = "domainLabel";
            this.domainLabel.Size = new System.Drawing.Size(97, 29);
            this.domainLabel.TabIndex = 6;
            this.domainLabel.Text = "D&omain:";
            // 
            // accountPanel
            // 
            this.accountPanel.Controls.Add(this.localAccountLabel);
            this.accountPanel.Controls.Add(this.localSystemAccountRadio);
            this.accountPanel.Controls.Add(this.domainAccountRadio);
            this.accountPanel.Location = new System.Drawing.Point(92, 145);
            this.accountPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.accountPanel.Name = "accountPanel";
            this.accountPanel.Size = new System.Drawing.Size(690, 152);
            this.accountPanel.TabIndex = 1;
            this.accountPanel.TabStop = true;
            // 
            // localAccountLabel
            // 
            this.localAccountLabel.AutoSize = true;
            this.localAccountLabel.Font = new System.Drawing.Font("Barlow", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.localAccountLabel.Location = new System.Drawing.Point(30, 43);
            this.localAccountLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.localAccountLabel.Name = "localAccountLabel";
            this.localAccountLabel.Size = new System.Drawing.Size(601, 69);
            this.localAccountLabel.TabIndex = 2;
            this.localAccountLabel.Text = "Installing the Database Update Service under the local system account will \r\ndisable the ability to login to the Selrifen Database using Windows \r\nAuthentication.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenLogo;
            this.pictureBox1.Location = new System.Drawing.Point(0, 17);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(267, 62);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // sameCredentialCheck
            // 
            this.sameCredentialCheck.AutoSize = true;
            this.sameCredentialCheck.Checked = true;
            this.sameCredentialCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.sameCredentialCheck.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sameCredentialCheck.Location = new System.Drawing.Point(40, 85);
            this.sameCredentialCheck.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.sameCredentialCheck.Name = "sameCredentialCheck";
            this.sameCredentialCheck.Size = new System.Drawing.Size(598, 33);
            this.sameCredentialCheck.TabIndex = 0;
            this.sameCredentialCheck.Text = "Use the same &credentials for Selrifen DCS and AppServer";
            this.sameCredentialCheck.UseVisualStyleBackColor = true;
            this.sameCredentialCheck.CheckedChanged += new System.EventHandler(this.sameCredentialCheck_CheckedChanged);
            // 
            // dcsNextMessageLabel
            // 
            this.dcsNextMessageLabel.AutoSize = true;
            this.dcsNextMessageLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dcsNextMessageLabel.Location = new System.Drawing.Point(110, 683);
            this.dcsNextMessageLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dcsNextMessageLabel.Name = "dcsNextMessageLabel";
            this.dcsNextMessageLabel.Size = new System.Drawing.Size(615, 29);
            this.dcsNextMessageLabel.TabIndex = 50;
            this.dcsNextMessageLabel.Text = "Press NEXT to proceed with the AppServer credentials entry.";
            // 
            // serviceLabel
            // 
            this.serviceLabel.AutoSize = true;
            this.serviceLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serviceLabel.ForeColor = System.Drawing.Color.FromArgb(51, 141, 180);
            this.serviceLabel.Location = new System.Drawing.Point(82, 122);
            this.serviceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.serviceLabel.Name = "serviceLabel";
            this.serviceLabel.Size = new System.Drawing.Size(67, 29);
            this.serviceLabel.TabIndex = 10;
            this.serviceLabel.Text = "label1";
            // 
            // closePicture
            // 
            this.closePicture.Image = global::InstallerBootStrapper.Properties.Resources.CloseIcon;
            this.closePicture.Location = new System.Drawing.Point(762, 31);
            this.closePicture.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new System.Drawing.Size(22, 23);
            this.closePicture.TabIndex = 29;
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
            this.minPicture.TabIndex = 27;
            this.minPicture.TabStop = false;
            this.minPicture.Click += new System.EventHandler(this.minPicture_Click);
            // 
            // rdcPanelHolder
            // 
            this.rdcPanelHolder.Location = new System.Drawing.Point(87, 470);
            this.rdcPanelHolder.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rdcPanelHolder.Name = "rdcPanelHolder";
            this.rdcPanelHolder.Size = new System.Drawing.Size(694, 179);
            this.rdcPanelHolder.TabIndex = 51;
            this.rdcPanelHolder.MouseHover += new System.EventHandler(this.rdcPanelHolder_MouseHover);
            this.rdcPanelHolder.Enabled = true;
            // 
            // rdcPanel
            // 
            this.rdcPanel.Controls.Add(this.rdcSecretText);
            this.rdcPanel.Controls.Add(this.rdcSecretLabel);
            this.rdcPanel.Controls.Add(this.restUrlText);
            this.rdcPanel.Controls.Add(this.restUrlLabel);
            this.rdcPanel.Controls.Add(this.rdcModeCheck);
            this.rdcPanel.Enabled = false;
            this.rdcPanel.Location = new System.Drawing.Point(87, 470);
            this.rdcPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rdcPanel.Name = "rdcPanel";
            this.rdcPanel.Size = new System.Drawing.Size(690, 179);
            this.rdcPanel.TabIndex = 9;
            // 
            // rdcSecretText
            // 
            this.rdcSecretText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdcSecretText.Location = new System.Drawing.Point(142, 115);
            this.rdcSecretText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rdcSecretText.Name = "rdcSecretText";
            this.rdcSecretText.PasswordChar = '*';
            this.rdcSecretText.Size = new System.Drawing.Size(520, 34);
            this.rdcSecretText.TabIndex = 13;
            // 
            // rdcSecretLabel
            // 
            this.rdcSecretLabel.AllowDrop = true;
            this.rdcSecretLabel.AutoSize = true;
            this.rdcSecretLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdcSecretLabel.Location = new System.Drawing.Point(35, 119);
            this.rdcSecretLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdcSecretLabel.Name = "rdcSecretLabel";
            this.rdcSecretLabel.Size = new System.Drawing.Size(86, 29);
            this.rdcSecretLabel.TabIndex = 12;
            this.rdcSecretLabel.Text = "Secret:";
            // 
            // restUrlText
            // 
            this.restUrlText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.restUrlText.Location = new System.Drawing.Point(142, 60);
            this.restUrlText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.restUrlText.Name = "restUrlText";
            this.restUrlText.Size = new System.Drawing.Size(520, 34);
            this.restUrlText.TabIndex = 11;
            this.restUrlText.Text = "https://";
            // 
            // restUrlLabel
            // 
            this.restUrlLabel.AllowDrop = true;
            this.restUrlLabel.AutoSize = true;
            this.restUrlLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.restUrlLabel.Location = new System.Drawing.Point(2, 60);
            this.restUrlLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.restUrlLabel.Name = "restUrlLabel";
            this.restUrlLabel.Size = new System.Drawing.Size(122, 29);
            this.restUrlLabel.TabIndex = 10;
            this.restUrlLabel.Text = "RES&T URL:";
            // 
            // rdcModeCheck
            // 
            this.rdcModeCheck.AutoSize = true;
            this.rdcModeCheck.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdcModeCheck.Location = new System.Drawing.Point(4, 5);
            this.rdcModeCheck.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rdcModeCheck.Name = "rdcModeCheck";
            this.rdcModeCheck.Size = new System.Drawing.Size(414, 33);
            this.rdcModeCheck.TabIndex = 9;
            this.rdcModeCheck.Text = "Install as &Remote Data Collector (RDC)";
            this.rdcModeCheck.UseVisualStyleBackColor = true;
            this.rdcModeCheck.CheckedChanged += new System.EventHandler(this.rdcModeCheck_CheckedChanged);
            // 
            // ServiceAccount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.rdcPanel);
            this.Controls.Add(this.rdcPanelHolder);
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.serviceLabel);
            this.Controls.Add(this.dcsNextMessageLabel);
            this.Controls.Add(this.sameCredentialCheck);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.accountPanel);
            this.Controls.Add(this.domainLabel);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.domainText);
            this.Controls.Add(this.passwordText);
            this.Controls.Add(this.userNameText);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.nextButton);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ServiceAccount";
            this.Size = new System.Drawing.Size(819, 800);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ServiceAccount_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ServiceAccount_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ServiceAccount_MouseUp);
            this.accountPanel.ResumeLayout(false);
            this.accountPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.rdcPanel.ResumeLayout(false);
            this.rdcPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.RadioButton domainAccountRadio;
        private System.Windows.Forms.RadioButton localSystemAccountRadio;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.TextBox userNameText;
        private System.Windows.Forms.TextBox passwordText;
        private System.Windows.Forms.TextBox domainText;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label domainLabel;
        private System.Windows.Forms.Panel accountPanel;
        private System.Windows.Forms.Label localAccountLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox sameCredentialCheck;
        private System.Windows.Forms.Label dcsNextMessageLabel;
        private System.Windows.Forms.Label serviceLabel;
        private System.Windows.Forms.PictureBox closePicture;
        private System.Windows.Forms.PictureBox minPicture;
        private System.Windows.Forms.Panel rdcPanelHolder;
        private System.Windows.Forms.Panel rdcPanel;
        private System.Windows.Forms.TextBox rdcSecretText;
        private System.Windows.Forms.Label rdcSecretLabel;
        private System.Windows.Forms.TextBox restUrlText;
        private System.Windows.Forms.Label restUrlLabel;
        private System.Windows.Forms.CheckBox rdcModeCheck;
    }
}
