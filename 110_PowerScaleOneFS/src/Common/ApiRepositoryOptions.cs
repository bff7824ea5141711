/*
 * Carries the login, base URL, retry settings and optional API version from the plugin's
 * properties to ApiRepository.
 */
namespace PowerScaleOneFS.Common
{
    public class ApiRepositoryOptions
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ApiUrl { get; set; }
        public int ApiRetryTimeOutSeconds { get; set; }
        public int ApiMaxRetry { get; set; }
        public string ApiVersion { get; set; }
    }
}
