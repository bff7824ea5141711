/*
 * Supplies the first schema script, which creates the two-column name/value misc table that the
 * miscellaneous-value handlers use.
 */
namespace Selrifen.DataCollection.TempContainer1.Infra.TempContainer1Migrations
{
    internal static class _01_Common
    {
        public static string Up()
        {
            return @"
                CREATE TABLE misc
                (
	                [name] text,
	                [value] text
                );
            ";
        }
    }
}
