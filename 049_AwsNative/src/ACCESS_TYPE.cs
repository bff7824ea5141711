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

        // The names the storage collection (013 factory, 034 connector) gives the same four access types; each
        // carries its member's value and text, so either name reads and prints alike.
        [StringValue("IAM User access")]
        STANDARD = UserAccess,

        [StringValue("IAM User access")]
        IAM_USER = UserAccess,

        [StringValue("IAM User access")]
        AccessKey = UserAccess,

        [StringValue("IAM Role access")]
        IAM_ROLE = RoleAccess,

        [StringValue("IAM Role access")]
        InstanceProrfile = RoleAccess,

        [StringValue("Organization Hierarchy - User Based")]
        DELEGATED_ADMIN = DelegatedAdminAccess,

        [StringValue("Organization Hierarchy - User Based")]
        DelegatedAdministrator = DelegatedAdminAccess,

        [StringValue("Organization Hierarchy - Role Based")]
        DELEGATED_ADMIN_ROLE_BASED = DelegatedAdminAccessRoleBased,

        [StringValue("Organization Hierarchy - Role Based")]
        Inherited = DelegatedAdminAccessRoleBased,

    }

}
