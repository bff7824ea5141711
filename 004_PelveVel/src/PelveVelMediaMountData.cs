/*
 * Holds one media mount record, filled from a CvMediaMountData row by Populate and logged by Dump
 * as library/volume/device. Populate works out the mount and unmount dates from the finish time
 * and the seconds taken, both converted to Selrifen dates. MediaServerName is not set.
 */
using System;

using Selrifen.ManagedAPI;

namespace PelveVel
{
    class PelveVelMediaMountData
    {
        #region ImageData Mutators

        public string LibraryName { get; set; }

        public string VolumeName { get; set; }

        public string DeviceName { get; set; }

        public string MediaServerName { get; set; }

        public long MountDate { get; set; }

        public long UnmountDate { get; set; }

        public DateTime CompletionDate { get; set; }
        #endregion
        #region Functions
        /// <summary>
        /// Dumps a PelveVelMediaMountData object to the log.
        /// </summary>
        public void Dump()
        {
            Logger.LogDebug(string.Format("PelveVel: Collected Media Mount {0}/{1}/{2}",
                LibraryName, VolumeName, DeviceName));
        }
        #endregion
        #region Populate
        public void Populate(CvMediaMountData data)
        {
            Logger.LogInfo("Populating (parsing) a PelveVel media mount job...");
            LibraryName = data.LibraryName;
            VolumeName = data.VolumeName;
            DeviceName = data.DeviceName;
            DateTime completionDate = data.MountFinishTime;
            int secondsTaken = data.TimeTaken;
            // Mount time is the finish time minus TimeTaken seconds. For example, a finish of
            // 10:05:00 with 300 seconds gives a mount at 10:00:00 and an unmount at 10:05:00.
            MountDate = SelrifenUtils.ToSelrifenDate(completionDate.Subtract(new TimeSpan(0, 0, secondsTaken)));
            UnmountDate = SelrifenUtils.ToSelrifenDate(completionDate);
            CompletionDate = (completionDate);
        }
        #endregion
    }
}
