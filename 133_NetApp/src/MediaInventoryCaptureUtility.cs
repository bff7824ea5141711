/*
 * Fetches NetApp inventory by running SSH commands, or replays it from a named capture, and
 * returns parsed records or header objects for each inventory kind. Every public method follows
 * the same pattern. When the capture is playing back under the tag, it reads the recorded text.
 * Otherwise it runs the command, records the raw response if capturing, and then parses it, so
 * recorded data goes through the same parser as live output. The command methods record raw
 * command text, while the inventory header methods record DataContract-serialized objects.
 * GetMediaImagesCommandWithCapture takes the output of the snapmirror and volume methods and fills
 * the client set that GetClients reads, so it must run before GetClients.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Selrifen.Capture;
using Selrifen.ManagedAPI;

namespace NetApp
{
    /// <summary>
    /// Captures or plays back NetApp media inventory data fetched by running commands over the ssh connection.
    /// </summary>
    public class MediaInventoryCaptureUtility
    {
        /// <summary>
        /// Parser built from the server name; every command method hands its text to it, both in
        /// live mode and in playback.
        /// </summary>
        private MediaInventoryParser _snapMirrorMediaInventoryParser;
        private string _serverName;
        /// <summary>
        /// Source vserver names gathered by GetMediaImagesCommandWithCapture. As a set it keeps
        /// each name once, however many relationships name it. It stays empty until that method
        /// runs, and it keeps growing across calls on the same instance.
        /// </summary>
        private readonly HashSet<string> _mediaImageClients = new HashSet<string>();
        /// <summary>
        /// Name of the CaptureUtil instance that every method looks up on each call; it is set once
        /// in the constructor.
        /// </summary>
        private string _captureName;
        private string _sshUserName;
        private string _sshUserPassword;
        /// <summary>
        /// Passed to the command launcher and joined with each command file name, such as
        /// volume_show.cmd, to form the output file path.
        /// </summary>
        private string _repositoryWorkingDir;

        /// <summary>
        /// Constructor that initializes the SnapMirrorMediaInventoryParser object.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="sshUserName"></param>
        /// <param name="sshUserPassword"></param>
        /// <param name="repositoryWorkingDir"></param>
        public MediaInventoryCaptureUtility(string serverName, string sshUserName, string sshUserPassword,
            string repositoryWorkingDir)
        {
            _serverName = serverName;
            _sshUserName = sshUserName;
            _sshUserPassword = sshUserPassword;
            _repositoryWorkingDir = repositoryWorkingDir;
            _snapMirrorMediaInventoryParser = new MediaInventoryParser(serverName);
            _captureName = "MediaInventoryCapture";
        }

        /// <summary>
        /// This function fetches data by executing  ‘version’ command  on the NetApp  ssh connection. 
        /// The output is parsed later in the parser file.
        /// </summary>
        /// <param name="tag"></param>
        public string GetServerVersionCommandWithCapture(string tag)
        {
            var output = string.Empty;
            // Playback skips the SSH call entirely and feeds the recorded text to the same parser
            // used for live output.
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                output = _snapMirrorMediaInventoryParser.ParseVersionCommandOutput(
                    CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                // The version command goes to the launcher directly. It does not get the row and
                // unit prefix that RunStorageServerCommand adds, and it passes 1 as the last
                // argument where that helper passes 5.
                string response = ServerCommandLauncherWrapper.GetServerCommandResult("version", string.Empty
                    , _repositoryWorkingDir, string.Empty, string.Empty, _serverName, _sshUserName
                    , _sshUserPassword, string.Empty, true, Path.Combine(_repositoryWorkingDir, "version.cmd")
                    , true, 1);

                // The response is written before the emptiness check, so a reply with no data is
                // still recorded and later replays as the same input to the parser.
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, response);
                }

                if (string.IsNullOrEmpty(response))
                {
                    Logger.LogDomWarn("No data returned for command 'version'");
                    // Returns string.Empty, the initial value, without calling the parser.
                    return output;
                }

                output = _snapMirrorMediaInventoryParser.ParseVersionCommandOutput(response);
                // An empty parse result is only logged; the empty string is still returned.
                if (string.IsNullOrEmpty(output))
                {
                    Logger.LogDomWarn("No data parsed from command 'version' output");
                }
            }

            return output;
        }

        /// <summary>
        /// Fetches backup device inventory.
        /// </summary>
        /// <param name="tag">string</param>
        /// <returns>MediaDeviceInventory[] </returns>
        public MediaDeviceInventory[] GetMediaDeviceInventoryWithCapture(string tag)
        {
            MediaDeviceInventory[] mediaDeviceInventory;
            // Playback deserializes the array straight from the recorded DataContract text; no
            // command runs and no parser is involved.
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                mediaDeviceInventory = CaptureUtil.Get(_captureName)
                    .DataContractDeserializeObject<MediaDeviceInventory[]>(CaptureUtil.Get(_captureName)
                        .ReadPlayback(tag));
            }
            else
            {
                // Live mode does not contact the server: it builds a one-element header array
                // stamped with the current time.
                mediaDeviceInventory = GetMediaDeviceInventory();

                // The whole array is serialized, so playback returns the InventoryID, server name
                // and date from capture time rather than a fresh date.
                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName)
                        .WriteCapture(tag,
                            CaptureUtil.Get(_captureName).DataContractSerializeObject(mediaDeviceInventory));
                }
            }

            return mediaDeviceInventory;
        }

        /// <summary>
        /// This function fetches data by executing command 'storage disk show’  on the NetApp ssh connection. 
        /// The output is parsed later in the parser file.
        /// </summary>
        /// <param name="tag">string</param>
        /// <returns>List<MediaDeviceInventoryRecord></returns>
        public List<MediaDeviceInventoryRecord> GetDevicesCommandWithCapture(string tag)
        {
            // Starts as an empty list so the early return below yields an empty list, not null.
            var mediaDeviceInventoryRecords = new List<MediaDeviceInventoryRecord>();

            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                mediaDeviceInventoryRecords = _snapMirrorMediaInventoryParser.ParseStorageDiskShowCommandOutput(
                    CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                // RunStorageServerCommand prefixes the row and unit settings and writes output to
                // storage_disk_show.cmd under the working directory.
                var response = RunStorageServerCommand("storage disk show", "storage_disk_show.cmd");

                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, response);
                }

                if (string.IsNullOrEmpty(response))
                {
                    Logger.LogDomWarn("No data returned for command 'storage disk show'");
                    return mediaDeviceInventoryRecords;
                }

                mediaDeviceInventoryRecords = _snapMirrorMediaInventoryParser.ParseStorageDiskShowCommandOutput(response);

                // An empty parse result is only warned about; the empty list is still returned.
                if (!mediaDeviceInventoryRecords.Any())
                {
                    Logger.LogDomWarn("No data parsed from command 'storage disk show' output");
                }
            }

            return mediaDeviceInventoryRecords;
        }

        /// <summary>
        /// Fetches media pool inventory.
        /// </summary>
        /// <param name="tag">string</param>
        /// <returns>MediaPoolInventory[] </returns>
        public MediaPoolInventory[] GetMediaPoolInventoryWithCapture(string tag)
        {
            MediaPoolInventory[] mediaPoolInventory;
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                mediaPoolInventory = CaptureUtil.Get(_captureName)
                    .DataContractDeserializeObject<MediaPoolInventory[]>(CaptureUtil.Get(_captureName)
                        .ReadPlayback(tag));
            }
            else
            {
                mediaPoolInventory = GetMediaPoolInventory();

                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName)
                        .WriteCapture(tag,
                            CaptureUtil.Get(_captureName).DataContractSerializeObject(mediaPoolInventory));
                }
            }

            return mediaPoolInventory;
        }

        /// <summary>
        /// This function fetches data by executing command 'storage aggregate show’  on the NetApp ssh connection. 
        /// The output is parsed later in the parser file.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns>List<MediaPoolInventoryRecord>.</returns>
        public List<MediaPoolInventoryRecord> GetMediaPoolsCommandWithCapture(string tag)
        {
            var mediaPoolInventoryRecords = new List<MediaPoolInventoryRecord>();
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                mediaPoolInventoryRecords = _snapMirrorMediaInventoryParser.ParseStorageAggregateShowCommandOutput(
                    CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                // Restricts output to the listed fields, with sizes in bytes because of the units
                // setting the helper prepends.
                var response = RunStorageServerCommand(
                    "storage aggregate show -fields Aggregate, Size, AvailSize, State",
                    "storage_aggregate_show.cmd");

                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, response);
                }

                if (string.IsNullOrEmpty(response))
                {
                    Logger.LogDomWarn("No data returned for command 'storage aggregate show'");
                    return mediaPoolInventoryRecords;
                }

                mediaPoolInventoryRecords = _snapMirrorMediaInventoryParser.ParseStorageAggregateShowCommandOutput(response);

                if (!mediaPoolInventoryRecords.Any())
                {
                    Logger.LogDomWarn("No data parsed from command 'storage aggregate show' output");
                }
            }

            return mediaPoolInventoryRecords;
        }

        /// <summary>
        /// This function fetches data by executing command 'volume show’  on the NetApp ssh connection. 
        /// The output is parsed later in the parser file.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns>List<MediaVolumeInventoryRecord>.</returns>
        public List<MediaVolumeInventoryRecord> GetMediaVolumesCommandWithCapture(string tag)
        {
            var mediaVolumeInventoryRecords = new List<MediaVolumeInventoryRecord>();

            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                mediaVolumeInventoryRecords = _snapMirrorMediaInventoryParser.ParseVolumeShowCommandOutput(
                    CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                var response = RunStorageServerCommand("volume show", "volume_show.cmd");

                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, response);
                }

                if (string.IsNullOrEmpty(response))
                {
                    Logger.LogDomWarn("No data returned for command 'volume show'");
                    return mediaVolumeInventoryRecords;
                }

                mediaVolumeInventoryRecords = _snapMirrorMediaInventoryParser.ParseVolumeShowCommandOutput(response);

                if (!mediaVolumeInventoryRecords.Any())
                {
                    Logger.LogDomWarn("No data parsed from command 'volume show' output");
                }
            }

            return mediaVolumeInventoryRecords;
        }

        /// <summary>
        /// Fetches media volume inventory.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns>MediaVolumeInventory[] </returns>
        public MediaVolumeInventory[] GetMediaVolumeInventoryWithCapture(string tag)
        {
            MediaVolumeInventory[] mediaVolumeInventories;
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                mediaVolumeInventories = CaptureUtil.Get(_captureName)
                    .DataContractDeserializeObject<MediaVolumeInventory[]>(CaptureUtil.Get(_captureName)
                        .ReadPlayback(tag));
            }
            else
            {
                mediaVolumeInventories = GetMediaVolumeInventory();

                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName)
                        .WriteCapture(tag,
                            CaptureUtil.Get(_captureName).DataContractSerializeObject(mediaVolumeInventories));
                }
            }

            // Each inventory object is logged in both modes, after playback or capture, so the log
            // shows exactly what is returned.
            foreach (var mediaVolumeInventory in mediaVolumeInventories)
            {
                NetAppPlugin.LogObject(mediaVolumeInventory);
            }

            return mediaVolumeInventories;
        }

        /// <summary>
        /// Fetches media image inventory.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns>MediaImageInventory[] </returns>
        public MediaImageInventory[] GetMediaImageInventoryWithCapture(string tag)
        {
            MediaImageInventory[] mediaImageInventories;
            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                mediaImageInventories = CaptureUtil.Get(_captureName)
                    .DataContractDeserializeObject<MediaImageInventory[]>(CaptureUtil.Get(_captureName)
                        .ReadPlayback(tag));
            }
            else
            {
                mediaImageInventories = GetMediaImageInventory();

                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName)
                        .WriteCapture(tag,
                            CaptureUtil.Get(_captureName).DataContractSerializeObject(mediaImageInventories));
                }
            }

            return mediaImageInventories;
        }

        /// <summary>
        /// This function fetches data by executing 'volume snapshot show’  command on the NetApp ssh connection. 
        ///  The function iterates over the records fetched by the command 'volume show’ function and run the command 'Volume snapshot show' for each volume.
        ///  Then the output is parsed later in the parser file.
        /// </summary>
        /// <param name="snapMirrorConfiguration"></param>
        /// <param name="mediaVolumeInventoryRecords"></param>
        /// <param name="tag"></param>
        /// <returns>List<MediaImageInventoryRecord></returns>
        public List<MediaImageInventoryRecord> GetMediaImagesCommandWithCapture(
            Dictionary<string, SnapMirrorConfigurationItem> snapMirrorConfiguration,
            List<MediaVolumeInventoryRecord> mediaVolumeInventoryRecords, string tag)
        {
            var mediaImageRecords = new List<MediaImageInventoryRecord>();
            foreach (var v in mediaVolumeInventoryRecords)
            {
                // VolumeName has the form pool/volume, and index 1 is the volume: for example,
                // 'aggr1/vol1' gives 'vol1'. Tag holds the vserver name.
                var vn = v.VolumeName.Split('/');
                var volume = vn[1];
                var svm = v.Tag;
                // Both names go into the command line, and the volume name also goes into a file
                // name. An empty name, or one with any character other than letters, digits, '_',
                // '.' and '-', is logged and its volume skipped.
                if (!IsSafeCommandArgument(svm) || !IsSafeCommandArgument(volume))
                {
                    Logger.LogDomWarn($"Skipping volume '{volume}' of vserver '{svm}' with unsupported characters in its name");
                    continue;
                }

                var key = _snapMirrorMediaInventoryParser.GetSnapMirrorConfigurationKey(svm, volume);
                // Volumes whose vserver and volume key is absent from the snapmirror configuration
                // get no snapshot command and add no records.
                if (snapMirrorConfiguration.ContainsKey(key))
                {
                    string response;
                    // Playback reads one recorded entry per matching volume under the same tag.
                    // Playback therefore needs the same volume list and configuration, in the same
                    // order, as the capture run.
                    if (CaptureUtil.Get(_captureName).PlayingBack(tag))
                    {
                        response = CaptureUtil.Get(_captureName).ReadPlayback(tag);
                    }
                    else
                    {
                        // Each matching volume runs its own command, and its output goes to a file
                        // named after the volume.
                        response = RunStorageServerCommand(
                            $"volume snapshot show -vserver {svm} -volume {volume} -fields Vserver, Volume, Snapshot, Size"
                            ,
                            $"volume_snapshot_show_{volume}.cmd");
                    }

                    // Recording sits after both branches and happens once per matching volume,
                    // matching the one read or command per volume above.
                    if (CaptureUtil.Get(_captureName).Capturing(tag))
                    {
                        CaptureUtil.Get(_captureName).WriteCapture(tag, response);
                    }

                    // Records are parsed with the volume's pool name and its snapmirror item, then
                    // appended. The result is the concatenation across volumes in list order.
                    var mediaImages = _snapMirrorMediaInventoryParser.ParseVolumeSnapshotShowCommandOutput(response,
                        v.PoolName
                        , snapMirrorConfiguration[key]);
                    mediaImageRecords.AddRange(mediaImages);
                }
            }

            // Clients come from the source vserver of every configuration item, including items
            // whose volume was skipped or is absent from the volume list.
            foreach (var it in snapMirrorConfiguration.Values)
            {
                if (!_mediaImageClients.Contains(it.SourceSvm))
                {
                    _mediaImageClients.Add(it.SourceSvm);
                }
            }

            return mediaImageRecords;
        }

        /// <summary>
        /// This function fetches data by executing the command 'snapmirror show'  on the NetApp ssh connection. 
        /// The output is parsed later in the parser file.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns>Dictionary<string, SnapMirrorConfigurationItem>.</returns>
        public Dictionary<string, SnapMirrorConfigurationItem> GetSnapmirrorConfigurationCommandWithCapture(
            string tag)
        {
            // An empty reply returns this empty dictionary. With no relationships,
            // GetMediaImagesCommandWithCapture then produces no image records.
            var snapMirrorConfigurationItems = new Dictionary<string, SnapMirrorConfigurationItem>();

            if (CaptureUtil.Get(_captureName).PlayingBack(tag))
            {
                snapMirrorConfigurationItems =
                    _snapMirrorMediaInventoryParser.ParseSnapmirrorShowCommandOutput(
                        CaptureUtil.Get(_captureName).ReadPlayback(tag));
            }
            else
            {
                // Only the source and destination paths are requested for each relationship.
                var response = RunStorageServerCommand(
                    $"snapmirror show -fields source-path, destination-path",
                    $"snapmirror_show.cmd");

                if (CaptureUtil.Get(_captureName).Capturing(tag))
                {
                    CaptureUtil.Get(_captureName).WriteCapture(tag, response);
                }

                if (string.IsNullOrEmpty(response))
                {
                    Logger.LogDomWarn($"No data returned for command 'snapmirror show'");
                    return snapMirrorConfigurationItems;
                }

                snapMirrorConfigurationItems = _snapMirrorMediaInventoryParser.ParseSnapmirrorShowCommandOutput(response);
                if (!snapMirrorConfigurationItems.Any())
                {
                    Logger.LogDomWarn($"No data parsed from command 'snapmirror show' output");
                }
            }

            return snapMirrorConfigurationItems;
        }

        /// <summary>
        /// Fetches media image clients.
        /// </summary>
        /// <returns>List<Client></returns>
        public List<Client> GetClients()
        {
            if (_mediaImageClients == null)
            {
                return null;
            }

            // Maps each collected vserver name to a Client in a new list on every call; the list
            // is empty until GetMediaImagesCommandWithCapture has run.
            return _mediaImageClients.Select(it => new Client { ClientName = it }).ToList();
        }

        /// <summary>
        /// GetMediaDeviceInventory.
        /// </summary>
        /// <returns>MediaDeviceInventory[].</returns>
        private MediaDeviceInventory[] GetMediaDeviceInventory()
        {
            // The header has a fixed InventoryID of 1, the server name, and the current time
            // converted to UTC and then to the Selrifen date form. The pool, volume and image
            // headers below are built the same way.
            return new[]
            {
                new MediaDeviceInventory
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                }
            };
        }

        /// <summary>
        /// GetMediaPoolInventory.
        /// </summary>
        /// <returns>MediaPoolInventory[].</returns>
        private MediaPoolInventory[] GetMediaPoolInventory()
        {
            return new[]
            {
                new MediaPoolInventory
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                }
            };
        }

        /// <summary>
        /// GetMediaVolumeInventory.
        /// </summary>
        /// <returns>MediaVolumeInventory[]</returns>
        private MediaVolumeInventory[] GetMediaVolumeInventory()
        {
            return new[]
            {
                new MediaVolumeInventory
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                }
            };
        }

        /// <summary>
        /// GetMediaImageInventory.
        /// </summary>
        /// <returns>MediaImageInventory[].</returns>
        private MediaImageInventory[] GetMediaImageInventory()
        {
            return new[]
            {
                new MediaImageInventory
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                }
            };
        }

        /// <summary>
        /// execute storage server capture command
        /// </summary>
        /// <param name="cmd">command</param>
        /// <param name="commandFileName">command output file name</param>
        /// <returns>command result</returns>
        private string RunStorageServerCommand(string cmd, string commandFileName)
        {
            // Each call sets unlimited rows and byte units before the command itself.
            cmd = "set -rows 0; set -units B; " + cmd + ";";
            // The combined string, for example 'set -rows 0; set -units B; volume show;', is sent
            // as one command. Its output goes to the named file under the working directory.
            return ServerCommandLauncherWrapper.GetServerCommandResult(cmd, string.Empty
                , _repositoryWorkingDir, string.Empty, string.Empty, _serverName, _sshUserName
                , _sshUserPassword, string.Empty, true, Path.Combine(_repositoryWorkingDir, commandFileName)
                , true, 5);
        }

        /// <summary>
        /// Checks that a name can be passed to a storage server command and used in a file name as it is.
        /// </summary>
        /// <param name="value">vserver or volume name</param>
        /// <returns>true if the name only holds letters, digits, '_', '-' and '.'</returns>
        private static bool IsSafeCommandArgument(string value)
        {
            // A null or empty value fails first; otherwise the whole string must match. For
            // example, 'vol_1.a' passes, while 'vol 1' and 'vol;x' fail.
            return !string.IsNullOrEmpty(value) && Regex.IsMatch(value, @"^[A-Za-z0-9_.\-]+$");
        }
    }
}
