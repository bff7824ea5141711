/*
 * Persists one report's load state in a single-row SQLite table named reportStatus and mirrors
 * that row in an in-memory DataTable. Create makes or empties the table and inserts one default
 * row; the constructor reads it once, so Create must have run on the connection first. Getters
 * read only the cached row, while setters go through setValue, which changes the cache and issues
 * an UPDATE. SetLocalValue and UpdateLocalValues change only the cache, the latter by reloading
 * chosen columns.
 */
using System.Data;
using System.Data.Linq.Mapping;
using System.Data.SQLite;
using Common.Extensions;

namespace Common
{
    public class ReportStatus
    {
        public enum LoadStatuses
        {
            InProgress = 0,
            IsComplete = 1,
            HasFailed = 2,
            /// <summary>Loaded, and no record matches the grid's filter.</summary>
            NoMatchRecords = 3,

            // The web UI's names of the same states.
            Completed = IsComplete,
            Ready = IsComplete,
            Error = HasFailed,
        }

        private SQLiteConnection _db;
        private DataTable _dtStatus;

        public LoadStatuses LoadCacheStatus
        {
            // SQLite returns the integer column as a long; a null status would make .Value throw.
            get { return getValue<long?>("status").Value.ToEnum(LoadStatuses.InProgress); }
            // Stores the numeric value, so Ready and Completed both write 1.
            set { setValue("status", (int)value); }
        }

        public string Criteria
        {
            get { return getValue<string>("criteria"); }
            set { setValue("criteria", value); }
        }
        [Column(Name = "numRecords")]
        public long NumRecords
        {
            get { return getValue<long?>("numRecords").Value; }
            set { setValue("numRecords", value); }
        }

        public long TotalRecords
        {
            get { return getValue<long?>("totalRecords").Value; }
            set { setValue("totalRecords", value); }
        }

        public string SelectQuery
        {
            get { return getValue<string>("selectQuery"); }
            set { setValue("selectQuery", value); }
        }

        public ReportStatus(SQLiteConnection db)
        {
            _db = db;

            using (var cmd = db.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT * FROM reportStatus";
                _dtStatus = cmd.ExecuteDataTable();
            }
        }

        public static void Create(SQLiteConnection db)
        {
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // DELETE then INSERT leaves exactly one row, which the UPDATE without a WHERE
                // clause in setValue relies on; running this again resets status to 0 and both
                // counts to 0.
                cmd.CommandText = @"
                    CREATE TABLE IF NOT EXISTS reportStatus (
                        status integer, criteria text, numRecords bigint, totalRecords bigint, selectQuery text
                    );
                    DELETE FROM reportStatus;
                    INSERT OR REPLACE INTO reportStatus VALUES(0, null, 0, 0, null);
";
                cmd.ExecuteNonQuery();
            }
        }


        private TValue getValue<TValue>(string fieldName)
        {
            return _dtStatus.Rows[0].Field<TValue>(fieldName);
        }

        private void setValue<TValue>(string fieldName, TValue value)
        {
            // The cache changes before the UPDATE runs, so if the command throws, the cached row
            // and the database hold different values.
            _dtStatus.Rows[0].SetField<TValue>(fieldName, value);

            using (var cmd = _db.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // The column name goes into the SQL text because identifiers cannot be bound as
                // parameters; only the value is bound.
                cmd.CommandText = string.Format("UPDATE reportStatus SET {0} = @Value", fieldName);
                cmd.Parameters.Add(new SQLiteParameter("@Value", value));
                cmd.ExecuteNonQuery();
            }
        }

        public void SetLocalValue<TValue>(string fieldName, TValue value)
        {
            // Nothing reaches the database here; a later UpdateLocalValues call on the same field
            // replaces this value with the stored one.
            _dtStatus.Rows[0].SetField<TValue>(fieldName, value);
        }

        public void UpdateLocalValues(params string[] fieldNames)
        {
            using (var cmd = _db.CreateCommand())
            {
                var fields = fieldNames.ToSeries(",");

                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT {0} FROM reportStatus", fields);

                var dt = cmd.ExecuteDataTable();
                foreach (DataColumn col in dt.Columns)
                {
                    // Only columns named in the call are copied back; for example,
                    // UpdateLocalValues("status") refreshes status and leaves the other cached
                    // fields alone.
                    _dtStatus.Rows[0][col.ColumnName] = dt.Rows[0][col];
                }
            }
        }
    }
}
