/*
 * Defines numeric codes for volume and ejection states, plus a DbLinq data context over SQLite.
 * The string constructor turns a bare file name into a SQLite connection string and turns off
 * object tracking. The other constructors pass their arguments straight to the base. Helper
 * members open the connection on demand for raw commands, derive the database's directory from the
 * connection string, read the base's non-public Vendor property by reflection, and locate the
 * directory two levels above the running executable.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Selrifen.ManagedAPI.LinqToSQLite;
using DbLinq.Data.Linq;
using DbLinq.Factory;
using DbLinq.Vendor;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace Selrifen.ManagedAPI
{
    public class VolumeStatus
    {
        public const long Full = 1;
        public const long Frozen = 2;
        public const long Scratch = 3;
        public const long Active = 4;
    }

    public class VolumeEjectedStatus
    {
        public const long NotEjected = 0;
        public const long Ejected = 1;
    }

    public class SelrifenDataContext : DbLinq.Data.Linq.DataContext
    {
        private string workingDir;

        public SelrifenDataContext(IDbConnection connection) : base(connection) { }
        /// <summary>
        /// GetConnectionString runs before the base constructor. Only this constructor disables
        /// object tracking.
        /// </summary>
        public SelrifenDataContext(string connectionString) : base(new SQLiteConnection(GetConnectionString(connectionString)))
        {
            ObjectTrackingEnabled = false;
        }
        public SelrifenDataContext(IDbConnection connection, MappingSource mapping) : base(connection, mapping) { }
        public SelrifenDataContext(string fileOrServerOrConnection, MappingSource mapping) : base(fileOrServerOrConnection, mapping) { }
        public SelrifenDataContext(DbLinq.Data.Linq.Database.IDatabaseContext databaseContext, IVendor vendor)
            : base(databaseContext, vendor) { }
        public SelrifenDataContext(IDbConnection dbConnection, IVendor vendor) : base(dbConnection, vendor) { }
        public SelrifenDataContext(DbLinq.Data.Linq.Database.IDatabaseContext databaseContext, MappingSource mappingSource, IVendor vendor)
            : base(databaseContext, mappingSource, vendor) { }
        public SelrifenDataContext(IDbConnection dbConnection, MappingSource mappingSource, IVendor vendor)
            : base(dbConnection, mappingSource, vendor) { }

        /// <summary>
        /// Any text containing "data source", in any case, is returned as it stands. Otherwise a
        /// value such as "c:\db\vol.db" becomes "DbLinqProvider=SQLite;Data
        /// Source=c:\db\vol.db;Pooling=True;JournalMode=Off". A null argument throws at
        /// ToLowerInvariant.
        /// </summary>
        public static string GetConnectionString(string fileName)
        {
            // did we get a connection string
            if (fileName.ToLowerInvariant().Contains("data source"))
            {
                return fileName;
            }

            // we got a filename - build a connection string
            return string.Format("DbLinqProvider=SQLite;Data Source={0};Pooling=True;JournalMode=Off", fileName);
        }

        public DbCommand CreateCommand()
        {
            // The connection is opened only when it is Closed, and the caller owns the returned
            // command.
            if (Connection.State == System.Data.ConnectionState.Closed)
                Connection.Open();
            return Connection.CreateCommand();
        }

        public string WorkingDir
        {
            get
            {
                // A non-empty result is cached, while a null result is recomputed on every read.
                if (!string.IsNullOrEmpty(workingDir)) return workingDir;
                if (Connection == null || Connection.ConnectionString == null) return null;
                // Only the key is compared in lower case, so the returned directory keeps its
                // original case.
                foreach (string setting in Connection.ConnectionString.Split(';'))
                    if (setting.ToLowerInvariant().Contains("data source"))
                    {
                        // For "Data Source=c:\db\vol.db" the text after '=' is "c:\db\vol.db",
                        // giving "c:\db". If several settings match, the last one wins.
                        int index = setting.IndexOf("=");
                        if (index >= 0)
                        {
                            workingDir = setting.Substring(index + 1).Trim();
                            workingDir = System.IO.Path.GetDirectoryName(workingDir);
                        }
                    }
                return workingDir;
            }
        }

        public IVendor SqlVendor
        {
            get
            {
                // If no property named "Vendor" is found, GetProperty returns null and the
                // GetValue call throws.
                return (IVendor)GetType().GetProperty("Vendor", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy).GetValue(this, null);
            }
        }

        public string SelrifenDir
        {
            get
            {
                // For an executable at c:\app\bin\x.exe this yields c:\app.
                return System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName));
            }
        }
    }


}
