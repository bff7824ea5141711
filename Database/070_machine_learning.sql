-- Machine learning (037 Selrifen.MachineLearning, through 122 DAL.MachineLearning): the job and storage
-- history its four services learn from, their models, their results, and the activity log they report to.
-- Services and the model types they keep (mlmodeltypes): 1 backup anomaly (Anomaly_jobduration,
-- Anomaly_bytecount), 2 missed backups (MissedBackups; its statistics pass saves predictions as
-- MissedBackups_Statistics, a type with no models), 3 storage size forecast (StorageUnit_size),
-- 4 storage anomaly (StorageUnit_anomaly).
-- Table-valued parameters arrive as `@data` / `@clientIds` with columns c1, c2, ... in the order of the
-- caller's DataTable (for the entities the DAL serialises: their JSON property order).

-- The activity log (DAL.ActivityLog.AddActivityLog writes it, ActivityDAL reads it). levelcode: 1 error,
-- 2 warning, 3 informational.
CREATE TABLE zactivitylog (
  activity_id INT AUTO_INCREMENT PRIMARY KEY,
  activitydatetime DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  request_id INT NOT NULL,
  levelcode INT NOT NULL,
  messagecode VARCHAR(50) NULL,
  messagetext LONGTEXT NULL,
  KEY ix_zactivitylog_request (request_id, activitydatetime)
);

-- The settings the services parse with no fallback for an empty value (ConfigParamDAL gives "" for a
-- parameter that is not there); the others fall back to their defaults in the code.
INSERT INTO zparams (paramname, paramvalue) VALUES ('AISaveTrainingData', 'false'), ('BackupAnomalyDetectionThreshold', '2.5');

CREATE TABLE mlmodeltypes (
  model_type VARCHAR(50) NOT NULL PRIMARY KEY,
  service_id INT NOT NULL
);
INSERT INTO mlmodeltypes (model_type, service_id) VALUES
  ('Anomaly_jobduration', 1), ('Anomaly_bytecount', 1), ('MissedBackups', 2), ('StorageUnit_size', 3), ('StorageUnit_anomaly', 4);

-- Backup job history (backupjobs): the backup log as these services read it, a view over backuplog made in
-- 187_backup_log.sql. jobstatus: 1 success, 0.5 partial (warnings), 0 failed; errorset: the job's error bits.

-- Storage units and their used size (bytes) at each collection.
CREATE TABLE storageunits (
  server_id INT NOT NULL,
  path VARCHAR(255) NOT NULL,
  capacity BIGINT NOT NULL DEFAULT 0,
  PRIMARY KEY (server_id, path)
);

CREATE TABLE storageunitsizes (
  server_id INT NOT NULL,
  path VARCHAR(255) NOT NULL,
  lastpulleddate DATETIME NOT NULL,
  used DOUBLE NOT NULL,
  PRIMARY KEY (server_id, path, lastpulleddate)
);

-- Backup models (services 1 and 2): one a client, target, level, policy and model type.
CREATE TABLE mlmodels (
  model_id INT AUTO_INCREMENT PRIMARY KEY,
  client_id INT NOT NULL,
  target_id INT NOT NULL,
  level_id INT NOT NULL,
  backuppolicy_id INT NOT NULL DEFAULT 0,
  model_type VARCHAR(50) NOT NULL,
  model_status VARCHAR(50) NOT NULL,
  model_file VARCHAR(255) NULL,
  accuracy DOUBLE NULL,
  `precision` DOUBLE NULL,
  recall DOUBLE NULL,
  f1_score DOUBLE NULL,
  auc_roc DOUBLE NULL,
  training_started_at DATETIME(3) NOT NULL,
  training_ended_at DATETIME(3) NOT NULL,
  last_training_check_at DATETIME(3) NOT NULL,
  last_training_check_comment LONGTEXT NULL,
  UNIQUE KEY ux_mlmodels (client_id, target_id, level_id, backuppolicy_id, model_type)
);

