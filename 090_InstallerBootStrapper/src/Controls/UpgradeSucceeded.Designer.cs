namespace InstallerBootStrapper.Controls
{
    partial class UpgradeSucceeded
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
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.doneButton = new System.Windows.Forms.Button();
            this.upgradeOkayText = new System.Windows.Forms.TextBox();
            this.upgradeNextMachineLabel = new System.Windows.Forms.Label();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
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
            this.logoPicture.TabIndex = 0;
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
            this.doneButton.Location = new System.Drawing.Point(403, 237);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(115, 35);
            this.doneButton.TabIndex = 0;
            this.doneButton.Text = "&DONE";
            this.doneButton.UseVisualStyleBackColor = true;
            this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
            this.doneButton.MouseEnter += new System.EventHandler(this.doneButton_MouseEnter);
            this.doneButton.MouseLeave += new System.EventHandler(this.doneButton_MouseLeave);
            // 
            // upgradeOkayText
            // 
            this.upgradeOkayText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.upgradeOkayText.Font = new System.Drawing.Font("Barlow", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upgradeOkayText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.upgradeOkayText.Location = new System.Drawing.Point(46, 99);
            this.upgradeOkayText.Multiline = true;
            this.upgradeOkayText.Name = "upgradeOkayText";
            this.upgradeOkayText.Size = new System.Drawing.Size(465, 56);
            this.upgradeOkayText.TabIndex = 1;
            this.upgradeOkayText.TabStop = false;
            this.upgradeOkayText.Text = "The DCS and AppServer have been successfully installed.";
            // 
            // upgradeNextMachineLabel
            // 
            this.upgradeNextMachineLabel.AutoSize = true;
            this.upgradeNextMachineLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upgradeNextMachineLabel.Location = new System.Drawing.Point(46, 163);
            this.upgradeNextMachineLabel.Name = "upgradeNextMachineLabel";
            this.upgradeNextMachineLabel.Size = new System.Drawing.Size(452, 57);
            this.upgradeNextMachineLabel.TabIndex = 2;
            this.upgradeNextMachineLabel.Text = "Please proceed to install the Selrifen Application on another machine.\r\n\r\n\r\n";
            // 
            // closePicture
            // 
            this.closePicture.Image = global::InstallerBootStrapper.Properties.Resources.CloseIcon;
            this.closePicture.Location = new System.Drawing.Point(508, 20);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new System.Drawing.Size(15, 15);
            this.closePicture.TabIndex = 38;
            this.closePicture.TabStop = false;
            this.closePicture.Click += new System.EventHandler(this.closePicture_Click);
            // 
            // minPicture
            // 
            this.minPicture.Image = global::InstallerBootStrapper.Properties.Resources.Minimized;
            this.minPicture.Location = new System.Drawing.Point(475, 20);
            this.minPicture.Name = "minPicture";
            this.minPicture.Size = new System.Drawing.Size(15, 15);
            this.minPicture.TabIndex = 36;
            this.minPicture.TabStop = false;
            this.minPicture.Click += new System.EventHandler(this.minPicture_Click);
            // 
            // UpgradeSucceeded
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.upgradeNextMachineLabel);
            this.Controls.Add(this.upgradeOkayText);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.logoPicture);
            this.Name = "UpgradeSucceeded";
            this.Size = new System.Drawing.Size(569, 605);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UpgradeSucceeded_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UpgradeSucceeded_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UpgradeSucceeded_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.Button doneButton;
        private System.Windows.Forms.TextBox upgradeOkayText;
        private System.Windows.Forms.Label upgradeNextMachineLabel;
        private System.Windows.Forms.PictureBox closePicture;
        private System.Windows.Forms.PictureBox minPicture;
    }
}
