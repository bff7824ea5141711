namespace AlvaNix.BrDbo
{
    /// <summary>
    /// Helpers shared by the legacy HTML report pages.
    /// </summary>
    public static class TLegacyUtilities
    {
    }
}