-- Storage unit models (services 3 and 4): one a server, storage unit and model type.
CREATE TABLE mlstorageunitmodels (
  model_id INT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NOT NULL,
  storageunit_path VARCHAR(255) NOT NULL,
  interval_in_hours INT NOT NULL DEFAULT 0,
  model_type VARCHAR(50) NOT NULL,
  model_status VARCHAR(50) NOT NULL,
  model_file VARCHAR(255) NULL,
  mae DOUBLE NOT NULL DEFAULT 0,
  rmse DOUBLE NOT NULL DEFAULT 0,
  r_sqrt DOUBLE NOT NULL DEFAULT 0,
  accuracy DOUBLE NULL,
  `precision` DOUBLE NULL,
  recall DOUBLE NULL,
  f1_score DOUBLE NULL,
  auc_roc DOUBLE NULL,
  training_started_at DATETIME(3) NOT NULL,
  training_ended_at DATETIME(3) NOT NULL,
  last_training_check_at DATETIME(3) NOT NULL,
  last_training_check_comment LONGTEXT NULL,
  last_training_storageunit_sizedate DATETIME(3) NOT NULL,
  capacity BIGINT NOT NULL DEFAULT 0,
  days_to_exceed_capacity INT NOT NULL DEFAULT -1,
  UNIQUE KEY ux_mlstorageunitmodels (server_id, storageunit_path, model_type)
);

-- Clients a service trained lately, left out of its training until expiration_time (UTC).
CREATE TABLE mltmpclients (
  service_id INT NOT NULL,
  client_id INT NOT NULL,
  expiration_time DATETIME(3) NOT NULL,
  PRIMARY KEY (service_id, client_id)
);

-- Backup anomaly results: the confidence (0-100) that a job is an anomaly of the type.
CREATE TABLE mlresults_backupjob (
  backup_id BIGINT NOT NULL,
  anomaly_type VARCHAR(50) NOT NULL,
  confidence DOUBLE NOT NULL,
  predicted_at DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  PRIMARY KEY (backup_id, anomaly_type)
);

-- Users' feedback on backup anomaly results: confidence_level 1 when the job is an anomaly of the type.
CREATE TABLE mluserfeedback_backupjob (
  backup_id BIGINT NOT NULL,
  type VARCHAR(50) NOT NULL,
  confidence_level BOOLEAN NOT NULL,
  feedback_date DATETIME(3) NOT NULL,
  user_sid VARCHAR(255) NULL,
  PRIMARY KEY (backup_id, type)
);

-- Missed backup results: a target and level that missed its backup on missed_date; feedback_date set when
-- a user confirmed it.
CREATE TABLE mlresults_missedbackupjob (
  prediction_id BIGINT AUTO_INCREMENT PRIMARY KEY,
  model_type VARCHAR(50) NOT NULL,
  missed_date DATE NOT NULL,
  client_id INT NOT NULL,
  target_id INT NOT NULL,
  level_id INT NOT NULL,
  backuppolicy_id INT NOT NULL DEFAULT 0,
  confidence DOUBLE NOT NULL,
  predicted_label BOOLEAN NOT NULL,
  probability DOUBLE NOT NULL,
  score DOUBLE NOT NULL,
  predicted_at DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  feedback_date DATETIME(3) NULL,
  user_sid VARCHAR(255) NULL,
  UNIQUE KEY ux_mlresults_missedbackupjob (client_id, target_id, level_id, missed_date, model_type)
);

-- Storage size forecast results: the forecast sizes of a model's storage unit.
CREATE TABLE mlresults_sizeforecast (
  model_id INT NOT NULL,
  server_id INT NOT NULL,
  model_type VARCHAR(50) NOT NULL,
  path VARCHAR(255) NOT NULL,
  size_date DATETIME NOT NULL,
  size DOUBLE NOT NULL,
  PRIMARY KEY (model_id, size_date)
);

-- Storage anomaly results: one a storage unit's size reading.
CREATE TABLE mlresults_storageanomaly (
  prediction_id BIGINT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NOT NULL,
  path VARCHAR(255) NOT NULL,
  date DATETIME NOT NULL,
  confidence DOUBLE NOT NULL,
  size_in_mb DOUBLE NOT NULL,
  auto_generated_record BOOLEAN NOT NULL,
  predicted_label BOOLEAN NOT NULL,
  probability DOUBLE NOT NULL,
  score DOUBLE NOT NULL,
  feedback_date DATETIME(3) NULL,
  confidence_level BOOLEAN NULL,
  user_sid VARCHAR(255) NULL,
  UNIQUE KEY ux_mlresults_storageanomaly (server_id, path, date)
);

