/*
 * Reads the Backup Exec catalog over the shared `sql` connection and turns the results into media
 * inventory records: devices, media pools, volumes and backup images, plus policy records. Each
 * `...WithCapture` method wraps a reader method in a tagged capture helper and calls `ToArray`
 * inside the lambda, so the query runs inside that helper. The `...Inventory` methods each build
 * one header row with `InventoryID` 1, and every detail record also carries `InventoryID` 1.
 * `PostProcessMediaVolumeInventoryTable` works on the local SQLite `Repository`, renaming volumes
 * that share a name. `CollectPolicy` runs `Initialize` and then the policy getters under an
 * `Impersonation`, bulk-inserting each result into `Repository`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Selrifen.ManagedAPI;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using System.Data.SqlClient;

namespace BackupExec {
    public partial class BackupExecPlugin : SelrifenPlugin,
                                   ITestConnection,
                                   IBackupCollector,
                                   IMediaActivityCollector,
                                   IMediaInventoryCollector,
                                   IPolicyCollector {

        private IEnumerable<MediaDeviceInventoryRecord> GetDevices() {
            // Devices join to `MediaType` on both type and write subtype with an inner join, so a
            // device with no matching type row is left out. The parent device supplies the library
            // name. The `OUTER APPLY` gives every row the same media server name: the first device
            // of type 1, with no `ORDER BY` to fix which one. `NOLOCK` reads rows without waiting
            // on writers' locks.
            const string deviceSqlTmp = @"SELECT d.DeviceName, l.DeviceName AS LibraryName, ms.DeviceName AS MediaServer, d.DeviceState,
                   mt.MediaTypeName
              FROM Device d WITH (NOLOCK)
              JOIN MediaType mt WITH (NOLOCK) ON d.MediaType = mt.MediaType AND d.MediaSubTypeWrite = mt.MediaSubType
              LEFT JOIN Device l WITH (NOLOCK) on d.DeviceParentID = l.DeviceID
              OUTER APPLY (
                  SELECT TOP 1 DeviceName FROM Device WITH (NOLOCK) WHERE DeviceType = 1
              ) ms 
              WHERE d.DeviceType NOT IN (1, 6, 3) -- media servers, device pools, robotic libraries";

            Logger.LogDebug("BackupExec: running query: " + deviceSqlTmp);

            // This is an iterator, so the command runs on the first enumeration, not when the
            // method is called. The reader is closed only after the loop has read every row.
            var command = sql.CreateCommand();
            command.CommandText = deviceSqlTmp;

            var r = command.ExecuteReader();

            // Column ordinals are resolved once, before the loop, and reused for every row.
            int libraryOrd = r.GetOrdinal("LibraryName");
            int deviceOrd = r.GetOrdinal("DeviceName");
            int serverOrd = r.GetOrdinal("MediaServer");
            int typeOrd = r.GetOrdinal("MediaTypeName");
            int statustypeOrd = r.GetOrdinal("DeviceState");
            while (r.Read()) {
                var device = new MediaDeviceInventoryRecord();
                // Every device shares `InventoryID` 1, the same ID the single header rows below
                // use.
                device.InventoryID = 1;
                device.LibraryName = r.IsDBNull(libraryOrd) ? null : r.GetString(libraryOrd);
                device.DeviceName = r.IsDBNull(deviceOrd) ? null : r.GetString(deviceOrd);
                // When no type 1 device exists, the `OUTER APPLY` yields NULL, and the plugin's
                // `Server` value is used instead.
                device.MediaServerName = r.IsDBNull(serverOrd) ? Server : r.GetString(serverOrd);
                var state = r.IsDBNull(statustypeOrd) ? 0 : r.GetInt32(statustypeOrd);
                // Status is 0 only when both low bits of `DeviceState` are set. For example, 7 & 3
                // = 3 gives 0, while 2 & 3 = 2 gives 1. A NULL state reads as 0, so it gives 1.
                device.Status = ((state & 3) == 3) ? 0 : 1;
                device.TypeName = r.IsDBNull(typeOrd) ? null : r.GetString(typeOrd);
                yield return device;
            }
            r.Close();
        }



        /// <summary>
        /// `ToArray` runs inside the lambda, so the reader is consumed under the capture helper
        /// with the given tag.
        /// </summary>
        MediaPoolInventory[] GetMediaPoolInventoryWithCapture() {
            return ExecuteMediaInventoryCapturedMethod(() => GetMediaPoolInventory().ToArray(), "MediaPoolInventoryTag");
        }


        /// <summary>
        /// Returns exactly one header row stamped with the current UTC time in the `ToSelrifenDate`
        /// form.
        /// </summary>
        MediaPoolInventory[] GetMediaPoolInventory() {
            return new[] { new MediaPoolInventory {
                                  InventoryID = 1,
                                  ServerName = Server,
                                  InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                                }
                         };
        }



        MediaPoolInventoryRecord[] GetMediaPoolsWithCapture() {
            return ExecuteMediaInventoryCapturedMethod(() => GetMediaPools().ToArray(), "MediaPoolsTag");
        }


        /// <summary>
        /// Sums capacity per media set and media type. When the left-joined `Media` row is missing,
        /// or either of its byte columns is NULL, the sum inside `ISNULL` is NULL, and the
        /// catalog's `PdiUsedCapacityBytes` is used for both totals. Values are cast to bigint
        /// before summing. Because the grouping includes the media type, one set holding two media
        /// types comes back as two rows.
        /// </summary>
        const string poolSql = @"SELECT ms.MediaSetName, ms.MediaSetType, CAST(mt.MediaType AS VARCHAR) AS MediaType, mt.MediaTypeName,
                      SUM(CAST(ISNULL(m.EndOfDataCapacityBytes + m.RemainingCapacityBytes, cm.PdiUsedCapacityBytes) AS bigint)) AS TotalCapacity,
                      SUM(CAST(ISNULL(m.EndOfDataCapacityBytes, cm.PdiUsedCapacityBytes) AS bigint)) AS TotalUsedBytes
                  FROM CatMedia cm WITH (NOLOCK)
                  LEFT JOIN dbo.MediaSet ms WITH (NOLOCK) ON cm.MediaSetGuid = ms.MediaSetGuid
                  LEFT JOIN dbo.Media m WITH (NOLOCK) ON cm.MediaGuid = m.MediaGuid
                  LEFT JOIN dbo.MediaType mt WITH (NOLOCK) ON mt.MediaType = m.MediaType AND mt.MediaSubType = m.MediaSubType
                  GROUP BY ms.MediaSetName, ms.MediaSetType, mt.MediaType, mt.MediaTypeName";

        MediaPoolInventoryRecord[] GetMediaPools() {
            // Pools are keyed by set name with the default comparer, so names that differ only in
            // case stay separate.
            IDictionary<string, RawMediaPoolInventory> sets = new Dictionary<string, RawMediaPoolInventory>();

            // Formatting with `{0}` and no other arguments yields the same text as `poolSql`.
            var sqlTmp = string.Format("{0}", poolSql);
            Logger.LogDebug("BackupExec: running query: " + sqlTmp);
            var command = sql.CreateCommand();
            command.CommandText = sqlTmp;
            var r = command.ExecuteReader();
            var setOrd = r.GetOrdinal("MediaSetName");
            var countOrd = r.GetOrdinal("TotalCapacity");
            var bcountOrd = r.GetOrdinal("TotalUsedBytes");
            var setTypeOrd = r.GetOrdinal("MediaSetType");
            int libTypeOrd = r.GetOrdinal("MediaTypeName");
            var mediaTypeOrd = r.GetOrdinal("MediaType");
            while (r.Read()) {
                var pool = new MediaPoolInventoryRecord();
                pool.InventoryID = 1;
                pool.PoolName = r.IsDBNull(setOrd) ? null : r.GetString(setOrd);

                // -1 marks a NULL capacity or byte total, and it is kept as -1 rather than treated
                // as zero.
                pool.Capacity = r.IsDBNull(countOrd) ? -1 : r.GetInt64(countOrd);
                pool.ByteCount = r.IsDBNull(bcountOrd) ? -1 : r.GetInt64(bcountOrd);
                pool.TypeName = "";
                // A NULL set type becomes -1. Any value missing from `MediaSetTypes` leaves
                // `TypeName` empty.
                var setType = r.IsDBNull(setTypeOrd) ? -1 : r.GetInt32(setTypeOrd);
                if (MediaSetTypes.ContainsKey(setType)) {
                    pool.TypeName = MediaSetTypes[setType];
                }
                var type = r.IsDBNull(libTypeOrd) ? null : r.GetString(libTypeOrd);
                // The proprietary type comes from the type name. The canonical type then uses the
                // numeric media type (cast to text in SQL) together with that proprietary type.
                pool.ProprietaryType = Utility.GetProprietaryType(type);
                var mediaType = r.IsDBNull(mediaTypeOrd) ? null : r.GetString(mediaTypeOrd);
                pool.CanonicalType = Utility.GetCanonicalType(mediaType, pool.ProprietaryType);

                // Rows without a set name are dropped. For a repeated name, the first row is
                // stored and later rows are passed to its `Merge`. For example, set "A" with two
                // media types gives two rows that end up as one pool.
                if (pool.PoolName != null) {
                    var raw = new RawMediaPoolInventory() { MediaPool = pool, MediaType = mediaType };

                    if (!sets.ContainsKey(pool.PoolName))
                        sets.Add(pool.PoolName, raw);
                    else
                        sets[pool.PoolName].Merge(raw);
                }
            }
            r.Close();

            // Only the stored or merged pool records are returned. The raw media type text kept
            // alongside them is not part of the result.
            var mediaPools = new List<MediaPoolInventoryRecord>();
            foreach (var pool in sets.Values) {
                mediaPools.Add(pool.MediaPool);
            }

            return mediaPools.ToArray();
        }

        MediaVolumeInventory[] GetMediaVolumeInventoryWithCapture() {
            return ExecuteMediaInventoryCapturedMethod(() => GetMediaVolumeInventory().ToArray(), "MediaVolumeInventoryTag");
        }

        MediaVolumeInventory[] GetMediaVolumeInventory() {
            return new[] { new MediaVolumeInventory {
                                  InventoryID = 1,
                                  ServerName = Server,
                                  InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                                }
                         };
        }

        MediaVolumeInventoryRecord[] GetMediaVolumesWithCapture() {
            return ExecuteMediaInventoryCapturedMethod(() => GetMediaVolumes().ToArray(), "MediaVolumeInventoryRecordTag");
        }

        /// <summary>
        /// The first statement stores every non-600 catalog medium in the temp table
        /// `#BackupExecCatMedia`. It numbers rows per cartridge label, newest allocation first,
        /// falling back to creation time when the `Media` row has no allocation time. The second
        /// statement keeps only number 1 per label. For example, a label allocated twice yields one
        /// volume with the later allocation. A slot of 0 or NULL is reported as slot 0 with
        /// `Ejected` set to 1, and any other slot gives 0.
        /// </summary>
        const string volSql = @"
                SELECT 
                        ROW_NUMBER() OVER (PARTITION BY cm.CartridgeLabel 
                                            ORDER BY ISNULL(m.AllocatedDateTime, cm.CreationDateTime) DESC
                                          ) AS LastestAllocatedMedia,
                        cm.CartridgeLabel, cm.CreationDateTime, 
                        ISNULL(m.AllocatedDateTime, cm.CreationDateTime) AS AllocationDateTime,
                        CAST(ISNULL(m.EndOfDataCapacityBytes + m.RemainingCapacityBytes, cm.PdiUsedCapacityBytes) AS BIGINT) AS TotalCapacity, 
                        CAST(ISNULL(m.EndOfDataCapacityBytes, cm.PdiUsedCapacityBytes) AS BIGINT) AS TotalUsedBytes,
                        cm.MediaGuid, cm.MediaSetGuid, cm.DeviceGuid, cm.MediaType, m.LocationIndex, m.MediaSubType
                    INTO #BackupExecCatMedia
                    FROM CatMedia cm WITH (NOLOCK)
                        LEFT JOIN dbo.Media m WITH (NOLOCK) ON cm.MediaGuid = m.MediaGuid
                    WHERE cm.MediaType != 600;


                SELECT     
                    cm.CartridgeLabel
                    ,ms.MediaSetName, ms.MediaSetType, mt.MediaTypeName, d.DeviceName,
                    l.DeviceName AS LibraryName, s.DeviceName AS MediaServer,
                    ISNULL(cm.LocationIndex, 0) AS SlotNumber, 
                    CASE 
                        WHEN ISNULL(cm.LocationIndex, 0) = 0 THEN 1 
                        ELSE 0 
                    END AS Ejected,
                    cm.CreationDateTime, 
                    cm.AllocationDateTime,
                    cm.TotalCapacity,
                    cm.TotalUsedBytes,
                    LastestAllocatedMedia
                FROM #BackupExecCatMedia cm WITH (NOLOCK)
                LEFT JOIN dbo.MediaSet ms WITH (NOLOCK) ON cm.MediaSetGuid = ms.MediaSetGuid
                --- 16777215 = FFFFFF - Default Media Subtype
                LEFT JOIN MediaType mt WITH (NOLOCK) ON cm.MediaType = mt.MediaType AND ISNULL(cm.MediaSubType, 16777215) = mt.MediaSubType
                LEFT JOIN Device d WITH (NOLOCK) ON cm.DeviceGuid = d.DeviceGuid
                LEFT JOIN Device l WITH (NOLOCK) ON d.DeviceParentID = l.DeviceID
                OUTER APPLY (
                  SELECT TOP 1 DeviceName FROM Device WITH (NOLOCK) WHERE DeviceType = 1
                ) s 
                WHERE LastestAllocatedMedia = 1";

        IEnumerable<MediaVolumeInventoryRecord> GetMediaVolumes() {
            Logger.LogDebug("BackupExec: running query: " + volSql);
            var command = sql.CreateCommand();
            command.CommandText = volSql;
            var r = command.ExecuteReader();

            // Ordinals for the nullable text columns are resolved once. The other columns are
            // looked up on every row.
            int libraryNameOrd = r.GetOrdinal("LibraryName");
            int mediaServerOrd = r.GetOrdinal("MediaServer");
            int mediaSetNameOrd = r.GetOrdinal("MediaSetName");
            int mediaTypeNameOrd = r.GetOrdinal("MediaTypeName");
            int cartridgeLabelOrd = r.GetOrdinal("CartridgeLabel");
            int mediaSetTypeOrd = r.GetOrdinal("MediaSetType");
            
            while (r.Read()) {
                var vol = new MediaVolumeInventoryRecord();
                vol.InventoryID = 1;
                // These date and byte columns are read without `IsDBNull` checks, unlike the text
                // columns below, which stay unset when NULL.
                vol.AllocationDate = r.GetDateTime(r.GetOrdinal("AllocationDateTime")).ToSelrifenDate();
                vol.CreationDate = r.GetDateTime(r.GetOrdinal("CreationDateTime")).ToSelrifenDate();
                vol.ByteCount = r.GetInt64(r.GetOrdinal("TotalUsedBytes"));
                vol.Capacity = r.GetInt64(r.GetOrdinal("TotalCapacity"));

                if (!r.IsDBNull(libraryNameOrd)) {
                    vol.LibraryName = r.GetString(libraryNameOrd);
                }

                if (!r.IsDBNull(mediaServerOrd)) {
                    vol.MediaServerName = r.GetString(mediaServerOrd);
                }

                if (!r.IsDBNull(mediaSetNameOrd)) {
                    vol.PoolName = r.GetString(mediaSetNameOrd);
                }

                if (!r.IsDBNull(mediaTypeNameOrd)) {
                    vol.TypeName = r.GetString(mediaTypeNameOrd);
                }

                if (!r.IsDBNull(cartridgeLabelOrd)) {
                    vol.VolumeName = r.GetString(cartridgeLabelOrd);
                }

                // `SlotNumber` and `Ejected` are never NULL, because the query wraps them in
                // `ISNULL` and a `CASE`.
                vol.SlotNumber = r.GetInt32(r.GetOrdinal("SlotNumber"));
                vol.Ejected = r.GetInt32(r.GetOrdinal("Ejected"));

                // Status starts at 4. A volume whose used bytes equal its capacity becomes 1, and
                // that check wins. Otherwise a media set type of 1 gives 3. For example, 100 of
                // 100 bytes gives 1, while 40 of 100 bytes in a type 1 set gives 3.
                vol.Status = 4;

                if (vol.ByteCount == vol.Capacity) {
                    vol.Status = 1;
                } else if (!r.IsDBNull(mediaSetTypeOrd) && r.GetInt32(mediaSetTypeOrd) == 1) {
                    vol.Status = 3;
                }

                yield return vol;
            }
            r.Close();
        }

        MediaImageInventory[] GetMediaImageWithCapture() {
            return ExecuteMediaInventoryCapturedMethod(() => GetMediaImageInventory().ToArray(), "MediaImageInventoryTag");
        }

        /// <summary>
        /// As with pools and volumes, this returns one header row with `InventoryID` 1 and the
        /// current UTC time.
        /// </summary>
        private MediaImageInventory[] GetMediaImageInventory() {
            return new[] { new MediaImageInventory {
                                  InventoryID = 1,
                                  ServerName = Server,
                                  InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                                }
                         };
        }

        private MediaImageInventoryRecord[] GetMediaImagesWithCapture() {
            return ExecuteMediaInventoryCapturedMethod(() => GetMediaImages().ToArray(), "MediaImageInventoryRecordTag");
        }

        /// <summary>
        /// Yields one row per catalog fragment, so an image stored on several fragments produces
        /// several records. `ByteCount` uses the fragment size when it is positive and otherwise
        /// the medium's used capacity. Expiration is the job end time plus the retention hours.
        /// Because `cm.MediaType != 600` is not true for NULL, fragments with no `CatMedia` match
        /// are dropped too.
        /// </summary>
        const string imageSql = @"
                SELECT 
                    ms.MediaSetName AS PoolName, 
                    im.EngineName AS MediaServerName,
                    cr.MachineName AS ClientName,
                    h.NumberOfFiles AS FileCount,
                    CAST(CASE 
                        WHEN cf.FragDataSize > 0 THEN cf.FragDataSize
                        ELSE cm.pdiUsedCapacityBytes
                    END AS bigint) AS ByteCount,
                    js.TargetName AS MediaGroupName,
                    DATEADD(hour, js.DataRetentionHours, h.EndTime) AS Expiration
                FROM catimage im WITH (NOLOCK)
                JOIN catresource cr WITH (NOLOCK) ON im.resourceid = cr.resourceid
                JOIN CatFragment cf WITH (NOLOCK) ON cf.ImageId = im.ImageID
                LEFT JOIN CatMedia cm WITH (NOLOCK) ON cm.MediaID = cf.MediaID
                JOIN JobHistorySummary js WITH (NOLOCK) ON js.jobhistoryid = im.jobhistoryguid
                JOIN JobHistoryDetail h WITH (NOLOCK) ON 
                    h.ResourceDisplayName = cr.ResourceName AND
                    h.SetDescription = im.ImageName AND 
                    h.SetNumber = im.ImageNumber ANd h.jobhistoryid = im.jobhistoryguid
                LEFT JOIN dbo.MediaSet ms WITH (NOLOCK) ON cm.MediaSetGuid = ms.MediaSetGuid
                WHERE cm.MediaType != 600 ";

        private IEnumerable<MediaImageInventoryRecord> GetMediaImages() {
            Logger.LogDebug("BackupExec: running query: " + imageSql);
            var command = sql.CreateCommand();
            command.CommandText = imageSql;
            var r = command.ExecuteReader();

            int clientNameOrd = r.GetOrdinal("ClientName");
            int mediaServerNameOrd = r.GetOrdinal("MediaServerName");
            int poolNameOrd = r.GetOrdinal("PoolName");

            while (r.Read()) {
                var img = new MediaImageInventoryRecord();
                img.InventoryID = 1;
                // `ByteCount`, `Expiration`, `FileCount` and `MediaGroupName` are read without
                // NULL checks. Only the client, server and pool names are guarded.
                img.ByteCount = r.GetInt64(r.GetOrdinal("ByteCount"));

                if (!r.IsDBNull(clientNameOrd)) {
                    // Client names go through `ExtractClientName` before they are stored.
                    img.ClientName = ExtractClientName(r.GetString(clientNameOrd));
                }

                img.Expiration = r.GetDateTime(r.GetOrdinal("Expiration")).ToSelrifenDate();

                img.FileCount = r.GetInt32(r.GetOrdinal("FileCount"));
                img.MediaGroupName = r.GetString(r.GetOrdinal("MediaGroupName"));

                if (!r.IsDBNull(mediaServerNameOrd)) {
                    img.MediaServerName = r.GetString(mediaServerNameOrd);
                }

                if (!r.IsDBNull(poolNameOrd)) {
                    img.PoolName = r.GetString(poolNameOrd);
                }


                yield return img;
            }
            r.Close();
        }

        /// <summary>
        /// A name starting with `VMVCB::\\` in any letter case is cut to the text after its last
        /// backslash. For example, `VMVCB::\\host\vm1` becomes `vm1`. Other names are returned
        /// unchanged. A null argument would throw, which is why the caller checks `IsDBNull` first.
        /// </summary>
        private string ExtractClientName(string rawClientName) {
            if (!rawClientName.StartsWith(@"VMVCB::\\", StringComparison.OrdinalIgnoreCase)) {
                return rawClientName;
            }

            var lastSeparator = rawClientName.LastIndexOf('\\');
            return rawClientName.Substring(lastSeparator + 1);
        }

        // Fix volumes whose names are duplicated; convention is to use a dash and number to distinguish between the same names
        void PostProcessMediaVolumeInventoryTable() {
            // The list holds rows grouped by name, so a name change starts a new group. The first
            // row of each group keeps its name, and later rows get a suffix counted from 0. For
            // example, three rows named "V1" become "V1", "V1-0" and "V1-1". Name comparison
            // ignores case.
            var volume_names = GetVolumeWithDuplicateName();
            var oldVolumeName = "";
            var smallestNumber = 0;
            foreach (var volume_name in volume_names) {
                if (String.Compare(oldVolumeName, volume_name.VolumeName, true) != 0) {
                    oldVolumeName = volume_name.VolumeName;
                    smallestNumber = 0;
                    continue;
                } else {
                    var newVolumeName = volume_name.VolumeName + "-" + smallestNumber;
                    smallestNumber++;
                    UpdateMediaVolumeInventoryRecordWithNewVolume(volume_name, newVolumeName);
                }
            }
        }

        List<MediaVolumeInventoryRecord> GetVolumeWithDuplicateName() {
            // The repository connection is opened here when closed and left open for the later
            // lookup and update calls.
            if (Repository.Connection.State == ConnectionState.Closed) {
                Repository.Connection.Open();
            }

            using (var dbCommand = Repository.Connection.CreateCommand()) {
                var volumes = new List<MediaVolumeInventoryRecord>();

                // Finds names that occur more than once. While this reader is still open, each one
                // is expanded into its full rows by `GetVolumesFromVolumeName`, which keeps the
                // rows of one name next to each other in the result.
                dbCommand.CommandText = "SELECT volumename,\r\n                                                               COUNT(*) as vol_count \r\n                                                       FROM media_volume_inventory_record \r\n                                                       GROUP BY volumename\r\n                                                       HAVING vol_count > 1";

                using (var reader = dbCommand.ExecuteReader()) {
                    while (reader.Read()) {
                        var volumeName = reader.GetString(0);
                        var vol_list = GetVolumesFromVolumeName(volumeName);
                        volumes.AddRange(vol_list);
                    }
                }
                return volumes;
            }
        }

        List<MediaVolumeInventoryRecord> GetVolumesFromVolumeName(string volumeName) {
            if (Repository.Connection.State == ConnectionState.Closed) {
                Repository.Connection.Open();
            }

            using (var dbCommand = Repository.Connection.CreateCommand()) {
                var volumes = new List<MediaVolumeInventoryRecord>();

                // The name is bound as a SQLite parameter. Each row carries only the name and
                // creation date, which are the two values the update later matches on.
                dbCommand.CommandText = "SELECT volumename,\r\n                                                      creationdate\r\n                                               FROM media_volume_inventory_record \r\n                                               WHERE volumename = @volumeName\r\n                                               ORDER BY volumename ASC";
                dbCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@volumeName", volumeName));

                using (var reader = dbCommand.ExecuteReader()) {
                    while (reader.Read()) {
                        var volume = new MediaVolumeInventoryRecord() {
                            VolumeName = reader.GetString(0),
                            CreationDate = reader.GetInt64(1)
                        };

                        volumes.Add(volume);
                    }
                }
                return volumes;
            }
        }

        /// <summary>
        /// Relies on the connection that `GetVolumeWithDuplicateName` opened earlier in
        /// `PostProcessMediaVolumeInventoryTable`. The update matches on both name and creation
        /// date, so every row sharing both values gets the new name.
        /// </summary>
        void UpdateMediaVolumeInventoryRecordWithNewVolume(MediaVolumeInventoryRecord volume, string newVolumeName) {
            using (var dbCommand = Repository.Connection.CreateCommand()) {
                dbCommand.CommandText = "UPDATE media_volume_inventory_record \r\n                                                                    SET volumename = @volumeNewName\r\n                                                                    WHERE volumename = @volumeOldName\r\n                                                                    AND creationdate = @creationdate";
                dbCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@volumeNewName", newVolumeName));
                dbCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@volumeOldName", volume.VolumeName));
                dbCommand.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@creationdate", volume.CreationDate));

                dbCommand.ExecuteNonQuery();
            }
        }

        public void CollectPolicy() {
            Logger.LogDomInfo($"BackupExec: Managed Plugin build 26E34708");

            // The third argument is true only for Windows authentication. The credentials are
            // passed to `Impersonation` before the lambda clears them.
            new Impersonation(SQLUsername,
                                      SQLPassword,
                                      (DatabaseAuthentication == Authentication.Windows),
                                      () => {
                                          // For Windows authentication, the SQL credentials are
                                          // nulled before `Initialize`, so `Initialize` runs
                                          // without them.
                                          if (DatabaseAuthentication == Authentication.Windows) {
                                              SQLUsername = null;
                                              SQLPassword = null;
                                          }

                                          // `Initialize` runs before any getter, and the getters
                                          // need the `sql` connection it prepares.
                                          Initialize();

                                          Repository.PolicyInfo.BulkInsert(GetPoliciesWithCapture());

                                          // Schedules are captured once and kept, because
                                          // `GetPolicyCopies` reuses the same array at the end.
                                          var policyScheds = GetPolicySchedulesWithCapture();
                                          Repository.PolicySchedule.BulkInsert(policyScheds);

                                          Repository.PolicyClient.BulkInsert(GetPolicyClientsWithCapture());
                                          // `Clients.Values` is read only after the policy-client
                                          // step has run, so moving this line earlier changes what
                                          // is inserted.
                                          Repository.Client.BulkInsert(Clients.Values);

                                          Repository.PolicyTarget.BulkInsert(GetPolicyTargetsWithCapture());

                                          Repository.PolicyCopy.BulkInsert(GetPolicyCopies(policyScheds));
                                      });
        }

        private PolicyInfo[] GetPoliciesWithCapture() {
            return ExecutePolicyCapturedMethod(() => GetPolicies().ToArray(),"PoliciesTag");
        }

        private IEnumerable<PolicyInfo> GetPolicies() {
            const string policySql = @"
                SELECT PolicyID, PolicyName, PolicyDescription, PolicyFlags, PolicyType
                -- Guids for built-in internal policies which are not displayed in the UI
                FROM Policy WHERE PolicyID NOT IN ('08C66368-A2F4-4D37-8ED5-DC649AC23FF1', 
                      '0FF48BFF-F676-4354-B9AD-960050B37FFF', '3FF48BFF-F676-4354-B9AD-960050B37FFF',
                      '1FF48BFF-F676-4354-B9AD-960050B37FFF')";

            // Same reader pattern as the media queries, but this one does not log the query text.
            var command = sql.CreateCommand();
            command.CommandText = policySql;
            var r = command.ExecuteReader();

            while (r.Read()) {
                var pol = new PolicyInfo();
                // Every policy is marked enabled, and `PolicyFlags` is selected but not read here.
                pol.Enabled = true;
                // `PolicyDescription` and `PolicyName` are read without NULL checks. The GUID ID
                // is stored as text.
                pol.PolicyDescription = r.GetString(r.GetOrdinal("PolicyDescription"));
                pol.PolicyID = r.GetGuid(r.GetOrdinal("PolicyID")).ToString();
                pol.PolicyName = r.GetString(r.GetOrdinal("PolicyName"));
                // `typeOrd` holds the `PolicyType` value itself and is used as the `PolicyTypes`
                // key. Unknown values leave the type empty.
                int typeOrd = r.GetInt32(r.GetOrdinal("PolicyType"));
                pol.PolicyType = "";
                if (PolicyTypes.ContainsKey(typeOrd)) {
                    pol.PolicyType = PolicyTypes[typeOrd];
                }

                yield return pol;
            }
            r.Close();
        }

        /// <summary>
        /// As with the other capture wrappers, `ToArray` runs inside the lambda under the schedules
        /// tag.
        /// </summary>
        private PolicySchedule[] GetPolicySchedulesWithCapture() {
            return ExecutePolicyCapturedMethod(() => GetPolicySchedules().ToArray(), "PolicySchedulesTag");
        }
    }
}
