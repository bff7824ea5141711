-- Operations whose callers are outside the tree: a price list's and an SLA profile's clients and the clients
-- on none, and query criteria sets. Callers: 122_DAL ClientDAL (ClientEntity's columns), ZQueryCriteriaDAL (097_BLL
-- ZQueryCriteriaBLL.Add: a set, then its criteria stamped with its id). Re-runnable.

-- A query criteria set: its id, which its criteria in zquerycriteria (145, read by the report generator) and a rule's
-- querycriteriaset_id name.
CREATE TABLE IF NOT EXISTS zquerycriteriaset (
  querycriteriaset_id INT AUTO_INCREMENT PRIMARY KEY
);

DELIMITER //

-- ---- a price list's and an SLA profile's clients ----
-- A client on no price list holds the Unassigned one (1), on no SLA profile the Unassigned one (0) (187). A name pattern
-- is a T-SQL LIKE pattern as Utils.FormatForSqlLike writes it.
DROP PROCEDURE IF EXISTS UmpGetClientsByPriceListId //
CREATE PROCEDURE UmpGetClientsByPriceListId(IN p_pricelist_id INT)
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, p.pricelistname,
         c.slaprofile_id, sp.slaprofilename
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN pricelist p ON p.pricelist_id = c.pricelist_id
    LEFT JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  WHERE c.pricelist_id = p_pricelist_id
  ORDER BY c.clientfqname //

DROP PROCEDURE IF EXISTS UmpGetClientsNotAssignedToPriceLists //
CREATE PROCEDURE UmpGetClientsNotAssignedToPriceLists(IN name_pattern VARCHAR(1024))
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, p.pricelistname,
         c.slaprofile_id, sp.slaprofilename
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN pricelist p ON p.pricelist_id = c.pricelist_id
    LEFT JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  WHERE IFNULL(c.pricelist_id, 1) = 1
    AND c.clientfqname LIKE REPLACE(REPLACE(REPLACE(name_pattern, '[%]', '\\%'), '[_]', '\\_'), '[[]', '[')
  ORDER BY c.clientfqname //

DROP PROCEDURE IF EXISTS UmpGetAssignedClientsBySLAProfile //
CREATE PROCEDURE UmpGetAssignedClientsBySLAProfile(IN p_slaprofile_id INT)
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, p.pricelistname,
         c.slaprofile_id, sp.slaprofilename
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN pricelist p ON p.pricelist_id = c.pricelist_id
    LEFT JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  WHERE c.slaprofile_id = p_slaprofile_id
  ORDER BY c.clientfqname //

DROP PROCEDURE IF EXISTS UmpGetClientsNotAssignedToSLA //
CREATE PROCEDURE UmpGetClientsNotAssignedToSLA(IN name_pattern VARCHAR(1024))
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, p.pricelistname,
         c.slaprofile_id, sp.slaprofilename
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN pricelist p ON p.pricelist_id = c.pricelist_id
    LEFT JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  WHERE IFNULL(c.slaprofile_id, 0) = 0
    AND c.clientfqname LIKE REPLACE(REPLACE(REPLACE(name_pattern, '[%]', '\\%'), '[_]', '\\_'), '[[]', '[')
  ORDER BY c.clientfqname //

-- ---- query criteria sets ----
-- A new set (its id out); a criterion of a set; a set's criteria in the order added; a set deleted with its criteria;
-- the highest set id.
DROP PROCEDURE IF EXISTS UmpAddZQueryCriteriaSet //
CREATE PROCEDURE UmpAddZQueryCriteriaSet(OUT p_queryCriteriaSetId INT)
BEGIN
  INSERT INTO zquerycriteriaset () VALUES ();
  SET p_queryCriteriaSetId = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS UmpAddZQueryCriteria //
CREATE PROCEDURE UmpAddZQueryCriteria(IN p_queryCriteriaSetId INT, IN p_criteriaName VARCHAR(255), IN p_criteriaQualifier INT,
                                      IN p_criteriaValue LONGTEXT)
  INSERT INTO zquerycriteria (querycriteriaset_id, criterianame, criteriaqualifier, criteriavalue)
  VALUES (p_queryCriteriaSetId, p_criteriaName, p_criteriaQualifier, p_criteriaValue) //

DROP PROCEDURE IF EXISTS UmpGetZQueryCriteriaSetById //
CREATE PROCEDURE UmpGetZQueryCriteriaSetById(IN p_queryCriteriaSetId INT)
  SELECT querycriteriaset_id, criterianame, CAST(criteriaqualifier AS SIGNED) AS criteriaqualifier, criteriavalue
  FROM zquerycriteria WHERE querycriteriaset_id = p_queryCriteriaSetId
  ORDER BY querycriteria_id //

DROP PROCEDURE IF EXISTS UmpDeleteZQueryCriteriaSetById //
CREATE PROCEDURE UmpDeleteZQueryCriteriaSetById(IN p_queryCriteriaSetId INT)
BEGIN
  DELETE FROM zquerycriteria WHERE querycriteriaset_id = p_queryCriteriaSetId;
  DELETE FROM zquerycriteriaset WHERE querycriteriaset_id = p_queryCriteriaSetId;
END //

DROP PROCEDURE IF EXISTS UmpGetMaxZQueryCriteriaSetId //
CREATE PROCEDURE UmpGetMaxZQueryCriteriaSetId()
  SELECT COALESCE(MAX(querycriteriaset_id), 0) AS querycriteriaset_id FROM zquerycriteriaset //

DELIMITER ;
