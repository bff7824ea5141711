/*
 * Main window of the installer wizard. It keeps the long-lived wizard pages and adds or removes
 * shorter-lived pages in its Controls collection, and the pages call its internal methods to move
 * forward or back. Its state comes from the BootStrapper given to the public constructor, and most
 * properties forward to it. The install path goes from license, through prerequisites, service
 * accounts, database server, IIS and destination, to progress and status. The upgrade path goes
 * from the upgrade page, through optional DCS stop or listing pages, to progress and a success or
 * failure page.
 */
using System;

namespace InstallerBootStrapper
{
	public class InstallerForm : System.Windows.Forms.Form
	{
		#region "Pages"

		/// <summary>
		/// Set after NextOnLicenseAgreement first runs LoadInitialSettings, so pressing Next again
		/// later does not re-initialize the pages and overwrite what the user typed.
		/// </summary>
		private bool loadedInitialSettings;
		/// <summary>
		/// The constructor creates the license, account, database, IIS and destination pages, and
		/// they stay in Controls for the form's lifetime. The other pages are created on demand and
		/// replaced or removed when their step ends.
		/// </summary>
		private Controls.LicenseAgreement licenseAgreement;
		private Controls.CheckPreRequisites checkPreRequisites;
		private Controls.PreRequisitesCheckResult preRequisitesCheckResult;
		private Controls.InstallationInProgress installationInProgress;
		private Controls.DataCollectionServiceAccount dcsServiceAccount;
		private Controls.AppServerServiceAccount appServerServiceAccount;
		private Controls.DatabaseServer databaseServer;
		private Controls.IISConfiguration iisConfiguration;
		private Controls.InstallationDestination installationDestination;
		private Controls.UpgradeInProgress upgradeInProgress;
		private Controls.UpgradeSucceeded upgradeSucceeded;
		private Controls.UpgradeFailed upgradeFailed;
		private Controls.StopAllDCSs stopAllDCSs;
		private Controls.UpgradeShowDCS upgradeShowDcs;
		#endregion

		#region "Properties"
		private BootStrapper BootStrapper { get; set; }
		/// <summary>
		/// Null while the BootStrapper holds no DCS settings; StoreDcsInstallSettings asks it to
		/// create them before storing.
		/// </summary>
		private DbCustomAction.DataCollectionInstallSettings DataCollectionInstallSettings => this.BootStrapper.DataCollectionInstallSettings;
		private DbCustomAction.AppServerInstallSettings AppServerInstallSettings => this.BootStrapper.AppServerInstallSettings;
		/// <summary>
		/// Only tests that the BootStrapper currently holds a settings object, so it also turns
		/// true once StoreDcsInstallSettings has created new settings.
		/// </summary>
		public bool dataCollectionSettingsFoundInRegistry => this.DataCollectionInstallSettings != null;
		public bool appServerSettingsFoundInRegistry => this.AppServerInstallSettings != null;
		/// <summary>
		/// Replaced in UpgradeView, removed in ContinueUpgrade, hidden by StopAllDcs and shown
		/// again by the two cancel handlers.
		/// </summary>
		public Controls.Upgrade upgradeControl { get; private set; }
		/// <summary>
		/// When set, the navigation methods choose pages from the upgrade and reinstall flags
		/// instead of from InstallProperties.InstallOption.
		/// </summary>
		public bool IsReviewInstallationSettings { get; set; }
		public Helpers.InstallProperties InstallProperties => this.BootStrapper.InstallProperties;
		public BootStrapperFonts BootStrapperFonts => this.BootStrapper.BootStrapperFonts;
		public System.Drawing.Text.PrivateFontCollection BarlowBold => this.BootStrapper.BootStrapperFonts.BarlowBold;
		public System.Drawing.Text.PrivateFontCollection BarlowRegular => this.BootStrapper.BootStrapperFonts.BarlowRegular;
		public bool DataCollectionInstalled => this.BootStrapper.DataCollectionInstalled;
		public bool AppServerInstalled => this.BootStrapper.AppServerInstalled;
		public bool UpgradeDataCollection => this.BootStrapper.UpgradeDataCollection;
		public bool UpgradeAppServer => this.BootStrapper.UpgradeAppServer;
		public bool ReInstall => this.BootStrapper.ReInstall;
		#endregion

