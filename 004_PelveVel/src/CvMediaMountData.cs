/*
 * Describes one row of main.cvMediaMountData: device, drive, library, media and volume names, a
 * finish time and an integer duration. LINQ to SQL loads the row through the Column mappings and
 * fills the Storage fields directly. The DbDataReader constructor assigns through the setters by
 * property name. Only DeviceName's column name, devicename, differs from its property name, and
 * only in case.
 */
using System.Data.Linq.Mapping;

namespace PelveVel
{
    [Table(Name = "main.cvMediaMountData")]
    public class CvMediaMountData
    {
        private string _deviceName;

        private string _driveName;

        private string _libraryName;

        private string _mediaName;

        private System.DateTime _mountFinishTime;

        private int _timeTaken;

        private string _volumeName;

        /// <summary>
        /// Every property, including MountFinishTime, must find a same-named, non-NULL column. The
        /// reader must supply a DateTime for MountFinishTime and an Int32 for TimeTaken, or
        /// SetValue throws.
        /// </summary>
        public CvMediaMountData(System.Data.Common.DbDataReader r)
        {
            foreach (System.Reflection.PropertyInfo item in GetType().GetProperties())
                item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
        }

        public CvMediaMountData()
        {
        }

        [Column(Storage = "_deviceName", Name = "devicename", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DeviceName
        {
            get => _deviceName;
            set
            {
                if (!(_deviceName == value))
                {
                    _deviceName = value;
                }
            }
        }

        [Column(Storage = "_driveName", Name = "DriveName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DriveName
        {
            get => _driveName;
            set
            {
                if (!(_driveName == value))
                {
                    _driveName = value;
                }
            }
        }

        [Column(Storage = "_libraryName", Name = "LibraryName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string LibraryName
        {
            get => _libraryName;
            set
            {
                if (!(_libraryName == value))
                {
                    _libraryName = value;
                }
            }
        }

        [Column(Storage = "_mediaName", Name = "MediaName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string MediaName
        {
            get => _mediaName;
            set
            {
                if (!(_mediaName == value))
                {
                    _mediaName = value;
                }
            }
        }

        /// <summary>
        /// The datetime column maps to a non-nullable DateTime, so LINQ to SQL needs a value in
        /// every row.
        /// </summary>
        [Column(Storage = "_mountFinishTime", Name = "MountFinishTime", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.DateTime MountFinishTime
        {
            get => _mountFinishTime;
            set
            {
                // DateTime's != operator compares only Ticks and ignores Kind. A value that
                // differs only in Kind, such as Utc against Local with equal ticks, is therefore
                // not stored.
                var dateTime = _mountFinishTime;
                if (dateTime != value)
                {
                    _mountFinishTime = value;
                }
            }
        }

        /// <summary>
        /// TimeTaken is an integer duration whose unit this class does not fix.
        /// </summary>
        [Column(Storage = "_timeTaken", Name = "TimeTaken", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int TimeTaken
        {
            get => _timeTaken;
            set
            {
                if (_timeTaken != value)
                {
                    _timeTaken = value;
                }
            }
        }

        /// <summary>
        /// VolumeName maps to its column as the other text properties do.
        /// </summary>
        [Column(Storage = "_volumeName", Name = "VolumeName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string VolumeName
        {
            get => _volumeName;
            set
            {
                if (!(_volumeName == value))
                {
                    _volumeName = value;
                }
            }
        }
    }
}
