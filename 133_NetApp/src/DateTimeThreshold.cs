/*
 * Holds one integer constant, Minutes, set to 15.
 */
namespace NetApp
{
    class DateTimeThreshold
    {
        public const int Minutes = 15;
    }
}
