/*
 * Carries a message and a success flag that defaults to true.
 */
namespace Entities
{
    public class ResponseDefault
    {
        public string Message { get; set; }
        public bool Success { get; set; } = true;
    }
}
