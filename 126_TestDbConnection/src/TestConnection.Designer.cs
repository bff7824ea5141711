namespace TestDbConnection
{
    partial class TestConnection
    {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckbUsesWindowsAuth = new System.Windows.Forms.CheckBox();
            this.loginGroup = new System.Windows.Forms.GroupBox();
            this.passwordText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.userNameText = new System.Windows.Forms.TextBox();
            this.sqlText = new System.Windows.Forms.TextBox();
            this.TestConnectionButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.authGroup = new System.Windows.Forms.GroupBox();
            this.propertiesGroup = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.DataSourceLabel = new System.Windows.Forms.Label();
            this.connectionCombo = new System.Windows.Forms.ComboBox();
            this.hostNameText = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dbNameText = new System.Windows.Forms.TextBox();
            this.serverNameText = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.timeoutText = new System.Windows.Forms.TextBox();
            this.portNumberText = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dabaseLabel = new System.Windows.Forms.Label();
            this.serverNameLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.resultView = new System.Windows.Forms.ListView();
            this.statusText = new System.Windows.Forms.TextBox();
            this.appMenuStrip = new System.Windows.Forms.MenuStrip();
            this.showConnectionStringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectionStringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ckbLoopPerfTest = new System.Windows.Forms.CheckBox();
            this.textLoopCount = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.loginGroup.SuspendLayout();
            this.authGroup.SuspendLayout();
            this.propertiesGroup.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.appMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckbUsesWindowsAuth
            // 
            this.ckbUsesWindowsAuth.AutoSize = true;
            this.ckbUsesWindowsAuth.Checked = true;
            this.ckbUsesWindowsAuth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbUsesWindowsAuth.Location = new System.Drawing.Point(6, 19);
            this.ckbUsesWindowsAuth.Name = "ckbUsesWindowsAuth";
            this.ckbUsesWindowsAuth.Size = new System.Drawing.Size(168, 17);
            this.ckbUsesWindowsAuth.TabIndex = 101;
            this.ckbUsesWindowsAuth.Text = "Uses Windows &Authentication";
            this.ckbUsesWindowsAuth.UseVisualStyleBackColor = true;
            this.ckbUsesWindowsAuth.CheckedChanged += new System.EventHandler(this.ckbUsesWindowsAuth_CheckedChanged);
            // 
            // loginGroup
            // 
            this.loginGroup.Controls.Add(this.passwordText);
            this.loginGroup.Controls.Add(this.label2);
            this.loginGroup.Controls.Add(this.label1);
            this.loginGroup.Controls.Add(this.userNameText);
            this.loginGroup.Location = new System.Drawing.Point(180, 19);
            this.loginGroup.Name = "loginGroup";
            this.loginGroup.Size = new System.Drawing.Size(489, 80);
            this.loginGroup.TabIndex = 102;
            this.loginGroup.TabStop = false;
            // 
            // passwordText
            // 
            this.passwordText.Location = new System.Drawing.Point(88, 54);
            this.passwordText.Name = "passwordText";
            this.passwordText.PasswordChar = '*';
            this.passwordText.Size = new System.Drawing.Size(353, 20);
            this.passwordText.TabIndex = 105;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 104;
            this.label2.Text = "Pass&word :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 103;
            this.label1.Text = "&User name :";
            // 
            // userNameText
            // 
            this.userNameText.Location = new System.Drawing.Point(88, 16);
            this.userNameText.Name = "userNameText";
            this.userNameText.Size = new System.Drawing.Size(353, 20);
            this.userNameText.TabIndex = 103;
            this.userNameText.Text = "dba";
            // 
            // sqlText
            // 
            this.sqlText.Location = new System.Drawing.Point(13, 340);
            this.sqlText.MinimumSize = new System.Drawing.Size(708, 109);
            this.sqlText.Multiline = true;
            this.sqlText.Name = "sqlText";
            this.sqlText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sqlText.Size = new System.Drawing.Size(708, 109);
            this.sqlText.TabIndex = 150;
            this.sqlText.Text = "SELECT \rTOP 5 server_id, serverfqname FROM servers s WITH(NOLOCK)";
            // 
            // TestConnectionButton
            // 
            this.TestConnectionButton.Location = new System.Drawing.Point(450, 730);
            this.TestConnectionButton.Name = "TestConnectionButton";
            this.TestConnectionButton.Size = new System.Drawing.Size(166, 23);
            this.TestConnectionButton.TabIndex = 300;
            this.TestConnectionButton.Text = "&Test Connection and Run SQL";
            this.TestConnectionButton.UseVisualStyleBackColor = true;
            this.TestConnectionButton.Click += new System.EventHandler(this.TestConnectionButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(622, 730);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 201;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Visible = false;
            // 
            // authGroup
            // 
            this.authGroup.Controls.Add(this.ckbUsesWindowsAuth);
            this.authGroup.Controls.Add(this.loginGroup);
            this.authGroup.Location = new System.Drawing.Point(13, 227);
            this.authGroup.Name = "authGroup";
            this.authGroup.Size = new System.Drawing.Size(708, 107);
            this.authGroup.TabIndex = 100;
            this.authGroup.TabStop = false;
            // 
            // propertiesGroup
            // 
            this.propertiesGroup.Controls.Add(this.groupBox3);
            this.propertiesGroup.Controls.Add(this.hostNameText);
            this.propertiesGroup.Controls.Add(this.label5);
            this.propertiesGroup.Controls.Add(this.dbNameText);
            this.propertiesGroup.Controls.Add(this.serverNameText);
            this.propertiesGroup.Controls.Add(this.groupBox1);
            this.propertiesGroup.Controls.Add(this.dabaseLabel);
            this.propertiesGroup.Controls.Add(this.serverNameLabel);
            this.propertiesGroup.Location = new System.Drawing.Point(13, 26);
            this.propertiesGroup.Name = "propertiesGroup";
            this.propertiesGroup.Size = new System.Drawing.Size(708, 195);
            this.propertiesGroup.TabIndex = 0;
            this.propertiesGroup.TabStop = false;
            this.propertiesGroup.Text = "&Properties";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.DataSourceLabel);
            this.groupBox3.Controls.Add(this.connectionCombo);
            this.groupBox3.Location = new System.Drawing.Point(10, 19);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(452, 39);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // DataSourceLabel
            // 
            this.DataSourceLabel.AutoSize = true;
            this.DataSourceLabel.Location = new System.Drawing.Point(7, 12);
            this.DataSourceLabel.Name = "DataSourceLabel";
            this.DataSourceLabel.Size = new System.Drawing.Size(73, 13);
            this.DataSourceLabel.TabIndex = 1;
            this.DataSourceLabel.Text = "D&ata Source :";
            // 
            // connectionCombo
            // 
            this.connectionCombo.FormattingEnabled = true;
            this.connectionCombo.Location = new System.Drawing.Point(144, 4);
            this.connectionCombo.Name = "connectionCombo";
            this.connectionCombo.Size = new System.Drawing.Size(308, 21);
            this.connectionCombo.TabIndex = 1;
            this.connectionCombo.SelectedIndexChanged += new System.EventHandler(this.connectionCombo_SelectedIndexChanged);
            // 
            // hostNameText
            // 
            this.hostNameText.Enabled = false;
            this.hostNameText.Location = new System.Drawing.Point(154, 121);
            this.hostNameText.Name = "hostNameText";
            this.hostNameText.Size = new System.Drawing.Size(308, 20);
            this.hostNameText.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(140, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "&Host Name (Sql Anywhere) :";
            // 
            // dbNameText
            // 
            this.dbNameText.Location = new System.Drawing.Point(154, 93);
            this.dbNameText.Name = "dbNameText";
            this.dbNameText.Size = new System.Drawing.Size(308, 20);
            this.dbNameText.TabIndex = 3;
            // 
            // serverNameText
            // 
            this.serverNameText.Location = new System.Drawing.Point(154, 62);
            this.serverNameText.Name = "serverNameText";
            this.serverNameText.Size = new System.Drawing.Size(308, 20);
            this.serverNameText.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.timeoutText);
            this.groupBox1.Controls.Add(this.portNumberText);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(10, 151);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(452, 39);
            this.groupBox1.TabIndex = 50;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "&Optional properties";
            // 
            // timeoutText
            // 
            this.timeoutText.Location = new System.Drawing.Point(371, 13);
            this.timeoutText.Name = "timeoutText";
            this.timeoutText.Size = new System.Drawing.Size(36, 20);
            this.timeoutText.TabIndex = 54;
            this.timeoutText.Text = "10";
            // 
            // portNumberText
            // 
            this.portNumberText.Location = new System.Drawing.Point(91, 13);
            this.portNumberText.Name = "portNumberText";
            this.portNumberText.Size = new System.Drawing.Size(86, 20);
            this.portNumberText.TabIndex = 52;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(212, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(157, 13);
            this.label4.TabIndex = 53;
            this.label4.Text = "Connection &Timeout (seconds) :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 51;
            this.label3.Text = "&Port Number :";
            // 
            // dabaseLabel
            // 
            this.dabaseLabel.AutoSize = true;
            this.dabaseLabel.Location = new System.Drawing.Point(7, 93);
            this.dabaseLabel.Name = "dabaseLabel";
            this.dabaseLabel.Size = new System.Drawing.Size(90, 13);
            this.dabaseLabel.TabIndex = 5;
            this.dabaseLabel.Text = "&Database Name :";
            // 
            // serverNameLabel
            // 
            this.serverNameLabel.AutoSize = true;
            this.serverNameLabel.Location = new System.Drawing.Point(7, 62);
            this.serverNameLabel.Name = "serverNameLabel";
            this.serverNameLabel.Size = new System.Drawing.Size(149, 13);
            this.serverNameLabel.TabIndex = 3;
            this.serverNameLabel.Text = "&Server Name (with instance):  ";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.resultView);
            this.groupBox2.Location = new System.Drawing.Point(14, 455);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(707, 268);
            this.groupBox2.TabIndex = 200;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Result :";
            // 
            // resultView
            // 
            this.resultView.Location = new System.Drawing.Point(9, 15);
            this.resultView.Name = "resultView";
            this.resultView.Size = new System.Drawing.Size(692, 157);
            this.resultView.TabIndex = 201;
            this.resultView.UseCompatibleStateImageBehavior = false;
            // 
            // statusText
            // 
            this.statusText.Location = new System.Drawing.Point(23, 633);
            this.statusText.Multiline = true;
            this.statusText.Name = "statusText";
            this.statusText.ReadOnly = true;
            this.statusText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.statusText.Size = new System.Drawing.Size(692, 84);
            this.statusText.TabIndex = 152;
            // 
            // appMenuStrip
            // 
            this.appMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showConnectionStringToolStripMenuItem});
            this.appMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.appMenuStrip.Name = "appMenuStrip";
            this.appMenuStrip.Size = new System.Drawing.Size(732, 24);
            this.appMenuStrip.TabIndex = 302;
            this.appMenuStrip.Text = "menuStrip1";
            // 
            // showConnectionStringToolStripMenuItem
            // 
            this.showConnectionStringToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearMessageToolStripMenuItem,
            this.connectionStringToolStripMenuItem});
            this.showConnectionStringToolStripMenuItem.Name = "showConnectionStringToolStripMenuItem";
            this.showConnectionStringToolStripMenuItem.Size = new System.Drawing.Size(100, 20);
            this.showConnectionStringToolStripMenuItem.Text = "Status Message";
            // 
            // clearMessageToolStripMenuItem
            // 
            this.clearMessageToolStripMenuItem.Name = "clearMessageToolStripMenuItem";
            this.clearMessageToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.clearMessageToolStripMenuItem.Text = "Clear Message";
            this.clearMessageToolStripMenuItem.Click += new System.EventHandler(this.clearMessageToolStripMenuItem_Click);
            // 
            // connectionStringToolStripMenuItem
            // 
            this.connectionStringToolStripMenuItem.Name = "connectionStringToolStripMenuItem";
            this.connectionStringToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.connectionStringToolStripMenuItem.Text = "Show Connection String";
            this.connectionStringToolStripMenuItem.Click += new System.EventHandler(this.connectionStringToolStripMenuItem_Click);
            // 
            // ckbLoopPerfTest
            // 
            this.ckbLoopPerfTest.AutoSize = true;
            this.ckbLoopPerfTest.Location = new System.Drawing.Point(197, 734);
            this.ckbLoopPerfTest.Name = "ckbLoopPerfTest";
            this.ckbLoopPerfTest.Size = new System.Drawing.Size(152, 17);
            this.ckbLoopPerfTest.TabIndex = 303;
            this.ckbLoopPerfTest.Text = "&Loop Test for Performance";
            this.ckbLoopPerfTest.UseVisualStyleBackColor = true;
            this.ckbLoopPerfTest.CheckedChanged += new System.EventHandler(this.ckbLoopPerfTest_CheckedChanged);
            // 
            // textLoopCount
            // 
            this.textLoopCount.Location = new System.Drawing.Point(356, 732);
            this.textLoopCount.Name = "textLoopCount";
            this.textLoopCount.Size = new System.Drawing.Size(36, 20);
            this.textLoopCount.TabIndex = 304;
            this.textLoopCount.Text = "25";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(399, 735);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 13);
            this.label6.TabIndex = 305;
            this.label6.Text = "times";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // TestConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 765);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textLoopCount);
            this.Controls.Add(this.ckbLoopPerfTest);
            this.Controls.Add(this.statusText);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.propertiesGroup);
            this.Controls.Add(this.authGroup);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.TestConnectionButton);
            this.Controls.Add(this.sqlText);
            this.Controls.Add(this.appMenuStrip);
            this.MinimumSize = new System.Drawing.Size(748, 738);
            this.Name = "TestConnection";
            this.Text = "Test Database Connection";
            this.Load += new System.EventHandler(this.TestDBConnection_Load);
            this.loginGroup.ResumeLayout(false);
            this.loginGroup.PerformLayout();
            this.authGroup.ResumeLayout(false);
            this.authGroup.PerformLayout();
            this.propertiesGroup.ResumeLayout(false);
            this.propertiesGroup.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.appMenuStrip.ResumeLayout(false);
            this.appMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