DELIMITER //

CREATE PROCEDURE LogActivity(IN p_message_text LONGTEXT, IN p_request_id INT, IN p_level_code INT, IN p_message_code VARCHAR(50))
BEGIN
  INSERT INTO zactivitylog (request_id, levelcode, messagecode, messagetext) VALUES (p_request_id, p_level_code, p_message_code, p_message_text);
END //

-- A job's status as the services weigh it: a job with an error bit of the always-red mask counts as failed
-- (0), one with an error bit of the always-green mask as partial (0.5), any other as recorded.
CREATE FUNCTION ml_jobstatus(p_jobstatus DOUBLE, p_errorset INT, p_green INT, p_red INT) RETURNS DOUBLE DETERMINISTIC
RETURN CASE WHEN p_errorset & COALESCE(p_red, 0) <> 0 THEN 0e0
            WHEN p_errorset & COALESCE(p_green, 0) <> 0 THEN 5e-1
            ELSE p_jobstatus END //

-- ---- backup models ----

CREATE PROCEDURE MlGetAllModels(IN p_serviceId INT)
BEGIN
  SELECT m.model_id, m.client_id, m.target_id, m.level_id, m.backuppolicy_id, m.model_type, m.model_status, m.model_file,
         m.accuracy, m.`precision`, m.recall, m.f1_score, m.auc_roc, m.training_started_at, m.training_ended_at,
         m.last_training_check_at, m.last_training_check_comment
  FROM mlmodels m JOIN mlmodeltypes t ON t.model_type = m.model_type
  WHERE t.service_id = p_serviceId
  ORDER BY m.model_id;
END //

-- Adds or updates the models of @data (ModelEntity: ModelId, ClientId, TargetId, LevelId, BackupPolicyId,
-- ModelType, ModelStatus, ModelFile, Accuracy, Precision, Recall, F1Score, AucRoc, TrainingStartedAt,
-- TrainingEndedAt, LastTrainingCheckAt, LastTrainingCheckComment): a row with ModelId 0 is a new model,
-- unless its client, target, level, policy and type already have one.
CREATE PROCEDURE MlSaveModels()
BEGIN
  INSERT INTO mlmodels (model_id, client_id, target_id, level_id, backuppolicy_id, model_type, model_status, model_file,
                        accuracy, `precision`, recall, f1_score, auc_roc, training_started_at, training_ended_at,
                        last_training_check_at, last_training_check_comment)
  SELECT NULLIF(c1, 0), c2, c3, c4, COALESCE(c5, 0), c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16, c17 FROM `@data`
  ON DUPLICATE KEY UPDATE model_status = VALUES(model_status), model_file = VALUES(model_file), accuracy = VALUES(accuracy),
    `precision` = VALUES(`precision`), recall = VALUES(recall), f1_score = VALUES(f1_score), auc_roc = VALUES(auc_roc),
    training_started_at = VALUES(training_started_at), training_ended_at = VALUES(training_ended_at),
    last_training_check_at = VALUES(last_training_check_at), last_training_check_comment = VALUES(last_training_check_comment);
END //

-- ---- clients to train ----

-- Clients with a job in the last p_inactiveDaysBack days, but those the service trained lately.
CREATE PROCEDURE MlGetActiveClients(IN p_service_Id INT, IN p_inactiveDaysBack INT)
BEGIN
  SELECT DISTINCT j.server_id, j.client_id
  FROM backupjobs j
  WHERE j.joblocaldatetime >= UTC_TIMESTAMP() - INTERVAL p_inactiveDaysBack DAY
    AND NOT EXISTS (SELECT 1 FROM mltmpclients t WHERE t.service_id = p_service_Id AND t.client_id = j.client_id AND t.expiration_time > UTC_TIMESTAMP())
  ORDER BY j.client_id;
