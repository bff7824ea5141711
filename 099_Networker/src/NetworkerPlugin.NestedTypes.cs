/*
 * Holds the plugin's media collection step and the small nested types its parsers use.
 * CollectMediaInformation builds capture data, then, unless only the GST database is captured,
 * gathers media through GetMedia, bulk-inserts each list of the returned MediaContainer and ends
 * the run. ExtractLine walks NetWorker text output one line at a time with line and character
 * counters that are static, so they are shared by every instance and must be set by Reset before
 * each pass. Reset also builds the savegroup pattern that IsSaveGroupStart needs.
 * MMInfoFieldSpecification matches output column titles and builds width-limited field specs, and
 * LaunchResult carries a launch status, reader and error message.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq;

using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Networker.PolicyDataMining;

namespace Networker
{
    public partial class NetworkerPlugin : SelrifenPlugin, IBackupCollector, IPolicyCollector, ITestConnection, Networker.PolicyDataMining.IPolicyProperties, IMediaInventoryCollector
    {
        private void CollectMediaInformation()
        {
            TimeLogger.LogDuration("create capture data", () =>
            {
                CreateCapture(StartDate, EndDate);
            });

            // When CaptureGSTDatabase is set, the method stops after creating capture data, so no
            // media is submitted and NsrSituation.EndRun is not called.
            if (CaptureGSTDatabase)
                return;

            TimeLogger.LogDuration("get and submit media information", () =>
            {
                TimeLogger.LogDuration("calling GetMedia", () =>
                {
                    MediaContainer mediaContainer = GetMedia();
                    TimeLogger.LogDuration("calling Submit Media", () =>
                    {
                        // The seven lists are inserted in this order: clients, then pool, volume
                        // and image inventories, each followed by its records.
                        Repository.Client.BulkInsert(mediaContainer.Clients);
                        Repository.MediaPoolInventory.BulkInsert(mediaContainer.PoolInventory);
                        Repository.MediaPoolInventoryRecord.BulkInsert(mediaContainer.PoolInventoryRecords);
                        Repository.MediaVolumeInventory.BulkInsert(mediaContainer.VolumeInventory);
                        Repository.MediaVolumeInventoryRecord.BulkInsert(mediaContainer.VolumeInventoryRecords);
                        Repository.MediaImageInventory.BulkInsert(mediaContainer.ImageInventory);
                        Repository.MediaImageInventoryRecord.BulkInsert(mediaContainer.ImageInventoryRecords);
                    });
                });
            });

            // EndRun is reached only after every bulk insert has completed without throwing.
            this.NsrSituation.EndRun();
        }

        #region MessagePattern Plumbing

        class ErrorMessagePattern
        {
            public MessagePatternType Type;
            public Regex Pattern;
            public ErrorSet ErrorSet;

            /// <summary>
            /// The pattern is compiled case-insensitive here, so an invalid expression throws when
            /// the object is built, not when it is matched. When only a pattern is given, set
            /// defaults to BACKUP_UNKNOWN_ERROR and type defaults to undefined.
            /// </summary>
            public ErrorMessagePattern(string pattern, ErrorSet set = ErrorSet.BACKUP_UNKNOWN_ERROR, MessagePatternType type = MessagePatternType.undefined)
            {
                Type = type;
                Pattern = new Regex(pattern, RegexOptions.IgnoreCase);
                ErrorSet = set;
            }
        }

        enum MessagePatternType
        {
            undefined,
            savepsm,
            save,
            unformatted
        }
        #endregion

        class MMClientInfo
        {
            /// <summary>
            /// Maps ClientName to a non-null text column client_name, and IsVCenterClient to a
            /// non-null bit column is_vcenter_client.
            /// </summary>
            [Column(Storage = "_clientName", Name = "client_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
            public string ClientName { get; set; }

            [Column(Storage = "_isVCenterClient", Name = "is_vcenter_client", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
            public bool IsVCenterClient { get; set; }
        }

        /// <summary>
        /// All lists start empty and are never null, so the bulk inserts in CollectMediaInformation can run even when
        /// nothing was gathered.
        /// </summary>
        class MediaContainer
        {
            /// <summary>
            /// Containter for all media inventory objects
            /// </summary>
            public List<Client> Clients { get; private set; }
            public List<MediaPoolInventory> PoolInventory { get; private set; }
            public List<MediaPoolInventoryRecord> PoolInventoryRecords { get; private set; }
            public List<MediaVolumeInventory> VolumeInventory { get; private set; }
            public List<MediaVolumeInventoryRecord> VolumeInventoryRecords { get; private set; }
            public List<MediaImageInventory> ImageInventory { get; private set; }
            public List<MediaImageInventoryRecord> ImageInventoryRecords { get; private set; }

            public MediaContainer()
            {
                Clients = new List<Client>();
                PoolInventory = new List<MediaPoolInventory>();
                PoolInventoryRecords = new List<MediaPoolInventoryRecord>();
                VolumeInventory = new List<MediaVolumeInventory>();
                VolumeInventoryRecords = new List<MediaVolumeInventoryRecord>();
                ImageInventory = new List<MediaImageInventory>();
                ImageInventoryRecords = new List<MediaImageInventoryRecord>();
            }
        }

        #region ExtractLine class
        /// <summary>
        /// managaes the line loop through any NetWorker output text file.
        /// Typical usage is:
        /// using (StreamReader fileReader = new StreamReader(...)
        /// {
        ///     ExtractLine line = new ExtractLine(fileReader);
        ///     while (!line.EOF)
        ///     {
        ///         ... process line.Line ...;
        ///         line.ReadNext(fileReader);
        ///     }
        /// }
        /// </summary>
        class ExtractLine
        {
            /// <summary>
            /// Trimming with this set also strips NUL, form feed, vertical tab and backspace from
            /// both ends, not just spaces, tabs and line breaks.
            /// </summary>
            public static readonly char[] WhiteSpaceChars = new char[] { ' ', '\t', '\r', '\n', '\0', '\f', '\v', '\b' };

            /// <summary>
            /// These counters are static, so every ExtractLine reading at the same time advances
            /// the same numbers.
            /// </summary>
            public static long NextLineNumber { get; private set; }
            public static long NextCharPosition { get; private set; }
            /// <summary>
            /// This flag is also static: once turned on, every later ReadNext call strips the
            /// prefix until Reset clears it.
            /// </summary>
            public static bool IsRemoveLinePrefixDateTime { get; set; }

            /// <summary>
            /// Resets all linke counters.  A list for multiple passes of files should look like this:
            /// for (int pass = 1; pass <= 2; pass++)
            /// {
            ///     ExtractLine.Reset(1, 0);
            ///     using (StreamReader reader = new StreamReader(nsrmmInfoOutputPath)) { ... loop }
            /// }
            /// </summary>
            /// <param name="firstLineNumber"></param>
            /// <param name="firstCharPosition"></param>
            public static void Reset(long firstLineNumber, long firstCharPosition)
            {
                NextLineNumber = firstLineNumber;
                NextCharPosition = firstCharPosition;
                IsRemoveLinePrefixDateTime = false;
                if (SaveGroupStartPattern == null)
                {
                    // Matches lines that start with any mix of whitespace and asterisks, then
                    // "Enterprise Backup savegroup:" or "NetWorker savegroup:". For example, "**
                    // NetWorker savegroup: ..." matches.
                    SaveGroupStartPattern = new System.Text.RegularExpressions.Regex(@"^[\s\*]*(Enterprise Backup|NetWorker) savegroup:", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }
            }
            /// <summary>
            /// Stays null until the first Reset call and is reused after that. IsSaveGroupStart
            /// depends on it, so Reset must run first.
            /// </summary>
            private static System.Text.RegularExpressions.Regex SaveGroupStartPattern = null;

            public long LineNumber { get; private set; }
            public long CharPosition { get; private set; }
            public string Line { get; private set; }
            /// <summary>
            /// The parameterless constructor sets Line to an empty string, so a new empty
            /// ExtractLine does not count as EOF.
            /// </summary>
            public bool EOF { get { return (Line == null); } }
            public bool IsSaveGroupStart { get { return SaveGroupStartPattern.IsMatch(Line); } }

            public ExtractLine()
            {
                LineNumber = 0L;
                CharPosition = 0L;
                Line = string.Empty;
            }

            public ExtractLine(StreamReader fileReader)
            {
                ReadNext(fileReader);
            }

            public void ReadNext(StreamReader fileReader)
            {
                // Takes the current counter and then increments it, so after Reset(1, 0) the first
                // line read is numbered 1. The counter also advances on the final read that
                // returns null.
                LineNumber = NextLineNumber++;
                CharPosition = NextCharPosition;

                Line = fileReader.ReadLine();
                if (Line != null)
                {
                    // The offset is advanced by the raw length plus two line-break characters,
                    // measured before trimming. For example, "abc" read at position 0 moves
                    // NextCharPosition to 5.
                    NextCharPosition += Line.Length + 2;
                    Line = Line.Trim(WhiteSpaceChars);
                    // The colon search starts at the length of the date-time format, so colons
                    // inside the timestamp are skipped. Everything up to and including the first
                    // colon after that point is dropped. Lines no longer than the format are left
                    // as they are.
                    if (IsRemoveLinePrefixDateTime && Line.Length > const_LinePrefixDateTimeFormat.Length)
                    {
                        int colonPos = Line.IndexOf(':', const_LinePrefixDateTimeFormat.Length);
                        // IndexOf returns -1 when there is no colon, so the line is kept whole.
                        if (colonPos > 0)
                            Line = Line.Substring(colonPos + 1);
                    }
                }
            }

            /// <summary>
            /// Turns stripping on for all later lines and applies it to the line already read.
            /// Unlike ReadNext, there is no length check here, so Line must be at least as long as
            /// the format or IndexOf throws.
            /// </summary>
            public void SetRemoveLinePrefixDateTimeOn()
            {
                IsRemoveLinePrefixDateTime = true;
                int colonPos = Line.IndexOf(':', const_LinePrefixDateTimeFormat.Length);
                if (colonPos > 0)
                    Line = Line.Substring(colonPos + 1);
            }
        }

        #endregion

        #region MMInfo/nsradmin commands related
        public class MMInfoFieldSpecification
        {
            /// <summary>
            /// This is a component of the field specification within a "nsradmin" command.
            /// When a NetWorker program is issued without any specific field specification, a set
            /// of fields will be generated, and a column title line will be included at the top of the
            /// output - which sets the beginning char position for the corresponding field.
            /// This MMInfoFieldSpecification object captures the output field name, the corresponding
            /// column titles, and the fix (maximum) width of the field.
            /// </summary>
            public string FieldName { get; private set; }
            public List<string> ColumnTitles { get; private set; }
            public int FieldWidth { get; set; }
            public bool FieldFound { get; set; }
            /// <summary>
            /// Used only through this() by the public constructors and by derived types. It
            /// guarantees ColumnTitles is never null.
            /// </summary>
            protected MMInfoFieldSpecification()
            {
                FieldName = null;
                ColumnTitles = new List<string>();
                FieldWidth = 0;
                FieldFound = false;
            }
            public MMInfoFieldSpecification(string fieldName)
                : this()
            {
                FieldName = fieldName;
                ColumnTitles.Add(fieldName);
            }
            /// <summary>
            /// The field name itself is not added as a title here; only the given titles are
            /// accepted by ValidateField.
            /// </summary>
            public MMInfoFieldSpecification(string fieldName, string columnTitle, params string[] columnTitles)
                : this()
            {
                FieldName = fieldName;
                ColumnTitles.Add(columnTitle);
                ColumnTitles.AddRange(columnTitles);
            }

            /// <summary>
            /// The title is trimmed and compared case-insensitively against each accepted title, so
            /// "  CLIENT " matches "client". An empty title list accepts any column. The result is
            /// also stored in FieldFound.
            /// </summary>
            public bool ValidateField(string columnTitle)
            {
                bool isValid = true;
                if (ColumnTitles.Count > 0)
                {
                    columnTitle = columnTitle.Trim();
                    isValid = (ColumnTitles
                                        .Where(title => (string.Compare(title, columnTitle, true) == 0))
                                        .Any());
                }
                FieldFound = isValid;
                return isValid;
            }

            /// <summary>
            /// FieldName "name" with width 20 gives "name(20)". A width of zero or less gives the
            /// bare name.
            /// </summary>
            public string FieldSpec()
            {
                string spec = FieldName;
                if (FieldWidth > 0)
                    spec = spec + "(" + FieldWidth.ToString() + ")";
                return spec;
            }
        }
        #endregion

        #region LaunchCommand class
        private class LaunchResult : IDisposable
        {
            public Statuses Status { get; set; }
            public enum Statuses
            {
                unknown,
                success,
                failure
            };

            public StreamReader Reader { get; set; }
            public string ErrorMessage { get; set; }

            public LaunchResult()
            {
                Status = Statuses.unknown;
                Reader = null;
            }

            /// <summary>
            /// The finalizer calls Dispose so the reader is released even when the owner never
            /// disposes the result.
            /// </summary>
            ~LaunchResult()
            {
                Dispose();
            }

            public void Dispose()
            {
                // Stores back whatever DisposeObject returns in place of the reader.
                Reader = Reader.DisposeObject();
            }
        }
        #endregion // LaunchCommand class
    }
}
