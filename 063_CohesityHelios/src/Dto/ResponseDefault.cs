/*
 * Outcome of an operation; when Success is false, the plugin's test connection puts Message into
 * the error it throws.
 */
namespace CohesityHelios.Dto
{
    public class ResponseDefault
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
