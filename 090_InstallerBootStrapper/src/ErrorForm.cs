/*
 * Modal error dialog with a heading, an icon and a message label whose height grows with its text.
 * The font constructor swaps in the bundled fonts when they loaded and keeps the form on top.
 * ShowError sets the text, sizes the form to fit and blocks until the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper
{
    public class ErrorForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label errorLabel;
        private PictureBox errorPictureBox;
        private Label errorMessageLabel;

        /// <summary>
        /// Throws on null. The bold collection sets the message label at size 14 and the regular
        /// collection sets the heading at size 19; a null collection leaves the designer font.
        /// </summary>
        public ErrorForm(BootStrapperFonts bootStrapperFonts) :
            this()
        {
            if (bootStrapperFonts == null)
            {
                throw new ApplicationException("Null font reference");
            }
            PrivateFontCollection barlowBold = bootStrapperFonts.BarlowBold;
            if (barlowBold != null)
            {
                Font barlow = new Font(barlowBold.Families[0], bootStrapperFonts.BarlowFontSize14);
                errorMessageLabel.Font = barlow;
            }
            PrivateFontCollection  barlowRegular = bootStrapperFonts.BarlowRegular;
            if (barlowRegular != null)
            {
                Font barlow = new Font(barlowRegular.Families[0], bootStrapperFonts.BarlowFontSize19);
                errorLabel.Font = barlow;
            }
            this.TopMost = true;
        }

        public ErrorForm()
        {
            InitializeComponent();
        }

        public void ShowError(string message)
        {
            this.StartPosition = FormStartPosition.CenterParent;
            // Null and empty messages both give an empty label, which keeps its 39 px minimum
            // height.
            if (!string.IsNullOrEmpty(message))
            {
                errorMessageLabel.Text = message;
            }
            else
            {
                errorMessageLabel.Text = string.Empty;
            }
            errorPictureBox.Focus();
            // The label wraps at 314 px wide, so the form follows its bottom plus 50 px, clamped
            // by the 146–700 form limits. Example: an empty label at y 53 with height 39 ends at
            // 92, giving 142, which the minimum raises to 146.
            this.Height = errorMessageLabel.Bottom + 50;
            this.ShowDialog();
        }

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
            this.errorLabel = new System.Windows.Forms.Label();
            this.errorPictureBox = new System.Windows.Forms.PictureBox();
            this.errorMessageLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // errorLabel
            // 
            this.errorLabel.AutoSize = true;
            this.errorLabel.Font = new System.Drawing.Font("Barlow Medium", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(63)))), ((int)(((byte)(2)))));
            this.errorLabel.Location = new System.Drawing.Point(136, 26);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(66, 27);
            this.errorLabel.TabIndex = 0;
            this.errorLabel.Text = "Error";
            // 
            // errorPictureBox
            // 
            this.errorPictureBox.ErrorImage = null;
            this.errorPictureBox.Image = global::InstallerBootStrapper.Properties.Resources.ErrorAlert;
            this.errorPictureBox.Location = new System.Drawing.Point(157, 0);
            this.errorPictureBox.Name = "errorPictureBox";
            this.errorPictureBox.Size = new System.Drawing.Size(24, 24);
            this.errorPictureBox.TabIndex = 2;
            this.errorPictureBox.TabStop = false;
            // 
            // errorMessageLabel
            // 
            this.errorMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.errorMessageLabel.AutoSize = true;
            this.errorMessageLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorMessageLabel.ForeColor = System.Drawing.Color.Black;
            this.errorMessageLabel.Location = new System.Drawing.Point(12, 53);
            this.errorMessageLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.errorMessageLabel.MaximumSize = new System.Drawing.Size(314, 0);
            this.errorMessageLabel.MinimumSize = new System.Drawing.Size(314, 39);
            this.errorMessageLabel.Name = "errorMessageLabel";
            this.errorMessageLabel.Size = new System.Drawing.Size(314, 39);
            this.errorMessageLabel.TabIndex = 3;
            // 
            // ErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(338, 107);
            this.Controls.Add(this.errorMessageLabel);
            this.Controls.Add(this.errorPictureBox);
            this.Controls.Add(this.errorLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(354, 700);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(354, 146);
            this.Name = "ErrorForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
