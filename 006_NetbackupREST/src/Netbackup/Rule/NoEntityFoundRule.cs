using Netbackup.Model;

namespace Netbackup.Rule
{
    //E 0227 - No entity matching the given criteria could be found.
    internal class NoEntityFoundRule : IRule
    {
        public bool check(TokenResponse tokenResponse)
        {
            if (tokenResponse != null && tokenResponse.hasData() && tokenResponse.success == false)
            {
                // The 227 code is matched as raw text in the token, so a different spacing or a
                // code such as 2270 also matches.
                return (tokenResponse.token?.Contains("\"errorCode\":227")) ?? false;
            }

            return false;
        }
    }
}
