/*
 * Represents one server message row: client, error type, job ID, message text, message ID and time
 * source. It is mapped to a table through LINQ to SQL attributes or filled from the current row of
 * a DbDataReader, where each non-NULL value is converted to the property type before it is
 * assigned through the setter. Setters only store changed values and raise no notifications.
 */
using System;
using System.Linq.Expressions;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Reflection;


namespace PelveVel
{
    [Table(Name = "main.cvServerMessage")]
    public class CvServerMessage {
        /// <summary>
        /// Backing fields named in the Storage settings, which LINQ to SQL writes directly when it
        /// loads rows.
        /// </summary>
        private string _client;
    private int _errorType;
    private int _jobID;
    private string _message;
    private int _messageID;
    private int _timeSource;


        /// <summary>
        /// Copies each public property from the reader column of the same name. There is no
        /// IsDBNull check, so a NULL in any column makes SetValue throw on DBNull. Non-NULL values
        /// are converted to the property type, so an integer column returned as Int64 fills the int
        /// properties. A missing column makes GetOrdinal throw.
        /// </summary>
        public CvServerMessage(DbDataReader r)
    {
            foreach (PropertyInfo item in GetType().GetProperties())
            {
                // GetOrdinal is given the property name, so the reader must expose columns that
                // match Client, ErrorType, JobID, Message, MessageID and TimeSource under the
                // provider's name lookup.
                object value = r.GetValue(r.GetOrdinal(item.Name));
                // Convert.ChangeType is tried only on real values; a DBNull goes to the assignment
                // below unchanged.
                if (!(value is DBNull))
                {
                    // For example, a messageId read as Int64 17 becomes Int32 17, an Int64 above
                    // int.MaxValue throws OverflowException, and text columns stay strings.
                    value = Convert.ChangeType(value, item.PropertyType);
                }
                item.SetValue(this, value, null);
            }
        }

        /// <summary>
        /// Empty instance with null strings and zero numbers, for code or a mapper that sets
        /// properties itself.
        /// </summary>
        public CvServerMessage() { }

        /// <summary>
        /// CHAR(128) only tells LINQ to SQL the column's database type; the property itself neither
        /// trims nor pads the string.
        /// </summary>
        [Column(Storage = "_client", Name = "client", DbType = "CHAR(128)", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string Client {
            get {
              return this._client;
            }
            set {
              if ((this._client != value))
                {
                this._client = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(AutoSync=AutoSync.Never, Name="errorType", DbType="integer", Storage="_errorType", CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int ErrorType {
            get {
                return this._errorType;
            }
            set {
                if ((this._errorType != value))
                {
                    this._errorType = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobID", Name="jobId", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int JobID {
            get {
                return this._jobID;
            }
            set {
                if ((this._jobID != value))
                {
                    this._jobID = value;
                }
            }
        }
        
        /// <summary>
        /// The column name Message is capitalized, unlike its neighbours; the reader constructor
        /// looks it up by the property name anyway.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(AutoSync=AutoSync.Never, Name="Message", DbType="text", Storage="_message", CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Message {
            get {
                return this._message;
            }
            set {
                if ((this._message != value))
                {
                    this._message = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(AutoSync=AutoSync.Never, Name="messageId", DbType="integer", Storage="_messageID", CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int MessageID {
            get {
                return this._messageID;
            }
            set {
                if ((this._messageID != value))
                {
                    this._messageID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(AutoSync=AutoSync.Never, Name="timesource", DbType="integer", Storage="_timeSource", CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int TimeSource {
            get {
                return this._timeSource;
            }
            set {
                if ((this._timeSource != value))
                {
                    this._timeSource = value;
                }
            }
        }
    }
}
