/*
 * Runs a query string and returns its result as text.
 */
namespace Selrifen.DataMover.Api.Services.Contracts
{
    public interface IQueryService
    {
        string RunQuery(string query);
    }
}
