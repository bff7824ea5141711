/*
 * Builds a fixed catalog of seven ticketing-system integration types. Each entry pairs a numeric
 * id and a name with a description and three URL templates: a link to a ticket page, a REST API
 * base and a schema base. The templates carry brace placeholders such as {INSTANCENAME},
 * {APIPORT}, {WEBSITE_PORT}, {CODEBASE} and {AR_SERVER_NAME}. The link templates also end in bare
 * tokens such as &sys_id, &number or &IncidentNumber, and nothing here fills any of them in.
 */
using System.Collections.Generic;
using Entities;

namespace DAL.Cyrorix.TicketingIncidentsDAL.Data
{
    /// <summary>
    /// A static holder with no state; the data exists only inside GetData.
    /// </summary>
    public static class TypeIntegrationTicketingSystemData
    {
        /// <summary>
        /// Allocates a new list and new entries on every call, so a caller that edits the returned
        /// objects does not change what the next call returns.
        /// </summary>
        public static List<TypeIntegrationTicketingSystem> GetData()
        {
            // Entries are listed in id order from 1 to 7. The last entry holds the literal text
            // N/A in all three URL fields instead of a template, so any code that builds a URL
            // from it gets that text back unchanged.
            return new List<TypeIntegrationTicketingSystem>()
            {
                new TypeIntegrationTicketingSystem
                {
                    // Names are not all upper case (the third is mixed case), so matching an entry
                    // by name must use the exact text or ignore case. The id is the key, not the
                    // list position: position 0 holds id 1.
                    Typeintegration_id = 1,
                    Typeintegration_name = "SERVICENOW",
                    Description_Ticketingsystem = "ServiceNow Service Management",
                    HyperlinkSystem = "https://{INSTANCENAME}.service-now.com/nav_to.do?uri=incident.do?sys_id=&sys_id",
                    APIURL = "https://{INSTANCENAME}.service-now.com/api/now/table/",
                    SchemaURL = "https://{INSTANCENAME}.service-now.com/api/now/doc/table/schema/"
                },
                new TypeIntegrationTicketingSystem
                {
                    Typeintegration_id = 2,
                    Typeintegration_name = "MICROFOCUS",
                    Description_Ticketingsystem = "Micro Focus Service Manager",
                    HyperlinkSystem = "https://{INSTANCENAME}:{WEBSITE_PORT}/webtier-9.60/index.do?ctx=docEngine&file=probsummary&query=number%3D%22&sys_id%22",
                    APIURL = "https://{INSTANCENAME}:{APIPORT}/SM/9/rest/",
                    SchemaURL = "https://{INSTANCENAME}:{APIPORT}/SM/9/rest/"
                },
                new TypeIntegrationTicketingSystem
                {
                    Typeintegration_id = 3,
                    Typeintegration_name = "JiraOnPrem",
                    Description_Ticketingsystem = "Atlassian Jira Software Server",
                    HyperlinkSystem = "https://{INSTANCENAME}:{WEBSITE_PORT}/browse/&number",
                    APIURL = "https://{INSTANCENAME}:{APIPORT}/rest/api/2/",
                    SchemaURL = "https://{INSTANCENAME}:{APIPORT}/rest/api/2/"
                },
                new TypeIntegrationTicketingSystem
                {
                    Typeintegration_id = 4,
                    Typeintegration_name = "CONNECTWISE",
                    Description_Ticketingsystem = "Connect Wise Manager",
                    HyperlinkSystem = "https://{INSTANCENAME}/v4_6_release/services/system_io/Service/fv_sr100_request.rails?service_recid=&sys_id",
                    APIURL = "https://api-{INSTANCENAME}/{CODEBASE}/apis/3.0/",
                    SchemaURL = "https://api-{INSTANCENAME}/{CODEBASE}/apis/3.0/"
                },
                new TypeIntegrationTicketingSystem
                {
                    Typeintegration_id = 5,
                    Typeintegration_name = "BMCREMEDY",
                    Description_Ticketingsystem = "BMC Remedy IT Service Management",
                    HyperlinkSystem = "https://{INSTANCENAME}:{WEBSITE_PORT}/arsys/forms/{AR_SERVER_NAME}/SHR%3ALandingConsole/Default+Administrator+View/?mode=search&F304255500=HPD:Help%20Desk&F1000000076=FormOpenNoAppList&F303647600=SearchTicketWithQual&F304255610=%27Incident+Number%27%3D%22&IncidentNumber%22",
                    APIURL = "https://{INSTANCENAME}:{APIPORT}/api/arsys/v1/entry/",
                    SchemaURL = "https://{INSTANCENAME}:{APIPORT}/api/arsys/v1/entry/"
                },
                new TypeIntegrationTicketingSystem
                {
                    Typeintegration_id = 6,
                    Typeintegration_name = "CHERWELL",
                    Description_Ticketingsystem = "Cherwell Service Management",
                    HyperlinkSystem = "https://{INSTANCENAME}/CherwellPortal/IT/incident/&number",
                    APIURL = "https://{INSTANCENAME}/CherwellAPI/api/V1/",
                    SchemaURL = "https://{INSTANCENAME}/CherwellAPI/api/V1/"
                },
                new TypeIntegrationTicketingSystem
                {
                    Typeintegration_id = 7,
                    Typeintegration_name = "CUSTOMINTEGRATION",
                    Description_Ticketingsystem = "Custom Integration",
                    HyperlinkSystem = "N/A",
                    APIURL = "N/A",
                    SchemaURL = "N/A"
                }
            };
        }
    }
}
