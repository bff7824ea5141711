/*
 * Regular-expression pattern texts for splitting backup savegroup log lines into named groups such
 * as client, target, message, level, size, units, duration and filecount, plus a table of backup
 * level names and a builder for quoted text that spans lines. Most members are const pattern
 * strings that callers must compile themselves; only logDate and SaveTimeEquals are ready-built
 * Regex objects. GetLevel normalises a level name through the shared LevelNames table and adds a
 * new entry for any name it has not seen. QuotedStringBuilder accumulates text line by line until
 * a closing quote, keeping escaped characters and handing back whatever follows the quote.
 */
using System;
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Networker
{
  /// <summary>
  /// In most patterns the client group is the text before the first colon, because the class [^:]
  /// cannot cross one.
  /// </summary>
  public static class ParserConstants
  {
    /// <summary>
    /// Target is one of a fixed set of keyword save sets, such as bootstrap, index or a drive-style
    /// name ending in :\, followed by colons or spaces before the free message text.
    /// </summary>
    public const string KnownTargetsMsg =
      @"^(?<client>[^:]+?):\s*?(?<target>VSS[^:]*?:\\|SYSTEM DB:\\|SYSTEM FILES:\\|SYSTEM STATE:\\|ASR:\\|bootstrap|SYS|DATABASE|DATA|OPINIONS|all|savefs|index|index:[^ ]*?|[^ :]+#(database|archive))[\s:]+\s*(?<message>.*)";
    public const string TargetsWithNsrDmpSaveMsg =
      @"^(?<client>[^:]+?):(?<target>.+?)(?<message>\d+:nsrndmp_save: .*)";
    public const string TargetsWithSaveMsg = @"^(?<client>[^:]+?):(?<target>.+?)(?<message>(\d+:)?save(\.NLM)?: .*)";
    public const string TargetsWithODMGETMsg =
      @"^(?<client>[^:]+?):(?<target>.+?)(?<message>([\d\-]+)\s+odmget\s*:.*)";
    public const string TargetWithNetworkerMsg =
      @"^(?<client>[^:]+?):(?<target>.+?) (?<message>NetWorker\s*: .*)";
    /// <summary>
    /// The target must be upper-case letters or underscores followed by :\, so a drive such as C:\
    /// is kept whole rather than split at its colon.
    /// </summary>
    public const string TargetWinDriveMsg = @"^(?<client>[^:]+?):(?<target>[A-Z_]+:\\) (?<message>.*)";
    /// <summary>
    /// The target is a lower-case absolute path, optionally followed by a colon, before a single
    /// space.
    /// </summary>
    public const string TargetUnixDriveMsg = @"^(?<client>[^:]+?):(?<target>/[a-z0-9/_]*):? (?<message>.*)";
    /// <summary>
    /// The (?!\\) lookahead stops the target from ending at the colon of a drive such as C:\.
    /// </summary>
    public const string TargetsNoFullBackupMsg =
      @"^(?<client>[^:]+?):(?<target>.+?):(?!\\)\s*(?<message>No full backups of this save set.*)";
    /// <summary>
    /// Message wraps the whole line, so the captured message also contains the client and target.
    /// </summary>
    public const string TargetsAbortedMediMsg =
      @"^(?<message>(?<client>[^:]+?):(?<plugin>MEDI):(?<target>.+?) Termination .*Aborted$)";
    public const string TargetsAbortedMsg1 = @"^(?<message>(?<client>[^:]+?):(?<target>.+?) Termination .*Aborted$)";
    public const string TargetsAbortedMsg = @"^(?<message>(?<client>[^:]+?):(?<target>.+?)aborted$)";
    public const string RetryAttemptMsg = @"^(?<client>[^:]+?):(?<target>.+?)(?<message>\d+\s+retr(y|ies) attempt.*)";
    public const string HardwareTimeoutMsg = @"^(?<client>[^:]+?):(?<target>.+?)(?<message>Hardware time out.*)";
    /// <summary>
    /// The lookahead rejects a split where the colon is followed by a backslash, index or
    /// bootstrap.
    /// </summary>
    public const string ClientSaveSetMsg = @"^[\s\*]*saveset (?<client>[^:]+):(?<target>.+?):(?!\\|index|bootstrap)(?<message>.*)";
    public const string GroupSaveSetMsg = @"^[\s\*]*(?<message>(Enterprise Backup|NetWorker) savegroup:.*?saveset (?<target>.+?) on host\s+(?<client>[^ ]+).*)";
    /// <summary>
    /// The lookbehind (?&lt;!index) keeps a target from ending in index just before its colon.
    /// </summary>
    public const string GroupSaveSetMsgAlt = @"^[\s\*]*(Enterprise Backup|NetWorker) savegroup:\s+\([^\)]*\)\s+(?<client>[^ :]+):(?!\\)(?<target>.+?)(?<!index):(?!\\)\s*(?<message>.*)";
    public const string ClientSuppressedOutputMsg = @"^(?<client>[^:]+):(?<target>.+?) (?<message>savegrp: suppressed.*)";
    /// <summary>
    /// Target runs lazily up to the text that reads index or save was never started.
    /// </summary>
    public const string NeverStartedSaveSetMsg = @"^[\s\*]*savegrp:\s*(?<client>.+?):(?!\\)(?<target>.+)(?<message>(index|save) was never started.*)";

    /// <summary>
    /// The units group accepts an optional single character before B, as in KB or B; size may
    /// contain commas and dots, and duration is digits and colons.
    /// </summary>
    public const string OracleSaveSetStatusMsg =
      @"^(?<client>[^:]+?):\s*?(?<message>Oracle Backup: (?<target>.*?)level=(?<level>[^,]+?),\s*(?<size>[0-9,\.]+?)\s+(?<units>[K|M|G|T|P|E]?B) (?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)";
    public const string DiskSaveSetStatusMsg =
      @"^(?<client>[^:]+?):\s*?(?<message>(?<target>DISK\$\S+)\s+level=(?<level>[^,]+?),\s*(?<size>[0-9,\.]+)\s+(?<units>[K|M|G|T|P|E]?B)\s+(?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)";
    public const string ExchangeSaveSetStatusMsg =
      @"^(?<client>[^:]+?):\s*?(?<target>MSEXCH:[^ :]*)(?<message>.*? (MSEXCH:[^ ]*) (?<size>[0-9,\.]+)\s+(?<units>[K|M|G|T|P|E]?B)\s+(?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)";
    public const string ExchangeSaveSetLevelMsg =
      @"^(?<client>[^:]+?):\s*?(?<target>MSEXCH:[^ :]*)(?<message>.*?Legato Backup Level: (?<level>[^\)]+).*)";
    public const string NotesGenericStatusMsg =
      @"^(?<client>[^:]+?):\s*?(?<target>NOTES:.*?)(?<message>nsrnotesv:.*?Files?:\s*(?<filecount>[0-9,\.]+?)\s+Skipped:.*?Size:\s*(?<filesize>[0-9,\.]+)\s*?(?<units>[K|M|G|T|P|E]?B|).*)";
    /// <summary>
    /// Unlike the other status patterns, the elapsed time comes as separate minutes and seconds
    /// groups instead of one colon-separated duration.
    /// </summary>
    public const string NotesBrowserStatusMsg =
      @"^(?<client>[^:]+?):\s*?(?<message>NOTES:.*?(?<target>notes_browselist) size (?<filesize>[0-9,\.]+?)\s+(?<units>[K|M|G|T|P|E]?B),\s+(?<filecount>[0-9,\.]+) file.*?, took\s+(?<minutes>\d+) min\s+(?<seconds>\d+) sec.*)";
    public const string MediSetStatusMsg =
      @"^[\s\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\w\-]+) .*save:.+?(?<message>level=(?<level>[^,]+?),\s*(?<size>[0-9,\.]+)\s+(?<units>[K|M|G|T|P|E]?B)\s+(?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)";
    /// <summary>
    /// Example: "host1:C:\ level=full, 1,234 KB 00:01:02 12 files" gives client host1, target "C:\
    /// " with its trailing space, level full, size 1,234, units KB, duration 00:01:02 and filecount
    /// 12.
    /// </summary>
    public const string SaveSetStatusMsg =
      @"^(?<client>[^:]+?):\s*?(?<target>.+?)(?<message>level=(?<level>[^,]+?),\s*(?<size>[0-9,\.]+)\s+(?<units>[K|M|G|T|P|E]?B)\s+(?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)";
    

    /// <summary>
    /// Not anchored; it finds a stamp such as three word characters, a two-digit day and hh:mm:ss
    /// anywhere in a line.
    /// </summary>
    public static readonly Regex logDate = new Regex(@"\w{3} \d{2} \d{2}:\d{2}:\d{2}");

    public const string WarningMsg = @"<(WARNING|ERROR)>\s*:.*";
    /// <summary>
    /// Matches a line that starts with one space followed by a character that is neither a space
    /// nor an asterisk.
    /// </summary>
    public const string WarningContMsg = @"^ [^ \*].*";
    /// <summary>
    /// Matches any line with a non-empty prefix before a colon, so it also matches lines caught by
    /// the narrower patterns above.
    /// </summary>
    public const string GenericSaveSetMsg = @"^(?<client>[^:]+?):(?<message>.+)";
    public const string SavefsNLMFailed = @"^\s*(?<message>SAVEFS\.NLM (?<client>.+?): failed\.)";
    
    /// <summary>
    /// Case-insensitive, so SAVETIME= also matches; only the digit run is captured.
    /// </summary>
    public static readonly Regex SaveTimeEquals = new Regex("savetime=(?<savetime>[0-9]+)",
      RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// The status group holds one of the five section names between the dashes.
    /// </summary>
    public const string SaveSetsMsg =
      @"--- (?<status>Successful|Unsuccessful|Never Started|Cloned|Previously Completed) Save Sets ---";

    public const string SubstClientMsg =
      @"[^:]+:Probe .+ path (?<target>.+?) by default belongs to client (?<destclient>.+?) and NOT client (?<srcclient>.+)!";

    /// <summary>
    /// Status may carry extra text after succeeded, up to the first colon-space, while the failed
    /// pattern accepts only the bare word.
    /// </summary>
    public const string ClientSucceededMsg = @"^[\s\*]*(?<status>succeeded.*?): (?<client>.+)";
    public const string ClientFailedMsg = @"^[\s\*]*(?<status>failed): (?<client>.+)";

    public const string ClientProbeMsg = @":Probe savefs (?<client>[^:]+?): (?<status>[^\.]+)";
    public const string ClientProbeMsgAlt = @"^\s+savefs (?<client>[^:]+?): (?<status>.+)";   

    /// <summary>
    /// Keys are lower-case, trimmed names; GetLevel looks up and adds entries here, so the table
    /// grows at run time. Several keys share a code, for example full, synth_full, incr_synth_full
    /// and clone all use 0.
    /// </summary>
    public static readonly Dictionary<string, Level> LevelNames = new Dictionary<string, Level>()
    {
      {"manual", new Level {CanonicalName = "Manual", LevelName = "Manual", LevelCode = -2}},
      {"unknown", new Level {CanonicalName = "Unknown", LevelName = "Unknown", LevelCode = -1}},
      {"backup", new Level {CanonicalName = "Other", LevelName = "Unknown", LevelCode = -1}},
      {"full", new Level {CanonicalName = "Full", LevelName = "Full", LevelCode = 0}},
      {"synth_full", new Level {CanonicalName = "Synthetic Full", LevelName = "Synth Full", LevelCode = 0}},
      {"incr_synth_full", new Level {CanonicalName = "Synthetic Full", LevelName = "Incr Synth Full", LevelCode = 0}},
      {"1", new Level {CanonicalName = "Differential", LevelName = "1", LevelCode = 1}},
      {"2", new Level {CanonicalName = "Differential", LevelName = "2", LevelCode = 2}},
      {"3", new Level {CanonicalName = "Differential", LevelName = "3", LevelCode = 3}},
      {"4", new Level {CanonicalName = "Differential", LevelName = "4", LevelCode = 4}},
      {"5", new Level {CanonicalName = "Differential", LevelName = "5", LevelCode = 5}},
      {"6", new Level {CanonicalName = "Differential", LevelName = "6", LevelCode = 6}},
      {"7", new Level {CanonicalName = "Differential", LevelName = "7", LevelCode = 7}},
      {"8", new Level {CanonicalName = "Differential", LevelName = "8", LevelCode = 8}},
      {"9", new Level {CanonicalName = "Differential", LevelName = "9", LevelCode = 9}},
      {"incr", new Level {CanonicalName = "Incremental", LevelName = "Incr", LevelCode = 10}},
      {"skip", new Level {CanonicalName = "Skip", LevelName = "Skip", LevelCode = SkipLevelCode}},
      {"txnlog", new Level {CanonicalName = "Skip", LevelName = "txnlog", LevelCode = SkipLevelCode}},
      {"clone", new Level {CanonicalName = "Duplicate", LevelName = "Clone", LevelCode = 0}},
      {"expire", new Level {CanonicalName = "Expire", LevelName = "Expire", LevelCode = -3}},
      {"restore", new Level {CanonicalName = "Restore", LevelName = "Restore", LevelCode = -4}}
    };

    /// <summary>
    /// Skip and txnlog take this code, one above incr's 10; a const can be used in the table above
    /// even though it is declared later.
    /// </summary>
    public const long SkipLevelCode = 11;
    /// <summary>
    /// The MEDI patterns require the client to be followed by :MEDI: and, where a target is
    /// captured, limit it to word characters and hyphens.
    /// </summary>
    public const string TargetsMediWithNetworkerModule = "^[\\s\\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\\w\\-]+) .*NetWorker Module for MEDITECH$";
    public const string GroupForMediTechParse = "^[\\s\\*]*(?<client>[^:]+?):MEDI.*: Coherency Group \"(?<grpname>.+)\" contains.*";
    public const string ClientForMediTechParse = "^[\\s\\*]*(?<client>[^:]+?):MEDI.*:Start time:(?<time>.+)";
    public const string StatusFailedForMediTechParse = "^[\\s\\*]*(?<client>[^:]+?):MEDI.*: Backup operation failed with errors.  No savetime was sent.";
    public const string StatusSuccessForMediTechParse = "^[\\s\\*]*(?<client>[^:]+?):MEDI.*: Backup operation finished with success.";
    /// <summary>
    /// Hours, minutes and seconds come in separate groups that match the literal hour(s), minute(s)
    /// and second(s) wording.
    /// </summary>
    public const string DurationForMediTechParse = "^[\\s\\*]*(?<client>[^:]+?):MEDI:.*took\\s+(?<hours>\\d+) hour\\(s\\)\\s+(?<minutes>\\d+) minute\\(s\\)\\s+(?<seconds>\\d+) second\\(s\\)";
    public const string ParsingSaveSetIDForMedi = "^[\\s\\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\\w\\-]+) .*Successfully established DDCL session for save-set ID '(?<savesetId>\\d+)'.*";
    public const string TargetsMediWithSaveMsg = "^[\\s\\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\\w\\-]+).*save: .*";
    public const string EndTimeMedi = "^[\\s\\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\\w\\-]+)\\s*completed savetime=(?<endtime>\\d+)";
    public const string ParsingSaveSetID = "^(?<client>[^:]+?):\\s*?(?<target>.+?) .*Successfully established DFA session with adv_file device for save-set ID '(?<savesetId>\\d+)'.*";
    public const string ParsingSaveSetID1 = "^[\\s\\*]*(?<client>[^:]+?):(?<target>.+?)(\\d+):save: Successfully established DDCL session for save-set ID '(?<savesetId>\\d+)'.*";
    /// <summary>
    /// Type tells whether the line gives a restart, start or end time; the time text itself is
    /// captured unparsed.
    /// </summary>
    public const string StartEndTime = "^[\\s\\*]*(?<type>restart|start|end) time:(?<time>.+)";
    /// <summary>
    /// Alternation order matters: completed(?!/) declines when a slash follows, so a line reading
    /// completed/aborted falls through to the third alternative instead of stopping at completed.
    /// </summary>
    public const string GroupCompletedMsg = @"(?<message>.*(Enterprise Backup|NetWorker) savegroup( failure)?: \((?<event>[^)]+)\) (Group )?(?<grpname>.+?)(?<status>completed(?!/)|aborted|completed/aborted).*)";
    public const string GroupCompletedAltMsg = @"^(?<message>(?<grpname>.*) (?<status>completed|aborted), Total \d+ client.*)";
    public const string AbortingGroupMsg = @"^[\s\*]*(Enterprise Backup|NetWorker) savegroup: \((?<event>[^)]+)\)\s*(?<grpname>.+?) is being (?<status>aborted)";
    public const string GroupStartedMsg = @"^[\s\*]*(?<message>(Enterprise Backup|NetWorker) savegroup: \((?<event>[^)]+)\) (?<status>starting) (?<grpname>.+?)\(with\s+\d+\s+client.*)";
    public const string GroupRunningMsg = @"^[\s\*]*(?<message>(Enterprise Backup|NetWorker) savegroup: \((?<event>[^)]+)\)\s*(?<grpname>.+?) running on (?<target>.+))";
    public const string NetworkerMediaMsg = @"^[\s\*]*Networker (deleted )?media( request)?:";
    public const string NetworkerMediaContMsg = @"^ , at file \d+ record \d+";    
    public const string NetworkerSaveGroupMsg = @"^[\s\*]*(Enterprise Backup|NetWorker) savegroup:";
    public const string NetworkerWriteCompletionMsg = @"^[\s\*]*NetWorker write completion:";
    public const string NetworkerIndexMsg = @"^[\s\*]*Networker index:";
    public const string SaveGrpSuppressOutputMsg = @"^[ \*]*savegrp\s*: suppressed";


    /// <summary> returns well known level name or unknown level instance if not found </summary>
    public static Level GetLevel(string levelName)
    {
      Level level = null;
      // Null, empty or whitespace-only names return the shared unknown entry and never add to the
      // table.
      if (string.IsNullOrWhiteSpace(levelName)) { level = LevelNames["unknown"]; }
      else
      {
        // Example: " FULL " becomes "full" and returns the Full entry.
        string lowerLevelName = levelName.Trim().ToLowerInvariant();
        if (!LevelNames.TryGetValue(lowerLevelName, out level))
        {
          // An unknown name keeps its original untrimmed spelling as LevelName, with code -1.
          level = new Level {CanonicalName = "Unknown", LevelName = levelName, LevelCode = -1};
          // Storing the new entry means later calls with the same name return this same instance.
          LevelNames.Add(lowerLevelName, level);
        }
      }

      return level;
    }
  }

  #region QuotedStringBuilder

  // This class build a quoted string from one or more lines
  public class QuotedStringBuilder
  {
    /// <summary>
    /// Holds the quoted text gathered so far; Clear empties it before a new string is started.
    /// </summary>
    private System.Text.StringBuilder _text;

    public QuotedStringBuilder()
    {
      _text = new System.Text.StringBuilder(string.Empty);
    }

    public void Clear()
    {
      _text.Clear();
    }

    // Appends a line to the internal buffer
    // Returns any text remaining after a closing quote in the line passed
    public string Append(string line)
    {
      // Stays null unless a closing quote is found on this line, so a null result means the quoted
      // text continues on the next line.
      string remainingText = null;
      // Start of the next run of characters not yet copied into the buffer.
      int xferFromIndex = 0;
      for (int i = 0; i < line.Length; ++i)
      {
        switch (line[i])
        {
          // An unescaped quote ends the string: text before it is copied and the rest of the line
          // is returned.
          case '\"':
            _text.Append(line.Substring(xferFromIndex, i - xferFromIndex));
            remainingText = i + 1 < line.Length ? line.Substring(i + 1) : string.Empty;
            // Setting i to the line length ends the loop and prevents the final copy below.
            xferFromIndex = i = line.Length;
            break;
          // A backslash is dropped and the character after it is kept literally, because the
          // loop's ++i steps over that character while xferFromIndex still points at it.
          case '\\':
            _text.Append(line.Substring(xferFromIndex, i - xferFromIndex));
            // Example: for ab\"c" rest the escaped quote at index 3 is skipped, the buffer gets
            // ab"c and " rest" is returned.
            xferFromIndex = i = i + 1;
            // A backslash at the very end of the line becomes a line break in the buffer.
            if (xferFromIndex >= line.Length) _text.AppendLine(string.Empty);
            break;
        }
      }

      // With no closing quote, the rest of the line is kept along with a newline; an empty line
      // adds nothing.
      if (xferFromIndex < line.Length)
        _text.AppendLine(line.Substring(xferFromIndex));

      return remainingText;
    }

    /// <summary>
    /// Returns the accumulated text without the quotes and without clearing it.
    /// </summary>
    public override string ToString()
    {
      return _text.ToString();
    }
  }

  #endregion
}
