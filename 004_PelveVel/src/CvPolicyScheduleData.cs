/*
 * Holds one row of main.cvPolicyScheduleData: a client name, CommCell id and name, backup day,
 * type and pattern, and a schedule id, name, policy and task. LINQ to SQL fills it through the
 * Column Names and Storage fields. The DbDataReader constructor assigns through the setters,
 * looking columns up by property name. That constructor skips NULL columns, so missing values stay
 * at their defaults.
 */
using System.Data.Linq.Mapping;

namespace PelveVel
{
    [Table(Name = "main.cvPolicyScheduleData")]
    public class CvPolicyScheduleData
    {
        private string _clientName;
        private string _commCellID;
        private string _commCellName;
        private string _schEDbAckupDay;
        private string _schEDbAckupType;
        private string _schEDpAttern;
        private int _scheduleID;
        private string _scheduleName;
        private string _schedulePolicy;
        private string _scheduleTask;

        /// <summary>
        /// Tests each column for NULL before assigning it. A NULL text column leaves null, and a
        /// NULL ScheduleID leaves 0, which cannot be told apart from a stored 0. A property whose
        /// name has no column still makes GetOrdinal fail.
        /// </summary>
        public CvPolicyScheduleData(System.Data.Common.DbDataReader r)
        {
            foreach (System.Reflection.PropertyInfo item in GetType().GetProperties())
            {
                if (!r.IsDBNull(r.GetOrdinal(item.Name)))
                    item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
            }
        }

        public CvPolicyScheduleData()
        {
        }

        [Column(Storage = "_clientName", Name = "clientName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientName
        {
            get => _clientName;
            set
            {
                if (!(_clientName == value))
                {
                    _clientName = value;
                }
            }
        }

        /// <summary>
        /// CanBeNull is left unset, so the LINQ to SQL mapping allows NULL here. CommCellID and
        /// CommCellName are the only columns in this class declared that way, and CommCellID is
        /// held as text.
        /// </summary>
        [Column(Storage = "_commCellID", Name = "CommCellID", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CommCellID
        {
            get => _commCellID;
            set
            {
                if (!(_commCellID == value))
                {
                    _commCellID = value;
                }
            }
        }

        [Column(Storage = "_commCellName", Name = "CommCellName", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CommCellName
        {
            get => _commCellName;
            set
            {
                if (!(_commCellName == value))
                {
                    _commCellName = value;
                }
            }
        }

        /// <summary>
        /// The column is named schedbackupday, but the reader constructor looks it up as
        /// SCHeDBackupDay, the property name. The same holds for schedbackuptype and schedpattern
        /// below.
        /// </summary>
        [Column(Storage = "_schEDbAckupDay", Name = "schedbackupday", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string SCHeDBackupDay
        {
            get => _schEDbAckupDay;
            set
            {
                if (!(_schEDbAckupDay == value))
                {
                    _schEDbAckupDay = value;
                }
            }
        }

        [Column(Storage = "_schEDbAckupType", Name = "schedbackuptype", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string SCHeDBackupType
        {
            get => _schEDbAckupType;
            set
            {
                if (!(_schEDbAckupType == value))
                {
                    _schEDbAckupType = value;
                }
            }
        }

        [Column(Storage = "_schEDpAttern", Name = "schedpattern", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string SCHeDPattern
        {
            get => _schEDpAttern;
            set
            {
                if (!(_schEDpAttern == value))
                {
                    _schEDpAttern = value;
                }
            }
        }

        /// <summary>
        /// ScheduleID is the only integer column here. The reader must supply it as an Int32,
        /// because SetValue does not narrow a wider value.
        /// </summary>
        [Column(Storage = "_scheduleID", Name = "scheduleId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int ScheduleID
        {
            get => _scheduleID;
            set
            {
                if (_scheduleID != value)
                {
                    _scheduleID = value;
                }
            }
        }

        /// <summary>
        /// The column scheduleName differs from the property ScheduleName only in case, and so do
        /// clientName, scheduleId, schedulePolicy and scheduleTask.
        /// </summary>
        [Column(Storage = "_scheduleName", Name = "scheduleName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ScheduleName
        {
            get => _scheduleName;
            set
            {
                if (!(_scheduleName == value))
                {
                    _scheduleName = value;
                }
            }
        }

        [Column(Storage = "_schedulePolicy", Name = "schedulePolicy", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string SchedulePolicy
        {
            get => _schedulePolicy;
            set
            {
                if (!(_schedulePolicy == value))
                {
                    _schedulePolicy = value;
                }
            }
        }

        /// <summary>
        /// ScheduleTask maps to the scheduleTask column like the other text properties.
        /// </summary>
        [Column(Storage = "_scheduleTask", Name = "scheduleTask", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ScheduleTask
        {
            get => _scheduleTask;
            set
            {
                if (!(_scheduleTask == value))
                {
                    _scheduleTask = value;
                }
            }
        }
    }
}
