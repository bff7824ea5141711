/*
 * Loads one collection run of storage units and their attributes into SQL Server inside a single
 * transaction. Handle first runs a prune procedure for the request's server and the current UTC
 * day. It then creates two tables named after the request's DataTables, bulk-copies both
 * DataTables into them, and runs a commit procedure that, by its log text, moves the data into
 * final tables. Both procedure names are the request's runtime type name plus a suffix. An
 * exception before the final commit leaves the transaction uncommitted, and disposing it rolls
 * back every step.
 */
using Dapper;
using MediatR;
using System.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.Core.Infra.Data;
using System.Data;

namespace Selrifen.DataCollection.Container1.Infra.Data.CommandHandlers
{
	public class InsertStorageUnitAndStorageUnitAttributesCommandHandler
		: ICommandHandler<InsertStorageUnitAndStorageUnitAttributesCommand>
	{
		#region Private fields
		/// <summary>
		/// Suffixes appended to the request type name, so a request of type
		/// InsertStorageUnitAndStorageUnitAttributesCommand calls
		/// InsertStorageUnitAndStorageUnitAttributesCommandPrune and then
		/// InsertStorageUnitAndStorageUnitAttributesCommandCommit.
		/// </summary>
		private const string PRUNE = "Prune";
		private const string COMMIT = "Commit";
		private readonly ILogger<InsertStorageUnitAndStorageUnitAttributesCommandHandler> _logger;
		private readonly IConfiguration _configuration;
		private readonly IContainer1DatabaseContext _context;
		#endregion


		#region Constructors
		public InsertStorageUnitAndStorageUnitAttributesCommandHandler(
			ILogger<InsertStorageUnitAndStorageUnitAttributesCommandHandler> logger, 
			IConfiguration configuration, 
			IContainer1DatabaseContext context)
		{
			_logger = logger;
			_configuration = configuration;
			_context = context;
		}
		#endregion


		#region ICommandHandler<InsertStorageUnitAndStorageUnitAttributesCommand>
		public async Task Handle(
			InsertStorageUnitAndStorageUnitAttributesCommand request, 
			CancellationToken cancellationToken)
		{
			// Cancellation is checked only here; once the transaction starts, the token is not
			// consulted again.
			cancellationToken.ThrowIfCancellationRequested();

			// SqlBulkCopy below needs the concrete SQL connection, so this cast throws if the
			// context returns any other adapter type.
			using var connection = ((SqlDatabaseConnectionAdapter)_context.CreateConnection()).Connection;

			// Opened only when needed, because the transaction and the bulk copies require an open
			// connection.
			if(connection.State != ConnectionState.Open)
			{
				connection.Open();
			}
			using var transactionSqlServer = connection.BeginTransaction();
			{
				// A missing setting yields 0, which makes SqlBulkCopy send each table as a single
				// batch.
				var batchSize = _configuration.GetValue<int>("BulkCopyBatchSize");

				// The same names are used in CREATE TABLE and as bulk-copy destinations, so a null
				// DataTable name falls back to an empty one.
				var tempStorageUnitName = request.StorageUnits.TableName ?? "";
				var tempStorageUnitAttributeName = request.StorageUnitAttributes.TableName ?? "";

				// Captured once so prune and commit share one moment; prune receives only its date
				// part, set to midnight.
				var lastPulledDate = DateTime.UtcNow;

				var commandName = request.GetType().Name;

				// Prune duplicates from old collection-run
				var prunedUnits = await connection.ExecuteAsync(
					$"{commandName}{PRUNE}",
					new
					{
						ServerId = request.ServerId,
						LastPulledDate = lastPulledDate.Date
					},
					transactionSqlServer,
					commandType: CommandType.StoredProcedure
					);
				_logger.LogTrace("Deleted {rowsAffected} previous server's storageunits and attributes with same insertiontime.", prunedUnits);

				// Create temp tables
				_logger.LogTrace("Creating temp tables {tempStorageUnitName} and {tempStorageUnitAttributeName}", tempStorageUnitName, tempStorageUnitAttributeName);
				// Names are bracket-quoted so any characters in the DataTable names stay inside
				// one identifier.
				var sqlTextCreateTemptable = $@"CREATE TABLE {QuoteIdentifier(tempStorageUnitName)} (
                    StorageUnitKey UNIQUEIDENTIFIER NOT NULL,
                    ServerId INT NOT NULL,
                    Capacity BIGINT,
                    Used BIGINT,
                    ObjectCount BIGINT,
                    LastPulledDate DATE NOT NULL
                );

                CREATE TABLE {QuoteIdentifier(tempStorageUnitAttributeName)} (
                    StorageUnitKey UNIQUEIDENTIFIER NOT NULL,
                    Tier INT NOT NULL,
                    IsAttribute BIT,
                    IsVisible   BIT,
                    Name VARCHAR(100) COLLATE database_default NOT NULL,
                    Value VARCHAR(1000) COLLATE database_default
                );";

				await connection.ExecuteAsync(sqlTextCreateTemptable, null, transactionSqlServer, commandType: CommandType.Text);

				// Bulk-insert into temp tables
				_logger.LogTrace("Insert data into {tempStorageUnitName}", tempStorageUnitName);
				// The connection already has an open transaction, so the copy must be enlisted in
				// it. Columns are mapped by name, so the source DataTable must contain every
				// mapped column.
				using (var sqlBulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transactionSqlServer))
				{
					sqlBulkCopy.DestinationTableName = tempStorageUnitName;
					sqlBulkCopy.BatchSize = batchSize;
					sqlBulkCopy.ColumnMappings.Add("StorageUnitKey", "StorageUnitKey");
					sqlBulkCopy.ColumnMappings.Add("ServerId", "ServerId");
					sqlBulkCopy.ColumnMappings.Add("Capacity", "Capacity");
					sqlBulkCopy.ColumnMappings.Add("Used", "Used");
					sqlBulkCopy.ColumnMappings.Add("ObjectCount", "ObjectCount");
					sqlBulkCopy.ColumnMappings.Add("LastPulledDate", "LastPulledDate");
					sqlBulkCopy.WriteToServer(request.StorageUnits);
					// The logged count is the DataTable's row count, not a count reported back by
					// the server.
					_logger.LogTrace("Inserted {rowsCopied} rows into {tempStorageUnitName}.", request.StorageUnits.Rows.Count, tempStorageUnitName);
				}

				_logger.LogTrace("Insert data into {tempStorageUnitAttributeName}", tempStorageUnitAttributeName);
				using (var sqlBulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transactionSqlServer))
				{
					sqlBulkCopy.DestinationTableName = tempStorageUnitAttributeName;
					sqlBulkCopy.BatchSize = batchSize;
					sqlBulkCopy.ColumnMappings.Add("StorageUnitKey", "StorageUnitKey");
					sqlBulkCopy.ColumnMappings.Add("Tier", "Tier");
					sqlBulkCopy.ColumnMappings.Add("IsAttribute", "IsAttribute");
					sqlBulkCopy.ColumnMappings.Add("IsVisible", "IsVisible");
					sqlBulkCopy.ColumnMappings.Add("Name", "Name");
					sqlBulkCopy.ColumnMappings.Add("Value", "Value");
					sqlBulkCopy.WriteToServer(request.StorageUnitAttributes);
					_logger.LogTrace("Inserted {rowsCopied} rows into {tempStorageUnitAttributeName}.", request.StorageUnitAttributes.Rows.Count, tempStorageUnitAttributeName);
				}

				_logger.LogTrace("Commiting data into final tables");
				// Runs after both copies in the same transaction, so it can see their uncommitted
				// rows. Unlike prune, it receives the full timestamp.
				var preparedQuery = await connection.ExecuteAsync(
						$"{commandName}{COMMIT}",
						new
						{
							LastPulledDate = lastPulledDate
						},
						transactionSqlServer);
				_logger.LogTrace("Inserted {rowsAffected}.", preparedQuery);

				// The only commit point; the prune, table creation and copies become permanent
				// together here.
				transactionSqlServer.Commit();
			};
			connection.Close();
		}
		#endregion


		#region Private methods

		/// <summary>
		/// Wraps a name in brackets and doubles any closing bracket, e.g. "a]b" becomes "[a]]b]".
		/// </summary>
		private static string QuoteIdentifier(string identifier)
		{
			return $"[{identifier.Replace("]", "]]")}]";
		}

		#endregion

	}
}
