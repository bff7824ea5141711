/*
 * Models one activity record read with Json.NET, together with its nested context, runtime,
 * policy, tenant and result, and turns each into a multi-line text dump. JsonProperty attributes
 * tie each JSON key to a property. Timestamps and byte counts are stored as the raw strings
 * received, and computed read-only properties parse them through Utility on every read. Each
 * ToString builds its text with a StringBuilder and calls the ToString of its nested objects,
 * writing "null" for any that are absent, so ActivityDto.ToString returns the whole tree as one
 * string.
 */
using System;
using System.Text;
using Datto.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.Dto
{
    /// <summary>
    /// Code and text pair found under the "_src" key of a warning context.
    /// </summary>
    public class WarningContextSrc
    {
        [JsonProperty("code")]
        public long Code { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        /// <summary>
        /// Every line ends in a comma and a newline so the block can sit inside the parent's dump;
        /// a null Text concatenates as an empty value.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("_src:" + Environment.NewLine);
            sb.Append($"Code:{Code},{Environment.NewLine}");
            sb.Append("Text:" + Text + "," + Environment.NewLine);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Warning details, where "cause_str" holds the message text.
    /// </summary>
    public class WarningContext
    {
        [JsonProperty("_src")]
        public WarningContextSrc Source { get; set; }

        [JsonProperty("cause_str")]
        public string WarningMessage { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // A missing Source still produces a line, reading "source:null,".
            sb.Append("source:" + (Source == null ? "null" : Source.ToString())
                + "," + Environment.NewLine);
            sb.Append("Message:" + WarningMessage + "," + Environment.NewLine);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Wraps one entry of the "warnings" array, whose data sits under "context".
    /// </summary>
    public class ActivityResultWarning
    {
        [JsonProperty("context")]
        public WarningContext Context { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("context:" + (Context == null ? "null" : Context.ToString())
                + "," + Environment.NewLine);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Same shape as WarningContextSrc but kept as a separate type for the error branch.
    /// </summary>
    public class ErrorContextSrc
    {
        [JsonProperty("code")]
        public long Code { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("_src:" + Environment.NewLine);
            sb.Append($"Code:{Code},{Environment.NewLine}");
            sb.Append("Text:" + Text + "," + Environment.NewLine);
            return sb.ToString();
        }
    }

    public class ErrorContext
    {
        [JsonProperty("_src")]
        public ErrorContextSrc Source { get; set; }

        [JsonProperty("cause_str")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Unlike WarningContext, the "Context:" header is a line of its own and the Source block
        /// follows it without a label.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Context:" + Environment.NewLine);
            sb.Append((Source == null ? "null" : Source.ToString()) + "," + Environment.NewLine);
            sb.Append("Message:" + ErrorMessage + "," + Environment.NewLine);
            return sb.ToString();
        }
    }

    public class ActivityResultError
    {
        [JsonProperty("context")]
        public ErrorContext Context { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("error:" + Environment.NewLine);
            sb.Append((Context == null ? "null" : Context.ToString())
                + "," + Environment.NewLine);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Outcome of an activity: a string code, an optional error and an optional warnings list.
    /// </summary>
    public class ActivityResult
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("error")]
        public ActivityResultError Error { get; set; }

        [JsonProperty("warnings")]
        public List<ActivityResultWarning> Warnings { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Result:" + Environment.NewLine);
            sb.Append("code:" + Code + "," + Environment.NewLine);
            sb.Append((Error == null ? "null" : Error.ToString()) + "," + Environment.NewLine);
            sb.Append("warnings:" + Environment.NewLine);
            // For a null or empty list only the "warnings:" header is written; a null entry in the
            // list prints as "null".
            if (Warnings != null && Warnings.Count > 0)
            {
                foreach (ActivityResultWarning warning in Warnings)
                {
                    sb.Append((warning == null ? "null" : warning.ToString()) + "," + Environment.NewLine);
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Filled from the activity's "tenant" key.
    /// </summary>
    public class ActivityUser
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("locator")]
        public string Locator { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("User:" + Environment.NewLine);
            sb.Append("id:" + Id + "," + Environment.NewLine);
            sb.Append("name:" + Name + "," + Environment.NewLine);
            sb.Append("locator:" + Locator + "," + Environment.NewLine);
            // The extra newline leaves a blank line after the block in the dump.
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }
    }

    public class ActivityPolicy
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string PolicyType { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Policy:" + Environment.NewLine);
            sb.Append("id:" + Id + "," + Environment.NewLine);
            sb.Append("name:" + Name + "," + Environment.NewLine);
            sb.Append("type:" + PolicyType + "," + Environment.NewLine);
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Runtime counters that arrive as strings rather than JSON numbers.
    /// </summary>
    public class ActivityContextRuntime
    {
        [JsonProperty("bytesProcessed")]
        public string BytesProcessedString { get; set; }
        /// <summary>
        /// Parsed again on every read and never cached, with 0 passed as the second argument to
        /// Utility.StringToLong.
        /// </summary>
        public long? BytesProcessed
        { get { return Utility.StringToLong(BytesProcessedString, 0); } }

        [JsonProperty("bytesSaved")]
        public string BytesSavedString { get; set; }
        public long? BytesSaved
        { get { return Utility.StringToLong(BytesSavedString, 0); } }

        [JsonProperty("SourceStamp")]
        public string SourceStamp { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Runtime:" + Environment.NewLine);
            // Prints the raw string and the parsed value side by side, so "1024" shows as
            // "bytesProcessed:1024:" followed by the parsed result.
            sb.Append($"bytesProcessed:{BytesProcessedString}:{BytesProcessed},{Environment.NewLine}");
            sb.Append($"bytesSaved:{BytesSavedString}:{BytesSaved},{Environment.NewLine}");
            sb.Append("SourceStamp:" + SourceStamp + "," + Environment.NewLine);
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Context block of an activity; its JSON keys mix PascalCase and camelCase, and each attribute
    /// gives the exact key.
    /// </summary>
    public class ActivityContext
    {
        [JsonProperty("BackupPlanName")]
        public string BackupPlanName { get; set; }

        [JsonProperty("CommandID")]
        public string CommandID { get; set; }

        [JsonProperty("CurrentBackupFrame")]
        public string CurrentBackupFrame { get; set; }

        [JsonProperty("MachineName")]
        public string MachineName { get; set; }
        [JsonProperty("ProtectionPlanID")]
        public string ProtectionPlanID { get; set; }

        [JsonProperty("ApiKeyName")]
        public string ApiKeyName { get; set; }

        [JsonProperty("parentUUID")]
        public string ParentUUID { get; set; }

        [JsonProperty("runMode")]
        public string RunMode { get; set; }

        [JsonProperty("_runtime")]
        public ActivityContextRuntime RunTime { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("Comments")]
        public string Comments { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Context:" + Environment.NewLine);
            sb.Append("BackupPlanName:" + BackupPlanName + "," + Environment.NewLine);
            sb.Append("CommandID:" + CommandID + "," + Environment.NewLine);
            sb.Append("CurrentBackupFrame:" + CurrentBackupFrame + "," + Environment.NewLine);
            sb.Append("MachineName:" + MachineName + "," + Environment.NewLine);
            sb.Append("ProtectionPlanID:" + ProtectionPlanID + "," + Environment.NewLine);
            sb.Append("ApiKeyName:" + ApiKeyName + "," + Environment.NewLine);
            sb.Append("Sources:" + Environment.NewLine);
            sb.Append("parentUUID:" + ParentUUID + "," + Environment.NewLine);
            sb.Append("runMode:" + RunMode + "," + Environment.NewLine);
            sb.Append((RunTime == null ? "null" : RunTime.ToString()) + "," + Environment.NewLine);
            sb.Append("title:" + Title + "," + Environment.NewLine);
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Root object of each entry in an activity page's "items" list.
    /// </summary>
    public class ActivityDto
    {
        [JsonProperty("uuid")]
        public string UUID { get; set; }

        [JsonProperty("type")]
        public string ActivityType { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("enqueuedAt")]
        public string EnqueuedAtAtString { get; set; }

        [JsonProperty("startedAt")]
        public string StartedAtString { get; set; }
        /// <summary>
        /// Falls back to the enqueued time when startedAt is null or empty: with startedAt missing
        /// and enqueuedAt set, the enqueued string is the one parsed; both paths parse on every
        /// read.
        /// </summary>
        public DateTime? StartedAt
        {
            get
            {
                if (string.IsNullOrEmpty(StartedAtString))
                    return Utility.StringToDateTime(EnqueuedAtAtString);
                return Utility.StringToDateTime(StartedAtString);
            }
        }

        [JsonProperty("completedAt")]
        public string CompletedAtString { get; set; }
        /// <summary>
        /// Unlike StartedAt there is no fallback, so only completedAt is parsed.
        /// </summary>
        public DateTime? CompletedAt
        {
            get
            {
                return Utility.StringToDateTime(CompletedAtString);
            }
        }

        [JsonProperty("idString")]
        public string IdString { get; set; }

        [JsonProperty("context")]
        public ActivityContext Context { get; set; }

        [JsonProperty("policy")]
        public ActivityPolicy Policy { get; set; }

        [JsonProperty("tenant")]
        public ActivityUser UserInfo { get; set; }

        [JsonProperty("result")]
        public ActivityResult Result { get; set; }

        /// <summary>
        /// The dump shows the raw start and completion strings rather than the parsed properties,
        /// so building it never calls Utility's date parsing.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Brackets on their own lines enclose the whole activity in the dump.
            sb.Append($"Activity:{Environment.NewLine}[{Environment.NewLine}");
            sb.Append("uuid:" + UUID + "," + Environment.NewLine);
            sb.Append("type:" + ActivityType + "," + Environment.NewLine);
            sb.Append("Id:" + IdString + "," + Environment.NewLine);
            sb.Append((Context == null ? "null" : Context.ToString()) + "," + Environment.NewLine);           
            sb.Append("idString:" + IdString + "," + Environment.NewLine);
            sb.Append("startedAt:" + StartedAtString + "," + Environment.NewLine);
            sb.Append("completedAt:" + CompletedAtString + "," + Environment.NewLine);
            sb.Append((UserInfo == null ? "null" : UserInfo.ToString()) + "," + Environment.NewLine);
            sb.Append((Result == null ? "nul" : Result.ToString()) + "," + Environment.NewLine);
            sb.Append($"]{Environment.NewLine}");
            return sb.ToString();
        }
    }
}
