/*
 * Stores rows read from any DbDataReader into a SQLite file and hands them back as a reader, with
 * one cached instance per database name. Get returns the cached instance or opens the file;
 * Capture mode deletes and recreates it, and any other mode opens the existing file.
 * SaveCaptureToDb creates a table from the reader's column types the first time that file lacks
 * it, then inserts the reader's current row with bound parameters and commits. GetCaptureFromDb
 * selects the whole table back. Dispose drops the instance from the cache and disposes the SQLite
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Text;
using System.Threading;
using Selrifen.Capture;
using Selrifen.SQLite;

namespace Selrifen.ManagedAPI;

public class DbCaptureUtil : IDisposable
{
    private SQLiteUtil _sqliteUtil;
    private readonly string _name;
    /// <summary>
    /// Never modified in place. Writers copy it under the type lock and publish the copy, so
    /// readers can look up names without locking.
    /// </summary>
    private static Dictionary<string, DbCaptureUtil> _instances = new();
    private static Dictionary<string, int> _tables = new();

    // SQLite sql storage types
    private const string SqLiteTypeInteger = "integer";
    private const string SqLiteTypeReal = "real";
    private const string SqLiteTypeText = "text";
    private const string DbExtension = "db";
    private DbCaptureUtil(string captureDirectory, string dbName, Selrifen.Capture.Capture captureMode)
    {
        _name = dbName;
        // Capture mode starts from an empty file. Any other mode reads a file left by an earlier
        // capture.
        var mode = captureMode == Selrifen.Capture.Capture.Capture ? OpenMode.DeleteExistingAndCreate : OpenMode.Open;
        _sqliteUtil = SQLiteUtil.Get(captureDirectory, dbName, mode);
    }

    /// <summary>
    /// There is one instance per name for the process until it is disposed. The directory and mode
    /// given on a later call are ignored for a name already cached.
    /// </summary>
    public static DbCaptureUtil Get(string captureDirectory, string name, Selrifen.Capture.Capture captureMode)
    {
        // no locks if an instance already exists in the cache
        // this allows concurrent access to different db files
        var instances = Volatile.Read(ref _instances);
        if (instances.TryGetValue(name, out var cached))
            return cached;

        lock (typeof(DbCaptureUtil))
        {
            // Checked again under the lock, because another thread may have created the instance
            // between the lock-free read and here.
            if (_instances.ContainsKey(name))
                return _instances[name];

            var util = new DbCaptureUtil(captureDirectory, name, captureMode);
            var updated = new Dictionary<string, DbCaptureUtil>(_instances);
            updated[name] = util;
            // The copy is published only once complete, so a concurrent lock-free reader sees
            // either the old dictionary or the new one.
            Volatile.Write(ref _instances, updated);

            return util;
        }
    }

    /// <summary>
    /// Writes only the row the reader is positioned on, so the caller calls Read before each call.
    /// The table's columns come from the first reader saved under that name. Later rows are
    /// inserted by position, so their readers need the same column order and types.
    /// </summary>
    public void SaveCaptureToDb(string tableName, DbDataReader reader, bool isOneRecordTable = false)
    {
        // _tables is static and one table name can stand in several db files, so it serves only as
        // the lock and the db file itself is checked for the table.
        lock (_tables)
        {
            // The existence check and the creation run together under the lock, so two threads
            // saving a first row cannot both issue create table.
            if (!_sqliteUtil.IsTableExist(tableName))
            {
                CreateTableSchema(tableName, reader);
            }
        }

        // For a one-record table, the first saved row is kept and later ones are skipped.
        if (!isOneRecordTable || _sqliteUtil.IsTableEmpty(tableName))
        {
            var parameters = new List<SQLiteParameter>();
            string query = GetInsertStatement(tableName, reader, parameters);
            ExecuteNonQuery(query, parameters);
        }
    }

    public DbDataReader GetCaptureFromDb(string tableName, bool skipTableIfMissing = false)
    {
        if (!_sqliteUtil.IsTableExist(tableName))
        {
            if (skipTableIfMissing)
            {
                SQLiteCommand emptyResultCommand = _sqliteUtil.CreateCommand();
                // A query that yields no rows, so callers can read a missing table as empty.
                emptyResultCommand.CommandText = "SELECT 1 WHERE 1 = 2";

                return emptyResultCommand.ExecuteReader();
            }
            throw new ApplicationException(string.Format("Table {0} not found", tableName));
        }

        string query = string.Format("select * from {0}", tableName);
        using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
        {
            cmd.CommandText = query;

            // The caller owns the returned reader and must dispose it.
            return cmd.ExecuteReader();
        }
    }

    public bool IsTableExists(string tableName)
    {
        return _sqliteUtil.IsTableExist(tableName);
    }

    private string GetInsertStatement(string tableName, DbDataReader reader, List<SQLiteParameter> parameters)
    {
        // No column list is given, so values map to table columns by position.
        StringBuilder query = new StringBuilder(string.Format("insert into {0} values (", tableName));
        bool first = true;
        for (int i = 0; i < reader.FieldCount; i++)
        {
            object val = reader[i];
            string quotedVal = string.Empty;
            Type dotNetType = reader.GetFieldType(i);
            string sqliteType = GetSqliteType(dotNetType);
            // Parameters are named by column ordinal, so a NULL in column 1 gives @p0 then @p2.
            // NULL is written as a literal and gets no parameter.
            string parameterName = "@p" + i.ToString(CultureInfo.InvariantCulture);
            if (!first)
            {
                query.Append(", ");
            }

            first = false;
            if (reader.IsDBNull(i))
            {
                quotedVal = "NULL";
            }
            else if (sqliteType == SqLiteTypeInteger || sqliteType == SqLiteTypeReal)
            {
                quotedVal = parameterName;
                parameters.Add(new SQLiteParameter(parameterName, val));
            }
            else if (sqliteType == SqLiteTypeText)
            {
                // Guid and object columns are stored as their ToString text.
                if (dotNetType == typeof(string) || dotNetType == typeof(Guid) || dotNetType == typeof(object))
                {
                    quotedVal = parameterName;
                    parameters.Add(new SQLiteParameter(parameterName, val.ToString()));
                }
                else if (dotNetType == typeof(DateTime))
                {
                    quotedVal = parameterName;
                    // Dates are stored as invariant text with milliseconds, and the DateTime's
                    // kind is not recorded. Example: 4 March 2021 13:05:09.007 becomes '03/04/2021
                    // 13:05:09.007'.
                    parameters.Add(new SQLiteParameter(parameterName, ((DateTime)val).ToString("MM/dd/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture)));
                }
            }

            query.Append(quotedVal);
        }

        query.Append(")");
        return query.ToString();
    }

    private void CreateTableSchema(string tableName, DbDataReader reader)
    {
        StringBuilder tableSchemaStmt = new StringBuilder();
        // Column names and types come straight from the reader. Example: Id as Int32 and Name as
        // string give 'create table T (Id integer, Name text)'.
        tableSchemaStmt.Append(string.Format("create table {0} (", tableName));

        bool first = true;
        for (int i = 0; i < reader.FieldCount; i++)
        {
            string colName = reader.GetName(i);
            Type dotNetType = reader.GetFieldType(i);
            string sqliteType = GetSqliteType(dotNetType);
            if (!first)
            {
                tableSchemaStmt.Append(", ");
            }
            first = false;
            tableSchemaStmt.Append(colName + " " + sqliteType);
        }
        tableSchemaStmt.Append(")");
        ExecuteNonQuery(tableSchemaStmt.ToString());
    }

    private void ExecuteNonQuery(string query, List<SQLiteParameter> parameters = null)
    {
        try
        {
            using (SQLiteCommand insertCmd = _sqliteUtil.CreateCommand())
            {
                insertCmd.CommandText = query;
                if (parameters != null)
                {
                    foreach (SQLiteParameter parameter in parameters)
                    {
                        insertCmd.Parameters.Add(parameter);
                    }
                }
                // Every statement, including create table, is committed on its own.
                insertCmd.ExecuteNonQuery();
            }

            // to allow concurrent access during transaction
            // the commit saves the transaction that was opened in 
            // CreateCommand() above
            _sqliteUtil.Commit();
        }
        catch (Exception ex)
        {
            Logger.LogError("Failed to run query: {0}", ex.Message);
            // The failed statement's transaction is rolled back before the exception is rethrown
            // to the caller.
            _sqliteUtil.RollBackTransaction();

            throw;
        }
    }

    private string GetSqliteType(Type dotNetType)
    {
        // Maps each supported CLR type to one of the three SQLite storage classes used here. bool
        // and byte go to integer, decimal to real and DateTime to text. Any other type, such as
        // byte[], throws before the create or insert statement is run.
        if (dotNetType == typeof(Int16) ||
            dotNetType == typeof(Int32) ||
            dotNetType == typeof(Int64) ||
            dotNetType == typeof(bool) ||
            dotNetType == typeof(byte))
        {
            return SqLiteTypeInteger;
        }
        else if (dotNetType == typeof(decimal) ||
                 dotNetType == typeof(float) ||
                 dotNetType == typeof(double))
        {
            return SqLiteTypeReal;
        }
        else if (dotNetType == typeof(string) ||
                 dotNetType == typeof(Guid) ||
                 dotNetType == typeof(DateTime) ||
                 dotNetType == typeof(object))
        {
            return SqLiteTypeText;
        }
        else
        {
            throw new ApplicationException(string.Format("Unsupported data type: {0}", dotNetType.Name));
        }
    }

    #region IDisposable Members

    ~DbCaptureUtil()
    {
        // The finalizer passes false, which does nothing, so the cache entry and the SQLite helper
        // are released only by an explicit Dispose.
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // remove the instance from the known instances, so a later Get opens the db again
            lock (typeof(DbCaptureUtil))
            {
                var updated = new Dictionary<string, DbCaptureUtil>(_instances);
                updated.Remove(_name);
                Volatile.Write(ref _instances, updated);
            }

            _sqliteUtil.Dispose();
        }
    }

    #endregion
}
