/*
 * Describes an Exchange mailbox listing. The outer object pairs a record total with the mailbox
 * list, and each mailbox carries backup sizes, item counts, last-backup status and its plan. A
 * second group of types models failed items, which arrive either as a list of reason and entity
 * pairs or as a table of column names and string rows, with a flag saying which form applies.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelveVelMetallic.Dto.Endpoints
{
    public class ListOfExchangeMailboxesResponse
    {
        /// <summary>
        /// TotalRecords is taken as sent and nothing here makes it equal Mailboxes.Count.
        /// </summary>
        [JsonProperty("totalRecords")]
        public int TotalRecords { get; set; }

        [JsonProperty("mailboxes")]
        public List<ExchangeMailbox> Mailboxes { get; set; }
    }

    public class ExchangeMailbox
    {
        /// <summary>
        /// Timestamp, size and count fields are non-nullable longs, so a missing key reads as 0.
        /// </summary>
        [JsonProperty("lastBackup")]
        public long LastBackup { get; set; }

        [JsonProperty("activeBackupSize")]
        public long ActiveBackupSize { get; set; }

        [JsonProperty("inactiveBackupSize")]
        public long InactiveBackupSize { get; set; }

        [JsonProperty("totalBackupSize")]
        public long TotalBackupSize { get; set; }

        [JsonProperty("activeItemsBackedUp")]
        public long ActiveItemsBackedUp { get; set; }

        [JsonProperty("InactiveItemsBackedUp")]
        public long InactiveItemsBackedUp { get; set; }

        [JsonProperty("TotalItemsBackedUp")]
        public long TotalItemsBackedUp { get; set; }

        [JsonProperty("lastBackupStatus")]
        public string LastBackupStatus { get; set; }

        [JsonProperty("lastBackupAttempt")]
        public long LastBackupAttempt { get; set; }

        [JsonProperty("lastAttemptJobId")]
        public long LastAttemptJobId { get; set; }

        [JsonProperty("failedItemsCount")]
        public long FailedItemsCount { get; set; }

        [JsonProperty("GUID")]
        public string GUID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("office365Plan")]
        public Office365Plan Office365Plan { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    public class ListOfFailedItems
    {
        /// <summary>
        /// Tells which of FailedItems or FailedItemsCsv to read; nothing here enforces that only
        /// one of them is filled.
        /// </summary>
        [JsonProperty("isFailedItemsCSV")]
        public bool IsFailedItemsCSV { get; set; }

        [JsonProperty("failedItems")]
        public List<FailedItem> FailedItems { get; set; }

        [JsonProperty("failedItemsCSV")]
        public FailedItemsCsv FailedItemsCsv { get; set; }
    }

    public class FailedItem
    {
        [JsonProperty("failureReason")]
        public string FailureReason { get; set; }

        [JsonProperty("entity")]
        public string Entity { get; set; }
    }

    public class FailedItemsCsv
    {
        [JsonProperty("columns")]
        public List<string> Columns { get; set; }

        [JsonProperty("rows")]
        public List<FailedItemRow> Rows { get; set; }
    }

    /// <summary>
    /// One table row; its strings line up by position with FailedItemsCsv.Columns.
    /// </summary>
    public class FailedItemRow
    {
        [JsonProperty("row")]
        public List<string> Row { get; set; }
    }
}
