using System;

namespace AzureREST.Api.Dto
{
    /// <summary>
    /// Dto containing the relevant Azure Web App data.
    /// Corresponds to: /subscriptions/{id}/providers/Microsoft.Web/sites?api-version=2021-01-15
    /// </summary>
    public class AzureWebAppsDto : BaseAzureResourceDto
    {
        /// <summary>
        /// Redeclares id on this type, so binding and reads use this member.
        /// </summary>
        public string id { get; set; }
        public AzureWebAppProperties properties { get; set; }

        public string StorageAccountName
        {
            get
            {
                string url = properties?.storageAccountUrl;

                if (string.IsNullOrWhiteSpace(url))
                {
                    return null;
                }

                if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                {
                    return null;
                }

                // Host is like: {account}.blob.core.windows.net
                string host = uri.Host;

                if (string.IsNullOrWhiteSpace(host))
                {
                    return null;
                }

                int dotIndex = host.IndexOf('.');

                if (dotIndex <= 0)
                {
                    return null;
                }

                return host.Substring(0, dotIndex); // storage account name
            }
        }
    }

    public  class AzureWebAppProperties
    {        
        public string resourceGroup { get; set; }
        public BackupSchedule backupSchedule { get; set; }
        public string storageAccountUrl { get; set; }
    }

    public class BackupSchedule
    {
        /// <summary>
        /// Together with frequencyUnit, this describes how often backups run; both default to zero
        /// or null when absent.
        /// </summary>
        public int frequencyInterval { get; set; }
        public string frequencyUnit { get; set; }
        public int retentionPeriodInDays { get; set; }
    }

    public class BackupSecurityInfo
    {
        /// <summary>
        /// Indicates if the latest backup was encrypted or not.
        /// </summary>
        public bool? Encrypted { get; set; }

        /// <summary>
        /// Indicates if the latest backup was in an immutable vault or not.
        /// </summary>
        public bool? Immutable { get; set; }

    }

    /// <summary>
    /// Dto containing Azure File Share data.
    /// Corresponds to Azure Storage Rest API: /{storageAccountName}/?comp=list&include=deleted
    /// </summary>
    public class FileShareDto
    {
        public string id { get; set; }
        public string name { get; set; }
        public string etag { get; set; }
        public ShareProperties properties { get; set; }
    }

    public class ShareProperties
    {
        /// <summary>
        /// Non-nullable, so a missing value becomes DateTime.MinValue.
        /// </summary>
        public DateTime lastModifiedTime { get; set; }
        public long shareQuota { get; set; }
    }
}
