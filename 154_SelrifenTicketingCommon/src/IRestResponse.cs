namespace Selrifen.Ticketing.Common
{
    /// <summary>
    ///     Common base of the REST response contracts (IRestQueryResponse, IRestSingleResponse); the
    ///     backends' response classes carry it beside RESTResponse.
    /// </summary>
    public interface IRestResponse
    {
    }
}
