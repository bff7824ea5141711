-- A PelveVelSql media inventory capture (cvdb-mi-*.db3) for the plugin's playback: loaded into a copy of the cvdb.db3 template.
INSERT INTO "cvVersionData" ("SwVersion") VALUES ('11.32.40');
INSERT INTO "cvMediaPoolData" ("ByteCountMB", "CapacityMB", "LibraryId", "MasterPoolName", "type", "mediaType") VALUES
  (512000, 2048000, 3, 'SP-Disk', 'Disk Library', 'Disk'),
  (0, 0, 4, 'SP-Tape', 'Tape Library', 'Tape');
INSERT INTO "cvVolumeData" ("CreationTime", "LibraryName", "MasterPoolName", "TotalFreeSpaceMB", "TotalSpaceMB", "VolumeName") VALUES
  (1704067200, 'DiskLib01', 'SP-Disk', 1536000, 2048000, 'Folder_01_01'),
  (1704153600, 'DiskLib01', 'SP-Disk', 1024000, 1024000, 'Folder_01_01');
INSERT INTO "cvDeviceData" ("AliasName", "DriveBroken", "DriveEnabled", "DriveName", "DriveTypeName", "LibraryName") VALUES
  ('TapeLib01', 0, 1, 'Tape0', 'LTO-8', 'TapeLib01'),
  ('TapeLib01', 1, 0, 'Tape1', 'LTO-8', 'TapeLib01');
INSERT INTO "cvImageData" ("bytecount", "clientfqname", "hostName", "expirationdate", "filecount", "groupname") VALUES
  (3221225472, 'sql01.corp', 'sql01.corp', 1711875600, 12, 'SP-Disk'),
  (1073741824, 'fs03.corp', 'fs03.corp', 1711882800, 4200, 'SP-Disk');
