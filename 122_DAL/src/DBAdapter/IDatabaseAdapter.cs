/*
 * Database abstraction that runs a command and hands its SqlDataReader to an extractor delegate
 * that builds the result.
 */
using System.Data;

namespace DAL.DBAdapter
{
    public interface IDatabaseAdapter : ITestConnection
    {
        string ConnectionString { get; }

        T PerformQuery<T>(string commandText, ISqlParams sqlParams, SqlDataReaderExtractor<T> extractorMethod, CommandType commandType = CommandType.StoredProcedure);

        bool ExecSqlTxt(string sql);
    }
}
