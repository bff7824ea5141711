using System;
using System.ServiceProcess;
using System.Windows.Forms;
using DbCustomAction;
using InstallerBootStrapper.Helpers;

namespace InstallerBootStrapper
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			var bootStrapperFonts = new BootStrapperFonts();

			// SingleInstance verification
			bool result;
			// Named mutex requested as initially owned; result is false when another process
			// already holds the name, so only one installer runs at a time.
			var mutex = new System.Threading.Mutex(true, "InstallerBootStrapper", out result);
			if (!result)
			{
				var message = @"Selrifen Installation is already running ";

				var warning = new WarningForm(bootStrapperFonts);
				warning.ChangePorceedButtonTextToOk();
				warning.ShowWarning(message, true);

				// Return code of 32 means a similar installation app is already running
				Environment.ExitCode = 32;

				return;
			}

			// Getting installers and verifying prerquisites
			var bootStrapper = new BootStrapper(bootStrapperFonts);

			// Installing and upgrading
			Application.Run(new InitializeInstallerForm(bootStrapper));

			// Routes unhandled exceptions to the same message box used for caught ones.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(GlobalExceptionHandler);

			// The main wizard runs only when the install path check passes; otherwise the process
			// ends after the first form.
			if (bootStrapper.CheckInstallPath() == true)
			{
				try
				{
					Application.Run(bootStrapper.InstallerForm);
				}
				catch (Exception e)
				{
					InstallerProcess.ShowExceptionMessageBox(e, true);
					// The exception is rethrown after it is shown, so the process still ends with
					// the failure.
					throw;
				}
			}
			GC.KeepAlive(mutex);
		}

		// Centralized error handling
		private static void GlobalExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Exception e = (Exception)args.ExceptionObject;
			if (e != null)
			{
				InstallerProcess.ShowExceptionMessageBox(e, true);
			}
		}
	}
}
