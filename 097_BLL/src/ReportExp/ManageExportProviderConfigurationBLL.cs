namespace BLL.ReportExp
{
    public class ManageExportProviderConfigurationBLL
    {
        /// <summary>
        /// Maps the two flags onto a single mode. Both false gives NONE, only UNC gives ONLY_UNC,
        /// only the provider gives ONLY_STORAGEPROVIDER, and both true gives BOTH.
        /// </summary>
        public static EnumExportProviderConfiguration GetConfigurationProvider(bool exportEnabled, bool exportProviderEnabled)
        {
            var configurationNone = EnumExportProviderConfiguration.NONE;

            if (exportEnabled && !exportProviderEnabled)
                configurationNone = EnumExportProviderConfiguration.ONLY_UNC;

            if (!exportEnabled && exportProviderEnabled)
                configurationNone = EnumExportProviderConfiguration.ONLY_STORAGEPROVIDER;

            if (exportEnabled && exportProviderEnabled)
                configurationNone = EnumExportProviderConfiguration.BOTH;

            return configurationNone;
        }
    }
}
