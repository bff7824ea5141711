-- Ticketing integration types (the ticketing systems the product opens incidents in) and the extra incident
-- fields a type offers. Callers: 122_DAL TypeIntegrationTicketingSystemDal, TicketTypeIntegrationCustomFieldSystemDal.
-- The rows are the list 134_DAL keeps in code (TypeIntegrationTicketingSystemData): ids 1 to 7, whose name picks
-- the backend in 061 FactoryTicketingSystem. In the URL templates {INSTANCENAME}, {APIPORT}, {WEBSITE_PORT},
-- {CODEBASE} and {AR_SERVER_NAME} are filled from the instance.
CREATE TABLE typeintegration_ticketingsystem (
  typeintegration_id INT NOT NULL PRIMARY KEY,
  typeintegration_name VARCHAR(100) NOT NULL,
  description_ticketingsystem VARCHAR(255) NULL,
  hyperlink_system VARCHAR(1000) NULL,
  api_url VARCHAR(1000) NULL,
  schema_url VARCHAR(1000) NULL
);

CREATE TABLE typeintegration_customfields (
  typeintegration_id INT NOT NULL,
  field_label VARCHAR(255) NOT NULL,
  field_name VARCHAR(255) NOT NULL
);

INSERT INTO typeintegration_ticketingsystem VALUES
(1, 'SERVICENOW', 'ServiceNow Service Management', 'https://{INSTANCENAME}.service-now.com/nav_to.do?uri=incident.do?sys_id=&sys_id', 'https://{INSTANCENAME}.service-now.com/api/now/table/', 'https://{INSTANCENAME}.service-now.com/api/now/doc/table/schema/'),
(2, 'MICROFOCUS', 'Micro Focus Service Manager', 'https://{INSTANCENAME}:{WEBSITE_PORT}/webtier-9.60/index.do?ctx=docEngine&file=probsummary&query=number%3D%22&sys_id%22', 'https://{INSTANCENAME}:{APIPORT}/SM/9/rest/', 'https://{INSTANCENAME}:{APIPORT}/SM/9/rest/'),
(3, 'JiraOnPrem', 'Atlassian Jira Software Server', 'https://{INSTANCENAME}:{WEBSITE_PORT}/browse/&number', 'https://{INSTANCENAME}:{APIPORT}/rest/api/2/', 'https://{INSTANCENAME}:{APIPORT}/rest/api/2/'),
(4, 'CONNECTWISE', 'Connect Wise Manager', 'https://{INSTANCENAME}/v4_6_release/services/system_io/Service/fv_sr100_request.rails?service_recid=&sys_id', 'https://api-{INSTANCENAME}/{CODEBASE}/apis/3.0/', 'https://api-{INSTANCENAME}/{CODEBASE}/apis/3.0/'),
(5, 'BMCREMEDY', 'BMC Remedy IT Service Management', 'https://{INSTANCENAME}:{WEBSITE_PORT}/arsys/forms/{AR_SERVER_NAME}/SHR%3ALandingConsole/Default+Administrator+View/?mode=search&F304255500=HPD:Help%20Desk&F1000000076=FormOpenNoAppList&F303647600=SearchTicketWithQual&F304255610=%27Incident+Number%27%3D%22&IncidentNumber%22', 'https://{INSTANCENAME}:{APIPORT}/api/arsys/v1/entry/', 'https://{INSTANCENAME}:{APIPORT}/api/arsys/v1/entry/'),
(6, 'CHERWELL', 'Cherwell Service Management', 'https://{INSTANCENAME}/CherwellPortal/IT/incident/&number', 'https://{INSTANCENAME}/CherwellAPI/api/V1/', 'https://{INSTANCENAME}/CherwellAPI/api/V1/'),
(7, 'CUSTOMINTEGRATION', 'Custom Integration', 'N/A', 'N/A', 'N/A');

DELIMITER //

CREATE PROCEDURE GetTypeIntegrationTicketingSystemById(IN p_typeIntegration_id INT)
BEGIN
  SELECT typeintegration_id, typeintegration_name, description_ticketingsystem, hyperlink_system,
         api_url AS api_URL, schema_url AS schema_URL
  FROM typeintegration_ticketingsystem WHERE typeintegration_id = p_typeIntegration_id;
END //

CREATE PROCEDURE GetListTypeIntegrationTicketingSystem()
BEGIN
  SELECT typeintegration_id, typeintegration_name, description_ticketingsystem, hyperlink_system,
         api_url AS api_URL, schema_url AS schema_URL
  FROM typeintegration_ticketingsystem ORDER BY typeintegration_id;
END //

CREATE PROCEDURE GetTypeTicketingIntegrationCustomFieldsById(IN p_typeIntegration_id INT)
BEGIN
  SELECT typeintegration_id, field_label, field_name
  FROM typeintegration_customfields WHERE typeintegration_id = p_typeIntegration_id ORDER BY field_label;
END //

DELIMITER ;
