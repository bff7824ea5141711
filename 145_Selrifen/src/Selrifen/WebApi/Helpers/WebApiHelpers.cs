using System.Security.Claims;
using Newtonsoft.Json;

namespace Selrifen.WebApi
{
    public static class WebApiExtensions
    {
        /// <summary>The response text as it goes into the log: on one line and trimmed.</summary>
        public static string Cleanup(this string text) =>
            (text ?? string.Empty).Replace("\r", " ").Replace("\n", " ").Trim();

        public static string? GetUsername(this ClaimsPrincipal user) =>
            user?.FindFirst(ClaimTypes.Name)?.Value ?? user?.Identity?.Name;

        public static string? GetEmail(this ClaimsPrincipal user) =>
            user?.FindFirst(ClaimTypes.Email)?.Value;
    }
}

namespace Selrifen.WebApi.Helpers
{
    public static class JSONHelpers
    {
        public static T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json)!;
    }
}
