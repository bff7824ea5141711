/*
 * Maps an Azure resource's type string to the small ResourceType set the code recognises. Only a
 * SQL server or a virtual machine gets its own value; every other type string gives NA.
 */
using AzureREST.Helper;
using System;

namespace AzureREST.Api.Dto
{
    public class AzureResourceDto: BaseAzureResourceDto
    {
        /// <summary>
        /// This text is stripped from the first type segment, so "Microsoft.Sql" and a bare "Sql"
        /// both reduce to "sql".
        /// </summary>
        static string msPrefix = "Microsoft.";

        /// <summary>
        /// Computed from the inherited type string on every read, and it hides the base member of
        /// the same name. Example: "Microsoft.Compute/virtualMachines" gives VM, while
        /// "Microsoft.Sql/servers/databases" gives NA because it has three segments, not two.
        /// </summary>
        public new AzureREST.Helper.ResourceType ResourceType
        {
            get
            {
                string[] Items = this.type.Split('/');
                if (Items != null && Items.Length > 0)
                {
                    string prefix;
                    int index = Items[0].IndexOf(msPrefix);
                    if (index >= 0)
                    {
                        var startIndex = index + msPrefix.Length;
                        // Keeps everything after the prefix and lowercases it, so "Microsoft.Sql"
                        // becomes "sql".
                        prefix = Items[0].Substring(startIndex, Items[0].Length - startIndex).ToLower();
                    }
                    else
                    {
                        prefix = Items[0].ToLower();
                    }

                    switch (prefix)
                    {
                        case "sql":
                            // The second segment is compared without regard to case, so "Servers"
                            // also matches.
                            if (Items.Length == 2 && String.Compare(Items[1], "servers", ignoreCase: true) == 0)
                            {
                                return AzureREST.Helper.ResourceType.SqlServer;
                            }
                            break;

                        case "compute":
                            if (Items.Length == 2 && String.Compare(Items[1], "virtualMachines", ignoreCase: true) == 0)
                            {
                                return AzureREST.Helper.ResourceType.VM;
                            }
                            break;
                    }

                }
                // The result for unknown providers, for types with any other segment count, and
                // for known providers whose second segment does not match.
                return AzureREST.Helper.ResourceType.NA;
            }
            private set
            {
            }
        }

    }
}
