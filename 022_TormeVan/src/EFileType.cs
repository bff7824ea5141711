namespace TormeVan
{
    /// <summary>The file types a report is exported to (their names are what the export takes).</summary>
    public enum EFileType
    {
        XLSX,
    }
}
