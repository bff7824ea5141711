/*
 * Holds one error message string for error responses.
 */
namespace Cohesity
{
    public class ErrorResponse
    {
        public string Message { get; set; }
    }
}