		#region "Overriden Method"
		/// <summary>
		/// Releases designer-created components before the base form disposes its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion
		/// <summary>
		/// Toggled by each MaximizedForm call; starting at true makes the first call maximize.
		/// </summary>
		private bool maximized = true;
        /// <summary>
        /// Only reached through this() from the public constructor. It seeds lastLocation from the
        /// starting location so a drag has a defined reference point.
        /// </summary>
        private InstallerForm()
		{
			InitializeComponent();
			ControlBox = false;
			Text = @"Selrifen Installation";
			lastLocation = new System.Drawing.Point(Location.X, Location.Y);
		}

		/// <summary>
		/// Rejects a null BootStrapper before any page is built, because every page constructor
		/// receives this form and reads BootStrapper-backed properties.
		/// </summary>
		public InstallerForm(BootStrapper bootStrapper) : this()
		{
			if (bootStrapper == null)
			{ 
				throw new System.ApplicationException("Null BootStrapper reference");
			}
			this.BootStrapper = bootStrapper;

            // Each page is hidden before it is added, so nothing is visible until a navigation
            // method shows a page.
            licenseAgreement = new Controls.LicenseAgreement(this);
            licenseAgreement.Hide();
			dcsServiceAccount = new Controls.DataCollectionServiceAccount(this);
			dcsServiceAccount.Hide();
			appServerServiceAccount = new Controls.AppServerServiceAccount(this);
			appServerServiceAccount.Hide();
			databaseServer = new Controls.DatabaseServer(this);
			databaseServer.Hide();
			iisConfiguration = new Controls.IISConfiguration(this);
			iisConfiguration.Hide();
			installationDestination = new Controls.InstallationDestination(this);
			installationDestination.Hide();

			Controls.Add(licenseAgreement);
			Controls.Add(dcsServiceAccount);
			Controls.Add(appServerServiceAccount);
			Controls.Add(databaseServer);
			Controls.Add(iisConfiguration);
			Controls.Add(installationDestination);
		}

		/// <summary>
		/// If the BootStrapper has no DCS settings yet, it is asked to create them. The property is
		/// then read again, so the object the BootStrapper now holds is what gets stored.
		/// </summary>
		public void StoreDcsInstallSettings()
		{
			if(DataCollectionInstallSettings == null)
			{
				this.BootStrapper.SetNewDcsInstallSettings();
			}
			InstallProperties.StoreDcsInstallSettings(DataCollectionInstallSettings);
		}

		/// <summary>
		/// Same pattern as StoreDcsInstallSettings, applied to the application server settings.
		/// </summary>
		public void StoreAppServerInstallSettings()
		{
			if(AppServerInstallSettings == null)
			{
				this.BootStrapper.SetNewAppServerInstallSettings();
			}
			InstallProperties.StoreAppServerInstallSettings(AppServerInstallSettings);
		}

		/// <summary>
		/// Returns true only when the warning dialog ends with OK; Cancel or any other result gives
		/// false.
		/// </summary>
		internal bool ShowWarning(string message, bool showOkay = false, bool showCancel = false)
		{
			WarningForm warning = new WarningForm(this.BootStrapper.BootStrapperFonts);
			return (warning.ShowWarning(message, showOkay, showCancel) == System.Windows.Forms.DialogResult.OK);
		}
		internal void ShowError(string message)
		{
			ErrorForm error = new ErrorForm(this.BootStrapper.BootStrapperFonts);
			error.ShowError(message);
		}

		#region "Controls Event Handler"

		internal void MinimizedForm()
		{
			WindowState = System.Windows.Forms.FormWindowState.Minimized;
		}

		/// <summary>
		/// Alternates between maximized and normal on each call, because the form has no system
		/// maximize box.
		/// </summary>
		internal void MaximizedForm()
		{
			if (maximized)
			{
				WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}
			else
			{
				WindowState = System.Windows.Forms.FormWindowState.Normal;
			}
			maximized = !maximized;
		}

