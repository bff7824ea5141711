/*
 * Defines a service account whose IsDataCollectionServiceAccount flag is always true; everything
 * else comes from ServiceAccount.
 */
namespace InstallerBootStrapper.Controls
{
    public class DataCollectionServiceAccount : ServiceAccount
    {
        public DataCollectionServiceAccount(InstallerForm installerForm) : base(installerForm) { }

        public override bool IsDataCollectionServiceAccount
        {
            get { return true; }
        }
    }
}
