using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper
{
    /// <summary>
    /// Modal warning dialog in the style of ErrorForm, with optional PROCEED (OK) and CANCEL
    /// buttons; its height follows the length of the message.
    /// </summary>
    public class WarningForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label warningLabel;
        private PictureBox warningPictureBox;
        private Label warningMessageLabel;
        private Button proceedButton;
        private Button cancelButton;

        public WarningForm(BootStrapperFonts bootStrapperFonts) :
            this()
        {
            if (bootStrapperFonts == null)
            {
                throw new ApplicationException("Null font reference");
            }
            PrivateFontCollection barlowBold = bootStrapperFonts.BarlowBold;
            if (barlowBold != null)
            {
                warningMessageLabel.Font = new Font(barlowBold.Families[0], bootStrapperFonts.BarlowFontSize14);
            }
            PrivateFontCollection barlowRegular = bootStrapperFonts.BarlowRegular;
            if (barlowRegular != null)
            {
                warningLabel.Font = new Font(barlowRegular.Families[0], bootStrapperFonts.BarlowFontSize19);
            }
            this.TopMost = true;
        }

        public WarningForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For a message that only informs: the proceed button reads OK.
        /// </summary>
        public void ChangePorceedButtonTextToOk()
        {
            proceedButton.Text = "OK";
        }

        public void SetWarningTextFontSize(float size)
        {
            warningMessageLabel.Font = new Font(warningMessageLabel.Font.FontFamily, size, warningMessageLabel.Font.Style);
        }

        /// <summary>
        /// Shows the message; OK when the user proceeds, Cancel when the user cancels or closes it.
        /// </summary>
        public DialogResult ShowWarning(string message, bool showOkay = false, bool showCancel = false)
        {
            this.StartPosition = FormStartPosition.CenterParent;
            warningMessageLabel.Text = string.IsNullOrEmpty(message) ? string.Empty : message;
            proceedButton.Visible = showOkay;
            cancelButton.Visible = showCancel;
            int buttonTop = warningMessageLabel.Bottom + 10;
            proceedButton.Top = cancelButton.Top = buttonTop;
            this.Height = (showOkay || showCancel ? proceedButton.Bottom : warningMessageLabel.Bottom) + 50;
            warningPictureBox.Focus();
            return this.ShowDialog();
        }

        private void proceedButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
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

        private static Button CreateButton(string name, string text, Point location)
        {
            var button = new Button();
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = Color.White;
            button.FlatAppearance.MouseOverBackColor = Color.White;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = new Font("Trebuchet MS", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            button.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenYellow;
            button.Location = location;
            button.Margin = new Padding(0);
            button.Name = name;
            button.Size = new Size(115, 36);
            button.Text = text;
            button.UseVisualStyleBackColor = true;
            return button;
        }

        private void InitializeComponent()
        {
            this.warningLabel = new System.Windows.Forms.Label();
            this.warningPictureBox = new System.Windows.Forms.PictureBox();
            this.warningMessageLabel = new System.Windows.Forms.Label();
            this.proceedButton = CreateButton("proceedButton", "PROCEED", new System.Drawing.Point(50, 102));
            this.cancelButton = CreateButton("cancelButton", "CANCEL", new System.Drawing.Point(173, 102));
            ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // warningLabel
            // 
            this.warningLabel.AutoSize = true;
            this.warningLabel.Font = new System.Drawing.Font("Barlow Medium", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warningLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(194)))), ((int)(((byte)(14)))));
            this.warningLabel.Location = new System.Drawing.Point(124, 26);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(90, 27);
            this.warningLabel.TabIndex = 0;
            this.warningLabel.Text = "Warning";
            // 
            // warningPictureBox
            // 
            this.warningPictureBox.ErrorImage = null;
            this.warningPictureBox.Image = global::InstallerBootStrapper.Properties.Resources.WarningAlert;
            this.warningPictureBox.Location = new System.Drawing.Point(157, 0);
            this.warningPictureBox.Name = "warningPictureBox";
            this.warningPictureBox.Size = new System.Drawing.Size(24, 24);
            this.warningPictureBox.TabIndex = 2;
            this.warningPictureBox.TabStop = false;
            // 
            // warningMessageLabel
            // 
            this.warningMessageLabel.AutoSize = true;
            this.warningMessageLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warningMessageLabel.ForeColor = System.Drawing.Color.Black;
            this.warningMessageLabel.Location = new System.Drawing.Point(12, 53);
            this.warningMessageLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.warningMessageLabel.MaximumSize = new System.Drawing.Size(314, 0);
            this.warningMessageLabel.MinimumSize = new System.Drawing.Size(314, 39);
            this.warningMessageLabel.Name = "warningMessageLabel";
            this.warningMessageLabel.Size = new System.Drawing.Size(314, 39);
            this.warningMessageLabel.TabIndex = 3;
            // 
            // buttons
            // 
            this.proceedButton.TabIndex = 4;
            this.proceedButton.Click += new System.EventHandler(this.proceedButton_Click);
            this.proceedButton.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            this.proceedButton.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseEnter += new System.EventHandler(this.button_MouseEnter);
            this.cancelButton.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            // 
            // WarningForm
            // 
            this.AcceptButton = this.proceedButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(338, 150);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.proceedButton);
            this.Controls.Add(this.warningMessageLabel);
            this.Controls.Add(this.warningPictureBox);
            this.Controls.Add(this.warningLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(354, 700);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(354, 146);
            this.Name = "WarningForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
