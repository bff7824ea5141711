/*
 * Turns a backup job's output text into trimmed, non-empty lines, recording a BackupEvent on the
 * job for each one, and reads save-set summary lines matched by the patterns on ParseSaveSetStatus
 * into the job's level, byte count, file count and duration. GetMessages stores its job in
 * CurrentJob, which ParseSaveSetStatus writes to, so a job has to be set through GetMessages
 * before a match is handled.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace Networker
{
    public class SaveSetParser : BasicParser
    {
        BackupJob CurrentJob { get; set; }
        /// <summary>
        /// Used to parse save set output into BackupEvents.
        /// </summary>
        public IEnumerable<string> GetMessages(BackupJob j, string jobOutput)
        {
            // Like the rest of the iterator body, this runs only once enumeration starts; each
            // line's event is added when the caller asks for the next item, so only a full
            // enumeration records every line.
            CurrentJob = j;
            if (string.IsNullOrEmpty(jobOutput)) yield break;

            string[] output = jobOutput.Split('\n');
            for (int i = 0; i < output.Length; i++)
            {
                // Spaces and asterisks are trimmed from both ends; lines left empty produce
                // neither a message nor an event.
                string line = output[i].Trim(' ', '*');
                if (string.IsNullOrEmpty(line)) continue;
                yield return line;
                AddJobEvent(j, line, null);
            }
        }

        /// <summary>
        /// Error count, set and code come from ErrorParser.ParseError. Only an ordinal of
        /// long.MaxValue dates the event at StartDate plus JobDuration; any other value, null
        /// included, uses StartDate.
        /// </summary>
        public static void AddJobEvent(BackupJob j, string msg, long? ordinal)
        {
            long errorCount, errorSet;
            string errorCode;
            ErrorParser.ParseError(j, msg, out errorCount, out errorSet, out errorCode);
            j.BackupEvent.Add(new BackupEvent
            {
                JobKey = j.Key,
                EventDate = ordinal != long.MaxValue ? j.StartDate : (j.StartDate + j.JobDuration),
                MessageText = msg,
                ErrorCount = errorCount,
                ErrorSet = errorSet,
                ProprietaryErrorCode = errorCode,
                Ordinal = ordinal
            });
        }

        /// <summary>
        /// Same event without error parsing: both counts are zero and the code is fixed.
        /// </summary>
        public static void AddSimpleJobEvent(BackupJob j, string msg, long? ordinal)
        {
            var errorCode = "NSR_N000";
            long errorCount, errorSet;
            errorCount = errorSet = 0;
            j.BackupEvent.Add(new BackupEvent
            {
                JobKey = j.Key,
                EventDate = ordinal != long.MaxValue ? j.StartDate : (j.StartDate + j.JobDuration),
                MessageText = msg,
                ErrorCount = errorCount,
                ErrorSet = errorSet,
                ProprietaryErrorCode = errorCode,
                Ordinal = ordinal
            });
        }

        [ParseMethod(  // group can contain nsrnotesv multiple messages
            "^(?<client>[^:]+?):\\s*?(?<message>Oracle Backup: (?<target>.*?)level=(?<level>[^,]+?),\\s*(?<size>[0-9,\\.]+?)\\s+(?<units>[K|M|G|T|P|E]?B) (?<duration>[0-9:]+)\\s+(?<filecount>\\d+) file.*)",
            // \ in RMAN targets is accounted for well enough so regex is left as is for now, ie. any char is in \ escape sequence.
            "^(?<client>[^:]+?):\\s*?(?<message>(?<target>DISK\\$\\S+)\\s+level=(?<level>[^,]+?),\\s*(?<size>[0-9,\\.]+)\\s+(?<units>[K|M|G|T|P|E]?B)\\s+(?<duration>[0-9:]+)\\s+(?<filecount>\\d+) file.*)",
            "^(?<client>[^:]+?):\\s*?(?<target>MSEXCH:[^ :]*)(?<message>.*? (MSEXCH:[^ ]*) (?<size>[0-9,\\.]+)\\s+(?<units>[K|M|G|T|P|E]?B)\\s+(?<duration>[0-9:]+)\\s+(?<filecount>\\d+) file.*)",
            "^(?<client>[^:]+?):\\s*?(?<target>MSEXCH:[^ :]*)(?<message>.*?Legato Backup Level: (?<level>[^\\)]+).*)",
            "^(?<client>[^:]+?):\\s*?(?<target>NOTES:.*?)(?<message>nsrnotesv:.*?Files?:\\s*(?<filecount>[0-9,\\.]+?)\\s+Skipped:.*?Size:\\s*(?<size>[0-9,\\.]+)\\s*(?<units>[K|M|G|T|P|E]?B|).*)",
            "^(?<client>[^:]+?):\\s*?(?<message>NOTES:.*?(?<target>notes_browselist) size (?<size>[0-9,\\.]+?)\\s+(?<units>[K|M|G|T|P|E]?B),\\s+(?<filecount>[0-9,\\.]+) file.*?, took\\s+(?<minutes>\\d+) min\\s+(?<seconds>\\d+) sec.*)",
            //MEDI can contain level
            "^[\\s\\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\\w\\-]+) .*save:.+?(?<message>level=(?<level>[^,]+?),\\s*(?<size>[0-9,\\.]+)\\s+(?<units>[K|M|G|T|P|E]?B)\\s+(?<duration>[0-9:]+)\\s+(?<filecount>\\d+) file.*)",
            // Catch FS, ALDB and the rest of the messages
            "^(?<client>[^:]+?):\\s*?(?<target>.+?)(?<message>level=(?<level>[^,]+?),\\s*(?<size>[0-9,\\.]+)\\s+(?<units>[K|M|G|T|P|E]?B)\\s+(?<duration>[0-9:]+)\\s+(?<filecount>\\d+) file.*)")]
        void ParseSaveSetStatus(Match m, string msg)
        {
            // A level the lookup does not recognise yields null and leaves the job's level fields
            // unchanged.
            Level level = ParserConstants.GetLevel(m.Groups["level"].Value);
            if (level != null)
            {
                CurrentJob.LevelName = level.LevelName;
                CurrentJob.LevelCode = level.LevelCode;
                CurrentJob.CanonicalLevel = level.CanonicalName;
            }
            long byteCount = -1;
            // A positive byte count already on the job is kept; when the size cannot be parsed, a
            // missing or zero count becomes -1.
            if (SelrifenUtils.TryParseFileSize(m.Groups["size"].Value, m.Groups["units"].Value, out byteCount))
            {
                // prevent overwrites when we have more exact file counts.
                CurrentJob.ByteCount = CurrentJob.ByteCount.GetValueOrDefault() > 0 ? CurrentJob.ByteCount : byteCount;
            }
            else
            {
                if (CurrentJob.ByteCount.GetValueOrDefault() == 0) CurrentJob.ByteCount = -1;
            }

            double fileCount = 0;
            // The file count follows the same rule, keeping an existing positive value; the parsed
            // double is truncated to long.
            if (double.TryParse(m.Groups["filecount"].Value, out fileCount)) CurrentJob.FileCount = CurrentJob.FileCount.GetValueOrDefault() > 0 ? CurrentJob.FileCount : (long)fileCount;

            TimeSpan duration;
            // Duration is rounded to whole milliseconds: 1234.6 ms gives 1235.
            if (TimeSpanExtensions.TryParse(m.Groups["duration"].Value, out duration)) CurrentJob.JobDuration = (long)(duration.TotalMilliseconds + 0.5);
        }

    }
}
