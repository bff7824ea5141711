// Stand-in for the DbLinq library: the data context over one SQLite connection. It maps entity
// classes by their attributes, loads rows for queries, tracks loaded rows by primary key, and
// writes inserts, updates and deletes with parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Text.RegularExpressions;
using DbLinq.Data.Linq.Database;
using DbLinq.Data.Linq.Mapping;
using DbLinq.Linq;
using DbLinq.Sqlite;
using DbLinq.Util;
using DbLinq.Vendor;

namespace DbLinq.Data.Linq
{
    public class DataContext : IDisposable
    {
        readonly Dictionary<Type, object> tables = new Dictionary<Type, object>();
        // Rows loaded while tracking is on: one object per primary key, and the column values it was loaded with.
        readonly Dictionary<string, object> identities = new Dictionary<string, object>();
        readonly Dictionary<object, object[]> originals = new Dictionary<object, object[]>(ReferenceComparer.Instance);
        readonly HashSet<Type> untracked = new HashSet<Type>();
        readonly HashSet<object> deletes = new HashSet<object>(ReferenceComparer.Instance);
        readonly bool ownsConnection;

        public DataContext(IDbConnection connection) : this(connection, null, null) { }
        public DataContext(IDbConnection connection, MappingSource mapping) : this(connection, mapping, null) { }
        public DataContext(IDbConnection connection, IVendor vendor) : this(connection, null, vendor) { }
        public DataContext(IDatabaseContext databaseContext, IVendor vendor) : this(databaseContext.Connection, null, vendor) { }
        public DataContext(IDatabaseContext databaseContext, MappingSource mapping, IVendor vendor) : this(databaseContext.Connection, mapping, vendor) { }

        /// <summary>The mapping always comes from the entity classes' attributes; a mapping source is accepted and not read.</summary>
        public DataContext(IDbConnection connection, MappingSource mapping, IVendor vendor)
        {
            Connection = (DbConnection)connection ?? throw new ArgumentNullException(nameof(connection));
            Vendor = vendor ?? new SqliteVendor();
        }

        /// <summary>"DbLinqProvider=SQLite;Data Source=…": the provider part picks the vendor (SQLite is the one there is).</summary>
        public DataContext(string connectionString) : this(connectionString, null) { }

