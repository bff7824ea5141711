/*
 * Saves one request's summary and resource DataTables to SQL Server inside a single transaction.
 * Handle opens a connection from the context, creates two session-local staging tables, and
 * bulk-copies each DataTable into its staging table through BulkCopyAsync using the static column
 * mappings. It then runs a stored procedure named after the command type, which reads the staged
 * rows, and commits. The order matters: the staging tables must exist before the copy, and the
 * procedure must run last on the same connection and transaction to see the staged rows. Any
 * exception rolls everything back, including the staging tables, and is rethrown.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Core.Infra.Data;
using Dapper;
using MediatR;
using System.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Data.Common;

namespace Selrifen.DataCollection.Container1.Domain.Commands
{
    /// <summary>
    /// Fast bulk-insert handler for SQL Server.
    ///
    /// 1.  Reads the two DataTables already materialised in <see cref="InsertDataCollectionSummaryAndResourcesCollectedCommand"/>.  
    /// 2.  Creates temp tables in the SAME connection + transaction.  
    /// 3.  Bulk-copies the DataTables using <see cref="SqlBulkCopy"/> with column mappings and a configurable batch size.  
    /// 4.  Executes the stored procedure (CommandType.StoredProcedure) to move staged rows into the real tables.  
    /// 5.  Commits: everything is ACID – if any step fails, nothing stays.
    /// </summary>
    public class InsertDataCollectionSummaryAndResourcesCollectedCommandHandler
        : ICommandHandler<InsertDataCollectionSummaryAndResourcesCollectedCommand>
    {
        #region Fields
        private readonly ILogger<InsertDataCollectionSummaryAndResourcesCollectedCommandHandler> _logger;
        private readonly IConfiguration _configuration;
        private readonly IContainer1DatabaseContext _context;
        #endregion

        #region Constructor
        public InsertDataCollectionSummaryAndResourcesCollectedCommandHandler(
            ILogger<InsertDataCollectionSummaryAndResourcesCollectedCommandHandler> logger,
            IConfiguration configuration,
            IContainer1DatabaseContext context)
        {
            _logger = logger;
            _configuration = configuration;
            _context = context;
        }
        #endregion

        #region Public Methods
        /// <inheritdoc />
        public async Task Handle(
            InsertDataCollectionSummaryAndResourcesCollectedCommand request,
            CancellationToken ct)
        {
            // Checked before any connection is made, so a request that is already cancelled costs
            // no round trip.
            ct.ThrowIfCancellationRequested();

            // The cast requires CreateConnection to return the SQL adapter, so this handler needs
            // IsRemoteDataCollection to be false; otherwise an InvalidCastException is thrown. The
            // using disposes the SqlConnection when Handle exits, after the commit or rollback.
            using var conn = ((SqlDatabaseConnectionAdapter)_context.CreateConnection()).Connection;
            // A new SqlConnection from the context starts Closed, so in practice this opens it.
            if (conn.State != ConnectionState.Open)
                await conn.OpenAsync(ct);

            using SqlTransaction tran = (SqlTransaction)await conn.BeginTransactionAsync(ct);

            try
            {
                // A missing key yields 0, and a SqlBulkCopy BatchSize of 0 sends each whole table
                // as a single batch.
                var batchSize = _configuration.GetValue<int>("BulkCopyBatchSize");
                // Captured in UTC before any staging work and passed to the procedure as
                // ExecutionStartTime.
                var executionStart = DateTime.UtcNow;

                _logger.LogTrace(
                    "Creating temp tables {Summary} and {Resources}",
                    "#DataCollectionSummary_Stg", "#ResourcesCollected_Stg");

                // ── Create temp tables mirroring the real tables ──
                const string createTempTables = """
                CREATE TABLE #DataCollectionSummary_Stg (
                    SummaryKey         INT            NOT NULL,
                    RequestId          INT            NOT NULL,
                    AccessType         VARCHAR(255)   NOT NULL,
                    AccessCredentials  VARCHAR(255)   NOT NULL,
                    AccountId          VARCHAR(255)   NULL,
                    AccountAlias       VARCHAR(255)   NULL,
                    Region             VARCHAR(100)   NOT NULL,
                    BackupProduct      VARCHAR(255)   NOT NULL,
                    CollectionType     VARCHAR(100)   NOT NULL,
                    InsertionTime      DATETIME       NOT NULL,
                    CollectionStatus   VARCHAR(50)    NOT NULL,
                    FailureMessage     VARCHAR(2000)  NULL
                );

                CREATE TABLE #ResourcesCollected_Stg (
                    SummaryKey         INT            NOT NULL,
                    ResourceType       VARCHAR(255)   NOT NULL,
                    ResourcesCollected BIGINT         NOT NULL,
                    CollectionStatus   VARCHAR(50)    NOT NULL,
                    FailureMessage     VARCHAR(2000)  NULL
                );
                """;

                // "#" tables exist only in this connection's session, so the bulk copies and the
                // procedure must all use this same connection. Because the tables are created
                // inside the transaction, a rollback removes them too. Incoming values must fit
                // these column types; for example, a FailureMessage longer than 2000 characters
                // makes the copy throw.
                await conn.ExecuteAsync(createTempTables, transaction: tran);

                // ── Bulk-copy using SqlBulkCopy with the precomputed column mappings ──
                await BulkCopyAsync(conn, tran,
                    "#DataCollectionSummary_Stg",
                    request.Summaries,
                    SummaryMappings,
                    batchSize,
                    ct);

                // Runs only after the summary copy has finished. If it fails, the rollback also
                // discards the summary rows already staged.
                await BulkCopyAsync(conn, tran,
                    "#ResourcesCollected_Stg",
                    request.ResourcesCollected,
                    ResourceMappings,
                    batchSize,
                    ct);

                // ── Execute stored procedure to move staged rows ──
                _logger.LogTrace("Executing stored procedure {Proc}", request.GetType().Name);

                // The procedure name is the request's type name,
                // InsertDataCollectionSummaryAndResourcesCollectedCommand. The anonymous object
                // supplies @ServerName, @RequestId and @ExecutionStartTime. Dapper returns the
                // first column of the first row the procedure yields, converted to int.
                var rowsAffected = await conn.ExecuteScalarAsync<int>(
                    request.GetType().Name,
                    new
                    {
                        request.ServerName,
                        request.RequestId,
                        ExecutionStartTime = executionStart
                    },
                    transaction: tran,
                    commandType: CommandType.StoredProcedure);

                // This entry is written before CommitAsync runs; if the commit throws, the catch
                // block logs the error after it.
                _logger.LogInformation("Committed {RowsAffected} resource rows", rowsAffected);

                // Commit is the last step in the try block, so an exception at any earlier step
                // skips it.
                await tran.CommitAsync(ct);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to persist data-collection summary/resources");
                // Undoes the temp tables, the staged rows and any work done by the procedure, all
                // of which share this transaction.
                await tran.RollbackAsync(ct);
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Streams a <see cref="DataTable"/> into a target temp table using <see cref="SqlBulkCopy"/>.
        /// </summary>
        private async Task BulkCopyAsync(
            SqlConnection conn,
            SqlTransaction tran,
            string destTable,
            DataTable sourceTable,
            (string Source, string Destination)[] mappings,
            int batchSize,
            CancellationToken ct)
        {
            // The caller's transaction must be passed in, because SqlBulkCopy on a connection that
            // has an active transaction throws unless it is given that transaction. NotifyAfter is
            // half the batch size with a floor of 100: 5000 gives 2500, while 150 or 0 gives 100.
            using var bc = new SqlBulkCopy(conn,
                                           SqlBulkCopyOptions.Default,
                                           tran)
            {
                DestinationTableName = destTable,
                BatchSize = batchSize,
                EnableStreaming = true,
                NotifyAfter = Math.Max(100, batchSize / 2)
            };

            // Columns are mapped by name. Each source must be a column in the DataTable and each
            // destination a column of the temp table; a missing name makes the write throw.
            foreach (var (src, dst) in mappings)
                bc.ColumnMappings.Add(src, dst);

            // Fires each time another NotifyAfter rows have been copied, reporting the running
            // total. The lambda captures destTable so each log entry names its table.
            bc.SqlRowsCopied += (_, e) =>
                _logger.LogTrace("Bulk-copy: {Rows} rows → {Table}", e.RowsCopied, destTable);

            // Cancelling the token stops the copy partway through; the exception reaches Handle's
            // catch block, and the rollback discards the partial rows.
            await bc.WriteToServerAsync(sourceTable, ct);
            // The count comes from the source DataTable, not from a count taken on the server.
            _logger.LogTrace("Bulk-copy finished → {Table} ({Rows} rows)", destTable, sourceTable.Rows.Count);
        }
        #endregion

        #region Private Fields
        /// <summary>Column mappings precomputed once – saves re-allocation for each Handle call.</summary>
        private static readonly (string Source, string Destination)[] SummaryMappings =
        {
            ("SummaryKey", "SummaryKey"),
            ("RequestId", "RequestId"),
            ("AccessType", "AccessType"),
            ("AccessCredentials", "AccessCredentials"),
            ("AccountId", "AccountId"),
            ("AccountAlias", "AccountAlias"),
            ("Region", "Region"),
            ("BackupProduct", "BackupProduct"),
            ("CollectionType", "CollectionType"),
            ("InsertionTime", "InsertionTime"),
            ("CollectionStatus", "CollectionStatus"),
            ("FailureMessage", "FailureMessage")
        };

        /// <summary>
        /// As with SummaryMappings, source and destination names are identical. The five entries
        /// cover all five columns of #ResourcesCollected_Stg, including every NOT NULL column.
        /// </summary>
        private static readonly (string Source, string Destination)[] ResourceMappings =
        {
            ("SummaryKey", "SummaryKey"),
            ("ResourceType", "ResourceType"),
            ("ResourcesCollected", "ResourcesCollected"),
            ("CollectionStatus", "CollectionStatus"),
            ("FailureMessage", "FailureMessage")
        };
        #endregion
    }
}
