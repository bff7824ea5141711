/*
 * Parses delimited text into BackupDataGapDto records for file-based plugins. ReadDataFile reads
 * the first line, HasHeaders decides whether it is a header and fills Header with a
 * position-to-name map, and each following line is split by Separator and mapped field by field
 * through that map. When no header is found, a fixed default column order is used and the stream
 * is rewound so the first line is read as data. Separator must be set by the derived class before
 * reading.
 */
using Selrifen.ManagedAPI;
using Gap.Dto;
using GAP;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Gap.ProductManager.Utils
{
    public abstract class GapFileUtils
    {
        private const char CommaSeparator = ',';

        /// <summary>
        /// Set by the derived class; splits both the header line and the data lines.
        /// </summary>
        protected char Separator;

        /// <summary>
        /// Maps zero-based column position to column name; rebuilt by each HasHeaders call and read
        /// by ProcessLine.
        /// </summary>
        protected Dictionary<int, string> Header { get; set; }

        /// <summary>
        /// Verify if file has header
        /// </summary>
        /// <param name="line">Line to process</param>
        /// <returns>True|False</returns>
        public bool HasHeaders(string line)
        {
            // A first line without the separator is rejected, so a single-column file fails here.
            if (!line.Contains(Separator))
            {
                throw new Exception($"Indicated delimiter not found in file({Separator.ToString()}), " +
                    $"please check the file and the server properties.");
            }

            try
            {
                bool hasHeader = IsHeader(line);

                Header = CreateHeader(hasHeader, line);

                return hasHeader;
            }
            catch (Exception ex)
            {
                throw new Exception($"Error reading header. {ex.Message}");
            }
        }

        /// <summary>
        /// Read data file
        /// </summary>
        /// <param name="file">File</param>
        /// <returns>List of BackupDataGapDto</returns>
        public List<BackupDataGapDto> ReadDataFile(StreamReader file, GapServerProperties properties)
        {
            string line = file.ReadLine();
            // Only the header line is lowercased before matching; data lines keep their case. For
            // an empty file ReadLine returns null and this call throws.
            bool hasHeader = HasHeaders(line.ToLowerInvariant());

            var backups = new List<BackupDataGapDto>();
            int linenumber = 1;
            // Records from files without a header are flagged Legacy.
            bool legacy = !hasHeader;

            if (!hasHeader)
            {
                // DiscardBufferedData must come before resetting Position, otherwise the reader
                // would keep returning buffered text after the first line instead of starting
                // over.
                file.DiscardBufferedData();
                file.BaseStream.Position = 0;
            }

            while ((line = file.ReadLine()) != null)
            {
                if (!string.IsNullOrEmpty(line) && !string.IsNullOrWhiteSpace(line))
                {
                    var backup = ProcessLine(line, linenumber, properties);
                    backup.Legacy = legacy;
                    backups.Add(backup);
                }
                else
                {
                    Logger.LogWarn($"Line {linenumber} ignored because is null or empty.");
                }

                // Blank lines are counted too, so line numbers follow the lines read after the
                // header.
                linenumber++;
            }

            // After the loop linenumber is one past the last line read, so decrementing gives the
            // count of lines read after the header, blank ones included; e.g. three data lines
            // leave 4, logged as 3.
            if (linenumber > 0)
            {
                linenumber--;
            }

            Logger.LogDomInfo($"GAP: {linenumber} rows");
            return backups;
        }

        /// <summary>
        /// Verify is line is header
        /// </summary>
        /// <param name="line">Line to process</param>
        /// <returns>True|False</returns>
        private bool IsHeader(string line)
        {
            // All six required names must appear among the split fields, and matching is exact, so
            // spaces around a name stop it counting.
            List<string> reqHeaders = "clientname,targetname,canonicallevel,startdatetime,groupname,bytecount".Split(CommaSeparator).ToList();

            var lineSplit = line.Split(Separator).ToList();

            var coincidences = lineSplit.Where(x => reqHeaders.Any(y => y.Equals(x))).Count();

            // Each field that equals a required name counts once, duplicates included.
            return coincidences >= 6;
        }

        /// <summary>
        /// Create header if does not exist in file
        /// </summary>
        /// <param name="hasHeader">Header of file</param>
        /// <param name="line">headers in line</param>
        /// <returns></returns>
        private Dictionary<int, string> CreateHeader(bool hasHeader, string line)
        {
            //builder Header
            var header = new Dictionary<int, string>();
            // Default order for headerless files, split on comma whatever Separator is; this name
            // list is not lowercased.
            string headerString = "clientname,targetname,startdatetime,expirationdate,hoursGMToffset,retentiondays," +
                "bytecount,canonicallevel,groupname,jobdurationseconds,errorset,comment";

            if (hasHeader)
            {
                headerString = line;
            }

            // A file header is split on the file's own separator, the default list always on
            // comma.
            var headerProperties = headerString.Split(hasHeader ? Separator : CommaSeparator);

            int position = 0;
            foreach (var property in headerProperties)
            {
                if (string.IsNullOrEmpty(property) || string.IsNullOrWhiteSpace(property))
                {
                    // An empty or blank column name stops header creation, and the message shows
                    // its zero-based position; e.g. "a,,b" fails at 1.
                    throw new Exception($"Column name must be defined ({position++}).");
                }

                // Keys are positions, which are unique, so repeated column names are accepted.
                header.Add(position, property);
                position++;
            }

            return header;
        }

        /// <summary>
        /// Process line
        /// </summary>
        /// <param name="line">Line file</param>
        /// <param name="linenumber">Line number</param>
        /// <param name="properties">GAP Server Properties</param>
        /// <returns>BackupDataGapDto</returns>
        private BackupDataGapDto ProcessLine(string line, int linenumber, GapServerProperties properties)
        {
            Logger.LogInfo($"Processing line {linenumber}. {line}");
            var backup = new BackupDataGapDto { LineNumber = linenumber, JobMessages = new List<MessageLogs>() };
            MessageLogs messageLog = new MessageLogs() { LineNumber = linenumber, IsError = -1 };

            try
            {
                string[] linefields = line.Split(Separator);

                int position = 0;
                foreach (string value in linefields)
                {
                    // A line with more fields than header columns fails the whole read; a line
                    // with fewer fields is accepted and the missing columns are not processed.
                    if (position >= Header.Count())
                    {
                        throw new Exception($"No header defined for value {value}");
                    }

                    var fieldName = Header[position];
                    // Fields are handed over by header name, so the same code serves both header
                    // and headerless files.
                    backup.ProcessField(backup, ref messageLog, value, fieldName, properties);

                    position++;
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
    }
}
