-- What the application server (156 over BLL 097 and DAL 122) reads for more of the web API's (145) jobs: a saved
-- report by its GUID (GET /v1/SavedReports/{savedReportGuid}).
-- Re-runnable: each procedure is dropped first.
-- Callers: 122_DAL SavedReportDAL.

DELIMITER //

-- A saved report by its GUID, if the user (by SID, in the role GroupBLL found for them) sees it.
DROP PROCEDURE IF EXISTS UmpGetSavedReportByGuid //
CREATE PROCEDURE UmpGetSavedReportByGuid(IN p_savedreport_guid CHAR(36), IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
BEGIN
  SELECT * FROM v_zrfx_savedreport
  WHERE savedreport_guid = p_savedreport_guid AND SavedReportVisible(owner_sid, access_settings, p_user_sid, p_role);
END //

DELIMITER ;
