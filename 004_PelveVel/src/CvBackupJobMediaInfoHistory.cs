/*
 * Maps one backup-job media history row, a job ID plus library, pool, drive pool, device and
 * volume names, to an object. LINQ to SQL uses the Table and Column attributes, and the
 * constructor copies the current row of an open DbDataReader into the public properties by
 * reflection. That reader path finds each column by the C# property name, not by the attribute's
 * Name, and skips NULL columns. Setters only store a changed value and raise no notifications.
 */
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Reflection;


namespace PelveVel
{
    [Table(Name="main.CvBackupJobMediaInfoHistory")]
    public class CvBackupJobMediaInfoHistory
    {
        /// <summary>
        /// Backing fields named in each Column attribute's Storage setting; LINQ to SQL reads and
        /// writes these fields directly, so rows it loads bypass the setters.
        /// </summary>
        private int _jobId;
        private string _libraryName;
        private string _poolName;
        private string _drivePoolName;
        private string _deviceName;
        private string _volumenName;

        /// <summary>
        /// Reads the reader's current row, so the caller must already have called Read. Every
        /// public property needs a column of the same name or GetOrdinal throws, so adding a
        /// property also means selecting that column in every query that feeds this constructor.
        /// </summary>
        public CvBackupJobMediaInfoHistory(DbDataReader r)
        {
            foreach (PropertyInfo item in this.GetType().GetProperties())
            {
                // A NULL column is skipped, so a string property stays null and JobId stays 0
                // instead of receiving DBNull.
                if (!r.IsDBNull(r.GetOrdinal(item.Name)))
                {
                    // The value is assigned without conversion, so the reader must already return
                    // a type assignable to the property, such as string for the text columns.
                    item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
                }
            }
        }
        /// <summary>
        /// Creates an instance without a reader, for code or a mapper that sets the properties
        /// afterwards.
        /// </summary>
        public CvBackupJobMediaInfoHistory()
        {
        }

        /// <summary>
        /// CanBeNull=false declares the column non-nullable to the mapper, and AutoSync=Never means
        /// LINQ to SQL does not read the value back after an insert or update.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobId", Name="jobid", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int JobId
        {
            get
            {
                return this._jobId;
            }
            set
            {
                // The value is stored only when it changes; with no notification here, the
                // comparison just avoids a redundant store.
                if ((this._jobId != value))
                {
                    this._jobId = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(AutoSync=AutoSync.Never, Name="libraryname", DbType="text", Storage="_libraryName", CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolName", Name="poolname", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string PoolName
        {
            get
            {
                return this._poolName;
            }
            set
            {
                if ((this._poolName != value))
                {
                    this._poolName = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_drivePoolName", Name="drivepoolname", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DrivePoolName
        {
            get
            {
                return this._drivePoolName;
            }
            set
            {
                if ((this._drivePoolName != value))
                {
                    this._drivePoolName = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceName", Name="devicename", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DeviceName
        {
            get
            {
                return this._deviceName;
            }
            set
            {
                if ((this._deviceName != value))
                {
                    this._deviceName = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumenName", Name="volumenname", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string VolumenName
        {
            get
            {
                return this._volumenName;
            }
            set
            {
                if ((this._volumenName != value))
                {
                    this._volumenName = value;
                }
            }
        }
    }
}
