/*
 * Maps activity records read from the API with Newtonsoft.Json, plus a small policy tree whose
 * encryption flag is derived from it. ActivityDto is the root; its JsonProperty names bind nested
 * objects for context, runtime counters, policy, tenant user, result with error and warnings, and
 * resource. Timestamps and byte counts are kept as raw strings, and the typed properties beside
 * them run the Utility conversion again on every read, so editing the string changes the typed
 * value. The ToString overrides build a multi-line dump by calling each child's ToString and
 * writing "null" where a child is missing.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;
using AcronisCyberProtect.Common;
using Newtonsoft.Json;

#endregion

namespace AcronisCyberProtect.Api.Dto
{
    #region Errorcontext
    public class ErrorContext
    {
        [JsonProperty("_src")] public ErrorContextSrc Source { get; set; }

        [JsonProperty("cause_str")] public string ErrorMessage { get; set; }


        /// <summary>
        /// Writes a Context header, then Source's own text or the literal null, then the message. A
        /// missing message leaves "Message:," because interpolation renders null as empty.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"Context:{Environment.NewLine}");
            builder.Append((Source != null ? Source.ToString() : "null") + "," + Environment.NewLine);
            builder.Append($"Message:{this.ErrorMessage},{Environment.NewLine}");
            return builder.ToString();
        }
    }
    #endregion

    #region ActivityResultError
    /// <summary>
    /// Holds the error context under the result's "error" key. Its ToString prints an "error:"
    /// header, then the context text, or "null" when the context key was absent or null.
    /// </summary>
    public class ActivityResultError
    {
        [JsonProperty("context")] public ErrorContext Context { get; set; }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"error:{Environment.NewLine}");
            if (this.Context != null)
                builder.Append(this.Context.ToString() + "," + Environment.NewLine);
            else
                builder.Append($"null,{Environment.NewLine}");
            return builder.ToString();
        }
    }
    #endregion

    #region ActivityResult
    public class ActivityResult
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// Null when the result carries no "error" object; ToString then writes "null" in its
        /// place.
        /// </summary>
        [JsonProperty("error")]
        public ActivityResultError Error { get; set; }

        [JsonProperty("warnings")]
        public List<ActivityResultWarning> Warnings { get; set; }

        /// <summary>
        /// The warnings header is written even when Warnings is null or empty, and then nothing
        /// follows it. Each list entry prints through its own ToString, and a null entry prints as
        /// "null". For example, a list of two warnings with one null gives two comma-terminated
        /// lines.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"Result:{Environment.NewLine}");
            builder.Append($"code:{this.Code},{Environment.NewLine}");
            if (this.Error != null)
                builder.Append(this.Error.ToString() + "," + Environment.NewLine);
            else
                builder.Append($"null,{Environment.NewLine}");
            builder.Append($"warnings:{Environment.NewLine}");

            if (this.Warnings != null && this.Warnings.Count > 0)
            {
                foreach (var item in this.Warnings)
                {
                    if (item != null)
                        builder.Append(item.ToString() + "," + Environment.NewLine);
                    else
                        builder.Append($"null,{Environment.NewLine}");
                }
            }
            return builder.ToString();
        }
    }
    #endregion

    #region ActivityResource
    public class ActivityResource
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }


        /// <summary>
        /// Emits id, type and name as "label:value," lines under a header; a null value leaves
        /// nothing after the colon.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"Result:{Environment.NewLine}");
            builder.Append($"id:{this.Id},{Environment.NewLine}");
            builder.Append($"type:{this.Type},{Environment.NewLine}");
            builder.Append($"name:{this.Name},{Environment.NewLine}");
            return builder.ToString();
        }
    }
    #endregion

    #region UserInfo
    /// <summary>
    /// Bound from the activity's "tenant" key through ActivityDto.UserInfo. Its ToString ends with
    /// an extra blank line after the locator.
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
            var builder = new StringBuilder();
            builder.Append($"User:{Environment.NewLine}");
            builder.Append($"id:{this.Id},{Environment.NewLine}");
            builder.Append($"name:{this.Name},{Environment.NewLine}");
            builder.Append($"locator:{this.Locator},{Environment.NewLine}");
            builder.Append($"{Environment.NewLine}");
            return builder.ToString();
        }
    }
    #endregion

    #region ActivityPolicy
    /// <summary>
    /// The JSON "type" key fills PolicyType. ToString prints name before type, which differs from
    /// the order the properties are declared.
    /// </summary>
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
            var builder = new StringBuilder();
            builder.Append($"Policy:{Environment.NewLine}");
            builder.Append($"id:{this.Id},{Environment.NewLine}");
            builder.Append($"name:{this.Name},{Environment.NewLine}");
            builder.Append($"type:{this.PolicyType},{Environment.NewLine}");
            builder.Append($"{Environment.NewLine}");
            return builder.ToString();
        }
    }
    #endregion

    #region ActivityRuntime
    /// <summary>
    /// The byte counters arrive as strings. BytesProcessed and BytesSaved pass that string and 0 to
    /// Utility.StringToLong on each read, so nothing is cached and later edits to the string
    /// properties show up at once.
    /// </summary>
    public class ActivityContextRuntime
    {
        [JsonProperty("bytesProcessed")]
        public string BytesProcessedString { get; set; }

        public long? BytesProcessed => Utility.StringToLong(this.BytesProcessedString, 0);

        [JsonProperty("bytesSaved")]
        public string BytesSavedString { get; set; }

        public long? BytesSaved => Utility.StringToLong(this.BytesSavedString, 0);

        [JsonProperty("SourceStamp")]
        public string SourceStamp { get; set; }


        /// <summary>
        /// Each counter line shows the raw string and the converted value side by side, as
        /// bytesProcessed:raw:converted, so the two can be compared; a null long? renders as empty.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"Runtime:{Environment.NewLine}");
            builder.Append(string.Format("bytesProcessed:{0}:{1},{2}", this.BytesProcessedString, this.BytesProcessed, Environment.NewLine));
            builder.Append(string.Format("bytesSaved:{0}:{1},{2}", this.BytesSavedString, this.BytesSaved, Environment.NewLine));
            builder.Append($"SourceStamp:{this.SourceStamp},{Environment.NewLine}");
            builder.Append($"{Environment.NewLine}");
            return builder.ToString();
        }
    }
    #endregion

    #region ActivityContext
    /// <summary>
    /// Keys here mix PascalCase, camelCase and an underscored "_runtime". Each JsonProperty keeps
    /// an exact spelling, though Newtonsoft also falls back to a case-insensitive match.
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
        [JsonProperty("UserName")]
        public string UserName { get; set; }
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
        [JsonProperty("Persistent")]
        public ActivityContextPersistent Persistent { get; set; }
        /// <summary>
        /// This list is separate from Persistent.Sources. Both hold ActivityContextSource items,
        /// and either is null when its key is absent.
        /// </summary>
        [JsonProperty("Sources")]
        public List<ActivityContextSource> Sources { get; set; }
        /// <summary>
        /// Nullable, so a missing or null BackupType stays null rather than 0.
        /// ActivityContextSource.BackupType, by contrast, is a string.
        /// </summary>
        [JsonProperty("BackupType")]
        public int? BackupType { get; set; }
        /// <summary>
        /// Plain bool, so a missing key leaves it false. A JSON null here cannot be converted to
        /// bool and makes Newtonsoft throw.
        /// </summary>
        [JsonProperty("IsProcessRoot")]
        public bool IsProcessRoot { get; set; }
        [JsonProperty("HasChildren")]
        public bool HasChildren { get; set; }


        /// <summary>
        /// Writes the identifier fields, then runMode, then the runtime block through its own
        /// ToString or "null", then title. Comments, Persistent, the Sources contents, BackupType
        /// and the two flags do not appear in the text.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"Context:{Environment.NewLine}");
            builder.Append($"BackupPlanName:{this.BackupPlanName},{Environment.NewLine}");
            builder.Append($"CommandID:{this.CommandID},{Environment.NewLine}");
            builder.Append($"CurrentBackupFrame:{this.CurrentBackupFrame},{Environment.NewLine}");
            builder.Append($"MachineName:{this.MachineName},{Environment.NewLine}");
            builder.Append($"ProtectionPlanID:{this.ProtectionPlanID},{Environment.NewLine}");
            builder.Append($"UserName:{this.UserName},{Environment.NewLine}");
            builder.Append($"Sources:{Environment.NewLine}");
            builder.Append($"parentUUID:{this.ParentUUID},{Environment.NewLine}");
            builder.Append($"runMode:{this.RunMode},{Environment.NewLine}");
            if (this.RunTime != null)
                builder.Append(this.RunTime.ToString() + "," + Environment.NewLine);
            else
                builder.Append($"null,{Environment.NewLine}");
            builder.Append($"title:{this.Title},{Environment.NewLine}");
            builder.Append($"{Environment.NewLine}");
            return builder.ToString();
        }
    }
    #endregion

    #region ActivityPersistent
    /// <summary>
    /// Holds only the "Sources" list nested under "Persistent". It has no ToString override, so
    /// printing it gives the type name.
    /// </summary>
    public class ActivityContextPersistent
    {
        [JsonProperty("Sources")]
        public List<ActivityContextSource> Sources { get; set; }
    }
    #endregion

    #region ActivityContextSource
    /// <summary>
    /// Describes one source item, with ItemKey carrying ItemType and LocalID. It has no ToString
    /// override.
    /// </summary>
    public class ActivityContextSource
    {
        [JsonProperty("BackupType")]
        public string BackupType { get; set; }

        [JsonProperty("ItemKey")]
        public ActivityContextSourceItemKey ItemKey { get; set; }

        [JsonProperty("ItemPath")]
        public string ItemPath { get; set; }

    }
    #endregion

    #region ActivityContextSourceItemKey
    public class ActivityContextSourceItemKey
    {
        [JsonProperty("ItemType")]
        public string ItemType { get; set; }

        [JsonProperty("LocalID")]
        public string LocalID { get; set; }
    }
    #endregion

    #region ActivityDto
    /// <summary>
    /// Root record of one activity. Dates are stored as the raw JSON strings, and the typed
    /// DateTime? views are computed on demand.
    /// </summary>
    public class ActivityDto
    {
        [JsonProperty("uuid")]
        public string UUID { get; set; }

        [JsonProperty("type")]
        public string ActivityType { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// The enqueued time has no typed property of its own. StartedAt reads it only as a
        /// fallback.
        /// </summary>
        [JsonProperty("enqueuedAt")]
        public string EnqueuedAtAtString { get; set; }

        [JsonProperty("startedAt")]
        public string StartedAtString { get; set; }
        /// <summary>
        /// Checks IsNullOrEmpty rather than IsNullOrWhiteSpace. For example, startedAt "" with
        /// enqueuedAt set yields the enqueued time, while startedAt " " is passed to the converter
        /// as it is.
        /// </summary>
        public DateTime? StartedAt
        {
            get
            {
                //when new job is created there is no startedAt so we use enqueued time
                if (string.IsNullOrEmpty(this.StartedAtString))
                    return Utility.StringToDateTime(this.EnqueuedAtAtString);

                return Utility.StringToDateTime(this.StartedAtString);                     
            }
        }

        [JsonProperty("completedAt")]
        public string CompletedAtString { get; set; }
        /// <summary>
        /// Converted again on every read from CompletedAtString, with no fallback to another field.
        /// </summary>
        public DateTime? CompletedAt => Utility.StringToDateTime(this.CompletedAtString);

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

        [JsonProperty("resource")]
        public ActivityResource Resource { get; set; }
        
        /// <summary>
        /// Non-nullable long, so when "taskid" is missing the value stays 0.
        /// </summary>
        [JsonProperty("taskid")]
        public long TaskId { get; set; }
        /// <summary>
        /// Has no JsonProperty, so Newtonsoft binds it only from a key named PolicyInformation,
        /// matched case-insensitively. It is never filled from "policy", which goes to Policy.
        /// </summary>
        public PolicyDto PolicyInformation { get; set; }

        /// <summary>
        /// Wraps the dump in square brackets. IdString is written under both the Id and idString
        /// labels. startedAt and completedAt show the raw strings, so an empty startedAt prints
        /// empty even when StartedAt falls back. State, Policy, Resource and TaskId are not
        /// written.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"Activity:{Environment.NewLine}[{Environment.NewLine}");
            builder.Append($"uuid:{this.UUID},{Environment.NewLine}");
            builder.Append($"type:{this.ActivityType},{Environment.NewLine}");
            builder.Append($"Id:{this.IdString},{Environment.NewLine}");
            if (this.Context != null)
                builder.Append(this.Context.ToString() + "," + Environment.NewLine);
            else
                builder.Append($"null,{Environment.NewLine}");
            builder.Append($"idString:{this.IdString},{Environment.NewLine}");
            builder.Append($"startedAt:{this.StartedAtString},{Environment.NewLine}");
            builder.Append($"completedAt:{this.CompletedAtString},{Environment.NewLine}");
            if (this.UserInfo != null)
                builder.Append(this.UserInfo.ToString() + "," + Environment.NewLine);
            else
                builder.Append($"null,{Environment.NewLine}");
            if (this.Result != null)
                builder.Append(this.Result.ToString() + "," + Environment.NewLine);
            else
                builder.Append($"null,{Environment.NewLine}");

            builder.Append($"]{Environment.NewLine}");
            return builder.ToString();
        }

    }
    #endregion

    #region PagingDto
    /// <summary>
    /// Internal shape for the "cursors" object of a paged response; After carries the string from
    /// the "after" key.
    /// </summary>
    internal class PagingDto
    {
        [JsonProperty("cursors")]
        public Cursors Cursor { get; set; }
    }
    #endregion

    #region Cursors
    internal class Cursors
    {
        [JsonProperty("after")]
        public string After { get; set; }
    }
    #endregion

    #region Policy
    /// <summary>
    /// The policy classes have no JsonProperty attributes, so their lowercase property names serve
    /// as the JSON keys. A route is a list of stages, and each stage is a list of rules.
    /// </summary>
    public class Data
    {
        public Route route { get; set; }
        public string name { get; set; }
        public Options options { get; set; }
    }

    /// <summary>
    /// value is an int paired with a type string; a missing value stays 0.
    /// </summary>
    public class DeleteOlderThan
    {
        public int value { get; set; }
        public string type { get; set; }
    }

    public class Route
    {
        public List<Stage> stages { get; set; }
    }

    public class Stage
    {
        public List<Rule> rules { get; set; }
    }

    public class Rule
    {
        public DeleteOlderThan deleteOlderThan { get; set; }
        /// <summary>
        /// Kept as a string, with no numeric conversion.
        /// </summary>
        public string backupSetIndex { get; set; }
    }

    public class PolicyDto
    {
        public Data data { get; set; }
        /// <summary>
        /// Walks data, options, backupOptions and archiveProtection in that order and returns false
        /// at the first null link. Only when all four exist does it return usePassword. For
        /// example, archiveProtection present with usePassword false gives false, and algorithm is
        /// never consulted.
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                if (this.data == null)
                    return false;

                if (this.data.options == null)
                    return false;

                if (this.data.options.backupOptions == null)
                    return false;

                if (this.data.options.backupOptions.archiveProtection == null)
                    return false;

                return this.data.options.backupOptions.archiveProtection.usePassword;
            }
        }
    }

    /// <summary>
    /// usePassword stays false when its key is missing, and IsEncrypted then reports the policy as
    /// not encrypted.
    /// </summary>
    public class ArchiveProtection
    {
        public bool usePassword { get; set; }
        public string algorithm { get; set; }
    }

    public class BackupOptions
    {
        public ArchiveProtection archiveProtection { get; set; }
    }

    public class Options
    {
        public BackupOptions backupOptions { get; set; }
    }

    #endregion
}
