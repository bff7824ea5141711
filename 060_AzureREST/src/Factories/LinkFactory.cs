/*
 * Builds Azure portal deep links for web apps, SQL, PostgreSQL and MySQL servers, and backup jobs.
 * The constructor turns the portal base URL into format patterns. Each Factory overload reads the
 * static AzureToPelroRix.DefaultDomain on every call and requires a non-empty id from its DTO. It
 * then fills {0} with the URL-encoded domain and {1} with the raw id. It returns null when either
 * value is missing or when formatting throws; a thrown exception is logged as a warning.
 */
using AzureREST.Api.Dto;
using AzureREST.Services;
using System;
using System.Web;

namespace AzureREST.Factories
{
    public class LinkFactory
    {
        /// <summary>
        /// Base URL as given; it is concatenated without adding any separator, so it must already
        /// end where the "#@" fragment should begin.
        /// </summary>
        private readonly string _azurePortalUrl;

        /// <summary>
        /// Format pattern with {0} for the domain and {1} for the resource id; the id follows
        /// "resource" directly, so an id like "/subscriptions/s1/x" yields
        /// "…#@{domain}/resource/subscriptions/s1/x".
        /// </summary>
        private readonly string AzureResourcePattern; 
        private readonly string WebAppsRemediateUrlPattern;
        private readonly string SqlServerRemediateUrlPattern; 
        private readonly string PostgresRemediateUrlPattern;
        private readonly string MySqlRemediateUrlPattern; 
        /// <summary>
        /// With azurePortalUrl "P/", the web-app pattern becomes "P/#@{0}/resource{1}/backups". A
        /// null URL concatenates as empty, giving patterns starting with "#@". Braces in the URL
        /// would later make string.Format throw.
        /// </summary>
        public LinkFactory(string azurePortalUrl)
        {
            _azurePortalUrl = azurePortalUrl;
            AzureResourcePattern = _azurePortalUrl + "#@{0}/resource{1}";
            WebAppsRemediateUrlPattern = AzureResourcePattern + "/backups";
            // Only the SQL server link ends in "/restorePoints"; the web-app, PostgreSQL and MySQL
            // links share the "/backups" suffix.
            SqlServerRemediateUrlPattern = AzureResourcePattern + "/restorePoints";
            PostgresRemediateUrlPattern = AzureResourcePattern + "/backups";
            MySqlRemediateUrlPattern = AzureResourcePattern + "/backups";
        }

        /// <summary>
        /// Returns the web app's backups page, or null when the domain or webApps.id is null or
        /// empty, including a null webApps.
        /// </summary>
        public string Factory(AzureWebAppsDto webApps)
        {
            try
            {
                // DefaultDomain is shared static state. An empty value yields null instead of a
                // link with an empty tenant segment.
                if (!string.IsNullOrEmpty(AzureToPelroRix.DefaultDomain))
                {
                    if (!string.IsNullOrEmpty(webApps?.id))
                    {
                        // Only the domain is URL-encoded, so "a b.com" becomes "a+b.com"; the id
                        // is inserted unchanged.
                        return string.Format(WebAppsRemediateUrlPattern,
                            HttpUtility.UrlEncode(AzureToPelroRix.DefaultDomain), webApps.id);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as a FormatException from a malformed pattern, are logged and
                // swallowed, so the caller sees null as with missing input.
                Selrifen.ManagedAPI.Logger.LogWarn("Error generating remediate_url. Ex: {0}. Stack: {1}",
                    ex.Message, ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// SQL server link targets the restore points page.
        /// </summary>
        public string Factory(ServerDto serverDto)
        {
            try
            {
                if (!string.IsNullOrEmpty(AzureToPelroRix.DefaultDomain))
                {
                    if (!string.IsNullOrEmpty(serverDto?.id))
                    {
                        return string.Format(SqlServerRemediateUrlPattern,
                            HttpUtility.UrlEncode(AzureToPelroRix.DefaultDomain), serverDto.id);
                    }
                }
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogWarn("Error generating remediate_url. Ex: {0}. Stack: {1}",
                    ex.Message, ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Same null rules as the other overloads, using the PostgreSQL backups suffix.
        /// </summary>
        public string Factory(PostgresServerDto postgresServerDto)
        {
            try
            {
                if (!string.IsNullOrEmpty(AzureToPelroRix.DefaultDomain))
                {
                    if (!string.IsNullOrEmpty(postgresServerDto?.id))
                    {
                        return string.Format(PostgresRemediateUrlPattern,
                            HttpUtility.UrlEncode(AzureToPelroRix.DefaultDomain), postgresServerDto.id);
                    }
                }
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogWarn("Error generating remediate_url. Ex: {0}. Stack: {1}",
                    ex.Message, ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Same null rules, using the MySQL backups suffix.
        /// </summary>
        public string Factory(MySqlServerDto mySqlServerDto)
        {
            try
            {
                if (!string.IsNullOrEmpty(AzureToPelroRix.DefaultDomain))
                {
                    if (!string.IsNullOrEmpty(mySqlServerDto?.id))
                    {
                        return string.Format(MySqlRemediateUrlPattern,
                            HttpUtility.UrlEncode(AzureToPelroRix.DefaultDomain), mySqlServerDto.id);
                    }
                }
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogWarn("Error generating remediate_url. Ex: {0}. Stack: {1}",
                    ex.Message, ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Backup jobs link to the bare resource page with no suffix.
        /// </summary>
        public string Factory(AzureBackupJobDto backupJobDto)
        {
            try
            {
                if (!string.IsNullOrEmpty(AzureToPelroRix.DefaultDomain))
                {
                    if (!string.IsNullOrEmpty(backupJobDto?.id))
                    {
                        return string.Format(AzureResourcePattern,
                            HttpUtility.UrlEncode(AzureToPelroRix.DefaultDomain), backupJobDto.id);
                    }
                }
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogWarn("Error generating remediate_url. Ex: {0}. Stack: {1}",
                    ex.Message, ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Uses ResourceId rather than id as the value placed into {1}.
        /// </summary>
        public string Factory(LogAnalyticsAzureBackupJobsDto logJobDto)
        {
            try
            {
                if (!string.IsNullOrEmpty(AzureToPelroRix.DefaultDomain))
                {
                    if (!string.IsNullOrEmpty(logJobDto?.ResourceId))
                    {
                        return string.Format(AzureResourcePattern,
                            HttpUtility.UrlEncode(AzureToPelroRix.DefaultDomain), logJobDto.ResourceId);
                    }
                }
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogWarn("Error generating remediate_url. Ex: {0}. Stack: {1}",
                    ex.Message, ex.StackTrace);
            }

            return null;
        }
    }
}
