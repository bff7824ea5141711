-- The BackupExec plugin's default capture file (capture.db): the playback run opens it, it holds nothing.
PRAGMA foreign_keys=OFF;
BEGIN TRANSACTION;
CREATE TABLE captureData (  id INTEGER PRIMARY KEY AUTOINCREMENT,  time TEXT,  tag TEXT,  data BLOB );
DELETE FROM sqlite_sequence;
COMMIT;
