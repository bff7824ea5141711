/*
 * Splits a free-form recipient string into separate addresses.
 */
namespace Entities
{
    public class EmailingScheduleUtils
    {
        public static string[] GetEmailAddresses(string emails)
        {
            // Splits on comma, semicolon, CR, LF and space, dropping empty pieces. "a; b" gives
            // ["a", "b"], null or empty gives an empty array, and duplicates are kept.
            return !string.IsNullOrEmpty(emails) ? emails.Split(
                new char[] {
                    ',',
                    ';',
                    '\r',
                    '\n',
                    ' '
                }, System.StringSplitOptions.RemoveEmptyEntries) : new string[0];
        }
    }
}
