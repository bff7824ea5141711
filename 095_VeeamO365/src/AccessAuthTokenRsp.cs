using VeeamO365.Entities;

namespace VeeamO365
{
    internal class AccessAuthTokenRsp
    {

        ///<summary>
        /// <para>EN: Token type</para>
        /// <para>RU: Тип токена</para>
        ///</summary>
        public string token_type { get; set; }

        ///<summary>
        /// <para>EN: Token lifetime in seconds</para>
        /// <para>RU: Время жизни токена в секундах</para>
        ///</summary>
        public int expires_in { get; set; }

        ///<summary>
        /// <para>EN: Access token (JWT)</para>
        /// <para>RU: Токен доступа (JWT)</para>
        ///</summary>
        public string access_token { get; set; }
        
        ///<summary>
        /// <para>EN: Refresh token</para>
        /// <para>RU: Токен обновления</para>
        ///</summary>
        public string refresh_token { get; set; }

    }
}
