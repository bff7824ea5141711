/*
 * Fixed values for calling a cloud integration API: the bearer token type and header names, the
 * base address with relative endpoint paths, client timeout and retry settings, and the request
 * bodies that report the integration as active or inactive. Both bodies are anonymous objects that
 * share one module object and one system object, each built from the name and version constants
 * above them.
 */
using System.Collections.Generic;

namespace BLL.AcronisCloudIntegration
{
    public class Constants
    {
        public const string TokenType = "Bearer";

        public const string ApiBaseUrl = "https://us-cloud.acronis.com";

        /// <summary>
        /// These are relative paths with no host, so they name a full endpoint only once joined to
        /// ApiBaseUrl.
        /// </summary>
        public const string GetTokenUrl = "/api/2/idp/token";
        public const string IntegrationUrl = "/api/integration_management/v2/status";

        public const string SelrifenSecretHeaderName = "X-Application-Secret";

        public const string SelrifenAppId = "YOUR_APPLICATION_ID";

        public const int MaxRetry = 5;

        public const string SelrifenAppName = "Selrifen";
        public const string SelrifenAppVersion = "23.3.10";

        public const string ModuleName = "Acronis Cyber Cloud Connector";
        public const string ModuleVersion = "1.0";

        public const int HttpClientTimeoutSeconds = 120;
        public const string TokenKeyName = "Authorization";
        public const int RetryWaitTimeoutSeconds = 330;

        /// <summary>
        /// The underscores in the member names take the place of hyphens, which a C# identifier
        /// cannot hold.
        /// </summary>
        public enum PostRequestBodyContentType { json, x_www_form_urlencoded };

        /// <summary>
        /// Static field initializers run in textual order, so these two must stay above the request
        /// bodies. If they were moved below them, module and system would be captured as null.
        /// </summary>
        private static readonly object moduleInstance = new
        {
            name = ModuleName,
            version = ModuleVersion
        };

        private static readonly object vendorSystemInstance = new
        {
            name = SelrifenAppName,
            version = SelrifenAppVersion
        };

        public static readonly object IntegrationActivationRequestBody = new
        {
            application_id = SelrifenAppId,
            module = moduleInstance,
            system = vendorSystemInstance,
            integrations = new List<object> {
                new
                {
                    name = "activation",
                    description = "activated integration",
                    active= true
                }
            }
        };

        /// <summary>
        /// This body differs from activation in its description and its active flag, which is
        /// false.
        /// </summary>
        public static readonly object IntegrationDeactivationRequestBody = new
        {
            application_id = SelrifenAppId,
            module = moduleInstance,
            system = vendorSystemInstance,
            integrations = new List<object> {
                new
                {
                    name = "activation",
                    description = "deactivated integration",
                    active= false
                }
            }
        };
    }
}
