-- A PelveVelSql media activity capture (cvdb-mo-*.db3) for the plugin's playback: loaded into a copy of the cvdb.db3 template.
INSERT INTO "cvVersionData" ("SwVersion") VALUES ('11.32.40');
INSERT INTO "cvMediaMountData" ("devicename", "DriveName", "LibraryName", "MediaName", "MountFinishTime", "TimeTaken", "VolumeName") VALUES
  ('Tape0', 'Tape0', 'TapeLib01', 'A00001L8', '2024-03-01 02:00:00', 45, 'A00001L8'),
  ('Tape1', 'Tape1', 'TapeLib01', 'A00002L8', '2024-03-01 03:30:00', 60, 'A00002L8');
