/*
 * Maps plain objects to tables in a database schema named main using LINQ to SQL mapping
 * attributes, so a data context can load query results into these types and insert them as rows.
 * Each class names its table with a Table attribute, and each mapped property names its column,
 * declared type and nullability. The policy tables link through shared integer ids: workflows
 * carry a policy id, workflow groups and actions carry a workflow id, and activities carry an
 * action id. Two job query classes share the JobQueryOutputBase shape and differ in the table they
 * target.
 */
using System;
using System.Data;
using Microsoft.Win32;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.Web;
using System.IO.Compression;
using DbLinq.Sqlite;
using System.Web.Hosting;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using Renci.SshNet;
using System.Security.Authentication;
using System.Data.SqlTypes;
using System.Diagnostics.Eventing.Reader;
using Renci.SshNet.Security;
using Renci.SshNet.Sftp;
using System.Data.SQLite;
using System.Net.Http.Headers;
using Npgsql;

namespace Networker
{
  /// <summary>
  /// Row type for the jobquery_output table; its mapped columns come from JobQueryOutputBase, and
  /// this class adds only constructors.
  /// </summary>
  [Table(Name = "main.jobquery_output")]
  public class JobQueryOutput : JobQueryOutputBase
  {
    /// <summary>
    /// Lets the mapper create an empty instance when it materializes rows from a query, before it
    /// sets each column property.
    /// </summary>
    public JobQueryOutput() { }

    /// <summary>
    /// Builds a row for jobquery_output from any JobQueryOutputBase instance, such as a
    /// JobQueryOutputDump, by assigning each listed property in turn. A job read from the dump
    /// table can then be inserted into jobquery_output with the same field values. A property added
    /// to the base type later is not carried over unless an assignment for it is added here. A null
    /// argument throws at the first read.
    /// </summary>
    public JobQueryOutput(Networker.JobQueryOutputBase job) {
      this.Actualexitcode = job.Actualexitcode;
      this.Client = job.Client;
      this.CompletedSaveTime = job.CompletedSaveTime;
      this.Completionstatus = job.Completionstatus;
      this.Dataprotectionpolicyname = job.Dataprotectionpolicyname;
      this.DataSize = job.DataSize;
      this.DedupeSentBytes = job.DedupeSentBytes;
      this.DestinationHost = job.DestinationHost;
      this.Endtime = job.Endtime;
      this.EstimatedBytes = job.EstimatedBytes;
      this.Failedsavesets = job.Failedsavesets;
      this.FileCount = job.FileCount;
      this.GroupDate = job.GroupDate;
      this.GroupName = job.GroupName;
      this.Host = job.Host;
      this.Jobid = job.Jobid;
      this.JobMessages = job.JobMessages;
      this.Jobstate = job.Jobstate;
      this.Level = job.Level;
      this.Name = job.Name;
      this.Numberoffiles = job.Numberoffiles;
      this.ParentJobID = job.ParentJobID;
      this.Policyactionname = job.Policyactionname;
      this.PolicyName = job.PolicyName;
      this.ProtectionGroups = job.ProtectionGroups;
      this.Reasonjobwasterminated = job.Reasonjobwasterminated;
      this.Savesetname = job.Savesetname;
      this.SaveTime = job.SaveTime;
      this.Sourcehost = job.Sourcehost;
      this.Starttime = job.Starttime;
      this.TopLevelJobID = job.TopLevelJobID;
      this.Treepath = job.Treepath;
      this.Type = job.Type;
      this.Workflowname = job.Workflowname;
    }
  }

  /// <summary>
  /// Row type for save_group_log: one message line tied to a server and a timestamp. No member is
  /// marked as the primary key.
  /// </summary>
  [Table(Name = "main.save_group_log")]
  public class SaveGroupLog
  {
    
