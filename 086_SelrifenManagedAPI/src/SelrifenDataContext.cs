/*
 * Extends DbLinq's DataContext for SQLite databases. The single-string constructor turns a file
 * name into a full SQLite connection string through GetConnectionString and turns off object
 * tracking. The other constructors pass their arguments straight to the base class. Helpers open
 * the connection on demand for raw commands, find the database file's directory from the
 * connection string, read the base class's non-public vendor by reflection, and locate the
 * directory two levels above the running executable.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using DbLinq.Data.Linq;
using DbLinq.Data.Linq.Database;
using DbLinq.Vendor;
using System.Data.SQLite;
using System.IO;
using System.Data.Linq.Mapping;
using System.Reflection;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
    public class SelrifenDataContext : DataContext
    {
        /// <summary>
        /// Cache for WorkingDir; it stays null or empty until a data source entry yields a
        /// directory.
        /// </summary>
        string workingDir;

        public SelrifenDataContext(IDbConnection connection) : base(connection)
        {

        }

        public SelrifenDataContext(string connectionString) : base(new SQLiteConnection(GetConnectionString(connectionString)))
        {
            // Only this constructor disables object tracking; the others keep the base default.
            this.ObjectTrackingEnabled = false;
        }

        public SelrifenDataContext(IDbConnection connection, System.Data.Linq.Mapping.MappingSource mapping) : base(connection, mapping)
        {
        }

        public SelrifenDataContext(string fileOrServerOrConnection, System.Data.Linq.Mapping.MappingSource mapping) : base(fileOrServerOrConnection, mapping)
        {
        }

        public SelrifenDataContext(IDatabaseContext databaseContext, IVendor vendor) : base(databaseContext, vendor)
        {
        }

        public SelrifenDataContext(IDbConnection dbConnection, IVendor vendor) : base(dbConnection, vendor)
        {
        }

        public SelrifenDataContext(IDatabaseContext databaseContext, System.Data.Linq.Mapping.MappingSource mappingSource, IVendor vendor) : base(databaseContext, mappingSource, vendor)
        {
        }

        public SelrifenDataContext(IDbConnection dbConnection, System.Data.Linq.Mapping.MappingSource mappingSource, IVendor vendor) : base(dbConnection, mappingSource, vendor)
        {
        }

        public static string GetConnectionString(string fileName)
        {
            // Any text containing "data source", in any case, is used as a complete connection
            // string. Otherwise "app.db" becomes "DbLinqProvider=SQLite;Data
            // Source=app.db;Pooling=True;JournalMode=Off".
            if (fileName.ToLowerInvariant().Contains("data source"))
                return fileName;
            else
                return String.Format("DbLinqProvider=SQLite;Data Source={0};Pooling=True;JournalMode=Off", fileName);
        }

        public DbCommand CreateCommand()
        {
            // Only a Closed connection is opened here. The command is created on the context's own
            // connection, which is left open afterward.
            if (base.Connection.State == ConnectionState.Closed)
                base.Connection.Open();
            return base.Connection.CreateCommand();
        }

        /// <summary>
        /// Directory of the data source file, cached once found. Only the key is compared in lower
        /// case, so "Data Source=C:\Db\X.db" gives "C:\Db". Returns null when there is no
        /// connection string.
        /// </summary>
        public string? WorkingDir
        {
            get
            {
                if (!String.IsNullOrEmpty(workingDir))
                    return workingDir;

                if (this.Connection == null || this.Connection.ConnectionString == null)
                {
                    return null;
                }

                string[] sections = this.Connection.ConnectionString.Split(';');
                foreach (string part in sections)
                {
                    // The loop does not stop at the first match, so a later data source entry
                    // overwrites an earlier one.
                    if (part.ToLowerInvariant().Contains("data source"))
                    {
                        var equalsPos = part.IndexOf("=");
                        if (equalsPos >= 0)
                        {
                            workingDir = part.Substring(equalsPos + 1).Trim();
                            // A file name with no directory part, such as "app.db", yields an
                            // empty string, so the next call parses the connection string again.
                            workingDir = Path.GetDirectoryName(workingDir);
                        }
                    }
                }

                return workingDir;
            }
        }

        public IVendor SqlVendor
        {
            get
            {
                // Depends on the base type defining a non-public instance property named Vendor;
                // the cast assumes that property holds an IVendor.
                var propInfo = this.GetType().GetProperty("Vendor", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                var objectValue = propInfo.GetValue(this, null);
                return (IVendor)objectValue;
            }
        }

        public string SelrifenDir
        {
            get
            {
                // Two directory levels above the main module, so "C:\App\bin\run.exe" gives
                // "C:\App".
                return Path.GetDirectoryName(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName));
            }
        }
    }
}
