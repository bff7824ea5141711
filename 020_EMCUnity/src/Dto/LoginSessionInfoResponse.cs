/*
 * Extends the parsed login response with the session cookie and CSRF token taken from response
 * headers and a UTC creation time used for idle expiry.
 */
namespace EMCUnity.Dto
{
    using System;

    public class LoginSessionInfoResponse : ResponseBase<LoginSessionInfoEntry>
    {
        public string Cookies_MOD_SEC_EMC { get; set; }

        public string Cookies_MOD_AUTH_CAS_S { get; set; }

        public string Headers_EMC_CSRF_TOKEN { get; set; }

        public DateTime LastTokenUpdate { get; set; } = DateTime.UtcNow;
    }
}
