/*
 * Fills a list view with rows from a DataTable describing DCS hosts and asks the user to tick a
 * check box confirming they are stopped before continuing. The public constructor takes the
 * installer form, builds the docked controls and applies the form's private font when one is
 * loaded. ShowRunningDCS loads and shows the list. The check box toggles whether the continue
 * button is wired, and continue or cancel hands control back to the form. Close behaves like
 * cancel, and mouse events on the logo and background are forwarded to the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using InstallerBootStrapper.Helpers;

namespace InstallerBootStrapper.Controls
{
    public class UpgradeShowDCS : UserControl
    {
        private readonly object lockObject = new object();
        private System.ComponentModel.IContainer components;
        private InstallerForm installerForm;
        private PictureBox logoPicture;
        private TextBox upgradeShowDcsText;
        private Button cancelButton;
        private PictureBox closePicture;
        private PictureBox minPicture;
        private CheckBox verifiedDcsCheck;
        private Button continueButton;
        private ListView resultView;
        /// <summary>
        /// True while continue's click and hover handlers are attached; it keeps a repeated enable
        /// from subscribing them twice.
        /// </summary>
        private bool continueButtonEventSet;

        /// <summary>
        /// Chaining to this() builds and docks the controls before their fonts are replaced below.
        /// </summary>
        public UpgradeShowDCS(InstallerForm installerForm)
            : this()
        {
            if (installerForm == null)
            {
                throw new ApplicationException("Null installer form reference");
            }
            else
            {
                this.installerForm = installerForm;
                PrivateFontCollection barlowRegular = this.installerForm.BarlowRegular;

                // Without the collection the designer fonts stay in place; otherwise the first
                // family is used at the size the install properties give.
                if (barlowRegular != null)
                {
                    Font newFont = new Font(barlowRegular.Families[0], (float)this.installerForm.InstallProperties.BarlowFontSize14);

                    upgradeShowDcsText.Font = newFont;
                    continueButton.Font = newFont;
                    cancelButton.Font = newFont;
                    verifiedDcsCheck.Font = newFont;
                    resultView.Font = newFont;
                }
            }
        }

        private UpgradeShowDCS()
        {
            InitializeComponent();
            // Filling the parent makes the control take the whole host area whatever its designer
            // size.
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Rebuilds the list's columns and rows from the table, then focuses the list and shows the
        /// control.
        /// </summary>
        internal void ShowRunningDCS(DataTable dt)
        {
            // A null or row-less table leaves whatever the list already shows, but the list is
            // still focused and the control shown.
            if (dt != null && dt.Rows.Count > 0)
            {
                // Clear drops columns as well as items, so a second call rebuilds the headers
                // instead of appending to them.
                resultView.Clear();
                resultView.View = System.Windows.Forms.View.Details;

                if (dt != null && dt.Columns.Count > 0)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        resultView.Columns.Add(dt.Columns[i].ToString());

                        // Only the first two columns get fixed widths of 250 and 150 pixels; later
                        // ones keep the default width.
                        switch (i)
                        {
                            case 0:
                                resultView.Columns[i].Width = 250;
                                break;
                            case 1:
                                resultView.Columns[i].Width = 150;
                                break;
                        }

                    }

                    foreach (System.Data.DataRow row in dt.Rows)
                    {
                        // The first cell becomes the item text, trimmed; the remaining cells
                        // become untrimmed sub-items in column order, so a three-column table
                        // yields items with two sub-items each.
                        var item = new ListViewItem(row[0].ToString().Trim());
                        for (int i = 1; i < dt.Columns.Count; i++)
                        {
                            item.SubItems.Add(row[i].ToString());
                        }

                        resultView.Items.Add(item);
                    }
                }
            }

            resultView.Focus();
            this.Show();
        }

        /// <summary>
        /// Hides itself first, then lets the form handle the cancel.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Hide();
            installerForm.CancelOnUpgradeShowDCS();
        }

        private void continueButtonClick(object sender, EventArgs e)
        {
            this.installerForm.ContinueOnUpgradeShowDCS();
        }

        /// <summary>
        /// Enables by attaching handlers rather than setting Enabled, because the designer leaves
        /// continue with no Click handler and so it does nothing until this wires it. Disabling
        /// restores the disabled look and detaches all three handlers; removing a handler that is
        /// not attached has no effect, so unchecking twice is harmless.
        /// </summary>
        private void EnableDisaleNextButton(bool enabled)
        {
            if (enabled)
            {
                if (!continueButtonEventSet)
                {
                    continueButtonEventSet = true;
                    continueButton.Image = Properties.Resources.SelrifenYellow;
                    continueButton.ForeColor = Color.Black;
                    continueButton.Click += new EventHandler(continueButtonClick);
                    continueButton.MouseEnter += new EventHandler(continueButtonMouseEnter);
                    continueButton.MouseLeave += new EventHandler(continueButtonMouseLeave);
                }
            }
            else
            {
                continueButtonEventSet = false;
                continueButton.Image = Properties.Resources.SelrifenButtonDisable;
                continueButton.ForeColor = Color.White;
                continueButton.Click -= new EventHandler(continueButtonClick);
                continueButton.MouseEnter -= new EventHandler(continueButtonMouseEnter);
                continueButton.MouseLeave -= new EventHandler(continueButtonMouseLeave);
            }
        }

        private void verifiedDcsCheck_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisaleNextButton(verifiedDcsCheck.Checked);
        }

        private void continueButtonMouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(continueButton);
        }

        private void continueButtonMouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(continueButton);
        }

        private void cancelButton_MouseEnter(object sender, EventArgs e)
        {
            FormHelper.MouseOverButton(cancelButton);
        }

        /// <summary>
        /// Passes the blank image the cancel button was created with, unlike continue, which uses
        /// the one-argument call.
        /// </summary>
        private void cancelButton_MouseLeave(object sender, EventArgs e)
        {
            FormHelper.MouseExitButton(cancelButton, InstallerBootStrapper.Properties.Resources.SelrifenBlank);
        }

        private void minPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MinimizedForm();
        }

        private void maxPicture_Click(object sender, EventArgs e)
        {
            this.installerForm.MaximizedForm();
        }

        /// <summary>
        /// Close routes through cancel, so it hides this screen and reports a cancel to the form
        /// rather than closing the installer.
        /// </summary>
        private void closePicture_Click(object sender, EventArgs e)
        {
            this.cancelButton_Click(sender, e);
        }

        private void logoPicture_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void logoPicture_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void logoPicture_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }

        /// <summary>
        /// Background mouse events go to the form, as the logo's do.
        /// </summary>
        private void UpgradeInProgress_MouseDown(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseDownInForm(e);
        }

        private void UpgradeInProgress_MouseMove(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseMoveInForm(e);
        }

        private void UpgradeInProgress_MouseUp(object sender, MouseEventArgs e)
        {
            this.installerForm.MouseUpInForm(e);
        }
        /// <summary>
        /// Releases the designer components container when disposing managed state, then lets the
        /// base control release its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Continue starts with the disabled image and no handlers, and the check
        /// box's CheckedChanged is the only path that wires it.
        /// </summary>
        private void InitializeComponent()
        {
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.upgradeShowDcsText = new System.Windows.Forms.TextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.closePicture = new System.Windows.Forms.PictureBox();
            this.minPicture = new System.Windows.Forms.PictureBox();
            this.verifiedDcsCheck = new System.Windows.Forms.CheckBox();
            this.continueButton = new System.Windows.Forms.Button();
            this.resultView = new System.Windows.Forms.ListView();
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
            this.logoPicture.TabIndex = 2;
            this.logoPicture.TabStop = false;
            this.logoPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseDown);
            this.logoPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseMove);
            this.logoPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logoPicture_MouseUp);
            // 
            // upgradeShowDcsText
            // 
            this.upgradeShowDcsText.BackColor = System.Drawing.Color.White;
            this.upgradeShowDcsText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.upgradeShowDcsText.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upgradeShowDcsText.Location = new System.Drawing.Point(35, 54);
            this.upgradeShowDcsText.Multiline = true;
            this.upgradeShowDcsText.Name = "upgradeShowDcsText";
            this.upgradeShowDcsText.ReadOnly = true;
            this.upgradeShowDcsText.Size = new System.Drawing.Size(474, 44);
            this.upgradeShowDcsText.TabIndex = 7;
            this.upgradeShowDcsText.TabStop = false;
            this.upgradeShowDcsText.Text = "Verified Data Collection Service from the list of hosts are stopped before procee" +
    "ding to upgrade Master DCS (stop DCS manually if needed)";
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
            this.cancelButton.Location = new System.Drawing.Point(35, 257);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(115, 36);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "&CANCEL";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.cancelButton.MouseEnter += new System.EventHandler(this.cancelButton_MouseEnter);
            this.cancelButton.MouseLeave += new System.EventHandler(this.cancelButton_MouseLeave);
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
            // verifiedDcsCheck
            // 
            this.verifiedDcsCheck.AutoSize = true;
            this.verifiedDcsCheck.Font = new System.Drawing.Font("Trebuchet MS", 12F);
            this.verifiedDcsCheck.Location = new System.Drawing.Point(5, 59);
            this.verifiedDcsCheck.Name = "verifiedDcsCheck";
            this.verifiedDcsCheck.Size = new System.Drawing.Size(34, 26);
            this.verifiedDcsCheck.TabIndex = 2;
            this.verifiedDcsCheck.Text = " ";
            this.verifiedDcsCheck.UseVisualStyleBackColor = true;
            this.verifiedDcsCheck.CheckedChanged += new System.EventHandler(this.verifiedDcsCheck_CheckedChanged);
            // 
            // continueButton
            // 
            this.continueButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.BorderSize = 0;
            this.continueButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.continueButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.continueButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.continueButton.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.continueButton.Image = global::InstallerBootStrapper.Properties.Resources.SelrifenButtonDisable;
            this.continueButton.Location = new System.Drawing.Point(385, 257);
            this.continueButton.Name = "continueButton";
            this.continueButton.Size = new System.Drawing.Size(115, 36);
            this.continueButton.TabIndex = 2;
            this.continueButton.Text = "C&ONTINUE";
            this.continueButton.UseVisualStyleBackColor = false;
            // 
            // resultView
            // 
            this.resultView.Font = new System.Drawing.Font("Barlow", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultView.Location = new System.Drawing.Point(35, 104);
            this.resultView.Name = "resultView";
            this.resultView.Size = new System.Drawing.Size(474, 147);
            this.resultView.TabIndex = 1;
            this.resultView.UseCompatibleStateImageBehavior = false;
            // 
            // UpgradeShowDCS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.resultView);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.verifiedDcsCheck);
            this.Controls.Add(this.closePicture);
            this.Controls.Add(this.minPicture);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.upgradeShowDcsText);
            this.Controls.Add(this.logoPicture);
            this.Name = "UpgradeShowDCS";
            this.Size = new System.Drawing.Size(569, 605);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UpgradeInProgress_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UpgradeInProgress_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UpgradeInProgress_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
