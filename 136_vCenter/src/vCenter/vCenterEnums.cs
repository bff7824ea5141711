namespace vCenter
{
    // Codes the plugin stores in vtask.task_owner_type, vevent.event_severity and backupjob.level_code; nothing
    // else in the tree names these enums, so the members are those the plugin uses, numbered in the order it
    // tests them.

    /// <summary>Who started a vCenter task (from the task's reason).</summary>
    public enum EVTaskOwnerType
    {
        ttTaskOwnerNone = 0,
        ttUser = 1,
        ttSystem = 2,
        ttScheduler = 3,
        ttAlarm = 4
    }

    /// <summary>Severity of a vCenter event.</summary>
    public enum EVEventSeverity
    {
        evInformation = 0,
        evError = 1,
        evWarning = 2,
        evUser = 3
    }

    /// <summary>Backup level of a job made from a vCenter task: every job is a VM snapshot.</summary>
    public enum EVBackupLevels
    {
        blSnapshot = 0
    }
}
