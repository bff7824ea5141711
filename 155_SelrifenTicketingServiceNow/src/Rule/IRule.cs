/*
 * Predicate over a TokenResponse; implementations detect timeout and rate-limit replies.
 */
namespace Selrifen.Ticketing.ServiceNow.Rule
{
    using Selrifen.Ticketing.ServiceNow.InputModels;

    interface IRule
    {
        bool check(TokenResponse tokenResponse);
    }
}
