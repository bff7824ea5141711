/*
 * Borderless loading window that runs BootStrapper.StartBootStrapper while it is visible. The
 * constructor shows the form, then starts a BackgroundWorker. DoWork waits about a second at most
 * for the window handle and marshals StartBootStrapper onto the form's thread with Invoke, so the
 * startup work runs there while the worker thread blocks. On completion any error goes to the
 * installer log, and the form stays open until at least two seconds have passed since the work
 * began.
 */
using InstallerBootStrapper.Helpers;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Threading;
using System.Windows.Forms;
using InstallerBootStrapper.Properties;

namespace InstallerBootStrapper
{
    public class InitializeInstallerForm : Form
    {
        private System.ComponentModel.BackgroundWorker bgWorker;
        private DateTime startTime;
        private System.ComponentModel.IContainer components = null;
        private TextBox inProgressText;
        private PictureBox inProgressPicture;

        BootStrapper BootStrapper { get; set; }
        private InitializeInstallerForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Throws on null; uses the regular bundled font at size 14 when it loaded.
        /// </summary>
        public InitializeInstallerForm(BootStrapper bootStrapper) : this()
        {
            if (bootStrapper == null)
            {
                throw new ApplicationException("Null BootStrapper reference");
            }
            BootStrapper = bootStrapper;
            PrivateFontCollection barlowRegular = this.BootStrapper.BootStrapperFonts.BarlowRegular;
            if (barlowRegular != null)
            {
                Font barlow = new Font(barlowRegular.Families[0], InstallerBarlowFontSize.BarlowFontSize14, FontStyle.Regular);
                inProgressText.Font = barlow;
            }
            // Make this form visible right away, rather than wait until the background processing begins
            this.Show();
            InitializeBootStrapperBgWorker();
            // Started after Show so the loader is already on screen when the work is queued.
            bgWorker.RunWorkerAsync(null);
        }

        /// <summary>
        /// Initializes the interactive UI backgroundworker that runs while the 
        /// processing of the BootStrapper is taking place
        /// </summary>
        private void InitializeBootStrapperBgWorker()
        {
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.bgWorker.DoWork += new DoWorkEventHandler(brWorkerStart);
            this.bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerDone);
        }
        /// <summary>
        /// Polls at most 10 times, 100 ms apart, and returns after about a second even if the
        /// handle still does not exist.
        /// </summary>
        private void WaitForUiCreated()
        {
            int nIdx = 0;
            while (!this.IsHandleCreated && nIdx++ < 10)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Method invoked to perform the essence of the BootStrapper
        /// </summary>
        /// <param name="sender">the BootStrapper invoker</param>
        /// <param name="e">the event being raised</param>
        private void brWorkerStart(object sender, DoWorkEventArgs e)
        {
            // Recorded before the handle wait so the minimum display time includes that wait.
            startTime = DateTime.Now;
            WaitForUiCreated();
            // Invoke is synchronous, so DoWork ends only after StartBootStrapper returns, and an
            // exception it throws is rethrown here and surfaces as e.Error.
            Invoke(new MethodInvoker(StartBootStrapper));
        }

        /// <summary>
        /// The bgWorker method for when the BootStrapper has completed
        /// Clean up async work as needed.
        /// </summary>
        /// <param name="sender">the BootStrapper invoker</param>
        /// <param name="e">the event being raised</param>
        private void bgWorkerDone(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                InstallerProcess.WriteToInstallerLog(e.Error);
            }
            int miminumMillisecondsLoaderClosesAfter = 2;
            // Ensure this loading form does not close (even if the app is done executing)
            // until the loader image has been visible for an adequate amount of time
            TimeSpan timeTaken = (DateTime.Now - startTime);
            double elapsedMilliseconds = timeTaken.TotalMilliseconds;
            // Example: 500 ms elapsed gives a 1500 ms sleep, while 2000 ms or more gives none. The
            // > 0 check skips sleeping when no time appears to have passed.
            if (elapsedMilliseconds > 0 && elapsedMilliseconds < miminumMillisecondsLoaderClosesAfter * 1000)
            {
                Thread.Sleep((int)(miminumMillisecondsLoaderClosesAfter * 1000 - elapsedMilliseconds));
            }
            // Advance form to appropriate form
            Close();
        }
        private void StartBootStrapper()
        {
            BootStrapper.StartBootStrapper();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitializeInstallerForm));
            this.inProgressText = new System.Windows.Forms.TextBox();
            this.inProgressPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.inProgressPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // inProgressText
            // 
            this.inProgressText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.inProgressText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.inProgressText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inProgressText.ForeColor = System.Drawing.Color.White;
            this.inProgressText.Location = new System.Drawing.Point(3, 9);
            this.inProgressText.Multiline = true;
            this.inProgressText.Name = "inProgressText";
            this.inProgressText.ReadOnly = true;
            this.inProgressText.Size = new System.Drawing.Size(260, 50);
            this.inProgressText.TabIndex = 7;
            this.inProgressText.TabStop = false;
            this.inProgressText.Text = "Please wait while initializing the Selrifen Installer ...";
            // 
            // inProgressPicture
            // 
            this.inProgressPicture.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.inProgressPicture.Image = global::InstallerBootStrapper.Properties.Resources.loading;
            this.inProgressPicture.InitialImage = global::InstallerBootStrapper.Properties.Resources.loading;
            this.inProgressPicture.Location = new System.Drawing.Point(101, 87);
            this.inProgressPicture.Name = "inProgressPicture";
            this.inProgressPicture.Size = new System.Drawing.Size(39, 39);
            this.inProgressPicture.TabIndex = 6;
            this.inProgressPicture.TabStop = false;
            this.inProgressPicture.Visible = false;
            // 
            // InitializeInstallerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(141)))), ((int)(((byte)(180)))));
            this.ClientSize = new System.Drawing.Size(266, 140);
            this.Controls.Add(this.inProgressText);
            this.Controls.Add(this.inProgressPicture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InitializeInstallerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selrifen Installation";
            ((System.ComponentModel.ISupportInitialize)(this.inProgressPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