		/// <summary>
		/// True between MouseDownInForm and MouseUpInForm; MouseMoveInForm drags the form only
		/// while it is set.
		/// </summary>
		bool mouseDown;
		/// <summary>
		/// The point where the button went down, in the coordinates of the control that raised the
		/// event; moves are measured against it.
		/// </summary>
		private System.Drawing.Point lastLocation;
		/// <summary>
		/// Pages forward their mouse events here so the borderless form can be dragged; a null
		/// argument is ignored.
		/// </summary>
		public void MouseDownInForm(System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			if (mouseEventArgs == null)
			{
				return;
			}
			mouseDown = true;
			lastLocation = mouseEventArgs.Location;
		}

		public void MouseUpInForm(System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			mouseDown = false;
		}

		/// <summary>
		/// Moves the form so the grab point stays under the cursor, and keeps it inside the virtual
		/// screen one axis at a time.
		/// </summary>
		public void MouseMoveInForm(System.Windows.Forms.MouseEventArgs mouseEventArgs)
		{
			// Both constants are true, so the OR below just marks that at least one axis fits.
			const bool xMoving = true;
			const bool yMoving = true;
			if (mouseEventArgs == null)
			{
				return;
			}
			if (mouseDown)
			{
				// saves the current position before attempting to move windows form
				var lastValidLocation = new System.Drawing.Point(Location.X, Location.Y);

				// Example: with the form at (100,50), grabbed at (20,10), and the cursor now at
				// (35,12), the new position is (115,52), so the form follows the 15 by 2 pixel
				// move.
				int newFormXPosition = Location.X - lastLocation.X + mouseEventArgs.X;
				int newFormYPosition = Location.Y - lastLocation.Y + mouseEventArgs.Y;
				// If only one axis fits, the other is pinned to its current coordinate, so the
				// form slides along the screen edge instead of freezing.
				var validBoundary = false;

				// available screen boundaries
				// Screen.PrimaryScreen.WorkingArea.Height will result in form hiding behind the taskbar
				// SystemInformation.VirtualScreen provides the exact screen boundary to the max
				// No support for multiple monitor currently, so we are safe to use it. 
				// We did not use Screen.AllScreens because it might include the spanning display as options for dragging
				if (newFormXPosition > 0)
				{
					// Example: with a width of 569 on a 1920-pixel screen, x must be between 1 and
					// 1350; zero or less, or anything past that, keeps the old x.
					if (newFormXPosition + Width < System.Windows.Forms.SystemInformation.VirtualScreen.Width)
					{
						validBoundary = validBoundary || xMoving;
					}
					else
					{
						newFormXPosition = lastValidLocation.X;
					}
				}
				else
				{
					newFormXPosition = lastValidLocation.X;
				}

				if (newFormYPosition > 0)
				{
					if (newFormYPosition + Height < System.Windows.Forms.SystemInformation.VirtualScreen.Height)
					{
						validBoundary = validBoundary || yMoving;
					}
					else
					{
						newFormYPosition = lastValidLocation.Y;
					}
				}
				else
				{
					newFormYPosition = lastValidLocation.Y;
				}

				// If neither axis fits, Location is left unchanged.
				if (validBoundary)
				{
					Location = new System.Drawing.Point(newFormXPosition, newFormYPosition);
				}
				// Need to call this to refresh the area to be painted, otherwise it might look weird
				Update();
			}
		}
		#endregion

