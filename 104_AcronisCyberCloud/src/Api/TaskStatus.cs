namespace AcronisCyberCloud.Api
{
    /// <summary>
    /// The task status values the activities report. BackupType.Type is the number an activity context carries in
    /// "BackupType" (e.g. 4); the numbers follow LevelCode's.
    /// </summary>
    public static class TaskStatus
    {
        public static class BackupType
        {
            public enum Type
            {
                FULL = 1,
                INCREMENTAL = 3,
                DIFFERENTIAL = 4
            }
        }
    }
}
