using Selrifen.ManagedAPI;

namespace AwsNative
{

    /// <summary>
    /// Ways of gaining access to accounts. The values start at 1, so 0 is not a defined member.
    /// </summary>
    public enum ACCESS_TYPE
    {
        [StringValue("IAM User access")]
        UserAccess = 1,

        [StringValue("IAM Role access")]
        RoleAccess = 2,

        [StringValue("Organization Hierarchy - User Based")]
        DelegatedAdminAccess = 3,

        [StringValue("Organization Hierarchy - Role Based")]
        DelegatedAdminAccessRoleBased = 4,

    }

}
