/*
 * Maps rows from several tables and views into plain objects, with one class per source, each
 * carrying LINQ to SQL Table and Column attributes. Each class can be built in two ways. The
 * parameterless constructor leaves every field at its default. The DbDataReader constructor walks
 * the class's public properties by reflection, finds a reader column by each property's name and
 * writes the current row's value through the setter. The reader must already be on a row, and the
 * classes differ only in how they treat nulls and value types: one converts, two skip nulls, and
 * most pass values through unchanged.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Reflection;

namespace PelveVel
{
  /// <summary>
  /// Row shape with a Client string, three int properties (JobID, SubsystemID, MessageNum) and a
  /// Message string; its reader constructor is the only one in this namespace that converts values
  /// to the property types.
  /// </summary>
  [Table(Name = "main.cvOrphanedJobInfo")]
  public class CvOrphanedJobInfo
  {
    /// <summary>
    /// Each backing field is named in its Column's Storage, so LINQ to SQL reads and writes the
    /// field directly and bypasses the property setter.
    /// </summary>
    string _client;
    int _jobID;
    int _subsystemID;
    int _messageNum;
    string _message;
    /// <summary>
    /// Fills every public property from the current row of r. The column is found by the property
    /// name, such as JobID, not by the Column attribute's Name, such as jobId. Any added or renamed
    /// public property therefore needs a reader column resolvable from that name, or GetOrdinal
    /// throws.
    /// </summary>
    public CvOrphanedJobInfo(System.Data.Common.DbDataReader r)
    {
      // GetType() returns the runtime type, so the public properties of a derived class would also
      // be looked up in the reader.
      foreach (var prop in this.GetType().GetProperties())
      {
        // A null column arrives as DBNull.Value, which can't be assigned to an int or string
        // property, so the constructor throws. Other values are converted to the property's type,
        // so a job id read as a long fills the int property.
        object value = r.GetValue(r.GetOrdinal(prop.Name));
        if (!(value is DBNull))
        {
          // ChangeType needs an IConvertible value. The text "12" becomes 12 for the int JobID,
          // while text such as "abc" throws FormatException.
          value = Convert.ChangeType(value, prop.PropertyType);
        }
        prop.SetValue(this, value);
      }
    }
    /// <summary>
    /// Gives LINQ to SQL, which creates entities through a parameterless constructor, and other
    /// callers an instance whose strings are null and whose integers are 0.
    /// </summary>
    public CvOrphanedJobInfo()
    {
    }

    /// <summary>
    /// AutoSync.Never stops LINQ to SQL from refreshing this member from the database after an
    /// insert or update, and CanBeNull = false declares the column non-nullable.
    /// </summary>
    [Column(Storage = "_client", Name = "client", DbType = "CHAR(128)", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string Client
    {
      get
      {
        return this._client;
      }
      set
      {
        // String != compares contents, so the check only skips rewriting an equal value. No
        // notification or other effect hangs on it, so each property here acts like a plain field.
        if ((this._client != value))
        {
          this._client = value;
        }
      }
    }
    /// <summary>
    /// Here jobId is an integer column held in an int, whereas every other class in this namespace
    /// maps jobId as text to a string.
    /// </summary>
    [Column(Storage = "_jobID", Name = "jobId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int JobID
    {
      get
      {
        return this._jobID;
      }
      set
      {
        if ((this._jobID != value))
        {
          this._jobID = value;
        }
      }
    }
    [Column(Storage = "_subsystemID", Name = "SubsystemID", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int SubsystemID
    {
      get
      {
        return this._subsystemID;
      }
      set
      {
        if ((this._subsystemID != value))
        {
          this._subsystemID = value;
        }
      }
    }
    [Column(Storage = "_messageNum", Name = "MessageNum", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageNum
    {
      get
      {
        return this._messageNum;
      }
      set
      {
        if ((this._messageNum != value))
        {
          this._messageNum = value;
        }
      }
    }
    [Column(Storage = "_message", Name = "Message", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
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
  /// Row shape with ErrorType, a text JobID, SubsystemID, MessageNum and Message, filled by the
  /// unconverting reader pattern.
  /// </summary>
  [Table(Name = "main.cvErrorCacheMessagesNoParams")]
  public class CvErrorCacheMessagesNoParams
  {
    int _errorType;
    string _jobID;
    int _subsystemID;
    int _messageNum;
    string _message;
    /// <summary>
    /// Copies each reader value into its property with no conversion and no null check. A DBNull,
    /// or a value that can't be assigned to the property type (for instance a long for the int
    /// ErrorType), makes SetValue throw ArgumentException.
    /// </summary>
    public CvErrorCacheMessagesNoParams(System.Data.Common.DbDataReader r)
    {
      foreach (var prop in this.GetType().GetProperties())
      {
        // Only the property name reaches GetOrdinal; the Column Names errorType and jobId are
        // never consulted by this constructor.
        prop.SetValue(this, r.GetValue(r.GetOrdinal(prop.Name)));
      }
    }
    public CvErrorCacheMessagesNoParams()
    {
    }

    [Column(Storage = "_errorType", Name = "errorType", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int ErrorType
    {
      get
      {
        return this._errorType;
      }
      set
      {
        if ((this._errorType != value))
        {
          this._errorType = value;
        }
      }
    }
    [Column(Storage = "_jobID", Name = "jobId", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string JobID
    {
      get
      {
        return this._jobID;
      }
      set
      {
        if ((this._jobID != value))
        {
          this._jobID = value;
        }
      }
    }
    [Column(Storage = "_subsystemID", Name = "SubsystemID", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int SubsystemID
    {
      get
      {
        return this._subsystemID;
      }
      set
      {
        if ((this._subsystemID != value))
        {
          this._subsystemID = value;
        }
      }
    }
    [Column(Storage = "_messageNum", Name = "MessageNum", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageNum
    {
      get
      {
        return this._messageNum;
      }
      set
      {
        if ((this._messageNum != value))
        {
          this._messageNum = value;
        }
      }
    }
    [Column(Storage = "_message", Name = "Message", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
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
  /// Extends the job, subsystem, message number and message columns of CvErrorCacheMessagesNoParams
  /// with Data, EvMsgID and FullFmtSpec.
  /// </summary>
  [Table(Name = "main.cvErrorCacheMessagesWithParams")]
  public class CvErrorCacheMessagesWithParams
  {
    string _data;
    int _evMsgID;
    string _fullFmtSpec;
    string _jobID;
    int _subsystemID;
    int _messageNum;
    string _message;
    /// <summary>
    /// Values go in unconverted, so all seven properties need a non-null column whose runtime type
    /// fits: strings for Data, FullFmtSpec, JobID and Message, and int-assignable values for the
    /// other three.
    /// </summary>
    public CvErrorCacheMessagesWithParams(System.Data.Common.DbDataReader r)
    {
      foreach (var prop in this.GetType().GetProperties())
      {
        prop.SetValue(this, r.GetValue(r.GetOrdinal(prop.Name)));
      }
    }
    public CvErrorCacheMessagesWithParams()
    {
    }

    [Column(Storage = "_data", Name = "data", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string Data
    {
      get
      {
        return this._data;
      }
      set
      {
        if ((this._data != value))
        {
          this._data = value;
        }
      }
    }
    [Column(Storage = "_evMsgID", Name = "evMsgId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int EvMsgID
    {
      get
      {
        return this._evMsgID;
      }
      set
      {
        if ((this._evMsgID != value))
        {
          this._evMsgID = value;
        }
      }
    }
    [Column(Storage = "_fullFmtSpec", Name = "FullFmtSpec", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string FullFmtSpec
    {
      get
      {
        return this._fullFmtSpec;
      }
      set
      {
        if ((this._fullFmtSpec != value))
        {
          this._fullFmtSpec = value;
        }
      }
    }
    [Column(Storage = "_jobID", Name = "jobId", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string JobID
    {
      get
      {
        return this._jobID;
      }
      set
      {
        if ((this._jobID != value))
        {
          this._jobID = value;
        }
      }
    }
    [Column(Storage = "_subsystemID", Name = "SubsystemID", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int SubsystemID
    {
      get
      {
        return this._subsystemID;
      }
      set
      {
        if ((this._subsystemID != value))
        {
          this._subsystemID = value;
        }
      }
    }
    [Column(Storage = "_messageNum", Name = "MessageNum", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageNum
    {
      get
      {
        return this._messageNum;
      }
      set
      {
        if ((this._messageNum != value))
        {
          this._messageNum = value;
        }
      }
    }
    [Column(Storage = "_message", Name = "Message", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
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
  /// The widest error-cache row, with ten properties that add ArgCount, ArgPos, ErrorType and MsgID
  /// to the columns of CvErrorCacheMessagesWithParams.
  /// </summary>
  [Table(Name = "main.cvErrorCacheMessagesFailure")]
  public class CvErrorCacheMessagesFailure
  {
    int _argCount;
    int _argPos;
    string _data;
    int _errorType;
    string _fullFmtSpec;
    string _jobID;
    int _subsystemID;
    int _messageNum;
    string _message;
    int _msgID;
    /// <summary>
    /// Ten properties mean ten GetOrdinal lookups per row. Each name, including ArgPos and MsgID,
    /// must resolve in the reader, and each value must be non-null and of a fitting type, or
    /// construction throws.
    /// </summary>
    public CvErrorCacheMessagesFailure(System.Data.Common.DbDataReader r)
    {
      foreach (var prop in this.GetType().GetProperties())
      {
        prop.SetValue(this, r.GetValue(r.GetOrdinal(prop.Name)));
      }
    }
    public CvErrorCacheMessagesFailure()
    {
    }

    [Column(Storage = "_argCount", Name = "ArgCount", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int ArgCount
    {
      get
      {
        return this._argCount;
      }
      set
      {
        if ((this._argCount != value))
        {
          this._argCount = value;
        }
      }
    }
    [Column(Storage = "_argPos", Name = "ArgPos", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int ArgPos
    {
      get
      {
        return this._argPos;
      }
      set
      {
        if ((this._argPos != value))
        {
          this._argPos = value;
        }
      }
    }
    [Column(Storage = "_data", Name = "data", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string Data
    {
      get
      {
        return this._data;
      }
      set
      {
        if ((this._data != value))
        {
          this._data = value;
        }
      }
    }
    [Column(Storage = "_errorType", Name = "errorType", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int ErrorType
    {
      get
      {
        return this._errorType;
      }
      set
      {
        if ((this._errorType != value))
        {
          this._errorType = value;
        }
      }
    }
    [Column(Storage = "_fullFmtSpec", Name = "FullFmtSpec", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string FullFmtSpec
    {
      get
      {
        return this._fullFmtSpec;
      }
      set
      {
        if ((this._fullFmtSpec != value))
        {
          this._fullFmtSpec = value;
        }
      }
    }
    [Column(Storage = "_jobID", Name = "jobId", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string JobID
    {
      get
      {
        return this._jobID;
      }
      set
      {
        if ((this._jobID != value))
        {
          this._jobID = value;
        }
      }
    }
    [Column(Storage = "_subsystemID", Name = "SubsystemID", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int SubsystemID
    {
      get
      {
        return this._subsystemID;
      }
      set
      {
        if ((this._subsystemID != value))
        {
          this._subsystemID = value;
        }
      }
    }
    [Column(Storage = "_messageNum", Name = "MessageNum", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageNum
    {
      get
      {
        return this._messageNum;
      }
      set
      {
        if ((this._messageNum != value))
        {
          this._messageNum = value;
        }
      }
    }
    [Column(Storage = "_message", Name = "Message", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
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
    [Column(Storage = "_msgID", Name = "msgId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MsgID
    {
      get
      {
        return this._msgID;
      }
      set
      {
        if ((this._msgID != value))
        {
          this._msgID = value;
        }
      }
    }
  }

  /// <summary>
  /// Row shape that joins message fields (MessageID, MessageNum, MessageText, MessageType) with
  /// FailureID, FailureType, JobID, SubsystemID and TimeSource.
  /// </summary>
  [Table(Name = "main.cvMessagesMetadata")]
  public class CvMessagesMetadata
  {
    int _failureID;
    int _failureType;
    string _jobID;
    int _messageID;
    int _subsystemID;
    int _messageNum;
    string _messageText;
    int _messageType;
    int _timeSource;
    /// <summary>
    /// Null columns are skipped rather than assigned. A null failureId leaves FailureID at 0 and a
    /// null messagetext leaves MessageText null, so a stored 0 and a null look the same afterwards.
    /// Non-null values still need a runtime type the property accepts.
    /// </summary>
    public CvMessagesMetadata(System.Data.Common.DbDataReader r)
    {
      foreach (var prop in this.GetType().GetProperties())
      {
        // GetOrdinal runs twice per property, once for the null test and once for the read, so
        // each name lookup costs double here.
        if (!r.IsDBNull(r.GetOrdinal(prop.Name)))
        {
          prop.SetValue(this, r.GetValue(r.GetOrdinal(prop.Name)));
        }
      }
    }
    public CvMessagesMetadata()
    {
    }

    [Column(Storage = "_failureID", Name = "failureId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int FailureID
    {
      get
      {
        return this._failureID;
      }
      set
      {
        if ((this._failureID != value))
        {
          this._failureID = value;
        }
      }
    }
    [Column(Storage = "_failureType", Name = "failureType", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int FailureType
    {
      get
      {
        return this._failureType;
      }
      set
      {
        if ((this._failureType != value))
        {
          this._failureType = value;
        }
      }
    }
    [Column(Storage = "_jobID", Name = "jobId", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string JobID
    {
      get
      {
        return this._jobID;
      }
      set
      {
        if ((this._jobID != value))
        {
          this._jobID = value;
        }
      }
    }
    [Column(Storage = "_messageID", Name = "messageId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageID
    {
      get
      {
        return this._messageID;
      }
      set
      {
        if ((this._messageID != value))
        {
          this._messageID = value;
        }
      }
    }
    [Column(Storage = "_subsystemID", Name = "SubsystemID", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int SubsystemID
    {
      get
      {
        return this._subsystemID;
      }
      set
      {
        if ((this._subsystemID != value))
        {
          this._subsystemID = value;
        }
      }
    }
    [Column(Storage = "_messageNum", Name = "MessageNum", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageNum
    {
      get
      {
        return this._messageNum;
      }
      set
      {
        if ((this._messageNum != value))
        {
          this._messageNum = value;
        }
      }
    }
    [Column(Storage = "_messageText", Name = "messagetext", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string MessageText
    {
      get
      {
        return this._messageText;
      }
      set
      {
        if ((this._messageText != value))
        {
          this._messageText = value;
        }
      }
    }
    [Column(Storage = "_messageType", Name = "messageType", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageType
    {
      get
      {
        return this._messageType;
      }
      set
      {
        if ((this._messageType != value))
        {
          this._messageType = value;
        }
      }
    }
    [Column(Storage = "_timeSource", Name = "timeSource", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int TimeSource
    {
      get
      {
        return this._timeSource;
      }
      set
      {
        if ((this._timeSource != value))
        {
          this._timeSource = value;
        }
      }
    }
  }
  /// <summary>
  /// Shares most column names with CvMessagesMetadata but drops FailureID and TimeSource and adds
  /// ServEndDate.
  /// </summary>
  [Table(Name = "main.cvFailureMessages")]
  public class CvFailureMessages
  {
    int _failureType;
    string _jobID;
    int _messageID;
    int _subsystemID;
    int _messageNum;
    string _messageText;
    int _messageType;
    int _servEndDate;
    /// <summary>
    /// Unlike CvMessagesMetadata, nulls are not skipped here, so a null in any of the eight columns
    /// makes SetValue throw.
    /// </summary>
    public CvFailureMessages(System.Data.Common.DbDataReader r)
    {
      foreach (var prop in this.GetType().GetProperties())
      {
        prop.SetValue(this, r.GetValue(r.GetOrdinal(prop.Name)));
      }
    }
    public CvFailureMessages()
    {
    }

    [Column(Storage = "_failureType", Name = "failureType", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int FailureType
    {
      get
      {
        return this._failureType;
      }
      set
      {
        if ((this._failureType != value))
        {
          this._failureType = value;
        }
      }
    }
    [Column(Storage = "_jobID", Name = "jobId", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string JobID
    {
      get
      {
        return this._jobID;
      }
      set
      {
        if ((this._jobID != value))
        {
          this._jobID = value;
        }
      }
    }
    [Column(Storage = "_messageID", Name = "messageId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageID
    {
      get
      {
        return this._messageID;
      }
      set
      {
        if ((this._messageID != value))
        {
          this._messageID = value;
        }
      }
    }
    [Column(Storage = "_subsystemID", Name = "SubsystemID", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int SubsystemID
    {
      get
      {
        return this._subsystemID;
      }
      set
      {
        if ((this._subsystemID != value))
        {
          this._subsystemID = value;
        }
      }
    }
    [Column(Storage = "_messageNum", Name = "MessageNum", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageNum
    {
      get
      {
        return this._messageNum;
      }
      set
      {
        if ((this._messageNum != value))
        {
          this._messageNum = value;
        }
      }
    }
    [Column(Storage = "_messageText", Name = "messagetext", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string MessageText
    {
      get
      {
        return this._messageText;
      }
      set
      {
        if ((this._messageText != value))
        {
          this._messageText = value;
        }
      }
    }
    [Column(Storage = "_messageType", Name = "messageType", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int MessageType
    {
      get
      {
        return this._messageType;
      }
      set
      {
        if ((this._messageType != value))
        {
          this._messageType = value;
        }
      }
    }
    /// <summary>
    /// ServEndDate is held as an int, so the reader must supply a value assignable to int for this
    /// column, not a date object or a long.
    /// </summary>
    [Column(Storage = "_servEndDate", Name = "servEndDate", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int ServEndDate
    {
      get
      {
        return this._servEndDate;
      }
      set
      {
        if ((this._servEndDate != value))
        {
          this._servEndDate = value;
        }
      }
    }
  }

  /// <summary>
  /// Row shape with two optional megabyte counts, a LibraryID and three text columns
  /// (MasterPoolName, type, mediaType).
  /// </summary>
  [Table(Name = "main.cvMediaPoolData")]
  public class CvMediaPoolData
  {
    /// <summary>
    /// The two MB counts are Nullable&lt;long&gt;, so a null column that the constructor leaves
    /// unassigned reads as null instead of 0.
    /// </summary>
    Nullable<long> _byteCountMb;
    Nullable<long> _capacityMb;
    int _libraryID;
    string _masterPoolName;
    string _type;
    string _mediaType;
    /// <summary>
    /// Skips null columns. For a non-null ByteCountMB or CapacityMB, a boxed long is accepted by
    /// the Nullable&lt;long&gt; property, so 2048L becomes ByteCountMb = 2048. A null LibraryId
    /// leaves LibraryID at 0.
    /// </summary>
    public CvMediaPoolData(System.Data.Common.DbDataReader r)
    {
      foreach (var prop in this.GetType().GetProperties())
      {
        if (!r.IsDBNull(r.GetOrdinal(prop.Name)))
        {
          prop.SetValue(this, r.GetValue(r.GetOrdinal(prop.Name)));
        }
      }
    }
    public CvMediaPoolData()
    {
    }

    /// <summary>
    /// CanBeNull is left at its default of true here, which matches the nullable property type.
    /// </summary>
    [Column(Storage = "_byteCountMb", Name = "ByteCountMB", DbType = "integer", AutoSync = AutoSync.Never)]
    [DebuggerNonUserCode()]
    public Nullable<long> ByteCountMb
    {
      get
      {
        return this._byteCountMb;
      }
      set
      {
        // For Nullable<long> the != is lifted: null against 5 counts as different and null against
        // null as equal, so a change either to or from null is stored.
        if ((this._byteCountMb != value))
        {
          this._byteCountMb = value;
        }
      }
    }
    [Column(Storage = "_capacityMb", Name = "CapacityMB", DbType = "integer", AutoSync = AutoSync.Never)]
    [DebuggerNonUserCode()]
    public Nullable<long> CapacityMb
    {
      get
      {
        return this._capacityMb;
      }
      set
      {
        if ((this._capacityMb != value))
        {
          this._capacityMb = value;
        }
      }
    }
    [Column(Storage = "_libraryID", Name = "LibraryId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int LibraryID
    {
      get
      {
        return this._libraryID;
      }
      set
      {
        if ((this._libraryID != value))
        {
          this._libraryID = value;
        }
      }
    }
    [Column(Storage = "_masterPoolName", Name = "MasterPoolName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string MasterPoolName
    {
      get
      {
        return this._masterPoolName;
      }
      set
      {
        if ((this._masterPoolName != value))
        {
          this._masterPoolName = value;
        }
      }
    }
    /// <summary>
    /// The property is named Type, so inside this class the bare name Type means this property
    /// rather than System.Type.
    /// </summary>
    [Column(Storage = "_type", Name = "type", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string Type
    {
      get
      {
        return this._type;
      }
      set
      {
        if ((this._type != value))
        {
          this._type = value;
        }
      }
    }
    [Column(Storage = "_mediaType", Name = "mediaType", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string MediaType
    {
      get
      {
        return this._mediaType;
      }
      set
      {
        if ((this._mediaType != value))
        {
          this._mediaType = value;
        }
      }
    }
  }

  /// <summary>
  /// Single-column row shape; the reader constructor looks up only SwVersion.
  /// </summary>
  [Table(Name = "main.cvVersionData")]
  public class CvVersionData
  {
    string _swVersion;
    /// <summary>
    /// With no null check, a null SwVersion throws instead of leaving the property null.
    /// </summary>
    public CvVersionData(System.Data.Common.DbDataReader r)
    {
      foreach (var prop in this.GetType().GetProperties())
      {
        prop.SetValue(this, r.GetValue(r.GetOrdinal(prop.Name)));
      }
    }
    public CvVersionData()
    {
    }

    [Column(Storage = "_swVersion", Name = "SwVersion", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string SwVersion
    {
      get
      {
        return this._swVersion;
      }
      set
      {
        if ((this._swVersion != value))
        {
          this._swVersion = value;
        }
      }
    }
  }

  /// <summary>
  /// Row shape for one volume: its name, library and master pool names, an int CreationTime and two
  /// long space totals in MB.
  /// </summary>
  [Table(Name = "main.cvVolumeData")]
  public class CvVolumeData
  {
    /// <summary>
    /// CreationTime is an int while both space totals are long, so the reader must return values
    /// assignable to those types for the matching columns.
    /// </summary>
    int _creationTime;
    string _libraryName;
    string _masterPoolName;
    long _totalFreeSpaceMb;
    long _totalSpaceMb;
    string _volumeName;
    /// <summary>
    /// Copies all six values unconverted and without null checks, so every column must be present,
    /// non-null and of a fitting type.
    /// </summary>
    public CvVolumeData(System.Data.Common.DbDataReader r)
    {
      foreach (var prop in this.GetType().GetProperties())
      {
        prop.SetValue(this, r.GetValue(r.GetOrdinal(prop.Name)));
      }
    }
    public CvVolumeData()
    {
    }

    [Column(Storage = "_creationTime", Name = "CreationTime", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public int CreationTime
    {
      get
      {
        return this._creationTime;
      }
      set
      {
        if ((this._creationTime != value))
        {
          this._creationTime = value;
        }
      }
    }
    [Column(Storage = "_libraryName", Name = "LibraryName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string LibraryName
    {
      get
      {
        return this._libraryName;
      }
      set
      {
        if ((this._libraryName != value))
        {
          this._libraryName = value;
        }
      }
    }
    [Column(Storage = "_masterPoolName", Name = "MasterPoolName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
    public string MasterPoolName
    {
      get
      {
        return this._masterPoolName;
      }
      set
      {
        if ((this._masterPoolName != value))
        {
          this._masterPoolName = value;
        }
      }
    }
    /// <summary>
    /// Unlike the Nullable&lt;long&gt; counts in CvMediaPoolData, these totals are plain long, so a
    /// null total makes the constructor throw instead of yielding null.
    /// </summary>
    [Column(Storage = "_totalFreeSpaceMb", Name = "TotalFreeSpaceMB", DbType = "integer", AutoSync = AutoSync.Never)]
    [DebuggerNonUserCode()]
    public long TotalFreeSpaceMb
    {
      get
      {
        return this._totalFreeSpaceMb;
      }
      set
      {
        if ((this._totalFreeSpaceMb != value))
        {
          this._totalFreeSpaceMb = value;
        }
      }
    }
    [Column(Storage = "_totalSpaceMb", Name = "TotalSpaceMB", DbType = "integer", AutoSync = AutoSync.Never)]
    [DebuggerNonUserCode()]
    public long TotalSpaceMb
    {
      get
      {
        return this._totalSpaceMb;
      }
      set
      {
        if ((this._totalSpaceMb != value))
        {
          this._totalSpaceMb = value;
        }
      }
    }
    [Column(Storage = "_volumeName", Name = "VolumeName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    [DebuggerNonUserCode()]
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
  }
}
