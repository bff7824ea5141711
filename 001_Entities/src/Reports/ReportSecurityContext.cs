/*
 * Carries who a report runs for: the user's SID and name, a system flag and, optionally, group
 * SIDs. It is built either from explicit values or from a WindowsIdentity, whose user SID, name,
 * system flag and group SID strings are copied in. Domain is derived lazily from a
 * backslash-qualified user name.
 */
namespace Entities.Reports {
using System.Collections.Generic;
using System.Security.Principal;
using Common;

    public class ReportSecurityContext
    {        
		public string UserSid { get; set; }
        public string UserName { get; set; }

        protected string domain;
        public string Domain
        {
            get
            {
                if (string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(UserName))
                {
                    string[] parts = UserName.Split(new[] { '\\' });
                    if (parts.Length > 1)
                    {
                        domain = parts[0];
                    }
                }

                return domain;
            }
        }

        public bool IsSystem { get; set; }

        public List<string> Groups { get; set; }

        /// <summary>
        /// Groups stays null on this path, whereas the WindowsIdentity constructor always sets a
        /// list, empty if the identity has no groups.
        /// </summary>
        public ReportSecurityContext(string userSid, string userName, bool isSystem = false)
        {
            UserSid = userSid;
            UserName = userName;            
            IsSystem = isSystem;
        }

        public ReportSecurityContext( WindowsIdentity identity )
        {
            UserSid = identity.User.Value;
            UserName = identity.Name;
            IsSystem = identity.IsSystem;

            Groups = new List<string>();

            if (identity.Groups != null && identity.Groups.Count > 0)
            {
                foreach (var group in identity.Groups)
                {
                    Groups.Add(@group.Value);
                }
            }
        }
        
    }
}
