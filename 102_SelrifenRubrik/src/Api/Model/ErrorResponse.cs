/*
 * Carries only the message text of an error payload.
 */
namespace Selrifen.Rubrik.Api.Model
{
    public class ErrorResponse
    {
        public string Message { get; set; }
    }
}
