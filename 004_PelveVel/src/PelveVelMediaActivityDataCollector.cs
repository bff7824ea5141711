/*
 * Reads media mount records from a repository file, turns each into a MediaMount row tagged with
 * the plugin's server, and bulk-inserts the rows through the plugin's repository.
 * CollectMediaActivity drives the flow: it opens the file, walks every mount record through
 * CollectMediaActivityData and AddMediaMount, inserts both lists, and then stores the latest
 * completion date it saw. The mount and error lists come from the caller at construction, so rows
 * added here land in the caller's own lists. The latest completion date is a field that can only
 * rise while records are collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Dol = DbLinq.Sqlite.SQLiteDataContext;
using System.Data.Linq;

namespace PelveVel
{
    class PelveVelMediaActivityDataCollector : SelrifenPlugin
    {
        PelveVelPlugin plugin;

        List<MediaMount> mediaMountList;
        List<MediaError> mediaErrorList;

        /// <summary>
        /// Highest converted completion date seen among the added mounts; it is saved under the
        /// "mount" key after the inserts.
        /// </summary>
        long latestCompletionDateMount;

        void CollectMediaActivityData(CvRepository CvRep)
        {
            foreach (CvVersionData cvVersionData in CvRep.CvVersionData)
                Logger.LogDomInfo("PelveVel: Server version is {0}", cvVersionData.SwVersion);

            Logger.LogDomInfo("PelveVel: Collecting media activity data ...\n");

            foreach (CvMediaMountData mediaMountData in CvRep.CvMediaMountData)
            {
                var pelveVelMediaMountData = new PelveVelMediaMountData();

                // Populate fills the wrapper from the source record; the server name is set
                // afterwards, so it is the plugin's value that reaches the MediaMount row.
                pelveVelMediaMountData.Populate(mediaMountData);
                pelveVelMediaMountData.MediaServerName = plugin.Server;
                pelveVelMediaMountData.Dump();

                AddMediaMount(pelveVelMediaMountData);
            }
        }
        private void AddMediaMount(PelveVelMediaMountData mediaMountData)
        {
            var mediaMount = new MediaMount()
            {
                LibraryName = mediaMountData.LibraryName,
                VolumeName = mediaMountData.VolumeName,
                DeviceName = mediaMountData.DeviceName,
                MediaServerName = mediaMountData.MediaServerName,
                MountDate = mediaMountData.MountDate,
                UnmountDate = mediaMountData.UnmountDate
            };

            mediaMountList.Add(mediaMount);

            var utc_date = SelrifenUtils.ToSelrifenDate(mediaMountData.CompletionDate);
            // Only a strictly later date replaces the stored one, so a repeated date leaves both
            // the field and the log unchanged.
            if (utc_date > latestCompletionDateMount)
            {
                Logger.LogInfo("Updating LCD (latestcompletiondate) to: {0}", mediaMountData.CompletionDate);
                latestCompletionDateMount = utc_date;
            }
        }
        public long LatestCompletionDateMount
        {
            get { return latestCompletionDateMount; }
        }
        public PelveVelMediaActivityDataCollector(PelveVelPlugin plugin, ref List<MediaMount> mediaMountList, ref List<MediaError> mediaErrorList)
        {
            DateTime date = DateTime.MinValue;
            // Starts from DateTime.MinValue, so the first mount whose converted completion date
            // compares greater takes over.
            latestCompletionDateMount = SelrifenUtils.ToSelrifenDate(date.ToUniversalTime());

            this.plugin = plugin;
            this.mediaMountList = mediaMountList;
            this.mediaErrorList = mediaErrorList;
        }

        public void CollectMediaActivity(string file)
        {
            Logger.LogInfo("Collecting media activity from PelveVel server...");

            CvRepository repository = new CvRepository(file);

            CollectMediaActivityData(repository);

            plugin.Repository.MediaMount.BulkInsert(mediaMountList);
            plugin.Repository.MediaError.BulkInsert(mediaErrorList);

            // Runs only after both inserts and stores the value built up during collection.
            plugin.Repository.SetLatestCompletionDate(LatestCompletionDateMount, "mount");
        }
    }
}
