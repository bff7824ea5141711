/*
 * Specializes ServiceAccount only by reporting false for IsDataCollectionServiceAccount, passing
 * the installer form straight to the base constructor.
 */
using InstallerBootStrapper.Helpers;

namespace InstallerBootStrapper.Controls
{
    public class AppServerServiceAccount : ServiceAccount
    {
        public AppServerServiceAccount(InstallerForm installerForm) : base(installerForm)
        {
        }

        public override bool IsDataCollectionServiceAccount => false;
    }
}
