/*
 * Json.NET models for one activity record and its nested parts: the execution context with its
 * sources and runtime byte counts, the policy, the tenant user, and a result with an error and
 * warnings, plus a paging cursor. Several numeric and date fields arrive as strings and are kept
 * in *String properties, and read-only properties derive long or DateTime values from them through
 * Helper.Utility on each read. ActivityContext accepts archiveName as either one string or an
 * array and keeps it as a private string array. Most classes' ToString writes labelled,
 * comma-terminated lines and calls the children's ToString, so ActivityDto.ToString dumps the
 * whole tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AcronisCyberCloud.Api.Dto
{
    #region sub classes context
    /// <summary>
    /// Resource reference with id, type and name; its ToString ends with an empty line so
    /// consecutive blocks stay visually separate.
    /// </summary>
    public class ActivityResource
    {
        /// <summary>
        /// id
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// type
        /// </summary>
        [JsonProperty("type")]
        public string ResourceType { get; set; }

        /// <summary>
        /// name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Resource:" + Environment.NewLine);
            stringBuilder.Append("id:" + Id + "," + Environment.NewLine);
            stringBuilder.Append("type:" + ResourceType + "," + Environment.NewLine);
            stringBuilder.Append("name:" + Name + "," + Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            return stringBuilder.ToString();
        }
    }  

    /// <summary>
    /// The JSON names here are PascalCase (ItemType, LocalID), unlike the camelCase names used by
    /// most other classes in this file, so the attributes must match the payload exactly.
    /// </summary>
    public class ActivityContextItemKey
    {
        /// <summary>
        /// Type of source item
        /// </summary>
        [JsonProperty("ItemType")]
        public string ItemType { get; set; }

        [JsonProperty("LocalID")]
        public string LocalID { get; set; }
  
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("ItemKey:" + Environment.NewLine);
            stringBuilder.Append("ItemType:" + ItemType + "," + Environment.NewLine);
            stringBuilder.Append("LocalID:" + LocalID + "," + Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// One backup source; ToString embeds the key's own block or the literal null when ItemKey is
    /// missing.
    /// </summary>
    public class ActivityContextSource
    {
        /// <summary>
        /// BackupType of source- form
        /// </summary>
        [JsonProperty("BackupType")]
        public string BackupType { get; set; }

        /// <summary>
        /// Key of source
        /// </summary>
        [JsonProperty("ItemKey")]
        public ActivityContextItemKey ItemKey { get; set; }

        /// <summary>
        /// Source item path
        /// </summary>
        [JsonProperty("ItemPath")]
        public string ItemPath { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Source:" + Environment.NewLine);
            stringBuilder.Append("BackupType:" + BackupType + "," + Environment.NewLine);
            stringBuilder.Append((ItemKey == null ? "null" : ItemKey.ToString()) + "," + Environment.NewLine);
            stringBuilder.Append("ItemPath:" + ItemPath + "," + Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            return stringBuilder.ToString();
        }

    }

    /// <summary>
    /// A null Sources list prints only the header and a blank line; listed entries are not
    /// null-checked here, so every entry must be non-null for ToString to succeed.
    /// </summary>
    public class ActivityContextPersistent
    {
        /// <summary>
        /// sources
        /// </summary>
        [JsonProperty("Sources")]
        public List<ActivityContextSource> Sources { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Sources:" + Environment.NewLine);
            if (Sources != null)
            {
                foreach (ActivityContextSource source in Sources)
                {
                    stringBuilder.Append(source.ToString() + "," + Environment.NewLine);
                }
            }
            stringBuilder.Append(Environment.NewLine);
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Runtime counters kept as the raw strings from the _runtime object; the long? companions are
    /// computed from those strings on every read, so they always follow the current string value.
    /// </summary>
    public class ActivityContextRuntime
    {
        /// <summary>
        /// Bytes processed in string
        /// </summary>
        [JsonProperty("bytesProcessed")]
        public string BytesProcessedString { get; set; }

        /// <summary>
        /// Bytes processed
        /// </summary>
        public long? BytesProcessed => Helper.Utility.StringToLong(BytesProcessedString,0);

        /// <summary>
        /// Bytes saved in string
        /// </summary>
        [JsonProperty("bytesSaved")]
        public string BytesSavedString { get; set; }

        /// <summary>
        /// Bytes saved
        /// </summary>
        public long? BytesSaved => Helper.Utility.StringToLong(BytesSavedString,0);

        [JsonProperty("SourceStamp")]
        public string SourceStamp { get; set; }


        /// <summary>
        /// Both counters are printed twice, as the raw string and as the computed value, so a
        /// string that converts unexpectedly is visible next to its result.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Runtime:" + Environment.NewLine);
            stringBuilder.Append($"bytesProcessed:{BytesProcessedString}:{BytesProcessed},{Environment.NewLine}");
            stringBuilder.Append($"bytesSaved:{BytesSavedString}:{BytesSaved}," + Environment.NewLine);
            stringBuilder.Append("SourceStamp:" + SourceStamp + "," + Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Execution context of an activity; everything is a plain JSON mapping except archiveName,
    /// which is routed through a private array so both JSON shapes end up in one form.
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

        [JsonProperty("Sources")]
        public List<ActivityContextSource> Sources { get; set; }

        [JsonProperty("parentUUID")]
        public string ParentUUID { get; set; }

        [JsonProperty("runMode")]
        public string RunMode { get; set; }

        /// <summary>
        ///  internal data
        ///  Contains fields like "bytesProcessed":"358400","bytesSaved":"0"  
        /// </summary>
        [JsonProperty("_runtime")]
        public ActivityContextRuntime RunTime { get; set; }

        /// <summary>
        /// Title :.Per disk and per-volume backup
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// activity type like : backup
        /// </summary>
        [JsonProperty("activityType")]
        public string ActivityType { get; set; }

        /// <summary>
        /// archive display name
        /// </summary>
        [JsonProperty("archiveDisplayName")]
        public string ArchiveDisplayName { get; set; }

        /// <summary>
        /// archive name like C: disk label
        /// </summary>
        [JsonProperty("archiveName")]
        public Newtonsoft.Json.Linq.JToken ArchiveName
        {
            // Reading rebuilds a token from _archiveNames rather than returning what was received,
            // so the serialised shape depends only on how many names are held.
            get => GetArchiveNameToken();
            // Deserialisation assigns through here, replacing the whole array each time the
            // property is set.
            set => SetArchiveNamesFromToken(value);
        }

        /// <summary>
        /// Returns the backing array itself, so element changes made by a caller are seen by every
        /// other reader.
        /// </summary>
        [JsonIgnore]
        public string[] ArchiveNames => _archiveNames;

        // Convenience: "A, B, C"
        [JsonIgnore]
        public string ArchiveNamesStr
            => ArchiveNames == null ? null : string.Join(", ", ArchiveNames);

        // Convenience: the first archive name only
        [JsonIgnore]
        public string FirstArchiveName => _archiveNames.Length > 0 ? _archiveNames[0] : null;

        /// <summary>
        /// No names gives null, one name such as "C:" gives a plain string token, and two names
        /// such as "C:" and "D:" give a two-element JArray; a one-element JSON array therefore
        /// comes back out as a plain string.
        /// </summary>
        private Newtonsoft.Json.Linq.JToken GetArchiveNameToken()
        {
            if (_archiveNames.Length == 0) return null;
            if (_archiveNames.Length == 1) return _archiveNames[0];
            return new Newtonsoft.Json.Linq.JArray(_archiveNames);
        }

        /// <summary>
        /// Normalises the incoming value: null becomes an empty array, "C:" becomes {"C:"},
        /// ["C:","D:"] becomes both names, and any other token type becomes an empty array, so
        /// _archiveNames is never set to null and FirstArchiveName can read Length directly.
        /// </summary>
        private void SetArchiveNamesFromToken(Newtonsoft.Json.Linq.JToken token)
        {
            if (token == null)
            {
                _archiveNames = System.Array.Empty<string>();
                return;
            }

            if (token.Type == Newtonsoft.Json.Linq.JTokenType.String)
            {
                _archiveNames = new[] { token.Value<string>() };
                return;
            }

            if (token.Type == Newtonsoft.Json.Linq.JTokenType.Array)
            {
                // A null result from ToObject is replaced by an empty array to keep the non-null
                // rule for the backing field.
                _archiveNames = token.ToObject<string[]>() ?? System.Array.Empty<string>();
                return;
            }

            // fallback for unexpected shapes (number/object/bool/null)
            _archiveNames = System.Array.Empty<string>();
        }


        /// <summary>
        /// policy id
        /// </summary>
        [JsonProperty("policyId")]
        public string PolicyId { get; set; }

        /// <summary>
        /// policy name
        /// </summary>
        [JsonProperty("policyName")]
        public string PolicyName { get; set; }

        /// <summary>
        /// resource id like Device id
        /// </summary>
        [JsonProperty("resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        /// resource kind like "disk"
        /// </summary>
        [JsonProperty("resourceKind")]
        public string ResourceKind { get; set; }

        /// <summary>
        /// resource name like PC name
        /// </summary>
        [JsonProperty("resourceName")]
        public string ResourceName { get; set; }

        /// <summary>
        /// resource subtype name like C:
        /// </summary>
        [JsonProperty("resourceSubtype")]
        public string ResourceSubtype { get; set; }

        /// <summary>
        /// Suite name like acronis_cyber_backup
        /// It seems like a store version
        /// </summary>
        [JsonProperty("suite")]
        public string Suite { get; set; }

        /// <summary>
        /// operation name
        /// </summary>
        [JsonProperty("operation")]
        public string Operation { get; set; }

        /// <summary>
        /// operation id
        /// </summary>
        [JsonProperty("requestID")]
        public string RequestID { get; set; }

        /// <summary>
        /// backup type like 4
        /// </summary>
        [JsonProperty("BackupType")]
        public int? BackupType { get; set; }


        /// <summary>
        /// comments
        /// may be null
        /// </summary>
        [JsonProperty("Comments")]
        public string Comments { get; set; }

        /// <summary>
        /// Non-nullable bool, so an activity whose JSON has no IsProcessRoot field reads as false.
        /// </summary>
        [JsonProperty("IsProcessRoot")]
        public bool IsProcessRoot { get; set; }


        /// <summary>
        /// Sources, runtime and archive names are included, with null sources and a null runtime
        /// printed as the word null; Operation, RequestID, BackupType, Comments and IsProcessRoot
        /// are not printed.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Context:" + Environment.NewLine);
            stringBuilder.Append("BackupPlanName:" + BackupPlanName + "," + Environment.NewLine);
            stringBuilder.Append("CommandID:" + CommandID + "," + Environment.NewLine);
            stringBuilder.Append("CurrentBackupFrame:" + CurrentBackupFrame + "," + Environment.NewLine);
            stringBuilder.Append("MachineName:" + MachineName + "," + Environment.NewLine);
            stringBuilder.Append("ProtectionPlanID:" + ProtectionPlanID + "," + Environment.NewLine);
            stringBuilder.Append("UserName:" + UserName + "," + Environment.NewLine);
            stringBuilder.Append("Sources:" + Environment.NewLine);
            if (Sources != null && Sources.Count > 0)
            {
                foreach (ActivityContextSource source in Sources)
                {
                    stringBuilder.Append((source == null ? "null" : source.ToString()) + "," + Environment.NewLine);
                }
            }
            stringBuilder.Append("parentUUID:" + ParentUUID + "," + Environment.NewLine);
            stringBuilder.Append("runMode:" + RunMode + "," + Environment.NewLine);
            stringBuilder.Append((RunTime == null ? "null" : RunTime.ToString()) + "," + Environment.NewLine);
            stringBuilder.Append("title:" + Title + "," + Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            stringBuilder.Append("activityType:" + ActivityType + "," + Environment.NewLine);
            stringBuilder.Append("archiveDisplayName:" + ArchiveDisplayName + "," + Environment.NewLine);
            // Uses the joined form, so names "C:" and "D:" print as "archiveName:C:, D:," and an
            // empty array prints "archiveName:,".
            stringBuilder.Append("archiveName:" + ArchiveNamesStr + "," + Environment.NewLine);
            stringBuilder.Append("policyId:" + PolicyId + "," + Environment.NewLine);
            stringBuilder.Append("policyName:" + PolicyName + "," + Environment.NewLine);
            stringBuilder.Append("resourceId:" + ResourceId + "," + Environment.NewLine);
            stringBuilder.Append("resourceKind:" + ResourceKind + "," + Environment.NewLine);
            stringBuilder.Append("resourceName:" + ResourceName + "," + Environment.NewLine);
            stringBuilder.Append("resourceSubtype:" + ResourceSubtype + "," + Environment.NewLine);
            stringBuilder.Append("suite:" + Suite + "," + Environment.NewLine);   
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Starts as an empty array so that reads before any archiveName assignment, or for JSON
        /// without that field, see no names instead of null.
        /// </summary>
        private string[] _archiveNames = System.Array.Empty<string>();

    }

    /// <summary>
    /// Policy summary embedded in an activity; the JSON type field lands in PolicyType, not in a
    /// property named Type.
    /// </summary>
    public class ActivityPolicy
    {
        /// <summary>
        /// Unique identifier
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Backup policy type like : generic_device
        /// </summary>
        [JsonProperty("type")]
        public string PolicyType { get; set; }

        /// <summary>
        /// Job name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Policy:" + Environment.NewLine);
            stringBuilder.Append("id:" + Id + "," + Environment.NewLine);
            stringBuilder.Append("name:" + Name + "," + Environment.NewLine);
            stringBuilder.Append("type:" + PolicyType + "," + Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Tenant block of an activity; UUID is a nullable Guid, so a missing uuid stays null, while a
    /// present value must be a Guid string for deserialisation to succeed.
    /// </summary>
    public class ActivityUser
    {
        /// <summary>
        /// User unique identifier
        /// </summary>
        [JsonProperty("uuid")]
        public Guid? UUID { get; set; }

        /// <summary>
        /// akk. id property
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// account name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// account email address
        /// </summary>
        [JsonProperty("locator")]
        public string Locator { get; set; }

        /// <summary>
        /// UUID is not part of this text; only id, name and locator are printed.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("User:" + Environment.NewLine);
            stringBuilder.Append("id:" + Id + "," + Environment.NewLine);
            stringBuilder.Append("name:" + Name + "," + Environment.NewLine);
            stringBuilder.Append("locator:" + Locator + "," + Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            return stringBuilder.ToString();
        }
     
    }

    /// <summary>
    /// ResultCode is a plain int, so a payload without it reads as 0.
    /// </summary>
    public class ActivityResultPayload
    {
        /// <summary>
        /// Activity result code, see ActivityResult
        /// </summary>
        [JsonProperty("ResultCode")]
        public int ResultCode { get; set; }

        public override string ToString()
        {
            return "ResultCode:" + ResultCode.ToString() + "," + Environment.NewLine;
        }
    }
    #endregion

    #region Sub result classes
    /// <summary>
    /// Source block of an error; the raw code string is kept and Code is derived from it on each
    /// read.
    /// </summary>
    public class ErrorContextSrc
    {
        /// <summary>
        /// Error code in [...]
        /// </summary>
        [JsonProperty("code")]
        public string CodeString { get; set; }

        /// <summary>
        /// Error code in [...]
        /// </summary>
        public long? Code => Helper.Utility.StringToLong(CodeString,0);        

        /// <summary>
        /// Prints only the raw CodeString, not the derived Code.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("_src:" + Environment.NewLine);
            stringBuilder.Append("Code:" + CodeString + "," + Environment.NewLine);
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Error detail: the _src block plus the cause_str message mapped to ErrorMessage.
    /// </summary>
    public class ErrorContext
    {
        /// <summary>
        /// Error information
        /// </summary>
        [JsonProperty("_src")]
        public ErrorContextSrc Source { get; set; }

        /// <summary>
        /// Error message
        /// </summary>
        [JsonProperty("cause_str")]
        public string ErrorMessage { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Context:" + Environment.NewLine);
            stringBuilder.Append((Source == null ? "null" : Source.ToString()) + "," + Environment.NewLine);
            stringBuilder.Append("Message:" + ErrorMessage + "," + Environment.NewLine);            
            return stringBuilder.ToString();
        }
    }

    public class ActivityResultError
    {
        /// <summary>
        /// Error in detail
        /// </summary>
        [JsonProperty("context")]
        public ErrorContext Context { get; set; }

        /// <summary>
        /// Error domain like "BackupApplication"
        /// </summary>
        [JsonProperty("domain")]
        public string Domain { get; set; }

        /// <summary>
        /// Acronis error code
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// Reason of error
        /// </summary>
        [JsonProperty("reason")]
        public string Reason { get; set; }
       
        /// <summary>
        /// Domain, code and reason lines end with a newline but no comma, unlike the surrounding
        /// blocks, and are followed by the context block or the word null.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("error:" + Environment.NewLine);
            stringBuilder.Append("domain: " + Domain + Environment.NewLine);
            stringBuilder.Append("code: " + Code + Environment.NewLine);
            stringBuilder.Append("reason: " + Reason + Environment.NewLine);
            stringBuilder.Append((Context == null ? "null" : Context.ToString()) + "," + Environment.NewLine);

            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Warning counterpart of ErrorContextSrc with the same raw-string code and derived Code.
    /// </summary>
    public class WarningContextSrc
    {
        /// <summary>
        /// Warning code in ["..."]
        /// </summary>
        [JsonProperty("code")]
        public string CodeString { get; set; }

        /// <summary>
        /// Warning code in ["..."]
        /// </summary>
        public long? Code => Helper.Utility.StringToLong(CodeString,0);

        public override string ToString()
        {
            return "code:" + CodeString + "," + Environment.NewLine;
        }
    }

    public class WarningContext
    {
        /// <summary>
        /// Warning info
        /// </summary>
        [JsonProperty("_src")]
        public WarningContextSrc Source { get; set; }

        /// <summary>
        /// Warning message
        /// </summary>
        [JsonProperty("cause_str")]
        public string WarningMessage { get; set; }

        /// <summary>
        /// Source text is appended directly after the "source:" label, so its own "code:" line
        /// follows on the same line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("source:" + (Source == null ? "null" : Source.ToString()) + "," + Environment.NewLine);
            stringBuilder.Append("Message:" + WarningMessage + "," + Environment.NewLine);            
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Warning counterpart of ActivityResultError, with the JSON context mapped to WarningContext.
    /// </summary>
    public class ActivityResultWarning
    {
        /// <summary>
        /// Warning in detail
        /// </summary>
        [JsonProperty("context")]
        public WarningContext Context { get; set; }

        /// <summary>
        /// Warning domain like "BackupApplication"
        /// </summary>
        [JsonProperty("domain")]
        public string Domain { get; set; }

        /// <summary>
        /// Acronis warning code
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// Warning reason
        /// </summary>
        [JsonProperty("reason")]
        public string Reason { get; set; }

        /// <summary>
        /// Context is written first here, whereas the error class writes it last.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("context:" + (Context == null ? "null" : Context.ToString()) + "," + Environment.NewLine);
            stringBuilder.Append("domain: " + Domain + Environment.NewLine);
            stringBuilder.Append("code: " + Code + Environment.NewLine);
            stringBuilder.Append("reason: " + Reason + Environment.NewLine);
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Overall outcome of an activity: a code string, at most one error object and a list of
    /// warnings.
    /// </summary>
    public class ActivityResult
    {
        /// <summary>
        /// Operation result code
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// error object
        /// </summary>
        [JsonProperty("error")]
        public ActivityResultError Error { get; set; }

        /// <summary>
        /// warning msgs
        /// </summary>
        [JsonProperty("warnings")]
        public List<ActivityResultWarning> Warnings { get; set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Result:" + Environment.NewLine);
            stringBuilder.Append("code:" + Code + "," + Environment.NewLine);
            stringBuilder.Append((Error == null ? "null" : Error.ToString()) + "," + Environment.NewLine);
            stringBuilder.Append("warnings:" + Environment.NewLine);
            // A null list and an empty list both print only the warnings header; null entries
            // inside the list print as null.
            if (Warnings != null && Warnings.Count > 0)
            {

                foreach (ActivityResultWarning warning in Warnings)
                {
                    stringBuilder.Append((warning == null ? "null" : warning.ToString()) + "," + Environment.NewLine);
                }
            }

            return stringBuilder.ToString();
        }
    }
    #endregion

    /// <summary>
    /// Single activity/event
    /// </summary>
    public class ActivityDto
    {
        /// <summary>
        /// Unique identifier
        /// </summary>
        [JsonProperty("uuid")]
        public string UUID { get; set; }       

        /// <summary>
        /// Activity type
        /// </summary>
        [JsonProperty("type")]
        public string ActivityType { get; set; }
       
        /// <summary>
        /// Task unique identifier such as backup job
        /// </summary>
        [JsonProperty("taskId")]
        public string TaskId { get; set; }

        /// <summary>
        /// Parent activity unique identifier
        /// May be null
        /// </summary>
        [JsonProperty("parentActivityId")]
        public string ParentActivityId { get; set; }

        /// <summary>
        /// execution context of activity/event
        /// Details on objects involved in activity
        /// </summary>
        [JsonProperty("context")]
        public ActivityContext Context { get; set; }

        /// <summary>
        /// Unique identifier of activity in text from
        /// </summary>
        [JsonProperty("idString")]
        public string IdString { get; set; }

        /// <summary>
        /// Unique identifier of activity
        /// </summary>
        public long? Id => Helper.Utility.StringToLong(IdString,0);

        /// <summary>
        /// Identifier of parent task in text format
        /// </summary>
        [JsonProperty("taskIdString")]
        public string TaskIdString { get; set; }

        /// <summary>
        /// Identifier of parent activity in text format
        /// </summary>
        [JsonProperty("parentActivityIdString")]
        public string ParentActivityIdString { get; set; }
      
        /// <summary>
        /// String UTC date activity was created in
        /// </summary>
        [JsonProperty("createdAt")]
        public string CreatedAtString { get; set; }

        /// <summary>
        /// UTC date activity was created in
        /// </summary>
        public DateTime? CreatedAt => Helper.Utility.StringToDateTime(CreatedAtString);

        /// <summary>
        /// String UTC date  activity was started in
        /// Value = 9999-02-01T00:00Z if event did not start
        /// </summary>
        [JsonProperty("startedAt")]
        public string StartedAtString { get; set; }

        /// <summary>
        /// UTC date activity was started in
        /// </summary>
        public DateTime? StartedAt => Helper.Utility.StringToDateTime(StartedAtString);

        /// <summary>
        /// String UTC date activity was completed in
        /// Value = 9999-02-01T00:00Z if event did in progress
        /// </summary>
        [JsonProperty("completedAt")]
        public string CompletedAtString { get; set; }
        
        /// <summary>
        /// UTC date activity was completed in
        /// </summary>
        public DateTime? CompletedAt => Helper.Utility.StringToDateTime(CompletedAtString);

        /// <summary>
        /// Job details
        /// </summary>
        [JsonProperty("policy")]
        public ActivityPolicy Policy { get; set; }

        /// <summary>
        /// User info
        /// </summary>
        [JsonProperty("tenant")]
        public ActivityUser UserInfo { get; set; }

        /// <summary>
        /// Result of activity
        /// </summary>
        [JsonProperty("result")]
        public ActivityResult Result { get; set; }

        /// <summary>
        /// Id of the user the activity belongs to
        /// </summary>
        public string UserId => UserInfo == null ? string.Empty : UserInfo.Id;

        /// <summary>
        /// GroupId and GroupName have no JsonProperty attribute, so Json.NET binds them by their
        /// own names, and ToString does not print them.
        /// </summary>
        public string GroupId { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// TenantUuid and TenantName are separate from the tenant block in UserInfo and are
        /// likewise bound by name and not printed.
        /// </summary>
        public string TenantUuid { get; set; }
        public string TenantName { get; set; }

        /// <summary>
        /// Does this activity is an endpoint backup
        /// </summary>
        public bool IsEndpoint => Context?.ActivityType  == Selrifen.ManagedAPI.Extensions.EnumExtensions.GetStringValue(AcronisContextActivityType.Backup);

        /// <summary>
        /// Prints the raw id and date strings inside a bracketed block; the derived Id and dates,
        /// UserId, Policy and IsEndpoint are not included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append($"Activity:{Environment.NewLine}[{Environment.NewLine}");
            stringBuilder.Append("uuid:" + UUID + "," + Environment.NewLine);
            stringBuilder.Append("type:" + ActivityType + "," + Environment.NewLine);
            stringBuilder.Append("taskId:" + TaskId + "," + Environment.NewLine);
            stringBuilder.Append("parentActivityId:" + ParentActivityId + "," + Environment.NewLine);
            // A null Context prints the literal null in place of the context block so the layout
            // of the dump stays the same.
            stringBuilder.Append((Context == null ? "null" : Context.ToString()) + "," + Environment.NewLine);           
            stringBuilder.Append("idString:" + IdString + "," + Environment.NewLine);
            stringBuilder.Append("taskIdString:" + TaskIdString + "," + Environment.NewLine);
            stringBuilder.Append("parentActivityIdString:" + ParentActivityIdString + "," + Environment.NewLine);
            stringBuilder.Append("createdAt:" + CreatedAtString + "," + Environment.NewLine);
            stringBuilder.Append("startedAt:" + StartedAtString + "," + Environment.NewLine);
            stringBuilder.Append("completedAt:" + CompletedAtString + "," + Environment.NewLine);
            stringBuilder.Append((UserInfo == null ? "null" : UserInfo.ToString()) + "," + Environment.NewLine);
            stringBuilder.Append((Result == null ? "nul" : Result.ToString()) + "," + Environment.NewLine);       
            stringBuilder.Append("]" + Environment.NewLine);
            return stringBuilder.ToString();
        }
    }

    #region other dto
    /// <summary>
    /// Maps paging.cursors of a list response; internal, so it is used only inside this assembly.
    /// </summary>
    internal class PagingDto
    {
        [JsonProperty("cursors")]
        public Cursors Cursor { get; set; }
    }

    /// <summary>
    /// After holds the cursor string exactly as received, with no parsing.
    /// </summary>
    internal class Cursors
    {
        [JsonProperty("after")]
        public string After { get; set; }
    }
    #endregion
}
