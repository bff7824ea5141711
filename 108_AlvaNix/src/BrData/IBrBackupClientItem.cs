namespace AlvaNix.BrData
{
/// <summary>
/// One row of the backup clients report.
/// </summary>
public interface IBrBackupClientItem : IBrReadableData
{
}
}
