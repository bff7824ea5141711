/*
 * Holds an API client's id, secret and status flag, with snake_case property names.
 */
namespace Selrifen.WebApi.Dto
{
    public class ApiClient
    {
        public string? client_id { get; set; }
        public string? client_secret { get; set; }
        public bool client_status { get; set; }
    }
}
