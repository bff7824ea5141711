-- Annotations: a note on backup clients over a date range (UTC), with the ticket it is tied to, the backups it is
-- about and whom it was mailed to (001 Entities.Annotation). Callers: 122_DAL AnnotationDAL (156 AddAnnotation,
-- GetAnnotationById, GetAnnotationsByClientIdAndDateRange, DeleteAnnotation). Re-runnable: tables are made when
-- missing, procedures replaced.
CREATE TABLE IF NOT EXISTS zannotation (
  annotation_id INT AUTO_INCREMENT PRIMARY KEY,
  ticket_id VARCHAR(255) NULL,
  ticket_string VARCHAR(1024) NULL,
  created_by VARCHAR(255) NULL,
  date_created DATETIME(3) NOT NULL DEFAULT UTC_TIMESTAMP(3),
  date_modified DATETIME(3) NOT NULL DEFAULT UTC_TIMESTAMP(3),
  title VARCHAR(255) NULL,
  description TEXT NULL,
  date_from DATETIME(3) NOT NULL,
  date_to DATETIME(3) NOT NULL,
  emailAddresses TEXT NULL
);

CREATE TABLE IF NOT EXISTS zannotationclient (
  annotation_id INT NOT NULL,
  client_id INT NOT NULL,
  PRIMARY KEY (annotation_id, client_id)
);

CREATE TABLE IF NOT EXISTS zannotationbackup (
  annotation_id INT NOT NULL,
  backup_id BIGINT NOT NULL,
  PRIMARY KEY (annotation_id, backup_id)
);

DELIMITER //

-- Adds the annotation (or, with its id, saves it again) on the clients of @client_ids and the backups of @backup_ids
-- (table-valued, one id column c1). errorcode 0.
DROP PROCEDURE IF EXISTS UmpSaveAnnotation //
CREATE PROCEDURE UmpSaveAnnotation(IN p_annotation_id INT, IN p_ticket_id VARCHAR(255), IN p_ticket_string VARCHAR(1024),
  IN p_created_by VARCHAR(255), IN p_title VARCHAR(255), IN p_description TEXT, IN p_date_from DATETIME(3), IN p_date_to DATETIME(3),
  IN p_emailAddresses TEXT, INOUT p_errorcode INT)
BEGIN
  DECLARE v_id INT DEFAULT p_annotation_id;
  IF v_id IS NULL THEN
    INSERT INTO zannotation (ticket_id, ticket_string, created_by, title, description, date_from, date_to, emailAddresses)
    VALUES (p_ticket_id, p_ticket_string, p_created_by, p_title, p_description, p_date_from, p_date_to, p_emailAddresses);
    SET v_id = LAST_INSERT_ID();
  ELSE
    UPDATE zannotation SET ticket_id = p_ticket_id, ticket_string = p_ticket_string, title = p_title, description = p_description,
           date_from = p_date_from, date_to = p_date_to, emailAddresses = p_emailAddresses, date_modified = UTC_TIMESTAMP(3)
    WHERE annotation_id = v_id;
    DELETE FROM zannotationclient WHERE annotation_id = v_id;
    DELETE FROM zannotationbackup WHERE annotation_id = v_id;
  END IF;
  INSERT IGNORE INTO zannotationclient (annotation_id, client_id) SELECT v_id, c1 FROM `@client_ids`;
  INSERT IGNORE INTO zannotationbackup (annotation_id, backup_id) SELECT v_id, c1 FROM `@backup_ids`;
  SET p_errorcode = 0;
END //

-- An annotation with its (first) client.
DROP PROCEDURE IF EXISTS UmpGetAnnotationById //
CREATE PROCEDURE UmpGetAnnotationById(IN p_annotation_id INT)
BEGIN
  SELECT a.*, ac.client_id, c.clientfqname
  FROM zannotation a
  LEFT JOIN zannotationclient ac ON ac.annotation_id = a.annotation_id
    AND ac.client_id = (SELECT MIN(x.client_id) FROM zannotationclient x WHERE x.annotation_id = a.annotation_id)
  LEFT JOIN clients c ON c.client_id = ac.client_id
  WHERE a.annotation_id = p_annotation_id;
END //

DROP PROCEDURE IF EXISTS UmpDeleteAnnotation //
CREATE PROCEDURE UmpDeleteAnnotation(IN p_annotation_id INT)
BEGIN
  DELETE FROM zannotationclient WHERE annotation_id = p_annotation_id;
  DELETE FROM zannotationbackup WHERE annotation_id = p_annotation_id;
  DELETE FROM zannotation WHERE annotation_id = p_annotation_id;
END //

-- The annotations of the clients in #client_ids (all when it is empty) whose range meets p_date_from to p_date_to,
-- one row an annotation and client.
DROP PROCEDURE IF EXISTS UmpGetAnnotationsByClientIdAndDateRange //
CREATE PROCEDURE UmpGetAnnotationsByClientIdAndDateRange(IN p_date_from DATETIME(3), IN p_date_to DATETIME(3))
BEGIN
  SELECT a.*, ac.client_id, c.clientfqname
  FROM zannotation a JOIN zannotationclient ac ON ac.annotation_id = a.annotation_id LEFT JOIN clients c ON c.client_id = ac.client_id
  WHERE a.date_from <= p_date_to AND a.date_to >= p_date_from
    AND (NOT EXISTS (SELECT 1 FROM `#client_ids`) OR ac.client_id IN (SELECT client_id FROM `#client_ids`))
  ORDER BY a.date_from, a.annotation_id, ac.client_id;
END //

DELIMITER ;
