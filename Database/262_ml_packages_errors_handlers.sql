-- Handlers of machine learning feedback and models, remote collector packages (push, cancel) and user error categories.
-- Callers: 122_DAL MachineLearning/UserFeedback_DAL, ModelDAL, StorageUnitModelDAL,
-- StagingCapacityForecastingDAL; PackageDAL, RdcExchangedPackagesDAL (097 Package); ConfigParamDAL's user error
-- categories (022 SelrifenUI.GlobalSettings's web methods, ErrorMappingEditor). Re-runnable.

-- A capacity forecast run's rows (operation_id the run) as the forecasting writes them before they are used.
CREATE TABLE IF NOT EXISTS mlstagingcapacityforecasting (
  operation_id CHAR(36) NOT NULL,
  date DATETIME(3) NOT NULL,
  actual_usage DOUBLE NULL,
  predicted_usage DOUBLE NULL,
  capacity DOUBLE NULL,
  KEY ix_mlstagingcapacityforecasting (operation_id, date)
);

-- A number as TINYINT UNSIGNED, which SqlClient reads as a byte (MariaDB has no CAST to it).
DROP FUNCTION IF EXISTS AsTinyInt;
CREATE FUNCTION AsTinyInt(v INT) RETURNS TINYINT UNSIGNED DETERMINISTIC RETURN v;

DELIMITER //

-- ---- machine learning ----
-- A user's verdict on a backup job's anomaly of a type (confidence_level 1: it is one): the job of the target, level and
-- policy at that local time.
DROP PROCEDURE IF EXISTS MlSaveUserFeedback //
CREATE PROCEDURE MlSaveUserFeedback(IN p_joblocaldatetime DATETIME(3), IN p_target_id INT, IN p_level_id INT, IN p_backuppolicy_id INT,
                                    IN p_confidence_level BOOLEAN, IN p_type VARCHAR(50), IN p_user_sid VARCHAR(255))
  INSERT INTO mluserfeedback_backupjob (backup_id, type, confidence_level, feedback_date, user_sid)
  SELECT backup_id, p_type, p_confidence_level, UTC_TIMESTAMP(3), p_user_sid FROM backupjobs
  WHERE joblocaldatetime = p_joblocaldatetime AND target_id = p_target_id AND level_id = p_level_id
    AND IFNULL(backuppolicy_id, 0) = IFNULL(p_backuppolicy_id, 0)
  ON DUPLICATE KEY UPDATE confidence_level = VALUES(confidence_level), feedback_date = VALUES(feedback_date), user_sid = VALUES(user_sid) //

-- The same for the jobs of @data (backup_id, confidence_level).
DROP PROCEDURE IF EXISTS MlSaveUserFeedbacks //
CREATE PROCEDURE MlSaveUserFeedbacks(IN p_type VARCHAR(50), IN p_user_sid VARCHAR(255))
  INSERT INTO mluserfeedback_backupjob (backup_id, type, confidence_level, feedback_date, user_sid)
  SELECT c1, p_type, c2, UTC_TIMESTAMP(3), p_user_sid FROM `@data`
  ON DUPLICATE KEY UPDATE confidence_level = VALUES(confidence_level), feedback_date = VALUES(feedback_date), user_sid = VALUES(user_sid) //

-- A missed backup a user confirmed at that date, or its confirmation taken back (the system's, with no user: 156
-- MLUpdateMissedBackupPrediction for DateTime.MinValue).
DROP PROCEDURE IF EXISTS MlUpdateMissedBackupPrediction //
CREATE PROCEDURE MlUpdateMissedBackupPrediction(IN p_prediction_id BIGINT, IN feedbackdatetime DATETIME(3), IN p_user_sid VARCHAR(255))
  UPDATE mlresults_missedbackupjob
  SET feedback_date = IF(IFNULL(p_user_sid, '') = '', NULL, feedbackdatetime), user_sid = NULLIF(p_user_sid, '')
  WHERE prediction_id = p_prediction_id //

-- A user's verdict on a storage unit's size reading of that date (confidence_level 1: an anomaly).
DROP PROCEDURE IF EXISTS MlUpdateStorageAnomalyPrediction //
CREATE PROCEDURE MlUpdateStorageAnomalyPrediction(IN p_server_id INT, IN p_date DATETIME(3), IN p_confidence_level BOOLEAN,
                                                  IN storageUnit VARCHAR(255), IN p_user_sid VARCHAR(255))
  UPDATE mlresults_storageanomaly SET confidence_level = p_confidence_level, feedback_date = UTC_TIMESTAMP(3), user_sid = p_user_sid
  WHERE server_id = p_server_id AND path = storageUnit AND date = p_date //

-- The first model of a type (its lowest id), and the model of a client's target, level and policy.
DROP PROCEDURE IF EXISTS MlGetFirstModel //
CREATE PROCEDURE MlGetFirstModel(IN p_model_type VARCHAR(50))
  SELECT model_id, client_id, target_id, level_id, backuppolicy_id, model_type, model_status, model_file, accuracy, `precision`, recall,
         f1_score, auc_roc, training_started_at, training_ended_at, last_training_check_at, last_training_check_comment
  FROM mlmodels WHERE model_type = p_model_type ORDER BY model_id LIMIT 1 //

DROP PROCEDURE IF EXISTS MlGetModel //
CREATE PROCEDURE MlGetModel(IN p_client_id INT, IN p_target_id INT, IN p_level_id INT, IN p_backuppolicy_id INT, IN p_model_type VARCHAR(50))
  SELECT model_id, client_id, target_id, level_id, backuppolicy_id, model_type, model_status, model_file, accuracy, `precision`, recall,
         f1_score, auc_roc, training_started_at, training_ended_at, last_training_check_at, last_training_check_comment
  FROM mlmodels
  WHERE client_id = p_client_id AND target_id = p_target_id AND level_id = p_level_id AND backuppolicy_id = p_backuppolicy_id
    AND model_type = p_model_type //

-- As those, for storage unit models.
DROP PROCEDURE IF EXISTS MlGetFirstStorageUnitModel //
CREATE PROCEDURE MlGetFirstStorageUnitModel(IN p_model_type VARCHAR(50))
  SELECT model_id, server_id, storageunit_path, interval_in_hours, model_type, model_status, model_file, training_started_at, training_ended_at,
         last_training_check_at, last_training_check_comment, last_training_storageunit_sizedate, capacity, mae, rmse, r_sqrt, accuracy,
         `precision`, recall, f1_score, auc_roc, days_to_exceed_capacity
  FROM mlstorageunitmodels WHERE model_type = p_model_type ORDER BY model_id LIMIT 1 //

DROP PROCEDURE IF EXISTS MlGetStorageUnitModel //
CREATE PROCEDURE MlGetStorageUnitModel(IN p_storageunit_path VARCHAR(255), IN p_model_type VARCHAR(50))
  SELECT model_id, server_id, storageunit_path, interval_in_hours, model_type, model_status, model_file, training_started_at, training_ended_at,
         last_training_check_at, last_training_check_comment, last_training_storageunit_sizedate, capacity, mae, rmse, r_sqrt, accuracy,
         `precision`, recall, f1_score, auc_roc, days_to_exceed_capacity
  FROM mlstorageunitmodels WHERE storageunit_path = p_storageunit_path AND model_type = p_model_type ORDER BY model_id LIMIT 1 //

-- @tableitems: (operation_id, date, actual_usage, predicted_usage, capacity).
DROP PROCEDURE IF EXISTS MlAddCapacityStagingData //
CREATE PROCEDURE MlAddCapacityStagingData()
  INSERT INTO mlstagingcapacityforecasting (operation_id, date, actual_usage, predicted_usage, capacity)
  SELECT c1, c2, c3, c4, c5 FROM `@tableitems` //

-- ---- remote collector packages ----
DROP PROCEDURE IF EXISTS GetRdcPackageByPackageId //
CREATE PROCEDURE GetRdcPackageByPackageId(IN p_packageId INT)
  SELECT package_id, type, enum_build, filepath, description, available, product_id FROM zrdcfx_packages WHERE package_id = p_packageId //

-- A package to send to a remote collector (its file copied to the collector's storage folder as fileName): a pending
-- exchange created at the time given. errorcode 7: no such remote collector; 6: the package already waits for it.
DROP PROCEDURE IF EXISTS UmpPushNotificationPackage //
CREATE PROCEDURE UmpPushNotificationPackage(IN p_hostNodeId INT, IN p_packageId INT, IN p_fileName VARCHAR(1024), IN currentDateTime DATETIME(3),
                                            INOUT errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zinstallations WHERE hostnode_id = p_hostNodeId AND isrdc_hostnode = 1) THEN
    SET errorcode = 7;
  ELSEIF EXISTS (SELECT 1 FROM zrdcfx_exchanged_packages WHERE package_id = p_packageId AND destination_hostnode_id = p_hostNodeId AND status IN (0, 1)) THEN
    SET errorcode = 6;
  ELSE
    INSERT INTO zrdcfx_exchanged_packages (package_id, destination_hostnode_id, filename, status, created_utcdatetime)
    VALUES (p_packageId, p_hostNodeId, p_fileName, 0, IFNULL(currentDateTime, UTC_TIMESTAMP(3)));
    SET errorcode = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpGetExchangedPackagesList //
CREATE PROCEDURE UmpGetExchangedPackagesList()
  SELECT exchanged_package_id, package_id, source_hostnode_id, destination_hostnode_id, filename, status, created_utcdatetime,
         lastupdate_utcdatetime, dusnotification, attempts_count
  FROM zrdcfx_exchanged_packages ORDER BY exchanged_package_id DESC //

DROP PROCEDURE IF EXISTS GetExchangedPackageById //
CREATE PROCEDURE GetExchangedPackageById(IN exchangePackageId INT)
  SELECT exchanged_package_id, package_id, source_hostnode_id, destination_hostnode_id, filename, status, created_utcdatetime,
         lastupdate_utcdatetime, dusnotification, attempts_count
  FROM zrdcfx_exchanged_packages WHERE exchanged_package_id = exchangePackageId //

-- The newest exchange of a package to a collector.
DROP PROCEDURE IF EXISTS GetExchangedPackageByIds //
CREATE PROCEDURE GetExchangedPackageByIds(IN p_packageId INT, IN destinationHostNodeId INT)
  SELECT exchanged_package_id, package_id, source_hostnode_id, destination_hostnode_id, filename, status, created_utcdatetime,
         lastupdate_utcdatetime, dusnotification, attempts_count
  FROM zrdcfx_exchanged_packages WHERE package_id = p_packageId AND destination_hostnode_id = destinationHostNodeId
  ORDER BY exchanged_package_id DESC LIMIT 1 //

-- A pending exchange canceled (status 4: the installer service takes only 0 and 1). errorcode 7: none pending.
DROP PROCEDURE IF EXISTS UmpCancelPackage //
CREATE PROCEDURE UmpCancelPackage(IN exchangedPackageId INT, INOUT errorcode INT)
BEGIN
  UPDATE zrdcfx_exchanged_packages SET status = 4, lastupdate_utcdatetime = UTC_TIMESTAMP(3)
  WHERE exchanged_package_id = exchangedPackageId AND status = 0;
  SET errorcode = IF(ROW_COUNT() = 1, 0, 7);
END //

-- ---- user error categories (the errorset bits U1, U2, ...: 184_report_generator_options.sql) ----
DROP PROCEDURE IF EXISTS UmpGetUserErrorCategories //
CREATE PROCEDURE UmpGetUserErrorCategories()
  SELECT AsTinyInt(errorcategory) AS errorcategory, categoryname FROM errorcategorynames ORDER BY errorcategory //

-- Category, backup product and its error code, a row a mapping.
DROP PROCEDURE IF EXISTS UmpGetUserErrorMappings //
CREATE PROCEDURE UmpGetUserErrorMappings()
  SELECT AsTinyInt(errorcategory) AS errorcategory, product_id, proprietaryerrorcode FROM errorcategories
  ORDER BY errorcategory, product_id, proprietaryerrorcode //

-- Names a category (a new one, of user errors, when its number has none yet).
DROP PROCEDURE IF EXISTS UmpUpdateUserErrorCategory //
CREATE PROCEDURE UmpUpdateUserErrorCategory(IN category_id INT, IN category_name VARCHAR(255), IN user_sid VARCHAR(255))
  INSERT INTO errorcategorynames (errorcategory, categoryname, categorytype) VALUES (category_id, category_name, 0)
  ON DUPLICATE KEY UPDATE categoryname = VALUES(categoryname) //

-- A product's error code put in the category: the mapping of the old product and code is replaced (none: added); a code
-- is in one category.
DROP PROCEDURE IF EXISTS UmpUpdateOrInsertUserErrorMapping //
CREATE PROCEDURE UmpUpdateOrInsertUserErrorMapping(IN category_id INT, IN new_product_id INT, IN old_product_id INT, IN new_error_code VARCHAR(255),
                                                   IN old_error_code VARCHAR(255), IN user_sid VARCHAR(255))
BEGIN
  IF old_product_id IS NOT NULL THEN
    DELETE FROM errorcategories WHERE product_id = old_product_id AND proprietaryerrorcode = old_error_code;
  END IF;
  REPLACE INTO errorcategories (product_id, proprietaryerrorcode, errorcategory) VALUES (new_product_id, new_error_code, category_id);
END //

DROP PROCEDURE IF EXISTS UmpDeleteUserErrorMapping //
CREATE PROCEDURE UmpDeleteUserErrorMapping(IN category_id INT, IN product_id INT, IN error_code VARCHAR(255), IN user_sid VARCHAR(255))
  DELETE e FROM errorcategories e
  WHERE e.errorcategory = category_id AND e.product_id = product_id AND e.proprietaryerrorcode = error_code //

DELIMITER ;
