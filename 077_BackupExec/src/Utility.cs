using System;
using System.Collections.Generic;

namespace BackupExec
{
    internal static class Utility
    {
        #region public
        public static string Undefined = "Undefined";
        public static string Unknown = "Unknown";

        private static string Disk = "Disk";
        private static string Tape = "Tape";
        private static string DataDomain = "Data Domain";

        public static string GetProprietaryType(string mediaType)
        {
            if (string.IsNullOrWhiteSpace(mediaType))
            {
                return Undefined;
            }
            return mediaType;
        }

        /// <summary>
        /// Picks the media kind from mediaProprietaryType, falls back to defaultProprietaryType
        /// when the first is blank or unmapped, and yields "Unknown" when neither is mapped.
        /// </summary>
        public static string GetCanonicalType(string mediaProprietaryType, string defaultProprietaryType)
        {
            string canonicalType = null;
            // Rank 0 is Unknown, so when neither input is found in the table the result is
            // "Unknown" rather than "Undefined".
            int mediaTypeRank = 0;
            if (!string.IsNullOrWhiteSpace(mediaProprietaryType) && ProprietaryToMediaMappings.ContainsKey(mediaProprietaryType))
            {
                mediaTypeRank = ProprietaryToMediaMappings[mediaProprietaryType];
            }
            else if (!string.IsNullOrWhiteSpace(defaultProprietaryType) && ProprietaryToMediaMappings.ContainsKey(defaultProprietaryType))
            {
                mediaTypeRank = ProprietaryToMediaMappings[defaultProprietaryType];
            }

            // Every MediaTypeRank value has an entry, so the else branch is only reached if a new
            // rank is added without a canonical name.
            if (MediaToCanonicalMappings.ContainsKey(mediaTypeRank))
            {
                canonicalType = MediaToCanonicalMappings[mediaTypeRank];
            }
            else
            {
                canonicalType = Unknown;
            }
            return canonicalType;
        }

        //This function is used for setting MediaServer.TapeTech and MediaServerDrive.Type
        //which based upon canonical media type ID for each device extracted from databaase
        //which is stored in Bex below data structure
        //PoolsList contain list of 'PoolStatistics' objects
        //Each 'PoolStatistics' contain IsTape field - store in database in [PersistedPool] table
        //Each 'PoolStatistics' contain ListofDevices field - store in database in [PersistedDevicePathStat] table
        //Each 'PersistedDevicePathStat' contain Type field - store in database in [PersistedDevicePathStat] table
        public static int GetMediaRankByType(string mediaProprietaryType)
        {
            // -1 (Undefined) is returned only for blank input; non-blank text that is not in the
            // table gives 0 (Unknown), so callers can tell the two apart.
            int mediaTypeRank = -1;
            if (!string.IsNullOrWhiteSpace(mediaProprietaryType))
            {
                if (ProprietaryToMediaMappings.ContainsKey(mediaProprietaryType))
                {
                    mediaTypeRank = ProprietaryToMediaMappings[mediaProprietaryType];
                }
                else
                {
                    mediaTypeRank = (int)MediaTypeRank.Unknown;
                }
            }
            return mediaTypeRank;
        }
        #endregion

        #region private
        /// <summary>
        /// The numeric values are the ranks stored in ProprietaryToMediaMappings and the keys of
        /// MediaToCanonicalMappings, so renumbering changes both lookups.
        /// </summary>
        internal enum MediaTypeRank
        {
            Undefined = -1,
            Unknown = 0,
            Disk = 1,
            Tape = 2,
            DataDomain = 3
        }
        // 10 - "DR-Media". DR media type
        private static readonly IDictionary<string, int> ProprietaryToMediaMappings = new Dictionary<string, int>{
          { Undefined,      (int)MediaTypeRank.Undefined },
          { Unknown,        (int)MediaTypeRank.Unknown },
          { "0",            (int)MediaTypeRank.Tape },   //Indicates a stand-alone drive for use with manual loading of media. 
          { "1",            (int)MediaTypeRank.Tape },   //Indicates a robotic library with a barcode reader. 
          { "2",            (int)MediaTypeRank.Tape },   //Indicates a robotic library without a barcode reader. 
          { "3",            (int)MediaTypeRank.Tape },   //Indicates an I/E port for a robotic library. 
          { "4",            (int)MediaTypeRank.Tape },   //Indicates a drive located in a robotic library. 
          { "5",            (int)MediaTypeRank.Tape },   //Indicates a slot in the robotic library used for storing magnetic media. 
          { "6",            (int)MediaTypeRank.Tape },   //Indicates a storage element. 
          { "7",            (int)MediaTypeRank.Tape },   //Indicates a data transfer element, such as a robotic arm. 
          { "8",            (int)MediaTypeRank.Tape },   //Indicates a storage carousel or magazine repository. 
          { "9",            (int)MediaTypeRank.Disk },   //Indicates a disk media type. Data is stored to files. 
          { "10",           (int)MediaTypeRank.DataDomain },   //Indicates media used for disaster recovery. 
          { "11",           (int)MediaTypeRank.Tape },   //Indicates data cartridge.
          { "12",           (int)MediaTypeRank.Tape },   //Indicates cleaning cartridge.
          { "13",           (int)MediaTypeRank.Disk },   //Indicates OST.
          { "14",           (int)MediaTypeRank.Disk },   //Indicates a data domain storage device.
          { "15",           (int)MediaTypeRank.Disk },   //Indicates NetBackup Media Server Deduplication Pool.
          { "16",           (int)MediaTypeRank.Disk },   //Indicates CloudStore.
          { "17",           (int)MediaTypeRank.Tape },   //Indicates media changer
          { "18",           (int)MediaTypeRank.Disk }    //Indicates NDMP device.
        };

        /// <summary>
        /// Turns a rank back into its display name; for example, "13" maps to rank 1 and then to
        /// "Disk".
        /// </summary>
        private static readonly IDictionary<int, string> MediaToCanonicalMappings = new Dictionary<int, string>{
          { (int)MediaTypeRank.Undefined,            Undefined},
          { (int)MediaTypeRank.Unknown,              Unknown},
          { (int)MediaTypeRank.Disk,                 Disk},
          { (int)MediaTypeRank.Tape,                 Tape},
          { (int)MediaTypeRank.DataDomain,           DataDomain}
        };
        #endregion
    }
}
