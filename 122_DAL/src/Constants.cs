namespace DAL
{
    /// <summary>
    /// Names shared by the DAL classes.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Stored procedure that writes one audit log entry and its column changes (AuditLogDAL).
        /// </summary>
        public const string PROC_ADD_AUDIT_LOG_ENTRY = "UmpAddAuditLogEntry";
    }
}