END //

-- Forgets the service's trained clients whose time is up, and those set further off than p_expirationDays
-- days (the retry interval was shortened).
CREATE PROCEDURE MlDeleteTMPClients(IN p_service_id INT, IN p_expirationDays INT)
BEGIN
  DELETE FROM mltmpclients
  WHERE service_id = p_service_id
    AND (expiration_time <= UTC_TIMESTAMP() OR expiration_time > UTC_TIMESTAMP() + INTERVAL p_expirationDays DAY);
END //

CREATE PROCEDURE MlInsertTMPClient(IN p_service_id INT, IN p_client_id INT, IN p_expirationTime DATETIME(3))
BEGIN
  INSERT INTO mltmpclients (service_id, client_id, expiration_time) VALUES (p_service_id, p_client_id, p_expirationTime)
  ON DUPLICATE KEY UPDATE expiration_time = VALUES(expiration_time);
END //

-- ---- backup anomaly ----

-- A client's jobs of the last |p_detectionDays| days on the server, of targets (and levels) with a job in
-- the last p_inactiveDaysBack days; with p_onlySuccessJobs 1 the failed ones left out. Each job carries the
-- confidences of the anomaly results already saved for it.
CREATE PROCEDURE MlGetBackupJobsByClient(IN p_onlySuccessJobs INT, IN p_detectionDays INT, IN p_inactiveDaysBack INT,
  IN p_SfAlwaysGreenDefaultMask INT, IN p_SfAlwaysRedDefaultMask INT, IN p_server_id INT, IN p_client_id INT)
BEGIN
  SELECT j.server_id, j.client_id, j.target_id, j.level_id, j.backuppolicy_id, NULL AS model_type,
         j.joblocaldatetime AS JobDatetimeLocal, j.backup_id,
         ml_jobstatus(j.jobstatus, j.errorset, p_SfAlwaysGreenDefaultMask, p_SfAlwaysRedDefaultMask) AS jobstatus,
         COALESCE(j.bytecount, 0) AS bytecount, b.confidence AS bytecount_confidence_level,
         COALESCE(j.jobdurationseconds, 0) AS jobdurationseconds, d.confidence AS jobduration_confidence_level, j.errorset
  FROM backupjobs j
  LEFT JOIN mlresults_backupjob b ON b.backup_id = j.backup_id AND b.anomaly_type = 'Anomaly_bytecount'
  LEFT JOIN mlresults_backupjob d ON d.backup_id = j.backup_id AND d.anomaly_type = 'Anomaly_jobduration'
  WHERE j.server_id = p_server_id AND j.client_id = p_client_id
    AND j.joblocaldatetime >= UTC_TIMESTAMP() - INTERVAL ABS(p_detectionDays) DAY
    AND (p_onlySuccessJobs = 0 OR ml_jobstatus(j.jobstatus, j.errorset, p_SfAlwaysGreenDefaultMask, p_SfAlwaysRedDefaultMask) > 0)
    AND EXISTS (SELECT 1 FROM backupjobs r WHERE r.client_id = j.client_id AND r.target_id = j.target_id AND r.level_id = j.level_id
                AND r.joblocaldatetime >= UTC_TIMESTAMP() - INTERVAL p_inactiveDaysBack DAY)
  ORDER BY j.joblocaldatetime;
END //

-- The jobs of the last p_DaysToGetBackupJobsToBePredicted days to score: one row a job and active model of
-- the service (its model_type), but those already scored by that type.
CREATE PROCEDURE MlGetBackupJobsForPredict(IN p_serviceId INT, IN p_onlySuccessJobs INT, IN p_DaysToGetBackupJobsToBePredicted INT,
  IN p_SfAlwaysGreenDefaultMask INT, IN p_SfAlwaysRedDefaultMask INT)