		/// <summary>
		/// DialogResult is set before Close so whoever reads the form's result can tell finishing
		/// from cancelling.
		/// </summary>
		internal void CloseInstaller()
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		internal void ClickCancel()
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		#region "Installation"
		/// <summary>
		/// Combines what is already installed with the user's choice, so an installed component
		/// stays in scope. Example: the DCS is installed and the user picked AppServerOnly, giving
		/// Both. With nothing installed, the user's choice passes through unchanged.
		/// </summary>
		private Helpers.InstallOption GetInstallOption()
		{
			Helpers.InstallOption installOption;
			// During re-installation, Selrifen can install one more component that is missing
			if(this.BootStrapper.DataCollectionInstalled && this.BootStrapper.AppServerInstalled)
			{
				installOption = Helpers.InstallOption.Both;
			}
			else if(this.BootStrapper.DataCollectionInstalled)
			{
				if (InstallProperties.InstallOption == Helpers.InstallOption.AppServerOnly || InstallProperties.InstallOption == Helpers.InstallOption.Both)
				{
					installOption = Helpers.InstallOption.Both;
				}
				else 
				{
					installOption = Helpers.InstallOption.DataCollectorOnly;
				}
			}
			else if (this.BootStrapper.AppServerInstalled)
			{
				if (InstallProperties.InstallOption == Helpers.InstallOption.DataCollectorOnly || InstallProperties.InstallOption == Helpers.InstallOption.Both)
				{
					installOption = Helpers.InstallOption.Both;
				}
				else
				{
					installOption = Helpers.InstallOption.AppServerOnly;
				}
			}
			else
			{
				installOption = InstallProperties.InstallOption;
			}
			return installOption;
		}

		/// <summary>
		/// InstallProperties must be initialized first, because each page then reads its initial
		/// input from it.
		/// </summary>
		public void LoadInitialSettings()
		{
			var installOption = GetInstallOption();
			InstallProperties.InitializeInstallProperties(installOption, this.DataCollectionInstallSettings, this.AppServerInstallSettings);
			dcsServiceAccount.InitializeUserInput(InstallProperties.DataCollectionService);
			appServerServiceAccount.InitializeUserInput(InstallProperties.AppServerService);
			databaseServer.InitializeUserInput();
			iisConfiguration.InitializeUserInput();
			installationDestination.InitializeUserInput();
		}

		internal void NextOnLicenseAgreement()
		{
			if (!this.loadedInitialSettings)
			{
				LoadInitialSettings();
				this.loadedInitialSettings = true;
			}
			// When prerequisites already passed, the check page is skipped. Otherwise a new check
			// page is added, and PreRequisitesCheckCompleted removes it again.
			if (InstallProperties.PassedPreRequisitesCheck())
			{
				if (this.BootStrapper.ReInstall)
				{
					ShowServiceAccountView();
				}
				else
				{
					ShowServiceAccountView();
				}
			}
			else
			{
				//Check Prequsites
				checkPreRequisites = new Controls.CheckPreRequisites(this);
				if (checkPreRequisites != null)
				{
					Controls.Add(checkPreRequisites);
					checkPreRequisites.Show();
				}
			}
		}

		/// <summary>
		/// Removes the check page, then branches. If the overall check passed, the account page
		/// follows. If both component checks passed but the overall check did not, the result page
		/// appears. If either component failed, the flow returns to the license page.
		/// </summary>
		internal void PreRequisitesCheckCompleted()
		{
			if (checkPreRequisites != null)
			{
				Controls.Remove(checkPreRequisites);
				checkPreRequisites = null;
			}

			if (InstallProperties.PassedPreRequisitesCheck())
			{
				ShowServiceAccountView();
			}
			else
			{
				if (InstallProperties.PreRequisitesResult.DcsPreRequisites.Passed && InstallProperties.PreRequisitesResult
					    .AppServerPreRequisites.Passed)
				{
					//Show Prequisites result
					preRequisitesCheckResult = new Controls.PreRequisitesCheckResult(this);
					if (preRequisitesCheckResult != null)
					{
						Controls.Add(preRequisitesCheckResult);
						preRequisitesCheckResult.Show();
					}
				}
				else
				{
					licenseAgreement.Show();
				}
			}
		}

		/// <summary>
		/// Removes the result page and goes to the account pages regardless of the prerequisite
		/// outcome.
		/// </summary>
		internal void BypassPreRequisitesCheck()
		{
			if (preRequisitesCheckResult != null)
			{
				Controls.Remove(preRequisitesCheckResult);
				preRequisitesCheckResult = null;
			}

			// Continue with account service view, skip all the preRequisite check
			ShowServiceAccountView();
		}

		/// <summary>
		/// Unlike the bypass, this re-tests the prerequisites and sends a still-failing install
		/// back to the license page.
		/// </summary>
		internal void ContinueOnPreRequisitesResult()
		{
			if (preRequisitesCheckResult != null)
			{
				Controls.Remove(preRequisitesCheckResult);
				preRequisitesCheckResult = null;
			}
			if (!InstallProperties.PassedPreRequisitesCheck())
			{
				ShowLicenseAgreementView();
			}
			else
			{
				ShowServiceAccountView();
			}
		}
		#endregion

