/*
 * Turns a SQL value string into a sequence of the caller's chosen type.
 */
namespace Selrifen.DataCollection.Container1.Domain
{
    public interface IRestSqlFileParser
    {
        IEnumerable<T> Parse<T>(string sqlValue);
    }
}