BEGIN
  SELECT j.server_id, j.client_id, j.target_id, j.level_id, j.backuppolicy_id, m.model_type,
         j.joblocaldatetime AS JobDatetimeLocal, j.backup_id,
         ml_jobstatus(j.jobstatus, j.errorset, p_SfAlwaysGreenDefaultMask, p_SfAlwaysRedDefaultMask) AS jobstatus,
         COALESCE(j.bytecount, 0) AS bytecount, COALESCE(j.jobdurationseconds, 0) AS jobdurationseconds, j.errorset
  FROM backupjobs j
  JOIN mlmodels m ON m.client_id = j.client_id AND m.target_id = j.target_id AND m.level_id = j.level_id
                 AND m.backuppolicy_id = j.backuppolicy_id AND m.model_status = 'active'
  JOIN mlmodeltypes t ON t.model_type = m.model_type AND t.service_id = p_serviceId
  WHERE j.joblocaldatetime >= UTC_TIMESTAMP() - INTERVAL p_DaysToGetBackupJobsToBePredicted DAY
    AND (p_onlySuccessJobs = 0 OR ml_jobstatus(j.jobstatus, j.errorset, p_SfAlwaysGreenDefaultMask, p_SfAlwaysRedDefaultMask) > 0)
    AND NOT EXISTS (SELECT 1 FROM mlresults_backupjob r WHERE r.backup_id = j.backup_id AND r.anomaly_type = m.model_type)
  ORDER BY j.backup_id, m.model_type;
END //

-- Saves the results of @data (backup_id, confidence) under p_anomaly_type.
CREATE PROCEDURE MlSavePredictions(IN p_anomaly_type VARCHAR(50))
BEGIN
  INSERT INTO mlresults_backupjob (backup_id, anomaly_type, confidence, predicted_at)
  SELECT c1, p_anomaly_type, c2, UTC_TIMESTAMP(3) FROM `@data`
  ON DUPLICATE KEY UPDATE confidence = VALUES(confidence), predicted_at = VALUES(predicted_at);
END //

-- Users' feedback on jobs of the client (all clients for 0), named as BackupJobsFromUserFeedbackEntity's
-- properties.
CREATE PROCEDURE MlGetUserFeedbackBackupJobsByClient(IN p_client_id INT)
BEGIN
  SELECT j.backup_id AS BackupId, j.client_id AS ClientID, j.target_id AS TargetID, j.level_id AS LevelID,
         j.backuppolicy_id AS BackupPolicyID, f.type AS ModelType, j.joblocaldatetime AS JobDatetimeLocal,
         j.bytecount AS ByteCount, b.confidence AS ByteCountConfidenceLevel, j.jobdurationseconds AS JobDurationSeconds,
         d.confidence AS JobDurationConfidenceLevel, j.errorset AS ErrorSet, f.confidence_level AS ConfidenceLevel,
         f.type AS Type, f.feedback_date AS FeedbackDate
  FROM mluserfeedback_backupjob f
  JOIN backupjobs j ON j.backup_id = f.backup_id
  LEFT JOIN mlresults_backupjob b ON b.backup_id = j.backup_id AND b.anomaly_type = 'Anomaly_bytecount'
  LEFT JOIN mlresults_backupjob d ON d.backup_id = j.backup_id AND d.anomaly_type = 'Anomaly_jobduration'
  WHERE p_client_id = 0 OR j.client_id = p_client_id
  ORDER BY f.feedback_date;
END //

-- ---- missed backups ----

-- The days a client's targets (and levels) on the server had a job, from p_startDate to p_endDate, of the
-- targets with a job since p_minJobDates.
CREATE PROCEDURE MlGetMissedBackupJobsForTraining(IN p_minJobDates DATE, IN p_startDate DATE, IN p_endDate DATE, IN p_serverId INT, IN p_clientId INT)
BEGIN
  SELECT j.server_id, j.client_id, j.target_id, j.level_id, MIN(j.backuppolicy_id) AS backuppolicy_id, NULL AS model_type,
         MIN(j.joblocaldatetime) AS JobDatetimeLocal, DATE(j.joblocaldatetime) AS Backup_day
  FROM backupjobs j
  WHERE j.server_id = p_serverId AND j.client_id = p_clientId
    AND j.joblocaldatetime >= p_startDate AND j.joblocaldatetime < p_endDate + INTERVAL 1 DAY
    AND EXISTS (SELECT 1 FROM backupjobs r WHERE r.client_id = j.client_id AND r.target_id = j.target_id AND r.level_id = j.level_id
                AND r.joblocaldatetime >= p_minJobDates)
  GROUP BY j.server_id, j.client_id, j.target_id, j.level_id, DATE(j.joblocaldatetime)
  ORDER BY Backup_day;