		#region "Stop DCS"
		/// <summary>
		/// Discards the stop page and shows again the upgrade page that StopAllDcs hid.
		/// </summary>
		internal void CancelOnStopDCS()
		{
			if (stopAllDCSs != null)
			{
				Controls.Remove(stopAllDCSs);
				stopAllDCSs = null;
			}
			if (upgradeControl != null)
			{
				upgradeControl.Show();
			}
		}

		internal void CancelOnUpgradeShowDCS()
		{
			if (upgradeShowDcs != null)
			{
				Controls.Remove(upgradeShowDcs);
				upgradeShowDcs = null;
			}
			if (upgradeControl != null)
			{
				upgradeControl.Show();
			}
		}

		/// <summary>
		/// Hides the page before removing it so it does not stay painted during the switch.
		/// </summary>
		private void CleanStopAllDcsControl()
		{
			if (stopAllDCSs != null)
			{
				stopAllDCSs.Hide();
				Controls.Remove(stopAllDCSs);
				stopAllDCSs = null;
			}
		}

		/// <summary>
		/// Any earlier stop page is discarded first, so only one exists at a time. upgradeControl
		/// must already exist here, because it is hidden without a null check.
		/// </summary>
		internal void StopAllDcs()
		{
			CleanStopAllDcsControl();

			stopAllDCSs = new Controls.StopAllDCSs(this);
			if (stopAllDCSs != null)
			{
				Controls.Add(stopAllDCSs);
				upgradeControl.Hide();
				stopAllDCSs.Show();
			}
		}

		/// <summary>
		/// Once the DCSs are stopped, the stop page is discarded and the flow continues as if the
		/// user had confirmed the upgrade.
		/// </summary>
		internal void ContinueOnStoppedDcs()
		{
			CleanStopAllDcsControl();
			ContinueUpgrade();
		}

		private void CleanShowRunningDcs()
		{
			if (upgradeShowDcs != null)
			{
				Controls.Remove(upgradeShowDcs);
				upgradeShowDcs = null;
			}
		}

		/// <summary>
		/// Both DCS-related pages are cleared before the listing page is created, so the stop page
		/// and listing page never coexist.
		/// </summary>
		internal void ShowRunningDcsOnUpgrade(System.Data.DataTable dataTable)
		{
			CleanStopAllDcsControl();
			CleanShowRunningDcs();

			upgradeShowDcs = new Controls.UpgradeShowDCS(this);
			if (upgradeShowDcs != null)
			{
				Controls.Add(upgradeShowDcs);
				upgradeShowDcs.ShowRunningDCS(dataTable);
			}
		}
		#endregion

		#region "Show Controls"
		/// <summary>
		/// Install pages use 569 by 605; SetUpgradeFormSize uses the smaller 559 by 328.
		/// </summary>
		internal void SetInstallFormSize()
		{
			Size = new System.Drawing.Size(569, 605);
		}

		internal void ShowLicenseAgreementView()
		{
			licenseAgreement.Show();
		}

		/// <summary>
		/// In review mode the first component being upgraded, or missing during a reinstall, gets
		/// its account page, checking the DCS first; if neither applies, no page is shown.
		/// Otherwise the DCS page comes first unless only the application server is installed.
		/// </summary>
		internal void ShowServiceAccountView()
		{
			if (IsReviewInstallationSettings)
			{
				if ( UpgradeDataCollection  || ( ReInstall && ! DataCollectionInstalled ))
				{
					dcsServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
				}
				else if ( UpgradeAppServer || ( ReInstall && !AppServerInstalled ))
				{
					appServerServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
				}
			}
			else
			{
				if (InstallProperties.InstallOption == Helpers.InstallOption.Both || InstallProperties.InstallOption == Helpers.InstallOption.DataCollectorOnly)
				{
					dcsServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
				}
				else
				{
					appServerServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
				}
			}
		}

