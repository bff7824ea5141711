/*
 * Common REST response surface: raw JSON, error state and result count.
 */
namespace Cmdb.RestClient.Models
{
    public interface IRestResponse
    {
        string RawJSON { get; set; }
        string ErrorMsg { get; }
        bool IsError { get; }
        int ResultCount { get; }
    }
}
