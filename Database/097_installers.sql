-- What the installers read and write in the central database.
-- Callers: 074 DbCustomAction (the MSI's custom actions: the version check reads zschemamods, the database
-- stamp writes zinstallations); 120 InstallerService (through the data mover API's query endpoint).

-- The schema's history: the row whose description starts 'Database is compatible with B_ version' holds the
-- database version in id ("major.minor.minorminor"), which the installers compare with theirs; time is the
-- step's duration, 0 for a step that failed (a failed upgrade).
CREATE TABLE zschemamods (
  id VARCHAR(50) NOT NULL,
  description VARCHAR(255) NOT NULL,
  time INT NULL,
  moddate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

INSERT INTO zschemamods (id, description, time) VALUES ('26.2.05', 'Database is compatible with B_ version 26.2.05', 1);