        /// <summary>
        /// Example: with Both selected and separate credentials, the application server account
        /// page comes next. With shared credentials, the database page comes next.
        /// </summary>
        internal void NextOnDcsServiceAccountView()
		{
			if (IsReviewInstallationSettings)
			{
				if (!InstallProperties.UseSameCredential)
				{
					if ( UpgradeAppServer || (  ReInstall && ! AppServerInstalled) )
					{
						appServerServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
						return;
					}
				}
				// In RDC mode, a DCS-only upgrade without reinstall skips the database page;
				// NextOnDatabaseView goes straight on to the destination page.
				if (InstallProperties.DataCollectionService.IsRdcMode)
				{
					// RDC Mode, except DCS upgarde or install
					if (UpgradeDataCollection && ! UpgradeAppServer && ! ReInstall )
					{ 
						NextOnDatabaseView();
						return;
					}
				}
				ShowDatabaseServerView();
			}
			else
			{
				if (InstallProperties.InstallOption == Helpers.InstallOption.Both)
				{
					// If two accounts supplied, go to the app server view
					if (!InstallProperties.UseSameCredential)
					{
						appServerServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
						return;
					}
				}

				// Same RDC skip for a fresh DCS-only install.
				if (InstallProperties.DataCollectionService.IsRdcMode && InstallProperties.InstallOption == Helpers.InstallOption.DataCollectorOnly)
				{
					NextOnDatabaseView();
					return;
				}
				ShowDatabaseServerView();
			}
		}
		/// <summary>
		/// With Both selected, the DCS account page precedes this one; otherwise this was the first
		/// page after the license.
		/// </summary>
		internal void BackOnAppServerServiceAccoutView()
		{
			if (InstallProperties.InstallOption == Helpers.InstallOption.Both)
			{
				dcsServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
			}
			else
			{
				ShowLicenseAgreementView();
			}
		}

		/// <summary>
		/// Mirrors the forward path, so Back returns to whichever account page led to the database
		/// page.
		/// </summary>
		internal void BackOnDatabaseView()
		{
			if (IsReviewInstallationSettings)
			{
				if ( UpgradeDataCollection  || ( ReInstall && ! DataCollectionInstalled ))
				{
					dcsServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
				}
				else if ( UpgradeAppServer || ( ReInstall && !AppServerInstalled ))
				{
					appServerServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
				}
			}
			else
			{
				// The && binds first, so this reads as (Both with shared credentials) or
				// DataCollectorOnly; both cases reached the database page from the DCS account
				// page.
				if (InstallProperties.InstallOption == Helpers.InstallOption.Both && InstallProperties.UseSameCredential || InstallProperties.InstallOption == Helpers.InstallOption.DataCollectorOnly)
				{
					dcsServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
				}
				else
				{
					appServerServiceAccount.ShowServiceAccountView(this.BootStrapper.ReInstall);
				}
			}
		}

		internal void ShowDatabaseServerView()
		{
			databaseServer.ShowDatabaseServerView();
		}

		/// <summary>
		/// Mirrors NextOnDatabaseView. Installs that include the application server came through
		/// IIS, and RDC DCS-only paths skipped the database page, so Back returns to the account
		/// page.
		/// </summary>
		internal void BackOnDestinationView()
		{
			if (IsReviewInstallationSettings)
			{
				if ( InstallProperties.DataCollectionService.IsRdcMode && UpgradeDataCollection && ! UpgradeAppServer && ! ReInstall)
				{
					ShowServiceAccountView();
				}
				else
				{ 
					ShowDatabaseServerView();
				}
			}
			else
			{
				if (InstallProperties.InstallOption == Helpers.InstallOption.Both || InstallProperties.InstallOption == Helpers.InstallOption.AppServerOnly)
				{
					ShowIISConfigurationView();
				}
				else if (InstallProperties.DataCollectionService.IsRdcMode && InstallProperties.InstallOption == Helpers.InstallOption.DataCollectorOnly)
				{
					ShowServiceAccountView();
				}
				else
				{
					ShowDatabaseServerView();
				}
			}
		}

