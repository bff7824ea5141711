/*
 * Reads records by query or id, creates and deletes them, and wraps results in the response
 * models.
 */
namespace Selrifen.Ticketing.Common
{
    public interface ITableAPIClient<T>
    {
        Selrifen.Ticketing.Common.ResponseModels.RESTQueryResponse<T> GetByQuery(string query);
        Selrifen.Ticketing.Common.ResponseModels.RESTSingleResponse<T> GetById(string id);

        Selrifen.Ticketing.Common.ResponseModels.RESTSingleResponse<T> Post(T record);
        void Delete(string id);
    }
}
