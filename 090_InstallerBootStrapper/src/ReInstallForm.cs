using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper
{
    /// <summary>
    /// Asks, over the installer form, whether to re-install the component whose settings were
    /// left behind (the application server when reInstallAppServer, else data collection).
    /// RE-INSTALL closes with OK, CANCEL with Cancel.
    /// </summary>
    public class ReInstallForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private readonly InstallerForm installerForm;
        private Label titleLabel;
        private Label messageLabel;
        private Button reInstallButton;
        private Button cancelButton;

        public ReInstallForm(InstallerForm installerForm, bool reInstallAppServer) :
            this()
        {
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }
            this.installerForm = installerForm;
            PrivateFontCollection barlowRegular = installerForm.BarlowRegular;
            if (barlowRegular != null)
            {
                titleLabel.Font = new Font(barlowRegular.Families[0], installerForm.BootStrapperFonts.BarlowFontSize19);
                messageLabel.Font = new Font(barlowRegular.Families[0], installerForm.BootStrapperFonts.BarlowFontSize12);
            }
            var component = reInstallAppServer ? Resources.ApplicationServer : Resources.DataCollection;
            titleLabel.Text = $"Re-install {component}";
            messageLabel.Text = $"{component} settings were found on this machine, but {component} is not installed. " +
                "Select RE-INSTALL to install it again with these settings. To upgrade the component use the Upgrade Now option after the installation completes.";
        }

        public ReInstallForm()
        {
            InitializeComponent();
        }

        public DialogResult ShowReInstall()
        {
            return this.ShowDialog(installerForm);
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
            button.Location = new Point(left, 150);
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
            this.messageLabel = new System.Windows.Forms.Label();
            this.reInstallButton = CreateButton("reInstallButton", "RE-INSTALL", 135, DialogResult.OK);
            this.cancelButton = CreateButton("cancelButton", "CANCEL", 258, DialogResult.Cancel);
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Barlow Medium", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(12, 12);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.TabIndex = 0;
            // 
            // messageLabel
            // 
            this.messageLabel.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.Location = new System.Drawing.Point(12, 50);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(361, 90);
            this.messageLabel.TabIndex = 1;
            // 
            // ReInstallForm
            // 
            this.AcceptButton = this.reInstallButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(385, 198);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.reInstallButton);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReInstallForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
