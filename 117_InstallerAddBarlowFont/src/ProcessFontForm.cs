using System.Drawing;
using System.Windows.Forms;
using InstallerAddBarlowFont.Controls;

namespace InstallerAddBarlowFont
{
    /// <summary>
    /// The window of the font step: holds the WaitForFont control, which starts the font install
    /// when it is made and closes this form once the main installer has exited.
    /// </summary>
    public class ProcessFontForm : Form
    {
        private WaitForFont waitForFont;

        public ProcessFontForm()
        {
            InitializeComponent();
            waitForFont = new WaitForFont(this);
            this.Controls.Add(waitForFont);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ProcessFontForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 188);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessFontForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selrifen Setup";
            this.ResumeLayout(false);
        }
    }
}
