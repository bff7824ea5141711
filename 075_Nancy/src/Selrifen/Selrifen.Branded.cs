/*
 * Holds a settable static build identifier string, set when the type initialises.
 */
namespace Selrifen
{
    public class Branded
    {
        public Branded() { }

        public static string BuildId { get; set; } = "2023.8.1";
    }
}
