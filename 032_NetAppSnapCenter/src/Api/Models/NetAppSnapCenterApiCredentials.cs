/*
 * Keeps the SnapCenter base address and token together as connection settings.
 */
namespace NetAppSnapCenter.Api.Models
{
    public class NetAppSnapCenterApiCredentials
    {
        public string SnapCenterBaseUrl { get; set; }
        public string NeverExpiringToken { get; set; }
    }
}
