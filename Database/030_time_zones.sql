-- Time zones. Callers: 122_DAL TimeZoneDAL (097 TimeZoneBLL).
-- standardbias/daylightbias: minutes to add to local time to get UTC. timezonedotnetname is the
-- TimeZoneInfo id, or "Custom"/"Backup Server Time" for a fixed offset built from standardbias.
CREATE TABLE ztimezone (
  timezone_id INT NOT NULL PRIMARY KEY,
  timezonename VARCHAR(255) NOT NULL,
  zoneinfoname VARCHAR(255) NULL,
  timezonedotnetname VARCHAR(255) NOT NULL,
  standardbias INT NOT NULL DEFAULT 0,
  daylightbias INT NOT NULL DEFAULT 0
);

-- The ids the code names: 0 the logical "Backup Server Time" (TimeZoneBLL), 76 the default report zone,
-- GMT (TimeZoneBLL.GMTTimeZoneId; ServerPropertiesBLL looks it up by the name "GMT" for a server added without a time zone).
INSERT INTO ztimezone (timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias) VALUES
  (0, 'Backup Server Time', 'Backup Server Time', 'Backup Server Time', 0, 0),
  (76, 'GMT', 'UTC', 'UTC', 0, 0);

DELIMITER //

CREATE PROCEDURE GetTimeZonesList()
BEGIN
  SELECT timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias
  FROM ztimezone ORDER BY timezone_id;
END //

DELIMITER ;
