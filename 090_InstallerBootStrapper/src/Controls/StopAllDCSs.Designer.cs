namespace InstallerBootStrapper.Controls
{
    partial class StopAllDCSs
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
            this.cancelButton = new System.Windows.Forms.Button();
            this.inProgressPicture = new System.Windows.Forms.PictureBox();
            this.stopAllDCSsText = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.inProgressPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.BackgroundImage = global::InstallerBootStrapper.Properties.Resources.SelrifenBlue;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.ForeColor = System.Drawing.SystemColors.Window;
            this.cancelButton.Location = new System.Drawing.Point(71, 101);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(115, 36);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&CANCEL";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // inProgressPicture
            // 
            this.inProgressPicture.Image = global::InstallerBootStrapper.Properties.Resources.loading;
            this.inProgressPicture.Location = new System.Drawing.Point(112, 3);
            this.inProgressPicture.Name = "inProgressPicture";
            this.inProgressPicture.Size = new System.Drawing.Size(39, 39);
            this.inProgressPicture.TabIndex = 1;
            this.inProgressPicture.TabStop = false;
            // 
            // stopAllDCSsText
            // 
            this.stopAllDCSsText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.stopAllDCSsText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.stopAllDCSsText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stopAllDCSsText.ForeColor = System.Drawing.Color.White;
            this.stopAllDCSsText.Location = new System.Drawing.Point(7, 50);
            this.stopAllDCSsText.Multiline = true;
            this.stopAllDCSsText.Name = "stopAllDCSsText";
            this.stopAllDCSsText.Size = new System.Drawing.Size(252, 42);
            this.stopAllDCSsText.TabIndex = 3;
            this.stopAllDCSsText.Text = "Please wait ... while stopping DCS prior to upgrading Central DCS";
            // 
            // StopAllDCSs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.Controls.Add(this.stopAllDCSsText);
            this.Controls.Add(this.inProgressPicture);
            this.Controls.Add(this.cancelButton);
            this.Location = new System.Drawing.Point(146, 187);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StopAllDCSs";
            this.Size = new System.Drawing.Size(266, 140);
            ((System.ComponentModel.ISupportInitialize)(this.inProgressPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.PictureBox inProgressPicture;
        private System.Windows.Forms.TextBox stopAllDCSsText;
    }
}
