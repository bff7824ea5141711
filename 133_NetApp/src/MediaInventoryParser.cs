/*
 * Turns the plain-text output of cluster show commands into inventory records and a SnapMirror
 * lookup table. Each table parser splits the text on CRLF and takes the rows between the first
 * line starting with "---" and the first line ending in "displayed.". It splits each row into
 * tokens and reads them by fixed position. Most parsers keep only rows that hold a byte-count
 * token, as checked by ContainsByteCountValue, and turn size tokens into numbers with
 * ParseSizeBytes. The SnapMirror table is keyed by GetSnapMirrorConfigurationKey, and the snapshot
 * parser takes one of its items to fill each image's client name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Selrifen.ManagedAPI;

namespace NetApp
{
    /// <summary>
    /// Source and destination of one SnapMirror relationship, filled from the two colon-separated
    /// tokens of a snapmirror show row: the part before the colon goes to the Svm property and the
    /// part after it to the Volume property.
    /// </summary>
    public class SnapMirrorConfigurationItem
    {
        public string SourceSvm { get; set; }
        public string SourceVolume { get; set; }
        public string DestSvm { get; set; }
        public string DestVolume { get; set; }
    }

    public class MediaInventoryParser
    {
        /// <summary>
        /// Copied into the MediaServerName of every device, volume and image record this parser
        /// builds; pool records do not get it.
        /// </summary>
        string _serverName;

        public MediaInventoryParser(string serverName)
        {
            _serverName = serverName;
        }

        /// <summary>
        /// The version group takes digits, each optionally followed by one dot, so "NetApp Release
        /// 9.8P1: ..." yields "9.8". Text with no match returns an empty string.
        /// </summary>
        public string ParseVersionCommandOutput(string text)
        {
            Regex regex = new Regex(@"NetApp Release (?<version>([\d][.]?)+)");
            var match = regex.Match(text);
            if (match.Success)
            {
                var group = match.Groups["version"];
                if (group != null)
                {
                    return group.Value;
                }
                else
                {
                    Logger.LogDomWarn("Could not parse Cluster (Server) version");
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds one device record for each row that has a size token. Token 0 is the device name,
        /// token 4 the type and token 6 the library name. Every record gets Status 0 and
        /// InventoryID 1.
        /// </summary>
        public List<MediaDeviceInventoryRecord> ParseStorageDiskShowCommandOutput(string text)
        {
            List<MediaDeviceInventoryRecord> ret = new List<MediaDeviceInventoryRecord>();

            var splittedText = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            int index = Array.FindIndex(splittedText, (line) => line.StartsWith("---"));

            // Without the separator line there is no known start of the rows, so nothing is
            // returned.
            if (index == -1)
            {
                return ret; // Malformed output.
            }
            // The search runs from the top of the text, so the footer is the first line anywhere
            // that ends in "displayed.".
            int indexEndOfEntrie = Array.FindIndex(splittedText, (line) => line.EndsWith("displayed."));
            if (indexEndOfEntrie == -1)
            {
                return ret; // Malformed output.
            }
            // A footer directly after the separator means the table has no rows.
            if (indexEndOfEntrie == index + 1)
            {
                return ret; // Empty content
            }

            for (int i = index + 1; i < indexEndOfEntrie; i++)
            {
                var restLine = splittedText[i];
                // Splitting on spaces and commas with empty entries removed collapses the column
                // padding, so fields are addressed by their order in the row rather than by
                // character column.
                var splittedLine = restLine.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

                // Rows with no token shaped like "1.5GB" or "512B" are skipped.
                if (ContainsByteCountValue(splittedLine))
                {
                    var mediaDevice = new MediaDeviceInventoryRecord()
                    {
                        InventoryID = 1,
                        LibraryName = splittedLine[6],
                        DeviceName = splittedLine[0],
                        MediaServerName = this._serverName,
                        Status = 0,
                        TypeName = splittedLine[4],
                    };

                    ret.Add(mediaDevice);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds one pool record for each row that has a size token. Token 0 is the pool name,
        /// token 2 gives Capacity, and ByteCount is token 2 minus token 1. For example, "1000B" and
        /// "400B" give Capacity 1000 and ByteCount 600. A token with a unit such as "GB" converts
        /// to 0 in ParseSizeBytes.
        /// </summary>
        public List<MediaPoolInventoryRecord> ParseStorageAggregateShowCommandOutput(string text)
        {
            List<MediaPoolInventoryRecord> ret = new List<MediaPoolInventoryRecord>();

            var splittedText = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            int index = Array.FindIndex(splittedText, (line) => line.StartsWith("---"));

            if (index == -1)
            {
                return ret; // Malformed output.
            }
            int indexEndOfEntrie = Array.FindIndex(splittedText, (line) => line.EndsWith("displayed."));
            if (indexEndOfEntrie == -1)
            {
                return ret; // Malformed output.
            }
            if (indexEndOfEntrie == index + 1)
            {
                return ret; // Empty content
            }

            for (int i = index + 1; i < indexEndOfEntrie; i++)
            {
                var restLine = splittedText[i];
                var splittedLine = restLine.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

                if (ContainsByteCountValue(splittedLine))
                {
                    var mediaPool = new MediaPoolInventoryRecord()
                    {
                        InventoryID = 1,
                        PoolName = splittedLine[0],
                        TypeName = "Aggregate",
                        ProprietaryType = "Aggregate",
                        CanonicalType = "Disk",
                        ByteCount = ParseSizeBytes(splittedLine[2]) - ParseSizeBytes(splittedLine[1]),
                        Capacity = ParseSizeBytes(splittedLine[2]),
                    };

                    ret.Add(mediaPool);
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds one volume record for each row that has a size token. Token 0 is the Tag, 1 the
        /// volume, 2 the pool, 3 the state passed to Volume.GetSelrifenVolumeStatus and 4 the type.
        /// Token 5 is the Capacity, and token 5 minus token 6 is the ByteCount.
        /// </summary>
        public List<MediaVolumeInventoryRecord> ParseVolumeShowCommandOutput(string text)
        {
            List<MediaVolumeInventoryRecord> ret = new List<MediaVolumeInventoryRecord>();

            var splittedText = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            int index = Array.FindIndex(splittedText, (line) => line.StartsWith("---"));

            if (index == -1)
            {
                return ret; // Malformed output.
            }
            // The footer must read like "3 entries were displayed." or "1 entry was displayed.".
            // This is stricter than the bare "displayed." suffix that the other parsers accept.
            int indexEndOfEntrie = Array.FindIndex(splittedText, (line) => Regex.IsMatch(line, @"[\d]+ entr(ies|y) (were|was) displayed."));
            if (indexEndOfEntrie == -1)
            {
                return ret; // Malformed output.
            }
            if (indexEndOfEntrie == index + 1)
            {
                return ret; // Empty content
            }

            for (int i = index + 1; i < indexEndOfEntrie; i++)
            {
                var restLine = splittedText[i];
                var splittedLine = restLine.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

                if (ContainsByteCountValue(splittedLine))
                {
                    // VolumeName has the form "pool/volume": pool "aggr1" and volume "vol1" give
                    // "aggr1/vol1", which is the shape Volume.GetVolumeFromRepositoryVolumeName
                    // splits apart. Status throws ArgumentException for a state it does not know,
                    // and that ends the whole parse.
                    var mediaVolume = new MediaVolumeInventoryRecord()
                    {
                        InventoryID = 1,
                        CreationDate = null,
                        AllocationDate = null,
                        ByteCount = ParseSizeBytes(splittedLine[5]) - ParseSizeBytes(splittedLine[6]),
                        Capacity = ParseSizeBytes(splittedLine[5]),
                        LibraryName = "",
                        MediaServerName = this._serverName,
                        PoolName = splittedLine[2],
                        SlotNumber = 0,
                        TypeName = splittedLine[4],
                        Status = Volume.GetSelrifenVolumeStatus(splittedLine[3], ParseSizeBytes(splittedLine[5]) - ParseSizeBytes(splittedLine[6]), ParseSizeBytes(splittedLine[5])),
                        VolumeName = $"{splittedLine[2]}/{splittedLine[1]}",
                        Tag = splittedLine[0],
                    };

                    // A row whose pool token is "-" is logged and left out rather than stored
                    // under a "-" pool.
                    if (mediaVolume.PoolName != "-")
                    {
                        ret.Add(mediaVolume);
                    } 
                    else
                    {
                        Logger.LogWarn("Media volume " + mediaVolume.VolumeName + " with PoolName='-' was skipped");
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads every row between the separator and the footer, with no size filter, so tokens 0
        /// and 1 of each row must contain a colon. The result is keyed by destination, so
        /// GetSnapMirrorConfigurationKey(destSvm, destVolume) finds the relationship that feeds
        /// that volume.
        /// </summary>
        public Dictionary<string, SnapMirrorConfigurationItem> ParseSnapmirrorShowCommandOutput(string text)
        {
            Dictionary<string, SnapMirrorConfigurationItem> ret = new Dictionary<string, SnapMirrorConfigurationItem>();

            var splittedText = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            int index = Array.FindIndex(splittedText, (line) => line.StartsWith("---"));

            if (index == -1)
            {
                return ret; // Malformed output.
            }
            int indexEndOfEntrie = Array.FindIndex(splittedText, (line) => line.EndsWith("displayed."));
            if (indexEndOfEntrie == -1)
            {
                return ret; // Malformed output.
            }
            if (indexEndOfEntrie == index + 1)
            {
                return ret; // Empty content
            }

            for (int i = index + 1; i < indexEndOfEntrie; i++)
            {
                var restLine = splittedText[i];
                var splittedLine = restLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                var sourceSplittedLine = splittedLine[0].Split(new char[] { ':' });
                var destSplittedLine = splittedLine[1].Split(new char[] { ':' });

                var configurationItem = new SnapMirrorConfigurationItem()
                {
                    SourceSvm = sourceSplittedLine[0],
                    SourceVolume = sourceSplittedLine[1],
                    DestSvm = destSplittedLine[0],
                    DestVolume = destSplittedLine[1],
                };

                // Dictionary.Add throws ArgumentException when two rows share a destination, so
                // each destination may appear only once.
                ret.Add(GetSnapMirrorConfigurationKey(destSplittedLine[0], destSplittedLine[1]), configurationItem);
            }
            return ret;
        }

        /// <summary>
        /// Builds one image record for each row that has a size token, with ByteCount taken from
        /// token 3; rows are split on spaces only. The caller supplies the pool name, which fills
        /// both PoolName and MediaGroupName. The caller also supplies the SnapMirror item whose
        /// SourceSvm becomes ClientName, so that item must not be null once any row qualifies.
        /// </summary>
        public List<MediaImageInventoryRecord> ParseVolumeSnapshotShowCommandOutput(string text, string poolName, SnapMirrorConfigurationItem snapMirrorConfigurationItem)
        {
            List<MediaImageInventoryRecord> ret = new List<MediaImageInventoryRecord>();

            var splittedText = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            int index = Array.FindIndex(splittedText, (line) => line.StartsWith("---"));

            if (index == -1)
            {
                return ret; // Malformed output.
            }
            int indexEndOfEntrie = Array.FindIndex(splittedText, (line) => line.EndsWith("displayed."));
            if (indexEndOfEntrie == -1)
            {
                return ret; // Malformed output.
            }
            if (indexEndOfEntrie == index + 1)
            {
                return ret; // Empty content
            }

            for (int i = index + 1; i < indexEndOfEntrie; i++)
            {
                var restLine = splittedText[i];
                var splittedLine = restLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                if (ContainsByteCountValue(splittedLine))
                {
                    var mediaImage = new MediaImageInventoryRecord()
                    {
                        InventoryID = 1,
                        ByteCount = ParseSizeBytes(splittedLine[3]),
                        ClientName = snapMirrorConfigurationItem.SourceSvm,
                        FileCount = 0,
                        MediaGroupName = poolName,
                        MediaServerName = this._serverName,
                        PoolName = poolName
                    };

                    ret.Add(mediaImage);
                }
            }

            return ret;
        }

        /// <summary>
        /// Uses the same colon form as the snapmirror show tokens: "svm2" and "vol1_dst" give
        /// "svm2:vol1_dst", which matches the keys built by ParseSnapmirrorShowCommandOutput.
        /// </summary>
        public string GetSnapMirrorConfigurationKey(string destSvm, string destVolume)
        {
            return $"{destSvm}:{destVolume}";
        }

        /// <summary>
        /// Returns true when any token is a size: a number starting with 1 to 9, an optional
        /// fraction, an optional single unit letter and a final "B". "0B" does not match, and
        /// neither does "1.5 GB" once it is split into two tokens. Null input gives false.
        /// </summary>
        private static bool ContainsByteCountValue(string[] value)
        {
            if (value == null)
            {
                return false;
            }
            foreach (var val in value)
            {
                if ((Regex.IsMatch(val, @"^[1-9]\d*(\.\d*)?[kKmMgGtTpPeEzZyY]?B$")))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 0 unless the value matches as a number followed by a unit of "B" in either case.
        /// "512B" gives 512, and "2.7b" gives 2 after the cast truncates it. "2GB" logs a warning
        /// and gives 0.
        /// </summary>
        private static long ParseSizeBytes(string sizeValue)
        {
            long size = 0;
            if (RegExUtility.GetNamedGroup(sizeValue, "(?<amount>[0-9]*\\.?[0-9]+)(?<multiplier>\\w+)", out var groups, out var groupsCount))
            {
                Decimal amount = Decimal.Parse(groups["amount"]);
                if ("B".Equals(groups["multiplier"], StringComparison.InvariantCultureIgnoreCase))
                {
                    size = (long)amount;
                }
                else
                {
                    Logger.LogWarn("Could not parse size value " + sizeValue);
                }
            }
            return size;
        }
    }
}
