/*
 * Pairs a display label with the authentication type it stands for.
 */
using DbCustomAction;

namespace InstallerBootStrapper
{
    public class AuthenticationSelection
    {
        public string DisplayName { get; set; }
        public AuthenticationType SelectedValue { get; set; }
    }
}
