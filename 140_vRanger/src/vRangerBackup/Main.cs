/*
 * Wraps a database connection in a DbLinq data context that exposes Job rows as a queryable table;
 * every constructor just forwards to the base context.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DbLinq;
using DbLinq.Data.Linq;
using DbLinq.Vendor;

namespace vRangerBackup
{
	public class Main : DbLinq.Data.Linq.DataContext
	{
		
		public Main(string connectionString) : 
				base(connectionString)
		{
		}
		
		public Main(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public Main(IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public DbLinq.Data.Linq.Table<Job> Job
		{
			get
			{
				// Fetched through GetTable on every read; nothing is cached in this class.
				return this.GetTable<Job>();
			}
		}

        /// <summary>
        /// With no dialect given, SQL is generated for SQLite; pass an IVendor to the next overload
        /// for any other database.
        /// </summary>
        public Main(IDbConnection connection) : base(connection, new DbLinq.Sqlite.SqliteVendor())
        {
        }

        public Main(IDbConnection connection, IVendor sqlDialect) : base(connection, sqlDialect)
        {
        }

        public Main(IDbConnection connection, MappingSource mappingSource, IVendor sqlDialect) : base(connection, mappingSource, sqlDialect)
        {
        }
    }
}
