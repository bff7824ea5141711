/*
 * Enumerations for configuration choices, each value tagged with a display label, plus a
 * disposable data-source contract that reports a product version.
 */
using Selrifen.ManagedAPI;
using System.ComponentModel;
using System.IO;
using System;
using System.Runtime.CompilerServices;

namespace GAP
{
    #region Enums
    public enum FieldSeparator
    {
        /// <summary>
        /// Description carries the bare separator character, while StringValue holds a label with
        /// the separator's name.
        /// </summary>
        [StringValue("Comma (,)")]
        [Description(",")]
        Comma,
        [StringValue("Semicolon (;)")]
        [Description(";")]
        Semicolon,
        [StringValue("Pipe (|)")]
        [Description("|")]
        Pipe,
    }

    public enum BackupUpdateType
    {
        BackupLog,
        InProgressJobs,
    };

    public enum SQLQueryOption
    {
        [StringValue("Select one option...")]
        Undefined,
        [StringValue("SQL query string")]
        SQLString,
        [StringValue("Read query from file")]
        SQLFile
    };

    public enum GapProduct
    {
        [StringValue("CSV via File System")]
        CSV_FS,
        [StringValue("CSV via HTTP")]
        CSV_HTTP,
        [StringValue("Microsoft SQL")]
        MicrosoftSQL,
        [StringValue("ODBC")]
        ODBC
    }

    /// <summary>
    /// The names encode the group and decimal separators shown in each label; for example,
    /// GComma_DPeriod groups with commas and uses a period for decimals.
    /// </summary>
    public enum NumberFormat
    {
        [StringValue(" 1,234,567,890.00")]
        GComma_DPeriod,
        [StringValue(" 1 234 567 890.00")]
        GBlank_DPeriod,
        [StringValue(" 1234567890.00")]
        NoGroup_DPeriod,
        [StringValue(" 1.234.567.890,00")]
        GPeriod_DComma,
        [StringValue(" 1 234 567 890,00")]
        GBlank_DComma,
        [StringValue(" 1234567890,00")]
        NoGroup_DComma
    }
    
    /// <summary>
    /// Order of day, month and year in date text; BackupDataDtoUtils maps each value to an
    /// exact-parse pattern and to the parser's format.
    /// </summary>
    public enum GapDateFormat
    {
        [StringValue("MDY")]
        M_D_Y,
        [StringValue("DMY")]
        D_M_Y,
        [StringValue("YMD")]
        Y_M_D
    }

    #endregion

    /// <summary>
    /// A data source is disposable and reports the version of the backup product it reads.
    /// </summary>
    interface IBackupProductDataSource : IDisposable
    {
        string GetProductVersion();
    }
}
