namespace TormeVan.CommonUI
{
    /// <summary>
    /// Reads and writes the application server's configuration parameters for the signed-in user, through
    /// the session's client and its cache.
    /// </summary>
    public static class ConfigUtils
    {
        public static string GetConfigParam(string name, bool isEncrypted = false)
        {
            return ClientExecutorHolder.Holder.Client.GetConfigParam(name, isEncrypted);
        }

        public static void UpdateConfigParam(string name, string value, bool isEncrypted = false)
        {
            ClientExecutorHolder.Holder.Client.UpdateConfigParam(name, value, isEncrypted);
        }
    }
}
