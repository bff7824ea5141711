namespace Selrifen.CPMAws.Mappers.Model
{
    /// <summary>
    /// Level codes of the backups GetBackupLevel tells apart: a plain backup, an archive copy whose vault
    /// copy failed (status M), a recoverable archive and a freezer item.
    /// </summary>
    internal enum LogicalLevel : long
    {
        Default = 0,
        Copy = 1,
        Synthetic = 2,
        WriteProc = 3
    }

    /// <summary>
    /// The managed (SDK) level names the levels above report as canonical.
    /// </summary>
    internal static class Managed
    {
        public static class Level
        {
            public const string Full = CanonicalLevel.Full;
        }
    }
}
