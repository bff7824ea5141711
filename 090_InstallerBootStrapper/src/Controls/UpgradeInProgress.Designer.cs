namespace InstallerBootStrapper.Controls
{
    partial class UpgradeInProgress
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
            this.gearPicture = new System.Windows.Forms.PictureBox();
            this.progressGifPicture = new System.Windows.Forms.PictureBox();
            this.upgradeInprogressText = new System.Windows.Forms.TextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gearPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressGifPicture)).BeginInit();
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
            this.logoPicture.TabIndex = 2;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseUp);
            // 
            // gearPicture
            // 
            this.gearPicture.Image = global::InstallerBootStrapper.Properties.Resources.InstallGear;
            this.gearPicture.Location = new System.Drawing.Point(46, 87);
            this.gearPicture.Name = "gearPicture";
            this.gearPicture.Size = new System.Drawing.Size(26, 24);
            this.gearPicture.TabIndex = 4;
            this.gearPicture.TabStop = false;
            // 
            // progressGifPicture
            // 
            this.progressGifPicture.BackColor = System.Drawing.Color.White;
            this.progressGifPicture.Image = global::InstallerBootStrapper.Properties.Resources.loadingWithWhiteBG;
            this.progressGifPicture.Location = new System.Drawing.Point(86, 144);
            this.progressGifPicture.Name = "progressGifPicture";
            this.progressGifPicture.Size = new System.Drawing.Size(42, 40);
            this.progressGifPicture.TabIndex = 6;
            this.progressGifPicture.TabStop = false;
            // 
            // upgradeInprogressText
            // 
            this.upgradeInprogressText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.upgradeInprogressText.Enabled = false;
            this.upgradeInprogressText.Font = new System.Drawing.Font("Barlow", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upgradeInprogressText.Location = new System.Drawing.Point(86, 83);
            this.upgradeInprogressText.Multiline = true;
            this.upgradeInprogressText.Name = "upgradeInprogressText";
            this.upgradeInprogressText.Size = new System.Drawing.Size(418, 55);
            this.upgradeInprogressText.TabIndex = 7;
            this.upgradeInprogressText.Text = "Please wait while Selrifen is being upgraded. \r\nThis may take several minutes.";
            // 
            // cancelButton
            // 
            this.cancelButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenBlank;
            this.cancelButton.Location = new System.Drawing.Point(406, 237);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(115, 36);
            this.cancelButton.TabIndex = 16;
            this.cancelButton.Text = "&CANCEL";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseEnter += new System.EventHandler(this.cancelButton_MouseEnter);
            this.cancelButton.MouseLeave += new System.EventHandler(this.cancelButton_MouseLeave);
            // 
            // closePicture
            // 
            this.closePicture.Enabled = false;
            this.closePicture.Image = global::InstallerBootStrapper.Properties.Resources.CloseIcon;
            this.closePicture.Location = new System.Drawing.Point(508, 20);
            this.closePicture.Name = "closePicture";
            this.closePicture.Size = new System.Drawing.Size(15, 15);
            this.closePicture.TabIndex = 38;
            this.closePicture.TabStop = false;
            this.closePicture.Visible = false;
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
            // UpgradeInProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.upgradeInprogressText);
            this.Controls.Add(this.progressGifPicture);
            this.Controls.Add(this.gearPicture);
            this.Controls.Add(this.logoPicture);
            this.Name = "UpgradeInProgress";
            this.Size = new System.Drawing.Size(546, 296);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UpgradeInProgress_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UpgradeInProgress_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UpgradeInProgress_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gearPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressGifPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox logoPicture;
        private System.Windows.Forms.PictureBox gearPicture;
        private System.Windows.Forms.PictureBox progressGifPicture;
        private System.Windows.Forms.TextBox upgradeInprogressText;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.PictureBox closePicture;
        private System.Windows.Forms.PictureBox minPicture;
    }
}
