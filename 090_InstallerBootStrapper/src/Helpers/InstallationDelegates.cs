/*
 * Declares two parameterless delegate types returning bool, for prerequisite and installation
 * steps.
 */
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;


namespace InstallerBootStrapper.Helpers
{
    internal delegate bool PrerequisitesCheckAndInstall();
    internal delegate bool StartInstallation();
}
