/*
 * A contract for a check that returns true or false for a given TokenResponse.
 */
using Netbackup.Model;

namespace Netbackup.Rule
{
    internal interface IRule
    {
        bool check(TokenResponse tokenResponse);
    }
}
