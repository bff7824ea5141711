/*
 * Supplies the SQL that creates the Cache table as two text columns, with no key constraint.
 */
namespace Selrifen.DataCollection.TempContainer2.Infra.TempContainer2Migrations
{
    internal static class _01_Common
    {
        public static string Up()
        {
            return @"
                CREATE TABLE Cache
                (
	                [Key] text,
	                [Value] text
                );
            ";
        }
    }
}
