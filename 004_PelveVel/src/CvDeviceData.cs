/*
 * Carries one row of main.cvDeviceData: four text names and two integer flags describing a drive.
 * The row is filled either by LINQ to SQL through the Column attributes or by the DbDataReader
 * constructor. LINQ to SQL fills the Storage fields directly and skips the setters. The reader
 * constructor assigns through each setter, matching columns by property name. Every Column Name
 * here equals its property name, so both paths read the same columns.
 */
using System.Data.Linq.Mapping;

namespace PelveVel
{
    [Table(Name = "main.cvDeviceData")]
    public class CvDeviceData
    {
        private string _aliasName;

        private int _driveBroken;

        private int _driveEnabled;

        private string _driveName;

        private string _driveTypeName;

        private string _libraryName;

        /// <summary>
        /// Reflection assigns each reader value without converting it. DriveBroken and DriveEnabled
        /// therefore need an Int32, and SetValue throws if it receives an Int64 or a DBNull. A
        /// property with no column of its name also makes GetOrdinal fail.
        /// </summary>
        public CvDeviceData(System.Data.Common.DbDataReader r)
        {
            foreach (System.Reflection.PropertyInfo item in GetType().GetProperties())
                item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
        }

        public CvDeviceData()
        {
        }

        [Column(Storage = "_aliasName", Name = "AliasName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string AliasName
        {
            get => _aliasName;
            set
            {
                if (!(_aliasName == value))
                {
                    _aliasName = value;
                }
            }
        }

        /// <summary>
        /// The column is held as an int, not a bool, so any integer the column holds is kept
        /// unchanged.
        /// </summary>
        [Column(Storage = "_driveBroken", Name = "DriveBroken", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int DriveBroken
        {
            get => _driveBroken;
            set
            {
                // The guard only avoids rewriting an equal value. An unequal value is always
                // stored.
                if (_driveBroken != value)
                {
                    _driveBroken = value;
                }
            }
        }

        [Column(Storage = "_driveEnabled", Name = "DriveEnabled", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int DriveEnabled
        {
            get => _driveEnabled;
            set
            {
                if (_driveEnabled != value)
                {
                    _driveEnabled = value;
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

        [Column(Storage = "_driveTypeName", Name = "DriveTypeName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DriveTypeName
        {
            get => _driveTypeName;
            set
            {
                if (!(_driveTypeName == value))
                {
                    _driveTypeName = value;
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
    }
}
