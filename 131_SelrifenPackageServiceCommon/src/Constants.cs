/*
 * Shared names and limits for package handling: the zip file mask, the content folder inside a
 * package archive, the deployable subfolder name, two limits of five, and the package type codes.
 */
namespace Selrifen.Package.Service.Common
{
    public static class Constants
    {
        public const string PACKAGE_FILE_FILTER_MASK = "*.zip";
        public const string ORIGINAL_ZIP_ENTRIES_CONTENT_FOLDER = "content";
        public const string DEPLOYABLE_PACKAGES_SUBFOLDER = "_deployable";
        public const short CONSECUTIVE_FAILURES_LIMIT = 5;
        public const short CONSECUTIVE_ATTEMPS_LIMIT = 5;

        public static class PackageTypes
        {
            /// <summary>
            /// VersioningService compares packageType with this code to choose the three-part
            /// installed-version match.
            /// </summary>
            public const string DATA_COLLECTION_FULL_UPGRADE = "DCFU";
            public const string DATA_COLLECTION_UPDATE = "DCU";
            public const string PLUGIN_UPDATE = "PU";
            public const string SQL_METADATA_UPDATE = "SQLM";
            public const string SQL_REPORT_UPDATE = "SQRM";
            public const string SQL_SCHEMA_UPDATE = "SQSM";
        }
    }
}