		/// <summary>
		/// The IIS page is only needed when the application server is part of the install; review
		/// mode always goes straight to the destination page.
		/// </summary>
		internal void NextOnDatabaseView()
		{
			if (IsReviewInstallationSettings)
			{
				installationDestination.ShowInstallDestination(true);
			}
			else
			{
				if (InstallProperties.InstallOption == Helpers.InstallOption.Both || InstallProperties.InstallOption == Helpers.InstallOption.AppServerOnly)
				{
					ShowIISConfigurationView();
				}
				else
				{
					installationDestination.ShowInstallDestination(true);
				}
			}
		}

		private void ShowIISConfigurationView()
		{
			iisConfiguration.Show();
		}

		internal void InstallationDestinationView()
		{
			installationDestination.ShowInstallDestination(true);
		}

		/// <summary>
		/// Any earlier progress page is removed before a new one is added, so repeated calls do not
		/// stack pages.
		/// </summary>
		internal void InstallationInProgressView()
		{
			if ((InstallProperties.InstallOption == Helpers.InstallOption.Both || InstallProperties.InstallOption == Helpers.InstallOption.DataCollectorOnly || InstallProperties.InstallOption == Helpers.InstallOption.AppServerOnly))
			{
				if(installationInProgress != null)
				{
					Controls.Remove(installationInProgress);
				}

				installationInProgress = new Controls.InstallationInProgress(this);
				if (installationInProgress != null)
				{
					Controls.Add(installationInProgress);
				}
			}
		}

		/// <summary>
		/// Invoke runs the status switch on the UI thread and blocks the background worker until it
		/// finishes, since controls may only be changed on their owning thread.
		/// </summary>
		internal void BackgroundWokerShowInstallStatus()
		{
			this.Invoke(new System.Windows.Forms.MethodInvoker(InstallationStatusView));
		}

		internal void InstallationStatusView()
		{
			if(installationInProgress != null)
			{
				Controls.Remove(installationInProgress);
			}

			Controls.Add(new Controls.InstallationStatus(this));
		}
		#endregion

		#region "Upgrade"

		internal void SetUpgradeFormSize()
		{
			Size = new System.Drawing.Size(559, 328);
		}

		/// <summary>
		/// Chooses Both if the DCS is installed, otherwise AppServerOnly. It clears
		/// UseSameCredential so the application server gets its own account page, then starts the
		/// wizard as if Next was pressed on the license page.
		/// </summary>
		internal void ShowReInstall()
		{
			SetInstallFormSize();
			InstallProperties.InstallOption = this.BootStrapper.DataCollectionInstalled ? Helpers.InstallOption.Both : Helpers.InstallOption.AppServerOnly;
			InstallProperties.UseSameCredential = false;
			licenseAgreement.SetToReInstall(!this.BootStrapper.DataCollectionInstalled);
			NextOnLicenseAgreement();
		}

		/// <summary>
		/// Any earlier upgrade page is discarded. The flags map to an install option, and when both
		/// are false it falls back to AppServerOnly.
		/// </summary>
		internal void UpgradeView(bool upgradeDataCollection, bool upgradeAppServer)
		{
			if(upgradeControl != null)
			{
				Controls.Remove(upgradeControl);
				upgradeControl = null;
			}

			Helpers.InstallOption installOption;
			if (upgradeDataCollection && upgradeAppServer)
			{
				installOption = Helpers.InstallOption.Both;
			}
			else if(upgradeDataCollection)
			{
				installOption = Helpers.InstallOption.DataCollectorOnly;
			}
			else 
			{
				installOption = Helpers.InstallOption.AppServerOnly;
			}

			InstallProperties.InitializeInstallProperties(installOption, this.DataCollectionInstallSettings, this.AppServerInstallSettings);

			SetUpgradeFormSize();
			upgradeControl = new Controls.Upgrade(this);
			if (upgradeControl != null)
			{
				Controls.Add(upgradeControl);
				upgradeControl.ShowUpgrade(upgradeDataCollection, upgradeAppServer);
			}
		}

		internal void ContinueOnUpgradeShowDCS()
		{
			if (upgradeShowDcs != null)
			{
				upgradeShowDcs.Hide();
				Controls.Remove(upgradeShowDcs);
				upgradeShowDcs = null;
			}
			ContinueUpgrade();
		}

