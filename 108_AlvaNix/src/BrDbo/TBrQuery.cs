using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using AlvaNix.Common;
using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
#if ALVANIX_TWINS // twin of IBrQuery in BrQueryProperties.cs, the one the callers use (State, ExecuteAsRecords)
    /// <summary>
    /// Contract for a query that can run a statement, hold its result rows and expose one current
    /// record at a time.
    /// </summary>
    public interface IBrQuery : IDisposable
    {
        TSQLPackage SQLPackage { get; set; }
        string SQL { get; set; }
        /// <summary>
        /// True whenever no reader is held, which covers both "never executed" and "stepped past
        /// the last row".
        /// </summary>
        bool EOF { get; }

        //=========================
        // Auto-advancing iterators
        //=========================
        bool Next();
        /// <summary>
        /// Releases the current record and reader; afterwards EOF is true, so the return value is
        /// always false.
        /// </summary>
        bool Close();

        IBrFieldDefinition FieldDefByName(string fieldName);
        IBrField FieldByName(string fieldName);

        int GetFieldCount();
        IReadOnlyList<IBrFieldDefinition>   GetFieldDefinitions();
        IReadOnlyList<IBrField> GetFields();

        //=========================
        // Auto-advancing iterators
        //=========================
        void Execute(TSQLPackage sqlPackage, bool? useTransaction = null);
        void Execute(bool? useTransaction = null);

        /// <summary>
        /// Runs the SQL on the first call while no reader is held, then advances one row per call.
        /// </summary>
        bool NextResult(bool? useTransaction = null);

        //==============================
        // Pass through a single result
        //==============================
        void ExecuteNonQuery(TSQLPackage sqlPackage, bool? useTransaction = null);
        void ExecuteNonQuery(bool? useTransaction = null);

        TValue ExecuteAsScalar<TValue>(bool? useTransaction = null);
    }
