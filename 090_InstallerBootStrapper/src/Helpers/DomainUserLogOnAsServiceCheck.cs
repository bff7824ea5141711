/*
 * Makes sure an account holds the 'Log On As A Service' right. If the account lacks it, the code
 * tries to grant it and checks again. While the right is still missing, a Retry/Ignore dialog
 * loops until the user retries successfully, ignores, or cancels.
 */
using System;
using System.Windows.Forms;
using InstallerBootStrapper.Helpers.LocalSecurityAuthority;

namespace InstallerBootStrapper.Helpers
{
    public static class DomainUserLogOnAsServiceCheck
    {
        public static bool Check(InstallerForm installerForm, string domain, string user, string module)
        {
            if (installerForm == null)
            {
                throw new ApplicationException("Null installerForm found");
            }

            var account = string.IsNullOrWhiteSpace(domain) ? user : domain + "\\" + user;
            bool checkDone = false;
            var allow = false;
            // Retry or any other result except Cancel and Ignore runs the loop again. Ignore ends
            // it without the right, yet the method still returns true; only Cancel returns false.
            while (!checkDone && !allow)
            {
                allow = LSAWrapper.HasRight(account, "SeServiceLogonRight");
                if (!allow)
                {
                    Utilities.TryToGiveLogOnAsServiceRights(account);
                    allow = LSAWrapper.HasRight(account, "SeServiceLogonRight");
                }
                if (!allow)
                {
                    RetryIgnoreForm retryIgnore = new RetryIgnoreForm(installerForm.BootStrapperFonts, module + " - Unable to grant 'Log On As A Service' permission to user '" + account + "'. You may try to grant this permission manually and [Retry] or [Ignore] this message and continue with the current settings.",
                        true);
                    var dr = retryIgnore.ShowDialog(installerForm);
                    if (dr == DialogResult.Cancel)
                    {
                        return false;
                    }
                    else if (dr == DialogResult.Ignore)
                    {
                        checkDone = true;                            
                    }
                }
            }
            return true;
        }
    }
}