    /// <summary>
    /// Backing field for LineNumber. The Column attribute's Storage setting names it, so the mapper
    /// writes this field directly and bypasses the property setter.
    /// </summary>
    private long _lineNumber;
    
    private long _charPosition;
    
    private System.DateTime _messageDate;
    
    private string _serverName;
    
    private string _message;

    /// <summary>
    /// Stored as bigint and declared non-null. CharPosition below follows the same pattern.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lineNumber", Name="line_number", DbType="bigint", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public long LineNumber
    {
      get
      {
        return this._lineNumber;
      }
      set
      {
        // The equality guard skips a redundant store. Since nothing else happens in the setter, it
        // has the same effect as a plain assignment, and the other guarded setters in this file
        // work the same way.
        if ((this._lineNumber != value))
        {
          this._lineNumber = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_charPosition", Name="char_position", DbType="bigint", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public long CharPosition
    {
      get
      {
        return this._charPosition;
      }
      set
      {
        if ((this._charPosition != value))
        {
          this._charPosition = value;
        }
      }
    }
    
    /// <summary>
    /// Non-null datetime. A row built in code without setting this property keeps
    /// DateTime.MinValue, because that is the default for the field.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_messageDate", Name="message_date", DbType="datetime", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public System.DateTime MessageDate
    {
      get
      {
        return this._messageDate;
      }
      set
      {
        if ((this._messageDate != value))
        {
          this._messageDate = value;
        }
      }
    }
    
    /// <summary>
    /// Server name, capped at 255 characters by its varchar(255) type and allowed to be null. The
    /// message column below uses unbounded text.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverName", Name="server_name", DbType="varchar(255)", AutoSync=AutoSync.Never, CanBeNull=true)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string ServerName
    {
      get
      {
        return this._serverName;
      }
      set
      {
        if ((this._serverName != value))
        {
          this._serverName = value;
        }
      }
    }
    
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_message", Name="message", DbType="text", AutoSync=AutoSync.Never, CanBeNull=true)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string Message
    {
      get
      {
        return this._message;
      }
      set
      {
        if ((this._message != value))
        {
          this._message = value;
        }
      }
    }
  }

  /// <summary>
  /// Row type for mm_info_output, which holds only raw text lines. No key is declared, so rows are
  /// not distinguished by an id.
  /// </summary>
  [Table(Name = "main.mm_info_output")]
  public class MMInfoOutput
  {
    private string _line;

    /// <summary>
    /// No CanBeNull is given, so the mapper's default for a reference-type column applies and a
    /// null line is accepted.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_line", Name="line", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string Line
    {
      get
      {
        return this._line;
      }
      set
      {
        if ((this._line != value))
        {
          this._line = value;
        }
      }
    }
  }
    
  /// <summary>
  /// Row type for nsr_client_output: one text line per row, with an id that the database assigns.
  /// The config and directive output classes below share this shape.
  /// </summary>
  [Table(Name = "main.nsr_client_output")]
  public class NSRClientOutput
  {
    /// <summary>
    /// Nullable so a new row can have no id before insert. IsDbGenerated tells the mapper to let
    /// the database fill it, and the mapper does not send a value. AutoSync is not set here, unlike
    /// the line column.
    /// </summary>
    [Column(Name = "id", DbType = "int", IsPrimaryKey = true, CanBeNull = false, IsDbGenerated = true)]
    public int? ID { get; set; }

    [Column(Name = "line", DbType = "text", AutoSync = AutoSync.Never)]
    public string Line { get; set; }
  }

  /// <summary>
  /// Same id-plus-line layout as NSRClientOutput, stored in nsr_config_output.
  /// </summary>
  [Table(Name = "main.nsr_config_output")]
  public class NSRConfigOutput
  {
    [Column(Name = "id", DbType = "int", IsPrimaryKey = true, CanBeNull = false, IsDbGenerated = true)]
    public int? ID { get; set; }

    [Column(Name = "line", DbType = "text", AutoSync = AutoSync.Never)]
    public string Line { get; set; }
  }
    
  /// <summary>
  /// Same id-plus-line layout as NSRClientOutput, stored in nsr_directive_output.
  /// </summary>
  [Table(Name = "main.nsr_directive_output")]
  public class NSRDirectiveOutput
  {
    [Column(Name = "id", DbType = "int", IsPrimaryKey = true, CanBeNull = false, IsDbGenerated = true)]
    public int? ID { get; set; }

    [Column(Name = "line", DbType = "text", AutoSync = AutoSync.Never)]
    public string Line { get; set; }
  }
    
  /// <summary>
  /// One directive per row, tied to a server. Server and directive names are required, while
  /// comment and definition may be null. No primary key is declared.
  /// </summary>
  [Table(Name = "main.nsr_directive_info")]
  public class NSRDirectiveInfo
  {
    [Column(Name = "server_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string ServerName { get; set; }

    [Column(Name = "directive_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string DirectiveName { get; set; }

    [Column(Name = "directive_comment", DbType = "text", AutoSync = AutoSync.Never)]
    public string DirectiveComment { get; set; }

    [Column(Name = "directive_definition", DbType = "text", AutoSync = AutoSync.Never)]
    public string DirectiveDefinition { get; set; }
  }

  /// <summary>
  /// Maps a server type to a GMT offset and a display label in timezone_offset.
  /// </summary>
  [Table(Name = "main.timezone_offset")]
  public class TimeZoneOffset
  {
    /// <summary>
    /// Required text that identifies the kind of server this offset applies to.
    /// </summary>
    private string _serverType;

    private long _gmtOffsetInMinutes;

    private string _displayName;

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverType", Name="server_type", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string ServerType
    {
      get
      {
        return this._serverType;
      }
      set
      {
        if ((this._serverType != value))
        {
          this._serverType = value;
        }
      }
    }

    /// <summary>
    /// The offset is a whole number of minutes, so a value of 90 means one and a half hours. It is
    /// held in a long to match the integer column.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_gmtOffsetInMinutes", Name="gmt_offset_in_minutes", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public long GMTOffsetInMinutes
    {
      get
      {
        return this._gmtOffsetInMinutes;
      }
      set
      {
        if ((this._gmtOffsetInMinutes != value))
        {
          this._gmtOffsetInMinutes = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_displayName", Name="display_name", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string DisplayName
    {
      get
      {
        return this._displayName;
      }
      set
      {
        if ((this._displayName != value))
        {
          this._displayName = value;
        }
      }
    }
  }

  /// <summary>
  /// Row type for db_media_info: one save set on one piece of media, with sizes, times and
  /// placement. Non-null value-type columns use plain types, while columns that allow null use
  /// Nullable wrappers.
  /// </summary>
  [Table(Name = "main.db_media_info")]
  public class DBMediaInfo
  {

    private string _serverName;

    private string _clientName;

    private string _groupName;

    private string _saveSetID;

    private string _saveSetName;

    /// <summary>
    /// Required start time. Unlike CompleteTime and CreateTime, it cannot be null in the table.
    /// </summary>
    private System.DateTime _lastStartTime;

    /// <summary>
    /// May be null, so a save set with no recorded completion time can still be stored.
    /// </summary>
    private System.Nullable<System.DateTime> _completeTime;

    private System.Nullable<System.DateTime> _createTime;

    private string _saveSetType;

    private System.DateTime _saveTime;

    /// <summary>
    /// Backing field for FlagAborted, stored in a bit column and never null.
    /// </summary>
    private bool _flagAborted;

    private string _level;

    /// <summary>
    /// Required size in a long. NumberFiles and SizeOnMedia below allow null instead.
    /// </summary>
    private long _saveSetSize;

    private System.Nullable<long> _numberFiles;

    private string _hardwareID;

    private string _volumeName;

    private string _pool;

    private string _device;

    private System.Nullable<long> _sizeOnMedia;

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverName", Name="server_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string ServerName
    {
      get
      {
        return this._serverName;
      }
      set
      {
        if ((this._serverName != value))
        {
          this._serverName = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="client_name", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string ClientName
    {
      get
      {
        return this._clientName;
      }
      set
      {
        if ((this._clientName != value))
        {
          this._clientName = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupName", Name="group_name", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string GroupName
    {
      get
      {
        return this._groupName;
      }
      set
      {
        if ((this._groupName != value))
        {
          this._groupName = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_saveSetID", Name="save_set_id", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string SaveSetID
    {
      get
      {
        return this._saveSetID;
      }
      set
      {
        if ((this._saveSetID != value))
        {
          this._saveSetID = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_saveSetName", Name="save_set_name", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string SaveSetName
    {
      get
      {
        return this._saveSetName;
      }
      set
      {
        if ((this._saveSetName != value))
        {
          this._saveSetName = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastStartTime", Name="last_start_time", DbType="datetime", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public System.DateTime LastStartTime
    {
      get
      {
        return this._lastStartTime;
      }
      set
      {
        if ((this._lastStartTime != value))
        {
          this._lastStartTime = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_completeTime", Name="complete_time", DbType="datetime", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public System.Nullable<System.DateTime> CompleteTime
    {
      get
      {
        return this._completeTime;
      }
      set
      {
        if ((this._completeTime != value))
        {
          this._completeTime = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createTime", Name="create_time", DbType="datetime", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public System.Nullable<System.DateTime> CreateTime
    {
      get
      {
        return this._createTime;
      }
      set
      {
        if ((this._createTime != value))
        {
          this._createTime = value;
        }
      }
    }

    /// <summary>
    /// Required and limited to 15 characters by its VARCHAR(15) type.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_saveSetType", Name="save_set_type", DbType="VARCHAR(15)", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string SaveSetType
    {
      get
      {
        return this._saveSetType;
      }
      set
      {
        if ((this._saveSetType != value))
        {
          this._saveSetType = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_saveTime", Name="save_time", DbType="datetime", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public System.DateTime SaveTime
    {
      get
      {
        return this._saveTime;
      }
      set
      {
        if ((this._saveTime != value))
        {
          this._saveTime = value;
        }
      }
    }

    /// <summary>
    /// Mapped to a bit column, so true and false are stored as 1 and 0.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_flagAborted", Name="flag_aborted", DbType="bit", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public bool FlagAborted
    {
      get
      {
        return this._flagAborted;
      }
      set
      {
        if ((this._flagAborted != value))
        {
          this._flagAborted = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_level", Name="level", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string Level
    {
      get
      {
        return this._level;
      }
      set
      {
        if ((this._level != value))
        {
          this._level = value;
        }
      }
    }

    /// <summary>
    /// Declared as integer in the table and held as long here, so sizes beyond the 32-bit range fit
    /// on the object side.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_saveSetSize", Name="save_set_size", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public long SaveSetSize
    {
      get
      {
        return this._saveSetSize;
      }
      set
      {
        if ((this._saveSetSize != value))
        {
          this._saveSetSize = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberFiles", Name="number_files", DbType="integer", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public System.Nullable<long> NumberFiles
    {
      get
      {
        return this._numberFiles;
      }
      set
      {
        if ((this._numberFiles != value))
        {
          this._numberFiles = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hardwareID", Name="hardware_id", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string HardwareID
    {
      get
      {
        return this._hardwareID;
      }
      set
      {
        if ((this._hardwareID != value))
        {
          this._hardwareID = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumeName", Name="volume_name", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string VolumeName
    {
      get
      {
        return this._volumeName;
      }
      set
      {
        if ((this._volumeName != value))
        {
          this._volumeName = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pool", Name="pool", DbType="text", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string Pool
    {
      get
      {
        return this._pool;
      }
      set
      {
        if ((this._pool != value))
        {
          this._pool = value;
        }
      }
    }

    /// <summary>
    /// Declared CanBeNull=false even though it is a string, so the mapper treats a null device as
    /// invalid for this column.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_device", Name="device", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public string Device
    {
      get
      {
        return this._device;
      }
      set
      {
        if ((this._device != value))
        {
          this._device = value;
        }
      }
    }

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sizeOnMedia", Name="size_on_media", DbType="integer", AutoSync=AutoSync.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    public System.Nullable<long> SizeOnMedia
    {
      get
      {
        return this._sizeOnMedia;
      }
      set
      {
        if ((this._sizeOnMedia != value))
        {
          this._sizeOnMedia = value;
        }
      }
    }
  }

  /// <summary>
  /// Row type for policy_clients. The caller supplies client_id as the key, since it is not
  /// database-generated.
  /// </summary>
  [Table(Name = "main.policy_clients")]
  public class NSRPolicyClient
  {
    [Column(Name = "client_id", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int ClientId { get; set; }

    [Column(Name = "client_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string ClientName { get; set; }

    /// <summary>
    /// A single required text value per client, so every group name for the client must fit in one
    /// string. The per-group pairing is kept separately in policy_group_clients.
    /// </summary>
    [Column(Name = "group_names", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string GroupNames { get; set; }

    [Column(Name = "client_os_type", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string ClientOsType { get; set; }
  }

  /// <summary>
  /// Links a group to a client. group_name and client_id together form the key, so each pair can
  /// appear only once and a client can belong to several groups.
  /// </summary>
  [Table(Name = "main.policy_group_clients")]
  public class NSRPolicyGroupClient
  {
    /// <summary>
    /// Part of a two-column key. Both key properties must be set before insert, and a repeated pair
    /// conflicts with the existing row.
    /// </summary>
    [Column(Name = "group_name", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public string GroupName { get; set; }

    [Column(Name = "client_id", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int ClientId { get; set; }

  }

  /// <summary>
  /// Holds the text output for each policy, keyed by policy name, so each name has at most one row.
  /// </summary>
  [Table(Name = "main.policy_outputs")]
  public class NSRPolicyOutput
  {
    [Column(Name = "policy_name", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public string PolicyName { get; set; }

    [Column(Name = "policy_text", DbType = "text", AutoSync = AutoSync.Never)]
    public string PolicyText { get; set; }
  }

  /// <summary>
  /// Row type for policies. policy_id is the key and the caller supplies it, and workflows refer
  /// back to it.
  /// </summary>
  [Table(Name = "main.policies")]
  public class NSRPolicy
  {
    [Column(Name = "policy_id", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int PolicyId { get; set; }

    [Column(Name = "policy_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string PolicyName { get; set; }

    [Column(Name = "policy_comment", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string PolicyComment { get; set; }

    /// <summary>
    /// Nullable text. Any list of action types for the policy must be packed into this single
    /// string.
    /// </summary>
    [Column(Name = "action_types", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string ActionTypes { get; set; }
  }

  /// <summary>
  /// A workflow under a policy. The key is the pair of policy_id and workflow_id, so the same
  /// workflow id can appear under different policies.
  /// </summary>
  [Table(Name = "main.policy_workflows")]
  public class NSRPolicyWorkflow
  {
    /// <summary>
    /// Links the workflow to its policy in policies through policy_id.
    /// </summary>
    [Column(Name = "policy_id", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int PolicyId { get; set; }

    [Column(Name = "workflow_id", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int WorkflowId { get; set; }

    [Column(Name = "workflow_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string WorkflowName { get; set; }

    [Column(Name = "workflow_comment", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string WorkflowComment { get; set; }

    [Column(Name = "enabled", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
    public bool Enabled { get; set; }

    [Column(Name = "autostart_enabled", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
    public bool AutostartEnabled { get; set; }

    /// <summary>
    /// Scheduling values are kept as text and not as datetime, so the start time, end time, restart
    /// window, interval and next start are stored as given and are not parsed here.
    /// </summary>
    [Column(Name = "start_time", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string StartTime { get; set; }

    [Column(Name = "end_time", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string EndTime { get; set; }

    [Column(Name = "restart_window", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string RestartWindow { get; set; }

    [Column(Name = "interval", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string Interval { get; set; }

    [Column(Name = "next_start", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string NextStart { get; set; }
  }

  [Table(Name = "main.policy_workflow_groups")]
  public class NSRPolicyWorkflowGroup
  {
    [Column(Name = "workflow_id", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int WorkflowId { get; set; }

    [Column(Name = "group_name", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public string GroupName { get; set; }
  }


  /// <summary>
  /// A single action in a workflow. action_id alone is the key, so action ids must be unique across
  /// all workflows, not just within one.
  /// </summary>
  [Table(Name = "main.policy_workflow_actions")]
  public class NSRPolicyWorkflowAction
  {
    [Column(Name = "action_id", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int ActionId { get; set; }

    /// <summary>
    /// Required link to the owning workflow. It is not part of the key.
    /// </summary>
    [Column(Name = "workflow_id", DbType = "int", AutoSync = AutoSync.Never, CanBeNull = false)]
    public int WorkflowId { get; set; }

    [Column(Name = "action_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string ActionName { get; set; }

    [Column(Name = "action_schedule_period", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string ActionSchedulePeriod { get; set; }

    [Column(Name = "action_type", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string ActionType { get; set; }

    [Column(Name = "retention_period", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string RetentionPeriod { get; set; }

    [Column(Name = "destination_storage", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string DestinationStorage { get; set; }

    [Column(Name = "action_enabled", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
    public bool ActionEnabled { get; set; }

    [Column(Name = "override_retention_period", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
    public bool OverrideRetentionPeriod { get; set; }

    [Column(Name = "override_backup_schedule", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
    public bool OverrideBackupSchedule { get; set; }
  }

  /// <summary>
  /// Per-day activity for an action. The key is action_id plus action_day, so each action has at
  /// most one row per day number.
  /// </summary>
  [Table(Name = "main.policy_workflow_action_activities")]
  public class NSRPolicyWorkflowActionActivity
  {
    [Column(Name = "action_id", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int ActionId { get; set; }

    /// <summary>
    /// Integer day number that forms the second half of the key, paired with ActionId.
    /// </summary>
    [Column(Name = "action_day", DbType = "int", AutoSync = AutoSync.Never, IsPrimaryKey = true, CanBeNull = false)]
    public int ActionDay { get; set; }

    [Column(Name = "action_type", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
    public string ActionType { get; set; }
  }

  /// <summary>
  /// Records the job ids already used, each with its save time.
  /// </summary>
  [Table(Name = "main.jobquery_used_id")]
  public class JobQueryOutputUsedId
  {
    /// <summary>
    /// The Jobid key is supplied by the caller because IsDbGenerated is false. Inserting an id
    /// already in the table conflicts with the existing key.
    /// </summary>
    [Column(Name = "Jobid", DbType = "INTEGER", IsPrimaryKey = true, IsDbGenerated = false, AutoSync = AutoSync.Never, CanBeNull = false)]
    public int Jobid { get; set; }

    [Column(Name = "save_time", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
    public DateTime SaveTime { get; set; }
  }

  /// <summary>
  /// Maps the JobQueryOutputBase columns to the jobquery_output_dump table. It declares no members,
  /// so its row shape comes entirely from the base type, and JobQueryOutput's copy constructor can
  /// take one of these to produce a row for jobquery_output.
  /// </summary>
  [Table(Name = "main.jobquery_output_dump")]
  public class JobQueryOutputDump : JobQueryOutputBase
  {
  }
}