#endif

    /// <summary>
    /// Query over a single shared connection. Execute buffers every row of the first result set
    /// into memory before iteration starts.
    /// </summary>
    public class TBrQuery : IBrQuery, IBrCustomDataSet, TBrRecord.IOwner
    {
        private TBrConnection                       _connection;
        private IBrRecord                           _record;
        private List<IBrFieldDefinition>            _fieldDefinitions;
        private Dictionary<string, IBrFieldDefinition> _fieldDefByName;
        private IEnumerator<IBrRecord>              _reader;

        //----------------------
        // IBrCustomDataSet data
        //----------------------
        private TDataSetState                       _state;

        public TBrQuery(TBrConnection connection)
        {
            _connection = connection;

            SQLPackage = new TSQLPackage();
        }

        ~TBrQuery()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs from the finalizer too, so it touches only fields of this object and never the
        /// connection, which the session owns.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Each field is set to what DisposeObject returns so that a second Dispose call finds
            // nothing left to release.
            _fieldDefinitions = _fieldDefinitions.DisposeObject();
            _fieldDefByName = _fieldDefByName.DisposeObject();
            _record = _record.DisposeObject();
            _reader = _reader.DisposeObject();

            SQLPackage = SQLPackage.DisposeObject();
        }

        public TSQLPackage SQLPackage { get; set; }

        public string SQL
        {
            get { return SQLPackage.SQL; }
            set { SQLPackage.SetSQL(value); }
        }

        public Boolean EOF
        {
            // EOF depends only on the reader, not on whether any rows were returned.
            get { return _reader == null; }
        }

        //=========================
        // Auto-advancing iterators
        //=========================
        public bool Next()
        {
            if (_reader != null)
            {
                // When the enumerator runs out, the query is closed, so EOF becomes true and the
                // last record is released.
                if (_reader.MoveNext())
                    _record = _reader.Current;
                else 
                    Close();
            }

            return !EOF;
        }

        public bool Close()
        {
            _record = _record.DisposeObject();
            _reader = _reader.DisposeObject();

            return !EOF;
        }

        public IBrFieldDefinition FieldDefByName(string fieldName)
        {
            IBrFieldDefinition retVal = null;

            // Keys are stored lowercased, so lookup ignores case. Before any execution the
            // dictionary is null and this call throws.
            _fieldDefByName.TryGetValue(fieldName.ToLowerInvariant(), out retVal);

            return retVal;
        }

        public IBrField FieldByName(string fieldName)
        {
            // After EOF the current record is gone, so a null field is returned rather than a
            // stale one.
            if (!EOF)
            {
                return _record.FieldByName(fieldName);
            }

            return null;
        }

        public int GetFieldCount()
        {
            if (_fieldDefinitions != null)
            {
                return _fieldDefinitions.Count;
            }

            return 0;
        }

        public IReadOnlyList<IBrFieldDefinition> GetFieldDefinitions()
        {
            // Can return null before the first execution, unlike GetFieldCount, which returns 0.
            return _fieldDefinitions;
        }

        public IReadOnlyList<IBrField> GetFields()
        {
            // Throws when no record is current (EOF), because _record is null.
            return _record.GetFields();
        }

        //=========================
        // IBrCustomDataSet methods
        //=========================
        public TDataSetState State { get { return _state; } }

        private SqlCommand GetSqlCommand(bool? useTransaction)
        {
            // An explicit argument wins over the package setting; null means use
            // SQLPackage.UseTransaction.
            bool useTrans = useTransaction.HasValue ? useTransaction.Value : SQLPackage.UseTransaction;

            var cmd = _connection.CreateCommand(CommandType.Text);
            cmd.CommandText = useTrans ? SQLPackage.GetSQLTransaction() : SQLPackage.GetAdjustedSQL();

            // Parameters are added from the package on every call, so each command carries the
            // full current set.
            cmd.Parameters.AddRange(SQLPackage.GetParameters().ToArray());

            return cmd;
        }

        //==============================
        // Pass through a single result
        //==============================
        public void ExecuteNonQuery(TSQLPackage sqlPackage, bool? useTransaction = null)
        {
            SQLPackage = sqlPackage;

            ExecuteNonQuery(useTransaction);
        }

        public void ExecuteNonQuery(bool? useTransaction = null)
        {
            // Any open result is dropped first so stale rows cannot be read after a write.
            Close();

            using (SqlCommand cmd = GetSqlCommand(useTransaction))
            {
                cmd.ExecuteNonQuery();
            }
        }

        //=========================
        // Auto-advancing iterators
        //=========================
        public void Execute(TSQLPackage sqlPackage, bool? useTransaction = null)
        {
            SQLPackage = sqlPackage;

            Execute(useTransaction);
        }

        public void Execute(bool? useTransaction = null)
        {
            // ExecuteAsRecords calls Close itself, so any previous reader is released before the
            // new one is set.
            IEnumerable<IBrRecord> records = ExecuteAsRecords(useTransaction);

            _reader = records.GetEnumerator();
            _state = TDataSetState.dsBrowse;

            // Moves onto the first row immediately; an empty result leaves EOF true straight after
            // Execute.
            Next();
        }

        public bool NextResult(bool? useTransaction = null)
        {
            if (_reader == null)
            {
                IEnumerable<IBrRecord> records = ExecuteAsRecords(useTransaction);

                _reader = records.GetEnumerator();
                _state = TDataSetState.dsBrowse;
            }

            // The first call both executes and lands on the first row, so callers loop with while
            // (NextResult()).
            if (_reader.MoveNext())
                _record = _reader.Current;
            else
                Close();

            return !EOF;
        }

        public TValue ExecuteAsScalar<TValue>(bool? useTransaction = null)
        {
            object result = null;
            Close();

            using (var cmd = GetSqlCommand(useTransaction))
            {
                result = cmd.ExecuteScalar();
            }

            _state = TDataSetState.dsInactive;

            // A null or DBNull scalar cast to a value type throws here; the cast is unboxing, so
            // the type must match exactly.
            return (TValue)result;
        }

        public System.Data.DataTable ExecuteAsDataTable(string tableName = null, bool? useTransaction = null)
        {
            DataTable result = null;
            Close();

            using (var cmd = GetSqlCommand(useTransaction))
            {
                // SequentialAccess requires columns to be read in order, which DataTable.Load and
                // TBrRecord must respect.
                using (var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    result = new DataTable(tableName);
                    result.Load(reader);
                    _state = TDataSetState.dsInactive;
                }
            }

            return result;
        }

        //-----------------------------------------
        // Creates a set of query records from the
        // first result set. First call to
        // NextResult sets the method in motion.
        //-----------------------------------------
        public IEnumerable<IBrRecord> ExecuteAsRecords(bool? useTransaction = null)
        {
            List<IBrRecord> result = new List<IBrRecord>();
            Close();

            using (var cmd = GetSqlCommand(useTransaction))
            {
                using (var reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    // A statement with no columns (for example a plain update) yields an empty
                    // list and keeps the old field definitions.
                    if (reader != null && (reader.FieldCount > 0))
                    {
                        _fieldDefinitions = new List<IBrFieldDefinition>(reader.FieldCount);
                        _fieldDefByName = new Dictionary<string, IBrFieldDefinition>(reader.FieldCount);

                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            IBrFieldDefinition fieldDef = new TBrFieldDefinition(reader, i);

                            _fieldDefinitions.Add(fieldDef);
                            // The first column wins when two share a name ignoring case,
                            // such as "Id" and "ID", or repeated unnamed expressions.
                            if (!_fieldDefByName.ContainsKey(fieldDef.Name.ToLowerInvariant()))
                                _fieldDefByName.Add(fieldDef.Name.ToLowerInvariant(), fieldDef);
                        }

                        while (reader.Read())
                        {
                            // Records are built while the reader is open, since it is disposed
                            // when this method returns.
                            result.Add(new TBrRecord(this, reader));
                        }
                    }

                    _state = TDataSetState.dsInactive;
                }
            }

            return result;
        }
    }
}
