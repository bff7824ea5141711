namespace InstallerBootStrapper.Controls
{
    partial class PreRequisitesCheckResult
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreRequisitesCheckResult));
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.continueButton = new System.Windows.Forms.Button();
            this.preRequisitesResultLabel = new System.Windows.Forms.Label();
            this.osStatusPicture = new System.Windows.Forms.PictureBox();
            this.osLabel = new System.Windows.Forms.Label();
            this.osDetailText = new System.Windows.Forms.TextBox();
            this.osDividerPicture = new System.Windows.Forms.PictureBox();
            this.dotNetDividerPicture = new System.Windows.Forms.PictureBox();
            this.dotNetDetailText = new System.Windows.Forms.TextBox();
            this.dotNetLabel = new System.Windows.Forms.Label();
            this.dotNetStatusPicture = new System.Windows.Forms.PictureBox();
            this.aspStatusPicture = new System.Windows.Forms.PictureBox();
            this.aspDetailText = new System.Windows.Forms.TextBox();
            this.aspLabel = new System.Windows.Forms.Label();
            this.iisDividerPicture = new System.Windows.Forms.PictureBox();
            this.iisDetailText = new System.Windows.Forms.TextBox();
            this.iisLabel = new System.Windows.Forms.Label();
            this.iisStatusPicture = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            this.ignoreButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osStatusPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osDividerPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dotNetDividerPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dotNetStatusPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aspStatusPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iisDividerPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iisStatusPicture)).BeginInit();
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
            this.logoPicture.TabIndex = 1;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseUp);
            // 
            // continueButton
            // 
            this.continueButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.BorderSize = 0;
            this.continueButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.continueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.continueButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.continueButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            this.continueButton.Location = new System.Drawing.Point(406, 426);
            this.continueButton.Name = "continueButton";
            this.continueButton.Size = new System.Drawing.Size(115, 35);
            this.continueButton.TabIndex = 0;
            this.continueButton.Text = "&CONTINUE";
            this.continueButton.UseVisualStyleBackColor = true;
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            this.continueButton.MouseEnter += new System.EventHandler(this.continueButton_MouseEnter);
            this.continueButton.MouseLeave += new System.EventHandler(this.continueButton_MouseLeave);
            // 
            // preRequisitesResultLabel
            // 
            this.preRequisitesResultLabel.AutoSize = true;
            this.preRequisitesResultLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.preRequisitesResultLabel.Location = new System.Drawing.Point(29, 60);
            this.preRequisitesResultLabel.Name = "preRequisitesResultLabel";
            this.preRequisitesResultLabel.Size = new System.Drawing.Size(39, 19);
            this.preRequisitesResultLabel.TabIndex = 4;
            this.preRequisitesResultLabel.Text = "label";
            // 
            // osStatusPicture
            // 
            this.osStatusPicture.Image = global::InstallerBootStrapper.Properties.Resources.error_icon;
            this.osStatusPicture.Location = new System.Drawing.Point(46, 99);
            this.osStatusPicture.Name = "osStatusPicture";
            this.osStatusPicture.Size = new System.Drawing.Size(18, 18);
            this.osStatusPicture.TabIndex = 5;
            this.osStatusPicture.TabStop = false;
            // 
            // osLabel
            // 
            this.osLabel.AutoSize = true;
            this.osLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.osLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.osLabel.Location = new System.Drawing.Point(72, 98);
            this.osLabel.Name = "osLabel";
            this.osLabel.Size = new System.Drawing.Size(185, 19);
            this.osLabel.TabIndex = 6;
            this.osLabel.Text = "Windows Operating System";
            // 
            // osDetailText
            // 
            this.osDetailText.BackColor = System.Drawing.SystemColors.Window;
            this.osDetailText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.osDetailText.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.osDetailText.Location = new System.Drawing.Point(71, 123);
            this.osDetailText.Multiline = true;
            this.osDetailText.Name = "osDetailText";
            this.osDetailText.ReadOnly = true;
            this.osDetailText.Size = new System.Drawing.Size(438, 40);
            this.osDetailText.TabIndex = 1;
            this.osDetailText.TabStop = false;
            // 
            // osDividerPicture
            // 
            this.osDividerPicture.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.osDividerPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.osDividerPicture.Image = global::InstallerBootStrapper.Properties.Resources.PreReqDivider;
            this.osDividerPicture.Location = new System.Drawing.Point(29, 167);
            this.osDividerPicture.Margin = new System.Windows.Forms.Padding(0);
            this.osDividerPicture.Name = "osDividerPicture";
            this.osDividerPicture.Size = new System.Drawing.Size(492, 1);
            this.osDividerPicture.TabIndex = 8;
            this.osDividerPicture.TabStop = false;
            // 
            // dotNetDividerPicture
            // 
            this.dotNetDividerPicture.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.dotNetDividerPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dotNetDividerPicture.Image = global::InstallerBootStrapper.Properties.Resources.PreReqDivider;
            this.dotNetDividerPicture.Location = new System.Drawing.Point(29, 249);
            this.dotNetDividerPicture.Margin = new System.Windows.Forms.Padding(0);
            this.dotNetDividerPicture.Name = "dotNetDividerPicture";
            this.dotNetDividerPicture.Size = new System.Drawing.Size(492, 1);
            this.dotNetDividerPicture.TabIndex = 11;
            this.dotNetDividerPicture.TabStop = false;
            // 
            // dotNetDetailText
            // 
            this.dotNetDetailText.BackColor = System.Drawing.SystemColors.Window;
            this.dotNetDetailText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dotNetDetailText.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dotNetDetailText.Location = new System.Drawing.Point(71, 204);
            this.dotNetDetailText.Multiline = true;
            this.dotNetDetailText.Name = "dotNetDetailText";
            this.dotNetDetailText.ReadOnly = true;
            this.dotNetDetailText.Size = new System.Drawing.Size(438, 40);
            this.dotNetDetailText.TabIndex = 2;
            this.dotNetDetailText.TabStop = false;
            // 
            // dotNetLabel
            // 
            this.dotNetLabel.AutoSize = true;
            this.dotNetLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dotNetLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.dotNetLabel.Location = new System.Drawing.Point(72, 179);
            this.dotNetLabel.Name = "dotNetLabel";
            this.dotNetLabel.Size = new System.Drawing.Size(177, 19);
            this.dotNetLabel.TabIndex = 9;
            this.dotNetLabel.Text = "Microsoft .Net Framework";
            // 
            // dotNetStatusPicture
            // 
            this.dotNetStatusPicture.Image = global::InstallerBootStrapper.Properties.Resources.ok_icon;
            this.dotNetStatusPicture.Location = new System.Drawing.Point(46, 180);
            this.dotNetStatusPicture.Name = "dotNetStatusPicture";
            this.dotNetStatusPicture.Size = new System.Drawing.Size(18, 18);
            this.dotNetStatusPicture.TabIndex = 12;
            this.dotNetStatusPicture.TabStop = false;
            // 
            // aspStatusPicture
            // 
            this.aspStatusPicture.Image = global::InstallerBootStrapper.Properties.Resources.ok_icon;
            this.aspStatusPicture.Location = new System.Drawing.Point(46, 344);
            this.aspStatusPicture.Name = "aspStatusPicture";
            this.aspStatusPicture.Size = new System.Drawing.Size(18, 18);
            this.aspStatusPicture.TabIndex = 20;
            this.aspStatusPicture.TabStop = false;
            // 
            // aspDetailText
            // 
            this.aspDetailText.BackColor = System.Drawing.SystemColors.Window;
            this.aspDetailText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.aspDetailText.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aspDetailText.Location = new System.Drawing.Point(71, 368);
            this.aspDetailText.Multiline = true;
            this.aspDetailText.Name = "aspDetailText";
            this.aspDetailText.ReadOnly = true;
            this.aspDetailText.Size = new System.Drawing.Size(438, 40);
            this.aspDetailText.TabIndex = 4;
            this.aspDetailText.TabStop = false;
            // 
            // aspLabel
            // 
            this.aspLabel.AutoSize = true;
            this.aspLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aspLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.aspLabel.Location = new System.Drawing.Point(72, 343);
            this.aspLabel.Name = "aspLabel";
            this.aspLabel.Size = new System.Drawing.Size(66, 19);
            this.aspLabel.TabIndex = 17;
            this.aspLabel.Text = "ASP.NET";
            // 
            // iisDividerPicture
            // 
            this.iisDividerPicture.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.iisDividerPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.iisDividerPicture.Image = ((System.Drawing.Image)(resources.GetObject("iisDividerPicture.Image")));
            this.iisDividerPicture.Location = new System.Drawing.Point(29, 331);
            this.iisDividerPicture.Margin = new System.Windows.Forms.Padding(0);
            this.iisDividerPicture.Name = "iisDividerPicture";
            this.iisDividerPicture.Size = new System.Drawing.Size(492, 1);
            this.iisDividerPicture.TabIndex = 16;
            this.iisDividerPicture.TabStop = false;
            // 
            // iisDetailText
            // 
            this.iisDetailText.BackColor = System.Drawing.SystemColors.Window;
            this.iisDetailText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.iisDetailText.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iisDetailText.Location = new System.Drawing.Point(71, 286);
            this.iisDetailText.Multiline = true;
            this.iisDetailText.Name = "iisDetailText";
            this.iisDetailText.ReadOnly = true;
            this.iisDetailText.Size = new System.Drawing.Size(438, 40);
            this.iisDetailText.TabIndex = 3;
            this.iisDetailText.TabStop = false;
            // 
            // iisLabel
            // 
            this.iisLabel.AutoSize = true;
            this.iisLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iisLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.iisLabel.Location = new System.Drawing.Point(72, 261);
            this.iisLabel.Name = "iisLabel";
            this.iisLabel.Size = new System.Drawing.Size(182, 19);
            this.iisLabel.TabIndex = 14;
            this.iisLabel.Text = "Internet Information Server";
            // 
            // iisStatusPicture
            // 
            this.iisStatusPicture.Image = global::InstallerBootStrapper.Properties.Resources.error_icon;
            this.iisStatusPicture.Location = new System.Drawing.Point(46, 262);
            this.iisStatusPicture.Name = "iisStatusPicture";
            this.iisStatusPicture.Size = new System.Drawing.Size(18, 18);
            this.iisStatusPicture.TabIndex = 13;
            this.iisStatusPicture.TabStop = false;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.Red;
            this.button1.Location = new System.Drawing.Point(29, 426);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 35);
            this.button1.TabIndex = 21;
            this.button1.Text = "Testing only. Bypass pre-requisities";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // closePicture
            // 
            this.closePicture.Image = global::InstallerBootStrapper.Properties.Resources.CloseIcon;
            this.closePicture.Location = new System.Drawing.Point(508, 20);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new System.Drawing.Size(15, 15);
            this.closePicture.TabIndex = 26;
            this.closePicture.TabStop = false;
            this.closePicture.Click += new System.EventHandler(this.closePicture_Click);
            // 
            // minPicture
            // 
            this.minPicture.Image = global::InstallerBootStrapper.Properties.Resources.Minimized;
            this.minPicture.Location = new System.Drawing.Point(475, 20);
            this.minPicture.Name = "minPicture";
            this.minPicture.Size = new System.Drawing.Size(15, 15);
            this.minPicture.TabIndex = 24;
            this.minPicture.TabStop = false;
            this.minPicture.Click += new System.EventHandler(this.minPicture_Click);
            // 
            // ignoreButton
            // 
            this.ignoreButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ignoreButton.FlatAppearance.BorderSize = 0;
            this.ignoreButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.ignoreButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.ignoreButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ignoreButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ignoreButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            this.ignoreButton.Location = new System.Drawing.Point(268, 416);
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.Size = new System.Drawing.Size(120, 54);
            this.ignoreButton.TabIndex = 27;
            this.ignoreButton.Text = "&Ignore prereq check";
            this.ignoreButton.UseVisualStyleBackColor = true;
            this.ignoreButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ignoreButton_MouseClick);
            this.ignoreButton.MouseEnter += new System.EventHandler(this.ignoreButton_MouseEnter);
            this.ignoreButton.MouseLeave += new System.EventHandler(this.ignoreButton_MouseLeave);
            // 
            // PreRequisitesCheckResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.ignoreButton);
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.aspStatusPicture);
            this.Controls.Add(this.aspDetailText);
            this.Controls.Add(this.aspLabel);
            this.Controls.Add(this.iisDividerPicture);
            this.Controls.Add(this.iisDetailText);
            this.Controls.Add(this.iisLabel);
            this.Controls.Add(this.iisStatusPicture);
            this.Controls.Add(this.dotNetStatusPicture);
            this.Controls.Add(this.dotNetDividerPicture);
            this.Controls.Add(this.dotNetDetailText);
            this.Controls.Add(this.dotNetLabel);
            this.Controls.Add(this.osDividerPicture);
            this.Controls.Add(this.osDetailText);
            this.Controls.Add(this.osLabel);
            this.Controls.Add(this.osStatusPicture);
            this.Controls.Add(this.preRequisitesResultLabel);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.logoPicture);
            this.Name = "PreRequisitesCheckResult";
            this.Size = new System.Drawing.Size(569, 605);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PreRequisitesCheckResult_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PreRequisitesCheckResult_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PreRequisitesCheckResult_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.osStatusPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.osDividerPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dotNetDividerPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dotNetStatusPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aspStatusPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iisDividerPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iisStatusPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.Button continueButton;
        private System.Windows.Forms.Label preRequisitesResultLabel;
        private System.Windows.Forms.PictureBox osStatusPicture;
        private System.Windows.Forms.Label osLabel;
        private System.Windows.Forms.TextBox osDetailText;
        private System.Windows.Forms.PictureBox osDividerPicture;
        private System.Windows.Forms.PictureBox dotNetDividerPicture;
        private System.Windows.Forms.TextBox dotNetDetailText;
        private System.Windows.Forms.Label dotNetLabel;
        private System.Windows.Forms.PictureBox dotNetStatusPicture;
        private System.Windows.Forms.PictureBox aspStatusPicture;
        private System.Windows.Forms.TextBox aspDetailText;
        private System.Windows.Forms.Label aspLabel;
        private System.Windows.Forms.PictureBox iisDividerPicture;
        private System.Windows.Forms.TextBox iisDetailText;
        private System.Windows.Forms.Label iisLabel;
        private System.Windows.Forms.PictureBox iisStatusPicture;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox closePicture;
        private System.Windows.Forms.PictureBox minPicture;
        private System.Windows.Forms.Button ignoreButton;
    }
}
