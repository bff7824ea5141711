using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace Common.Security
{
    /// <summary>
    /// The short-lived token with which the dashboard PDF export opens the web UI as the user it
    /// exports for: the user's name and SID, a one-time nonce and an expiry, signed with
    /// HMAC-SHA256 under a server secret. Form: base64url(JSON payload) "." base64url(signature).
    /// </summary>
    public static class ExportDashboardTokenHelper
    {
        public class TokenData
        {
            public string UserName { get; set; }
            public string Sid { get; set; }
            public string Nonce { get; set; }
            public long ExpUnixSeconds { get; set; }
        }

        /// <summary>A token for the user, valid for lifetimeSeconds from now.</summary>
        public static string CreateToken(string userName, string sid, string secret, int lifetimeSeconds)
        {
            var payload = new Dictionary<string, object>
            {
                ["u"] = userName,
                ["s"] = sid,
                ["n"] = Guid.NewGuid().ToString("N"),
                ["exp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + lifetimeSeconds,
            };
            string body = ToBase64Url(Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(payload)));
            return body + "." + ToBase64Url(Sign(body, secret));
        }

        /// <summary>
        /// True, with the token's data, when the token is signed with the secret and not expired.
        /// </summary>
        public static bool TryValidateToken(string token, string secret, out TokenData data)
        {
            data = null;
            if (string.IsNullOrWhiteSpace(token) || string.IsNullOrEmpty(secret))
                return false;
            string[] parts = token.Split('.');
            if (parts.Length != 2)
                return false;
            try
            {
                byte[] expected = Sign(parts[0], secret);
                byte[] given = FromBase64Url(parts[1]);
                if (given.Length != expected.Length)
                    return false;
                int difference = 0;
                for (int i = 0; i < expected.Length; i++)
                    difference |= expected[i] ^ given[i];
                if (difference != 0)
                    return false;

                var payload = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(FromBase64Url(parts[0])));
                var parsed = new TokenData
                {
                    UserName = payload["u"] as string,
                    Sid = payload["s"] as string,
                    Nonce = payload["n"] as string,
                    ExpUnixSeconds = Convert.ToInt64(payload["exp"]),
                };
                if (parsed.ExpUnixSeconds <= DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                    return false;
                data = parsed;
                return true;
            }
            catch (Exception)
            {
                // Not base64, not JSON or a field missing: not a token of ours.
                return false;
            }
        }

        private static byte[] Sign(string body, string secret)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
                return hmac.ComputeHash(Encoding.ASCII.GetBytes(body));
        }

        private static string ToBase64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static byte[] FromBase64Url(string text)
        {
            string s = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }
    }
}
