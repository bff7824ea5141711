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

-- What the installer service (120) keeps on its collector's row: its version, its last pulse, and the flag
-- the central server sets when packages are waiting for it (rdcfx_notification > 0); central_hostnode_id names
-- the collector's central data collection server (the central one names itself).
ALTER TABLE zinstallations ADD COLUMN IF NOT EXISTS installerservice_version VARCHAR(255) NULL,
                           ADD COLUMN IF NOT EXISTS installerservice_lastpulsedatetime DATETIME(3) NULL,
                           ADD COLUMN IF NOT EXISTS rdcfx_notification SMALLINT NOT NULL DEFAULT 0,
                           ADD COLUMN IF NOT EXISTS central_hostnode_id INT NULL;

-- The installer service's log of each package's upgrade steps (status: 0 success, 1 failure, 2 warning).
CREATE TABLE zrdcfx_exchanged_packages_logs (
  log_id INT AUTO_INCREMENT PRIMARY KEY,
  exchanged_package_id INT NOT NULL,
  status SMALLINT NOT NULL,
  log_message TEXT NULL,
  created_utcdatetime DATETIME(3) NOT NULL DEFAULT UTC_TIMESTAMP(3),
  KEY ix_zrdcfx_exchanged_packages_logs_package (exchanged_package_id)
);
