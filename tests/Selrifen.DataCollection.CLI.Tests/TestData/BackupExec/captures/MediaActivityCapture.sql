-- A capture of the BackupExec media activity (MediaActivityCapture.db), made with the SDK's CaptureUtil: the tape mounts
-- read from the job logs of jobs 1 and 4 of bedb.sql.
PRAGMA foreign_keys=OFF;
BEGIN TRANSACTION;
CREATE TABLE captureData (  id INTEGER PRIMARY KEY AUTOINCREMENT,  time TEXT,  tag TEXT,  data BLOB );
INSERT INTO captureData VALUES(1,'2026-12-13 11:02:25Z','<start/>','BackupExec 2012 plugin, build: 26E34708');
INSERT INTO captureData VALUES(2,'2026-12-13 11:02:25Z','MediaMountsTag','<ArrayOfMediaMount z:Id="1" z:Size="2" xmlns="http://schemas.datacontract.org/2004/07/Selrifen.ManagedAPI" xmlns:i="http://www.w3.org/2001/XMLSchema-instance" xmlns:z="http://schemas.microsoft.com/2003/10/Serialization/"><MediaMount z:Id="2"><Comment i:nil="true"/><DeviceName z:Id="3">Tape drive 0001</DeviceName><LibraryName z:Id="4">Robotic library 0001</LibraryName><MediaServerName z:Id="5">MEDIASRV01</MediaServerName><MountDate>1709254740000</MountDate><UnmountDate>1709256660000</UnmountDate><VolumeName z:Id="6">TAPE0001</VolumeName></MediaMount><MediaMount z:Id="7"><Comment i:nil="true"/><DeviceName z:Ref="3" i:nil="true"/><LibraryName z:Ref="4" i:nil="true"/><MediaServerName z:Ref="5" i:nil="true"/><MountDate>1709294340000</MountDate><UnmountDate>1709294700000</UnmountDate><VolumeName z:Ref="6" i:nil="true"/></MediaMount></ArrayOfMediaMount>');
DELETE FROM sqlite_sequence;
INSERT INTO sqlite_sequence VALUES('captureData',2);
COMMIT;
