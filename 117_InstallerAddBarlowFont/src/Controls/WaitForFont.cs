/*
 * Shows a wait panel while a background worker installs the Barlow fonts, then launches the main
 * installer bootstrapper. The constructor that takes a parent starts the worker at once. Its
 * DoWork stores the list of failed fonts in a field, and the completion handler reads that list on
 * the UI thread. A null or empty list leads straight to StartInstaller; otherwise the failures are
 * listed and the CONTINUE button appears, and its click calls StartInstaller. StartInstaller waits
 * for the bootstrapper to exit, closes the hosting form and, on exit code 0, runs the post-install
 * utilities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using InstallerAddBarlowFont.Properties;
using InstallerBootStrapper.Helpers;

namespace InstallerAddBarlowFont.Controls
{
    public class WaitForFont : UserControl
    {
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        private ProcessFontForm parentForm;

        private BackgroundWorker fontBgWorker;
        /// <summary>
        /// Written on the worker thread by InstallFontStart and read on the UI thread only after
        /// the worker completes; it stays null until then.
        /// </summary>
        List<InstallFontMessage> installFontMessages;

        private IContainer components = null;
        private TextBox statusText;
        private Button continueButton;

        public WaitForFont()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws if parent is null, fills the parent form and starts the font install on a
        /// background thread immediately.
        /// </summary>
        public WaitForFont(ProcessFontForm parent)
        : this()
        {
            if (parent == null)
            {
                throw new ApplicationException("Null Parent Font Form reference");
            }
            parentForm = parent;
            // https://stackoverflow.com/questions/361751/fill-up-the-entire-form-with-a-usercontrol
            this.Dock = DockStyle.Fill; // parent fill
            InitializeBgWorker();
            fontBgWorker.RunWorkerAsync(null);
        }

        /// <summary>
        /// InitializeBgWorker
        /// </summary>
        private void InitializeBgWorker()
        {
            //Initialize backGroundWorker
            fontBgWorker = new BackgroundWorker();
            fontBgWorker.DoWork += new DoWorkEventHandler(InstallFontStart);
            fontBgWorker.RunWorkerCompleted
            += new RunWorkerCompletedEventHandler(InstallFontDone);
        }

        private void InstallFontStart(object sender, DoWorkEventArgs e)
        {
            // Each entry is one font style that could not be installed; an empty list means every
            // style is present.
            installFontMessages = InstallBarlowFont.InstallFont();
        }

        private void InstallFontDone(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null or empty list falls through to StartInstaller; Invoke runs either branch on
            // the control's UI thread.
            if (installFontMessages != null && installFontMessages.Count > 0)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    ShowFailedToAddFont();
                }));
                return;
            }
            this.Invoke(new MethodInvoker(() =>
            {
                StartInstaller();
            }));

        }

        private void ShowFailedToAddFont()
        {
            statusText.Clear(); // last string cleared
            StringBuilder sb = new StringBuilder();
            // With two failures this reads "Unable to add the following fonts." then a newline and
            // "Please add them manually..."; with one failure it uses "font" and "it".
            sb.Append(string.Format("Unable to add the following font{1}.{0} Please add {2} manually; then CONTINUE to Selrifen install.",
                Environment.NewLine,
                installFontMessages.Count > 1 ? "s" : string.Empty,
                installFontMessages.Count > 1 ? "them" : "it" ));
            foreach (var installMsg in installFontMessages)
            {
                // One line per failure, for example "Font: Barlow,Medium; due to '<message>'"
                // followed by a newline.
                sb.Append(string.Format("Font: {1},{2}; due to '{3}'{0}", Environment.NewLine,
                                                      installMsg.FontName,
                                                      installMsg.FontStyle,
                                                      installMsg.ErrorMessage));
            }
            statusText.Text = sb.ToString();
            // Lets the user run StartInstaller after adding the fonts by hand; the font check is
            // not repeated.
            continueButton.Visible = true; // continue to installer
        }

        /// <summary>
        /// Fonts have been installed, Start the big installer
        /// </summary>
        private void StartInstaller()
        {
            // Hidden so the user cannot start a second bootstrapper while this one runs.
            continueButton.Visible = false;
            statusText.Clear(); // last string cleared
            statusText.Text = "Starting Selrifen installation ...";
            try
            {
                // start the installer
                System.Diagnostics.Process installerProcess = new System.Diagnostics.Process();
                installerProcess.StartInfo.UseShellExecute = true;
                installerProcess.StartInfo.CreateNoWindow = true;
                installerProcess.StartInfo.FileName = "InstallerBootStrapper.exe";
                installerProcess.StartInfo.Arguments = null;
                installerProcess.Start();

                // Blocks the UI thread until the bootstrapper exits.
                installerProcess.WaitForExit(); // forever for the moment
                // Polls at most 100 times, 200 ms apart. It ends when the process reports exit or
                // GetProcessById still finds it, and any exception from these calls is ignored and
                // counts as one pass.
                int times = 100;
                while (times > 0)
                {
                    --times;
                    try
                    {
                        if (installerProcess.HasExited)
                        {
                            times = 0;
                            break;
                        }
                        // sleep a few for signs of ending next time
                        Thread.Sleep(200);

                        System.Diagnostics.Process installer = System.Diagnostics.Process.GetProcessById(installerProcess.Id);
                        if (installer != null)
                        {
                            times = 0;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // ignore 
                    }
                }
                // Closes the form hosting this control (the inherited ParentForm, not the
                // parentForm field) before the post-install steps run.
                this.ParentForm.Close();
                // The post-install utilities run only when the bootstrapper exited with code 0.
                if (installerProcess != null && installerProcess.ExitCode == 0)
                {
                    // generate RDC after install
                    Utilities.GenerateRDCUpgradePackageInPackageFolder();
                    // grant read and execute permission to Everyone on program folder for remote upgrade
                    Utilities.GrantReadAndExecutePermissiontoEveryoneOnFolder();
                }
            }
            catch (Exception exe)
            {
                // some form of lock while installer still running, ignore and close anyways.
                statusText.Clear();
                // A failure in starting, waiting or the post-install steps is reported in the
                // status text.
                statusText.Text = string.Format("Error while starting installer with message:{0}", exe.Message);
            }
        }

        private void continueButton_Click(object sender, EventArgs e)
        {
            StartInstaller();
        }

        private void continueButton_MouseEnter(object sender, EventArgs e)
        {
            // Hover switches to the hover image with white text; MouseLeave restores the yellow
            // image and black text.
            continueButton.Image = Resources.ButtonHover;
            continueButton.ForeColor = System.Drawing.Color.White;

        }

        private void continueButton_MouseLeave(object sender, EventArgs e)
        {
            continueButton.Image = Resources.SelrifenYellow;
            continueButton.ForeColor = System.Drawing.Color.Black;
        }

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

        /// <summary>
        /// Builds the controls; the button starts hidden and only ShowFailedToAddFont makes it
        /// visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusText = new System.Windows.Forms.TextBox();
            this.continueButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // statusText
            // 
            this.statusText.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusText.Location = new System.Drawing.Point(4, 4);
            this.statusText.Multiline = true;
            this.statusText.Name = "statusText";
            this.statusText.ReadOnly = true;
            this.statusText.Size = new System.Drawing.Size(353, 116);
            this.statusText.TabIndex = 0;
            this.statusText.TabStop = false;
            this.statusText.Text = "Please wait while installer checks for system fonts.";
            // 
            // continueButton
            // 
            this.continueButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.BorderSize = 0;
            this.continueButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.continueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.continueButton.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.continueButton.Image = Resources.SelrifenYellow;
            this.continueButton.Location = new System.Drawing.Point(218, 138);
            this.continueButton.Margin = new System.Windows.Forms.Padding(0);
            this.continueButton.Name = "continueButton";
            this.continueButton.Size = new System.Drawing.Size(115, 36);
            this.continueButton.TabIndex = 16;
            this.continueButton.Text = "CONTINUE";
            this.continueButton.UseVisualStyleBackColor = true;
            this.continueButton.Visible = false;
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            this.continueButton.MouseEnter += new System.EventHandler(this.continueButton_MouseEnter);
            this.continueButton.MouseLeave += new System.EventHandler(this.continueButton_MouseLeave);
            // 
            // WaitForFont
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.statusText);
            this.Name = "WaitForFont";
            this.Size = new System.Drawing.Size(360, 188);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
