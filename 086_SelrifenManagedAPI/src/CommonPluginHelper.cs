/*
 * Helpers shared by plugins. One turns a failed connection test into a TestConnectionException
 * with a bounded message; the others read or write named extension columns on backup jobs and
 * volume inventory records.
 */
using System;

namespace Selrifen.ManagedAPI;

public static class CommonPluginHelper
{
    /// <summary>
    /// Always throws. The log receives the full message, including the inner exception's message,
    /// while the thrown message is cut to its first 220 characters.
    /// </summary>
    public static void HandleTestConnectionException(Exception ex)
    {
        string message = ex.Message +
                         ((ex.InnerException != null ? Environment.NewLine + " Inner Exception: " + ex.InnerException?.Message : string.Empty));

        Logger.LogDomError("Test connection failed. " + message);

        if (message.Length > 220)
        {
            message = message.Substring(0, 220);
        }

        throw new TestConnectionException(message);
    }

    public static void AddJobExtension(ref BackupJob job, string columnName, string columnValue)
    {
        // A null or empty value leaves any existing extension untouched rather than clearing it.
        if (string.IsNullOrEmpty(columnValue))
            return;

        BackupJobExtension extension = null;
        // Column names match case-insensitively, so 'Size' and 'SIZE' update the same extension.
        foreach (BackupJobExtension ext in job.BackupJobExtension)
        {
            if (string.Equals(ext.ColumnName, columnName, StringComparison.OrdinalIgnoreCase))
            {//an extension already exists, replace with the current one
                extension = ext;
                break;
            }
        }

        if (extension != null)
        {
            extension.ColumnValue = columnValue;
        }
        else
        {
            var newExtension = new BackupJobExtension
            {
                JobKey = job.Key,
                ColumnName = columnName,
                ColumnValue = columnValue
            };
            job.BackupJobExtension.Add(newExtension);
        }

    }

    public static string GetExtensionValue(BackupJob job, string columnName)
    {
        // Returns null both when the column is missing and when columnName is null or empty. The
        // first case-insensitive match wins.
        if (string.IsNullOrEmpty(columnName))
            return null;

        BackupJobExtension extension = null;
        foreach (BackupJobExtension ext in job.BackupJobExtension)
        {
            if (string.Equals(ext.ColumnName, columnName, StringComparison.OrdinalIgnoreCase))
            {
                extension = ext;
                break;
            }
        }

        if (extension != null)
        {
            return extension.ColumnValue;
        }
        return null;

    }

    public static void AddVolumeInventoryExtension(ref MediaVolumeInventoryRecord vol, string columnName, string columnValue)
    {
        // Unlike AddJobExtension, this always appends, so adding the same column twice yields two
        // records.
        if (!string.IsNullOrEmpty(columnValue))
        {
            var ext = new MediaVolumeInventoryRecordExtension
            {
                VolumeName = vol.VolumeName,
                ColumnName = columnName, 
                ColumnValue = columnValue ?? string.Empty
            };
            vol.MediaVolumeInventoryRecordExtension.Add(ext);
        }
    }
}
