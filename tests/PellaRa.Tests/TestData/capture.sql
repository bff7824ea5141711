-- A snapshot PellaRaSql.exe made earlier (a copy of the template asdb.db3 holding a dump), for playback. Times UTC.
INSERT INTO asversion VALUES (16, 5, 1234);
-- 201 a full backup, 202 a restore, 203 still active (status 0), 204 of type 18: the last two aren't backup jobs.
INSERT INTO asjob VALUES
 (201, 21, 0, 1, '2024-03-01 01:00:00', '2024-03-01 01:30:00', 'Nightly Files', 'caroot', 'ARCSRV01'),
 (202, 22, 7, 1, '2024-03-01 02:00:00', '2024-03-01 02:20:00', 'Restore Finance', 'caroot', 'ARCSRV01'),
 (203, 23, 0, 0, '2024-03-01 03:00:00', '2024-03-01 03:00:00', 'Tape Cleaning', 'caroot', 'ARCSRV01'),
 (204, 24, 18, 1, '2024-03-01 04:00:00', '2024-03-01 04:10:00', 'Database Pruning', 'caroot', 'ARCSRV01');
INSERT INTO assession VALUES
 (1, 201, 7, 1, 0, 1, 10, '2024-03-01 01:01:00', '2024-03-01 01:29:00', 2048, 120, 0, 2100, 'C:\Data', 'fileserv01', 'TAPE001');
INSERT INTO aslog VALUES
 (1, 201, '2024-03-01 01:01:00', 1, 'fileserv01', 0, 'Global Backup Method: Full.', 1, 0),
 (2, 202, '2024-03-01 02:05:00', 1, 'finsrv03', 0, 'Target Directory: E:\Finance', 1, 0),
 (3, 203, '2024-03-01 03:00:00', 0, 'ARCSRV01', 0, 'Tape engine is waiting for media', 1, 0),
 (4, 204, '2024-03-01 04:00:00', 0, 'ARCSRV01', 0, 'Database pruning started', 1, 0);
