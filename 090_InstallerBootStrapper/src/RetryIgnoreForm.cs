using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper
{
    /// <summary>
    /// Modal dialog for a step that failed: RETRY closes with Retry, IGNORE with Ignore and CANCEL
    /// (shown when asked for) with Cancel. The caller shows it with ShowDialog.
    /// </summary>
    public class RetryIgnoreForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label titleLabel;
        private PictureBox warningPictureBox;
        private Label messageLabel;
        private Button retryButton;
        private Button ignoreButton;
        private Button cancelButton;

        public RetryIgnoreForm(BootStrapperFonts bootStrapperFonts, string message, bool showCancel) :
            this()
        {
            if (bootStrapperFonts == null)
            {
                throw new ApplicationException("Null font reference");
            }
            PrivateFontCollection barlowBold = bootStrapperFonts.BarlowBold;
            if (barlowBold != null)
            {
                messageLabel.Font = new Font(barlowBold.Families[0], bootStrapperFonts.BarlowFontSize12);
            }
            PrivateFontCollection barlowRegular = bootStrapperFonts.BarlowRegular;
            if (barlowRegular != null)
            {
                titleLabel.Font = new Font(barlowRegular.Families[0], bootStrapperFonts.BarlowFontSize19);
            }
            messageLabel.Text = message ?? string.Empty;
            cancelButton.Visible = showCancel;
            retryButton.Top = ignoreButton.Top = cancelButton.Top = messageLabel.Bottom + 10;
            this.Height = retryButton.Bottom + 50;
            this.TopMost = true;
        }

        public RetryIgnoreForm()
        {
            InitializeComponent();
        }

        private void button_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).Image = Resources.ButtonHover;
            ((Button)sender).ForeColor = Color.White;
        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).Image = Resources.SelrifenYellow;
            ((Button)sender).ForeColor = Color.Black;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button CreateButton(string name, string text, int left, DialogResult result)
        {
            var button = new Button();
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = Color.White;
            button.FlatAppearance.MouseOverBackColor = Color.White;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = new Font("Trebuchet MS", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            button.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            button.Location = new Point(left, 110);
            button.Margin = new Padding(0);
            button.Name = name;
            button.Size = new Size(115, 36);
            button.Text = text;
            button.DialogResult = result;
            button.UseVisualStyleBackColor = true;
            button.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            button.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            return button;
        }

        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.warningPictureBox = new System.Windows.Forms.PictureBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.retryButton = CreateButton("retryButton", "RETRY", 12, DialogResult.Retry);
            this.ignoreButton = CreateButton("ignoreButton", "IGNORE", 135, DialogResult.Ignore);
            this.cancelButton = CreateButton("cancelButton", "CANCEL", 258, DialogResult.Cancel);
            ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Barlow Medium", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(194)))), ((int)(((byte)(14)))));
            this.titleLabel.Location = new System.Drawing.Point(170, 26);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Warning";
            // 
            // warningPictureBox
            // 
            this.warningPictureBox.Image = global::InstallerBootStrapper.Properties.Resources.WarningAlert;
            this.warningPictureBox.Location = new System.Drawing.Point(190, 0);
            this.warningPictureBox.Name = "warningPictureBox";
            this.warningPictureBox.Size = new System.Drawing.Size(24, 24);
            this.warningPictureBox.TabStop = false;
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.ForeColor = System.Drawing.Color.Black;
            this.messageLabel.Location = new System.Drawing.Point(12, 53);
            this.messageLabel.MaximumSize = new System.Drawing.Size(361, 0);
            this.messageLabel.MinimumSize = new System.Drawing.Size(361, 39);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.TabIndex = 1;
            // 
            // RetryIgnoreForm
            // 
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(385, 160);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.ignoreButton);
            this.Controls.Add(this.retryButton);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.warningPictureBox);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RetryIgnoreForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