        public DataContext(string fileOrServerOrConnection, MappingSource mapping)
        {
            var provider = Regex.Match(fileOrServerOrConnection, @"DbLinqProvider=([\w\.]+);?", RegexOptions.IgnoreCase);
            if (provider.Success && !provider.Groups[1].Value.Equals("Sqlite", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("DbLinq provider " + provider.Groups[1].Value + " is not available; SQLite is.");
            Vendor = new SqliteVendor();
            Connection = new SQLiteConnection(fileOrServerOrConnection.Remove(provider.Index, provider.Length));
            ownsConnection = true;
        }

        public DbConnection Connection { get; }

        // Read by name through reflection (SelrifenDataContext.SqlVendor).
        internal IVendor Vendor { get; set; }

        /// <summary>When on, rows loaded by queries are tracked: one object per key, and SubmitChanges writes their changes.</summary>
        public bool ObjectTrackingEnabled { get; set; } = true;

        /// <summary>When set, inserts, updates and deletes run in this transaction.</summary>
        public DbTransaction Transaction { get; set; }

        public Table<TEntity> GetTable<TEntity>() where TEntity : class
        {
            lock (tables)
            {
                if (!tables.TryGetValue(typeof(TEntity), out var table))
                    tables[typeof(TEntity)] = table = new Table<TEntity>(this);
                return (Table<TEntity>)table;
            }
        }

        /// <summary>Writes the changed columns of tracked rows (UPDATE by key) and the rows queued for deletion.</summary>
        public void SubmitChanges()
        {
            using (OpenConnection())
                RunInTransaction(Transaction, tx =>
                {
                    foreach (var entry in originals.ToList())
                    {
                        if (deletes.Contains(entry.Key)) continue;
                        var meta = TableMapping.Get(entry.Key.GetType());
                        var current = meta.Columns.Select(c => c.Get(entry.Key)).ToArray();
                        var changed = Enumerable.Range(0, current.Length).Where(i => !Equals(current[i], entry.Value[i])).ToList();
                        if (changed.Count == 0) continue;
                        using (var cmd = Command(tx))
                        {
                            cmd.CommandText = "UPDATE " + meta.QuotedName + " SET "
                                + string.Join(", ", changed.Select(i => TableMapping.Quote(meta.Columns[i].Name) + " = " + Parameter(cmd, current[i])))
                                + " WHERE " + KeyCondition(cmd, meta, entry.Value);
                            cmd.ExecuteNonQuery();
                        }
                        originals[entry.Key] = current;
                    }
                    foreach (var entity in deletes)
                    {
                        var meta = TableMapping.Get(entity.GetType());
                        var values = meta.Columns.Select(c => c.Get(entity)).ToArray();
                        using (var cmd = Command(tx))
                        {
                            cmd.CommandText = "DELETE FROM " + meta.QuotedName + " WHERE " + KeyCondition(cmd, meta, originals.TryGetValue(entity, out var loaded) ? loaded : values);
                            cmd.ExecuteNonQuery();
                        }
                        Forget(entity);
                    }
                    deletes.Clear();
                });
        }

        /// <summary>Stops tracking every loaded row: later queries load fresh objects, and SubmitChanges no longer sees earlier ones.</summary>
        public void UnregisterTrackedEntites()
        {
            identities.Clear();
            originals.Clear();
        }

        /// <summary>Rows of TEntity loaded from now on are not tracked (for large tables read once).</summary>
        public void AddEntityToObjectTrackingDisabledList<TEntity>() => untracked.Add(typeof(TEntity));

        public void RemoveEntityFromObjectTrackingDisabledList<TEntity>() => untracked.Remove(typeof(TEntity));

        /// <summary>Reads the rows of a reader the caller ran as objects of TResult, matching columns by name.</summary>
        public IEnumerable<TResult> Translate<TResult>(DbDataReader reader)
        {
            var meta = TableMapping.Get(typeof(TResult));
            var map = ColumnMap(meta, reader);
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                yield return (TResult)Materialize(meta, row, map);
            }
        }

        public void Dispose()
        {
            if (ownsConnection) Connection.Dispose();
        }

        internal void RegisterDelete(object entity)
        {
            deletes.Add(entity);
        }

        /// <summary>
        /// SELECT of the mapped columns, optionally filtered by a WHERE clause over the given parameters.
        /// Each row becomes an object (and is tracked) when enumeration reaches it, as when DbLinq
        /// reads rows from the reader.
        /// </summary>
        internal IEnumerable<TEntity> Load<TEntity>(string where, IList<object> args)
        {
            var meta = TableMapping.Get(typeof(TEntity));
            var rows = new List<object[]>();
            int[] map;
            using (OpenConnection())
            using (var cmd = Command(Transaction))
            {
                cmd.CommandText = "SELECT " + string.Join(", ", meta.Columns.Select(c => TableMapping.Quote(c.Name))) + " FROM " + meta.QuotedName;
                if (where != null)
                {
                    for (int i = 0; i < args.Count; i++) Parameter(cmd, args[i]);
                    cmd.CommandText += " WHERE " + where;
                }
                using (var reader = cmd.ExecuteReader())
                {
                    map = ColumnMap(meta, reader);
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return new LoadedRows<TEntity>(rows, row => (TEntity)Materialize(meta, row, map));
        }

        /// <summary>For each field of the reader, the index of the column it fills (-1: none).</summary>
        static int[] ColumnMap(TableMapping meta, IDataRecord record) =>
            Enumerable.Range(0, record.FieldCount)
                .Select(f => meta.Columns.FindIndex(c => string.Equals(c.Name, record.GetName(f), StringComparison.OrdinalIgnoreCase)))
                .ToArray();

        object Materialize(TableMapping meta, object[] row, int[] map)
        {
            var entity = Activator.CreateInstance(meta.Type, true);
            var values = new object[meta.Columns.Count];
            for (int f = 0; f < map.Length; f++)
            {
                var i = map[f];
                if (i < 0) continue;
                values[i] = TableMapping.FromDb(row[f], meta.Columns[i].Type);
                meta.Columns[i].Set(entity, values[i]);
            }
            if (!ObjectTrackingEnabled || meta.Keys.Count == 0 || untracked.Contains(meta.Type)) return entity;
            var key = IdentityKey(meta, meta.Keys.Select(k => values[meta.Columns.IndexOf(k)]));
            if (identities.TryGetValue(key, out var known)) return known;
            identities[key] = entity;
            originals[entity] = meta.Columns.Select(c => c.Get(entity)).ToArray();
            return entity;
        }

        void Forget(object entity)
        {
            if (!originals.TryGetValue(entity, out var values)) return;
            var meta = TableMapping.Get(entity.GetType());
            identities.Remove(IdentityKey(meta, meta.Keys.Select(k => values[meta.Columns.IndexOf(k)])));
            originals.Remove(entity);
        }

        static string IdentityKey(TableMapping meta, IEnumerable<object> keyValues) =>
            meta.Type.FullName + "\u0001" + string.Join("\u0001", keyValues.Select(v => v == null ? "\u0002" : v.GetType().Name + ":" + v));

        string KeyCondition(DbCommand cmd, TableMapping meta, object[] values)
        {
            if (meta.Keys.Count == 0)
                throw new InvalidOperationException(meta.Type.Name + " has no primary key column, so its rows can't be updated or deleted.");
            return string.Join(" AND ", meta.Keys.Select(k => TableMapping.Quote(k.Name) + " IS " + Parameter(cmd, values[meta.Columns.IndexOf(k)])));
        }

        internal DbCommand Command(IDbTransaction transaction)
        {
            var cmd = Connection.CreateCommand();
            cmd.Transaction = (DbTransaction)transaction;
            return cmd;
        }

        /// <summary>Adds a parameter holding the value and returns its name.</summary>
        internal static string Parameter(DbCommand cmd, object value)
        {
            var p = cmd.CreateParameter();
            p.ParameterName = "@p" + cmd.Parameters.Count;
            p.Value = TableMapping.ToDb(value);
            cmd.Parameters.Add(p);
            return p.ParameterName;
        }

        /// <summary>Runs the work in the given transaction, or in one of its own that commits at the end.</summary>
        internal void RunInTransaction(IDbTransaction transaction, Action<IDbTransaction> work)
        {
            if (transaction != null) { work(transaction); return; }
            using (var tx = Connection.BeginTransaction())
            {
                work(tx);
                tx.Commit();
            }
        }

        /// <summary>Opens the connection if it is closed, and closes it again at the end of the using block.</summary>
        internal IDisposable OpenConnection()
        {
            if (Connection.State != ConnectionState.Closed) return null;
            Connection.Open();
            return new Closer(Connection);
        }

        sealed class Closer : IDisposable
        {
            readonly DbConnection connection;
            public Closer(DbConnection connection) { this.connection = connection; }
            public void Dispose() => connection.Close();
        }
    }
}
