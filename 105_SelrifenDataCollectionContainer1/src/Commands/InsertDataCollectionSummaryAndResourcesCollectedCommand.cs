/*
 * Holds a request's collection summaries and per-resource results as two DataTables, each named as
 * a staging table, so they travel together in one command. The constructor fixes each table's
 * schema. Callers then add rows, looking columns up through the SummaryCols and ResourceCols
 * constants, which spell the same names as the columns added. SummaryKey is in both tables and
 * links each resource row to its summary row.
 */
using Selrifen.DataCollection.Core.Domain;
using System.Data;

namespace Selrifen.DataCollection.Container1.Domain.Commands
{
    public class InsertDataCollectionSummaryAndResourcesCollectedCommand : ICommand
    {
        /// <summary>
        /// RequestId must be set on the command, and each summary row also has its own RequestId
        /// column.
        /// </summary>
        public required int RequestId { get; init; }
        /// <summary>
        /// May be left null; nothing in this class reads it.
        /// </summary>
        public string? ServerName { get; init; }
        /// <summary>
        /// Both tables are get-only and created with the command, so callers fill them rather than
        /// replace them.
        /// </summary>
        public DataTable Summaries { get; } = new DataTable("#DataCollectionSummary_Stg");
        public DataTable ResourcesCollected { get; } = new DataTable("#ResourcesCollected_Stg");

        /// <summary>
        /// Rows added positionally as object arrays must give their values in the order the columns
        /// are added here.
        /// </summary>
        public InsertDataCollectionSummaryAndResourcesCollectedCommand() : base()
        {
            // define the DataTable that will be sent to the database

            // Summary columns
            Summaries.Columns.Add("SummaryKey", typeof(int));
            Summaries.Columns.Add("RequestId", typeof(int));
            Summaries.Columns.Add("AccessType", typeof(string));
            Summaries.Columns.Add("AccessCredentials", typeof(string));
            Summaries.Columns.Add("AccountId", typeof(string));
            Summaries.Columns.Add("AccountAlias", typeof(string));
            Summaries.Columns.Add("Region", typeof(string));
            Summaries.Columns.Add("BackupProduct", typeof(string));
            Summaries.Columns.Add("CollectionType", typeof(string));
            Summaries.Columns.Add("InsertionTime", typeof(DateTime));
            Summaries.Columns.Add("CollectionStatus", typeof(string));
            Summaries.Columns.Add("FailureMessage", typeof(string));

            // Resources collected columns
            ResourcesCollected.Columns.Add("SummaryKey", typeof(int));
            ResourcesCollected.Columns.Add("ResourceType", typeof(string));
            // Counts are 64-bit, so a count above int.MaxValue (2,147,483,647) still fits.
            ResourcesCollected.Columns.Add("ResourcesCollected", typeof(Int64));
            ResourcesCollected.Columns.Add("CollectionStatus", typeof(string));
            ResourcesCollected.Columns.Add("FailureMessage", typeof(string));
        }

        #region DataTable column names defined as constants

        /// <summary>
        /// These values must match the literals in the constructor; if one is renamed without the
        /// other, looking up a row value by that name throws because the column is not found.
        /// </summary>
        public static class SummaryCols
        {
            public const string SummaryKey = "SummaryKey";
            public const string RequestId = "RequestId";
            public const string AccessType = "AccessType";
            public const string AccessCredentials = "AccessCredentials";
            public const string AccountId = "AccountId";
            public const string AccountAlias = "AccountAlias";
            public const string Region = "Region";
            public const string BackupProduct = "BackupProduct";
            public const string CollectionType = "CollectionType";
            public const string InsertionTime = "InsertionTime";
            public const string CollectionStatus = "CollectionStatus";
            public const string FailureMessage = "FailureMessage";
        }

        /// <summary>
        /// Same rule as SummaryCols: keep each value equal to its column name in
        /// ResourcesCollected.
        /// </summary>
        public static class ResourceCols
        {
            public const string SummaryKey = "SummaryKey";
            public const string ResourceType = "ResourceType";
            public const string ResourcesCollected = "ResourcesCollected";
            public const string CollectionStatus = "CollectionStatus";
            public const string FailureMessage = "FailureMessage";
        }

        #endregion DataTable column names defined as constants
    }
}
