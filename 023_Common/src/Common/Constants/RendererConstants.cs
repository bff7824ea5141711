/*
 * Fixed display texts for values shown as unavailable or unlimited.
 */
namespace Common.Constants
{
    public class RendererConstants
    {
        public const string UNAVAILABLE = "Unavailable";
        public const string UNLIMITED = "Unlimited";
    }
}
