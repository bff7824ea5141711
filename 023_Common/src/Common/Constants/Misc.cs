namespace Common.Constants
{
    /// <summary>
    /// This class is for constants that are not definable in a file--esp. Java
    /// </summary>
    public class Misc
    {
        // this is the name of the Calcurve maintenance schedule. The value is hard coded in setup.sql stored procedures.
        public const string MaintenanceScheduleName = "Update Summary";
        // Zero-width space (zwsp, 200B) is the replacement for a null string when inserting into a @Message (StringBuilder)
        public const string NullReplacement = "\u200B";
        /// <summary>
        /// The same text is the registry folder name in SettingsRegistry paths.
        /// </summary>
        public const string DalneNo = "DalneNo";
    }
}
