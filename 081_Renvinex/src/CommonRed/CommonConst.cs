namespace Renvinex.CommonRed
{
    /// <summary>
    /// Enumerations shared by the plugin and its services.
    /// </summary>
    public static class CommonConst
    {
        /// <summary>
        /// Which collection a service works for; it names the capture the service's calls are recorded under.
        /// </summary>
        public enum RenvinexBackupUpdateType
        {
            BackupLog,
            Policy
        }

        /// <summary>
        /// The GroupType of a backup group (BackupGroupView.GroupType): tenants are the groups of type Group.
        /// </summary>
        public enum RenvinexGroupType
        {
            Group
        }

        /// <summary>
        /// How many hours the collection window is widened by on each side; the value is the number of hours.
        /// </summary>
        public enum ActivityLookBackHours
        {
            Hours12 = 12
        }
    }
}
