/*
 * For a named resource and an error time, finds the most recent run of error lines in that
 * resource's log files and returns it with lines of context before and after, as LogEntry records.
 * GetErrorContextEntries calls GetErrorContextWithMetadata, which sets a time window from the
 * error time minus the configured hours to one minute after it and tries each candidate directory
 * until one yields context. Within a directory, .log files are tried from the most recently
 * written to the oldest. Each file is read twice: once by ExtractUtcOffsetHours for its offset,
 * then streamed line by line, with timestamps shifted by that offset, into an ErrorBlockBuilder.
 * The last block the builder produces in a file is the result, and the first file and directory
 * that give one end the search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Veeam
{
    public class LogErrorExtractor
    {
        /// <summary>
        /// One record per returned context line, built only by GetErrorContextEntries.
        /// </summary>
        public class LogEntry
        {
            /// <summary>
            /// Holds DateTime.MinValue when the line has no parsable bracketed timestamp.
            /// </summary>
            public DateTime Timestamp { get; set; }
            public string Message { get; set; }
            public string SourceFile { get; set; }
            /// <summary>
            /// Zero-based index within the returned context list, not the line's position in the
            /// source file.
            /// </summary>
            public int LineNumber { get; set; }
            /// <summary>
            /// True when the line contains the literal text "Error (1)", the same test
            /// ProcessLogFile uses to mark error lines.
            /// </summary>
            public bool IsError { get; set; }
        }

        /// <summary>
        /// The result (null, null, 0) is used throughout to mean "nothing found", and HasContext is
        /// the test callers rely on.
        /// </summary>
        public class ErrorContextResult
        {
            public List<string> Context { get; }
            public string SourceFile { get; }
            /// <summary>
            /// ProcessLogFile passes the total number of context lines here (before, error and
            /// after lines together), not only the before-lines.
            /// </summary>
            public int LinesBeforeCaptured { get; }

            public ErrorContextResult(List<string> context, string sourceFile, int linesBeforeCaptured)
            {
                Context = context;
                SourceFile = sourceFile;
                LinesBeforeCaptured = linesBeforeCaptured;
            }

            /// <summary>
            /// False for both a null and an empty list, so the empty result and a zero-line result
            /// are treated alike.
            /// </summary>
            public bool HasContext => Context != null && Context.Any();
        }

        private readonly int _linesBefore;
        private readonly int _linesAfter;
        /// <summary>
        /// How far before the error time a line may be and still be considered; the upper bound is
        /// fixed at one minute after it.
        /// </summary>
        private readonly double _timeWindowHours;

        /// <summary>
        /// No range checks are made. With the defaults and an error at 14:00, lines from 06:00 to
        /// 14:01 are examined, keeping up to 5 lines before and 10 after an error run.
        /// </summary>
        public LogErrorExtractor(int linesBefore = 5, int linesAfter = 10, double timeWindowHours = 8)
        {
            _linesBefore = linesBefore;
            _linesAfter = linesAfter;
            _timeWindowHours = timeWindowHours;
        }

        #region Public API

        /// <summary>
        /// Returns the first non-empty result over the candidate directories in the order
        /// FindBaseLogDirectoryCaseInsensitive lists them, or the empty result.
        /// </summary>
        private ErrorContextResult GetErrorContextWithMetadata(
            string resourceName,
            DateTime errorDateTime,
            string logBasePath = null)
        {
            // This exception is not caught in this class and reaches the caller of
            // GetErrorContextEntries.
            if (string.IsNullOrEmpty(resourceName))
            {
                throw new ArgumentException("Resource name cannot be null or empty", nameof(resourceName));
            }

            // Example: errorDateTime 14:00 with the default 8 hours gives minDateTime 06:00 and
            // maxDateTime 14:01.
            DateTime minDateTime = errorDateTime.AddHours(-_timeWindowHours);
            DateTime maxDateTime = errorDateTime.AddMinutes(1);
            string[] baseLogDirectory = FindBaseLogDirectoryCaseInsensitive(resourceName, logBasePath);
            // No matching directory under either search root.
            if (baseLogDirectory.Length==0)
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"GetErrorContextWithMetadata: resource name {resourceName} doesn't has the directory into basePath {logBasePath}");
                return new ErrorContextResult(null, null, 0);
            }

            // Exact-name matches under Backup come first, then suffix matches under HealthCheck.
            foreach (var baseLogDir in baseLogDirectory)
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"GetErrorContextWithMetadata: resource name {resourceName} has the directory baseLogDir {baseLogDir}, searching...");
                var result = SearchInCurrentLogFilesWithMetadata(baseLogDir, resourceName, errorDateTime,
                    minDateTime, maxDateTime, _linesBefore, _linesAfter);

                if (result.HasContext)
                {
                    return result;
                }
            }
            return new ErrorContextResult(null, null, 0);
        }

        /// <summary>
        /// Returns an empty list, never null, when no context is found. Timestamps in the entries
        /// are the raw log times, not shifted by the file's UTC offset as they were during
        /// filtering.
        /// </summary>
        public List<LogEntry> GetErrorContextEntries(
            string resourceName,
            DateTime errorDateTime,
            string logBasePath = null)
        {
            Selrifen.ManagedAPI.Logger.LogInfo($"Processing log error extractor for {resourceName}");
            var result = GetErrorContextWithMetadata(resourceName, errorDateTime, logBasePath);
            var entries = new List<LogEntry>();

            if (!result.HasContext)
            {
                return entries;
            }

            int lineNumber = 0;
            foreach (var line in result.Context)
            {
                // No offset is passed, so this is the time as written in the log line.
                var timestamp = ParseTimestampFromLogLine(line);
                var isError = line.Contains("Error (1)");

                entries.Add(new LogEntry
                {
                    Timestamp = timestamp ?? DateTime.MinValue,
                    Message = line,
                    SourceFile = result.SourceFile,
                    LineNumber = lineNumber,
                    IsError = isError
                });
                lineNumber++;
            }

            return entries;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Uses logBasePath as the root, or the common application data folder when it is null or
        /// empty. Collects subfolders of root\Backup whose name equals resourceName ignoring case,
        /// then subfolders of root\Backup\System\HealthCheck whose name ends with it. For example,
        /// "Job1" matches "JOB1" in the first and "CheckJob1" in the second. Missing roots are
        /// skipped; exceptions from listing folders are not caught here.
        /// </summary>
        private string[] FindBaseLogDirectoryCaseInsensitive(string resourceName, string logBasePath=null)
        {
            string commonAppData = logBasePath;
            if (String.IsNullOrEmpty(commonAppData))
            {
                commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }

            List<string> listWithPotentialDirectoryLogs = new List<string>();
            var baseLogPath = Path.Combine(commonAppData, @"Backup");
            if (Directory.Exists(baseLogPath))
            {
                var directoryLogs = Directory.GetDirectories(baseLogPath)
                    .Where(dir => Path.GetFileName(dir).Equals(resourceName, StringComparison.OrdinalIgnoreCase))
                    .ToList();
                listWithPotentialDirectoryLogs.AddRange(directoryLogs);
            }

            // A suffix match here can also pick up folders whose names merely end with the same
            // text as another resource's name.
            var basePathForProduct = Path.Combine(commonAppData, @"Backup", "System", "HealthCheck");
            if (Directory.Exists(basePathForProduct))
            {
                var directoryLogs = Directory.GetDirectories(basePathForProduct)
                    .Where(dir => Path.GetFileName(dir).EndsWith(resourceName, StringComparison.OrdinalIgnoreCase))
                    .ToList();
                    listWithPotentialDirectoryLogs.AddRange(directoryLogs);
            }

            return listWithPotentialDirectoryLogs.ToArray();
        }

        /// <summary>
        /// Returns the first file's result that has context, trying files newest first, or the
        /// empty result when the folder is gone, holds no logs or none yields a block.
        /// </summary>
        private ErrorContextResult SearchInCurrentLogFilesWithMetadata(
            string baseLogDir,
            string resourceName,
            DateTime errorDateTime,
            DateTime minDateTime,
            DateTime maxDateTime,
            int linesBefore,
            int linesAfter)
        {
            if (!Directory.Exists(baseLogDir))
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"SearchInCurrentLogFilesWithMetadata: {baseLogDir} doesn't exists");
                return new ErrorContextResult(null, null, 0);
            }

            string pattern = "*.log";
            // Only files directly in the folder are searched, not subfolders.
            string[] logFiles = Directory.GetFiles(baseLogDir, pattern)
                .Where(f => !f.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                .ToArray();

            if (logFiles.Length == 0)
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"SearchInCurrentLogFilesWithMetadata: No log files found into baseLogDir {baseLogDir}");
                return new ErrorContextResult(null, null, 0);
            }

            // Sorting by last write time puts the file most likely to hold a recent error first.
            string[] orderedLogFiles = logFiles
                .Select(f => new FileInfo(f))
                .OrderByDescending(fi => fi.LastWriteTime)
                .Select(fi => fi.FullName)
                .ToArray();

            Selrifen.ManagedAPI.Logger.LogInfo($"SearchInCurrentLogFilesWithMetadata: Found {orderedLogFiles.Count()} into baseLogDir {baseLogDir}, checking them...");

            foreach (string logFile in orderedLogFiles)
            {
                ErrorContextResult result = ProcessLogFile(
                    logFile, resourceName, errorDateTime,
                    minDateTime, maxDateTime, linesBefore, linesAfter);

                if (result.HasContext)
                {
                    return result;
                }
            }

            Selrifen.ManagedAPI.Logger.LogInfo($"SearchInCurrentLogFilesWithMetadata: No error log found in any of {orderedLogFiles.Count()} files");
            return new ErrorContextResult(null, null, 0);
        }

        /// <summary>
        /// Finds the first bracketed timestamp anywhere in the line in the form dd.MM.yyyy
        /// HH:mm:ss.fff. A nonzero offset is subtracted: with offset 3, a logged 12:00:00.000
        /// becomes 09:00:00.000, and with offset -2 it becomes 14:00:00.000.
        /// </summary>
        private DateTime? ParseTimestampFromLogLine(string line, double utcOffsetHours = 0.0)
        {
            // Match [dd.MM.yyyy HH:mm:ss.fff]
            var match = Regex.Match(line, @"\[(\d{2}\.\d{2}\.\d{4} \d{2}:\d{2}:\d{2}\.\d{3})\]");
            if (match.Success)
            {
                // Format: dd.MM.yyyy HH:mm:ss.fff
                string dateTimeStr = match.Groups[1].Value;

                // Text that fits the pattern but is not a real date or time, such as a 31st day in
                // a 30-day month, fails here and yields null.
                if (DateTime.TryParseExact(dateTimeStr, "dd.MM.yyyy HH:mm:ss.fff",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
                {
                    var adjustedDateTime = utcOffsetHours!=0 ? dt.AddHours(utcOffsetHours * -1) : dt;
                    return adjustedDateTime;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks for text like "UTC offset: -5.5 hours" (case ignored) and returns the number, here
        /// -5.5. Returns 0, which means no shift, when nothing is found or the file cannot be read.
        /// </summary>
        private double ExtractUtcOffsetHours(string logFile)
        {
            try
            {
                var reader = new ForwardLineReader(logFile);
                int linesRead = 0;
                foreach (var line in reader)
                {
                    // The post-increment tests the count before adding, so exactly the first 100
                    // lines are examined.
                    if (linesRead++ >= 100) break; // only parse the beginning of the file
                    var match = Regex.Match(line, @"UTC offset:\s*([+-]?\d+(?:\.\d+)?)\s*hours", RegexOptions.IgnoreCase);
                    if (match.Success && double.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double offsetHours))
                    {
                        Selrifen.ManagedAPI.Logger.LogInfo($"ExtractUtcOffsetHours: found UTC offset {offsetHours}h in {logFile}");
                        // Returning from inside the foreach disposes the enumerator, which closes
                        // the file.
                        return offsetHours;
                    }
                }
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogError($"ExtractUtcOffsetHours: failed to read {logFile}: {ex.Message}");
            }
            return 0.0;
        }

        /// <summary>
        /// Scans one file forward and keeps the latest block the builder produces within the time
        /// window. Any exception is logged and turned into the empty result, so the caller moves on
        /// to the next file.
        /// </summary>
        private ErrorContextResult ProcessLogFile(
            string logFile,
            string resourceName,
            DateTime errorDateTime,
            DateTime minDateTime,
            DateTime maxDateTime,
            int linesBefore,
            int linesAfter)
        {
            try
            {
                Selrifen.ManagedAPI.Logger.LogInfo($"Processing file: {logFile} with linesBefore={linesBefore}, linesAfter={linesAfter}");

                // Read before the scan so that every timestamp in the window test is shifted by
                // the same offset.
                var utcOffsetHours = ExtractUtcOffsetHours(logFile);

                var reader = new ForwardLineReader(logFile);
                var blockBuilder = new ErrorBlockBuilder(linesBefore, linesAfter);
                ErrorBlock latestCompleteBlock = null;

                foreach (string line in reader)
                {
                    // Lines without a timestamp, such as wrapped or multi-line messages, are
                    // dropped here and never appear in the context.
                    var timestamp = ParseTimestampFromLogLine(line, utcOffsetHours);
                    if (!timestamp.HasValue)
                        continue;

                    // Lines older than the window are skipped but do not stop the scan.
                    if (timestamp < minDateTime)
                        continue;

                    // Assumes the file is in time order: the first line past the window ends
                    // reading, so later lines are never looked at.
                    if (timestamp > maxDateTime)
                    {
                        Selrifen.ManagedAPI.Logger.LogInfo($"Reached line with timestamp {timestamp} which exceeds maxDateTime {maxDateTime}. Stopping search.");
                        break;
                    }

                    // Check if current line is an error line
                    bool isCurrentErrorLine = line.Contains("Error (1)");

                    // Add line to builder
                    var block = blockBuilder.AddLine(line, timestamp, isCurrentErrorLine);
                    
                    // Only keep complete blocks (that have after-context)
                    if (block != null)
                    {
                        // Each new block overwrites the previous one, so only the most recent
                        // completed error run survives.
                        latestCompleteBlock = block;
                    }
                }

                // Flush any remaining error block
                var finalBlock = blockBuilder.Flush();
                // A block still open at the end of the scan replaces any earlier complete block,
                // even when it has fewer after-lines than requested.
                if (finalBlock != null)
                {
                    latestCompleteBlock = finalBlock;
                }

                // Only return latest complete block
                if (latestCompleteBlock != null)
                {
                    // Lines are kept in log order: before-context, error lines, then
                    // after-context.
                    var context = new List<string>();
                    context.AddRange(latestCompleteBlock.BeforeLines);
                    context.AddRange(latestCompleteBlock.ErrorLines);
                    context.AddRange(latestCompleteBlock.AfterLines);

                    Selrifen.ManagedAPI.Logger.LogInfo($"Successfully extracted error context with {context.Count} total lines");
                    return new ErrorContextResult(context, logFile, context.Count);
                }
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogError($"Error processing file {logFile}: {ex.Message}");
            }

            return new ErrorContextResult(null, null, 0);
        }

        #endregion

        #region Helper Class: ErrorBlock

        /// <summary>
        /// Plain holder for one error run and its context, produced by
        /// ErrorBlockBuilder.BuildBlock.
        /// </summary>
        private class ErrorBlock
        {
            public List<string> ErrorLines { get; set; }
            public List<string> BeforeLines { get; set; }
            public List<string> AfterLines { get; set; }

            public ErrorBlock()
            {
                BeforeLines = new List<string>();
                AfterLines = new List<string>();
                ErrorLines = new List<string>();
            }
        }

        #endregion

        #region ErrorBlockBuilder - Stateful block builder

        /// <summary>
        /// Works as a small state machine over three phases: collecting before-context, collecting
        /// consecutive error lines, and collecting after-context. A block is returned once the
        /// after-context reaches _linesAfter, when a new error interrupts the after-context, or
        /// through Flush at the end of input.
        /// </summary>
        private class ErrorBlockBuilder
        {
            private readonly int _linesBefore;
            private readonly int _linesAfter;
            /// <summary>
            /// Acts as a sliding window holding the most recent non-error lines seen before an
            /// error starts.
            /// </summary>
            private Queue<string> _beforeQueue;
            private Queue<string> _afterQueue;
            private List<string> _errorLines;

            /// <summary>
            /// _errorFound marks that an error run has begun; _errorEnded marks that a non-error
            /// line has followed it.
            /// </summary>
            private bool _errorFound;
            private bool _errorEnded;
            private DateTime? _errorTimestamp;

            public ErrorBlockBuilder(int linesBefore, int linesAfter)
            {
                _linesBefore = linesBefore;
                _linesAfter = linesAfter;
                // The capacity argument only sizes the queue at the start; the limit is enforced
                // in AddLine.
                _beforeQueue = new Queue<string>(_linesBefore);
                _errorLines = new List<string>();
                _afterQueue = new Queue<string>(_linesAfter);
                _errorFound = false;
                _errorEnded = false;
                _errorTimestamp = null;
                Reset();
            }

            private void Reset()
            {
                _beforeQueue.Clear();
                _errorLines.Clear();
                _afterQueue.Clear();
                _errorFound = false;
                _errorEnded = false;
                _errorTimestamp = null;
            }

            /// <summary>
            /// Processes a line and returns a complete error block if context is available.
            /// </summary>
            public ErrorBlock AddLine(string line, DateTime? timestamp, bool isError = false)
            {
                // Returns null while a block is still being built, and returns the finished block
                // on the call that completes it.
                if (!_errorFound)
                {
                    // Not yet in error block - collecting "before" context
                    if (isError)
                    {
                        // The before-queue is frozen at this point and becomes the block's
                        // before-context.
                        _errorFound = true;
                        _errorLines.Add(line);
                        _errorTimestamp = timestamp;
                        return null;
                    }
                    else
                    {
                        // Add to before queue, maintaining max lines
                        _beforeQueue.Enqueue(line);
                        // Keeps only the last _linesBefore lines; with linesBefore 0 the queue is
                        // emptied right after each enqueue.
                        while (_beforeQueue.Count > _linesBefore)
                        {
                            _beforeQueue.Dequeue();
                        }
                        return null;
                    }
                }
                else
                {
                    // In error block
                    if (!_errorEnded)
                    {
                        // Still in main error lines
                        if (isError)
                        {
                            _errorLines.Add(line);
                            return null;
                        }
                        else
                        {
                            // Error ended, start collecting "after" context
                            _errorEnded = true;
                            // The first non-error line ends the error run, so a later error line
                            // starts a new block rather than extending this one.
                            _afterQueue.Enqueue(line);

                            // With linesAfter 1 or less, a block is completed by this first
                            // after-line.
                            if (_afterQueue.Count >= _linesAfter)
                            {
                                return BuildBlock();
                            }
                            return null;
                        }
                    }
                    else
                    {
                        // Collecting "after" context
                        if (isError)
                        {
                            // New error while collecting after-context
                            // Save current after-lines
                            var lastLines = _afterQueue.ToList();

                            // BuildBlock resets all state, so the before-queue is empty before the
                            // saved lines are added.
                            var completeBlock = BuildBlock();

                            // finally append the saved after lines to the before queue
                            // of the new block
                            foreach (var lastLine in lastLines)
                            {
                                // These lines are not trimmed to _linesBefore, and no trimming
                                // happens while the new error run is collected. With the defaults,
                                // the next block's before-context can hold up to nine lines,
                                // because the after-queue holds fewer than _linesAfter lines here.
                                _beforeQueue.Enqueue(lastLine);
                            }
                            
                            // _errorEnded is already false after the reset, so the builder is now
                            // collecting error lines for the new block.
                            _errorFound = true;
                            _errorLines.Add(line);
                            _errorTimestamp = timestamp;
                            
                            // The interrupted block is returned with its partial after-context;
                            // those same lines are also the new block's before-context.
                            return completeBlock;
                        }
                        else
                        {
                            _afterQueue.Enqueue(line);
                            if (_afterQueue.Count >= _linesAfter)
                            {
                                return BuildBlock();
                            }
                            return null;
                        }
                    }
                }
            }

            /// <summary>
            /// Builds a complete error block with current state and resets the builder.
            /// Called when after-context is full or at end of file.
            /// </summary>
            private ErrorBlock BuildBlock()
            {
                // The lists are copied so that the Reset that follows does not clear the returned
                // block.
                var block = new ErrorBlock
                {
                    BeforeLines = _beforeQueue.ToList(),
                    ErrorLines = _errorLines.ToList(),
                    AfterLines = _afterQueue.ToList()
                };

                Reset();
                return block;
            }

            /// <summary>
            /// Flushes any remaining incomplete error block at end of file.
            /// </summary>
            public ErrorBlock Flush()
            {
                // Returns a block even if the error run never ended, in which case AfterLines is
                // empty. Returns null when no error was seen.
                if (_errorFound)
                {
                    return BuildBlock();
                }
                return null;
            }

            /// <summary>
            /// Gets whether an error block is currently being built.
            /// </summary>
            public bool HasActiveErrorBlock => _errorFound;
        }

        #endregion

        #region ForwardLineReader - Stateful iterator

        /// <summary>
        /// Each enumeration opens the file anew and reads it lazily, so abandoning a foreach early
        /// stops reading and closes the file.
        /// </summary>
        private class ForwardLineReader : IEnumerable<string>
        {
            private readonly string _filePath;

            public ForwardLineReader(string filePath)
            {
                _filePath = filePath;
            }

            public IEnumerator<string> GetEnumerator()
            {
                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for writing.
                using (var stream = new FileStream(_filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        yield return line;
                    }
                }
            }

            /// <summary>
            /// Non-generic form required by IEnumerable; it forwards to the typed enumerator.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        #endregion
    }
}