END //

-- As MlGetMissedBackupJobsForTraining for the clients of @clientIds, the days from p_startDate up to (not
-- including) p_endDate.
CREATE PROCEDURE MlGetMissedBackupJobsForPrediction(IN p_modelType VARCHAR(50), IN p_minJobDates DATE, IN p_startDate DATE, IN p_endDate DATE)
BEGIN
  SELECT j.server_id, j.client_id, j.target_id, j.level_id, MIN(j.backuppolicy_id) AS backuppolicy_id, p_modelType AS model_type,
         MIN(j.joblocaldatetime) AS JobDatetimeLocal, DATE(j.joblocaldatetime) AS Backup_day
  FROM backupjobs j
  JOIN (SELECT DISTINCT c1 FROM `@clientIds`) c ON c.c1 = j.client_id
  WHERE j.joblocaldatetime >= p_startDate AND j.joblocaldatetime < p_endDate
    AND EXISTS (SELECT 1 FROM backupjobs r WHERE r.client_id = j.client_id AND r.target_id = j.target_id AND r.level_id = j.level_id
                AND r.joblocaldatetime >= p_minJobDates)
  GROUP BY j.server_id, j.client_id, j.target_id, j.level_id, DATE(j.joblocaldatetime)
  ORDER BY Backup_day;
END //

-- Clients with a job in the last p_inactiveDaysBack days; for a model type that has models (mlmodeltypes),
-- only those with an active model of it.
CREATE PROCEDURE MlGetMissedClientsForPrediction(IN p_inactiveDaysBack INT, IN p_modelType VARCHAR(50))
BEGIN
  SELECT DISTINCT j.server_id, j.client_id
  FROM backupjobs j
  WHERE j.joblocaldatetime >= UTC_TIMESTAMP() - INTERVAL p_inactiveDaysBack DAY
    AND (NOT EXISTS (SELECT 1 FROM mlmodeltypes t WHERE t.model_type = p_modelType)
         OR EXISTS (SELECT 1 FROM mlmodels m WHERE m.client_id = j.client_id AND m.model_type = p_modelType AND m.model_status = 'active'))
  ORDER BY j.client_id;
END //

-- The targets (and levels) of the clients of @clientIds with a job since p_minJobDates; for a model type
-- that has models, only those with an active model of it.
CREATE PROCEDURE MlGetMissedTargetsForPrediction(IN p_modelType VARCHAR(50), IN p_minJobDates DATETIME)
BEGIN
  SELECT DISTINCT j.server_id, j.client_id, j.target_id, j.level_id
  FROM backupjobs j
  JOIN (SELECT DISTINCT c1 FROM `@clientIds`) c ON c.c1 = j.client_id
  WHERE j.joblocaldatetime >= p_minJobDates
    AND (NOT EXISTS (SELECT 1 FROM mlmodeltypes t WHERE t.model_type = p_modelType)
         OR EXISTS (SELECT 1 FROM mlmodels m WHERE m.client_id = j.client_id AND m.target_id = j.target_id AND m.level_id = j.level_id
                    AND m.model_type = p_modelType AND m.model_status = 'active'))
  ORDER BY j.client_id, j.target_id, j.level_id;
END //

-- Saves the results of @data (MissedBackupPredicted: model_type, missed_date, client_id, target_id, level_id,
-- backuppolicy_id, confidence, predicted_label, probability, score).
CREATE PROCEDURE MlSaveMissedBackupPredictions()
BEGIN
  INSERT INTO mlresults_missedbackupjob (model_type, missed_date, client_id, target_id, level_id, backuppolicy_id,
                                         confidence, predicted_label, probability, score)
  SELECT c1, c2, c3, c4, c5, COALESCE(c6, 0), c7, c8, c9, c10 FROM `@data`
  ON DUPLICATE KEY UPDATE confidence = VALUES(confidence), predicted_label = VALUES(predicted_label),
    probability = VALUES(probability), score = VALUES(score), predicted_at = UTC_TIMESTAMP(3);
