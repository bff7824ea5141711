// Stand-in for Oracle's managed client (ODP.NET, Oracle.ManagedDataAccess.Client): the members the OEM plugin
// (041) calls, working on a MariaDB database that holds the Oracle repository's tables and views under their
// Oracle names. "Data Source=host:port/service" names the MariaDB server and database; :name parameters are
// bound by name; a reader holds its rows in memory, so several stay open on one connection as Oracle allows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : IDisposable
    {
        internal readonly MySqlConnection Connection;

        /// <summary>"User Id=u; Password=p; Data Source=host:port/service; Connection Timeout=s;"</summary>
        public OracleConnection(string connectionString)
        {
            var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var source = Regex.Match(Convert.ToString(given["Data Source"]), @"^(?<host>[^:/]+)(:(?<port>\d+))?(/(?<service>.+))?$");
            var target = new MySqlConnectionStringBuilder
            {
                Server = source.Groups["host"].Value,
                Port = source.Groups["port"].Success ? uint.Parse(source.Groups["port"].Value) : 1521,
                Database = source.Groups["service"].Value,
                UserID = Convert.ToString(given["User Id"]),
                Password = Convert.ToString(given["Password"]),
                Pooling = false,
            };
            if (given.ContainsKey("Connection Timeout"))
                target.ConnectionTimeout = uint.Parse(Convert.ToString(given["Connection Timeout"]));
            Connection = new MySqlConnection(target.ConnectionString);
        }

        public void Open() => Connection.Open();

        public void Dispose() => Connection.Dispose();
    }

    public sealed class OracleParameter
    {
        public OracleParameter(string parameterName, object obj)
        {
            ParameterName = parameterName;
            Value = obj;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class OracleParameterCollection
    {
        internal readonly List<OracleParameter> Items = new List<OracleParameter>();

        public void AddRange(OracleParameter[] parameters) => Items.AddRange(parameters);
    }

    public sealed class OracleCommand : IDisposable
    {
        private readonly string _commandText;
        private readonly OracleConnection _connection;

        public OracleCommand(string cmdText, OracleConnection conn)
        {
            _commandText = cmdText;
            _connection = conn;
        }

        /// <summary>Parameters are always bound by name here (MariaDB's only way), whatever this says.</summary>
        public bool BindByName { get; set; }

        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        public OracleDataReader ExecuteReader()
        {
            using (var command = _connection.Connection.CreateCommand())
            {
                // :name becomes @name outside quoted text.
                command.CommandText = Regex.Replace(_commandText, @"'[^']*'|(?<![\w:]):(\w+)", m => m.Groups[1].Success ? "@" + m.Groups[1].Value : m.Value);
                foreach (var parameter in Parameters.Items)
                    command.Parameters.AddWithValue("@" + parameter.ParameterName, parameter.Value ?? DBNull.Value);
                var rows = new DataTable();
                using (var reader = command.ExecuteReader())
                    rows.Load(reader);
                return new OracleDataReader(rows);
            }
        }

        public void Dispose()
        {
        }
    }

    public sealed class OracleDataReader : IDisposable
    {
        private readonly DataTableReader _reader;

        internal OracleDataReader(DataTable rows)
        {
            _reader = rows.CreateDataReader();
        }

        public bool Read() => _reader.Read();

        public object this[string name] => _reader[name];

        public void Dispose() => _reader.Dispose();
    }
}
