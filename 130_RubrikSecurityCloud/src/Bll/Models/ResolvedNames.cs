/*
 * The client, target and type names chosen for one activity node.
 */
namespace RubrikSecurityCloud.Bll.Models
{
    public sealed class ResolvedNames
    {
        public string ClientName { get; set; }
        public string TargetName { get; set; }
        public string ProprietaryType { get; set; }
    }
}