END //

-- The missed days predicted from p_startDate to p_endDate, of every missed backup model type: the caller
-- tells them apart by model_type (the statistics pass leaves out the days the models predicted).
CREATE PROCEDURE MlGetMissedTargetDaysPredicted(IN p_modelType VARCHAR(50), IN p_startDate DATE, IN p_endDate DATE)
BEGIN
  SELECT model_type, missed_date, client_id, target_id, level_id, backuppolicy_id, confidence, predicted_label, probability, score
  FROM mlresults_missedbackupjob
  WHERE missed_date BETWEEN p_startDate AND p_endDate
  ORDER BY missed_date, client_id, target_id, level_id;
END //

-- The missed days from p_startDate to p_endDate that users confirmed, of every missed backup model type.
CREATE PROCEDURE MlGetMissedBackupUserFeedback(IN p_modelType VARCHAR(50), IN p_startDate DATE, IN p_endDate DATE)
BEGIN
  SELECT COALESCE((SELECT MIN(j.server_id) FROM backupjobs j WHERE j.client_id = r.client_id), 0) AS server_id,
         r.client_id, r.target_id, r.level_id, r.backuppolicy_id, r.model_type, r.missed_date AS JobDatetimeLocal, r.missed_date
  FROM mlresults_missedbackupjob r
  WHERE r.feedback_date IS NOT NULL AND r.missed_date BETWEEN p_startDate AND p_endDate
  ORDER BY r.missed_date;
END //

-- ---- storage units ----

-- Storage units with a size collected in the last p_inactiveDaysBack days.
CREATE PROCEDURE MlGetActiveStorageUnits(IN p_inactiveDaysBack INT)
BEGIN
  SELECT u.server_id, u.path, u.capacity
  FROM storageunits u
  WHERE EXISTS (SELECT 1 FROM storageunitsizes s WHERE s.server_id = u.server_id AND s.path = u.path
                AND s.lastpulleddate >= UTC_TIMESTAMP() - INTERVAL p_inactiveDaysBack DAY)
  ORDER BY u.server_id, u.path;
END //

-- A storage unit's sizes, oldest first; for the storage anomaly service (4) each with the id of its saved
-- result, if any.
CREATE PROCEDURE MlGetStorageUnitSizesToUpdateModel(IN p_serviceId INT, IN p_server_id INT, IN p_storageunit_path VARCHAR(255))
BEGIN
  SELECT s.path, s.lastpulleddate, s.used, a.prediction_id
  FROM storageunitsizes s
  LEFT JOIN mlresults_storageanomaly a ON p_serviceId = 4 AND a.server_id = s.server_id AND a.path = s.path AND a.date = s.lastpulleddate
  WHERE s.server_id = p_server_id AND s.path = p_storageunit_path
  ORDER BY s.lastpulleddate;
END //

CREATE PROCEDURE MlGetAllStorageUnitModels(IN p_serviceId INT)
BEGIN
  SELECT m.model_id, m.server_id, m.storageunit_path, m.interval_in_hours, m.model_type, m.model_status, m.model_file,
         m.training_started_at, m.training_ended_at, m.last_training_check_at, m.last_training_check_comment,
         m.last_training_storageunit_sizedate, m.capacity, m.mae, m.rmse, m.r_sqrt, m.accuracy, m.`precision`, m.recall,
         m.f1_score, m.auc_roc, m.days_to_exceed_capacity
  FROM mlstorageunitmodels m JOIN mlmodeltypes t ON t.model_type = m.model_type
  WHERE t.service_id = p_serviceId
  ORDER BY m.model_id;
END //

