/*
 * Shared helpers for database plugins: turning a reader row into a BackupDataGapDto, choosing the
 * SQL text from a string or a file, and requiring a file to exist.
 */
using Selrifen.ManagedAPI;
using GAP;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using Gap.Dto;

namespace Gap.ProductManager.Utils
{
    public abstract class DataSourceUtils
    {
        /// <summary>
        /// Each column is passed by its lowercased name, so matching ignores case; e.g. a column
        /// "ClientName" reaches ProcessField as "clientname". All fields share one MessageLogs,
        /// which is added to JobMessages after the row.
        /// </summary>
        public BackupDataGapDto ProcessLine(DbDataReader line, int linenumber, GapServerProperties properties)
        {
            var backup = new BackupDataGapDto { LineNumber = linenumber, JobMessages = new List<MessageLogs>() };
            MessageLogs messageLog = new MessageLogs() { LineNumber = linenumber, IsError = -1 };

            try
            {
                for (int i = 0; i < line.FieldCount; i++)
                {
                    // GetValue returns DBNull for SQL NULL, whose ToString is an empty string, so
                    // null columns arrive as "".
                    backup.ProcessField(backup, ref messageLog, line.GetValue(i).ToString(), line.GetName(i).ToLowerInvariant(), properties);
                }
            }
            catch (Exception ex)
            {
                var error = $"Processing line {linenumber}. {ex.Message}";
                Logger.LogError(error);
                throw new Exception(error);
            }

            backup.JobMessages.Add(messageLog);
            return backup;
        }

        /// <summary>
        /// With SQLFile the file content replaces SQLQueryString; otherwise the string is returned
        /// as it is, possibly null or empty.
        /// </summary>
        public string GetSQLScript(GapServerProperties properties)
        {
            string cmdstring = properties.SQLQueryString;

            if (properties.SqlQueryOption == SQLQueryOption.SQLFile)
            {
                FileExist(properties.SQLQueryPathFile);

                try
                {
                    var file = new StreamReader(properties.SQLQueryPathFile);
                    cmdstring = file.ReadToEnd();
                    file.Dispose();
                }
                catch (Exception ex)
                {
                    throw new Exception($"Error reading query in file {properties.SQLQueryPathFile}. {ex.Message}");
                }
            }

            return cmdstring;
        }

        /// <summary>
        /// Throws instead of returning false, so callers use it as a precondition check.
        /// </summary>
        public void FileExist(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new Exception($"File does not exist. {filePath}");
            }
        }
    }
}
