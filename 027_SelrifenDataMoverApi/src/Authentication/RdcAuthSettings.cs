/*
 * Holds the authentication settings that are bound from the "RdcAuthSettings" configuration
 * section. Each property falls back to a value in RdcAuthSettingsDefault, except the signing key,
 * which starts empty and must be supplied by configuration.
 */
using Microsoft.Extensions.Configuration;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.DataMover.Api.Authentication
{
    public class RdcAuthSettings
    {
        public string Authority { get; set; } = RdcAuthSettingsDefault.Authority;
        public string Audience { get; set; } = RdcAuthSettingsDefault.Audience;
        public string SymmetricSecurityKey { get; set; } = string.Empty;
        /// <summary>
        /// Both lifetimes are in seconds, as the default values' comments show.
        /// </summary>
        public long AccessTokenLifetime { get; set; } = RdcAuthSettingsDefault.AccessTokenLifetime;
        public long RefreshTokenLifetime { get; set; } = RdcAuthSettingsDefault.RefreshTokenLifetime;
    }

    public class RdcAuthSettingsDefault
    {
        public const string Authority = "https://auth.example/rdc";
        public const string Audience = "rdc.auth.example";

        public const long RefreshTokenLifetime = 31536000L; //3600 * 24 * 365 = 1 Year
        public const long AccessTokenLifetime = 86400L; // 3600 * 24 = 1 Day 
    }
}
