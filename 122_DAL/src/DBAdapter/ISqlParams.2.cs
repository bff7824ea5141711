using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.DBAdapter
{
    public interface ISqlParams : IList<SqlParameter>
    {
        SqlParameter AddNew<T>(T value, ColumnDescriptor descriptor);

        SqlParameter AddNew<T>(string parameterName, SqlDbType dbType, T value, bool nullable = false);

        SqlParameter AddNew<T>(string parameterName, T value, bool nullable = false);

        SqlParameter AddNew<T>(string parameterName, T value, int size, bool nullable = false);

        SqlParameter AddNewOutParameter(string parameterName, SqlDbType dbType, bool nullable = false);

        SqlParameter AddNewOutParameter(string parameterName, SqlDbType dbType, int size, bool nullable = false);

        SqlParameter AddNewInOutParameter<T>(string parameterName, SqlDbType dbType, T value, bool nullable = false);

        SqlParameter AddNewReturnParameter(string parameterName, SqlDbType dbType, bool nullable = false);

        SqlParameter AddDefaultReturnParameter();
    }
}