CREATE PROCEDURE MlGetAllActiveStorageUnitModels(IN p_serviceId INT)
BEGIN
  SELECT m.model_id, m.server_id, m.storageunit_path, m.interval_in_hours, m.model_type, m.model_status, m.model_file,
         m.training_started_at, m.training_ended_at, m.last_training_check_at, m.last_training_check_comment,
         m.last_training_storageunit_sizedate, m.capacity, m.mae, m.rmse, m.r_sqrt, m.accuracy, m.`precision`, m.recall,
         m.f1_score, m.auc_roc, m.days_to_exceed_capacity
  FROM mlstorageunitmodels m JOIN mlmodeltypes t ON t.model_type = m.model_type
  WHERE t.service_id = p_serviceId AND m.model_status = 'active'
  ORDER BY m.model_id;
END //

-- Adds or updates the models of @data (StorageUnitModelEntity: ModelId, ServerId, StorageUnitPath,
-- IntervalInHours, ModelType, ModelStatus, ModelFile, MeanAbsoluteError, RootMeanSquaredError, RSquared,
-- Accuracy, Precision, Recall, F1Score, AucRoc, TrainingStartedAt, TrainingEndedAt, LastTrainingCheckAt,
-- LastTrainingCheckComment, LastTrainedStorageUnitSizeDate, Capacity, DaysToExceedCapacity).
CREATE PROCEDURE MlSaveStorageUnitModels()
BEGIN
  INSERT INTO mlstorageunitmodels (model_id, server_id, storageunit_path, interval_in_hours, model_type, model_status, model_file,
                                   mae, rmse, r_sqrt, accuracy, `precision`, recall, f1_score, auc_roc, training_started_at,
                                   training_ended_at, last_training_check_at, last_training_check_comment,
                                   last_training_storageunit_sizedate, capacity, days_to_exceed_capacity)
  SELECT NULLIF(c1, 0), c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16, c17, c18, c19, c20, c21, c22 FROM `@data`
  ON DUPLICATE KEY UPDATE interval_in_hours = VALUES(interval_in_hours), model_status = VALUES(model_status), model_file = VALUES(model_file),
    mae = VALUES(mae), rmse = VALUES(rmse), r_sqrt = VALUES(r_sqrt), accuracy = VALUES(accuracy), `precision` = VALUES(`precision`),
    recall = VALUES(recall), f1_score = VALUES(f1_score), auc_roc = VALUES(auc_roc), training_started_at = VALUES(training_started_at),
    training_ended_at = VALUES(training_ended_at), last_training_check_at = VALUES(last_training_check_at),
    last_training_check_comment = VALUES(last_training_check_comment),
    last_training_storageunit_sizedate = VALUES(last_training_storageunit_sizedate), capacity = VALUES(capacity),
    days_to_exceed_capacity = VALUES(days_to_exceed_capacity);
END //

-- Replaces a model's forecast with @data (path, size, size_date) and records in how many days the
-- storage unit reaches its capacity (-1: not in sight).
CREATE PROCEDURE MlSaveSizeForecastPredictions(IN p_server_id INT, IN p_model_type VARCHAR(50), IN p_expected_capacity_reached_in_days INT, IN p_model_id INT)
BEGIN
  DELETE FROM mlresults_sizeforecast WHERE model_id = p_model_id;
  INSERT INTO mlresults_sizeforecast (model_id, server_id, model_type, path, size_date, size)
  SELECT p_model_id, p_server_id, p_model_type, c1, c3, c2 FROM `@data`;
  UPDATE mlstorageunitmodels SET days_to_exceed_capacity = p_expected_capacity_reached_in_days WHERE model_id = p_model_id;
END //

-- Saves the results of @data (StorageAnomalyPredicted: path, date, confidence, size_in_mb,
-- auto_generated_record, predicted_label, probability, score) for the server.
CREATE PROCEDURE MlSaveStorageAnomalies(IN p_server_id INT)
BEGIN
  INSERT INTO mlresults_storageanomaly (server_id, path, date, confidence, size_in_mb, auto_generated_record, predicted_label, probability, score)
  SELECT p_server_id, c1, c2, c3, c4, c5, c6, c7, c8 FROM `@data`
  ON DUPLICATE KEY UPDATE confidence = VALUES(confidence), size_in_mb = VALUES(size_in_mb), auto_generated_record = VALUES(auto_generated_record),
    predicted_label = VALUES(predicted_label), probability = VALUES(probability), score = VALUES(score);
END //

DELIMITER ;