		/// <summary>
		/// When the DCS is installed, the installation GUID and host name from InstallProperties
		/// are written back to the local machine registry before the flow continues.
		/// </summary>
		internal void ContinueUpgrade()
		{
			// Setting back
			if (this.BootStrapper.DataCollectionInstalled)
			{
				DbCustomAction.RegistryHelper.SetLocalMachineRegistryValue(DbCustomAction.DalneNoRegistryKey.InstallGuidRegKey, InstallProperties.InstallationGuid);
				DbCustomAction.RegistryHelper.SetLocalMachineRegistryValue(DbCustomAction.DalneNoRegistryKey.LocalHostRegKey, InstallProperties.FqHostName);
			}

			if (upgradeControl != null)
			{
				Controls.Remove(upgradeControl);
				upgradeControl = null;
			}

			// A reinstall returns to the full wizard; otherwise the upgrade runs directly.
			if (this.BootStrapper.ReInstall)
			{
				ShowReInstall();
			}
			else
			{
				UpgradeInProgressView(this.BootStrapper.DataCollectionInstalled, this.BootStrapper.AppServerInstalled);
			}
		}

		/// <summary>
		/// The form is resized first so the progress page is laid out at upgrade size.
		/// </summary>
		internal void UpgradeInProgressView(bool upgradeDataCollection, bool upgradeAppServer)
		{
			SetUpgradeFormSize();

			if (upgradeInProgress != null)
			{
				Controls.Remove(upgradeInProgress);
				upgradeInProgress = null;
			}

			upgradeInProgress = new Controls.UpgradeInProgress(this);
			if (upgradeInProgress != null)
			{
				Controls.Add(upgradeInProgress);
			}
		}

		/// <summary>
		/// Same UI-thread marshaling as BackgroundWokerShowInstallStatus, for the upgrade result.
		/// </summary>
		internal void BackgroundWokerShowUpgradeStatus()
		{
			this.Invoke(new System.Windows.Forms.MethodInvoker(UpgradeStatusView));
		}

		/// <summary>
		/// Success is shown if the overall flag is set or if every requested component reports
		/// upgraded. Example: a DCS-only upgrade with UpgradedDcs set shows success, even when the
		/// overall flag is false.
		/// </summary>
		internal void UpgradeStatusView()
		{
			if (upgradeInProgress != null)
			{
				Controls.Remove(upgradeInProgress);
				upgradeInProgress = null;
			}

			if (InstallProperties.InstallResult.UpgradeSucceeded)
			{
				if (upgradeSucceeded != null)
				{
					Controls.Remove(upgradeSucceeded);
				}
				upgradeSucceeded = new Controls.UpgradeSucceeded(this);
				if (upgradeSucceeded != null)
				{
					Controls.Add(upgradeSucceeded);
					upgradeSucceeded.ShowUpgradeStatus();
				}
			}
			else
			{
				if((UpgradeDataCollection && !InstallProperties.InstallResult.UpgradedDcs) || (UpgradeAppServer && !InstallProperties.InstallResult.UpgradedAppServer))
				{
					if (upgradeFailed != null)
					{
						Controls.Remove(upgradeFailed);
					}
					upgradeFailed = new Controls.UpgradeFailed(this);
					if (upgradeFailed != null)
					{
						Controls.Add(upgradeFailed);
						upgradeFailed.ShowUpgradeStatus();
					}
				}
				else
				{
					if (upgradeSucceeded != null)
					{
						Controls.Remove(upgradeSucceeded);
					}
					upgradeSucceeded = new Controls.UpgradeSucceeded(this);
					if (upgradeSucceeded != null)
					{
						Controls.Add(upgradeSucceeded);
						upgradeSucceeded.ShowUpgradeStatus();
					}
				}
			}
		}
		#endregion

		#region "Windows Generated Code"

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallerForm));
			SuspendLayout();
			// 
			// InstallerForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(9.0F, 20.0F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			ClientSize = new System.Drawing.Size(808, 726);
			ControlBox = false;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "InstallerForm";
			Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			ResumeLayout(false);
		}
		#endregion
	}
}
