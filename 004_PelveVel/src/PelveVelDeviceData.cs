/*
 * Holds one drive record and fills it from a CvDeviceData row in Populate. Dump writes the drive's
 * name, library and type to the debug log.
 */
using System;
using System.Linq;

using Selrifen.ManagedAPI;

namespace PelveVel
{
    /// <summary>
    /// Stores drive data from a PelveVel Database
    /// Query.
    /// </summary>
    class PelveVelDeviceData
    {
        #region DriveData Mutators
        public string DeviceName { get; set; }
        public long InventoryId { get; set; }
        public string LibraryName { get; set; }

        public string MediaServerName { get; set; }

        public string TypeName { get; set; }

        //{0=Enabled, 1=Disabled}
        public long Status { get; set; }
        #endregion
        #region Functions
        /// <summary>
        /// Dumps a drive data to the log.
        /// </summary>
        public void Dump()
        {
            Logger.LogDebug("PelveVel: Added device " + DeviceName);
            Logger.LogDebug("Library Name: " + LibraryName);
            Logger.LogDebug("Type Name: " + TypeName);
            Logger.LogDebug("------------------------------------------");
        }
        #endregion

        #region Populate
        public void Populate(CvDeviceData data)
        {
            DeviceName = data.DriveName;
            // InventoryId is always 1, and MediaServerName is never set here.
            InventoryId = 1;
            LibraryName = data.AliasName;
            TypeName = data.DriveTypeName;
            // Status inverts the source flag: DriveEnabled 1 gives Status 0, and any other value,
            // such as 0, gives 1.
            if (data.DriveEnabled == 1)
                Status = 0;
            else
                Status = 1;
        }
        #endregion
    }
}
