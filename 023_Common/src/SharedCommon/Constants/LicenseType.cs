namespace SharedCommon.Constants
{
    /// <summary>
    /// Licence facts cached by the process that checked the licence; false until it sets them.
    /// </summary>
    public static class LicenseType
    {
        public static bool CachedIsBasics { get; set; }
    }
}
