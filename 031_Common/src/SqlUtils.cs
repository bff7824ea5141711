/*
 * Escapes and unescapes LIKE wildcards, using '^' as the ESCAPE character.
 */
using System;

namespace Common
{
    public static class SqlUtils
    {
        public static string EscapeSqlWildcards(string s)
        {
            // The caret is doubled first so the carets added by later steps are not doubled again;
            // e.g. 5%_x becomes 5^%^_x.
            s= s.Replace("^", "^^");
            s= s.Replace("%", "^%");
            s= s.Replace("_", "^_");
            s= s.Replace("[", "^[");
            s= s.Replace("]", "^]");
            return s;
        }

        public static string UnescapeSqlWildcards(string s)
        {
            // Undoes the steps in reverse order, with ^^ last.
            s= s.Replace("^]", "]");
            s= s.Replace("^[", "[");
            s= s.Replace("^_", "_");
            s= s.Replace("^%", "%");
            s= s.Replace("^^", "^");
            return s;
        }
    }
}
