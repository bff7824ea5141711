/*
 * String keys for connector configuration entries, where the constant's value, not its name, is
 * the literal key text.
 */
namespace Selrifen.DataCollection.Common;

/// <summary>
/// Contains valid keys for configuration entries for any connector.
/// </summary>
public static class ConfigurationKeys
{
    public const string SnapshotFile = "SnapshotFile";
    public const string SnapshotFilePath = "SnapshotFilePath";
    public const string CaptureFilePath = "CaptureFilePath";
    public const string DatabaseProvider = "DatabaseProvider";
    public const string DatabaseName = "DatabaseName";
    /// <summary>
    /// Several names differ from their values: DatabaseUser is "UserName", DatabasePassword is
    /// "UserPassword", DatabaseInstance is "Instance" and DatabaseServer is "ServerName", so a
    /// lookup uses the quoted text.
    /// </summary>
    public const string DatabaseUser = "UserName";
    public const string DatabasePassword = "UserPassword";
    public const string DatabaseInstance = "Instance";
    public const string DatabaseServer = "ServerName";
    public const string DatabaseWindowsAuth = "DbWindowsAuthentication";
    public const string DatabaseTimeout = "DbTimeoutSec";
    public const string DatabaseAuthType = "DbAuthType";
    public const string BulkCopyBatchSize = "BulkCopyBatchSize";
    public const string LogFilePath = "LogFilePath";
    /// <summary>
    /// This key's text is "ConnectorServerName", which is not the same as
    /// ConnectorProperties.ServerName ("Server") or the "ServerName" text of DatabaseServer.
    /// </summary>
    public const string ServerName = "ConnectorServerName";
    public const string Connector = "Connector";
    public const string DataCollectionType = "DataCollectionType";
    public const string ToDate = "ToDate";
    public const string RequestId = "RequestId";
    public const string LicenseSKU = "LicenseSKU";
    public const string Playback = "Playback";
    public const string Capture = "Capture";
    public const string LogBasePath = "LogBasePath";
    public const string SnapshotBasePath = "SnapshotBasePath";
    public const string ApplicationName = "ApplicationName";
    public const string MaxActivityLogPerRequest = "MaxActivityLogPerRequest";
    public const string RequestTimeoutInMinutes = "RequestTimeoutInMinutes";
    public const string MaxNumberOfParallelCollections = "MaxNumberOfParallelCollections";
    public const string IsRemoteDataCollection = "IsRemoteDataCollection";
    /// <summary>
    /// Unlike the other keys, these two carry a "RestClient:" prefix, so a lookup must use the full
    /// colon-joined text.
    /// </summary>
    public const string RestClient_BypassCertificateValidation = "RestClient:BypassCertificateValidation";
    public const string RestClient_FollowRedirects = "RestClient:FollowRedirects";
}
