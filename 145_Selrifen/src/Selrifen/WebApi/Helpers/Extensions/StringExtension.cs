/*
 * Keeps only ASCII letters and digits, in their order: "Zone Name-2" gives "ZoneName2". Accented
 * letters and all other Unicode characters are dropped.
 */
namespace Selrifen.WebApi.Helpers.Extensions
{
    public static class StringExtension
    {
        public static string RemoveSpecialCharacters(this string str)
        {
            char[] chars = new char[str.Length];
            int count = 0;
            foreach(char c in str)
            {
                if ((c is >= '0' and <= '9') || (c is >= 'A' and <= 'Z') || (c is >= 'a' and <= 'z'))
                {
                    chars[count] = c;
                    count++;
                }
            }
            return new string(chars, 0, count);
        }
    }
}
